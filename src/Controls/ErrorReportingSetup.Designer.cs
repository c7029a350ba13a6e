namespace LanneRia.Controls {
    partial class ErrorReportingSetup {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.m_infoLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_contentsPanel = new LanneRia.CustomControls.CustomPanel();
            this.m_testResultsPanel = new LanneRia.CustomControls.CustomPanel();
            this.m_testResultsTextBox = new LanneRia.CustomControls.CustomRichTextBox();
            this.m_testButton = new LanneRia.CustomControls.CustomButton();
            this.m_connectionMethodGroupBox = new LanneRia.CustomControls.CustomGroupBox();
            this.m_senderTextBox = new LanneRia.CustomControls.CustomTextBox();
            this.m_senderLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_portBox = new LanneRia.CustomControls.CustomNumericUpDown();
            this.m_portLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_usernameTextBox = new LanneRia.CustomControls.CustomTextBox();
            this.m_authenticationCheckBox = new LanneRia.CustomControls.CustomCheckBox();
            this.m_passwordTextBox = new LanneRia.CustomControls.CustomTextBox();
            this.m_passwordLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_usernameLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_smtpServerTextBox = new LanneRia.CustomControls.CustomTextBox();
            this.m_smtpServerLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_useLocalMailServerRadio = new LanneRia.CustomControls.CustomRadioButton();
            this.m_directConnectionRadio = new LanneRia.CustomControls.CustomRadioButton();
            this.m_useSslCheckBox = new LanneRia.CustomControls.CustomCheckBox();
            this.m_policyComboBox = new LanneRia.CustomControls.CustomComboBox();
            this.m_policyLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_contentsPanel.SuspendLayout();
            this.m_testResultsPanel.SuspendLayout();
            this.m_connectionMethodGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_portBox)).BeginInit();
            this.SuspendLayout();
            // 
            // m_infoLabel
            // 
            this.m_infoLabel.BackColorOverride = System.Drawing.Color.Empty;
            this.m_infoLabel.ControlOptionsOverride = null;
            this.m_infoLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_infoLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_infoLabel.ForeColorOverride = System.Drawing.Color.Empty;
            this.m_infoLabel.Location = new System.Drawing.Point( 0, 0 );
            this.m_infoLabel.Name = "m_infoLabel";
            this.m_infoLabel.Size = new System.Drawing.Size( 456, 40 );
            this.m_infoLabel.TabIndex = 0;
            this.m_infoLabel.Text = "Remote error reporting allows for the Deadline Support team to further improve the" +
                " quality of the software.  It is recommended that one leaves the reporting policy" +
                " as enabled.";
            this.m_infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_infoLabel.UseWindowBackColor = false;
            // 
            // m_contentsPanel
            // 
            this.m_contentsPanel.ControlOptionsOverride = null;
            this.m_contentsPanel.Controls.Add( this.m_testResultsPanel );
            this.m_contentsPanel.Controls.Add( this.m_testButton );
            this.m_contentsPanel.Controls.Add( this.m_connectionMethodGroupBox );
            this.m_contentsPanel.Controls.Add( this.m_policyComboBox );
            this.m_contentsPanel.Controls.Add( this.m_policyLabel );
            this.m_contentsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_contentsPanel.Location = new System.Drawing.Point( 0, 40 );
            this.m_contentsPanel.Name = "m_contentsPanel";
            this.m_contentsPanel.Size = new System.Drawing.Size( 456, 296 );
            this.m_contentsPanel.TabIndex = 1;
            this.m_contentsPanel.UseWindowBackColor = false;
            // 
            // m_testResultsPanel
            // 
            this.m_testResultsPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_testResultsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_testResultsPanel.ControlOptionsOverride = null;
            this.m_testResultsPanel.Controls.Add( this.m_testResultsTextBox );
            this.m_testResultsPanel.Location = new System.Drawing.Point( 88, 216 );
            this.m_testResultsPanel.Name = "m_testResultsPanel";
            this.m_testResultsPanel.Size = new System.Drawing.Size( 360, 72 );
            this.m_testResultsPanel.TabIndex = 5;
            this.m_testResultsPanel.UseWindowBackColor = false;
            // 
            // m_testResultsTextBox
            // 
            this.m_testResultsTextBox.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))) );
            this.m_testResultsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_testResultsTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_testResultsTextBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_testResultsTextBox.HideSelection = false;
            this.m_testResultsTextBox.Location = new System.Drawing.Point( 0, 0 );
            this.m_testResultsTextBox.Name = "m_testResultsTextBox";
            this.m_testResultsTextBox.ReadOnly = true;
            this.m_testResultsTextBox.Size = new System.Drawing.Size( 358, 70 );
            this.m_testResultsTextBox.TabIndex = 4;
            this.m_testResultsTextBox.Text = "";
            // 
            // m_testButton
            // 
            this.m_testButton.ControlOptionsOverride = null;
            this.m_testButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_testButton.Image = null;
            this.m_testButton.Location = new System.Drawing.Point( 8, 216 );
            this.m_testButton.Name = "m_testButton";
            this.m_testButton.Size = new System.Drawing.Size( 75, 21 );
            this.m_testButton.TabIndex = 3;
            this.m_testButton.Text = "Test";
            this.m_testButton.UseVisualStyleBackColor = false;
            // 
            // m_connectionMethodGroupBox
            // 
            this.m_connectionMethodGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_connectionMethodGroupBox.ControlOptionsOverride = null;
            this.m_connectionMethodGroupBox.Controls.Add( this.m_senderTextBox );
            this.m_connectionMethodGroupBox.Controls.Add( this.m_senderLabel );
            this.m_connectionMethodGroupBox.Controls.Add( this.m_portBox );
            this.m_connectionMethodGroupBox.Controls.Add( this.m_portLabel );
            this.m_connectionMethodGroupBox.Controls.Add( this.m_usernameTextBox );
            this.m_connectionMethodGroupBox.Controls.Add( this.m_authenticationCheckBox );
            this.m_connectionMethodGroupBox.Controls.Add( this.m_passwordTextBox );
            this.m_connectionMethodGroupBox.Controls.Add( this.m_passwordLabel );
            this.m_connectionMethodGroupBox.Controls.Add( this.m_usernameLabel );
            this.m_connectionMethodGroupBox.Controls.Add( this.m_smtpServerTextBox );
            this.m_connectionMethodGroupBox.Controls.Add( this.m_smtpServerLabel );
            this.m_connectionMethodGroupBox.Controls.Add( this.m_useLocalMailServerRadio );
            this.m_connectionMethodGroupBox.Controls.Add( this.m_directConnectionRadio );
            this.m_connectionMethodGroupBox.Controls.Add( this.m_useSslCheckBox );
            this.m_connectionMethodGroupBox.Location = new System.Drawing.Point( 8, 32 );
            this.m_connectionMethodGroupBox.Name = "m_connectionMethodGroupBox";
            this.m_connectionMethodGroupBox.Size = new System.Drawing.Size( 440, 176 );
            this.m_connectionMethodGroupBox.TabIndex = 2;
            this.m_connectionMethodGroupBox.TabStop = false;
            this.m_connectionMethodGroupBox.Text = "Connection Method";
            // 
            // m_senderTextBox
            // 
            this.m_senderTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_senderTextBox.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))) );
            this.m_senderTextBox.BackColorOverride = System.Drawing.Color.Empty;
            this.m_senderTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_senderTextBox.ControlOptionsOverride = null;
            this.m_senderTextBox.DrawBorder = true;
            this.m_senderTextBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_senderTextBox.Location = new System.Drawing.Point( 119, 97 );
            this.m_senderTextBox.Name = "m_senderTextBox";
            this.m_senderTextBox.Size = new System.Drawing.Size( 313, 21 );
            this.m_senderTextBox.TabIndex = 4;
            // 
            // m_senderLabel
            // 
            this.m_senderLabel.BackColorOverride = System.Drawing.Color.Empty;
            this.m_senderLabel.ControlOptionsOverride = null;
            this.m_senderLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_senderLabel.ForeColorOverride = System.Drawing.Color.Empty;
            this.m_senderLabel.Location = new System.Drawing.Point( 24, 97 );
            this.m_senderLabel.Name = "m_senderLabel";
            this.m_senderLabel.Size = new System.Drawing.Size( 89, 23 );
            this.m_senderLabel.TabIndex = 10;
            this.m_senderLabel.Text = "Sender Account";
            this.m_senderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_senderLabel.UseWindowBackColor = false;
            // 
            // m_portBox
            // 
            this.m_portBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_portBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_portBox.Location = new System.Drawing.Point( 359, 72 );
            this.m_portBox.Maximum = new decimal( new int[] {
            65535,
            0,
            0,
            0} );
            this.m_portBox.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            0} );
            this.m_portBox.Name = "m_portBox";
            this.m_portBox.Size = new System.Drawing.Size( 73, 21 );
            this.m_portBox.TabIndex = 3;
            this.m_portBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_portBox.Value = new decimal( new int[] {
            587,
            0,
            0,
            0} );
            // 
            // m_portLabel
            // 
            this.m_portLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_portLabel.BackColorOverride = System.Drawing.Color.Empty;
            this.m_portLabel.ControlOptionsOverride = null;
            this.m_portLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_portLabel.ForeColorOverride = System.Drawing.Color.Empty;
            this.m_portLabel.Location = new System.Drawing.Point( 304, 72 );
            this.m_portLabel.Name = "m_portLabel";
            this.m_portLabel.Size = new System.Drawing.Size( 40, 23 );
            this.m_portLabel.TabIndex = 8;
            this.m_portLabel.Text = "Port";
            this.m_portLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_portLabel.UseWindowBackColor = false;
            // 
            // m_usernameTextBox
            // 
            this.m_usernameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_usernameTextBox.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))) );
            this.m_usernameTextBox.BackColorOverride = System.Drawing.Color.Empty;
            this.m_usernameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_usernameTextBox.ControlOptionsOverride = null;
            this.m_usernameTextBox.DrawBorder = true;
            this.m_usernameTextBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_usernameTextBox.Location = new System.Drawing.Point( 257, 122 );
            this.m_usernameTextBox.Name = "m_usernameTextBox";
            this.m_usernameTextBox.Size = new System.Drawing.Size( 175, 21 );
            this.m_usernameTextBox.TabIndex = 7;
            // 
            // m_authenticationCheckBox
            // 
            this.m_authenticationCheckBox.ControlOptionsOverride = null;
            this.m_authenticationCheckBox.Font = new System.Drawing.Font( "Tahoma", 8F );
            this.m_authenticationCheckBox.Location = new System.Drawing.Point( 27, 122 );
            this.m_authenticationCheckBox.Name = "m_authenticationCheckBox";
            this.m_authenticationCheckBox.Size = new System.Drawing.Size( 154, 25 );
            this.m_authenticationCheckBox.TabIndex = 5;
            this.m_authenticationCheckBox.Text = "Require Authentication";
            this.m_authenticationCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_passwordTextBox
            // 
            this.m_passwordTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_passwordTextBox.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))) );
            this.m_passwordTextBox.BackColorOverride = System.Drawing.Color.Empty;
            this.m_passwordTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_passwordTextBox.ControlOptionsOverride = null;
            this.m_passwordTextBox.DrawBorder = true;
            this.m_passwordTextBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_passwordTextBox.Location = new System.Drawing.Point( 257, 147 );
            this.m_passwordTextBox.Name = "m_passwordTextBox";
            this.m_passwordTextBox.PasswordChar = '*';
            this.m_passwordTextBox.Size = new System.Drawing.Size( 175, 21 );
            this.m_passwordTextBox.TabIndex = 8;
            // 
            // m_passwordLabel
            // 
            this.m_passwordLabel.BackColorOverride = System.Drawing.Color.Empty;
            this.m_passwordLabel.ControlOptionsOverride = null;
            this.m_passwordLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_passwordLabel.ForeColorOverride = System.Drawing.Color.Empty;
            this.m_passwordLabel.Location = new System.Drawing.Point( 187, 145 );
            this.m_passwordLabel.Name = "m_passwordLabel";
            this.m_passwordLabel.Size = new System.Drawing.Size( 64, 23 );
            this.m_passwordLabel.TabIndex = 6;
            this.m_passwordLabel.Text = "Password";
            this.m_passwordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_passwordLabel.UseWindowBackColor = false;
            // 
            // m_usernameLabel
            // 
            this.m_usernameLabel.BackColorOverride = System.Drawing.Color.Empty;
            this.m_usernameLabel.ControlOptionsOverride = null;
            this.m_usernameLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_usernameLabel.ForeColorOverride = System.Drawing.Color.Empty;
            this.m_usernameLabel.Location = new System.Drawing.Point( 187, 120 );
            this.m_usernameLabel.Name = "m_usernameLabel";
            this.m_usernameLabel.Size = new System.Drawing.Size( 64, 23 );
            this.m_usernameLabel.TabIndex = 4;
            this.m_usernameLabel.Text = "User Name";
            this.m_usernameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_usernameLabel.UseWindowBackColor = false;
            // 
            // m_smtpServerTextBox
            // 
            this.m_smtpServerTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_smtpServerTextBox.BackColor = System.Drawing.Color.FromArgb( ((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))) );
            this.m_smtpServerTextBox.BackColorOverride = System.Drawing.Color.Empty;
            this.m_smtpServerTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_smtpServerTextBox.ControlOptionsOverride = null;
            this.m_smtpServerTextBox.DrawBorder = true;
            this.m_smtpServerTextBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_smtpServerTextBox.Location = new System.Drawing.Point( 119, 72 );
            this.m_smtpServerTextBox.Name = "m_smtpServerTextBox";
            this.m_smtpServerTextBox.Size = new System.Drawing.Size( 161, 21 );
            this.m_smtpServerTextBox.TabIndex = 2;
            // 
            // m_smtpServerLabel
            // 
            this.m_smtpServerLabel.BackColorOverride = System.Drawing.Color.Empty;
            this.m_smtpServerLabel.ControlOptionsOverride = null;
            this.m_smtpServerLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_smtpServerLabel.ForeColorOverride = System.Drawing.Color.Empty;
            this.m_smtpServerLabel.Location = new System.Drawing.Point( 24, 72 );
            this.m_smtpServerLabel.Name = "m_smtpServerLabel";
            this.m_smtpServerLabel.Size = new System.Drawing.Size( 89, 23 );
            this.m_smtpServerLabel.TabIndex = 2;
            this.m_smtpServerLabel.Text = "SMTP Server";
            this.m_smtpServerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_smtpServerLabel.UseWindowBackColor = false;
            // 
            // m_useLocalMailServerRadio
            // 
            this.m_useLocalMailServerRadio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_useLocalMailServerRadio.ControlOptionsOverride = null;
            this.m_useLocalMailServerRadio.Location = new System.Drawing.Point( 8, 48 );
            this.m_useLocalMailServerRadio.Name = "m_useLocalMailServerRadio";
            this.m_useLocalMailServerRadio.Size = new System.Drawing.Size( 424, 24 );
            this.m_useLocalMailServerRadio.TabIndex = 1;
            this.m_useLocalMailServerRadio.Text = "Use Local Mail Server As Relay";
            this.m_useLocalMailServerRadio.UseVisualStyleBackColor = true;
            // 
            // m_directConnectionRadio
            // 
            this.m_directConnectionRadio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_directConnectionRadio.Checked = true;
            this.m_directConnectionRadio.ControlOptionsOverride = null;
            this.m_directConnectionRadio.Location = new System.Drawing.Point( 8, 24 );
            this.m_directConnectionRadio.Name = "m_directConnectionRadio";
            this.m_directConnectionRadio.Size = new System.Drawing.Size( 424, 24 );
            this.m_directConnectionRadio.TabIndex = 0;
            this.m_directConnectionRadio.TabStop = true;
            this.m_directConnectionRadio.Text = "Direct Connection To Deadline Support Mail Server";
            this.m_directConnectionRadio.UseVisualStyleBackColor = true;
            // 
            // m_useSslCheckBox
            // 
            this.m_useSslCheckBox.ControlOptionsOverride = null;
            this.m_useSslCheckBox.Font = new System.Drawing.Font( "Tahoma", 8F );
            this.m_useSslCheckBox.Location = new System.Drawing.Point( 27, 147 );
            this.m_useSslCheckBox.Name = "m_useSslCheckBox";
            this.m_useSslCheckBox.Size = new System.Drawing.Size( 73, 25 );
            this.m_useSslCheckBox.TabIndex = 6;
            this.m_useSslCheckBox.Text = "Use SSL";
            this.m_useSslCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_policyComboBox
            // 
            this.m_policyComboBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.None;
            this.m_policyComboBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.None;
            this.m_policyComboBox.ControlOptionsOverride = null;
            this.m_policyComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_policyComboBox.DropDownHeight = 200;
            this.m_policyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_policyComboBox.FormattingEnabled = true;
            this.m_policyComboBox.IsDroppedDown = false;
            this.m_policyComboBox.Location = new System.Drawing.Point( 112, 8 );
            this.m_policyComboBox.MaxDropDownItems = 8;
            this.m_policyComboBox.Name = "m_policyComboBox";
            this.m_policyComboBox.SelectedIndex = -1;
            this.m_policyComboBox.SelectedItem = null;
            this.m_policyComboBox.SelectedText = "";
            this.m_policyComboBox.Size = new System.Drawing.Size( 121, 22 );
            this.m_policyComboBox.Sorted = false;
            this.m_policyComboBox.TabIndex = 1;
            // 
            // m_policyLabel
            // 
            this.m_policyLabel.BackColorOverride = System.Drawing.Color.Empty;
            this.m_policyLabel.ControlOptionsOverride = null;
            this.m_policyLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_policyLabel.ForeColorOverride = System.Drawing.Color.Empty;
            this.m_policyLabel.Location = new System.Drawing.Point( 8, 8 );
            this.m_policyLabel.Name = "m_policyLabel";
            this.m_policyLabel.Size = new System.Drawing.Size( 96, 23 );
            this.m_policyLabel.TabIndex = 0;
            this.m_policyLabel.Text = "Reporting Policy";
            this.m_policyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_policyLabel.UseWindowBackColor = false;
            // 
            // ErrorReportingSetup
            // 
            this.Controls.Add( this.m_contentsPanel );
            this.Controls.Add( this.m_infoLabel );
            this.Name = "ErrorReportingSetup";
            this.Size = new System.Drawing.Size( 456, 336 );
            this.m_contentsPanel.ResumeLayout( false );
            this.m_testResultsPanel.ResumeLayout( false );
            this.m_connectionMethodGroupBox.ResumeLayout( false );
            this.m_connectionMethodGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_portBox)).EndInit();
            this.ResumeLayout( false );

        }



        #endregion

        private LanneRia.CustomControls.CustomLabel m_infoLabel;
        private LanneRia.CustomControls.CustomPanel m_contentsPanel;
        private LanneRia.CustomControls.CustomRichTextBox m_testResultsTextBox;
        private LanneRia.CustomControls.CustomButton m_testButton;
        private LanneRia.CustomControls.CustomGroupBox m_connectionMethodGroupBox;
        private LanneRia.CustomControls.CustomComboBox m_policyComboBox;
        private LanneRia.CustomControls.CustomLabel m_policyLabel;
        private LanneRia.CustomControls.CustomLabel m_smtpServerLabel;
        private LanneRia.CustomControls.CustomRadioButton m_useLocalMailServerRadio;
        private LanneRia.CustomControls.CustomRadioButton m_directConnectionRadio;
        private LanneRia.CustomControls.CustomTextBox m_passwordTextBox;
        private LanneRia.CustomControls.CustomLabel m_passwordLabel;
        private LanneRia.CustomControls.CustomTextBox m_usernameTextBox;
        private LanneRia.CustomControls.CustomLabel m_usernameLabel;
        private LanneRia.CustomControls.CustomTextBox m_smtpServerTextBox;
        private LanneRia.CustomControls.CustomCheckBox m_authenticationCheckBox;
        private LanneRia.CustomControls.CustomPanel m_testResultsPanel;
        private LanneRia.CustomControls.CustomNumericUpDown m_portBox;
        private LanneRia.CustomControls.CustomLabel m_portLabel;
        private LanneRia.CustomControls.CustomCheckBox m_useSslCheckBox;
        private LanneRia.CustomControls.CustomTextBox m_senderTextBox;
        private LanneRia.CustomControls.CustomLabel m_senderLabel;
    }
}
