/*
 * Paints an image stretched over the control's whole client area, or fills the area with the back
 * color when no image is set. The Image and InterpolationMode setters store the new value and
 * invalidate only when it differs, so the next OnPaint uses the current state. The constructor's
 * styles make every resize repaint in a single double-buffered pass.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using TelriRo;
using TelriRo.IO;

namespace LanneRia.Controls
{
	/// <summary>
	/// Summary description for PictureBox2.
	/// </summary>
	public class PictureBox2 : LanneRia.CustomControls.CustomUserControl
	{
		public PictureBox2()
		{
            InitializeComponent();

            SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		public Image Image
		{
			get { return m_image; }
			set
			{
				// Reference comparison: assigning the same Image object again skips the repaint.
				if (m_image == value) 
				{
					return;
				}

				m_image = value;
				Invalidate();
			}
		}

		public InterpolationMode InterpolationMode
		{
			get	{ return m_interpolationMode; }
			set
			{
				if( m_interpolationMode == value )
					return;

				m_interpolationMode = value;
				Invalidate();
			}
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			Graphics graphics = e.Graphics;

			if (m_image != null) 
			{
				graphics.InterpolationMode = m_interpolationMode;
				// Width and Height ignore the aspect ratio; for example, a 100x50 image in a 70x70
				// control is drawn 70x70.
				graphics.DrawImage( m_image, 0, 0, Width, Height);						
			} 
			else 
			{
				graphics.Clear( BackColor );
			}
		}

		private System.ComponentModel.IContainer components;
		private InterpolationMode m_interpolationMode;
		private Image m_image;
	}
}
