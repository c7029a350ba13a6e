/*
 * Adapts a custom list box to the scripting control interface: selection changes are forwarded to
 * ValueModified subscribers, and the value and item list are exposed as plain objects and strings.
 * The single-select class returns the selected item, or an empty string when nothing is selected.
 * The multi-select subclass returns a string array and accepts a Python tuple when set. Filter and
 * numeric range members return fixed values and ignore assignments.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using TelriRo;
using TelriRo.Scripting;

using LanneRia.CustomControls;
using LanneRia.Forms;

namespace LanneRia.Controls.Scripting
{
	public class ListControl : CustomListBox, IScriptControl
	{
		#region Private Fields
		
		/// <summary>
		/// Backs the ValueModified event; it stays null until a handler is added, so the selection
		/// handler checks it before invoking.
		/// </summary>
		private ValueModifiedDelegate m_valueModified = null;

		#endregion

		#region Constructors
		
		public ListControl()
		{
			this.SelectionMode = SelectionMode.One;

			this.SelectedIndexChanged += new EventHandler(HandleOnSelectedIndexChanged);
		}

		#endregion

		#region Public Methods

		public void SetTooltip(string tooltip)
		{
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// An exception thrown by a ValueModified subscriber is caught and shown in an error box
		/// that names this control, so it does not escape the selection change.
		/// </summary>
		private void HandleOnSelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				if (m_valueModified != null)
				{
					m_valueModified(this);
				}
			}
			catch (Exception exn)
			{
				CustomMessageForm.Show("An exception occurred in the event handler for " + this.Name +
					Environment.NewLine + exn.Message + " (" + exn.GetType().ToString() + ")", "Event Handler Exception",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#endregion

		#region Events

		public event ValueModifiedDelegate ValueModified
		{
			add { m_valueModified += value; }
			remove { m_valueModified -= value; }
		}

		#endregion

		#region Properties

		public virtual object TheValue 
		{
			get
			{
				if (this.SelectedItem != null) return this.SelectedItem;
				else                           return "";
			}
			set
			{
				this.SelectedItem = value;
			}
		}

		public string[] TheItems 
		{
			get
			{
				List<string> items = new List<string>();

				// Each item is converted with ToString, so non-string items come back as their
				// display text.
				foreach (object item in this.Items) items.Add(item.ToString());

				return items.ToArray();
			}
			set
			{
				// Assigning null leaves the list empty.
				this.Items.Clear();

				if (value != null)
				{
					this.Items.AddRange(value);
				}
			}
		}

		public string TheFilter
		{
			get { return ""; }
			set { }
		}

		public decimal Minimum
		{
			get { return 0; }
			set { }
		}

		public decimal Maximum
		{
			get { return 0; }
			set { }
		}

		public int DecimalPlaces
		{
			get { return 0; }
			set { }
		}

		public decimal Increment
		{
			get { return 0; }
			set { }
		}

		public bool LabelRequired
		{
			get { return true; }
		}

		public bool AllowResize
		{
			get { return true; }
		}

		Size IScriptControl.Size
		{
			get { return this.Size; }
			set { this.Size = value; }
		}

		Point IScriptControl.Location
		{
			get { return this.Location; }
			set { this.Location = value; }
		}

		int IScriptControl.TabIndex
		{
			get { return this.TabIndex; }
			set { this.TabIndex = value; }
		}

		string IScriptControl.Name
		{
			get { return this.Name; }
			set { this.Name = value; }
		}

		bool IScriptControl.Enabled
		{
			get { return this.Enabled; }
			set { this.Enabled = value; }
		}

		#endregion
	}

	public class MultiSelectListControl : ListControl
	{
		public MultiSelectListControl() : base()
		{
			SelectionMode = SelectionMode.MultiExtended;
		}

		public new void SetTooltip(string tooltip)
		{
		}
		public override object TheValue
		{
			get
			{
				List<string> selectedItems = new List<string>();

				if (this.SelectedItems != null)
				{
					// The foreach casts every selected item to string, so a list holding
					// non-string items throws here.
					foreach (string selectedItem in this.SelectedItems) selectedItems.Add(selectedItem);
				}

				return selectedItems.ToArray();
			}
			set
			{
				this.ClearSelected();

				// PythonScriptUtils turns the incoming value into an array, and each element is
				// selected by its text.
				foreach (object item in PythonScriptUtils.TupleAsObjectToArray(value)) this.SelectedItems.Add(item.ToString());
			}
		}
	}
}
