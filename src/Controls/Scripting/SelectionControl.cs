/*
 * An abstract base for script-driven input controls: a text box fills the left side and a "..."
 * button is docked on the right. The constructor subscribes the button click and the text change
 * to abstract handlers that subclasses supply. LastSelection is the shared state: setting it
 * writes the text box and the button's tooltip. TheValue lets the script set that state without
 * raising ValueModified. The numeric and item-list members of IScriptControl return fixed values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TelriRo;
using TelriRo.IO;
using TelriRo.Scripting;
using LanneRia.CustomControls;

namespace LanneRia.Controls.Scripting
{
	/// <summary>
	/// Summary description for SelectionControl.
	/// </summary>
	/// 
	public abstract class SelectionControl : CustomUserControl, IScriptControl
	{
		protected BalloonToolTip m_toolTip;
		/// <summary>
		/// Empty rather than null, so TheValue reads as an empty string before any selection.
		/// </summary>
		private string m_lastSelection = "";
		/// <summary>
		/// Uses the file-dialog form of description|pattern pairs; subclasses hand it to their
		/// browse dialog.
		/// </summary>
		private string m_currentFilter = "All Files (*.*)|*.*";

		private CustomButton m_browseButton;
        private CustomTextBox m_textBox;
        private CustomPanel m_buttonPanel;
        private CustomPanel m_textBoxPanel;
        private System.ComponentModel.IContainer components;
		#region Constructor

		public SelectionControl()
		{
			InitializeComponent();

			m_toolTip = new BalloonToolTip();

			m_browseButton.Click += new EventHandler(BrowseButton_Click);
			m_textBox.TextChanged += new EventHandler(TextBox_TextChanged);
		}

		#endregion
		#region Public Methods

		public void SetTooltip( string tooltip )
		{
			m_toolTip.SetToolTip( m_textBox, tooltip );
		}

		public string LastSelection
		{
			get { return m_lastSelection; }
			set 
			{
				m_lastSelection = value;
				m_textBox.Text = value;
				// Example: "a;b,c" appears as three lines in the tooltip. The value must not be
				// null, because Replace is called on it.
				m_toolTip.SetToolTip( m_browseButton, value.Replace( ";", Environment.NewLine ).Replace( ",", Environment.NewLine ) );
			}
		}

		public string CurrentFilter
		{
			get { return m_currentFilter; }
			set { m_currentFilter = value; }
		}

		#endregion
		#region Protected Methods

		protected void RaiseValueModifiedEvent()
		{
            try
            {
                // The event is null when nothing is subscribed, and then nothing is raised.
                if( ValueModified != null )
                    ValueModified( this );
            }
            catch( Exception exception )
            {
                // A subscriber's exception is caught and shown with this control's name, so it
                // does not propagate back into the text-change or browse code that raised it.
                LanneRia.Forms.CustomMessageForm.Show(
                    TelriRo.String2.BuildString
                    (	"An exception occurred in the event handler for " , Name , Environment.NewLine ,
						exception.Message , " (" , exception.GetType().ToString() , ")" ),
                    "Event Handler Exception" , MessageBoxButtons.OK , MessageBoxIcon.Hand );
            }
		}
		#endregion
		#region Explicit Interface IScriptControl

		public event ValueModifiedDelegate ValueModified;

		public virtual object TheValue
		{
			get { return LastSelection; } 
			set 
			{
				// Unhooking stops a script-assigned value from reaching the subclass's TextChanged
				// handler and raising ValueModified. Removing a newly built delegate works because
				// delegates compare equal by target and method. The value must be non-null for
				// ToString.
				m_textBox.TextChanged -= new EventHandler(TextBox_TextChanged);
				LastSelection = value.ToString();
				m_textBox.TextChanged += new EventHandler(TextBox_TextChanged);
			} 
		}

		/// <summary>
		/// No item list: reads return null and writes are ignored.
		/// </summary>
		public string[] TheItems
		{
			get { return null; }
			set { return ;}
		}

		public string TheFilter
		{
			get { return CurrentFilter; } 
			set{ CurrentFilter = value; } 
		}

		/// <summary>
		/// Minimum, Maximum, DecimalPlaces and Increment all read as zero and discard any assigned
		/// value.
		/// </summary>
		public decimal Minimum
		{
			get { return 0m; }
			set { return; }
		}

		public decimal Maximum
		{
			get { return 0m; }
			set { return; }
		}

		public int DecimalPlaces
		{
			get { return 0; }
			set { return; }
		}

		public decimal Increment
		{
			get { return 0m; }
			set { return; }
		}

		/// <summary>
		/// These explicit implementations forward to the inherited Control members of the same
		/// name.
		/// </summary>
		Size IScriptControl.Size		
		{ 
			get { return Size; }
			set	{ Size = value;	}
		}

		Point IScriptControl.Location	
		{ 
			get { return Location; }
			set { Location = value;	}
		}

		int IScriptControl.TabIndex 	
		{ 
			get { return TabIndex; }
			set { TabIndex = value;	}
		}

		string IScriptControl.Name 
		{
			get	{ return Name; }
			set	{ Name = value;	}
		}

		bool IScriptControl.Enabled 
		{
			get	{ return Enabled; }
			set	{ Enabled = value; }
		}

		/// <summary>
		/// Both flags are fixed at true for every selection control.
		/// </summary>
		public bool LabelRequired
		{
			get { return true; }
		}

		public bool AllowResize
		{
			get	{ return true; }
		}

		#endregion

		#region Component Designer generated code

		protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// Design time only. Do not modify.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_browseButton = new LanneRia.CustomControls.CustomButton();
			this.m_buttonPanel = new LanneRia.CustomControls.CustomPanel();
			this.m_textBoxPanel = new LanneRia.CustomControls.CustomPanel();
			this.m_textBox = new LanneRia.CustomControls.CustomTextBox();
			this.m_buttonPanel.SuspendLayout();
			this.m_textBoxPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_browseButton
			// 
			this.m_browseButton.Anchor = ( (AnchorStyles) ( ( AnchorStyles.Top | AnchorStyles.Right ) ) );
			this.m_browseButton.ControlOptionsOverride = null;
			this.m_browseButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.m_browseButton.Image = null;
			this.m_browseButton.Location = new System.Drawing.Point(5, 0);
			this.m_browseButton.Name = "m_browseButton";
			this.m_browseButton.Size = new System.Drawing.Size(27, 21);
			this.m_browseButton.TabIndex = 1;
			this.m_browseButton.Text = "...";
			this.m_browseButton.UseVisualStyleBackColor = false;
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.ControlOptionsOverride = null;
			this.m_buttonPanel.Controls.Add(this.m_browseButton);
			this.m_buttonPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_buttonPanel.Location = new System.Drawing.Point(168, 0);
			this.m_buttonPanel.Name = "m_buttonPanel";
			this.m_buttonPanel.Size = new System.Drawing.Size(32, 21);
			this.m_buttonPanel.TabIndex = 1;
			this.m_buttonPanel.UseWindowBackColor = false;
			// 
			// m_textBoxPanel
			// 
			this.m_textBoxPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.m_textBoxPanel.ControlOptionsOverride = null;
			this.m_textBoxPanel.Controls.Add(this.m_textBox);
			this.m_textBoxPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_textBoxPanel.Location = new System.Drawing.Point(0, 0);
			this.m_textBoxPanel.Name = "m_textBoxPanel";
			this.m_textBoxPanel.Size = new System.Drawing.Size(168, 21);
			this.m_textBoxPanel.TabIndex = 0;
			this.m_textBoxPanel.UseWindowBackColor = false;
			//
			// m_textBox
			//
			this.m_textBox.Anchor = ( (AnchorStyles) ( (AnchorStyles.Top | AnchorStyles.Left )
				| AnchorStyles.Right ) );
			this.m_textBox.BackColor = System.Drawing.Color.FromArgb( 54, 54, 54 );
			this.m_textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_textBox.ControlOptionsOverride = null;
			this.m_textBox.DrawBorder = true;
			this.m_textBox.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_textBox.Location = new System.Drawing.Point(0, 0);
			this.m_textBox.Name = "m_textBox";
			this.m_textBox.Size = new System.Drawing.Size(166, 20);
			this.m_textBox.TabIndex = 0;
			// 
			// SelectionControl
			// 
			this.Controls.Add(this.m_textBoxPanel);
			this.Controls.Add(this.m_buttonPanel);
			this.Name = "SelectionControl";
			this.Size = new System.Drawing.Size(200, 21);
			this.m_buttonPanel.ResumeLayout( false );
			this.m_textBoxPanel.ResumeLayout( false );
			this.m_textBoxPanel.PerformLayout();
			this.ResumeLayout( false );
		}

		/// <summary>
		/// Subclasses reach the private child controls only through these read-only accessors.
		/// </summary>
		protected CustomButton BrowseButton
		{
			get { return m_browseButton; }
		}

		protected CustomTextBox TextBox
		{
			get { return m_textBox; }
		}

        #endregion

		#region Abstract Methods and Event Handlers

		/// <summary>
		/// Subclasses decide how edits and browse clicks update LastSelection and whether
		/// ValueModified is raised; the constructor has already subscribed both handlers.
		/// </summary>
		protected abstract void TextBox_TextChanged(object sender, EventArgs e);

		protected abstract void BrowseButton_Click(object sender, EventArgs e);

		#endregion
	}
}
