/*
 * A single-line text prompt: a label above a text box inside the OK/Cancel dialog, with OK as the
 * accept button. Focus and full selection of the text are applied on both Load and Shown. When the
 * dialog closes with OK, the optional validation delegate receives the edited text, and a false
 * result cancels the close and returns focus to the box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using TelriRo.IO;
using LanneRia.CustomControls;

namespace LanneRia.Forms
{
	public class EditTextForm : OkCancelDialogForm 
	{
		#region Private Data

		private EditedTextValid m_validationMethod;
		private CustomTextBox m_textBox;
		private CustomLabel m_label;

		#endregion
		#region Constructor

		public EditTextForm( string labelText )
		{
			InitializeComponent();
			m_label.Text = labelText;
			SetOKAsAcceptButton();
			Load += new EventHandler( EditTextForm_Load);
			Shown += new EventHandler( EditTextForm_Shown );
		}

		/// <summary>
		/// Chains to the label constructor, so every bit of setup runs before the validator is
		/// stored.
		/// </summary>
		public EditTextForm( string labelText, EditedTextValid validationMethod ) : this( labelText )
		{
			m_validationMethod = validationMethod;
		}

		#endregion
		#region Public Methods and Properties

		public string LabelText
		{
			set { m_label.Text = value; }
			get { return m_label.Text; }
		}

		public string EditedText
		{
			set	{ m_textBox.Text = value; }
			get	{ return m_textBox.Text; }
		}

		#endregion
		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_label = new CustomLabel();
			this.m_textBox = new CustomTextBox();
			this.m_mainPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// m_buttonPanel
			//
			m_buttonPanel.Location = new System.Drawing.Point(0, 44);
			m_buttonPanel.Size = new System.Drawing.Size(591, 52);
			// m_mainPanel
			// 
			m_mainPanel.Controls.Add( this.m_textBox );
			m_mainPanel.Size = new System.Drawing.Size(591, 44);
			// 
			// m_label
			// 
			this.m_label.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_label.Location = new System.Drawing.Point(7, 0);
			this.m_label.Name = "m_label";
			this.m_label.Size = new System.Drawing.Size(576, 24);
			this.m_label.TabIndex = 2;
			this.m_label.Text = "Description...";
			this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_label.UseWindowBackColor = false;
			//
			// m_textBox
			//
			this.m_textBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.m_textBox.DrawBorder = true;
			this.m_textBox.Lines = new string[0];
			this.m_textBox.Location = new System.Drawing.Point(8, 24);
			this.m_textBox.MaxLength = 32767;
			this.m_textBox.Modified = false;
			this.m_textBox.Multiline = false;
			this.m_textBox.Name = "m_textBox";
			this.m_textBox.PasswordChar = '\0';
			this.m_textBox.ReadOnly = false;
			this.m_textBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.m_textBox.SelectedText = "";
			this.m_textBox.Size = new System.Drawing.Size(576, 20);
			this.m_textBox.TabIndex = 0;
			this.m_textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.m_textBox.WordWrap = true;
			//
			// EditTextForm
			//
			this.CancelButtonVisible = true;
			this.ClientSize = new System.Drawing.Size(591, 96);
			this.Controls.Add( this.m_label );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "EditTextForm";
			this.OKButtonVisible = true;
			this.Text = "Text Form";
			this.Closing += new System.ComponentModel.CancelEventHandler( this.EditTextForm_Closing );
			this.Controls.SetChildIndex( this.m_buttonPanel, 0 );
			this.Controls.SetChildIndex( this.m_mainPanel, 0 );
			this.Controls.SetChildIndex( this.m_label, 0 );
			this.m_mainPanel.ResumeLayout( false );
			this.ResumeLayout(false);		
		}

		#endregion
		#region Event Handlers

		private void EditTextForm_Shown( object sender, EventArgs e )
		{
			TextBoxFocus();
		}

		private void EditTextForm_Load( object sender, EventArgs e )
		{
			TextBoxFocus();
		}

		private void TextBoxFocus()
		{
			m_mainPanel.Focus();
			m_textBox.Focus();
			m_textBox.SelectAll();
		}

		private void EditTextForm_Closing(object sender, CancelEventArgs e)
		{
			// On Cancel, or when no validator is given, closing always goes ahead.
			if( ( DialogResult == DialogResult.OK ) 
				&& ( m_validationMethod != null ) 
				&& ! m_validationMethod( EditedText ) ) 
			{	
				e.Cancel = true;
				m_textBox.Focus();
			}
		}

		#endregion
	}
}
