/*
 * A modal wizard dialog that shows one page at a time in a content panel and moves through the
 * pages with Back, Next and Cancel. Callers add every page first and then call StartWizard, which
 * shows page 0 and runs ShowDialog. m_currentPage indexes m_wizardItems and sets the title, the
 * button states and the control docked in the panel. Pages that need validation keep Next disabled
 * until the AllowNextPage delegate marks them valid by title.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using LanneRia.Controls;
using LanneRia.Controls.Scripting;
using LanneRia.CustomControls;

namespace LanneRia.Forms
{
	public class WizardForm : DialogForm
	{
		/// <summary>
		/// Index of the page on screen; StartWizard sets it to -1 so that the first DisplayNextPage
		/// lands on 0.
		/// </summary>
		private int m_currentPage;
		private string m_cancelMessage;
		private AllowNextPageDelegate m_allowNextPage;
		private List<WizardPage> m_wizardItems = new List<WizardPage>();

	    #region Properties

		/// <summary>
		/// Given to page controls so they can mark a page valid or invalid by its title; see
		/// AllowNextPageFunction.
		/// </summary>
		public AllowNextPageDelegate AllowNextPage { get { return m_allowNextPage; } }

		#endregion


		public WizardForm(string labelText, string cancelMessage)
		{
			InitializeComponent();

			m_wizardLabel.Text = labelText;
			m_cancelMessage = cancelMessage;

			m_allowNextPage = AllowNextPageFunction;

			// With this DialogResult a click closes the modal form as Cancel, and
			// WizardForm_FormClosing then asks the user to confirm.
			m_cancelButton.DialogResult = DialogResult.Cancel;
			m_cancelButton.Click += m_cancelButton_Click;
		}


		public void AddLabelPage(string titleText, string labelText)
		{
			Control ctrl = new WizardLabel(labelText);
			WizardPage pageItem = new WizardPage(titleText, ctrl, false);
			m_wizardItems.Add(pageItem);
		}

		public void AddPropertiesPage(string titleText, object obj)
		{
			AutoScriptControl ctrl = new AutoScriptControl();
			ctrl.Dock = DockStyle.Fill;
			ctrl.Size = new System.Drawing.Size(630, 320);
			ctrl.SetObject(obj);
			WizardPage pageItem = new WizardPage(titleText, ctrl, false);
			m_wizardItems.Add(pageItem);
		}

		public void AddPropertiesPage(string titleText, object obj, EventHandler leaveEvent)
		{
			AutoScriptControl ctrl = new AutoScriptControl();
			ctrl.Dock = DockStyle.Fill;
			ctrl.Size = new System.Drawing.Size(630, 320);
			ctrl.SetObject(obj);
			WizardPage pageItem = new WizardPage(titleText, ctrl, false);
			pageItem.Control.Leave += leaveEvent;
			m_wizardItems.Add(pageItem);
		}

		public void AddCustomPage(string titleText, Control control)
		{
			AddCustomPage(titleText, control, false);
		}

		public void AddCustomPage(string titleText, Control control, bool requiresValidation)
		{
			WizardPage pageItem = new WizardPage(titleText, control, requiresValidation);
			m_wizardItems.Add(pageItem);
		}

		public DialogResult StartWizard()
		{
			if (m_wizardItems.Count <= 0)
				throw new InvalidOperationException("Wizard has no pages to display");

			m_currentPage = -1;

			m_backButton.Enabled = false;

			DisplayNextPage();

			return ShowDialog();
		}

		protected void CheckCurrentPageValidation()
		{
			WizardPage pageItem = m_wizardItems[m_currentPage];
			m_nextButton.Enabled = pageItem.Valid;
		}

		protected bool SavePageContents(WizardPage page)
		{
			// Only AutoScriptControl pages get CanClose(DialogResult.OK), and it runs when the
			// user leaves the page in either direction or finishes; false keeps the page on screen.
			if (page.Control is AutoScriptControl)
				return ((AutoScriptControl)page.Control).CanClose(DialogResult.OK);
			return true;
		}

		protected void DisplayNextPage()
		{
			WizardPage pageItem;

			if ((m_currentPage >= 0) && (m_currentPage < m_wizardItems.Count))
			{
				pageItem = m_wizardItems[m_currentPage];
				if (!SavePageContents(pageItem))
					return;
			}

			m_currentPage++;

			pageItem = m_wizardItems[m_currentPage];

			m_contentPanel.Controls.Clear();
			pageItem.Control.Dock = DockStyle.Fill;
			m_contentPanel.Controls.Add(pageItem.Control);

			m_wizardLabel.Text = pageItem.TitleText;

			CheckCurrentPageValidation();

			// Example: with 3 pages, index 2 turns Next into Finish, and its OK DialogResult makes
			// the next click close the dialog instead of advancing.
			if (m_currentPage == (m_wizardItems.Count - 1))
			{
				m_nextButton.Text = "Finish";
				m_nextButton.DialogResult = DialogResult.OK;
			}

			if (m_currentPage != 0)
				m_backButton.Enabled = true;

			pageItem.Control.Focus();
		}

		protected void DisplayPreviousPage()
		{
			WizardPage pageItem;

			if ((m_currentPage >= 0) && (m_currentPage < m_wizardItems.Count))
			{
				pageItem = m_wizardItems[m_currentPage];
				if (!SavePageContents(pageItem))
					return;
			}

			m_currentPage--;

			pageItem = m_wizardItems[m_currentPage];

			m_contentPanel.Controls.Clear();
			// Dock is not set here because DisplayNextPage already docked every earlier page to
			// Fill when it first showed it.
			m_contentPanel.Controls.Add(pageItem.Control);

			m_wizardLabel.Text = pageItem.TitleText;

			CheckCurrentPageValidation();

			if (m_currentPage == 0)
				m_backButton.Enabled = false;

			// After stepping back the index is at most Count - 2, so this always restores Next.
			if (m_currentPage != (m_wizardItems.Count - 1))
			{
				m_nextButton.Text = "Next >";
				m_nextButton.DialogResult = DialogResult.None;
			}
		}

		protected void AllowNextPageFunction(bool value, string page)
		{
			foreach (WizardPage item in m_wizardItems)
			{
				// Titles act as keys: only the first page with an equal title is updated, and an
				// unknown title changes nothing before the recheck.
				if (item.TitleText.Equals(page))
				{
					item.Valid = value;
					break;
				}
			}

			CheckCurrentPageValidation();
		}


		#region WizardPage

		protected internal class WizardPage
		{
			public string TitleText;
			public Control Control;
			public bool Valid;

			public WizardPage(string titleText, Control control, bool requiresValidation)
			{
				TitleText = titleText;
				Control = control;
				// A page that requires validation starts invalid, so Next stays disabled on it
				// until AllowNextPage(true, title) is called.
				Valid = !requiresValidation;
			}
		}
		#endregion


	    #region Windows Forms Designer generated code
		private LanneRia.CustomControls.CustomButton m_cancelButton;
		private LanneRia.CustomControls.CustomButton m_nextButton;
		private LanneRia.CustomControls.CustomPanel m_contentPanel;
		private LanneRia.CustomControls.CustomLabel m_wizardLabel;
		private LanneRia.CustomControls.CustomButton m_backButton;

		private void InitializeComponent()
		{
		this.m_backButton = new LanneRia.CustomControls.CustomButton();
		this.m_nextButton = new LanneRia.CustomControls.CustomButton();
		this.m_cancelButton = new LanneRia.CustomControls.CustomButton();
		this.m_wizardLabel = new LanneRia.CustomControls.CustomLabel();
		this.m_contentPanel = new LanneRia.CustomControls.CustomPanel();
		this.m_buttonPanel.SuspendLayout();
		this.m_mainPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// m_buttonPanel
		// 
		this.m_buttonPanel.Controls.Add(this.m_cancelButton);
		this.m_buttonPanel.Controls.Add(this.m_nextButton);
		this.m_buttonPanel.Controls.Add(this.m_backButton);
		this.m_buttonPanel.Location = new System.Drawing.Point(0, 366);
		this.m_buttonPanel.Size = new System.Drawing.Size(646, 52);
		// 
		// m_mainPanel
		// 
		this.m_mainPanel.Controls.Add(this.m_contentPanel);
		this.m_mainPanel.Controls.Add(this.m_wizardLabel);
		this.m_mainPanel.Size = new System.Drawing.Size(646, 366);
		// 
		// m_backButton
		// 
		this.m_backButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
		this.m_backButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
		this.m_backButton.Location = new System.Drawing.Point(406, 8);
		this.m_backButton.Name = "m_backButton";
		this.m_backButton.Size = new System.Drawing.Size(75, 21);
		this.m_backButton.TabIndex = 0;
		this.m_backButton.Text = "< Back";
		this.m_backButton.Image = null;
		this.m_backButton.ControlOptionsOverride = null;
		this.m_backButton.UseVisualStyleBackColor = false;
		this.m_backButton.Click += new System.EventHandler(this.m_backButton_Click);
		// 
		// m_nextButton
		// 
		this.m_nextButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
		this.m_nextButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
		this.m_nextButton.Location = new System.Drawing.Point(486, 8);
		this.m_nextButton.Name = "m_nextButton";
		this.m_nextButton.Size = new System.Drawing.Size(75, 21);
		this.m_nextButton.TabIndex = 1;
		this.m_nextButton.Text = "Next >";
		this.m_nextButton.Image = null;
		this.m_nextButton.ControlOptionsOverride = null;
		this.m_nextButton.UseVisualStyleBackColor = false;
		this.m_nextButton.Click += new System.EventHandler(this.m_nextButton_Click);
		// 
		// m_cancelButton
		// 
		this.m_cancelButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
		this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
		this.m_cancelButton.Location = new System.Drawing.Point(566, 8);
		this.m_cancelButton.Name = "m_cancelButton";
		this.m_cancelButton.Size = new System.Drawing.Size(75, 21);
		this.m_cancelButton.TabIndex = 2;
		this.m_cancelButton.Text = "Cancel";
		this.m_cancelButton.Image = null;
		this.m_cancelButton.ControlOptionsOverride = null;
		this.m_cancelButton.UseVisualStyleBackColor = false;
		// 
		// m_wizardLabel
		// 
		this.m_wizardLabel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
		this.m_wizardLabel.Location = new System.Drawing.Point(8, 8);
		this.m_wizardLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.m_wizardLabel.ForeColor = System.Drawing.Color.Gainsboro;
		this.m_wizardLabel.Name = "m_wizardLabel";
		this.m_wizardLabel.Size = new System.Drawing.Size(630, 32);
		this.m_wizardLabel.TabIndex = 0;
		this.m_wizardLabel.Text = "Wizard Form";
		this.m_wizardLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.m_wizardLabel.BackColorOverride = System.Drawing.Color.Empty;
		this.m_wizardLabel.ControlOptionsOverride = null;
		this.m_wizardLabel.UseWindowBackColor = false;
		// 
		// m_contentPanel
		// 
		this.m_contentPanel.Anchor = ((((AnchorStyles.Top | AnchorStyles.Bottom) 
			| AnchorStyles.Left) 
			| AnchorStyles.Right));
		this.m_contentPanel.Location = new System.Drawing.Point(8, 40);
		this.m_contentPanel.Name = "m_contentPanel";
		this.m_contentPanel.Size = new System.Drawing.Size(630, 320);
		this.m_contentPanel.TabIndex = 1;
		this.m_contentPanel.ControlOptionsOverride = null;
		this.m_contentPanel.UseWindowBackColor = false;
		// 
		// WizardForm
		// 
		this.ClientSize = new System.Drawing.Size(646, 418);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.Name = "WizardForm";
		this.ShowInTaskbar = true;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Wizard Form";
		this.FormPosition = TelriRo.Applications.Forms.FormPosition.CenterParent;
		this.FormClosing += new FormClosingEventHandler(this.WizardForm_FormClosing);
		this.m_buttonPanel.ResumeLayout(false);
		this.m_mainPanel.ResumeLayout(false);
		this.ResumeLayout(false);

		}

		private void WizardForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A Cancel result comes from the Cancel button or from closing the modal dialog some
			// other way; answering No keeps the wizard open.
			if (DialogResult == DialogResult.Cancel)
			{
				DialogResult result = CustomMessageForm.Show(this, m_cancelMessage, "Exit Wizard", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

				if (result == DialogResult.No)
					e.Cancel = true;
			}
			else if (DialogResult == DialogResult.OK && !SavePageContents(m_wizardItems[m_currentPage]))
				e.Cancel = true;
		}

		private void m_backButton_Click(object sender, EventArgs e)
		{
			DisplayPreviousPage();
		}

		private void m_nextButton_Click(object sender, EventArgs e)
		{
			// When the button carries DialogResult.OK (Finish), the click closes the form instead
			// (WizardForm_FormClosing saves the page), so the wizard never advances past the last page.
			if (m_nextButton.DialogResult == DialogResult.None)
				DisplayNextPage();
		}

		private void m_cancelButton_Click(object sender, EventArgs e)
		{
		}

	    #endregion
	}
}
