/*
 * Parameterless callback; subscribers receive no detail about the change.
 */
namespace LanneRia.Controls
{
    public delegate void SubsetChangedDelegate();
}
