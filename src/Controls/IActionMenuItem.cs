/*
 * Contract for building nested menus. Each AddActionMenuItem overload returns the new child item,
 * so further entries can be added beneath it. An entry can carry an action, an image and shortcut
 * keys, and a menu can also take separators and existing items, be cleared or counted, and be
 * enabled or disabled.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LanneRia.Controls
{
    public interface IActionMenuItem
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

        bool Enabled { get; set; }
    }
}
