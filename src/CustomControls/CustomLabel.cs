/*
 * A label whose colors are resolved on every paint: an explicit override wins, otherwise the
 * colors come from its own options override or from the shared manager's options.
 * UseWindowBackColor switches both back and fore colors between the window pair and the control
 * pair.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
	public class CustomLabel : Label
	{
		private bool m_useWindowBackColor = false;
		private CustomControlOptions m_controlOptionsOverride = null;

		private Color m_backColorOverride = Color.Empty;
		private Color m_foreColorOverride = Color.Empty;

		public CustomLabel()
		{
			Paint += new PaintEventHandler(CustomLabel_Paint);
			AutoSize = false;
			Font = SystemFonts.DialogFont;
		}

		/// <summary>
		/// Hidden from the designer and not serialized, so the dialog font set in the constructor
		/// is the one used.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Font Font
		{
			get { return base.Font; }
			set { base.Font = value; }
		}

		void CustomLabel_Paint(object sender, PaintEventArgs e)
		{
			CustomControlManager customManager = CustomControlManager.GetInstance();
			// A per-label options object, when set, replaces the shared one for both colors.
			CustomControlOptions controlOptions = m_controlOptionsOverride != null ? m_controlOptionsOverride : customManager.CustomControlOptions;

			Color newBackColor;
			if (m_backColorOverride == Color.Empty)
			{
				// Color.Empty marks that no override is set.
				newBackColor = m_useWindowBackColor ? controlOptions.WindowColor : controlOptions.ControlColor;
			}
			else
			{
				newBackColor = m_backColorOverride;
			}
			// Assigning only on a change keeps a paint from repeatedly changing properties that
			// request another paint.
			if (BackColor != newBackColor)
			{
				BackColor = newBackColor;
			}

			Color newForeColor;
			if (m_foreColorOverride == Color.Empty)
			{
				newForeColor = m_useWindowBackColor ? controlOptions.WindowTextColor : controlOptions.ControlTextColor;
			}
			else
			{
				newForeColor = m_foreColorOverride;
			}
			if (ForeColor != newForeColor)
			{
				ForeColor = newForeColor;
			}
		}

		public bool UseWindowBackColor
		{
			get { return m_useWindowBackColor; }
			set { m_useWindowBackColor = value; }
		}

		public CustomControlOptions ControlOptionsOverride
		{
			get { return m_controlOptionsOverride; }
			set { m_controlOptionsOverride = value; }
		}

		public Color BackColorOverride
		{
			get { return m_backColorOverride; }
			set { m_backColorOverride = value; }
		}

		public Color ForeColorOverride
		{
			get { return m_foreColorOverride; }
			set { m_foreColorOverride = value; }
		}
	}
}
