/*
 * Keeps the label's client area the size of its text wrapped at MaxWidth, measuring again after
 * any change to text, font, size or MaxWidth.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LanneRia.Controls
{
	/// <summary>
	/// A label that grows horizontally to accommodate its text.
	/// </summary>
	public class GrowLabel : LanneRia.CustomControls.CustomLabel
	{
		/// <summary>
		/// Guards ResizeLabel against itself: setting ClientSize raises OnSizeChanged, which calls
		/// ResizeLabel again, and this flag makes that inner call return at once.
		/// </summary>
		private bool m_growing = false;
        private int m_maxWidth = 150;

		/// <summary>
		/// Constructor
		/// </summary>
		public GrowLabel()
		{
			base.AutoSize = false;
		}

		public override bool AutoSize
		{
			// Always false, and the setter ignores its input, so the base label's own sizing never
			// fights ResizeLabel.
			get { return false; }
			set { ; }
		}

		public int MaxWidth
		{
			get { return m_maxWidth; }
			set
			{
				m_maxWidth = value;
				ResizeLabel();
			}
		}

		private void ResizeLabel()
		{
			if ( m_growing )
			{
				return;
			}

			try
			{
				m_growing = true;
				// Unbounded height leaves only the width to limit wrapping; Padding is then added
				// on each axis so the text fits inside it.
				Size bestSize = new Size( m_maxWidth, Int32.MaxValue );
				bestSize = TextRenderer.MeasureText(
					Text,
					Font,
					bestSize,
					TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak );
				ClientSize = new Size( bestSize.Width + Padding.Horizontal, bestSize.Height + Padding.Vertical );
			}
			finally
			{
				m_growing = false;
			}
		}


		protected override void OnTextChanged( EventArgs e )
		{
			base.OnTextChanged( e );
			ResizeLabel();
		}

		protected override void OnFontChanged( EventArgs e )
		{
			base.OnFontChanged( e );
			ResizeLabel();
		}

		protected override void OnSizeChanged( EventArgs e )
		{
			base.OnSizeChanged( e );
			ResizeLabel();
		}
	}
}
