/*
 * Asks for a password and will not close with OK until the text box matches CorrectPassword. OK,
 * Enter, Cancel and Escape each set a DialogResult and close the form. The FormClosing handler
 * checks the password only when the result is OK; on a mismatch it shows a warning and cancels the
 * close so the user can try again.
 */
using System;
using System.Windows.Forms;
using LanneRia.CustomControls;

namespace LanneRia.Forms
{
	public class PasswordForm : DialogForm
	{
		private LanneRia.CustomControls.CustomButton m_okButton;
		private LanneRia.CustomControls.CustomCheckBox m_rememberCheckBox;
		private LanneRia.CustomControls.CustomButton m_cancelButton;
		private LanneRia.CustomControls.CustomTextBox m_passwordBox;
		private LanneRia.CustomControls.CustomLabel m_passwordLabel;

		private string m_correctPassword = "<password>";

		public PasswordForm()
		{
			this.InitializeComponent();

			// Makes Enter press OK, so Enter goes through the same password check.
			this.SetOKAsAcceptButton();

			this.Load += new EventHandler(this.PasswordForm_Load);
			this.Shown += new EventHandler(this.PasswordForm_Shown);
			this.FormClosing += new FormClosingEventHandler(this.PasswordForm_FormClosing);
		}

		#region Public Properties
		public string CorrectPassword
		{
			get { return m_correctPassword; }
			set { m_correctPassword = value; }
		}

		public bool OKButtonVisible
		{
			get { return m_okButton.Visible; }
			set { m_okButton.Visible = value; }
		}

		public bool CancelButtonVisible
		{
			get { return m_cancelButton.Visible; }
			set { m_cancelButton.Visible = value; }
		}

		public bool OKButtonEnabled
		{
			get { return m_okButton.Enabled; }
			set { m_okButton.Enabled = value; }
		}

		public bool CancelButtonEnabled
		{
			get { return m_cancelButton.Enabled; }
			set { m_cancelButton.Enabled = value; }
		}

		public string OKButtonText
		{
			get { return m_okButton.Text; }
			set { m_okButton.Text = value; }
		}

		public string CancelButtonText
		{
			get { return m_cancelButton.Text; }
			set { m_cancelButton.Text = value; }
		}

		public bool RememberMeVisible
		{
			get { return m_rememberCheckBox.Visible; }
			set { m_rememberCheckBox.Visible = value; }
		}

		/// <summary>
		/// Read-only; the check box stays hidden unless RememberMeVisible is set.
		/// </summary>
		public bool RememberMeChecked
		{
			get { return m_rememberCheckBox.Checked; }
		}
		#endregion

		#region Public Methods
		public void SetOKAsAcceptButton()
		{
			this.AcceptButton = m_okButton;
		}

		public void SetCancelAsCancelButton()
		{
			this.CancelButton = m_cancelButton;
		}
		#endregion

		#region Process Dialog Keys
		/// <summary>
		/// Escape closes the form with Cancel even if SetCancelAsCancelButton was never called; the
		/// key is not passed on, so a set cancel button does not close the form a second time.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if(keyData == Keys.Escape)
			{
				this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.Close();
				return true;
			}

			return base.ProcessDialogKey(keyData);
		}
		#endregion

		#region Event Handlers
		private void PasswordForm_Load(object sender, EventArgs e)
		{
			this.PasswordBoxFocus();
		}

		private void PasswordForm_Shown(object sender, EventArgs e)
		{
			this.PasswordBoxFocus();
		}

		/// <summary>
		/// String.Compare here is case-sensitive and culture-aware. On a mismatch the close is
		/// cancelled and the dialog stays open with the text selected for retyping; Cancel results
		/// skip the check.
		/// </summary>
		private void PasswordForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(this.DialogResult == System.Windows.Forms.DialogResult.OK && String.Compare(m_passwordBox.Text, m_correctPassword) != 0)
			{
				CustomMessageForm.Show(this, "Password incorrect.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				this.PasswordBoxFocus();
				e.Cancel = true;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Selecting all the text lets the next keystroke replace a rejected entry. This runs on
		/// both Load and Shown because focus set before the window is visible may not stick.
		/// </summary>
		private void PasswordBoxFocus()
		{
			m_mainPanel.Focus();
			m_passwordBox.Focus();
			m_passwordBox.SelectAll();
		}
		#endregion

		#region Initialize Component
		private void InitializeComponent()
		{
			this.m_okButton = new LanneRia.CustomControls.CustomButton();
			this.m_cancelButton = new LanneRia.CustomControls.CustomButton();
			this.m_passwordLabel = new LanneRia.CustomControls.CustomLabel();
			this.m_passwordBox = new LanneRia.CustomControls.CustomTextBox();
			this.m_rememberCheckBox = new LanneRia.CustomControls.CustomCheckBox();
			this.m_buttonPanel.SuspendLayout();
			this.m_mainPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// m_buttonPanel
			//
			this.m_buttonPanel.Controls.Add(this.m_okButton);
			this.m_buttonPanel.Controls.Add(this.m_rememberCheckBox);
			this.m_buttonPanel.Controls.Add(this.m_cancelButton);
			this.m_buttonPanel.Location = new System.Drawing.Point(0, 35);
			this.m_buttonPanel.Size = new System.Drawing.Size(373, 52);
			//
			// m_mainPanel
			//
			this.m_mainPanel.Controls.Add(this.m_passwordBox);
			this.m_mainPanel.Controls.Add(this.m_passwordLabel);
			this.m_mainPanel.Size = new System.Drawing.Size(373, 35);
			//
			// m_okButton
			//
			this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_okButton.ControlOptionsOverride = null;
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.m_okButton.Image = null;
			this.m_okButton.Location = new System.Drawing.Point(206, 6);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.Size = new System.Drawing.Size(75, 21);
			this.m_okButton.TabIndex = 0;
			this.m_okButton.Text = "OK";
			this.m_okButton.UseVisualStyleBackColor = false;
			this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
			//
			// m_cancelButton
			//
			this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_cancelButton.ControlOptionsOverride = null;
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.m_cancelButton.Image = null;
			this.m_cancelButton.Location = new System.Drawing.Point(286, 6);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.Size = new System.Drawing.Size(75, 21);
			this.m_cancelButton.TabIndex = 1;
			this.m_cancelButton.Text = "Cancel";
			this.m_cancelButton.UseVisualStyleBackColor = false;
			this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
			//
			// m_passwordLabel
			//
			this.m_passwordLabel.BackColorOverride = System.Drawing.Color.Empty;
			this.m_passwordLabel.ControlOptionsOverride = null;
			this.m_passwordLabel.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_passwordLabel.Location = new System.Drawing.Point(8, 8);
			this.m_passwordLabel.Name = "m_passwordLabel";
			this.m_passwordLabel.Size = new System.Drawing.Size(100, 23);
			this.m_passwordLabel.TabIndex = 1;
			this.m_passwordLabel.Text = "Enter Password";
			this.m_passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_passwordLabel.UseWindowBackColor = false;
			//
			// m_passwordBox
			//
			this.m_passwordBox.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
			this.m_passwordBox.BackColorOverride = System.Drawing.Color.Empty;
			this.m_passwordBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_passwordBox.ControlOptionsOverride = null;
			this.m_passwordBox.DrawBorder = true;
			this.m_passwordBox.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_passwordBox.Location = new System.Drawing.Point(112, 8);
			this.m_passwordBox.Name = "m_passwordBox";
			this.m_passwordBox.PasswordChar = '*';
			this.m_passwordBox.Size = new System.Drawing.Size(256, 27);
			this.m_passwordBox.TabIndex = 0;
			//
			// m_rememberCheckBox
			//
			this.m_rememberCheckBox.AutoSize = true;
			this.m_rememberCheckBox.ControlOptionsOverride = null;
			this.m_rememberCheckBox.Location = new System.Drawing.Point(12, 6);
			this.m_rememberCheckBox.Name = "m_rememberCheckBox";
			this.m_rememberCheckBox.Size = new System.Drawing.Size(218, 23);
			this.m_rememberCheckBox.TabIndex = 2;
			this.m_rememberCheckBox.Text = "Remember me this session";
			this.m_rememberCheckBox.UseVisualStyleBackColor = true;
			this.m_rememberCheckBox.Visible = false;
			//
			// PasswordForm
			//
			this.ClientSize = new System.Drawing.Size(373, 87);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PasswordForm";
			this.Text = "PasswordForm";
			this.m_buttonPanel.ResumeLayout(false);
			this.m_buttonPanel.PerformLayout();
			this.m_mainPanel.ResumeLayout(false);
			this.m_mainPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
		#region Event Handlers
		private void m_okButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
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
