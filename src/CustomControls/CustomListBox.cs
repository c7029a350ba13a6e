/*
 * Owner-drawn list box that takes its background and text colours from CustomControlOptions. It
 * uses the per-control override when one is set and the CustomControlManager instance's shared
 * options otherwise. Colours are reapplied on each paint message and each item draw, so option
 * changes show without extra calls. Each item's height is measured from the font, and the widest
 * drawn item sets the horizontal scroll extent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TelriRo;

namespace LanneRia.CustomControls
{
	public class CustomListBox : ListBox
	{
		private const int WM_PAINT = 0x000F;

		private CustomControlOptions m_controlOptionsOverride = null;
		/// <summary>
		/// Largest measured item height. It stays -1 until OnMeasureItem has run, so
		/// GetMaxItemHeight returns ItemHeight before then.
		/// </summary>
		private int m_maxItemHeight = -1;

		public CustomListBox() : base()
		{
			base.BorderStyle = BorderStyle.FixedSingle;
			base.DrawMode = DrawMode.OwnerDrawVariable;

			if (Environment2.IsWindows7OrLater)
			{
				this.Font = SystemFonts.DialogFont;
			}
			else
			{
				this.Font = SystemFonts.IconTitleFont;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		 Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Never)]
		public override Font Font
		{
			get { return base.Font;  }
			set { base.Font = value; }
		}

		/// <summary>
		/// The setter ignores assignments, so the owner-draw mode set in the constructor cannot be
		/// changed through this type.
		/// </summary>
		public new System.Windows.Forms.DrawMode DrawMode
		{
			get { return base.DrawMode; }
			set { }
		}

		public new System.Windows.Forms.BorderStyle BorderStyle
		{
			get { return base.BorderStyle; }
			set { }
		}

		public CustomControlOptions ControlOptionsOverride
		{
			get { return m_controlOptionsOverride; }
			set { m_controlOptionsOverride = value; }
		}

		public int GetMaxItemHeight()
		{
			if (m_maxItemHeight > 0) return m_maxItemHeight;

			return this.ItemHeight;
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			// Every item gets the height of one line of text in the current font, whatever its
			// content.
			e.ItemHeight = (int) Math.Ceiling(e.Graphics.MeasureString("dummy", this.Font).Height);

			m_maxItemHeight = Math.Max(m_maxItemHeight, e.ItemHeight);
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			CustomControlManager manager = CustomControlManager.GetInstance();

			CustomControlOptions options = m_controlOptionsOverride ?? manager.CustomControlOptions;

			if (BackColor != options.WindowColor)
			{
				BackColor = options.WindowColor;
			}
			
			// The index can be -1 when there is no item to draw, so drawing is limited to valid
			// indexes.
			if ((e.Index >= 0) && (e.Index < this.Items.Count))
			{
				e.DrawBackground();

				Color foreColor = options.WindowTextColor;

				if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				{
					foreColor = SystemColors.HighlightText;
				}

				using (SolidBrush foreColorBrush = new SolidBrush(foreColor))
				{
					e.Graphics.DrawString(this.Items[e.Index].ToString(), e.Font, foreColorBrush, e.Bounds, StringFormat.GenericDefault);
				}

				// HorizontalExtent only grows: an item 180 pixels wide raises an extent of 120 to
				// 180, and a later narrower item leaves it at 180.
				int width = (int) e.Graphics.MeasureString(this.Items[e.Index].ToString(), e.Font).Width;

				if (this.HorizontalExtent < width)
				{
					this.HorizontalExtent = width;
				}
				
				e.DrawFocusRectangle();
			}
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_PAINT)
			{
				CustomControlManager manager = CustomControlManager.GetInstance();

				CustomControlOptions options = m_controlOptionsOverride ?? manager.CustomControlOptions;

				if (this.BackColor != options.WindowColor)
				{
					this.BackColor = options.WindowColor;
				}
				if (this.ForeColor != options.WindowTextColor)
				{
					this.ForeColor = options.WindowTextColor;
				}
			}

			base.WndProc(ref m);
		}
	}
}
