using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
    /// <summary>
    /// A utility class for performing some common painting operations.
    /// </summary>
    public class CustomControlUtils {
        /// <summary>
        /// Paints the transparent background for a particular control.
        /// </summary>
        /// <param name="control">The control to paint.</param>
        /// <param name="g">The graphics object on which to draw.</param>
        /// <param name="clipRect">The clipping rectangle, relative to the current location of the graphics object.</param>
        public static void PaintTransparentBackground(ICustomControl control, Graphics g, Rectangle clipRect){
            if(control.Parent != null){
                // by moving the clip rect to the coordinates of the parent and the graphics to the bottom right corner of the parent
                // we are effectively painting the parent again, but stopping ourselves when we get to this control
                clipRect.Offset(control.Location);

                PaintEventArgs e = new PaintEventArgs(g, clipRect);
                GraphicsState state = g.Save();
                g.SmoothingMode = SmoothingMode.HighSpeed;
                try {
                    g.TranslateTransform(-control.Location.X, -control.Location.Y);
                    control.PaintSelfBackground(control.Parent, e);
                    control.PaintSelf(control.Parent, e);
                } finally {
                    g.Restore(state);
                    clipRect.Offset(-control.Location.X, -control.Location.Y);
                }
            }
        }

        /// <summary>
        /// Creates a round rectangle around the given bounds with padding in the width and height for the entire rectangle.
        /// </summary>
        /// <param name="rect">The bounds of the rectangle.</param>
        /// <returns>The created round rectangle.</returns>
        public static GraphicsPath CreateRoundRectangle(Rectangle rect) {
            return CreateRoundRectangle(rect, 0, 0);
        }

        /// <summary>
        /// Creates a round rectangle around the given bounds with padding in the width and height for the entire rectangle.
        /// </summary>
        /// <param name="rect">The bounds of the rectangle.</param>
        /// <param name="padWidth">The padding width.</param>
        /// <param name="padHeight">The padding height.</param>
        /// <returns>The created round rectangle.</returns>
        public static GraphicsPath CreateRoundRectangle(Rectangle rect, int padWidth, int padHeight){
            rect.Width += padWidth;
            rect.Height += padHeight;
            GraphicsPath path = new GraphicsPath();
            path.Reset();
            
            Point a = new Point(rect.Left, rect.Bottom - 2); // Left
            Point b = new Point(rect.Left, rect.Top + 2);
            
            Point c = new Point(rect.Left + 1, rect.Top + 1); // Top
            Point d = new Point(rect.Left + 2, rect.Top);
            
            Point e = new Point(rect.Right - 2, rect.Top); // Right
            Point f = new Point(rect.Right - 1, rect.Top + 1);
            Point g = new Point(rect.Right, rect.Top + 2);
            
            Point h = new Point(rect.Right, rect.Bottom - 2); // Bottom
            Point i = new Point(rect.Right - 1, rect.Bottom - 1);
            Point j = new Point(rect.Right - 2, rect.Bottom);
            
            Point k = new Point(rect.Left + 2, rect.Bottom);
            Point l = new Point(rect.Left + 1, rect.Bottom - 1);

            path.AddLine(a, b);
            path.AddCurve(new Point[] { b, c, d }); //topleftcorner
            
            path.AddLine(d, e);
            path.AddCurve(new Point[] { e, f, g }); //toprightcorner
            path.AddLine(g, h);
            
            path.AddCurve(new Point[] { h, i, j }); // bottomrightcorner
            path.AddLine(j, k);
            
            path.AddCurve(new Point[] { k, l, a }); //botromleftcorner
            return path;
        }
        
        /// <summary>
        /// Creates a round rectangle around only the right hand side of the given rectangle.
        /// </summary>
        /// <param name="rect">The bounds of the rectangle.</param>
        /// <returns>The created round rectangle.</returns>
        public static GraphicsPath CreateRightRoundRectangle(Rectangle rect) {
            return CreateRightRoundRectangle(rect, 0, 0);
        }

        /// <summary>
        /// Creates a round rectangle around only the right hand side of the given rectangle.
        /// </summary>
        /// <param name="rect">The bounds of the rectangle.</param>
        /// <param name="padWidth">The padding width.</param>
        /// <param name="padHeight">The padding height.</param>
        /// <returns>The created round rectangle.</returns>
        public static GraphicsPath CreateRightRoundRectangle(Rectangle rect, int padWidth, int padHeight) {
            rect.Width += padWidth;
            rect.Height += padHeight;
            GraphicsPath path = new GraphicsPath();
            path.Reset();

            Point a = new Point(rect.Left, rect.Bottom); // Left
            Point b = new Point(rect.Left, rect.Top);

            Point c = new Point(rect.Right - 2, rect.Top); // Top right
            Point d = new Point(rect.Right - 1, rect.Top + 1);
            Point e = new Point(rect.Right, rect.Top + 2);

            Point f = new Point(rect.Right, rect.Bottom - 2); // Bottom right
            Point g = new Point(rect.Right - 1, rect.Bottom - 1);
            Point h = new Point(rect.Right - 2, rect.Bottom);

            path.AddLine(a, b);
            path.AddLine(b, c);
            path.AddCurve(new Point[] { c, d, e }); //toprightcorner

            path.AddLine(e, f);
            path.AddCurve(new Point[] { f, g, h }); // bottomrightcorner
            path.AddLine(h, a);
            return path;
        }
        
        /// <summary>
        /// Creates a round rectangle around only the bottom right hand corner of the given rectangle.
        /// </summary>
        /// <param name="rect">The bounds of the rectangle.</param>
        /// <param name="padWidth">The padding width.</param>
        /// <param name="padHeight">The padding height.</param>
        /// <returns>The created round rectangle.</returns>
        public static GraphicsPath CreateLowerRightRoundRectangle(Rectangle rect, int padWidth, int padHeight) {
            rect.Width += padWidth;
            rect.Height += padHeight;
            GraphicsPath path = new GraphicsPath();
            path.Reset();

            Point a = new Point(rect.Left, rect.Bottom); // Left
            Point b = new Point(rect.Left, rect.Top);

            Point c = new Point(rect.Right, rect.Top); // Top right
            Point d = new Point(rect.Right, rect.Bottom - 2);
            Point e = new Point(rect.Right - 1, rect.Bottom - 1);
            Point f = new Point(rect.Right - 2, rect.Bottom);

            path.AddLine(a, b);
            path.AddLine(b, c);
            path.AddLine(c, d);
            path.AddCurve(new Point[] { d, e, f }); // bottomrightcorner
            path.AddLine(f, a);
            return path;
        }
        
        /// <summary>
        /// Creates a round rectangle around only the top right hand corner of the given rectangle.
        /// </summary>
        /// <param name="rect">The bounds of the rectangle.</param>
        /// <param name="padWidth">The padding width.</param>
        /// <param name="padHeight">The padding height.</param>
        /// <returns>The created round rectangle.</returns>
        public static GraphicsPath CreateUpperRightRoundRectangle(Rectangle rect, int padWidth, int padHeight) {
            rect.Width += padWidth;
            rect.Height += padHeight;
            GraphicsPath path = new GraphicsPath();
            path.Reset();

            Point a = new Point(rect.Left, rect.Bottom); // Left
            Point b = new Point(rect.Left, rect.Top);

            Point c = new Point(rect.Right - 2, rect.Top); // Top right
            Point d = new Point(rect.Right - 1, rect.Top + 1);
            Point e = new Point(rect.Right, rect.Top + 2);
            Point f = new Point(rect.Right, rect.Bottom);

            path.AddLine(a, b);
            path.AddLine(b, c);
            path.AddCurve(new Point[] { c, d, e }); //toprightcorner
            path.AddLine(e, f);
            path.AddLine(f, a);
            return path;
        }
    }
}
