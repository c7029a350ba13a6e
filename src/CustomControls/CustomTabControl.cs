/*
 * Draws a themed TabControl itself. Each paint fills a transparent background, fills every tab
 * header with a rounded gradient shape, frames the page area in black, then draws a line in the
 * control colour under the selected tab. Colours come from ControlOptionsOverride when it is set,
 * otherwise from the shared CustomControlManager options. Multiline is switched on in the
 * constructor, and the public setter ignores new values. The ICustomControl members let other code
 * paint through this control and move or reparent it.
 */
namespace LanneRia.CustomControls {
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	
	public class CustomTabControl : TabControl, ICustomControl {
		///////////////////////////////////////////////
		// Fields
		///////////////////////////////////////////////

		private CustomControlOptions m_controlOptionsOverride;

		/// <summary>
		/// Last pointer position inside the control; it is reset to Point.Empty when the pointer
		/// leaves.
		/// </summary>
		protected Point m_mousePoint = Point.Empty;

		///////////////////////////////////////////////
		// Constructors
		///////////////////////////////////////////////

        public CustomTabControl() {
			// Set through base because the Multiline property declared below discards assignments.
			base.Multiline = true;
			// UserPaint and AllPaintingInWmPaint send all drawing through OnPaint and
			// OnPaintBackground, and the double buffer keeps the layered drawing from flickering.
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			
			// Tabs are 15 pixels high. With the default Normal size mode the zero width is not
			// used and each tab fits its text, and Padding adds 9 pixels on each side of that
			// text.
			ItemSize = new Size(0, 15);
			Padding = new Point(9, 0);
			
			ResizeRedraw = true;
        }


        ///////////////////////////////////////////////
        // Overridden Properties
        ///////////////////////////////////////////////

		public new bool Multiline {
			get { return base.Multiline; }
			// Assignments are discarded, so the control stays multiline.
			set { return; }
		}

		
		//////////////////////////////////////
		// Overridden Methods
		//////////////////////////////////////

		protected override void OnMouseEnter(EventArgs e) {
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e) {
			m_mousePoint = Point.Empty;
			base.OnMouseLeave(e);
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			m_mousePoint = e.Location;
			base.OnMouseMove(e);
		}

		protected override void OnPaintBackground(PaintEventArgs pevent) {
			CustomControlUtils.PaintTransparentBackground(this, pevent.Graphics, ClientRectangle);
		}

        protected override void OnPaint(PaintEventArgs e) {
			CustomControlUtils.PaintTransparentBackground(this, e.Graphics, ClientRectangle);
            // The order matters: the selected-tab line is drawn last so that it lies over the page
            // frame.
            PaintTabs(e);
            PaintTabPage(e);
            PaintSelectedTab(e);
        }

        private void PaintTabs(PaintEventArgs e) {
			CustomControlManager customControlManager = CustomControlManager.GetInstance();
			CustomControlOptions controlOptions = m_controlOptionsOverride != null ? m_controlOptionsOverride : customControlManager.CustomControlOptions;

			// make the background color of all the tab pages the same as the control color
			for (int i = 0; i < TabCount; i++) {
				// Every page gets the theme colour. The comparison avoids assigning an unchanged
				// value on each repaint.
				if (TabPages[i].BackColor != controlOptions.ControlColor) {
					TabPages[i].BackColor = controlOptions.ControlColor;
				}
				PaintTab(e, i);
			}
        }

		private void PaintTab(PaintEventArgs e, int index) {
			CustomControlManager customControlManager = CustomControlManager.GetInstance();
			CustomControlOptions controlOptions = m_controlOptionsOverride != null ? m_controlOptionsOverride : customControlManager.CustomControlOptions;
	
			GraphicsPath path = GetTabPath(index);
			Rectangle recHeader = GetTabRect(index);
			Color colImgSep = controlOptions.ControlColor;

            // lighten the control color if it is not the selected tab so that it shows up against the darker selected tab
			Color colDocHeader = ControlPaint.Light(colImgSep, controlOptions.Gradient);
			
			if (index == SelectedIndex) {
                colDocHeader = colImgSep;
			}
			
			RectangleF pathBounds = path.GetBounds();
			// At 90 degrees the gradient runs top to bottom, so an unselected tab fades from the
			// lighter colour at its top to the control colour at its bottom.
			using (LinearGradientBrush brush = new LinearGradientBrush(pathBounds, colDocHeader, colImgSep, 90f)) {
				e.Graphics.FillPath(brush, path);	
			}

			// paint a black line at the edge of the tab
            using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.Black))
            {
                // The path is never closed, so the outline covers the sides and top but not the
                // bottom edge; FillPath above still fills it as a closed shape.
                e.Graphics.DrawPath(pen, path);
            }

			// if the tab isnt the selected tab then draw it one pixel lower than the selected tab
			if (index != SelectedIndex) {
				recHeader.Y += 1;
			}

			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			format.Trimming = StringTrimming.EllipsisCharacter;

            // A CustomTabPage can supply its own header font and text colour; a plain TabPage uses
            // its Font and the theme text colour.
            CustomTabPage customTabPage = TabPages[index] as CustomTabPage;

			// now paint the tab text
            Color textColor = controlOptions.ControlTextColor;
            // Color.Empty means the page sets no text colour of its own.
            if (customTabPage != null && customTabPage.HeaderTextColor != Color.Empty) {
                textColor = customTabPage.HeaderTextColor;
            }
			// The text is drawn greyed if either the whole control or this page is disabled.
			if (!Enabled || !TabPages[index].Enabled) {
                if (customTabPage != null) {
                    ControlPaint.DrawStringDisabled(e.Graphics, customTabPage.Text, customTabPage.HeaderFont, textColor, recHeader, format);
			    }
                else {
                    ControlPaint.DrawStringDisabled(e.Graphics, TabPages[index].Text, TabPages[index].Font, textColor, recHeader, format);
                }
            }
			else {
                using (SolidBrush brush = new SolidBrush(textColor)) {
                    if (customTabPage != null) {
                        e.Graphics.DrawString(customTabPage.Text, customTabPage.HeaderFont, brush, recHeader, format);
                    }
                    else {
                        e.Graphics.DrawString(TabPages[index].Text, TabPages[index].Font, brush, recHeader, format);
                    }
                }
			}

            // GetTabPath makes a new path on each call, so the caller disposes it.
            path.Dispose();
            format.Dispose();
		}

		private void PaintTabPage(PaintEventArgs e) {
			if (TabCount > 0) {
				CustomControlManager customControlManager = CustomControlManager.GetInstance();
			    CustomControlOptions controlOptions;
				if (m_controlOptionsOverride != null) {
					controlOptions = m_controlOptionsOverride;
				}
				else {
					controlOptions = customControlManager.CustomControlOptions;
				}
	
				Rectangle recTabPage = this.DisplayRectangle;
				// DisplayRectangle is the page area; growing it by one pixel on every side puts
				// the frame just outside the page contents.
				recTabPage.Inflate(1, 1);

                using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.Black))
                {
                    e.Graphics.DrawRectangle(pen, recTabPage);
                }
			}
		}

		private void PaintSelectedTab(PaintEventArgs e) {
			if (SelectedIndex >= 0) {
				CustomControlManager customControlManager = CustomControlManager.GetInstance();
				CustomControlOptions controlOptions = m_controlOptionsOverride != null ? m_controlOptionsOverride : customControlManager.CustomControlOptions;
				
				Color colImgSep = controlOptions.ControlColor;
				
				// draw the imgsep in front of everything
				Rectangle recHeader = GetTabRect(SelectedIndex);
                using (System.Drawing.Pen pen = new System.Drawing.Pen(colImgSep)) 
				{
					// The line runs one pixel below the header, inset 2 pixels from each side. For
					// example, a header with Left 10, Right 60 and Bottom 20 gives a line from
					// (12,21) to (58,21).
					e.Graphics.DrawLine(pen, recHeader.Left + 2, recHeader.Bottom+1, recHeader.Right - 2, recHeader.Bottom+1);
				}
			}
		}
		
		/// <summary>
		/// Builds the open outline of one tab from its header rectangle; index 0 of the points
		/// array is not used. For example, Left 10, Top 2, Right 60 and Bottom 17 run from (11,17)
		/// up to (11,4), curve through (12,3) to (13,2), go across to (57,2), curve through (58,3)
		/// to (59,4), and go down to (59,17).
		/// </summary>
		private GraphicsPath GetTabPath(int index) {
			GraphicsPath gPath = new GraphicsPath();
			gPath.Reset();

			// Define the corner points 1 to 8 of the tab, from the bottom left
			// up over the top to the bottom right.
			// 1-2, 4-5 and 7-8 are drawn as lines, 2-3-4 and 5-6-7 as curves
			Rectangle recHeader = GetTabRect(index);
			Point[] points = new Point[9];
			points[1] = new Point(recHeader.Left + 1, recHeader.Bottom);
			points[2] = new Point(recHeader.Left + 1, recHeader.Top + 2);
			points[3] = new Point(recHeader.Left + 2, recHeader.Top + 1);
			points[4] = new Point(recHeader.Left + 3, recHeader.Top);
			points[5] = new Point(recHeader.Right - 3, recHeader.Top);
			points[6] = new Point(recHeader.Right - 2, recHeader.Top + 1);
			points[7] = new Point(recHeader.Right - 1, recHeader.Top + 2);
			points[8] = new Point(recHeader.Right - 1, recHeader.Bottom);

			gPath.AddLine(points[1], points[2]);
			gPath.AddCurve(new Point[] {points[2], points[3], points[4]});
			gPath.AddLine(points[4], points[5]);
			gPath.AddCurve(new Point[] {points[5], points[6], points[7]});
			gPath.AddLine(points[7], points[8]);
			
			return gPath;
		}
		
		//////////////////////////////////////
		// ICustomControl Methods
		//////////////////////////////////////

		public void PaintSelf(Control c, PaintEventArgs e) {
			// Control.InvokePaint raises the Paint event of c with these arguments.
			this.InvokePaint(c, e);	
		}

		public void PaintSelfBackground(Control c, PaintEventArgs e) {
			this.InvokePaintBackground(c, e);	
		}
		
		//////////////////////////////////////
		// ICustomControl Accessors
		//////////////////////////////////////

		public CustomControlOptions ControlOptionsOverride {
			// Null means the shared manager options are used. The value is read on each paint, so
			// a change shows at the next repaint.
			get { return m_controlOptionsOverride; }
			set { m_controlOptionsOverride = value; }
		}

		/// <summary>
		/// Explicit implementations that forward the interface's Parent and Location to the
		/// inherited Control properties.
		/// </summary>
		Control ICustomControl.Parent {
			get { return Parent; }
			set { Parent = value; }
		}

		Point ICustomControl.Location {
			get { return Location; }
			set { Location = value; }
		}
    }
}
