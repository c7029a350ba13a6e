/*
 * Builds a Windows Forms context menu from command actions and tidies its separators each time it
 * opens. Items are appended in call order, and every action overload funnels into the
 * three-argument AddActionMenuItem. When the menu pops up, OnPopup first refreshes every
 * ActionMenuItem. It then hides any separator that would sit at the start, at the end, or next to
 * another separator.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

using TelriRo.Applications.Commands;
using LanneRia.CustomControls;
using Action = TelriRo.Applications.Commands.Action;

namespace LanneRia.Controls
{
    public class ActionContextMenu : ContextMenu, IActionContextMenu, IActionMenuItem
    {
        #region IActionContextMenu Members

        public IActionMenuItem AddActionMenuItem(string text)
        {
            ActionMenuItem menuItem = new ActionMenuItem(text);
            MenuItems.Add(menuItem);
            return menuItem;
        }

        public IActionMenuItem AddActionMenuItem(Action action)
        {
            // A null image and Keys.None are the values the full overload treats as not supplied,
            // so it sets nothing for them.
            return (AddActionMenuItem(action, null, Keys.None));            
        }

        public IActionMenuItem AddActionMenuItem(Action action, Image image)
        {
            return (AddActionMenuItem(action, image, Keys.None));
        }

        public IActionMenuItem AddActionMenuItem(Action action, Keys shortcutKeys)
        {
            return (AddActionMenuItem(action, null, shortcutKeys));
        }

        public IActionMenuItem AddActionMenuItem(Action action, Image image, Keys shortcutKeys)
        {
            ActionMenuItem menuItem = new ActionMenuItem(action);
            if (image != null)
            {
                menuItem.Image = image;
            }

            if (shortcutKeys != Keys.None)
            {
                // MenuItem takes a Shortcut value rather than Keys, so the key combination is
                // converted first.
                menuItem.Shortcut = Utils.ShortcutUtils.FromKeys(shortcutKeys);
            }

            MenuItems.Add(menuItem);
            return menuItem;
        }

        public void AddSeparator()
        {
            MenuItems.Add(new CustomMenuItem("-"));
        }

        public void AddItem(IActionMenuItem item)
        {
            // Only MenuItem instances can go into MenuItems, so any other implementation of the
            // interface is rejected with an ArgumentException.
            MenuItem menuItem = item as MenuItem;
            if (menuItem == null)
            {
                throw (new ArgumentException("item is not of type MenuItem", "item"));
            }
            MenuItems.Add(menuItem);
        }

        public void ClearItems()
        {
            MenuItems.Clear();
        }

        public int GetItemCount()
        {
            return MenuItems.Count;
        }

        #endregion

        public void AddMenuItem(MenuItem item)
        {
            MenuItems.Add(item);
        }

        protected override void OnPopup(EventArgs e)
        {
            foreach (MenuItem item in MenuItems)
            {
                ActionMenuItem menuItem = item as ActionMenuItem;
                if (menuItem != null)
                {
                    menuItem.Update();
                }
            }

            //Hide consecutive separaters
            List<MenuItem> visibleItems = new List<MenuItem>();
            // Separators are collected even when hidden, because an earlier popup may have hidden
            // one that must now reappear. Other hidden items are left out so they don't count as
            // neighbours.
            foreach (MenuItem item in MenuItems)
            {
                if ((item.Visible) || (item.Text == "-"))
                {
                    visibleItems.Add(item);
                }
            }

            for (int i = 0; i < visibleItems.Count; i++)
            {
                // Example: the visible items [Open, -, -, Save, -] show only the first separator.
                // The second follows a separator, and the last has no non-separator after it. A
                // separator at index 0 is never shown.
                if (visibleItems[i].Text == "-")
                {
                    //Only visible if an item is on either side
                    visibleItems[i].Visible = ((i > 0) && (visibleItems.FindIndex(i, delegate(MenuItem item) { return item.Text != "-"; }) >= 0) && (visibleItems[i - 1].Text != "-"));
                }
            }

            base.OnPopup(e);
        }

        #region IActionMenuItem Members

        /// <summary>
        /// Reports true and ignores assignments, so the menu as a whole never reads as disabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        #endregion
    }
}
