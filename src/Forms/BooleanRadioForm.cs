/*
 * An OK/Cancel dialog that asks for a yes-or-no choice with two radio buttons; callers can set
 * their labels through TrueText and FalseText. The true button starts checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LanneRia.CustomControls;


namespace LanneRia.Forms
{
	public class BooleanRadioForm : OkCancelDialogForm
	{
		public BooleanRadioForm() : base()
		{
			InitializeComponent();
		}

		private CustomRadioButton m_falseRadioButton;
		private CustomRadioButton m_trueRadioButton;

		public string TrueText
		{
			get { return this.m_trueRadioButton.Text; }
			set { this.m_trueRadioButton.Text = value; }
		}
		public string FalseText
		{
			get { return this.m_falseRadioButton.Text; }
			set { this.m_falseRadioButton.Text = value; }
		}

		/// <summary>
		/// The getter reads only the true button, and the setter sets both buttons so they never
		/// disagree.
		/// </summary>
		public bool Value
		{
			get { return this.m_trueRadioButton.Checked; }
			set 
			{
				this.m_trueRadioButton.Checked = value;
				this.m_falseRadioButton.Checked = !value;
			}
		}

		private void InitializeComponent()
		{
			this.m_trueRadioButton = new LanneRia.CustomControls.CustomRadioButton();
			this.m_falseRadioButton = new LanneRia.CustomControls.CustomRadioButton();
			this.m_mainPanel.SuspendLayout();
			this.SuspendLayout();

			this.m_buttonPanel.Location = new Point( 0, 73 );

			this.m_mainPanel.Controls.Add( this.m_falseRadioButton );
			this.m_mainPanel.Controls.Add( this.m_trueRadioButton );
			this.m_mainPanel.Size = new Size( 345, 73 );
			
			this.m_trueRadioButton.Checked = true;
			this.m_trueRadioButton.Location = new Point( 16, 16 );
			this.m_trueRadioButton.Name = "m_trueRadioButton";
			this.m_trueRadioButton.Size = new Size(320, 24);
			this.m_trueRadioButton.TabIndex = 0;
			this.m_trueRadioButton.TabStop = true;
			this.m_trueRadioButton.Text = "True";
			this.m_trueRadioButton.UseVisualStyleBackColor = true;

			this.m_falseRadioButton.Location = new Point( 16, 48 );
			this.m_falseRadioButton.Name = "m_falseRadioButton";
			this.m_falseRadioButton.Size = new Size(320, 24);
			this.m_falseRadioButton.TabIndex = 1;
			this.m_falseRadioButton.TabStop = true;
			this.m_falseRadioButton.Text = "False";
			this.m_falseRadioButton.UseVisualStyleBackColor = true;

			this.CancelButtonVisible = true;
			this.ClientSize = new Size(345, 125);
			this.Name = "BooleanRadioForm";
			this.OKButtonVisible = true;
			this.Text = "Boolean Radion Dialog";

			this.m_mainPanel.ResumeLayout(false);

			this.ResumeLayout(false);
		}
	}
}
