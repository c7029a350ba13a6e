/*
 * Adds OK and Cancel buttons, anchored bottom-right in the inherited button panel, with properties
 * that forward their visibility, enabled state and caption. Both buttons carry DialogResult
 * values. Cancel's click handler always sets Cancel and closes, while OK's does so only when the
 * form is not modal. Escape also closes with Cancel when the Cancel button is usable but not
 * registered as the form's CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LanneRia.CustomControls;

namespace LanneRia.Forms
{
	public class OkCancelDialogForm : DialogForm 
	{
		#region Private Data

		private CustomButton m_okButton;
		private CustomButton m_cancelButton;

		#endregion
		#region Constructor

		public OkCancelDialogForm()
		{
			InitializeComponent();			
		}

		#endregion
		#region Public Methods and Properties

		public bool OKButtonVisible 
		{
			set	 { m_okButton.Visible = value; }
			get  { return m_okButton.Visible; }
		}

		public bool CancelButtonVisible 
		{
			set { m_cancelButton.Visible = value; }
			get { return m_cancelButton.Visible; }
		}

		public bool OKButtonEnabled
		{
			set	 { m_okButton.Enabled = value; }
			get	 { return m_okButton.Enabled; }
		}

		public bool CancelButtonEnabled
		{
			set { m_cancelButton.Enabled = value; }
			get	{ return m_cancelButton.Enabled; }
		}

		public string OKButtonText
		{
			set	 { m_okButton.Text = value; }
			get	 { return m_okButton.Text; }
		}

		public string CancelButtonText
		{
			set { m_cancelButton.Text = value; }
			get	{ return m_cancelButton.Text; }
		}

		/// <summary>
		/// Enter clicks OK only after this call; the constructor does not set AcceptButton.
		/// </summary>
		public void SetOKAsAcceptButton()
		{
			AcceptButton = m_okButton;
		}

		/// <summary>
		/// Once Cancel is registered, Escape goes through the base handling and the override below
		/// steps aside.
		/// </summary>
		public void SetCancelAsCancelButton()
		{
			CancelButton = m_cancelButton;
		}

		#endregion
		#region Protected Methods

		protected override bool ProcessDialogKey( Keys keyData )
		{
			// Escape is ignored here when Cancel is hidden or disabled; for example, a dialog
			// showing only OK stays open.
			if( keyData == Keys.Escape && CancelButton != m_cancelButton && m_cancelButton.Visible && m_cancelButton.Enabled )
			{
				DialogResult = DialogResult.Cancel;
				Close();
				return true;
			}

			return base.ProcessDialogKey( keyData );
		}

		#endregion
		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_okButton = new CustomButton();
			this.m_cancelButton = new CustomButton();
			this.m_buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.Controls.Add( this.m_okButton );
			this.m_buttonPanel.Controls.Add( this.m_cancelButton );
			this.m_buttonPanel.Size = new System.Drawing.Size(345, 52);
			//
			// m_mainPanel
			//
			m_mainPanel.Size = new System.Drawing.Size( 345, 214 );
			// 
			// m_okButton
			//
			this.m_okButton.Anchor = ( (AnchorStyles) ( (AnchorStyles.Bottom | AnchorStyles.Right) ) );
			this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.m_okButton.Image = null;
			this.m_okButton.Location = new System.Drawing.Point(178, 7);
			this.m_okButton.Name = "m_okButton";
			this.m_okButton.Size = new System.Drawing.Size(75, 21);
			this.m_okButton.TabIndex = 0;
			this.m_okButton.Text = "OK";
			this.m_okButton.UseVisualStyleBackColor = false;
			this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
			// 
			// m_cancelButton
			// 
			this.m_cancelButton.Anchor = ( (AnchorStyles) (AnchorStyles.Bottom | AnchorStyles.Right) );
			this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.m_cancelButton.Image = null;
			this.m_cancelButton.Location = new System.Drawing.Point(258, 7);
			this.m_cancelButton.Name = "m_cancelButton";
			this.m_cancelButton.Size = new System.Drawing.Size(75, 21);
			this.m_cancelButton.TabIndex = 1;
			this.m_cancelButton.Text = "Cancel";
			this.m_cancelButton.UseVisualStyleBackColor = false;
			this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
			//
			// OkCancelDialogForm
			//
			this.ClientSize = new System.Drawing.Size(345, 266);
			this.Name = "OkCancelDialogForm";
			this.m_buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Event Handlers

		private void m_okButton_Click(object sender, EventArgs e)
		{
			// The button's own DialogResult already closes a modal dialog; setting it again would
			// run the closing checks a second time on Mono, which closes at each set.
			if (!Modal)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void m_cancelButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		#endregion
	}
}
