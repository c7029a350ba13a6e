/*
 * Callback that receives the current search text as its one argument.
 */
namespace LanneRia.Controls
{
    public delegate void SearchTextModifiedDelegate(string searchText);
}
