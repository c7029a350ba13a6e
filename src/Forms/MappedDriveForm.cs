/*
 * A dialog for editing one mapped drive: a drive letter from A: to Z:, a remote path, and an
 * optional username and password. The MappedDrive property copies a MappedDrive into the controls,
 * or builds a new one from them. On an OK close it rejects a missing drive choice, or a letter
 * found in the in-use list given to the constructor, and cancels the close so the user can correct
 * it. The browse button opens a folder-only browser seeded with the current path.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TelriRo;
using TelriRo.IO;
using LanneRia.CustomControls;

namespace LanneRia.Forms
{
    public class MappedDriveForm : OkCancelDialogForm
    {
        /// <summary>
        /// Drive names that may not be chosen; empty with the parameterless constructor, while the
        /// constructor taking a list stores that list by reference.
        /// </summary>
        private List<string> m_drivesInUse = new List<string>();

        private CustomTextBox m_passwordBox;
        private CustomTextBox m_usernameBox;
        private CustomTextBox m_folderBox;
        private CustomLabel m_passwordLabel;
        private CustomLabel m_usernameLabel;
        private CustomLabel m_folderLabel;
        private CustomCheckBox m_authenticationBox;
        private CustomButton m_browseButton;
        private CustomComboBox m_driveBox;
        private CustomLabel m_driveLabel;



        /// <summary>
        /// Constructor
        /// </summary>
        public MappedDriveForm()
        {
            InitializeComponent();

            // These names must match MappedDrive.LocalPath and the in-use list exactly, because
            // both the setter and the closing check compare plain strings.
            m_driveBox.Visible = true;
            m_driveBox.ComboItems.Add("A:");
            m_driveBox.ComboItems.Add("B:");
            m_driveBox.ComboItems.Add("C:");
            m_driveBox.ComboItems.Add("D:");
            m_driveBox.ComboItems.Add("E:");
            m_driveBox.ComboItems.Add("F:");
            m_driveBox.ComboItems.Add("G:");
            m_driveBox.ComboItems.Add("H:");
            m_driveBox.ComboItems.Add("I:");
            m_driveBox.ComboItems.Add("J:");
            m_driveBox.ComboItems.Add("K:");
            m_driveBox.ComboItems.Add("L:");
            m_driveBox.ComboItems.Add("M:");
            m_driveBox.ComboItems.Add("N:");
            m_driveBox.ComboItems.Add("O:");
            m_driveBox.ComboItems.Add("P:");
            m_driveBox.ComboItems.Add("Q:");
            m_driveBox.ComboItems.Add("R:");
            m_driveBox.ComboItems.Add("S:");
            m_driveBox.ComboItems.Add("T:");
            m_driveBox.ComboItems.Add("U:");
            m_driveBox.ComboItems.Add("V:");
            m_driveBox.ComboItems.Add("W:");
            m_driveBox.ComboItems.Add("X:");
            m_driveBox.ComboItems.Add("Y:");
            m_driveBox.ComboItems.Add("Z:");

            this.FormClosing += new FormClosingEventHandler(MappedDriveForm_FormClosing);
        }
        public MappedDriveForm(List<string> drivesInUse) : this()
        {
            // this() runs first, so the combo items and the closing handler exist before the list
            // is stored.
            m_drivesInUse = drivesInUse;
        }

        /// <summary>
        /// The  mapped drive setting
        /// this window represents
        /// </summary>
        public MappedDrive MappedDrive
        {
            get
            {
                MappedDrive mdrv = new MappedDrive();
                // Precondition: a drive must be selected, since SelectedItem is dereferenced here;
                // the OK-close check rejects a missing selection.
                mdrv.LocalPath = m_driveBox.SelectedItem.ToString();
                // Spaces are trimmed first, then trailing slashes of either kind, so
                // \\server\share\ followed by a space becomes \\server\share.
                mdrv.RemotePath = m_folderBox.Text.Trim().TrimEnd(new char[] { '\\', '/' });
                // Credentials are copied only while the box is checked, so unchecking it leaves
                // them out of the result even though the text boxes still hold them.
                if (m_authenticationBox.Checked)
                {
                    mdrv.Username = m_usernameBox.Text.Trim();
                    mdrv.Password = m_passwordBox.Text;
                }

                return mdrv;
            }
            set
            {
                // An unknown letter leaves the current selection as it is rather than failing.
                if(m_driveBox.ComboItems.Contains(value.LocalPath))
                {
                    m_driveBox.SelectedItem = value.LocalPath;
                }
                m_folderBox.Text = value.RemotePath;
                // Either value being non-empty turns authentication on, and checking the box fires
                // the handler that enables the credential controls. The setter never unchecks the
                // box, so a checked state stays when both values are empty.
                if (!String2.IsEmpty(value.Username) || !String2.IsEmpty(value.Password))
                {
                    this.m_authenticationBox.Checked = true;
                    this.m_usernameBox.Text = value.Username;
                    this.m_passwordBox.Text = value.Password;
                }
            }
        }

        /// <summary>
        /// When the authentication box is checked
        /// or unchecked, toggle the username and
        /// password boxes
        /// </summary>
        private void m_authenticationBox_CheckedChanged(object sender, EventArgs e)
        {
            m_usernameBox.Enabled = m_authenticationBox.Checked;
            m_usernameLabel.Enabled = m_authenticationBox.Checked;
            m_passwordBox.Enabled = m_authenticationBox.Checked;
            m_passwordLabel.Enabled = m_authenticationBox.Checked;
        }

        /// <summary>
        /// Opens a browse for folder dialog box, and
        /// sets the folder text box to the selected folder
        /// </summary>
        private void m_browseButton_Click(object sender, EventArgs e)
        {
            FolderBrowserForm fbf = new FolderBrowserForm();
            fbf.SelectedPath = m_folderBox.Text.Trim();
            DialogResult dlgRslt = fbf.ShowDialog();
            if (dlgRslt == DialogResult.OK)
            {
                m_folderBox.Text = fbf.SelectedPath;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is released here.
            fbf.Dispose();
        }

        /// <summary>
        /// Handles the 'FormClosing' event
        /// </summary>
        private void MappedDriveForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Make sure there is an entry
            // for the mapped drive selected
            if (this.DialogResult == DialogResult.OK)
            {
                if (m_driveBox.SelectedIndex < 0)
                {
                    CustomMessageForm.Show(this,
                        "Please select a drive to map to.",
                        this.Text,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                    this.m_driveBox.Focus();
                    this.m_driveBox.SelectAll();
                    // Cancelling keeps the dialog open with the user's entries intact.
                    e.Cancel = true;
                    return;
                }

                // Make sure the drive is not already
                // mapped
                string localPath = m_driveBox.SelectedItem.ToString();
                // The check is an exact string match against names such as "D:", so the list must
                // use the same form as the combo items.
                if (m_drivesInUse.Contains(localPath))
                {
                    CustomMessageForm.Show(this,
                        String2.BuildString("There is already an entry for the drive '", localPath, "'"),
                        "Drive Already In Use",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    e.Cancel = true;
                }

                
            }
        }

        /// <summary>
        /// Initialize the control
        /// </summary>
        private void InitializeComponent()
        {
            m_driveLabel = new LanneRia.CustomControls.CustomLabel();
            m_folderLabel = new LanneRia.CustomControls.CustomLabel();
            m_usernameLabel = new LanneRia.CustomControls.CustomLabel();
            m_passwordLabel = new LanneRia.CustomControls.CustomLabel();
            m_folderBox = new LanneRia.CustomControls.CustomTextBox();
            m_usernameBox = new LanneRia.CustomControls.CustomTextBox();
            m_passwordBox = new LanneRia.CustomControls.CustomTextBox();
            m_authenticationBox = new LanneRia.CustomControls.CustomCheckBox();
            m_browseButton = new LanneRia.CustomControls.CustomButton();
            m_driveBox = new CustomComboBox();
            m_mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Location = new System.Drawing.Point(0, 137);
            this.m_buttonPanel.Size = new System.Drawing.Size(398, 52);
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Controls.Add(this.m_driveBox);
            this.m_mainPanel.Controls.Add(this.m_browseButton);
            this.m_mainPanel.Controls.Add(this.m_authenticationBox);
            this.m_mainPanel.Controls.Add(this.m_passwordBox);
            this.m_mainPanel.Controls.Add(this.m_usernameBox);
            this.m_mainPanel.Controls.Add(this.m_folderBox);
            this.m_mainPanel.Controls.Add(this.m_passwordLabel);
            this.m_mainPanel.Controls.Add(this.m_usernameLabel);
            this.m_mainPanel.Controls.Add(this.m_folderLabel);
            this.m_mainPanel.Controls.Add(this.m_driveLabel);
            this.m_mainPanel.Size = new System.Drawing.Size(398, 137);
            // 
            // m_driveLabel
            // 
            this.m_driveLabel.ControlOptionsOverride = null;
            this.m_driveLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_driveLabel.Location = new System.Drawing.Point(12, 9);
            this.m_driveLabel.Name = "m_driveLabel";
            this.m_driveLabel.Size = new System.Drawing.Size(80, 23);
            this.m_driveLabel.TabIndex = 0;
            this.m_driveLabel.Text = "Mapped Drive";
            this.m_driveLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_driveLabel.UseWindowBackColor = false;
            // 
            // m_folderLabel
            // 
            this.m_folderLabel.ControlOptionsOverride = null;
            this.m_folderLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_folderLabel.Location = new System.Drawing.Point(12, 34);
            this.m_folderLabel.Name = "m_folderLabel";
            this.m_folderLabel.Size = new System.Drawing.Size(89, 23);
            this.m_folderLabel.TabIndex = 1;
            this.m_folderLabel.Text = "Remote Path";
            this.m_folderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_folderLabel.UseWindowBackColor = false;
            // 
            // m_usernameLabel
            // 
            this.m_usernameLabel.ControlOptionsOverride = null;
            this.m_usernameLabel.Enabled = false;
            this.m_usernameLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_usernameLabel.Location = new System.Drawing.Point(12, 88);
            this.m_usernameLabel.Name = "m_usernameLabel";
            this.m_usernameLabel.Size = new System.Drawing.Size(80, 23);
            this.m_usernameLabel.TabIndex = 2;
            this.m_usernameLabel.Text = "Username";
            this.m_usernameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_usernameLabel.UseWindowBackColor = false;
            // 
            // m_passwordLabel
            // 
            this.m_passwordLabel.ControlOptionsOverride = null;
            this.m_passwordLabel.Enabled = false;
            this.m_passwordLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_passwordLabel.Location = new System.Drawing.Point(12, 114);
            this.m_passwordLabel.Name = "m_passwordLabel";
            this.m_passwordLabel.Size = new System.Drawing.Size(80, 23);
            this.m_passwordLabel.TabIndex = 3;
            this.m_passwordLabel.Text = "Password";
            this.m_passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_passwordLabel.UseWindowBackColor = false;
            // 
            // m_folderBox
            // 
            this.m_folderBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_folderBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_folderBox.ControlOptionsOverride = null;
            this.m_folderBox.DrawBorder = true;
            this.m_folderBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_folderBox.Location = new System.Drawing.Point(98, 34);
            this.m_folderBox.Name = "m_folderBox";
            this.m_folderBox.Size = new System.Drawing.Size(260, 20);
            this.m_folderBox.TabIndex = 3;
            // 
            // m_usernameBox
            // 
            this.m_usernameBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_usernameBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_usernameBox.ControlOptionsOverride = null;
            this.m_usernameBox.DrawBorder = true;
            this.m_usernameBox.Enabled = false;
            this.m_usernameBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_usernameBox.Location = new System.Drawing.Point(98, 88);
            this.m_usernameBox.Name = "m_usernameBox";
            this.m_usernameBox.Size = new System.Drawing.Size(260, 20);
            this.m_usernameBox.TabIndex = 6;
            // 
            // m_passwordBox
            // 
            this.m_passwordBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_passwordBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_passwordBox.ControlOptionsOverride = null;
            this.m_passwordBox.DrawBorder = true;
            this.m_passwordBox.Enabled = false;
            this.m_passwordBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_passwordBox.Location = new System.Drawing.Point(98, 114);
            this.m_passwordBox.Name = "m_passwordBox";
            this.m_passwordBox.PasswordChar = '*';
            this.m_passwordBox.Size = new System.Drawing.Size(260, 20);
            this.m_passwordBox.TabIndex = 7;
            // 
            // m_authenticationBox
            // 
            this.m_authenticationBox.ControlOptionsOverride = null;
            this.m_authenticationBox.Location = new System.Drawing.Point(12, 61);
            this.m_authenticationBox.Name = "m_authenticationBox";
            this.m_authenticationBox.Size = new System.Drawing.Size(205, 24);
            this.m_authenticationBox.TabIndex = 5;
            this.m_authenticationBox.Text = "Requires Authentication";
            this.m_authenticationBox.UseVisualStyleBackColor = true;
            this.m_authenticationBox.CheckedChanged += new System.EventHandler(this.m_authenticationBox_CheckedChanged);
            // 
            // m_browseButton
            // 
            this.m_browseButton.ControlOptionsOverride = null;
            this.m_browseButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_browseButton.Image = null;
            this.m_browseButton.Location = new System.Drawing.Point(364, 34);
            this.m_browseButton.Name = "m_browseButton";
            this.m_browseButton.Size = new System.Drawing.Size(28, 21);
            this.m_browseButton.TabIndex = 4;
            this.m_browseButton.Text = "...";
            this.m_browseButton.UseVisualStyleBackColor = false;
            this.m_browseButton.Click += new System.EventHandler(this.m_browseButton_Click);
            // 
            // m_driveBox
            // 
            this.m_driveBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.m_driveBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.m_driveBox.ControlOptionsOverride = null;
            this.m_driveBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_driveBox.DropDownHeight = 200;
            this.m_driveBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_driveBox.FormattingEnabled = true;
            this.m_driveBox.IsDroppedDown = false;
            this.m_driveBox.Location = new System.Drawing.Point(98, 7);
            this.m_driveBox.MaxDropDownItems = 8;
            this.m_driveBox.Name = "m_driveBox";
            this.m_driveBox.SelectedIndex = -1;
            this.m_driveBox.SelectedItem = null;
            this.m_driveBox.SelectedText = "";
            this.m_driveBox.Size = new System.Drawing.Size(121, 21);
            this.m_driveBox.Sorted = false;
            this.m_driveBox.TabIndex = 2;
            // 
            // MappedDriveForm
            // 
            this.CancelButtonVisible = true;
            this.ClientSize = new System.Drawing.Size(398, 189);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "MappedDriveForm";
            this.OKButtonVisible = true;
            this.Text = "Mapped Drive";
            this.m_mainPanel.ResumeLayout(false);
            this.m_mainPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
