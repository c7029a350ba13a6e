/*
 * Dialog for editing a key and a value as trimmed strings. Closing with OK is refused while the
 * key is blank or contains '='.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using TelriRo;
using LanneRia.CustomControls;
using LanneRia.Controls.Scripting;

namespace LanneRia.Forms
{
	public class KeyValuePairForm : OkCancelDialogForm
	{
		private CustomTextBox m_valueBox;
		private CustomTextBox m_keyBox;
		private LabelControl m_valueLabel;
		private LabelControl m_keyLabel;

		public KeyValuePairForm() : base()
		{
			InitializeComponent();
		}

		#region Properties

		public string Key
		{
			get { return m_keyBox.Text.Trim();   }
			// Text is trimmed on both get and set; assigning null throws here.
			set { m_keyBox.Text = value.Trim(); }
		}

		public string Value
		{
			get { return m_valueBox.Text.Trim();   }
			set { m_valueBox.Text = value.Trim();  }
		}

		public KeyValuePair<string, string> KeyValuePair
		{
			get { return new KeyValuePair<string, string>(m_keyBox.Text.Trim(), m_valueBox.Text.Trim()); }
			set { m_keyBox.Text = value.Key.Trim();
				  m_valueBox.Text = value.Value.Trim(); }
		}
		#endregion

		#region Public Methods

		public void SelectKey()
		{
			m_keyBox.Focus();
			m_keyBox.SelectAll();
		}

		#endregion

		protected override void  OnClosing(CancelEventArgs e)
		{
			// Validation runs only when closing with OK; any other result closes without checks.
			if (this.DialogResult == DialogResult.OK)
			{
				if (String2.IsEmpty(m_keyBox.Text.Trim()))
				{
					CustomMessageForm.Show("A key cannot be blank.", "Key Not Valid", 
						MessageBoxButtons.OK, MessageBoxIcon.Error);

					e.Cancel = true;
				}
				else if (m_keyBox.Text.IndexOf('=') != -1)
				{
					CustomMessageForm.Show("A key cannot contain the '=' character.", "Key Not Valid", 
						MessageBoxButtons.OK, MessageBoxIcon.Error);

					e.Cancel = true;
				}

				// A refused close puts focus back in the key box with its text selected, so the
				// user can correct it.
				if (e.Cancel == true)
				{
					SelectKey();
				}
			}
			
			base.OnClosing(e);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.m_keyLabel = new LanneRia.Controls.Scripting.LabelControl();
			this.m_valueLabel = new LanneRia.Controls.Scripting.LabelControl();
			this.m_keyBox = new LanneRia.CustomControls.CustomTextBox();
			this.m_valueBox = new LanneRia.CustomControls.CustomTextBox();
			this.m_mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.Location = new System.Drawing.Point(0, 65);
			this.m_buttonPanel.Size = new System.Drawing.Size(502, 52);
			// 
			// m_mainPanel
			// 
			this.m_mainPanel.Controls.Add(this.m_valueBox);
			this.m_mainPanel.Controls.Add(this.m_keyBox);
			this.m_mainPanel.Controls.Add(this.m_valueLabel);
			this.m_mainPanel.Controls.Add(this.m_keyLabel);
			this.m_mainPanel.Size = new System.Drawing.Size(502, 65);
			// 
			// m_keyLabel
			// 
			this.m_keyLabel.BackColorOverride = System.Drawing.Color.Empty;
			this.m_keyLabel.ControlOptionsOverride = null;
			this.m_keyLabel.DecimalPlaces = 0;
			this.m_keyLabel.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_keyLabel.ForeColorOverride = System.Drawing.Color.Empty;
			this.m_keyLabel.Increment = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.m_keyLabel.Location = new System.Drawing.Point(12, 9);
			this.m_keyLabel.Maximum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.m_keyLabel.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.m_keyLabel.Name = "m_keyLabel";
			this.m_keyLabel.Size = new System.Drawing.Size(59, 23);
			this.m_keyLabel.TabIndex = 0;
			this.m_keyLabel.Text = "Key";
			this.m_keyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_keyLabel.TheFilter = "";
			this.m_keyLabel.TheItems = null;
			this.m_keyLabel.TheValue = "Key";
			this.m_keyLabel.UseWindowBackColor = false;
			// 
			// m_valueLabel
			// 
			this.m_valueLabel.BackColorOverride = System.Drawing.Color.Empty;
			this.m_valueLabel.ControlOptionsOverride = null;
			this.m_valueLabel.DecimalPlaces = 0;
			this.m_valueLabel.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_valueLabel.ForeColorOverride = System.Drawing.Color.Empty;
			this.m_valueLabel.Increment = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.m_valueLabel.Location = new System.Drawing.Point(12, 39);
			this.m_valueLabel.Maximum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.m_valueLabel.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.m_valueLabel.Name = "m_valueLabel";
			this.m_valueLabel.Size = new System.Drawing.Size(59, 23);
			this.m_valueLabel.TabIndex = 1;
			this.m_valueLabel.Text = "Value";
			this.m_valueLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_valueLabel.TheFilter = "";
			this.m_valueLabel.TheItems = null;
			this.m_valueLabel.TheValue = "Value";
			this.m_valueLabel.UseWindowBackColor = false;
			// 
			// m_keyBox
			// 
			this.m_keyBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
			this.m_keyBox.BackColorOverride = System.Drawing.Color.Empty;
			this.m_keyBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_keyBox.ControlOptionsOverride = null;
			this.m_keyBox.DrawBorder = true;
			this.m_keyBox.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_keyBox.Location = new System.Drawing.Point(77, 11);
			this.m_keyBox.Name = "m_keyBox";
			this.m_keyBox.Size = new System.Drawing.Size(413, 21);
			this.m_keyBox.TabIndex = 2;
			// 
			// m_valueBox
			// 
			this.m_valueBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
			this.m_valueBox.BackColorOverride = System.Drawing.Color.Empty;
			this.m_valueBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_valueBox.ControlOptionsOverride = null;
			this.m_valueBox.DrawBorder = true;
			this.m_valueBox.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_valueBox.Location = new System.Drawing.Point(77, 41);
			this.m_valueBox.Name = "m_valueBox";
			this.m_valueBox.Size = new System.Drawing.Size(413, 21);
			this.m_valueBox.TabIndex = 3;
			// 
			// KeyValuePairForm
			// 
			this.CancelButtonVisible = true;
			this.ClientSize = new System.Drawing.Size(502, 117);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "KeyValuePairForm";
			this.OKButtonVisible = true;
			this.Text = "Key/Value Pair Form";
			this.m_mainPanel.ResumeLayout(false);
			this.m_mainPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
