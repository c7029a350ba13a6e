/*
 * Parameterless callback; handlers receive no detail about the change.
 */
namespace LanneRia.Controls
{
    public delegate void ListViewColumnsChangedEventHandler();
}
