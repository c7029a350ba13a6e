/*
 * A tree view that owner-draws every node but hands the actual drawing to the default renderer,
 * after first bringing colours in line with shared options. Before each node is drawn, and on each
 * WM_PAINT message, it picks the override options when one is set, otherwise the options from the
 * CustomControlManager singleton. It copies the window and text colours onto the control, and the
 * window colour onto the node, wherever they differ, so option changes appear on the next paint.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace LanneRia.CustomControls
{
    public class CustomTreeView : TreeView
    {
        /// <summary>
        /// When non-null, these options replace the shared CustomControlManager options for this
        /// control only; null, the default, means follow the shared options.
        /// </summary>
        private CustomControlOptions m_controlOptionsOverride = null;

        public CustomTreeView()
            : base()
        {
            base.DrawMode = TreeViewDrawMode.OwnerDrawAll;
        }

        [DefaultValue(TreeViewDrawMode.OwnerDrawAll)]
        new public TreeViewDrawMode DrawMode
        {
            get { return base.DrawMode; }
            // The setter ignores its value, so callers and the designer cannot move the control
            // off the OwnerDrawAll mode set in the constructor.
            set { }
        }
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            CustomControlManager cm = CustomControlManager.GetInstance();
            CustomControlOptions com = this.m_controlOptionsOverride != null ? this.m_controlOptionsOverride : cm.CustomControlOptions;
            if (this.BackColor != com.WindowColor)
            {
                this.BackColor = com.WindowColor;
            }
            if(this.ForeColor != com.WindowTextColor)
            {
                this.ForeColor = com.WindowTextColor;
            }

            // Ensure the node color is correct
            if (e.Node.BackColor != com.WindowColor)
            {
                e.Node.BackColor = com.WindowColor;
            }

            // DrawDefault lets the standard renderer draw the node, using the colours aligned
            // above.
            e.DrawDefault = true;
            base.OnDrawNode(e);
        }

        protected override void WndProc(ref Message m)
        {
            // Colours are synced before the base handles the paint message, so that paint already
            // uses the current option colours.
            if (m.Msg == TelriRo.WindowsAPI.WM_PAINT)
            {
                CustomControlManager cm = CustomControlManager.GetInstance();
                CustomControlOptions com = this.m_controlOptionsOverride != null ? this.m_controlOptionsOverride : cm.CustomControlOptions;

                if (this.BackColor != com.WindowColor)
                {
                    this.BackColor = com.WindowColor;
                }
                if (this.ForeColor != com.WindowTextColor)
                {
                    this.ForeColor = com.WindowTextColor;
                }
            }
            base.WndProc(ref m);
        }

        public CustomControlOptions ControlOptionsOverride
        {
            get
            {
                return m_controlOptionsOverride;
            }
            set
            {
                m_controlOptionsOverride = value;
            }
        }
    }
}
