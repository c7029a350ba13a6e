using System.Drawing;
using System.Windows.Forms;
using LanneRia.CustomControls;

namespace LanneRia.CustomControls
{
	/// <summary>
	/// Summary description for CustomPanel.
	/// </summary>
	public class CustomPanel : System.Windows.Forms.Panel
	{
		private bool m_useWindowBackColor = false;
		private CustomControlOptions m_controlOptionsOverride = null;

		public CustomPanel()
		{
			Paint += new PaintEventHandler( this.CustomPanel_Paint );
		}

		private void CustomPanel_Paint( object sender, PaintEventArgs e )
		{
			// Get manager instance
			CustomControlManager manager = CustomControlManager.GetInstance();

			// Get custom control options
			CustomControlOptions options = ( ( m_controlOptionsOverride != null ) ? m_controlOptionsOverride : manager.CustomControlOptions );

			// Determine back color to paint panel with
			Color backColor = ( ( m_useWindowBackColor ) ? options.WindowColor : options.ControlColor );

			if( BackColor != backColor )
			{
				BackColor = backColor;
			}
		}

		/// <summary>
		/// Use window back color.
		/// </summary>
		public bool UseWindowBackColor
		{
			get
			{
				return m_useWindowBackColor;
			}
			set
			{
				m_useWindowBackColor = value;
			}
		}

		/// <summary>
		/// Control options override.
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
		/// Custom Scroll To Control.
		/// </summary>
		protected override Point ScrollToControl( Control activeControl )
		{
			return AutoScrollPosition;
		}
	} // class CustomPanel
} // namespace LanneRia.CustomControls
