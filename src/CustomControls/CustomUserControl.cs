/*
 * Keeps a user control's background matched to the shared appearance settings. Every paint reads
 * the options from the manager's single instance and applies either the window colour or the
 * control colour, as chosen by UseWindowBackColor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
    public class CustomUserControl : UserControl
    {
        private bool m_useWindowBackColor = false;

        public CustomUserControl()
        {
            Paint += CustomUserControl_Paint;
        }

        private void CustomUserControl_Paint(object sender, PaintEventArgs e)
        {
            CustomControlManager ccMgr = CustomControlManager.GetInstance();
            Color customBackColor = m_useWindowBackColor ? ccMgr.CustomControlOptions.WindowColor : ccMgr.CustomControlOptions.ControlColor;

            // Setting BackColor repaints the control, so it is only assigned when the colours
            // differ.
            if (BackColor != customBackColor)
            {
                BackColor = customBackColor;
            }
        }

        public bool UseWindowBackColor
        {
            get
            {
                return m_useWindowBackColor;
            }
            set
            {
                m_useWindowBackColor = value;
            }
        }
    }
}
