/*
 * Asks the user for one line of text beside a label, in an OK/Cancel dialog. An optional
 * ValidInput delegate, passed to the constructor, is called with the trimmed text when the dialog
 * closes with OK. If the delegate returns false, the close is cancelled and the text box regains
 * focus. Focus and full selection of the text are applied both on Load and on Shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LanneRia.CustomControls;

namespace LanneRia.Forms
{
    public class SimpleTextForm : OkCancelDialogForm
    {
        /// <summary>
        /// A method delegate used for validating data
        /// </summary>
        private ValidInput m_validInputDelegate;

        #region UI Controls

        private CustomTextBox m_textBox;
        private CustomLabel m_label;

        #endregion

        #region Constructors

        public SimpleTextForm()
            : this(null)
        {
        }

        /// <summary>
        /// A null validationMethod means any text is accepted on OK.
        /// </summary>
        public SimpleTextForm(ValidInput validationMethod)
        {
            InitializeComponent();

            //Set OK as the accept button
            SetOKAsAcceptButton();

            //Set Cancel as the cancel button
            SetCancelAsCancelButton();

            //Store off validation delegate
            m_validInputDelegate = validationMethod;

            Load += new EventHandler(SimpleTextForm_Load);
            Shown += new EventHandler(SimpleTextForm_Shown);
        }

        #endregion

        #region Public properties

        public string LabelText
        {
            get
            {
                return m_label.Text;
            }
            set
            {
                m_label.Text = value;
            }
        }

        public int EditableTextMaxLength
        {
            get
            {
                return m_textBox.MaxLength;
            }
            set
            {
                m_textBox.MaxLength = value;
            }
        }

        /// <summary>
        /// The Editable text to use for initial display and to receive newly entered text
        /// </summary>
        public string EditableText
        {
            // Leading and trailing spaces are removed on both read and write, so the validator and
            // callers never see them.
            get
            {
                return m_textBox.Text.Trim();
            }
            set
            {
                m_textBox.Text = value.Trim();
            }
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Focus is set again once the form is actually on screen, in addition to the call made on
        /// Load.
        /// </summary>
        private void SimpleTextForm_Shown(object sender, EventArgs e)
        {
            FocusTextBox();
        }
        private void SimpleTextForm_Load(object sender, EventArgs e)
        {
            FocusTextBox();
        }

        /// <summary>
        /// Checks for Valid Input before closing dialog
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Cancel event args</param>
        private void SimpleTextDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancel and any other result close without validation.
            if (DialogResult == DialogResult.OK)
            {
                if (m_validInputDelegate != null)
                {
                    // The delegate sees the trimmed text from EditableText, not the raw contents
                    // of the box.
                    if (!m_validInputDelegate(EditableText))
                    {
                        e.Cancel = true;
                        FocusTextBox();
                    }
                }
            }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Focus the Editable Text ctrl
        /// </summary>
        private void FocusTextBox()
        {
            m_mainPanel.Focus();
            m_textBox.Focus();
            // Selecting all lets the user's typing replace the initial text outright.
            m_textBox.SelectAll();
        }

        #endregion


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_textBox = new CustomTextBox();
            this.m_label = new CustomLabel();
            this.m_mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Location = new System.Drawing.Point(0, 30);
            this.m_buttonPanel.Size = new System.Drawing.Size(632, 52);
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Controls.Add(this.m_textBox);
            this.m_mainPanel.Controls.Add(this.m_label);
            this.m_mainPanel.Size = new System.Drawing.Size(632, 30);
            // 
            // m_textBox
            // 
            this.m_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.m_textBox.DrawBorder = true;
            this.m_textBox.Lines = new string[0];
            this.m_textBox.Location = new System.Drawing.Point(80, 8);
            this.m_textBox.MaxLength = 32767;
            this.m_textBox.Modified = false;
            this.m_textBox.Multiline = false;
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.PasswordChar = '\0';
            this.m_textBox.ReadOnly = false;
            this.m_textBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.m_textBox.SelectedText = "";
            this.m_textBox.Size = new System.Drawing.Size(544, 20);
            this.m_textBox.TabIndex = 0;
            this.m_textBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_textBox.WordWrap = true;
            // 
            // m_label
            // 
            this.m_label.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_label.Location = new System.Drawing.Point(8, 8);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(72, 23);
            this.m_label.TabIndex = 5;
            this.m_label.Text = "Command";
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_label.UseWindowBackColor = false;
            // 
            // SimpleTextForm
            // 
            this.CancelButtonVisible = true;
            this.ClientSize = new System.Drawing.Size(632, 82);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SimpleTextForm";
            this.OKButtonVisible = true;
            this.Text = "SimpleTextDialog";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.SimpleTextDialog_Closing);
            this.m_mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
