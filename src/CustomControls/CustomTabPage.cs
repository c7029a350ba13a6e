/*
 * A TabPage that only stores a header font and a header text color; nothing in it draws with them.
 * Both constructors choose the font with the same Windows 7 check used elsewhere, DialogFont or
 * IconTitleFont, and the color starts as Color.Empty.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace LanneRia.CustomControls
{
	/// <summary>
	/// CustomTabPage
	/// </summary>
	public class CustomTabPage : TabPage
	{
		#region Variables

		private Font			m_headerFont;
		private System.ComponentModel.IContainer	components;
		/// <summary>
		/// Color.Empty marks the color as unset until a caller assigns one.
		/// </summary>
		private Color			m_headerTextColor = Color.Empty;

		#endregion

		#region Constructor

		public CustomTabPage()
		{
			InitializeComponent();
			if (TelriRo.Environment2.IsWindows7OrLater)
			{
				m_headerFont = SystemFonts.DialogFont;
			}
			else
			{
				m_headerFont = SystemFonts.IconTitleFont;
			}
		}

		public CustomTabPage(string text) : base(text)
		{
			InitializeComponent();
			if (TelriRo.Environment2.IsWindows7OrLater)
			{
				m_headerFont = SystemFonts.DialogFont;
			}
			else
			{
				m_headerFont = SystemFonts.IconTitleFont;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Hidden from the designer and not serialized, so the system font chosen at construction
		/// is not written into designer code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Font HeaderFont
		{
			get
			{
				return m_headerFont;
			}
			set
			{
				m_headerFont = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Color HeaderTextColor
		{
			get
			{
				return m_headerTextColor;
			}
			set
			{
				m_headerTextColor = value;
			}
		}

		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Only creates the components container that Dispose releases.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	}
}
