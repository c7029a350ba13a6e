using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanneRia.Controls
{
	public class ToolStripMenuItemSeparatorVisibilityExtender
	{
		/// <summary>
		/// Sets whether or not a ToolStripMenuItem should be a separator filter.
		/// </summary>
		/// <param name="c">The target ToolStripMenuItem.</param>
		/// <param name="value">True if the menu item should be a filter, otherwise false.</param>
		public void SetFilterSeparators(Component c, bool value)
		{
			ToolStripMenuItem tsmi = c as ToolStripMenuItem;
			if (tsmi != null)
			{
				if (value)
				{
					tsmi.DropDownOpened += new EventHandler(OnDropDownOpened);
				}
				else
				{
					tsmi.DropDownOpened -= new EventHandler(OnDropDownOpened);
				}

				// also process the child items
				foreach (ToolStripItem item in tsmi.DropDownItems)
				{
					SetFilterSeparators(item, value);
				}
			}
		}

		/// <summary>
		/// Fired when a drop down menu's child items are opened.
		/// </summary>
		private void OnDropDownOpened(object sender, EventArgs e)
		{
			ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
			if (tsmi != null)
			{
				// get the visible items
				List<ToolStripItem> visibleItems = new List<ToolStripItem>();
				foreach (ToolStripItem item in tsmi.DropDownItems)
				{
					if (item.Visible || item is ToolStripSeparator)
					{
						visibleItems.Add(item);
					}
				}

				// set whether or not the separators should be visible
				for (int i = 0; i < visibleItems.Count; i++)
				{
					if (visibleItems[i] is ToolStripSeparator)
					{
						// if not the first visible item, followed later by a visible non-separator item, and the previous item is not a separator,
						// then make the separator visible
						visibleItems[i].Visible = i != 0 && visibleItems.FindIndex(i + 1, delegate(ToolStripItem item) { return !(item is ToolStripSeparator); }) >= 0 && ! (visibleItems[i - 1] is ToolStripSeparator);
					}
				}
			}
		}
	}
}
