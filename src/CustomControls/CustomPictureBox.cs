/*
 * Picture box whose background follows the shared CustomControlManager options. On every paint it
 * chooses the window colour when UseWindowBackColor is true (the default) and the control colour
 * otherwise.
 */
namespace LanneRia.CustomControls
{
    using System.Drawing;
    using System.Windows.Forms;

    public class CustomPictureBox : PictureBox
    {
        bool m_useWindowBackColor = true;

        public CustomPictureBox()
        {
            Paint += CustomPictureBox_Paint;
        }

        private void CustomPictureBox_Paint(object sender, PaintEventArgs e)
        {
            CustomControlManager customControlManager = CustomControlManager.GetInstance();
            Color backColor = (m_useWindowBackColor) ? customControlManager.CustomControlOptions.WindowColor : customControlManager.CustomControlOptions.ControlColor;

            // BackColor is assigned only when it differs, because changing it invalidates the
            // control, and an unconditional assignment during Paint would request further
            // repaints.
            if (BackColor != backColor)
            {
                BackColor = backColor;
            }
        }

        /// <summary>
        /// A change takes effect at the next paint; the setter does not invalidate the control.
        /// </summary>
        public bool UseWindowBackColor
        {
            get { return (m_useWindowBackColor); }
            set { m_useWindowBackColor = value; }
        }
    }
}
