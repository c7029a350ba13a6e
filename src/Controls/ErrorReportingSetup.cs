/*
 * Builds an options page where the user picks a remote error reporting policy and how report mail
 * is sent: either directly, with server settings held by RemoteErrorReporting, or through a relay
 * server, port, sender, SSL flag and optional credentials typed into the page. Three nested enable
 * properties (MailFieldsEnabled, then ServerFieldsEnabled, then AuthenticationFieldsEnabled) grey
 * out the fields that do not apply. Each edit of a mail setting clears the test-success flag
 * through SetSuccess. SetSuccess tells the host through the allow-next-page delegate whether it
 * may move on, and a Disabled policy always allows it. The Test button sends a message with the
 * chosen settings and sets the flag on success.
 */
using System;
using System.Windows.Forms;
using LanneRia.Forms;
using LanneRia.CustomControls;
using System.Net.Mail;
using TelriRo;
using TelriRo.Net;
using TelriRo.Diagnostics.Reporting.Remote;



namespace LanneRia.Controls {
    public partial class ErrorReportingSetup : CustomUserControl, TelriRo.Applications.Controls.IOptionsFormControl
    {
        /// <summary>
        /// Callback into the host page; null when built with the parameterless constructor, in
        /// which case no event reports page state.
        /// </summary>
        private AllowNextPageDelegate m_allowNextPageDelegate;
        private string m_pageTitle;
        /// <summary>
        /// True only after the last Test succeeded and no mail setting has changed since.
        /// </summary>
        private bool m_sentSuccess;

        public ErrorReportingSetup() {
            InitializeComponent();

            m_useLocalMailServerRadio.CheckedChanged += new EventHandler( m_useLocalMailServerRadio_CheckedChanged );
            m_authenticationCheckBox.CheckedChanged += new EventHandler( m_authenticationCheckBox_CheckedChanged );
            m_useSslCheckBox.CheckedChanged += new EventHandler( m_useSslCheckBox_CheckedChanged );

            m_smtpServerTextBox.TextChanged += new EventHandler( m_smtpServerTextBox_TextChanged );
            m_senderTextBox.TextChanged += new EventHandler( m_senderTextBox_TextChanged );
            m_usernameTextBox.TextChanged += new EventHandler( m_usernameTextBox_TextChanged );
            m_passwordTextBox.TextChanged += new EventHandler( m_passwordTextBox_TextChanged );

            m_testButton.Click += new EventHandler( m_testButton_Click );

            m_policyComboBox.Visible = true;
            m_policyComboBox.SelectedIndexChanged += new EventHandler( m_policyComboBox_SelectedIndexChanged );
            m_policyComboBox.ComboItems.Add( "Enabled" );
            m_policyComboBox.ComboItems.Add( "Disabled" );
            // This fires SelectedIndexChanged, but m_allowNextPageDelegate is still null here, so
            // the handler does nothing and the mail fields are not disabled by it.
            m_policyComboBox.SelectedItem = "Disabled";
            // With direct connection checked by default, this enables the group and Test button
            // but leaves the server and credential fields disabled through the cascade.
            MailFieldsEnabled = true;
        }

        /// <summary>
        /// The delegate is assigned after this() returns, so the events raised during base
        /// construction never reach it.
        /// </summary>
        public ErrorReportingSetup( LanneRia.Forms.AllowNextPageDelegate allowNextPageDelegate, string pageTitle ): this() {
            m_allowNextPageDelegate = allowNextPageDelegate;
            m_pageTitle = pageTitle;
        }

        public bool CanClose( DialogResult dialogResult ) {
            return true;
        }

        /// <summary>
        /// The username label's state stands in for the whole credentials group.
        /// </summary>
        public bool AuthenticationFieldsEnabled {
            get { return m_usernameLabel.Enabled; }
            set {
                m_usernameLabel.Enabled = value;
                m_usernameTextBox.Enabled = value;
                m_passwordLabel.Enabled = value;
                m_passwordTextBox.Enabled = value;
            }
        }

        public bool ServerFieldsEnabled {
            get { return m_smtpServerLabel.Enabled; }
            set {
                m_smtpServerLabel.Enabled = value;
                m_smtpServerTextBox.Enabled = value;
                m_authenticationCheckBox.Enabled = value;
                m_useSslCheckBox.Enabled = value;
                // Credentials are enabled only if their parent is enabled and the checkbox is
                // ticked; for example value true with authentication unticked leaves them
                // disabled.
                AuthenticationFieldsEnabled = value && m_authenticationCheckBox.Checked;
            }
        }

        public bool MailFieldsEnabled {
            get { return m_connectionMethodGroupBox.Enabled; }
            set {
                m_connectionMethodGroupBox.Enabled = value;
                m_testButton.Enabled = value;
                m_testResultsTextBox.Enabled = value;
                // Server fields open only when relay mode is chosen, so enabling mail fields under
                // direct connection keeps them grey.
                ServerFieldsEnabled = value && m_useLocalMailServerRadio.Checked;
            }
        }

        public RemoteErrorReportingPolicy ReportingPolicy {
            get {
                // Index 0 is "Enabled"; any other index, including -1 for no selection, reads as
                // Disabled.
                if( m_policyComboBox.SelectedIndex == 0 ) {
                    return RemoteErrorReportingPolicy.Enabled;
                }
                return RemoteErrorReportingPolicy.Disabled;
            }

            set {
                if( value == RemoteErrorReportingPolicy.Enabled ) {
                    m_policyComboBox.SelectedIndex = 0;
                } else {
                    m_policyComboBox.SelectedIndex = 1;
                }
            }
        }

        public string SmtpRelayServer {
            // Relay settings are hidden from callers in direct mode, so direct mode yields an
            // empty server string.
            get { return m_directConnectionRadio.Checked ? "" : m_smtpServerTextBox.Text.Trim(); }
            set {
                // An empty value is ignored and leaves the connection mode unchanged; a non-empty
                // value switches to relay mode.
                if( value.Length > 0 ) {
                    m_useLocalMailServerRadio.Checked = true;
                    m_smtpServerTextBox.Text = value;
                }
            }
        }

        public string SenderAccount {
            get { return m_directConnectionRadio.Checked ? "" : m_senderTextBox.Text.Trim(); }
            set { m_senderTextBox.Text = value; }
        }

        public bool UseSSL {
            get { return !m_directConnectionRadio.Checked && m_useSslCheckBox.Checked ? true : false; }
            set { m_useSslCheckBox.Checked = value; }
        }

        public int Port {
            // Direct mode always reports 587, whatever the box shows.
            get { return !m_directConnectionRadio.Checked ? (int)m_portBox.Value : 587; }
            set {
                // Values outside 1 to 65535 are skipped because NumericUpDown throws when Value
                // leaves its Minimum/Maximum range.
                if( value >= 1 && value <= 65535) {
                    m_portBox.Value = value;
                }
            }
        }

        public string Username {
            // Credentials are reported only in relay mode with authentication ticked; otherwise
            // empty.
            get { return !m_directConnectionRadio.Checked && m_authenticationCheckBox.Checked ? m_usernameTextBox.Text.Trim() : ""; }
            set {
                // Supplying a non-empty name also ticks authentication, which raises its
                // CheckedChanged handler.
                if( value.Length > 0 ) {
                    m_authenticationCheckBox.Checked = true;
                    m_usernameTextBox.Text = value;
                }
            }
        }

        public string Password {
            get { return !m_directConnectionRadio.Checked && m_authenticationCheckBox.Checked ? m_passwordTextBox.Text.Trim() : ""; }
            set {
                if( value.Length > 0 ) {
                    m_authenticationCheckBox.Checked = true;
                    m_passwordTextBox.Text = value;
                }
            }
        }

        /// <summary>
        /// Records the flag, then lets the host proceed unconditionally when the selected policy
        /// text matches Disabled (compared case-insensitively with the enum name), or only on
        /// success otherwise.
        /// </summary>
        protected void SetSuccess( bool value ) {
            m_sentSuccess = value;

            if( m_allowNextPageDelegate != null ) {
                if( String.Compare( m_policyComboBox.SelectedItem.ToString(), RemoteErrorReportingPolicy.Disabled.ToString(), true ) == 0 ) {
                    m_allowNextPageDelegate( true, m_pageTitle );
                } else {
                    m_allowNextPageDelegate( m_sentSuccess, m_pageTitle );
                }
            }
        }

        private void m_policyComboBox_SelectedIndexChanged( object sender, EventArgs e ) {
            if( m_allowNextPageDelegate != null ) {
                // Index 1 is "Disabled": the page may proceed and mail settings become irrelevant.
                if( m_policyComboBox.SelectedIndex == 1 ) {
                    m_allowNextPageDelegate( true, m_pageTitle );
                    MailFieldsEnabled = false;
                } else {
                    // A successful earlier test still counts when switching back to Enabled, so
                    // the host is only blocked if none has succeeded.
                    if( !m_sentSuccess ) {
                        m_allowNextPageDelegate( false, m_pageTitle );
                    }
                    MailFieldsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Any change to a mail setting invalidates the last test, so the host must see a new
        /// success before proceeding.
        /// </summary>
        private void m_useSslCheckBox_CheckedChanged( object sender, EventArgs e ) {
            SetSuccess( false );
        }

        private void m_useLocalMailServerRadio_CheckedChanged( object sender, EventArgs e ) {
            // Switching modes also re-evaluates the credential fields through ServerFieldsEnabled.
            ServerFieldsEnabled = m_useLocalMailServerRadio.Checked;
            SetSuccess( false );
        }

        private void m_authenticationCheckBox_CheckedChanged( object sender, EventArgs e ) {
            // Reading ServerFieldsEnabled keeps credentials disabled while direct connection is
            // selected.
            AuthenticationFieldsEnabled = ServerFieldsEnabled && m_authenticationCheckBox.Checked;
            SetSuccess( false );
        }

        private void m_smtpServerTextBox_TextChanged( object sender, EventArgs e ) {
            SetSuccess( false );
        }

        private void m_usernameTextBox_TextChanged( object sender, EventArgs e ) {
            SetSuccess( false );
        }

        private void m_passwordTextBox_TextChanged( object sender, EventArgs e ) {
            SetSuccess( false );
        }

        private void m_senderTextBox_TextChanged( object sender, EventArgs e ) {
            SetSuccess( false );
        }

        private void m_testButton_Click( object sender, EventArgs e ) {
            // The results box is reset on each attempt; later lines append the outcome.
            m_testResultsTextBox.Text = String2.BuildString( "Attempting to send test email...", Environment.NewLine );
            Cursor = Cursors.WaitCursor;

            SmtpClient2 smtpHost;
            string from = "";
            // Direct mode takes every setting from RemoteErrorReporting rather than from the page.
            if( m_directConnectionRadio.Checked ) {
                smtpHost = new SmtpClient2( RemoteErrorReporting.EmailServer, RemoteErrorReporting.Port );

                // Credentials are applied only when both name and password are non-empty.
                if( !String2.IsEmpty( RemoteErrorReporting.EmailUserName ) &&
                  !String2.IsEmpty( RemoteErrorReporting.EmailPassword ) ) {
                    smtpHost.RequireAuthentication( RemoteErrorReporting.EmailUserName, RemoteErrorReporting.EmailPassword );
                }

                if( RemoteErrorReporting.EnableSSL ) {
                    smtpHost.EnableSSL();
                } else {
                    smtpHost.DisableSSL();
                }

                from = RemoteErrorReporting.SenderAccount;
            } else {
                smtpHost = new SmtpClient2( m_smtpServerTextBox.Text.Trim(), (int)m_portBox.Value );

                if( m_authenticationCheckBox.Checked ) {
                    smtpHost.RequireAuthentication( m_usernameTextBox.Text.Trim(), m_passwordTextBox.Text.Trim() );
                }

                if( m_useSslCheckBox.Checked ) {
                    smtpHost.EnableSSL();
                } else {
                    smtpHost.DisableSSL();
                }

                from = m_senderTextBox.Text.Trim();
            }

            // With no sender given, an address is built from user, lowercase machine and domain;
            // e.g. user "Render User", machine "NODE7", no local domain, user domain "STUDIO"
            // gives "RenderUser.node7@STUDIO".
            if( String.IsNullOrEmpty( from ) ) {
                string username = System.Environment.UserName.Replace( " ", "" );
                string machName = System.Environment.MachineName;
                string domainName = System.Environment.UserDomainName;
                string extensionMethod = RemoteErrorReporting.LocalDomainName;

                if( extensionMethod != null && extensionMethod.Length > 0 ) {
                    from = String2.BuildString( username, ".", machName.ToLower(), "@", extensionMethod );
                } else if( domainName != null && domainName.Length > 0 ) {
                    from = String2.BuildString( username, ".", machName.ToLower(), "@", domainName );
                } else {
                    from = String2.BuildString( username, ".", machName.ToLower(), "@UNKNOWN" );
                }
            }
            try {
                // Thrown inside the try so the message lands in the results box like any send
                // failure.
                if( m_directConnectionRadio.Checked && String2.IsEmpty( RemoteErrorReporting.EmailServer ) ) {
                    throw new InvalidOperationException( "The SMTP host was not specified. It can be specified in the Notification Settings." );
                }

                // Sends to every configured destination with no CC or BCC and no attachments,
                // using the same text as subject and body.
                smtpHost.SendEmail( RemoteErrorReporting.EmailDestinations.ToArray(), new string[] { }, new string[] { },
                          "Remote Error Reporting Test Email", "Remote Error Reporting Test Email", from, MailPriority.Normal, (string[])null, true );

                m_testResultsTextBox.Text += "Success!";
                SetSuccess( true );
            } catch( Exception ex ) {
                string eString = "Unknown Error";
                // Walks the exception and its inner exceptions; the first known connection or
                // authentication text gives a friendly message and stops, otherwise eString ends
                // as the innermost message.
                for( Exception e2 = ex; e2 != null; e2 = e2.InnerException ) {
                    if( e2.Message.IndexOf( "The transport failed to connect to the server." ) >= 0 ) {
                        if( m_directConnectionRadio.Checked ) {
                            eString = "Could not make direct connection to the Deadline Support mail server. " +
                                              "A firewall is probably preventing this and you may have to use a local network smtp server. Please consult your network administrator.";
                        } else {
                            eString = String2.BuildString( "Could not connect to ", m_smtpServerTextBox.Text.Trim( ), " or there is no mail server at this address. Please verify this address." );
                        }

                        break;
                    } else if( e2.Message.IndexOf( "503 This mail server requires authentication" ) >= 0 ) {
                        // The advice depends on whether the user already supplied credentials.
                        if( !m_authenticationCheckBox.Checked ) {
                            eString = "Could not authenticate with server. Please enable authentication and enter a valid user name and password.";
                        } else {
                            eString = "Could not authenticate with server. User name and password combination were not accepted. Please verify these settings.";
                        }

                        break;
                    }

                    eString = e2.Message;
                }

                m_testResultsTextBox.Text += eString;
                // A failed test also re-blocks the host unless the policy is Disabled.
                SetSuccess( false );
            } finally {
                // Restores the cursor on both success and failure.
                Cursor = Cursors.Default;
            }

        }
    }
}
