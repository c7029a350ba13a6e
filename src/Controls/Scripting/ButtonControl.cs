/*
 * Adapts CustomButton to the scripting IScriptControl interface. A click raises ValueModified with
 * the button itself, and the control's value is its Text. The interface's layout members forward
 * to the inherited Control properties, while the range, item and filter members return fixed
 * values and ignore assignments.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using TelriRo.Scripting;

namespace LanneRia.Controls.Scripting
{
	public class ButtonControl : LanneRia.CustomControls.CustomButton, IScriptControl
	{
		public ButtonControl()
		{
			// Every route to Click reaches this handler, because CustomButton's mouse click, Space
			// key and mnemonic paths all end in PerformClick, which raises Click.
			this.Click += new EventHandler(ButtonControl_Click);
		}

		#region IScriptControl Members

		public void SetTooltip(string tooltip)
		{
		}

		private void ButtonControl_Click(object sender, EventArgs e)
		{
			try
			{
				// Exceptions from script handlers are caught here. They are shown in a message
				// naming this control, with the exception's message and type, instead of escaping
				// the click.
				if (ValueModified != null) ValueModified(this);
			}
			catch (Exception exc)
			{
				LanneRia.Forms.CustomMessageForm.Show("An exception occurred in the event handler for " + Name + Environment.NewLine + exc.Message + " (" + exc.GetType().ToString() + ")", "Event Handler Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public event ValueModifiedDelegate ValueModified;

		public object TheValue
		{
			get
			{
				return Text;
			}
			set
			{
				// The assigned value must be non-null, since ToString is called on it directly.
				Text = value.ToString();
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
			get
			{
				return false;
			}
		}

		/// <summary>
		/// These explicit implementations forward to the inherited Control property of the same
		/// name.
		/// </summary>
		Size IScriptControl.Size
		{
			get
			{
				return Size;
			}
			set
			{
				Size = value;
			}
		}

		Point IScriptControl.Location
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

		int IScriptControl.TabIndex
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

		string IScriptControl.Name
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

		bool IScriptControl.Enabled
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
