/*
 * Exposes the custom-painted checkbox as a scripted control through IScriptControl, where the
 * control's value is its checked state. Reading TheValue returns the boxed bool, and writing it
 * parses the value's string form with String2.ParseBoolean. Every change of Checked raises
 * ValueModified. Any exception a subscriber throws is caught and shown in an error dialog rather
 * than propagated. The numeric members report zero and ignore writes, TheItems reports null, and
 * TheFilter maps onto the caption text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelriRo;
using TelriRo.Scripting;

namespace LanneRia.Controls.Scripting
{
	/// <summary>
	/// Summary description for CheckBox.
	/// </summary>
	public class CheckBoxControl : LanneRia.CustomControls.CustomCheckBox, IScriptControl
	{
		public CheckBoxControl()
		{
			Text = "";
			Checked = false;
			// Text and Checked are set before this handler is attached, so construction itself
			// never raises ValueModified.
			this.CheckedChanged += new EventHandler( this.CheckBoxControl_CheckedChanged );
		}

		public void SetTooltip( string tooltip )
		{
		}

		#region Events
		private void CheckBoxControl_CheckedChanged( object sender, EventArgs e )
		{
			try
			{
				if( ValueModified != null )
				{
					ValueModified( this );
				}
			}
			catch( Exception ex )
			{
				// The dialog names the failing control and gives the exception message and type,
				// then the change proceeds.
				LanneRia.Forms.CustomMessageForm.Show( "An exception occurred in the event handler for " + Name + Environment.NewLine + ex.Message + " (" + ex.GetType().ToString() + ")", "Event Handler Exception", MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
		}
		#endregion

		public event ValueModifiedDelegate ValueModified;

		public string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
			}
		}

		public object TheValue
		{
			get
			{
				return Checked;
			}
			set
			{
				// A value whose string does not change the current state raises no CheckedChanged,
				// so no ValueModified either.
				Checked = String2.ParseBoolean( value.ToString() );
			}
		}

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
				// The filter string doubles as the caption drawn beside the box.
				return Text;
			}
			set
			{
				Text = value;
			}
		}

		public decimal Minimum
		{
			get
			{
				return new decimal( 0 );
			}
			set
			{
			}
		}

		public decimal Maximum
		{
			get
			{
				return new decimal( 0 );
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
				return new decimal( 0 );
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
			get
			{
				return true;
			}
		}

		Size IScriptControl.Size
		{
			get { return Size; }
			set { Size = value; }
		}

		Point IScriptControl.Location
		{
			get { return Location; }
			set { Location = value; }
		}

		int IScriptControl.TabIndex
		{
			get { return TabIndex; }
			set { TabIndex = value; }
		}

		bool IScriptControl.Enabled
		{
			get { return Enabled; }
			set { Enabled = value; }
		}

	} // class CheckBoxControl
} // namespace LanneRia.Controls.Scripting
