/*
 * A link label that starts out in the system dialog font. It keeps its background matched to the
 * shared custom-control colour each time it paints.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
    public class CustomLinkLabel : LinkLabel
    {
        public CustomLinkLabel()
        {
            this.Paint += new PaintEventHandler(CustomLinkLabel_Paint);
            this.Font = SystemFonts.DialogFont;
        }

        /// <summary>
        /// The Font override is hidden from the designer and is not serialized, so the
        /// constructor's dialog font is the one the label uses.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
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

        void CustomLinkLabel_Paint(object sender, PaintEventArgs e)
        {
            CustomControlManager cManager = CustomControlManager.GetInstance();
            // Setting BackColor invalidates the control, so it is only assigned when it differs
            // from the shared colour.
            if (this.BackColor != cManager.CustomControlOptions.ControlColor)
                this.BackColor = cManager.CustomControlOptions.ControlColor;
        }
    }
}
