/*
 * A context menu that is filled with actions. ActionContextMenu (a ContextMenu, used under Mono)
 * and ActionContextMenuStrip (a ContextMenuStrip) both implement it, so a control can build its
 * menu without knowing which of the two it got. The members are the menu-building half of
 * IActionMenuItem; Enabled is left to that interface.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LanneRia.Controls
{
    public interface IActionContextMenu
    {
        IActionMenuItem AddActionMenuItem(string text);
        IActionMenuItem AddActionMenuItem(TelriRo.Applications.Commands.Action action);
        IActionMenuItem AddActionMenuItem(TelriRo.Applications.Commands.Action action, Image image);
        IActionMenuItem AddActionMenuItem(TelriRo.Applications.Commands.Action action, Keys shortcutKeys);
        IActionMenuItem AddActionMenuItem(TelriRo.Applications.Commands.Action action, Image image, Keys shortcutKeys);

        void AddSeparator();
        void AddItem(IActionMenuItem item);

        void ClearItems();
        int GetItemCount();
    }
}
