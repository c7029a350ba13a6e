/*
 * Lets a plain label act as a TelriRo.Scripting.IScriptControl. TheValue reads and writes Text.
 * The list, filter and numeric members return fixed values and drop whatever is assigned, and the
 * explicit interface members pass straight through to the control's own Size, Location, TabIndex,
 * Name and Enabled.
 */
namespace LanneRia.Controls.Scripting
{
	// *********************************************************
	/// <summary>
	/// Summary description for Label.
	/// </summary>
	// *********************************************************
	public class LabelControl : LanneRia.CustomControls.CustomLabel, TelriRo.Scripting.IScriptControl
	{
		// ===============================================================
		/// <summary>
		/// Creates a new scripted Label object.
		/// </summary>
		// ===============================================================
		public LabelControl()
		{
			// Starts empty, vertically centred at the left, so an unset value reads back as an
			// empty string.
			Text = "";
			TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		}

		public void SetTooltip( string tooltip )
		{
		}

		// ===============================================================
		/// <summary>
		/// Adds a delegate notifying that the value has been modified
		/// and should be used when this form is modal, so we can send the
		/// user's value back when the dialog is closed.
		/// </summary>
		// ===============================================================
		public event TelriRo.Scripting.ValueModifiedDelegate ValueModified
		{
			// MethodImplOptions.Synchronized locks the instance around add and remove, so handlers
			// added from different threads are not lost when the delegate is combined.
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			add { _ValueModified += value; }
			[System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
			remove { _ValueModified -= value; }
		}
		private TelriRo.Scripting.ValueModifiedDelegate _ValueModified;

		#region IconInterface Members

		public object TheValue
		{
			get
			{
				// A value set as a non-string comes back as its ToString text, not the original
				// object: setting 42 reads back "42".
				return Text;
			}
			set
			{
				// A null value throws NullReferenceException here.
				Text = value.ToString();
			}
		}

		/// <summary>
		/// Reading these after setting them always gives the fixed value: null items, an empty
		/// filter and zeros.
		/// </summary>
		public string[] TheItems
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string TheFilter
		{
			get
			{
				return "";
			}
			set
			{
			}
		}

		public decimal Minimum
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public decimal Maximum
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public int DecimalPlaces
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public decimal Increment
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public bool LabelRequired
		{
			get
			{
				return false;
			}
		}


		public bool AllowResize
		{
			get { return true; }
		}

		#endregion

		#region IScriptControl Members

		System.Drawing.Size TelriRo.Scripting.IScriptControl.Size
		{
			get
			{
				// Each explicit member forwards to the Control property of the same name, so both
				// views of the control always agree.
				return Size;
			}
			set
			{
				Size = value;
			}
		}

		System.Drawing.Point TelriRo.Scripting.IScriptControl.Location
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

		int TelriRo.Scripting.IScriptControl.TabIndex
		{
			get
			{
				return TabIndex;
			}
			set
			{
				TabIndex = value;
			}
		}

		string TelriRo.Scripting.IScriptControl.Name
		{
			get
			{
				return Name;
			}
			set
			{
				Name = value;
			}
		}

		bool TelriRo.Scripting.IScriptControl.Enabled
		{
			get
			{
				return Enabled;
			}
			set
			{
				Enabled = value;
			}
		}

		#endregion
	}
}
