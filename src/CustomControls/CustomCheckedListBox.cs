/*
 * Checked list box with a fixed single border and check-on-click. OnDrawItem draws each item's
 * check box, tick, selection and text using colours from CustomControlManager.GetInstance().
 * Before every paint message, WndProc copies the window colours from those options into BackColor
 * and ForeColor. BorderStyle and CheckOnClick are hidden by properties whose setters ignore
 * values, so the constructor's settings cannot be changed through them.
 */
using TelriRo;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace LanneRia.CustomControls
{
	public class CustomCheckedListBox : CheckedListBox
	{
		public CustomCheckedListBox()
		{
			base.BorderStyle = BorderStyle.FixedSingle;
			base.CheckOnClick = true;
			// Font choice depends on Environment2.IsWindows7OrLater.
			if (Environment2.IsWindows7OrLater)
			{
				this.Font = SystemFonts.DialogFont;
			}
			else
			{
				this.Font = SystemFonts.IconTitleFont;
			}
		}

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

		public new BorderStyle BorderStyle
		{
			get
			{
				return base.BorderStyle;
			}
			set
			{
			}
		}

		public new bool CheckOnClick
		{
			get { return base.CheckOnClick; }
			set
			{
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			// An index outside Items, such as -1 for an empty list, falls back to the default
			// drawing.
			if (e.Index < 0 || e.Index >= this.Items.Count)
			{
				base.OnDrawItem(e);
				return;
			}

			CustomControlManager custCtrlMgr = CustomControlManager.GetInstance();

			int checkSize = 13;
			Rectangle bounds = e.Bounds;
			int padding = 1;

			// With a font height of 13, itemHeight is 15 and checkPadding is (15-13)/2 = 1. If
			// bounds.Height were 12, then 1+13 > 12, checkPadding becomes -1, and the box moves up
			// one pixel.
			int itemHeight = Font.Height + (2 * padding);
			int checkPadding = Math.Max((itemHeight - checkSize) / 2, 0);
			if (checkPadding + checkSize > bounds.Height)
			{
				checkPadding = bounds.Height - checkSize;
			}
			Rectangle checkRect = new Rectangle(bounds.X + padding, bounds.Y + checkPadding, checkSize, checkSize);
			if (RightToLeft == RightToLeft.Yes)
			{
				// In right-to-left layout the check box sits at the right edge, one padding pixel
				// in.
				checkRect.X = bounds.X + bounds.Width - checkSize - padding;
			}

			System.Drawing.Drawing2D.GraphicsPath gp = CustomControlUtils.CreateRoundRectangle(checkRect, 0, 0);
			using (SolidBrush b = new SolidBrush(custCtrlMgr.CustomControlOptions.ControlColor))
			{
				e.Graphics.FillPath(b, gp);
			}

			using (Pen p = new Pen(Color.Black))
			{
				e.Graphics.DrawPath(p, gp);
			}

			gp.Dispose();

			{
				CheckState checkState = this.GetItemCheckState(e.Index);
				// Indeterminate items get the same tick as Checked items.
				if (checkState == CheckState.Checked || checkState == CheckState.Indeterminate)
				{
					// Six points forming the tick shape, laid out inside the 13-pixel box.
					Point[] points = new Point[]
					{
						new Point(checkRect.X + 2, checkRect.Y + 6),
						new Point(checkRect.X + 5, checkRect.Y + 9),
						new Point(checkRect.X + 11, checkRect.Y + 3),
						new Point(checkRect.X + 11, checkRect.Y + 5),
						new Point(checkRect.X + 5, checkRect.Y + 11),
						new Point(checkRect.X + 2, checkRect.Y + 8)
					};
					using (Brush b = new SolidBrush(custCtrlMgr.CustomControlOptions.ControlTextColor))
					{
						e.Graphics.FillPolygon(b, points);
					}
				}
			}

			{
				Rectangle itemRect = new Rectangle(bounds.X + checkSize + (padding * 2), bounds.Y, bounds.Width - (checkSize + (padding * 2)), bounds.Height);
				if (RightToLeft == RightToLeft.Yes)
				{
					// In right-to-left layout the text area starts at the left edge and keeps the
					// same width, leaving the right side for the check box.
					itemRect.X = bounds.X;
				}

				string text = "";
				Color backColor = custCtrlMgr.CustomControlOptions.WindowColor;
				Color foreColor = custCtrlMgr.CustomControlOptions.WindowTextColor;
				if (!this.Enabled) foreColor = SystemColors.GrayText;
				{
					// This braced block is not governed by the preceding if, which ends at its own
					// statement, so it runs for every item.
					text = this.GetItemText(this.Items[e.Index]);
					// Highlighting is skipped when SelectionMode is None. A disabled list shows
					// selection with InactiveBorder and GrayText instead.
					if (this.SelectionMode != SelectionMode.None && (e.State & DrawItemState.Selected) == DrawItemState.Selected)
					{
						if (this.Enabled)
						{
							backColor = SystemColors.Highlight;
							foreColor = SystemColors.HighlightText;
						}
						else
						{
							backColor = SystemColors.InactiveBorder;
							foreColor = SystemColors.GrayText;
						}
					}
					using (Brush backBrush = new SolidBrush(backColor))
					{
						e.Graphics.FillRectangle(backBrush, itemRect);
					}

					{
						Rectangle textRect = new Rectangle(itemRect.X + 1, itemRect.Y, itemRect.Width - 1, itemRect.Height - (padding * 2));
						TextFormatFlags flags = TextFormatFlags.Default;
						// NoPrefix makes '&' in item text appear literally rather than as an
						// underline.
						flags |= TextFormatFlags.NoPrefix;
						if (UseTabStops || UseCustomTabOffsets)
						{
							flags |= TextFormatFlags.ExpandTabs;
						}
						if (RightToLeft == RightToLeft.Yes)
						{
							flags |= TextFormatFlags.RightToLeft;
							flags |= TextFormatFlags.Right;
						}
						TextRenderer.DrawText(e.Graphics, text, this.Font, textRect, foreColor, flags);

						// The focus rectangle is drawn only when the item has focus and the system
						// has not asked to suppress focus rectangles.
						if ((e.State & DrawItemState.Focus) == DrawItemState.Focus && (e.State & DrawItemState.NoFocusRect) != DrawItemState.NoFocusRect)
						{
							ControlPaint.DrawFocusRectangle(e.Graphics, itemRect, foreColor, backColor);
						}
					}
				}
			}
		}

		protected override void WndProc(ref Message m)
		{
			//WM_PAINT = 0x000F
			if (m.Msg == 0x000F)
			{
				CustomControlManager custCtrlMgr = CustomControlManager.GetInstance();
				if (this.BackColor != custCtrlMgr.CustomControlOptions.WindowColor)
				{
					this.BackColor = custCtrlMgr.CustomControlOptions.WindowColor;
				}
				if (this.ForeColor != custCtrlMgr.CustomControlOptions.WindowTextColor)
				{
					this.ForeColor = custCtrlMgr.CustomControlOptions.WindowTextColor;
				}
			}
			base.WndProc(ref m);
		}
	}
}
