/*
 * Adds a Close button to the base dialog's button panel; clicking it sets DialogResult to OK and
 * closes the form, so ShowDialog reports OK when the user leaves through that button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LanneRia.CustomControls;

using TelriRo.Resources;

namespace LanneRia.Forms
{
	/// <summary>
	/// This dialog only has a Close button
	/// </summary>
	[System.ComponentModel.DesignerCategory("Form")]
	public class CloseDialogForm : DialogForm
	{
		private CustomButton m_closeButton;

		public CloseDialogForm() : base()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.m_closeButton = new LanneRia.CustomControls.CustomButton();
			this.m_buttonPanel.SuspendLayout();
			this.SuspendLayout();

			this.m_buttonPanel.Controls.Add(this.m_closeButton);

			this.m_closeButton.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			this.m_closeButton.DialogResult = DialogResult.OK;
			this.m_closeButton.FlatStyle = FlatStyle.Standard;
			this.m_closeButton.Image = null;
			this.m_closeButton.Location = new System.Drawing.Point(205, 7);
			this.m_closeButton.Name = "m_closeButton";
			this.m_closeButton.Size = new System.Drawing.Size(75, 21);
			this.m_closeButton.TabIndex = 0;
			this.m_closeButton.Text = "Close";
			this.m_closeButton.UseVisualStyleBackColor = false;
			this.m_closeButton.Click += new EventHandler(this.m_closeButton_Click);

			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "CloseDialogForm";

			this.m_buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void m_closeButton_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
