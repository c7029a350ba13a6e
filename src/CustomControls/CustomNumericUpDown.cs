/*
 * A numeric up-down box that follows the shared appearance settings in the same way as
 * CustomTextBox: every paint message first checks the back and fore colours and assigns any stale
 * one before painting. The up-down control hands both colours on to
 * its inner edit box. A read-only box takes the control colours, an editable one the window
 * colours. Nothing else is changed, so derived boxes (TimePicker, RangeControl) may override the
 * usual NumericUpDown members.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TelriRo;

namespace LanneRia.CustomControls
{
    public class CustomNumericUpDown : NumericUpDown
    {
        private const int WM_PAINT = 0x000F;

        public CustomNumericUpDown()
        {
            if (Environment2.IsWindows7OrLater)
            {
                Font = SystemFonts.DialogFont;
            }
            else
            {
                Font = SystemFonts.IconTitleFont;
            }
        }

        /// <summary>
        /// Hidden from the designer and not serialized, so the system font set in the constructor
        /// is not written into form code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_PAINT)
            {
                CustomControlOptions options = CustomControlManager.GetInstance().CustomControlOptions;

                Color backColor = ReadOnly ? options.ControlColor : options.WindowColor;
                Color foreColor = ReadOnly ? options.ControlTextColor : options.WindowTextColor;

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
