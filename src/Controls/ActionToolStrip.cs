using System;
using System.Windows.Forms;
using System.Drawing;

using LanneRia.CustomControls;
using TelriRo.Applications.Commands;
using Action = TelriRo.Applications.Commands.Action;

namespace LanneRia.Controls
{
  /// <summary>
  /// A type of toolstrip that supports action routing
  /// and auto enable/visibility features.
  /// </summary>
  public class ActionToolStrip : CustomToolStrip
  {
    /// <summary>
    /// Adds a new ActionToolStripButton item to the end of the ToolStripItemCollection.
    /// </summary>
    /// <param name="action">The action associated with the new tool strip item.</param>
    public ActionToolStripButton AddActionToolStripButton(Action action)
    {
      return (AddActionToolStripButton(action, null, true));
    }

    /// <summary>
    /// Adds a new ActionToolStripButton item to the end of the ToolStripItemCollection.
    /// </summary>
    /// <param name="action">The action associated with this tool strip item.</param>
    /// <param name="image">The image to be displayed beside the tool strip item's text.</param>
    public ActionToolStripButton AddActionToolStripButton(Action action, Image image)
    {
      return (AddActionToolStripButton(action, image, true));
    }

    /// <summary>
    /// Adds a new ActionToolStripButton item to the end of the ToolStripItemCollection.
    /// </summary>
    /// <param name="action">The action associated with this tool strip item.</param>
    /// <param name="showText">Indicates whether or not to show text as well as an image on the tool strip item.</param>
    public ActionToolStripButton AddActionToolStripButton(Action action, bool showText)
    {
      return (AddActionToolStripButton(action, null, showText));
    }

    /// <summary>
    /// Adds a new ActionToolStripButton item to the end of the ToolStripItemCollection.
    /// </summary>
    /// <param name="action">The action associated with this tool strip item.</param>
    /// <param name="image">The image to be displayed beside the tool strip item's text.</param>
    /// <param name="showText">Indicates whether or not to show text as well as an image on the tool strip item.</param>
    public ActionToolStripButton AddActionToolStripButton(Action action, Image image, bool showText)
    {
      ActionToolStripButton button  = new ActionToolStripButton(action);

      if (image != null)
      {
        button.Image          = image;
        button.DisplayStyle   = ((showText) ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image);
      }
      else
      {
        button.DisplayStyle   = ((showText) ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.None);
      }

      Items.Add(button);
      return (button);
    }

    /// <summary>
    /// Updates all tool strip items.
    /// </summary>
    public void UpdateAll()
    {
      foreach (ToolStripItem item in Items)
      {
        lock (this)
        {
          ActionToolStripButton button  = item as ActionToolStripButton;
          if (button != null)
            button.Update();
        }
      }
    }
  }
}
