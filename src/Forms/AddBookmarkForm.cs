/*
 * Dialog that asks for a bookmark name and a directory path, with OK as the accept button and
 * Cancel as the cancel button. When the form closes with OK, FormClosing checks the entries, shows
 * an error and cancels the close if either is invalid, so the user stays in the dialog to correct
 * it. Both properties trim whitespace on read and on write.
 */
namespace LanneRia.Forms
{
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using LanneRia.CustomControls;

    public class AddBookmarkForm : OkCancelDialogForm
    {
        private CustomTextBox m_pathBox;
        private CustomTextBox m_nameBox;
        private CustomLabel m_nameLabel;
        private CustomLabel m_pathLabel;

        public AddBookmarkForm()
        {
            InitializeComponent();

            SetOKAsAcceptButton();
            SetCancelAsCancelButton();
            
            FormClosing += AddBookmarkForm_FormClosing;
        }

        private void AddBookmarkForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // The path is checked first, and a failure returns at once, so only one error
                // message appears per attempt.
                if (!Directory.Exists(m_pathBox.Text))
                {
                    CustomMessageForm.Show("Specified path is not a valid directory path!", "Path Not Valid", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }

                // A name made only of spaces counts as empty, which matches the trimmed value that
                // BookmarkName returns.
                if (m_nameBox.Text.Trim().Length == 0)
                {
                    CustomMessageForm.Show("A bookmark name is required!", "Bookmark Name Required", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The setter calls Trim on value, so value must not be null; the same applies to Path.
        /// </summary>
        public string BookmarkName
        {
            get { return m_nameBox.Text.Trim(); }
            set { m_nameBox.Text = value.Trim(); }
        }

        public string Path
        {
            get { return m_pathBox.Text.Trim(); }
            set { m_pathBox.Text = value.Trim(); }
        }

        private void InitializeComponent()
        {
            this.m_pathBox = new LanneRia.CustomControls.CustomTextBox();
            this.m_pathLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_nameBox = new LanneRia.CustomControls.CustomTextBox();
            this.m_nameLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Location = new System.Drawing.Point(0, 67);
            this.m_buttonPanel.Size = new System.Drawing.Size(443, 52);
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Controls.Add(this.m_nameBox);
            this.m_mainPanel.Controls.Add(this.m_nameLabel);
            this.m_mainPanel.Controls.Add(this.m_pathBox);
            this.m_mainPanel.Controls.Add(this.m_pathLabel);
            this.m_mainPanel.Size = new System.Drawing.Size(443, 67);
            // 
            // m_pathBox
            // 
            this.m_pathBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pathBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_pathBox.BackColorOverride = System.Drawing.Color.Empty;
            this.m_pathBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_pathBox.ControlOptionsOverride = null;
            this.m_pathBox.DrawBorder = true;
            this.m_pathBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_pathBox.Location = new System.Drawing.Point(56, 39);
            this.m_pathBox.Name = "m_pathBox";
            this.m_pathBox.Size = new System.Drawing.Size(375, 21);
            this.m_pathBox.TabIndex = 1;
            // 
            // m_pathLabel
            // 
            this.m_pathLabel.BackColorOverride = System.Drawing.Color.Empty;
            this.m_pathLabel.ControlOptionsOverride = null;
            this.m_pathLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_pathLabel.ForeColorOverride = System.Drawing.Color.Empty;
            this.m_pathLabel.Location = new System.Drawing.Point(13, 39);
            this.m_pathLabel.Name = "m_pathLabel";
            this.m_pathLabel.Size = new System.Drawing.Size(37, 23);
            this.m_pathLabel.TabIndex = 5;
            this.m_pathLabel.Text = "Path";
            this.m_pathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_pathLabel.UseWindowBackColor = false;
            // 
            // m_nameBox
            // 
            this.m_nameBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_nameBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_nameBox.BackColorOverride = System.Drawing.Color.Empty;
            this.m_nameBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_nameBox.ControlOptionsOverride = null;
            this.m_nameBox.DrawBorder = true;
            this.m_nameBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_nameBox.Location = new System.Drawing.Point(56, 12);
            this.m_nameBox.Name = "m_nameBox";
            this.m_nameBox.Size = new System.Drawing.Size(375, 21);
            this.m_nameBox.TabIndex = 0;
            // 
            // m_nameLabel
            // 
            this.m_nameLabel.BackColorOverride = System.Drawing.Color.Empty;
            this.m_nameLabel.ControlOptionsOverride = null;
            this.m_nameLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_nameLabel.ForeColorOverride = System.Drawing.Color.Empty;
            this.m_nameLabel.Location = new System.Drawing.Point(13, 12);
            this.m_nameLabel.Name = "m_nameLabel";
            this.m_nameLabel.Size = new System.Drawing.Size(37, 23);
            this.m_nameLabel.TabIndex = 7;
            this.m_nameLabel.Text = "Name";
            this.m_nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_nameLabel.UseWindowBackColor = false;
            // 
            // AddBookmarkForm
            // 
            this.CancelButtonVisible = true;
            this.ClientSize = new System.Drawing.Size(443, 119);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AddBookmarkForm";
            this.OKButtonVisible = true;
            this.Text = "Add Bookmark";
            this.m_mainPanel.ResumeLayout(false);
            this.m_mainPanel.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
