/*
 * Radio button drawn entirely by its own code, using colours from an optional per-control
 * CustomControlOptions override or else the manager's shared options. OnPaint fills the clipped
 * area with the parent's back colour and outlines a 14x14 rounded box. It then fills a smaller
 * rounded shape when checked, draws the text to the right (greyed when disabled) and adds a focus
 * rectangle. The ICustomControl members let other code paint through this control and set its
 * parent and location.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace LanneRia.CustomControls
{
    public class CustomRadioButton : RadioButton, ICustomControl
    {
        CustomControlOptions m_controlOptionsOverride = null;

        /// <summary>
        /// UserPaint and AllPaintingInWmPaint hand all drawing to OnPaint, double buffering limits
        /// flicker, and ResizeRedraw repaints the whole control after a size change. AutoSize is
        /// off, so the layout sets the size and text is not measured.
        /// </summary>
        public CustomRadioButton()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ContainerControl, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);

            AutoSize = false;
            Font = SystemFonts.DialogFont;
        }

        /// <summary>
        /// The font is hidden from the designer and not serialized, so the DialogFont set in the
        /// constructor stays unless code replaces it.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        /// <summary>
        /// Background painting goes to CustomControlUtils.PaintTransparentBackground for the
        /// clipped area instead of the base fill.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            CustomControlUtils.PaintTransparentBackground(this, pevent.Graphics, pevent.ClipRectangle);
        }        

        protected override void OnPaint(PaintEventArgs e)
        {
            CustomControlManager customControlManager = CustomControlManager.GetInstance();
            CustomControlOptions controlOptions = (m_controlOptionsOverride != null) ? m_controlOptionsOverride : customControlManager.CustomControlOptions;

            // With a parent, the control takes the parent's back colour so it blends in; with no
            // parent, it falls back to the options' control colour.
            Color paintColor = (Parent != null) ? Parent.BackColor : controlOptions.ControlColor;

            using (var brush = new SolidBrush(paintColor))
            {
                e.Graphics.FillRectangle(brush, e.ClipRectangle);
            }

            // The box starts one pixel in and two pixels down from the client origin, so it spans
            // x 1 to 15 and y 2 to 16 when the origin is (0,0).
            Rectangle rectCheck = new Rectangle(this.ClientRectangle.X + 1, this.ClientRectangle.Y + 2, 14, 14);
            GraphicsPath pathCheck = CreateRounderRectangle(rectCheck, 0, 0, false);
            using (var p = new Pen(Color.Black))
            {
                e.Graphics.DrawPath(p, pathCheck);
            }

            // The path must be disposed by hand because it is not in a using block; the variable
            // is reused for the inner shape.
            pathCheck.Dispose();

            if (this.Checked)
            {
                // Shrinking the box by 3 on each side gives (4,5) with size 8x8. In
                // CreateRounderRectangle the straight edges then collapse to single points (for
                // example, left runs from y 9 to y 9), leaving only the four corner curves as a
                // near-circular dot.
                rectCheck.Inflate(-3, -3);

                pathCheck = CreateRounderRectangle(rectCheck, 0, 0, true);
                using (var brush = new SolidBrush(controlOptions.ControlTextColor))
                {
                    e.Graphics.FillPath(brush, pathCheck);
                }

                using (var p = new Pen(controlOptions.ControlTextColor))
                {
                    e.Graphics.DrawPath(p, pathCheck);
                }

                pathCheck.Dispose();
            }
            
            // The text starts at x 17, two pixels past the box's right edge at 15, and is 18
            // pixels narrower than the client area.
            Rectangle rectFont = new Rectangle(this.ClientRectangle.X + 17, this.ClientRectangle.Y + 2, this.ClientRectangle.Width - 18, this.ClientRectangle.Height);
            using (var stringFormat = new StringFormat(StringFormatFlags.NoWrap))
            {
                stringFormat.Alignment = StringAlignment.Near;

                if (Enabled)
                {
                    using (var brush = new SolidBrush(controlOptions.WindowTextColor))
                    {
                        // Only the rectangle's location is passed, so with NoWrap the text draws
                        // on one line and is not clipped to rectFont's width.
                        e.Graphics.DrawString(Text, Font, brush, rectFont.Location, stringFormat);
                    }
                }
                else
                {
                    // When disabled, ControlPaint draws the text in its disabled style against the
                    // options' window colour, inside rectFont.
                    ControlPaint.DrawStringDisabled(e.Graphics, Text, Font, controlOptions.WindowColor, rectFont, stringFormat);
                }

                DrawFocus(e);
            }
        }

        /// <summary>
        /// Draws the focus rectangle across the full width, with its height capped at 19 pixels or
        /// the client height if that is smaller. It appears only when the control is focused, focus
        /// cues are shown and TabStop is set.
        /// </summary>
        private void DrawFocus(PaintEventArgs e)
        {
            CustomControlManager customControlManager = CustomControlManager.GetInstance();
            CustomControlOptions controlOptions = (m_controlOptionsOverride != null) ? m_controlOptionsOverride : customControlManager.CustomControlOptions;

            int height = 19;
            if (height > ClientRectangle.Height)
            {
                height = ClientRectangle.Height;
            }

            Rectangle rectFocus = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, height);
            if (Focused && ShowFocusCues && TabStop)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, rectFocus, controlOptions.ControlTextColor, controlOptions.ControlColor);
            } 
        }

        /// <summary>
        /// Builds a closed outline for rect, widened and heightened by the pad values. Straight
        /// edges are joined by four-point curves that cut each corner by 4 pixels. For a 14x14 rect
        /// at (1,2), the left edge runs from (1,12) to (1,6) and curves into the top edge at (5,2).
        /// </summary>
        private static GraphicsPath CreateRounderRectangle(Rectangle rect, int padWidth, int padHeight, bool isInnerPath)
        {
            rect.Width += padWidth;
            rect.Height += padHeight;
            GraphicsPath path = new GraphicsPath();
            path.Reset();
            // The points go clockwise from the lower left. Each corner uses five points stepping
            // one pixel in x and y, from an edge point 4 pixels from the corner to the matching
            // point on the next edge.
            Point p1 = new Point(rect.Left, rect.Bottom - 4),
                  p2 = new Point(rect.Left, rect.Top + 4),
                  p3 = new Point(rect.Left + 1, rect.Top + 3),
                  p4 = new Point(rect.Left + 2, rect.Top + 2),
                  p5 = new Point(rect.Left + 3, rect.Top + 1),
                  p6 = new Point(rect.Left + 4, rect.Top + 0),
                  p7 = new Point(rect.Right - 4, rect.Top + 0),
                  p8 = new Point(rect.Right - 3, rect.Top + 1),
                  p9 = new Point(rect.Right - 2, rect.Top + 2),
                  p10 = new Point(rect.Right - 1, rect.Top + 3),
                  p11 = new Point(rect.Right - 0, rect.Top + 4),
                  p12 = new Point(rect.Right - 0, rect.Bottom - 4),
                  p13 = new Point(rect.Right - 1, rect.Bottom - 3),
                  p14 = new Point(rect.Right - 2, rect.Bottom - 2),
                  p15 = new Point(rect.Right - 3, rect.Bottom - 1),
                  p16 = new Point(rect.Right - 4, rect.Bottom - 0),
                  p17 = new Point(rect.Left + 4, rect.Bottom - 0),
                  p18 = new Point(rect.Left + 3, rect.Bottom - 1),
                  p19 = new Point(rect.Left + 2, rect.Bottom - 2),
                  p20 = new Point(rect.Left + 1, rect.Bottom - 3);

            path.AddLine(p1, p2);
            path.AddCurve(new Point[] { p2, p3, p4, p5, p6 });
            path.AddLine(p6, p7);
            path.AddCurve(new Point[] { p7, p8, p9, p10, p11 });
            path.AddLine(p11, p12);
            path.AddCurve(new Point[] { p12, p13, p14, p15, p16 });
            path.AddLine(p16, p17);
            path.AddCurve(new Point[] { p17, p18, p19, p20, p1 });

            return path;
        }

        #region ICustomControlImplementation

        /// <summary>
        /// When set, these options replace the shared manager options for both the body and the
        /// focus rectangle; null restores the shared ones.
        /// </summary>
        public CustomControlOptions ControlOptionsOverride
        {
            get { return (m_controlOptionsOverride); }
            set { m_controlOptionsOverride = value; }
        }

        /// <summary>
        /// InvokePaint raises the Paint event of control c with e, so c is painted, not this
        /// instance.
        /// </summary>
        public void PaintSelf(Control c, PaintEventArgs e)
        {
            InvokePaint(c, e);
        }

        public void PaintSelfBackground(Control c, PaintEventArgs e)
        {
            InvokePaintBackground(c, e);
        }

        /// <summary>
        /// The explicit interface properties forward to Control's Parent and Location.
        /// </summary>
        Control ICustomControl.Parent
        {
            get
            {
                return Parent;
            }
            set
            {
                Parent = value;
            }
        }

        Point ICustomControl.Location
        {
            get
            {
                return Location;
            }
            set
            {
                Location = value;
            }
        }

        #endregion
    }
}
