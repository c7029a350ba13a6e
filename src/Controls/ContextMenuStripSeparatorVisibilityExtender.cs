/*
 * Hides redundant separators in a context menu each time it opens: SetFilterSeparators adds or
 * removes the Opened handler according to its flag and passes the flag on for every top-level
 * item, and the handler recomputes separator visibility.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace LanneRia.Controls
{
  public class ContextMenuStripSeparatorVisibilityExtender
  {
    public void SetFilterSeparators(Component c, bool value)
    {
      ContextMenuStrip contextMenu = c as ContextMenuStrip;

      if (contextMenu != null)
      {
        if (value)
        {
          contextMenu.Opened += OnContextMenuStripOpened;
        }
        else
        {
          contextMenu.Opened -= OnContextMenuStripOpened;
        }

        foreach (ToolStripItem item in contextMenu.Items)
        {
          new ToolStripMenuItemSeparatorVisibilityExtender().SetFilterSeparators(item, value);
        }
      }
    }

    private void OnContextMenuStripOpened(object sender, EventArgs e)
    {
      ContextMenuStrip contextMenu = sender as ContextMenuStrip;

      if (contextMenu != null)
      {
        // Build list of visible items

        List<ToolStripItem> visibleItems = new List<ToolStripItem>();

        foreach (ToolStripItem item in contextMenu.Items)
        {
          // Separators are kept whatever their current state, so one hidden on an earlier opening
          // can be shown again.
          if (item.Visible || item is ToolStripSeparator)
          {
            visibleItems.Add(item);
          }
        }

        // RULES:
        //  - First item and last items cannot be separators
        //  - Do not allow multiple separators in a row

        for (int i = 0; i < visibleItems.Count; ++i)
        {
          if (visibleItems[i] is ToolStripSeparator)
          {
            // A separator stays shown only if a later non-separator exists and the previous entry
            // is not a separator; for A, Sep, Sep, B the first Sep shows and the second hides.
            visibleItems[i].Visible = i != 0 && i != visibleItems.Count - 1 && visibleItems[i - 1] is ToolStripSeparator == false && visibleItems.FindIndex(i, delegate(ToolStripItem item) { return !(item is ToolStripSeparator); }) != -1;
          }
        }
      }
    }
  }
}
