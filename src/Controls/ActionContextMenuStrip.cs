/*
 * A context menu that builds its items from command actions and tidies its separators. Before
 * opening, every action-backed item refreshes itself, which can change its visibility. After
 * opening, separators are shown only between visible items, so hidden actions leave no leading,
 * trailing or doubled separators. The strip also acts as a menu item, with Enabled forwarded to
 * the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using TelriRo.Applications.Commands;
using LanneRia.CustomControls;
using Action = TelriRo.Applications.Commands.Action;

namespace LanneRia.Controls
{	
	public class ActionContextMenuStrip : CustomContextMenuStrip, IActionContextMenu, IActionMenuItem
	{
		#region IActionContextMenu Members

		public IActionMenuItem AddActionMenuItem(string text)
		{
			ActionToolStripMenuItem menuItem = new ActionToolStripMenuItem(text);

			this.Items.Add(menuItem);

			return menuItem;
		}

		public IActionMenuItem AddActionMenuItem(Action action)
		{
			return AddActionMenuItem(action, null, Keys.None);
		}

		public IActionMenuItem AddActionMenuItem(Action action, System.Drawing.Image image)
		{
			return AddActionMenuItem(action, image, Keys.None);
		}

		public IActionMenuItem AddActionMenuItem(Action action, Keys shortcutKeys)
		{
			return AddActionMenuItem(action, null, shortcutKeys);
		}

		/// <summary>
		/// The image and shortcut are applied only when given; a null image and Keys.None keep the
		/// item's defaults.
		/// </summary>
		public IActionMenuItem AddActionMenuItem(Action action, System.Drawing.Image image, Keys shortcutKeys)
		{
			ActionToolStripMenuItem menuItem = new ActionToolStripMenuItem(action);

			if (image != null)
			{
				menuItem.Image = image;
			}

			if (shortcutKeys != Keys.None)
			{
				menuItem.ShortcutKeys = shortcutKeys;
			}

			this.Items.Add(menuItem);

			return menuItem;
		}

		public void AddSeparator()
		{
			this.Items.Add(new ToolStripSeparator());
		}

		public void AddItem(IActionMenuItem item)
		{
			// Only IActionMenuItem implementations that are also ToolStripItems can join the
			// strip; any other implementation throws ArgumentException.
			ToolStripItem toolStripItem = item as ToolStripItem;

			if (toolStripItem == null)
			{
				throw new ArgumentException("item is not of type ToolStripItem", "item");
			}

			this.Items.Add(toolStripItem);
		}

		public void ClearItems()
		{
			this.Items.Clear();
		}

		public int GetItemCount()
		{
			return this.Items.Count;
		}

		public void AddToolStripItem(System.Windows.Forms.ToolStripItem item)
		{
			this.Items.Add(item);
		}

		#endregion

		#region IActionMenuItem Members

		bool IActionMenuItem.Enabled
		{
			get { return this.Enabled; }
			set { this.Enabled = value; }
		}

		#endregion

		protected override void OnOpening(CancelEventArgs e)
		{
			List<ToolStripItem> visibleMenus = new List<ToolStripItem>();

			foreach (ToolStripItem toolStripItem in this.Items)
			{
				ActionToolStripMenuItem actionMenuItem = toolStripItem as ActionToolStripMenuItem;

				if (actionMenuItem != null)
				{
					// Updating before base.OnOpening lets each action set its item's state before
					// the menu is displayed.
					actionMenuItem.Update();
				}
			}

			base.OnOpening(e);
		}

		protected override void OnOpened(EventArgs e)
		{
			List<ToolStripItem> visibleMenus = new List<ToolStripItem>();

			foreach (ToolStripItem toolStripItem in this.Items)
			{
				// Separators are collected even when hidden, so one hidden on an earlier opening
				// can be shown again.
				if (toolStripItem.Visible || (toolStripItem is ToolStripSeparator))
				{
					visibleMenus.Add(toolStripItem);
				}
			}	

			for (int i = 0; i < visibleMenus.Count; ++i)
			{
				if (visibleMenus[i] is ToolStripSeparator)
				{
					// A separator is shown only if it is not first, some non-separator follows it,
					// and the entry before it is not a separator; e.g. [sep, A, sep, sep, B, sep]
					// shows only the separator right after A.
					visibleMenus[i].Visible = 
						(i > 0) && 
						(visibleMenus.FindIndex(i, delegate(ToolStripItem item) { return !(item is ToolStripSeparator); }) >= 0) && 
						!(visibleMenus[i - 1] is ToolStripSeparator);
				}
			}

			base.OnOpened(e);
		}
	}
}
