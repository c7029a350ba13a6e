/*
 * A dialog that lets the user give the license source either as a server string or as the full
 * path of a license file, with two radio buttons choosing between them. The string constructor
 * presets the mode and text from an existing value, and UpdateServerFields keeps only the chosen
 * input enabled and swaps the instruction text whenever either radio button changes. When the
 * dialog closes with OK, the FormClosing handler checks the chosen input, stores it in the field
 * behind LicenseServer, and cancels the close while the input is invalid.
 */
namespace LanneRia.Forms {
	using System;
	using System.IO;
	using System.Windows.Forms;
	using TelriRo;
	using TelriRo.IO;
	
	public class LicenseServerForm : OkCancelDialogForm {
		private LanneRia.CustomControls.CustomRadioButton m_filenameRadioButton;
		private LanneRia.CustomControls.CustomRadioButton m_serverRadioButton;
		private LanneRia.CustomControls.CustomButton m_browseButton;
		private LanneRia.CustomControls.CustomTextBox m_filenameTextBox;
		private LanneRia.CustomControls.CustomTextBox m_serverTextBox;
		private LanneRia.CustomControls.CustomLabel m_instructionsLabel;

		private static readonly string c_serverInfo = "Specify the Name or IP Address of your FLEXlm license server using the format @SERVER (the @ symbol is required). If your license server uses a specific port number, use the format PORT@SERVER.";
		private static readonly string c_filenameInfo = "Specify the complete path of the license file. You can use the browse button to search for a license file.";

		private string m_licenseServer = "";

		public LicenseServerForm() {
			InitializeComponent();
			// The designer checks the server radio button by default, and the handlers are not
			// attached yet, so this call makes the enabled controls and label match that starting
			// state.
			UpdateServerFields();
			m_serverRadioButton.CheckedChanged += new EventHandler( RadioButton_CheckedChanged );
			m_filenameRadioButton.CheckedChanged += new EventHandler( RadioButton_CheckedChanged );
			m_browseButton.Click += new EventHandler( m_browseButton_Click );
			m_filenameTextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
			m_filenameTextBox.AutoCompleteSource = AutoCompleteSource.FileSystem;
			this.FormClosing += new FormClosingEventHandler( LicenseServerForm_FormClosing );
		}

		/// <summary>
		/// A value that Path2 reports as rooted is taken as a license file path; any other value,
		/// or one that makes the check throw ArgumentException, goes into the server box.
		/// </summary>
		public LicenseServerForm( string licenseServer ) : this() {
			bool rooted = false;
			try {
				if ( Path2.IsPathRooted( licenseServer ) ) {
					m_filenameRadioButton.Checked = true;
					m_serverRadioButton.Checked = false;
					m_filenameTextBox.Text = licenseServer;
					rooted = true;
				}
			} catch ( ArgumentException ) {
			}
			if ( !rooted ) {
				m_serverTextBox.Text = licenseServer;
				m_serverRadioButton.Checked = true;
			}
			// The server button is already checked by the designer, so setting it true raises no
			// CheckedChanged; this call updates the fields in either case.
			UpdateServerFields();
		}

		/// <summary>
		/// The setter only changes the stored result and does not fill either text box; on an OK
		/// close the FormClosing handler overwrites it.
		/// </summary>
		public string LicenseServer {
			get {
				return m_licenseServer;
			}
			set {
				m_licenseServer = value;
			}
		}

		private void UpdateServerFields() {
			bool serverSpecified = m_serverRadioButton.Checked;

			m_filenameTextBox.Enabled = !serverSpecified;
			m_browseButton.Enabled = !serverSpecified;
			m_serverTextBox.Enabled = serverSpecified;

			if ( serverSpecified ) {
				m_instructionsLabel.Text = c_serverInfo;
			} else {
				m_instructionsLabel.Text = c_filenameInfo;
			}
		}

		private void InitializeComponent() {
			this.m_instructionsLabel = new LanneRia.CustomControls.CustomLabel();
			this.m_serverRadioButton = new LanneRia.CustomControls.CustomRadioButton();
			this.m_filenameRadioButton = new LanneRia.CustomControls.CustomRadioButton();
			this.m_serverTextBox = new LanneRia.CustomControls.CustomTextBox();
			this.m_filenameTextBox = new LanneRia.CustomControls.CustomTextBox();
			this.m_browseButton = new LanneRia.CustomControls.CustomButton();
			this.m_mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.Location = new System.Drawing.Point(0, 152);
			this.m_buttonPanel.Size = new System.Drawing.Size(385, 52);
			// 
			// m_mainPanel
			// 
			this.m_mainPanel.Controls.Add(this.m_browseButton);
			this.m_mainPanel.Controls.Add(this.m_filenameTextBox);
			this.m_mainPanel.Controls.Add(this.m_serverTextBox);
			this.m_mainPanel.Controls.Add(this.m_filenameRadioButton);
			this.m_mainPanel.Controls.Add(this.m_serverRadioButton);
			this.m_mainPanel.Controls.Add(this.m_instructionsLabel);
			this.m_mainPanel.Size = new System.Drawing.Size(385, 152);
			// 
			// m_instructionsLabel
			// 
			this.m_instructionsLabel.BackColorOverride = System.Drawing.Color.Empty;
			this.m_instructionsLabel.ControlOptionsOverride = null;
			this.m_instructionsLabel.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_instructionsLabel.Location = new System.Drawing.Point(8, 8);
			this.m_instructionsLabel.Name = "m_instructionsLabel";
			this.m_instructionsLabel.Size = new System.Drawing.Size(368, 48);
			this.m_instructionsLabel.TabIndex = 0;
			this.m_instructionsLabel.UseWindowBackColor = false;
			// 
			// m_serverRadioButton
			// 
			this.m_serverRadioButton.Checked = true;
			this.m_serverRadioButton.ControlOptionsOverride = null;
			this.m_serverRadioButton.Location = new System.Drawing.Point(8, 56);
			this.m_serverRadioButton.Name = "m_serverRadioButton";
			this.m_serverRadioButton.Size = new System.Drawing.Size(272, 24);
			this.m_serverRadioButton.TabIndex = 0;
			this.m_serverRadioButton.TabStop = true;
			this.m_serverRadioButton.Text = "Specify License Server";
			this.m_serverRadioButton.UseVisualStyleBackColor = true;
			// 
			// m_filenameRadioButton
			// 
			this.m_filenameRadioButton.ControlOptionsOverride = null;
			this.m_filenameRadioButton.Location = new System.Drawing.Point(8, 106);
			this.m_filenameRadioButton.Name = "m_filenameRadioButton";
			this.m_filenameRadioButton.Size = new System.Drawing.Size(272, 24);
			this.m_filenameRadioButton.TabIndex = 3;
			this.m_filenameRadioButton.Text = "Specify License File";
			this.m_filenameRadioButton.UseVisualStyleBackColor = true;
			// 
			// m_serverTextBox
			// 
			this.m_serverTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
			this.m_serverTextBox.BackColorOverride = System.Drawing.Color.Empty;
			this.m_serverTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_serverTextBox.ControlOptionsOverride = null;
			this.m_serverTextBox.DrawBorder = true;
			this.m_serverTextBox.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_serverTextBox.Location = new System.Drawing.Point(27, 80);
			this.m_serverTextBox.Name = "m_serverTextBox";
			this.m_serverTextBox.Size = new System.Drawing.Size(349, 20);
			this.m_serverTextBox.TabIndex = 1;
			// 
			// m_filenameTextBox
			// 
			this.m_filenameTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
			this.m_filenameTextBox.BackColorOverride = System.Drawing.Color.Empty;
			this.m_filenameTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_filenameTextBox.ControlOptionsOverride = null;
			this.m_filenameTextBox.DrawBorder = true;
			this.m_filenameTextBox.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_filenameTextBox.Location = new System.Drawing.Point(27, 130);
			this.m_filenameTextBox.Name = "m_filenameTextBox";
			this.m_filenameTextBox.Size = new System.Drawing.Size(317, 20);
			this.m_filenameTextBox.TabIndex = 4;
			// 
			// m_browseButton
			// 
			this.m_browseButton.ControlOptionsOverride = null;
			this.m_browseButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.m_browseButton.Image = null;
			this.m_browseButton.Location = new System.Drawing.Point(352, 130);
			this.m_browseButton.Name = "m_browseButton";
			this.m_browseButton.Size = new System.Drawing.Size(27, 21);
			this.m_browseButton.TabIndex = 5;
			this.m_browseButton.Text = "...";
			this.m_browseButton.UseVisualStyleBackColor = false;
			// 
			// LicenseServerForm
			// 
			this.CancelButtonVisible = true;
			this.ClientSize = new System.Drawing.Size(385, 204);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "LicenseServerForm";
			this.OKButtonVisible = true;
			this.Text = "License Server";
			this.m_mainPanel.ResumeLayout(false);
			this.m_mainPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Only an OK result is checked, so Cancel or any other close keeps the previous
		/// LicenseServer value; setting e.Cancel keeps the dialog open so the user can correct the
		/// input.
		/// </summary>
		private void LicenseServerForm_FormClosing( object sender, FormClosingEventArgs e ) {
			if ( this.DialogResult == DialogResult.OK ) {
				bool valid = true;
				if ( m_serverRadioButton.Checked ) {
					string server = m_serverTextBox.Text.Trim();
					if ( String2.IsEmpty( server ) ) {
						ShowWarningBox( "You did not specify a license server.", "Invalid Server" );
						valid = false;
					}
					// The trimmed text is stored even when it is empty, while the close is still
					// cancelled.
					m_licenseServer = server;
				}
				else {
					string filename = m_filenameTextBox.Text.Trim();
					if ( String2.IsEmpty( filename ) ) {
						ShowWarningBox( "You did not specify a filename.", "Invalid File Name");
						valid = false;
					}
					else if ( !File.Exists( filename ) ) {
						ShowWarningBox( "The license file specified does not exist.", "Invalid File Name" );
						valid = false;
					}
					else {
						m_licenseServer = filename;
					}
				}
				e.Cancel = !valid;
			}
		}

		/// <summary>
		/// Opens the browser at the current text, and copies the chosen path back only when the
		/// user confirms with OK.
		/// </summary>
		private void m_browseButton_Click( object sender, EventArgs e ) {
			FileBrowserForm form = new FileBrowserForm( false );
			form.Text = "Select License File";
			form.SelectedPath = m_filenameTextBox.Text.Trim();
			form.Filter = "License File (*.lic)|*.lic|License File (*.dat)|*.dat|All files (*.*)|*.*";
			form.FilterIndex = 0;
			form.MultiFileSelect = false;
			DialogResult res = form.ShowDialog();
			if ( res == DialogResult.OK ) {
				m_filenameTextBox.Text = form.SelectedPath;
			}
		}

		private void RadioButton_CheckedChanged( object sender, EventArgs e ) {
			UpdateServerFields();
		}
	}
}
