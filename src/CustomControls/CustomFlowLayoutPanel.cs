/*
 * A flow layout panel that takes its background from the shared theme options each time it paints.
 * UseWindowBackColor chooses between the window colour and the control colour. It also keeps its
 * scroll position when a child control receives focus.
 */
using System.Windows.Forms;
using System.Drawing;
using LanneRia.Utils;

namespace LanneRia.CustomControls
{
   /// <summary>
   /// Overrides flowpanel for easier drawing.
   /// </summary>
   public class CustomFlowLayoutPanel : FlowLayoutPanel
   {
      private bool m_useWindowBackColor = false;

      public CustomFlowLayoutPanel()
         : base()
      {
         this.Paint += new PaintEventHandler(this.CustomFlowLayoutPanel_Paint);
      }

      public bool UseWindowBackColor
      {
         get
         {
            return m_useWindowBackColor;
         }
         set { 
            // Only stores the flag; the new colour appears at the next Paint.
            m_useWindowBackColor = value; 
         }
      }

      // keeps the backcolor synchronized
      private void CustomFlowLayoutPanel_Paint(object sender, PaintEventArgs e)
      {
         Color c = m_useWindowBackColor ?
            CustomControlManager.GetInstance().CustomControlOptions.WindowColor :
            CustomControlManager.GetInstance().CustomControlOptions.ControlColor;
         // Assigning BackColor invalidates the panel, so it is only assigned when the colour
         // differs. Otherwise every paint would schedule another.
         if (this.BackColor != c)
         {
            this.BackColor = c;
         }
      }

      protected override Point ScrollToControl(Control activeControl)
      {
         // returns the current scroll position; basically a no-op so that the
         // parent container won't get moved out of place when a child
         // control gets the focus
         return this.AutoScrollPosition;
      }
   }
}
