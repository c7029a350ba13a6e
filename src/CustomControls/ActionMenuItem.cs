/*
 * Provides a classic menu item bound to an Action. The Action's text, checked, visible and enabled
 * state are copied at construction and refreshed by Update. A click queues the Action only while
 * it is visible and enabled. An item without an Action works as a submenu, and Update shows it
 * only when some child counts as visible. Before a submenu pops up, each child ActionMenuItem is
 * refreshed and separators are shown or hidden. The Add methods build the children.
 */
using System;
using System.Collections.Generic;
using TelriRo.Applications;
using TelriRo.Applications.Commands;
using LanneRia.CustomControls;
using System.Windows.Forms;
using LanneRia.Controls;
using LanneRia.Utils;
using System.Drawing;
using Action = TelriRo.Applications.Commands.Action;

namespace LanneRia.CustomControls
{
    public class ActionMenuItem : CustomMenuItem, IActionMenuItem
    {
        public ActionMenuItem()
            : this("")
        {

        }

        public ActionMenuItem(string text)
        {
            Text = text;
        }

        /// <summary>
        /// The Action's state is copied only now; later changes reach the item through Update.
        /// </summary>
        public ActionMenuItem(Action action)
            : this(action.Text)
        {
            Checked = action.Checked;
            Visible = action.Visible;
            Enabled = action.Enabled;

            m_action = action;
        }

        public ActionMenuItem(Action action, Image image)
            : this(action)
        {
            Image = image;
        }
        
        public IActionMenuItem AddActionMenuItem(string text)
        {
            ActionMenuItem menuItem = new ActionMenuItem(text);
            this.MenuItems.Add(menuItem);

            return menuItem;
        }

        public IActionMenuItem AddActionMenuItem(Action action)
        {
            return AddActionMenuItem(action, null, Keys.None);
        }

        public IActionMenuItem AddActionMenuItem(Action action, Image image)
        {
            return AddActionMenuItem(action, image, Keys.None);
        }

        public IActionMenuItem AddActionMenuItem(Action action, Keys shortcutKeys)
        {
            return AddActionMenuItem(action, null, shortcutKeys);
        }

        /// <summary>
        /// The image and shortcut are applied only when given, with Keys.None meaning no shortcut;
        /// ShortcutUtils turns the Keys into the menu's Shortcut value.
        /// </summary>
        public IActionMenuItem AddActionMenuItem(Action action, Image image, Keys shortcutKeys)
        {
            ActionMenuItem menuItem = new ActionMenuItem(action);

            if (image != null)
            {
                menuItem.Image = image;
            }

            if (shortcutKeys != Keys.None)
            {
                menuItem.Shortcut = ShortcutUtils.FromKeys(shortcutKeys);
            }

            this.MenuItems.Add(menuItem);

            return menuItem;
        }

        public void AddSeparator()
        {
            // Separators are recognised elsewhere in this class only by the "-" text.
            this.MenuItems.Add(new CustomMenuItem("-"));
        }

        public void AddItem(IActionMenuItem item)
        {
            // Only implementations that are MenuItems can be added; any other kind throws
            // ArgumentException.
            MenuItem menuItem = item as MenuItem;

            if (menuItem == null)
            {
                throw new ArgumentException("item is not of type MenuItem", "item");
            }

            this.MenuItems.Add(menuItem);
        }

        public void ClearItems()
        {
            this.MenuItems.Clear();
        }

        public int GetItemCount()
        {
            return this.MenuItems.Count;
        }

        public void AddMenuItem(MenuItem item)
        {
            this.MenuItems.Add(item);
        }

        #region Property Overrides

        public void Update()
        {
            // With an Action, the Action updates itself first so that the copied state is current.
            if (m_action != null)
            {
                m_action.Update();

                Text = m_action.Text;
                Checked = m_action.Checked;
                Visible = m_action.Visible;
                Enabled = m_action.Enabled;
            }
            else
            {
                // Without an Action, the item is visible once any child counts. An action child
                // counts, after its own update, if its Action is visible. Any other child,
                // including an action item with no Action, counts if it is visible and not a
                // separator. An empty submenu is hidden.
                bool visible = false;

                foreach (MenuItem item in this.MenuItems)
                {
                    ActionMenuItem aMi = item as ActionMenuItem;

                    if (aMi != null && aMi.m_action != null)
                    {
                        aMi.Update();

                        if (!aMi.m_action.Visible)
                            continue;
                        else
                        {
                            visible = true;
                            break;
                        }
                    }
                    else if(item.Visible && item.Text != "-")
                    {
                        visible = true;
                        break;
                    }
                }

                Visible = visible;
            }

            // ShowShortcut follows the application's KeyboardShortcuts setting whenever a base
            // instance exists.
            ApplicationManager appManager = ApplicationManager.GetBaseInstance();
            if (appManager != null)
            {
                this.ShowShortcut = appManager.KeyboardShortcuts;
            }
        }

        #endregion

        #region Event Overrides

        protected override void OnPopup(EventArgs e)
        {
            // Children are refreshed first so their visibility is current before the separators
            // are judged.
            foreach (MenuItem item in this.MenuItems)
            {
                ActionMenuItem aMi = item as ActionMenuItem;

                if (aMi != null)
                {
                    aMi.Update();
                }
            }

            List<MenuItem> visibleItems = new List<MenuItem>();

            foreach (MenuItem item in this.MenuItems)
            {
                // Separators stay in the list even when hidden, so a hidden one can be shown
                // again.
                if (item.Visible || item.Text == "-")
                {
                    visibleItems.Add(item);
                }
            }

            for (int i = 0; i < visibleItems.Count; i++)
            {
                if (visibleItems[i].Text == "-")
                {
                    // A separator shows only if it is not first, is not right after another
                    // separator, and has a non-separator after it. For [Sep, A, Sep, Sep, B, Sep],
                    // only the separator at index 2 shows.
                    visibleItems[i].Visible = (i > 0 && visibleItems.FindIndex(i, delegate(MenuItem menuItem) { return menuItem.Text != "-"; }) >= 0 && visibleItems[i - 1].Text != "-");
                }
            }

            base.OnPopup(e);
        }

        protected override void OnClick(EventArgs e)
        {
            // The Action is queued rather than run here; the base click is raised either way.
            if (m_action != null && m_action.Visible && m_action.Enabled)
            {
                ActionQueue.GetInstance().Enqueue(m_action);
            }

            base.OnClick(e);
        }

        #endregion

        #region Properties

        public Action Action
        {
            get
            {
                return m_action;
            }
        }

        #endregion

        #region Interface Implementations

        /// <summary>
        /// Explicit interface member that maps to the base Enabled.
        /// </summary>
        bool IActionMenuItem.Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        #endregion

        #region Vars
        /// <summary>
        /// Null for items built from text alone; Update treats such items as submenus.
        /// </summary>
        protected Action m_action = null;
        #endregion
    }
}
