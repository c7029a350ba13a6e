/*
 * Main menu whose helper creates action items from text and appends them to its own item list.
 */
using System;
using System.Windows.Forms;
using TelriRo.Database;
using TelriRo.Drawing;
using LanneRia.CustomControls;

namespace LanneRia.Controls {
    public class ActionMainMenu : CustomMainMenu, IMainMenu {
        public ActionMainMenu() {
        }

        public ActionMainMenu(Form parentForm) : base(parentForm) {
        }

        /// <summary>
        /// Returns the same item it appended, so callers set up the live menu entry.
        /// </summary>
        public IActionMenuItem AddActionMenuItem(String text) {
            ActionMenuItem item = new ActionMenuItem(text);
            MenuItems.Add(item);
            return item;
        }
    }
}
