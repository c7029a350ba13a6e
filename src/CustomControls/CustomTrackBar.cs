/*
 * A track bar that follows the shared appearance settings. On every paint message it checks its
 * colours: the back colour is taken from the parent, so the bar blends into the panel it sits on
 * (the control colour when it has no parent or a see-through one), and the fore colour is the
 * control text colour. A stale colour is assigned before that paint goes ahead, as in the other
 * Custom* controls.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
    public class CustomTrackBar : TrackBar
    {
        private const int WM_PAINT = 0x000F;

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PAINT)
            {
                CustomControlOptions options = CustomControlManager.GetInstance().CustomControlOptions;

                // A track bar cannot take a see-through back colour, so a transparent parent
                // falls back to the control colour.
                Color backColor = (Parent != null && Parent.BackColor.A == 255) ? Parent.BackColor : options.ControlColor;
                Color foreColor = options.ControlTextColor;

                // Stale colours are assigned and this message still paints: Mono sends no later
                // WM_PAINT to a window whose paint was dropped.
                if (BackColor != backColor)
                {
                    BackColor = backColor;
                }

                if (ForeColor != foreColor)
                {
                    ForeColor = foreColor;
                }
            }

            base.WndProc(ref m);
        }
    }
}
