/*
 * Shows a dialog with Yes, No and Cancel buttons placed in the button panel it inherits from
 * DialogForm. Each button sets the matching DialogResult and closes the form, so a caller using
 * ShowDialog gets Yes, No or Cancel back. The public properties pass straight through to the three
 * buttons, so a caller can hide, disable or relabel any of them before showing the dialog.
 */
using System;
using System.Windows.Forms;
using LanneRia.CustomControls;

namespace LanneRia.Forms
{
	public class YesNoCancelDialogForm : DialogForm
	{
		private LanneRia.CustomControls.CustomButton m_cancelButton;
		private LanneRia.CustomControls.CustomButton m_noButton;
		private LanneRia.CustomControls.CustomButton m_yesButton;

		public YesNoCancelDialogForm()
		{
			this.InitializeComponent();
		}

		#region Public Properties
		public bool YesButtonVisible
		{
			get { return this.m_yesButton.Visible; }
			set { this.m_yesButton.Visible = value; }
		}

		public bool NoButtonVisible
		{
			get { return this.m_noButton.Visible; }
			set { this.m_noButton.Visible = value; }
		}

		public bool CancelButtonVisible
		{
			get { return this.m_cancelButton.Visible; }
			set { this.m_cancelButton.Visible = value; }
		}

		public bool YesButtonEnabled
		{
			get { return this.m_yesButton.Enabled; }
			set { this.m_yesButton.Enabled = value; }
		}

		public bool NoButtonEnabled
		{
			get { return this.m_noButton.Enabled; }
			set { this.m_noButton.Enabled = value; }
		}

		public bool CancelButtonEnabled
		{
			get { return this.m_cancelButton.Enabled; }
			set { this.m_cancelButton.Enabled = value; }
		}

		public string YesButtonText
		{
			get { return this.m_yesButton.Text; }
			set { this.m_yesButton.Text = value; }
		}

		public string NoButtonText
		{
			get { return this.m_noButton.Text; }
			set { this.m_noButton.Text = value; }
		}

		public string CancelButtonText
		{
			get { return this.m_cancelButton.Text; }
			set { this.m_cancelButton.Text = value; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Until this is called no button is the form's CancelButton, so pressing Escape does not
		/// trigger Cancel.
		/// </summary>
		public void SetCancelAsCancelButton()
		{
			this.CancelButton = this.m_cancelButton;
		}
		#endregion

		#region Initialize Component
		private void InitializeComponent()
		{
			this.m_yesButton = new LanneRia.CustomControls.CustomButton();
			this.m_noButton = new LanneRia.CustomControls.CustomButton();
			this.m_cancelButton = new LanneRia.CustomControls.CustomButton();
			this.m_buttonPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// m_buttonPanel
			//
			this.m_buttonPanel.Controls.Add(this.m_cancelButton);
			this.m_buttonPanel.Controls.Add(this.m_noButton);
			this.m_buttonPanel.Controls.Add(this.m_yesButton);
			this.m_buttonPanel.Location = new System.Drawing.Point(0, 212);
			this.m_buttonPanel.Size = new System.Drawing.Size(302, 52);
			//
			// m_mainPanel
			//
			this.m_mainPanel.Size = new System.Drawing.Size(302, 212);
			//
			// m_yesButton
			//
			this.m_yesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_yesButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.m_yesButton.Image = null;
			this.m_yesButton.Location = new System.Drawing.Point(55, 7);
			this.m_yesButton.Name = "m_yesButton";
			this.m_yesButton.Size = new System.Drawing.Size(75, 21);
			this.m_yesButton.TabIndex = 0;
			this.m_yesButton.Text = "Yes";
			this.m_yesButton.UseVisualStyleBackColor = false;
			this.m_yesButton.Click += new System.EventHandler(this.m_yesButton_Click);
			//
			// m_noButton
			//
			this.m_noButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_noButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.m_noButton.Image = null;
			this.m_noButton.Location = new System.Drawing.Point(135, 7);
			this.m_noButton.Name = "m_noButton";
			this.m_noButton.Size = new System.Drawing.Size(75, 21);
			this.m_noButton.TabIndex = 1;
			this.m_noButton.Text = "No";
			this.m_noButton.UseVisualStyleBackColor = false;
			this.m_noButton.Click += new System.EventHandler(this.m_noButton_Click);
			//
			// m_cancelButton
			//
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.m_cancelButton.Image = null;
			this.m_cancelButton.Location = new System.Drawing.Point(215, 7);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.Size = new System.Drawing.Size(75, 21);
			this.m_cancelButton.TabIndex = 2;
			this.m_cancelButton.Text = "Cancel";
			this.m_cancelButton.UseVisualStyleBackColor = false;
			this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
			//
			// YesNoCancelDialogForm
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(302, 264);
			this.Name = "YesNoCancelDialogForm";
			this.m_buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#region Event Handlers
		/// <summary>
		/// ShowDialog returns the DialogResult set before Close; the No and Cancel handlers follow
		/// the same pattern.
		/// </summary>
		private void m_yesButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.Close();
		}

		private void m_noButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.No;
			this.Close();
		}

		private void m_cancelButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}
		#endregion
	}
}
