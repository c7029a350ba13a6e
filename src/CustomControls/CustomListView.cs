/*
 * Keeps a ListView's colours in step with the shared theme options and draws its column headers
 * itself. Every draw callback and every WM_PAINT message takes the options from
 * ControlOptionsOverride when it is set, or else from the CustomControlManager instance. It copies
 * their window colours into BackColor and ForeColor before anything is drawn. Headers get a
 * vertical gradient, a separator line on the right and trimmed text, while items and sub-items
 * keep the default drawing. In details view the last column is widened so the columns together are
 * never narrower than the client area.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TelriRo;

namespace LanneRia.CustomControls
{
	/// <summary>
	/// CustomListView base class that all customized ListViews should inherit from.
	/// This way, if the colors pref ever changes, the CustomListView or derived
	/// CustomListView will handle the message and refresh the control.
	/// </summary>
	public class CustomListView : ListView
	{
		/// <summary>
		/// Header text layout: vertically centred, kept on one line and cut with an ellipsis when
		/// the column is too narrow.
		/// </summary>
		private StringFormat						m_format;
		/// <summary>
		/// When not null, these options win over the shared manager options in every draw and paint
		/// path below.
		/// </summary>
		private CustomControlOptions				m_controlOptionsOverride;

		public								CustomListView()
		{
			m_format						= new StringFormat();
			m_format.LineAlignment			= StringAlignment.Center;
			m_format.FormatFlags			= StringFormatFlags.NoWrap;
			m_format.Trimming				= StringTrimming.EllipsisCharacter;

			// Owner drawing is what routes header, item and sub-item painting through the
			// overrides below.
			OwnerDraw						= true;

			// The header text in OnDrawColumnHeader picks its font on the same version test, so
			// headers and rows match.
			if(Environment2.IsWindows7OrLater == true)
				Font						= SystemFonts.DialogFont;
			else
				Font						= SystemFonts.IconTitleFont;
		}

		/// <summary>
		/// Hidden from the designer and never serialized, so the system font chosen in the
		/// constructor is not overwritten by form code.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden),
		 System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never),
		 System.ComponentModel.Browsable(false)]
		public override Font				Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font					= value;
			}
		}

		protected override void				OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
		{
			if(View == View.Details &&
				Columns.Count > 0)
			{
				int							widthSum						= 0;

				foreach(ColumnHeader column in Columns)
					widthSum				+= column.Width;

				// Only widens, never shrinks: with client width 500 and columns 284, 70 and 132
				// (sum 486), the last column becomes 500 - (486 - 132) = 146. If setting the width
				// raises this handler again, the sum then equals the client width and nothing more
				// changes.
				if(widthSum < ClientRectangle.Width)
					Columns[Columns.Count - 1].Width						= ClientRectangle.Width - (widthSum - Columns[Columns.Count - 1].Width);
			}

			base.OnColumnWidthChanged(e);
		}

		protected override void				OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
		{
			CustomControlManager			customControlManager			= CustomControlManager.GetInstance();

			// A null override falls back to the application-wide options, so a single control can
			// be themed differently.
			CustomControlOptions			customControlOptions			= m_controlOptionsOverride != null ? m_controlOptionsOverride : customControlManager.CustomControlOptions;

			if(BackColor != customControlOptions.WindowColor)
				BackColor													= customControlOptions.WindowColor;

			if(ForeColor != customControlOptions.WindowTextColor)
				ForeColor													= customControlOptions.WindowTextColor;

			Rectangle			 	  		colHeaderBounds					= e.Bounds;

			Color							controlColor					= customControlOptions.ControlColor;
			Color							controlColorLight				= ControlPaint.Light(controlColor, customControlOptions.Gradient);

			// The brush runs from y 0 to the header height, light at the top and the plain control
			// colour at the bottom.
			using(LinearGradientBrush gradBrush = new LinearGradientBrush(new Point(0, 0), new Point(0, colHeaderBounds.Height), controlColorLight, controlColor))
				e.Graphics.FillRectangle(gradBrush, colHeaderBounds);

			// One-pixel separator on the right edge, kept 2 pixels clear of the top and bottom.
			using(Pen separatorPen = new Pen(controlColor))
				e.Graphics.DrawLine(separatorPen, new Point(colHeaderBounds.Right - 1, colHeaderBounds.Top + 2), new Point(colHeaderBounds.Right - 1, colHeaderBounds.Bottom - 2));

			Color							controlTextColor				= customControlOptions.ControlTextColor;
			using(SolidBrush controlTextBrush = new SolidBrush(controlTextColor))
			{
				if(Environment2.IsWindows7OrLater == true)
					e.Graphics.DrawString(e.Header.Text, SystemFonts.DialogFont, controlTextBrush, colHeaderBounds, m_format);
				else
					e.Graphics.DrawString(e.Header.Text, SystemFonts.IconTitleFont, controlTextBrush, colHeaderBounds, m_format);
			}

			base.OnDrawColumnHeader(e);
		}

		protected override void				OnDrawItem(DrawListViewItemEventArgs e)
		{
			CustomControlManager			customControlManager			= CustomControlManager.GetInstance();

			CustomControlOptions			customControlOptions			= m_controlOptionsOverride != null ? m_controlOptionsOverride : customControlManager.CustomControlOptions;

			if(BackColor != customControlOptions.WindowColor)
				BackColor													= customControlOptions.WindowColor;

			if(ForeColor != customControlOptions.WindowTextColor)
				ForeColor													= customControlOptions.WindowTextColor;

			// Only the colours are themed for items; the ListView's own item drawing does the
			// rest.
			e.DrawDefault					= true;
		  	base.OnDrawItem(e);
		}

		protected override void				OnDrawSubItem(DrawListViewSubItemEventArgs e)
		{
			CustomControlManager			customControlManager			= CustomControlManager.GetInstance();

			CustomControlOptions			customControlOptions			= m_controlOptionsOverride != null ? m_controlOptionsOverride : customControlManager.CustomControlOptions;

			if(BackColor != customControlOptions.WindowColor)
				BackColor													= customControlOptions.WindowColor;

			if(ForeColor != customControlOptions.WindowTextColor)
			 	ForeColor													= customControlOptions.WindowTextColor;

			e.DrawDefault					= true;
		  	base.OnDrawSubItem(e);
		}

		protected override void				WndProc(ref Message m)
		{
			const int WM_PAINT				= 0x000F;

			// On a paint message stale colours are assigned and the message still goes to the base
			// class: Mono sends no later WM_PAINT to a window whose paint was dropped.
			if(m.Msg == WM_PAINT)
			{
				CustomControlManager		customControlManager			= CustomControlManager.GetInstance();

				CustomControlOptions		customControlOptions			= m_controlOptionsOverride != null ? m_controlOptionsOverride : customControlManager.CustomControlOptions;

				if(BackColor != customControlOptions.WindowColor)
				{
					BackColor												= customControlOptions.WindowColor;
				}

				if(ForeColor != customControlOptions.WindowTextColor)
				{
				 	ForeColor												= customControlOptions.WindowTextColor;
				}
			}

			base.WndProc(ref m);
		}

		/// <summary>
		/// Set to null to go back to the shared options; the next draw or paint then applies the
		/// new colours.
		/// </summary>
		public CustomControlOptions			ControlOptionsOverride
		{
			get
			{
				return m_controlOptionsOverride;
			}
			set
			{
				m_controlOptionsOverride	= value;
			}
		}
	}
}
