namespace LanneRia.Forms
{
    partial class BrowserForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrowserForm));
            this.m_filterComboBox = new LanneRia.CustomControls.CustomComboBox();
            this.m_filterLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_pathLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_pathTextBox = new LanneRia.CustomControls.CustomTextBox();
            this.m_backButton = new LanneRia.CustomControls.CustomButton();
            this.m_upButton = new LanneRia.CustomControls.CustomButton();
            this.m_newButton = new LanneRia.CustomControls.CustomButton();
            this.m_volumeListView = new LanneRia.CustomControls.CustomListView();
            this.m_browserListView = new LanneRia.Controls.BrowserListView();
            this.m_cancelButton = new LanneRia.CustomControls.CustomButton();
            this.m_okButton = new LanneRia.CustomControls.CustomButton();
            this.m_forwardButton = new LanneRia.CustomControls.CustomButton();
            this.m_currentFolderTextBox = new LanneRia.CustomControls.CustomTextBox();
            this.m_toggleHiddenButton = new LanneRia.CustomControls.CustomButton();
            this.m_addBookmarkButton = new LanneRia.CustomControls.CustomButton();
            this.m_buttonPanel.SuspendLayout();
            this.m_mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Controls.Add(this.m_okButton);
            this.m_buttonPanel.Controls.Add(this.m_cancelButton);
            this.m_buttonPanel.Controls.Add(this.m_filterLabel);
            this.m_buttonPanel.Controls.Add(this.m_filterComboBox);
            this.m_buttonPanel.Location = new System.Drawing.Point(0, 389);
            this.m_buttonPanel.Size = new System.Drawing.Size(666, 52);
            this.m_buttonPanel.TabIndex = 1;
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Controls.Add(this.m_addBookmarkButton);
            this.m_mainPanel.Controls.Add(this.m_toggleHiddenButton);
            this.m_mainPanel.Controls.Add(this.m_currentFolderTextBox);
            this.m_mainPanel.Controls.Add(this.m_forwardButton);
            this.m_mainPanel.Controls.Add(this.m_browserListView);
            this.m_mainPanel.Controls.Add(this.m_volumeListView);
            this.m_mainPanel.Controls.Add(this.m_newButton);
            this.m_mainPanel.Controls.Add(this.m_upButton);
            this.m_mainPanel.Controls.Add(this.m_backButton);
            this.m_mainPanel.Controls.Add(this.m_pathTextBox);
            this.m_mainPanel.Controls.Add(this.m_pathLabel);
            this.m_mainPanel.Size = new System.Drawing.Size(666, 389);
            this.m_mainPanel.TabIndex = 0;
            // 
            // m_filterComboBox
            // 
            this.m_filterComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_filterComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.m_filterComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.m_filterComboBox.ControlOptionsOverride = null;
            this.m_filterComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_filterComboBox.DropDownHeight = 200;
            this.m_filterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_filterComboBox.IsDroppedDown = false;
            this.m_filterComboBox.Location = new System.Drawing.Point(94, 7);
            this.m_filterComboBox.MaxDropDownItems = 8;
            this.m_filterComboBox.Name = "m_filterComboBox";
            this.m_filterComboBox.SelectedIndex = -1;
            this.m_filterComboBox.SelectedItem = null;
            this.m_filterComboBox.SelectedText = "";
            this.m_filterComboBox.Size = new System.Drawing.Size(405, 22);
            this.m_filterComboBox.Sorted = false;
            this.m_filterComboBox.TabIndex = 1;
            // 
            // m_filterLabel
            // 
            this.m_filterLabel.BackColorOverride = System.Drawing.Color.Empty;
            this.m_filterLabel.ControlOptionsOverride = null;
            this.m_filterLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_filterLabel.ForeColorOverride = System.Drawing.Color.Empty;
            this.m_filterLabel.Location = new System.Drawing.Point(12, 7);
            this.m_filterLabel.Name = "m_filterLabel";
            this.m_filterLabel.Size = new System.Drawing.Size(76, 19);
            this.m_filterLabel.TabIndex = 3;
            this.m_filterLabel.Text = "Filter";
            this.m_filterLabel.UseWindowBackColor = false;
            // 
            // m_pathLabel
            // 
            this.m_pathLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_pathLabel.BackColorOverride = System.Drawing.Color.Empty;
            this.m_pathLabel.ControlOptionsOverride = null;
            this.m_pathLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_pathLabel.ForeColorOverride = System.Drawing.Color.Empty;
            this.m_pathLabel.Location = new System.Drawing.Point(12, 360);
            this.m_pathLabel.Name = "m_pathLabel";
            this.m_pathLabel.Size = new System.Drawing.Size(76, 18);
            this.m_pathLabel.TabIndex = 4;
            this.m_pathLabel.Text = "File Name";
            this.m_pathLabel.UseWindowBackColor = false;
            // 
            // m_pathTextBox
            // 
            this.m_pathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_pathTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_pathTextBox.BackColorOverride = System.Drawing.Color.Empty;
            this.m_pathTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_pathTextBox.ControlOptionsOverride = null;
            this.m_pathTextBox.DrawBorder = true;
            this.m_pathTextBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_pathTextBox.Location = new System.Drawing.Point(94, 358);
            this.m_pathTextBox.Name = "m_pathTextBox";
            this.m_pathTextBox.Size = new System.Drawing.Size(566, 21);
            this.m_pathTextBox.TabIndex = 14;
            // 
            // m_backButton
            // 
            this.m_backButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_backButton.BackgroundImage")));
            this.m_backButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_backButton.ControlOptionsOverride = null;
            this.m_backButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_backButton.Image = null;
            this.m_backButton.Location = new System.Drawing.Point(15, 12);
            this.m_backButton.Name = "m_backButton";
            this.m_backButton.Size = new System.Drawing.Size(24, 24);
            this.m_backButton.TabIndex = 4;
            this.m_backButton.UseVisualStyleBackColor = false;
            this.m_backButton.Click += new System.EventHandler(this.m_backButton_Click);
            // 
            // m_upButton
            // 
            this.m_upButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_upButton.BackgroundImage")));
            this.m_upButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_upButton.ControlOptionsOverride = null;
            this.m_upButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_upButton.Image = null;
            this.m_upButton.Location = new System.Drawing.Point(79, 12);
            this.m_upButton.Name = "m_upButton";
            this.m_upButton.Size = new System.Drawing.Size(24, 24);
            this.m_upButton.TabIndex = 6;
            this.m_upButton.UseVisualStyleBackColor = false;
            this.m_upButton.Click += new System.EventHandler(this.m_upButton_Click);
            // 
            // m_newButton
            // 
            this.m_newButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_newButton.BackgroundImage")));
            this.m_newButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_newButton.ControlOptionsOverride = null;
            this.m_newButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_newButton.Image = null;
            this.m_newButton.Location = new System.Drawing.Point(111, 12);
            this.m_newButton.Name = "m_newButton";
            this.m_newButton.Size = new System.Drawing.Size(24, 24);
            this.m_newButton.TabIndex = 7;
            this.m_newButton.UseVisualStyleBackColor = false;
            this.m_newButton.Click += new System.EventHandler(this.m_newButton_Click);
            // 
            // m_volumeListView
            // 
            this.m_volumeListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_volumeListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_volumeListView.ControlOptionsOverride = null;
            this.m_volumeListView.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_volumeListView.Location = new System.Drawing.Point(15, 52);
            this.m_volumeListView.Name = "m_volumeListView";
            this.m_volumeListView.OwnerDraw = true;
            this.m_volumeListView.Size = new System.Drawing.Size(152, 291);
            this.m_volumeListView.TabIndex = 12;
            this.m_volumeListView.UseCompatibleStateImageBehavior = false;
            this.m_volumeListView.View = System.Windows.Forms.View.List;
            // 
            // m_browserListView
            // 
            this.m_browserListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_browserListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_browserListView.ControlOptionsOverride = null;
            this.m_browserListView.CurrentDirectory = null;
            this.m_browserListView.DirectoriesOnly = false;
            this.m_browserListView.FileSearchPattern = "*.*";
            this.m_browserListView.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_browserListView.FullRowSelect = true;
            this.m_browserListView.HideSelection = false;
            this.m_browserListView.Location = new System.Drawing.Point(185, 52);
            this.m_browserListView.MultiFileSelect = false;
            this.m_browserListView.MultiSelect = false;
            this.m_browserListView.Name = "m_browserListView";
            this.m_browserListView.OwnerDraw = true;
            this.m_browserListView.SaveFile = false;
            this.m_browserListView.ShowHidden = false;
            this.m_browserListView.Size = new System.Drawing.Size(475, 291);
            this.m_browserListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.m_browserListView.TabIndex = 13;
            this.m_browserListView.UseCompatibleStateImageBehavior = false;
            this.m_browserListView.View = System.Windows.Forms.View.Details;
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cancelButton.BackgroundImage")));
            this.m_cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_cancelButton.ControlOptionsOverride = null;
            this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_cancelButton.Image = null;
            this.m_cancelButton.Location = new System.Drawing.Point(585, 7);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(75, 21);
            this.m_cancelButton.TabIndex = 3;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = false;
            this.m_cancelButton.Click += new System.EventHandler(this.m_cancelButton_Click);
            // 
            // m_okButton
            // 
            this.m_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_okButton.BackgroundImage")));
            this.m_okButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_okButton.ControlOptionsOverride = null;
            this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_okButton.Image = null;
            this.m_okButton.Location = new System.Drawing.Point(505, 7);
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new System.Drawing.Size(75, 21);
            this.m_okButton.TabIndex = 2;
            this.m_okButton.Text = "Open";
            this.m_okButton.UseVisualStyleBackColor = false;
            this.m_okButton.Click += new System.EventHandler(this.m_okButton_Click);
            // 
            // m_forwardButton
            // 
            this.m_forwardButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_forwardButton.BackgroundImage")));
            this.m_forwardButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_forwardButton.ControlOptionsOverride = null;
            this.m_forwardButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_forwardButton.Image = null;
            this.m_forwardButton.Location = new System.Drawing.Point(47, 12);
            this.m_forwardButton.Name = "m_forwardButton";
            this.m_forwardButton.Size = new System.Drawing.Size(24, 24);
            this.m_forwardButton.TabIndex = 5;
            this.m_forwardButton.UseVisualStyleBackColor = false;
            this.m_forwardButton.Click += new System.EventHandler(this.m_forwardButton_Click);
            // 
            // m_currentFolderTextBox
            // 
            this.m_currentFolderTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_currentFolderTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.m_currentFolderTextBox.BackColorOverride = System.Drawing.Color.Empty;
            this.m_currentFolderTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_currentFolderTextBox.ControlOptionsOverride = null;
            this.m_currentFolderTextBox.DrawBorder = true;
            this.m_currentFolderTextBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_currentFolderTextBox.Location = new System.Drawing.Point(185, 14);
            this.m_currentFolderTextBox.Name = "m_currentFolderTextBox";
            this.m_currentFolderTextBox.ReadOnly = true;
            this.m_currentFolderTextBox.Size = new System.Drawing.Size(445, 21);
            this.m_currentFolderTextBox.TabIndex = 10;
            // 
            // m_toggleHiddenButton
            // 
            this.m_toggleHiddenButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_toggleHiddenButton.BackgroundImage")));
            this.m_toggleHiddenButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_toggleHiddenButton.ControlOptionsOverride = null;
            this.m_toggleHiddenButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_toggleHiddenButton.Image = null;
            this.m_toggleHiddenButton.Location = new System.Drawing.Point(143, 12);
            this.m_toggleHiddenButton.Name = "m_toggleHiddenButton";
            this.m_toggleHiddenButton.Size = new System.Drawing.Size(24, 24);
            this.m_toggleHiddenButton.TabIndex = 8;
            this.m_toggleHiddenButton.UseVisualStyleBackColor = false;
            this.m_toggleHiddenButton.Click += new System.EventHandler(this.m_toggleHiddenButton_Click);
            // 
            // m_addBookmarkButton
            // 
            this.m_addBookmarkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_addBookmarkButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_addBookmarkButton.BackgroundImage")));
            this.m_addBookmarkButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_addBookmarkButton.ControlOptionsOverride = null;
            this.m_addBookmarkButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_addBookmarkButton.Image = null;
            this.m_addBookmarkButton.Location = new System.Drawing.Point(636, 12);
            this.m_addBookmarkButton.Name = "m_addBookmarkButton";
            this.m_addBookmarkButton.Size = new System.Drawing.Size(24, 24);
            this.m_addBookmarkButton.TabIndex = 9;
            this.m_addBookmarkButton.UseVisualStyleBackColor = false;
            this.m_addBookmarkButton.Click += new System.EventHandler(this.m_addBookmarkButton_Click);
            // 
            // BrowserForm
            // 
            this.ClientSize = new System.Drawing.Size(666, 441);
            this.Name = "BrowserForm";
            this.m_buttonPanel.ResumeLayout(false);
            this.m_mainPanel.ResumeLayout(false);
            this.m_mainPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private LanneRia.CustomControls.CustomLabel m_filterLabel;
        private LanneRia.CustomControls.CustomComboBox m_filterComboBox;
        private LanneRia.CustomControls.CustomTextBox m_pathTextBox;
        private LanneRia.CustomControls.CustomButton m_newButton;
        private LanneRia.CustomControls.CustomButton m_upButton;
        private LanneRia.CustomControls.CustomButton m_backButton;
        private LanneRia.CustomControls.CustomListView m_volumeListView;
        private LanneRia.Controls.BrowserListView m_browserListView;
        private LanneRia.CustomControls.CustomButton m_okButton;
        private LanneRia.CustomControls.CustomButton m_cancelButton;
        private LanneRia.CustomControls.CustomButton m_forwardButton;
        private LanneRia.CustomControls.CustomTextBox m_currentFolderTextBox;
        private LanneRia.CustomControls.CustomButton m_toggleHiddenButton;
        private LanneRia.CustomControls.CustomButton m_addBookmarkButton;
        private LanneRia.CustomControls.CustomLabel m_pathLabel;
    }
}
