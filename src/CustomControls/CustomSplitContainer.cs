using System.Drawing;
using System.Windows.Forms;

namespace LanneRia.CustomControls {
    /// <summary>
    /// A SplitContainer that fits in with LanneRia' look.
    /// </summary>
    public class CustomSplitContainer : SplitContainer {
        bool m_useWindowBackColor;

        /// <summary>
        /// CustomSplitContainer constructor.
        /// </summary>
        public CustomSplitContainer() {
            Paint += new PaintEventHandler( CustomSplitContainer_Paint );
        }

        void CustomSplitContainer_Paint( object sender, PaintEventArgs e ) {
            CustomControlManager controlManager = CustomControlManager.GetInstance();
            Color controlColor = m_useWindowBackColor ? controlManager.CustomControlOptions.WindowColor : controlManager.CustomControlOptions.ControlColor;
            if( BackColor != controlColor ) {
                BackColor = controlColor;
            }
        }

        /// <summary>
        /// True will indicate that the control should use the window background color, false will use the control background color.
        /// </summary>
        public bool UseWindowBackColor {
            get { return m_useWindowBackColor; }
            set { m_useWindowBackColor = value; }
        }
    }
}
