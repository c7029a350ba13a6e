/*
 * Holds the theme colours and two gradient settings for the custom controls, in a form that both a
 * property grid and XmlSerializer can use. Each colour lives in one Color field reached two ways:
 * a Color property that the grid shows under a category but XmlSerializer skips, and an int *Code
 * property hidden from the grid that converts to and from packed ARGB, so each colour is written
 * as one integer. Gradient and MenuLightness clamp what they are given. Clone builds a new
 * instance and copies every value across through the public setters.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using TelriRo.ComponentModel;

namespace LanneRia.CustomControls
{
	// ******************************************************************************
	/// <summary>
	/// Specifies GUI custom control options.
	/// <note type="inherit">This class should not need inheritance in normal use.</note>
	/// </summary>
	// ******************************************************************************
	public class CustomControlOptions : ICloneable
	{
		#region --- constants
		// -------------------------------------------------------------------
		/// <summary>
		/// String indicating the category name - colors
		/// </summary>
		// -------------------------------------------------------------------
		private const string c_guiColors = "User Interface: Colors";
		/// <summary>
		/// Category shared by Gradient and MenuLightness, so the grid lists them apart from the
		/// colours.
		/// </summary>
		private const string c_guiGradients = "User Interface: Gradients";
		#endregion

		// ***************************************************************
		/// <summary>
		/// Constructor
		/// </summary>
		// ***************************************************************
		public CustomControlOptions()
		{
			// Field initializers run before this body, so these assignments replace the
			// SystemColors defaults given on the fields; a changed default only takes effect if
			// made here. FromArgb with three components gives an opaque colour, alpha 255.
			m_controlColor = Color.FromArgb( 64, 64, 64 );
			m_controlTextColor = Color.Gainsboro;

			m_gridLineColor = Color.FromArgb( 44, 44, 44 );

			m_menuColor = Color.FromArgb( 32, 32, 32 );
			m_menuTextColor = Color.Gainsboro;

			m_windowColor = Color.FromArgb( 54, 54, 54 );
			m_windowAlternateColor = Color.FromArgb( 64, 64, 64 );
			m_windowTextColor = Color.Gainsboro;

			m_progressBarColor = Color.ForestGreen;

			// Same values as the field initializers of m_gradient and m_menuLightness, both inside
			// their clamp ranges.
			m_gradient = 0.25f;
			m_menuLightness = 0.5f;
		}

		#region Colors
		// ===============================================================
		/// <summary>
		/// Gets or sets the ControlColor.
		/// </summary>
		// ===============================================================
		[Category( c_guiColors )]
		[Description( "The color used for normal controls." )]
		[DisplayName( "Control Color" )]
		[XmlIgnore()]
		public Color ControlColor
		{
			// The colour properties only read and write their field: no validation, no change
			// notification, and IsSaved is left alone.
			get { return m_controlColor; }
			set { m_controlColor = value; }
		}
		/// <summary>
		/// Backing field shared by ControlColor and ControlColorCode; setting either property
		/// changes what the other reads.
		/// </summary>
		private Color m_controlColor = SystemColors.Control;

		// ---------------------------------------------------------------------
		/// <summary>
		/// Int value for m_theme.ControlColor
		/// </summary>
		// ---------------------------------------------------------------------
		[Browsable( false )]
		public int ControlColorCode
		{
			// ToArgb packs alpha, red, green and blue into one int, alpha in the top byte; the
			// default 64,64,64 packs as 0xFF404040, which is -12566464 as a signed int.
			get { return m_controlColor.ToArgb(); }
			set { m_controlColor = Color.FromArgb( value ); }
		}
		// ===============================================================
		/// <summary>
		/// Gets and sets the Theme ControlTextColor.
		/// </summary>
		// ===============================================================
		[Category( c_guiColors )]
		[Description( "The text color used for normal controls." )]
		[DisplayName( "Control Text Color" )]
		[XmlIgnore()]
		public Color ControlTextColor
		{
			get { return m_controlTextColor; }
			set { m_controlTextColor = value; }
		}
		private Color m_controlTextColor = SystemColors.ControlText;

		// ---------------------------------------------------------------------
		/// <summary>
		/// Int value for m_theme.ControlTextColor
		/// </summary>
		// ---------------------------------------------------------------------
		[Browsable( false )]
		public int ControlTextColorCode
		{
			get { return m_controlTextColor.ToArgb(); }
			// FromArgb unpacks the same four bytes, but the result is not a named known colour:
			// the default Gainsboro, written out and read back, no longer equals Color.Gainsboro
			// under ==, though ToArgb still matches.
			set { m_controlTextColor = Color.FromArgb( value ); }
		}

		// ===============================================================
		/// <summary>
		/// Gets and sets the GridLineColor value.
		/// </summary>
		// ===============================================================
		[Category( c_guiColors )]
		[Description( "The color used for grid lines in list controls." )]
		[DisplayName( "Grid Line Color" )]
		[XmlIgnore()]
		public Color GridLineColor
		{
			get { return m_gridLineColor; }
			set { m_gridLineColor = value; }
		}
		private Color m_gridLineColor = SystemColors.Control;

		/// <summary>
		/// Works like the other *Code properties: hidden from the grid, it is the form
		/// XmlSerializer writes for GridLineColor.
		/// </summary>
		[Browsable( false )]
		public int GridLineColorCode
		{
			get { return m_gridLineColor.ToArgb(); }
			set { m_gridLineColor = Color.FromArgb( value ); }
		}

		// ===============================================================
		/// <summary>
		/// Gets and sets the MenuColor value.
		/// </summary>
		// ===============================================================
		[Category( c_guiColors )]
		[Description( "The color used for menus." )]
		[DisplayName( "Menu Color" )]
		[XmlIgnore()]
		public Color MenuColor
		{
			get { return m_menuColor; }
			set { m_menuColor = value; }
		}
		private Color m_menuColor = SystemColors.MenuBar;

		// ---------------------------------------------------------------------
		/// <summary>
		/// Int value for m_theme.MenuColor
		/// </summary>
		// ---------------------------------------------------------------------
		[Browsable( false )]
		public int MenuColorCode
		{
			get { return m_menuColor.ToArgb(); }
			set { m_menuColor = Color.FromArgb( value ); }
		}

		// ===============================================================
		/// <summary>
		/// Gets and sets the MenuTextColor value.
		/// </summary>
		// ===============================================================
		[Category( c_guiColors )]
		[Description( "The text color used for menus." )]
		[DisplayName( "Menu Text Color" )]
		[XmlIgnore()]
		public Color MenuTextColor
		{
			get { return m_menuTextColor; }
			set
			{
				m_menuTextColor = value;
			}
		}
		private Color m_menuTextColor = SystemColors.MenuText;

		// ---------------------------------------------------------------------
		/// <summary>
		/// Int value for m_theme.MenuTextColor
		/// </summary>
		// ---------------------------------------------------------------------
		[Browsable( false )]
		public int MenuTextColorCode
		{
			get { return m_menuTextColor.ToArgb(); }
			set { m_menuTextColor = Color.FromArgb( value ); }
		}

		// ===============================================================
		/// <summary>
		/// Gets and Sets the ProgressBarColor value.
		/// </summary>
		// ===============================================================
		[Category( c_guiColors )]
		[Description( "The color used for progress bars." )]
		[DisplayName( "Progress Bar Color" )]
		[XmlIgnore()]
		public Color ProgressBarColor
		{
			get { return m_progressBarColor; }
			set { m_progressBarColor = value; }
		}
		private Color m_progressBarColor = Color.Green;

		// ---------------------------------------------------------------------
		/// <summary>
		/// Int value for m_theme.ProgressBarColor
		/// </summary>
		// ---------------------------------------------------------------------
		[Browsable( false )]
		public int ProgressBarColorCode
		{
			get { return m_progressBarColor.ToArgb(); }
			set { m_progressBarColor = Color.FromArgb( value ); }
		}

		// ===============================================================
		/// <summary>
		/// Gets and Sets the WindowColor value.
		/// </summary>
		// ===============================================================
		[Category( c_guiColors )]
		[Description( "The color used for window controls." )]
		[DisplayName( "Window Color" )]
		[XmlIgnore()]
		public Color WindowColor
		{
			get { return m_windowColor; }
			set { m_windowColor = value; }
		}
		private Color m_windowColor = SystemColors.Window;

		// ---------------------------------------------------------------------
		/// <summary>
		/// Int value for m_theme.WindowColor
		/// </summary>
		// ---------------------------------------------------------------------
		[Browsable( false )]
		public int WindowColorCode
		{
			get { return m_windowColor.ToArgb(); }
			set { m_windowColor = Color.FromArgb( value ); }
		}

		// ===============================================================
		/// <summary>
		/// Gets and sets the Theme WindowAlternateColor.
		/// </summary>
		// ===============================================================
		[Category( c_guiColors )]
		[Description( "The color used for alternate rows in list controls." )]
		[DisplayName( "Window Color Alternate" )]
		[XmlIgnore()]
		public Color WindowAlternateColor
		{
			get { return m_windowAlternateColor; }
			set { m_windowAlternateColor = value; }
		}
		/// <summary>
		/// After construction this is 64,64,64, ten steps per channel above the 54,54,54 of
		/// WindowColor.
		/// </summary>
		private Color m_windowAlternateColor = SystemColors.Window;

		// ---------------------------------------------------------------------
		/// <summary>
		/// Int value for WindowAlternateColor
		/// </summary>
		// ---------------------------------------------------------------------
		[Browsable( false )]
		public int WindowAlternateColorCode
		{
			get { return m_windowAlternateColor.ToArgb(); }
			set { m_windowAlternateColor = Color.FromArgb( value ); }
		}

		// ===============================================================
		/// <summary>
		/// Gets and sets the Theme WindowTextColor.
		/// </summary>
		// ===============================================================
		[Category( c_guiColors )]
		[Description( "The text color used for window controls." )]
		[DisplayName( "Window Text Color" )]
		[XmlIgnore()]
		public Color WindowTextColor
		{
			get { return m_windowTextColor; }
			set { m_windowTextColor = value; }
		}
		private Color m_windowTextColor = SystemColors.WindowText;

		// ---------------------------------------------------------------------
		/// <summary>
		/// Int value for WindowTextColor
		/// </summary>
		// ---------------------------------------------------------------------
		[Browsable( false )]
		public int WindowTextColorCode
		{
			get { return m_windowTextColor.ToArgb(); }
			set { m_windowTextColor = Color.FromArgb( value ); }
		}

		#endregion

		// ===============================================================
		/// <summary>
		/// Gets and sets the Gradient value.
		/// </summary>
		// ===============================================================
		[Description( "A value between 0.0 and 1.0 inclusive, which is used to determine the gradient strength." )]
		[Category( CustomControlOptions.c_guiGradients )]
		[DecimalRange( 0, 1, 0.1, 1 )]
		[DisplayName( "Color Gradient Strength" )]
		public float Gradient
		{
			get { return m_gradient; }
			set
			{
				// Clamps into 0.0 to 1.0 rather than rejecting: 1.5 stores 1.0, -0.2 stores 0.0,
				// 0.4 stores 0.4. A NaN fails both comparisons and is stored unchanged.
				if ( value < 0.0f )
				{
					m_gradient = 0.0f;
				}
				else if ( value > 1.0f )
				{
					m_gradient = 1.0f;
				}
				else
				{
					m_gradient = value;
				}
			}
		}
		/// <summary>
		/// Written only by the clamping setter or the constructor, so any non-NaN value here lies
		/// in 0.0 to 1.0.
		/// </summary>
		private float m_gradient = 0.25f;

		// ===============================================================
		/// <summary>
		/// Gets and sets the MenuLightness value.
		/// </summary>
		// ===============================================================
		[DisplayName( "Menu Highlight Lightness" )]
		[Description( "A value between -1.0 and 1.0 inclusive, which is used to determine the lightness of the menu highlight color." )]
		[Category( CustomControlOptions.c_guiGradients )]
		[DecimalRange( -1, 1, 0.1, 1 )]
		public float MenuLightness
		{
			get { return m_menuLightness; }
			set
			{
				// Same clamping over -1.0 to 1.0, so negative values are kept: -3 stores -1.0,
				// -0.5 stays -0.5.
				if ( value < -1.0f )
				{
					m_menuLightness = -1.0f;
				}
				else if ( value > 1.0f )
				{
					m_menuLightness = 1.0f;
				}
				else
				{
					m_menuLightness = value;
				}
			}
		}
		private float m_menuLightness = 0.5f;

		/// <summary>
		/// Hidden from both the grid and XmlSerializer, so it is never written out; a deserialized
		/// instance gets true from the field initializer, since the constructor does not set it.
		/// </summary>
		[Browsable( false )]
		[XmlIgnore()]
		public bool IsSaved
		{
			get { return m_isSaved; }
			set { m_isSaved = value; }
		}
		private bool m_isSaved = true;

		// ===============================================================
		/// <summary>
		/// Creates a deep copy of this CustomControlsOptions.
		/// </summary>
		/// <returns>A deep copy of this CustomControlsOptions.</returns>
		// ===============================================================
		public virtual object Clone()
		{
			// The new instance starts from constructor defaults, then all nine colours, both
			// floats and IsSaved are overwritten, so no default survives. A field added to the
			// class must also be copied here, or the clone keeps its default. Color is a struct,
			// so the copies share nothing with this instance.
			CustomControlOptions theme = new CustomControlOptions();

			theme.ControlColor = m_controlColor;
			theme.ControlTextColor = m_controlTextColor;

			theme.GridLineColor = m_gridLineColor;

			theme.MenuColor = m_menuColor;
			theme.MenuTextColor = m_menuTextColor;

			theme.ProgressBarColor = m_progressBarColor;

			theme.WindowColor = m_windowColor;
			theme.WindowAlternateColor = m_windowAlternateColor;
			theme.WindowTextColor = m_windowTextColor;

			// The clamping setters pass through any value these fields can hold, so the clone gets
			// exact copies.
			theme.Gradient = m_gradient;
			theme.MenuLightness = m_menuLightness;

			theme.IsSaved = m_isSaved;

			// Returned as object to satisfy ICloneable; callers cast back to CustomControlOptions.
			return theme;
		}
	}
}
