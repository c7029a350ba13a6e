/*
 * A read-only date box with a "..." button beside it. The text shows Value as a short date. The
 * button opens a CalendarForm dialog preloaded with the current date, and only an OK result
 * replaces that date. The text is refreshed whenever the stored date changes, either through the
 * Value setter or through the dialog.
 */
using System;
using System.Windows.Forms;

using TelriRo.Resources;

using LanneRia.CustomControls;
using LanneRia.Forms;

namespace LanneRia.Controls
{
	/// <summary>
	/// DatePicker control.
	/// </summary>
	public class DatePicker : CustomUserControl
	{
		#region Variables
		private System.ComponentModel.IContainer	components;
		private CustomButton	m_browseButton;
		private CustomTextBox	m_textBox;
		/// <summary>
		/// Starts at the moment the control is created, including the time of day, even though only
		/// the date part is displayed.
		/// </summary>
		private DateTime		m_dateTime = DateTime.Now;
		private CustomPanel		m_buttonPanel;
		private CustomPanel		m_textBoxPanel;

		#endregion

		#region Constructor

		public DatePicker()
		{
			InitializeComponent();
			m_browseButton.Click += new EventHandler(m_browseButton_Click);
			// Needs the text box built by InitializeComponent, so it must come after that call.
			UpdateTextBox();
		}
		#endregion

		#region Properties

		public DateTime Value
		{
			get
			{
				return m_dateTime;
			}
			set
			{
				if (m_dateTime != value)
				{
					m_dateTime = value;
					UpdateTextBox();
				}
			}
		}

		#endregion

		#region Private Functions

		private void UpdateTextBox()
		{
			m_textBox.Text = m_dateTime.ToShortDateString();
		}

		private void m_browseButton_Click(object sender, EventArgs e)
		{
			CalendarForm cal = new CalendarForm();
			cal.Value		 = m_dateTime;
			cal.StartPosition = FormStartPosition.CenterParent;

			DialogResult result = cal.ShowDialog(this);

			// Any result other than OK, such as Cancel or closing the dialog, leaves the stored
			// date unchanged.
			if (result == DialogResult.OK)
			{
				m_dateTime = cal.Value;
				UpdateTextBox();
			}
			cal.Dispose();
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

		private void InitializeComponent()
		{
			this.m_browseButton = new LanneRia.CustomControls.CustomButton();
			this.m_buttonPanel = new CustomPanel();
			this.m_textBoxPanel = new CustomPanel();
			this.m_textBox = new LanneRia.CustomControls.CustomTextBox();
			this.m_buttonPanel.SuspendLayout();
			this.m_textBoxPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// browseButton
			// 
			this.m_browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
			this.m_buttonPanel.Dock = DockStyle.Right;
			this.m_buttonPanel.Location = new System.Drawing.Point(168, 0);
			this.m_buttonPanel.Name = "m_buttonPanel";
			this.m_buttonPanel.Size = new System.Drawing.Size(32, 21);
			this.m_buttonPanel.TabIndex = 1;
			this.m_buttonPanel.UseWindowBackColor = false;
			// 
			// m_textBoxPanel
			// 
			this.m_textBoxPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.m_textBoxPanel.ControlOptionsOverride = null;
			this.m_textBoxPanel.Controls.Add(this.m_textBox);
			this.m_textBoxPanel.Dock = DockStyle.Fill;
			this.m_textBoxPanel.Location = new System.Drawing.Point(0, 0);
			this.m_textBoxPanel.Name = "m_textBoxPanel";
			this.m_textBoxPanel.Size = new System.Drawing.Size(168, 21);
			this.m_textBoxPanel.TabIndex = 0;
			this.m_textBoxPanel.UseWindowBackColor = false;
			// 
			// textBox
			// 
			this.m_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
			this.m_textBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
			this.m_textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_textBox.ControlOptionsOverride = null;
			this.m_textBox.DrawBorder = true;
			this.m_textBox.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_textBox.Location = new System.Drawing.Point(0, 0);
			this.m_textBox.Name = "m_textBox";
			this.m_textBox.ReadOnly = true;
			this.m_textBox.Size = new System.Drawing.Size(166, 20);
			this.m_textBox.TabIndex = 0;
			//
			// SelectionControl
			//
			this.Controls.Add(this.m_textBoxPanel);
			this.Controls.Add(this.m_buttonPanel);
			this.Name = "SelectionControl";
			this.Size = new System.Drawing.Size(200, 21);
			this.m_buttonPanel.ResumeLayout(false);
			this.m_textBoxPanel.ResumeLayout(false);
			this.m_textBoxPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		protected CustomButton BrowseButton
		{
			get
			{
				return m_browseButton;
			}
		}

		protected CustomTextBox TextBox
		{
			get
			{
				return m_textBox;
			}
		}
	}
}
