/*
 * A context menu that is filled with actions. ActionContextMenu (a ContextMenu, used under Mono)
 * and ActionContextMenuStrip (a ContextMenuStrip) both implement it, so a control can build its
 * menu without knowing which of the two it got.
 */
namespace LanneRia.Controls
{
    public interface IActionContextMenu : IActionMenuItem
    {
    }
}
