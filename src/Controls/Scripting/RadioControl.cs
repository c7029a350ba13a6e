/*
 * Wraps a single radio button as a script control. Its value is the checked state, its filter
 * holds a group name, and a one-item list sets its caption. Checked changes raise CheckChanged
 * except between BeginCheckChanging and EndCheckChanging, so programmatic changes made in that
 * window don't re-enter handlers. The interface's numeric range members do nothing and return
 * zero.
 */
using System;
using TelriRo.Scripting;
using LanneRia.CustomControls;
using LanneRia.Forms;

namespace LanneRia.Controls.Scripting
{
	public class RadioControl : LanneRia.CustomControls.CustomUserControl, IScriptControl
	{
		public delegate void CheckChangedDelegate(RadioControl sender);

		#region Form Code
		
		private System.ComponentModel.IContainer components = null;
		private CustomRadioButton m_radioButton;
		/// <summary>
		/// Created in the constructor and disposed in Dispose, alongside the designer components.
		/// </summary>
		protected BalloonToolTip m_toolTip;

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			if( disposing && (m_toolTip != null) )
			{
				m_toolTip.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
            this.m_radioButton = new LanneRia.CustomControls.CustomRadioButton();
            this.SuspendLayout();
            // 
            // m_radioButton
            // 
            this.m_radioButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_radioButton.Location = new System.Drawing.Point(0, 0);
            this.m_radioButton.Name = "m_radioButton";
            this.m_radioButton.Size = new System.Drawing.Size(200, 20);
            this.m_radioButton.TabIndex = 0;
            this.m_radioButton.TabStop = true;
            this.m_radioButton.Text = "radioButton";
            this.m_radioButton.UseVisualStyleBackColor = true;
            // 
            // RadioControl
            // 
            this.Controls.Add(this.m_radioButton);
            this.Name = "RadioControl2";
            this.Size = new System.Drawing.Size(200, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }   			
		#endregion

		#endregion

		#region Member Variables and Constructor

		/// <summary>
		/// Stored and returned only through TheFilter; nothing in this class uses it to group
		/// buttons.
		/// </summary>
		private string m_groupName = "";

		public RadioControl()
		{
			InitializeComponent();

			m_toolTip = new BalloonToolTip();
			m_radioButton.CheckedChanged += new EventHandler(m_radioButton_CheckedChanged);
		}

		#endregion

		public void SetTooltip(string tooltip)
		{
            m_toolTip.SetToolTip(m_radioButton, tooltip);
		}

        bool m_checkChanging = false;

        public event CheckChangedDelegate CheckChanged;

        /// <summary>
        /// This method should be called before programmatically setting the checked.  
        /// Otherwise, the control will rasie the event and then cause infinite recursion.
        /// </summary>
        public void BeginCheckChanging()
        {
            m_checkChanging = true;
        }

        /// <summary>
        /// This method should be called after programmatically setting the checked.  
        /// </summary>
        public void EndCheckChanging()
        {
            m_checkChanging = false;
        }

        #region ValueModifiedDelegate Code

        public void RaiseValueModifiedEvent()
        {
            try
            {
                if (ValueModified != null)
                    ValueModified(this);
            }
            catch (Exception ex)
            {
                // An exception from a handler is shown to the user rather than propagating to the
                // code that raised the event.
                CustomMessageForm.Show("An exception occurred in the event handler for " + Name + Environment.NewLine + ex.Message + " (" + ex.GetType().ToString() + ")", "Event Handler Exception", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        #endregion

        private void m_radioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (!m_checkChanging && CheckChanged != null)
                CheckChanged(this);
        }

        #region IScriptControl Members

        public event ValueModifiedDelegate ValueModified;

        public new string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        public object TheValue
		{
			get
			{
                return m_radioButton.Checked;
			}
			set
			{
                // The value is converted through its string form, so a bool and its text form both
                // go through the same parse; a null value throws on ToString.
                m_radioButton.Checked = TelriRo.String2.ParseBoolean(value.ToString());
			}
		}

		public string TheFilter
		{
			get
			{
				return m_groupName;
			}
			set
			{
				m_groupName = value;
			}
		}

		public string[] TheItems
		{
            get { return null; }
			set
			{
                // Only a single-item array changes the caption; other lengths are ignored, a null
                // array throws, and the getter always returns null.
                if (value.Length == 1)
                    m_radioButton.Text = value[0];
			}
		}

		public decimal Minimum
		{
			get { return 0; }
            set { }//Do nothing
		}

		public decimal Maximum
		{
            get { return 0; }
            set { }//Do nothing
		}

		public int DecimalPlaces
		{
            get { return 0; }
            set { }//Do nothing
		}

		public decimal Increment
		{
            get { return 0; }
            set { }//Do nothing
		}

		public bool LabelRequired
		{
			get { return false; }
		}

		public bool AllowResize
		{
			get { return true; }
		}

		/// <summary>
		/// These explicit interface members forward to the inherited control properties of the same
		/// name.
		/// </summary>
		System.Drawing.Size IScriptControl.Size
		{
			get { return Size; }
			set { Size = value; }
		}

		System.Drawing.Point IScriptControl.Location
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

        #endregion
    }
}
