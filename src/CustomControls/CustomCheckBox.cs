using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
	public class CustomCheckBox : CheckBox, ICustomControl
	{
		private CustomControlOptions m_controlOptionsOverride = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public CustomCheckBox()
		{
			SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			SetStyle( ControlStyles.ContainerControl, true );
			SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
			SetStyle( ControlStyles.ResizeRedraw, true );
			SetStyle( ControlStyles.Selectable, true );
			SetStyle( ControlStyles.SupportsTransparentBackColor, true );
			SetStyle( ControlStyles.UserPaint, true );

			AutoSize = false;

			// Set the dialog font
			Font = SystemFonts.DialogFont;
		}

		#region Parameters
		/// <summary>
		/// Font.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[EditorBrowsable( EditorBrowsableState.Always )]
		[Browsable( true )]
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
		/// Auto size.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable( false )]
		public override bool AutoSize
		{
			get
			{
				return base.AutoSize;
			}
			set
			{
				base.AutoSize = value;
			}
		}
		#endregion

		#region Paint control
		/// <summary>
		/// OnPaint.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e )
		{
			// Get manager instance
			CustomControlManager manager = CustomControlManager.GetInstance();

			// Get custom control options
			CustomControlOptions options = ( ( m_controlOptionsOverride != null ) ? m_controlOptionsOverride : manager.CustomControlOptions );

			// Determine the back color
			Color backColor = ( ( Parent != null ) ? Parent.BackColor : options.ControlColor );

			// Render background
			using( SolidBrush br = new SolidBrush( backColor ) )
			{
				e.Graphics.FillRectangle( br, e.ClipRectangle );
			}

			// Determine the checkbox rect
			Rectangle cbRect = new Rectangle( ClientRectangle.X + 1, ClientRectangle.Y + 2, 14, 14 );

			// Render checkbox
			GraphicsPath cbpath = CustomControlUtils.CreateRoundRectangle( cbRect, -1, -1 );

			// Draw outline
			using( Pen p = new Pen( Color.Black ) )
			{
				e.Graphics.DrawPath( p, cbpath );
			}
			cbpath.Dispose();

			// Render check sign
			if( Checked )
			{
				Point[] points = new Point[ 6 ];
				points[ 0 ] = new Point( cbRect.X + 2, cbRect.Y + 6 );
				points[ 1 ] = new Point( cbRect.X + 5, cbRect.Y + 9 );
				points[ 2 ] = new Point( cbRect.X + 11, cbRect.Y + 3 );
				points[ 3 ] = new Point( cbRect.X + 11, cbRect.Y + 5 );
				points[ 4 ] = new Point( cbRect.X + 5, cbRect.Y + 11 );
				points[ 5 ] = new Point( cbRect.X + 2, cbRect.Y + 8 );

				using( Brush checkBr = new SolidBrush( options.ControlTextColor ) )
				{
					e.Graphics.FillPolygon( checkBr, points );
				}
			}

			// Determine the text rect. This is the checkbox size, relative to client area + 1 to center and need to double to give padding on text
			Rectangle textRect = new Rectangle( ClientRectangle.X + 17, ClientRectangle.Y + 2, ClientRectangle.Width - 16, ClientRectangle.Height );

			using( StringFormat format = new StringFormat( StringFormatFlags.NoWrap ) )
			{
				format.Alignment = StringAlignment.Near;

				// Render text
				if( Enabled )
				{
					using( Brush br = new SolidBrush( options.WindowTextColor ) )
					{
						e.Graphics.DrawString( Text, Font, br, textRect.Location, format );
					}
				}
				else
				{
					ControlPaint.DrawStringDisabled( e.Graphics, Text, Font, options.WindowColor, textRect, format );
				}

				// Draw focus rectangle
				DrawFocus( e );
			}
		} // OnPaint

		/// <summary>
		/// Draw focus rectangle.
		/// </summary>
		private void DrawFocus( PaintEventArgs e )
		{
			// Get manager instance
			CustomControlManager manager = CustomControlManager.GetInstance();

			// Get custom control options
			CustomControlOptions options = ( ( m_controlOptionsOverride != null ) ? m_controlOptionsOverride : manager.CustomControlOptions );

			// Rather arbitrary up to checkbox height of 18
			int height = 18;

			// Check not overflowing
			if( height > ClientRectangle.Height )
			{
				height = ClientRectangle.Height;
			}

			// Determine region of the control to draw focus around. This is top region of control where checkbox and text are
			Rectangle clientRect = new Rectangle( ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, height );

			// Check required to draw or not
			if( Focused && ShowFocusCues && TabStop )
			{
				// Draw focus rectangle
				ControlPaint.DrawFocusRectangle( e.Graphics, clientRect, options.ControlTextColor, options.ControlColor );
			}
		}

		protected override void OnPaintBackground( PaintEventArgs pevent )
		{
			// Paint transparent background
			CustomControlUtils.PaintTransparentBackground( this, pevent.Graphics, pevent.ClipRectangle );
		}
		#endregion

		#region ICustomControl Members
		/// <summary>
		/// Custom control options override.
		/// </summary>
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

		/// <summary>
		/// Paint self.
		/// </summary>
		public void PaintSelf( Control c, PaintEventArgs e )
		{
			InvokePaint( c, e );
		}

		/// <summary>
		/// Paint self background.
		/// </summary>
		public void PaintSelfBackground( Control c, PaintEventArgs e )
		{
			InvokePaintBackground( c, e );
		}

		/// <summary>
		/// Parent.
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

		/// <summary>
		/// Location.
		/// </summary>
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
	} // class CustomCheckBox
} // namespace LanneRia.CustomControls
