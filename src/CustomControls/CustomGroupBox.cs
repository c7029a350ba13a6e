/*
 * Paints a group box by hand, taking its border, caption and optional plus/minus box colours from
 * per-instance options or, when none are set, from CustomControlManager.GetInstance(). When
 * Collapsible is set, a mouse-up in the toggle area flips IsCollapsed, which calls Collapse or
 * Expand to switch between a fixed 20-pixel height with children hidden and the remembered full
 * height with them shown, then raises CollapseBoxClickedEvent. The full height is recorded on each
 * paint while expanded, and on the first Collapse if no paint has recorded it yet.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
	public class CustomGroupBox : GroupBox
	{
		#region Delegates
		public delegate void CollapseBoxClickedEventHandler(object sender);

		#endregion
		#region Events
		public event CollapseBoxClickedEventHandler CollapseBoxClickedEvent;
		#endregion
		#region Members
		private const	int		c_collapsedHeight = 20;
		private			bool	m_prevAutoSize;
		/// <summary>
		/// The toggle's base rectangle in client coordinates; OnPaint draws the box, and OnMouseUp
		/// hit-tests it, as a shifted, smaller copy of it at x 12 to 20 and y 2 to 10.
		/// </summary>
		private			Rectangle m_toggleRect = new Rectangle(8, 2, 11, 11);
		private			CustomControlOptions	m_controlOptionsOverride;
		/// <summary>
		/// -1 means no height recorded yet; Collapse captures the current height only while it is
		/// still -1.
		/// </summary>
		private			int		m_fullHeight = -1;	// height of this control for when it is expanded
		private			bool	m_collapsible;
		private			bool	m_collapsed;
		/// <summary>
		/// True only around the height change in Collapse, so OnPaint does not record the collapsed
		/// height as the full height.
		/// </summary>
		private			bool	m_resizingFromCollapse;
		#endregion
		#region Properties
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Font Font
		{
			get{return base.Font;}
			set{base.Font = value;}
		}
		public CustomControlOptions ControlOptionsOverride
		{
			get{return m_controlOptionsOverride;}
			set{m_controlOptionsOverride = value;}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		public bool Collapsible
		{
			get{return m_collapsible;}
			set
			{
				if(m_collapsible != value)
				{
					m_collapsible = value;
					Invalidate();
				}
			}
		}
		/// <summary>
		/// Gets the expanded height of the control to the nearest integer.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int FullHeight
		{
			get{return m_fullHeight;}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(false)]
		public bool IsCollapsed
		{
			get{return (m_collapsible && m_collapsed);}
			set
			{
				// When not collapsible the value is only stored and nothing resizes; otherwise the
				// flag is set before Collapse runs, so OnPaint stops updating the full height.
				if(m_collapsible)
				{
					if(value != m_collapsed)
					{
						m_collapsed = value;
						if(value)
						{
							this.Collapse();
						}
						else
						{
							this.Expand();
						}
					}
				}
				else
				{
					m_collapsed = value;
				}
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int CollapsedHeight
		{
			get{return c_collapsedHeight;}
		}
		#endregion
		#region Constructor
		public CustomGroupBox() : base()
		{
			this.Font = SystemFonts.DialogFont;
		}
		#endregion
		#region Instance Methods
		public void Collapse()
		{
			m_collapsed = true;
			if(m_fullHeight == -1)
			{
				m_fullHeight = this.Height;
			}

			// AutoSize would override the fixed height, so it is switched off and remembered for
			// Expand to restore.
			if(this.AutoSize)
			{
				m_prevAutoSize = true;
				AutoSize = false;
			}
            
			m_resizingFromCollapse = true;
			Height = c_collapsedHeight;
			m_resizingFromCollapse = false;

			foreach(Control c in this.Controls)
			{
				c.Visible = false;
			}
			Invalidate();
		}
		public void Expand()
		{
			m_collapsed = false;
            Height = m_fullHeight;

			if(m_prevAutoSize)
			{
				AutoSize = true;
			}

			foreach(Control c in this.Controls)
			{
				c.Visible = true;
			}
			Invalidate();
		}
		#endregion
		#region Overrides
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Clicks in the toggle area return early, so base.OnMouseUp and MouseUp subscribers
			// never see them.
			if(m_collapsible && new Rectangle(m_toggleRect.X + 4, m_toggleRect.Y, m_toggleRect.Width - 2, m_toggleRect.Height - 2).Contains(e.Location))
			{
				IsCollapsed = !IsCollapsed;
                
				if(this.CollapseBoxClickedEvent != null)
				{
					this.CollapseBoxClickedEvent(this);
				}
				return;
			}

			base.OnMouseUp(e);
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			// Resizes made while the box is open are kept for the next Expand because every such
			// paint records the current height.
			if(!this.m_resizingFromCollapse && !this.m_collapsed)
			{
				this.m_fullHeight = this.Height;
			}

			CustomControlManager controlManager = CustomControlManager.GetInstance();
			CustomControlOptions controlOptions = this.m_controlOptionsOverride != null ? 
				this.m_controlOptionsOverride : controlManager.CustomControlOptions;			
		

			Graphics g = e.Graphics;
			int textStartX = 8; // beginning x coordinate of the text
			if(m_collapsible)
			{
				textStartX += m_toggleRect.Width + 4;
			}
			Pen borderPen = new Pen(controlOptions.ControlTextColor);
			
			Rectangle rectangle = this.ClientRectangle;
			rectangle.X += textStartX;
			rectangle.Width -= 2 * textStartX;

			try
			{
				Size preferredSize;
				using(Brush textBrush = new SolidBrush(controlOptions.ControlTextColor))
				{
					using(StringFormat stringFormat = new StringFormat())
					{
						stringFormat.HotkeyPrefix = this.ShowKeyboardCues ? HotkeyPrefix.Show : HotkeyPrefix.Hide;
						if(this.RightToLeft == RightToLeft.Yes)
						{
							stringFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
						}
                        
						preferredSize = Size.Ceiling(g.MeasureString(this.Text, this.Font, rectangle.Width, stringFormat));

						// Draw the groupbox text.
						if(this.Enabled)
						{
							g.DrawString(this.Text, this.Font, textBrush, (RectangleF) rectangle, stringFormat);
						}
						else
						{
							ControlPaint.DrawStringDisabled(g, this.Text, this.Font, controlOptions.ControlColor, (RectangleF) rectangle, stringFormat);
						}
					}
				}

				// Draw collapse box.
				if(m_collapsible)
				{
					Rectangle collapseRect = m_toggleRect;
					// The drawn box is 8 by 8 at (12, 2); the minus runs from (14, 6) to (18, 6)
					// and the plus bar from (16, 4) to (16, 8).
					collapseRect.X+=4; collapseRect.Width-=3; collapseRect.Height-=3;
					
					g.DrawRectangle(borderPen, collapseRect);
					// Draw the minus
					g.DrawLine(borderPen, collapseRect.X+2, collapseRect.Y+4, collapseRect.X+6, collapseRect.Y+4);

					if(m_collapsed)
					{
						// Draw the bar part of the plus
						g.DrawLine(borderPen, collapseRect.X+4, collapseRect.Y+2, collapseRect.X+4, collapseRect.Y+6);
					}
				}

				// With the toggle, startX is 23 - 15 = 8, the same as without, so the border gap
				// always begins at x 8 and also spans the toggle box.
				int startX = textStartX;			
				if(m_collapsible)
				{
					startX -= m_toggleRect.Width + 4;
				}
				int endX;              
				if(m_collapsible)
				{
					// The gap ends after the caption, clamped to 6 pixels from the right edge;
					// width 200 with text 60 wide gives min(23 + 60, 194) = 83 with the toggle, or
					// min(8 + 60, 194) = 68 without.
					endX = Math.Min(textStartX + preferredSize.Width, this.Width - 6);
				}
				else
				{
					endX = Math.Min(startX + preferredSize.Width, this.Width - 6);
				}
				
				int groupTop = this.FontHeight / 2; // the vertical point where the groupbox starts (at the top)

				// Draw the groupbox.
				using(GraphicsPath groupPath = GetGroupPath(startX, endX, groupTop))
				{
					e.Graphics.DrawPath(borderPen, groupPath);
				}
			}
			finally
			{
				borderPen.Dispose();
			}
		}
		#endregion
		#region Helpers

		/// <summary>
		/// Traces the border clockwise from the gap's right end around all four sides back to its
		/// left end, leaving the stretch between gapStartX and gapEndX open for the caption; each
		/// corner is a three-point curve cutting it by two pixels.
		/// </summary>
		private GraphicsPath GetGroupPath(int gapStartX, int gapEndX, int top)
		{
			GraphicsPath path = new GraphicsPath();
			path.Reset();
			Point startPoint = new Point(gapEndX, top);
			Point topRight = new Point(this.Width - 3, top);
			Point topRightCorner = new Point(this.Width - 2, top + 1);
			Point rightTop = new Point(this.Width - 1, top + 2);
			Point rightBottom = new Point(this.Width - 1, this.Height - 3);
			Point bottomRightCorner = new Point(this.Width - 2, this.Height - 2);
			Point bottomRight = new Point(this.Width - 3, this.Height - 1);
			Point bottomLeft = new Point(2, this.Height - 1);
			Point bottomLeftCorner = new Point(1, this.Height - 2);
			Point leftBottom = new Point(0, this.Height - 3);
			Point leftTop = new Point(0, top + 2);
			Point topLeftCorner = new Point(1, top + 1);
			Point topLeft = new Point(2, top);
			Point endPoint = new Point(gapStartX, top);
			path.AddLine(startPoint, topRight);
			path.AddCurve(new Point[] {topRight, topRightCorner, rightTop});
			path.AddLine(rightTop, rightBottom);
			path.AddCurve(new Point[] {rightBottom, bottomRightCorner, bottomRight});
			path.AddLine(bottomRight, bottomLeft);
			path.AddCurve(new Point[] {bottomLeft, bottomLeftCorner, leftBottom});
			path.AddLine(leftBottom, leftTop);
			path.AddCurve(new Point[] {leftTop, topLeftCorner, topLeft});
			path.AddLine(topLeft, endPoint);
			return path;
		}
		#endregion
	}
}
