/*
 * Custom control that can be painted onto another control and can have its parent and location
 * set.
 */
using System.Windows.Forms;
using System.Drawing;

namespace LanneRia.CustomControls
{
    public interface ICustomControl
    {
        void PaintSelf(Control c, PaintEventArgs e);
        void PaintSelfBackground(Control c, PaintEventArgs e);

        Control Parent { get; set; }
        Point Location { get; set; }
    }
}
