/*
 * Shows a borderless splash window on its own STA background thread with a message loop, fading it
 * in on a timer. ShowAsynch builds the form, keeps it in a static field, starts the thread that
 * runs Application.Run on it, and waits for HandleCreated before returning. The form registers
 * with StatusManager as a status client, so status text and progress percentages reach its label
 * and progress bar until FormClosed removes it. Each public method checks InvokeRequired and uses
 * Invoke to re-enter itself on the splash thread; if Invoke throws InvalidOperationException, most
 * of them act directly on the calling thread instead. Load turns off the process-wide cross-thread
 * check, and FormClosed turns it back on.
 */
namespace LanneRia.Forms {
	using System;
	using System.Data;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using System.Drawing.Imaging;
	using System.ComponentModel;
	using LanneRia;
	using LanneRia.CustomControls;
	using TelriRo;
	using TelriRo.Applications;
	using TelriRo.Applications.Status;
	
	public class SplashScreen : LanneRia.CustomControls.CustomForm, IStatusClient {

		private CustomProgressBar m_ProgressBar;
		private CustomPictureBox m_PictureBox;
		private CustomPanel m_labelPanel;
		private CustomLabel m_productLabel;
		private CustomLabel m_statusLabel;
		private IContainer components;

		/// <summary>
		/// Set by ShowAsynch; each call replaces it, so SplashScreenForm returns only the most
		/// recent splash.
		/// </summary>
		private static SplashScreen s_SplashScreen;
		private System.Windows.Forms.Timer m_timerOpacity;

		protected override void Dispose( bool disposing ) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.m_ProgressBar = new LanneRia.CustomControls.CustomProgressBar();
			this.m_PictureBox = new LanneRia.CustomControls.CustomPictureBox();
			this.m_labelPanel = new LanneRia.CustomControls.CustomPanel();
			this.m_statusLabel = new LanneRia.CustomControls.CustomLabel();
			this.m_productLabel = new LanneRia.CustomControls.CustomLabel();
			((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).BeginInit();
			this.m_labelPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_ProgressBar
			// 
			this.m_ProgressBar.BackColor = System.Drawing.Color.White;
			this.m_ProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_ProgressBar.Location = new System.Drawing.Point(0, 200);
			this.m_ProgressBar.Maximum = 100;
			this.m_ProgressBar.MaximumSize = new System.Drawing.Size(100000, 17);
			this.m_ProgressBar.Minimum = 0;
			this.m_ProgressBar.Name = "m_ProgressBar";
			this.m_ProgressBar.Size = new System.Drawing.Size(500, 17);
			this.m_ProgressBar.Step = 10;
			this.m_ProgressBar.TabIndex = 6;
			this.m_ProgressBar.Value = 0;
			// 
			// m_PictureBox
			// 
			this.m_PictureBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
			this.m_PictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_PictureBox.Location = new System.Drawing.Point(0, 0);
			this.m_PictureBox.Name = "m_PictureBox";
			this.m_PictureBox.Size = new System.Drawing.Size(500, 184);
			this.m_PictureBox.TabIndex = 7;
			this.m_PictureBox.TabStop = false;
			this.m_PictureBox.UseWindowBackColor = true;
			// 
			// m_labelPanel
			// 
			this.m_labelPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.m_labelPanel.Controls.Add(this.m_statusLabel);
			this.m_labelPanel.Controls.Add(this.m_productLabel);
			this.m_labelPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_labelPanel.Location = new System.Drawing.Point(0, 184);
			this.m_labelPanel.Name = "m_labelPanel";
			this.m_labelPanel.Size = new System.Drawing.Size(500, 16);
			this.m_labelPanel.TabIndex = 8;
			this.m_labelPanel.UseWindowBackColor = false;
			// 
			// m_statusLabel
			// 
			this.m_statusLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.m_statusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_statusLabel.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_statusLabel.Location = new System.Drawing.Point(0, 0);
			this.m_statusLabel.Name = "m_statusLabel";
			this.m_statusLabel.Size = new System.Drawing.Size(456, 16);
			this.m_statusLabel.TabIndex = 1;
			this.m_statusLabel.Text = "Initializing";
			this.m_statusLabel.UseWindowBackColor = false;
			// 
			// m_productLabel
			// 
			this.m_productLabel.AutoSize = true;
			this.m_productLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			this.m_productLabel.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_productLabel.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_productLabel.Location = new System.Drawing.Point(456, 0);
			this.m_productLabel.Name = "m_productLabel";
			this.m_productLabel.Size = new System.Drawing.Size(44, 13);
			this.m_productLabel.TabIndex = 0;
			this.m_productLabel.Text = "Product";
			this.m_productLabel.UseWindowBackColor = false;
			// 
			// SplashScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(500, 217);
			this.Controls.Add(this.m_PictureBox);
			this.Controls.Add(this.m_labelPanel);
			this.Controls.Add(this.m_ProgressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashScreen";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "SplashScreen";
			this.Load += new System.EventHandler(this.OnSplashScreenLoad);
			((System.ComponentModel.ISupportInitialize)(this.m_PictureBox)).EndInit();
			this.m_labelPanel.ResumeLayout(false);
			this.m_labelPanel.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// With a bitmap, the form shrinks by the gap between the picture box and the image, so the
		/// docked picture area fits the image exactly: for a 400x150 image in the 500x184 box, the
		/// form goes from 500x217 to 400x183, which leaves 150 rows after the 16-row label panel
		/// and the 17-row progress bar.
		/// </summary>
		public SplashScreen( Bitmap bitmap ) {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//set style
			this.SetStyle( ControlStyles.DoubleBuffer, true );
			this.SetStyle( ControlStyles.AllPaintingInWmPaint, true );
			this.SetStyle( ControlStyles.Opaque, true );

			// Registered here and removed in SplashScreen_FormClosed.
			StatusManager.GetInstance().Clients.Add( this );
			this.Text = Application.ProductName;
			m_productLabel.Text = Application.ProductName;

			if ( bitmap != null ) {
				m_PictureBox.Image = bitmap;
				this.Width -= (m_PictureBox.Width - m_PictureBox.Image.Width);
				this.Height -= (m_PictureBox.Height - m_PictureBox.Image.Height);
			}

			// Starts hidden and nearly transparent; the opacity timer shows the form once opacity
			// reaches 0.1.
			this.Visible = false;
			this.Opacity = 0.05;

			m_timerOpacity = new System.Windows.Forms.Timer();
			// At 0.1 opacity per 40 ms tick, 0.05 rises through 0.15 and up to 0.95, then is
			// capped at 1.0, which takes about ten ticks.
			m_timerOpacity.Interval = 40;
			m_timerOpacity.Tick += new EventHandler( this.m_timerOpacity_Tick );
			this.Load += new EventHandler( SplashScreen_Load );
			this.FormClosed += new FormClosedEventHandler( SplashScreen_FormClosed );
		}

		private void SplashScreen_Load( object sender, EventArgs e ) {
			Control.CheckForIllegalCrossThreadCalls = false;
			// Setting TopMost on and then off again raises the window once without keeping it
			// above other windows.
			this.TopMost = true;
			this.TopMost = false;
		}

		private void SplashScreen_FormClosed( object sender, FormClosedEventArgs e ) {
			StatusManager.GetInstance().Clients.Remove( this );
			Control.CheckForIllegalCrossThreadCalls = true;
		}

		public static SplashScreen SplashScreenForm {
			get {
				return s_SplashScreen;
			}
		}

		/// <summary>
		/// The wait blocks until HandleCreated fires, so callers can Invoke onto the splash as soon
		/// as this returns. As a background thread, the splash thread does not keep the process
		/// alive.
		/// </summary>
		public static SplashScreen ShowAsynch( Bitmap bitmap ) {
			s_SplashScreen = new SplashScreen( bitmap );
			ManualResetEvent handleReady = new ManualResetEvent( false );
			s_SplashScreen.HandleCreated += delegate( object sender, EventArgs e ) { handleReady.Set(); };
			Thread thread = new Thread( new ParameterizedThreadStart( SplashScreenAsync ) );
			thread.SetApartmentState( ApartmentState.STA );
			thread.IsBackground = true;
			thread.Start();
			handleReady.WaitOne();
			return s_SplashScreen;
		}

		/// <summary>
		/// The update is dropped if Invoke throws InvalidOperationException.
		/// </summary>
		public void UpdateStatus( string statusText ) {
			if ( this.InvokeRequired ) {
				try {
					GenericDelegate1<string> callback = new GenericDelegate1<string>( this.UpdateStatus );
					this.Invoke( callback, new object[] { statusText } );
				} catch ( InvalidOperationException ) {
				}
			}
			else {
				m_statusLabel.Text = statusText;
				RefreshWindow();
			}
		}

		/// <summary>
		/// Repaints only when the value actually changes, which avoids a Refresh and DoEvents on
		/// repeated percentages.
		/// </summary>
		public void UpdateProgress( int progressPercentage ) {
			if ( this.InvokeRequired ) {
				try {
					GenericDelegate1<int> callback = new GenericDelegate1<int>( this.UpdateProgress );
					this.Invoke( callback, new object[] { progressPercentage } );
				} catch ( InvalidOperationException ) {
				}
			}
			else if ( m_ProgressBar.Value != progressPercentage ) {
				m_ProgressBar.Value = progressPercentage;
				RefreshWindow();
			}
		}

		/// <summary>
		/// Refresh followed by DoEvents processes pending messages, so the new text or progress is
		/// drawn at once; if Invoke fails, the repaint is done from the calling thread.
		/// </summary>
		internal void RefreshWindow() {
			if ( this.InvokeRequired ) {
				try {
					GenericDelegate0 callback = new GenericDelegate0( RefreshWindow );
					this.Invoke( callback );
				} catch ( InvalidOperationException ) {
					this.Refresh();
					System.Windows.Forms.Application.DoEvents();
				}
			}
			else {
				this.Refresh();
				System.Windows.Forms.Application.DoEvents();
			}
		}

		/// <summary>
		/// Closing the form ends Application.Run on the splash thread and raises FormClosed, which
		/// unregisters from StatusManager. If Invoke fails, the close is attempted directly with
		/// the cross-thread check briefly disabled.
		/// </summary>
		public void CloseSplashScreen() {
			// Make sure is on the correct thread
			if ( this.InvokeRequired ) {
				try {
					GenericDelegate0 callback = new GenericDelegate0( this.CloseSplashScreen );
					this.Invoke( callback );
				} catch ( InvalidOperationException ) {
					Control.CheckForIllegalCrossThreadCalls = false;
					this.Close();
					Control.CheckForIllegalCrossThreadCalls = true;
				}
			}
			else {
				try {
					this.Close();
				} catch ( InvalidOperationException ) {
					Control.CheckForIllegalCrossThreadCalls = false;
					this.Close();
					Control.CheckForIllegalCrossThreadCalls = true;
				}
			}
		}

        /// <summary>
        /// The splash is passed as owner, so the message box appears over it; the result comes back
        /// through Invoke as an object and is cast.
        /// </summary>
        public DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) {
			if ( this.InvokeRequired ) {
				try {
					GenericDelegate5<DialogResult, string, string, MessageBoxButtons, MessageBoxIcon, MessageBoxDefaultButton> callback = new GenericDelegate5<DialogResult, string, string, MessageBoxButtons, MessageBoxIcon, MessageBoxDefaultButton>(ShowMessageBox);
					return ( DialogResult )this.Invoke( callback, new object[] { text, caption, buttons, icon, defaultButton } );
				} catch ( InvalidOperationException ) {
                    return CustomMessageForm.Show(this, text, caption, buttons, icon, defaultButton);
				}
			} else {
                return CustomMessageForm.Show(this, text, caption, buttons, icon, defaultButton);
            }
        }

        public DialogResult ShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) {
			if ( this.InvokeRequired ) {
				try {
					GenericDelegate4<DialogResult, string, string, MessageBoxButtons, MessageBoxIcon> callback = new GenericDelegate4<DialogResult, string, string, MessageBoxButtons, MessageBoxIcon>(ShowMessageBox);
					return ( DialogResult )this.Invoke( callback, new object[] { text, caption, buttons, icon } );
				} catch ( InvalidOperationException ) {
                    return CustomMessageForm.Show(this, text, caption, buttons, icon);
				}
			} else {
                return CustomMessageForm.Show(this, text, caption, buttons, icon);
			}
		}

		/// <summary>
		/// Shows the form modally over the splash and returns its DialogResult.
		/// </summary>
		public DialogResult ShowForm( Form form ) {
			if ( this.InvokeRequired ) {
				try {
					GenericDelegate1<DialogResult, Form> callback = new GenericDelegate1<DialogResult, Form>(ShowForm);
					return ( DialogResult )this.Invoke( callback, new object[] { form } );
				} catch ( InvalidOperationException ) {
					form.ShowDialog( this );
					return form.DialogResult;
				}
			} else {
				form.ShowDialog( this );
				return form.DialogResult;
			}
		}

		/// <summary>
		/// Makes the given form the owner of the splash, not the other way round, so the splash
		/// stays above that form.
		/// </summary>
		public void AddToOwnedForms( Form form ) {
			if ( this.InvokeRequired ) {
				try {
					GenericDelegate1<Form> callback = new GenericDelegate1<Form>( this.AddToOwnedForms ); 
					this.Invoke( callback, new object[] { form } );
				} catch ( InvalidOperationException ) {
					form.AddOwnedForm( this );
				}
			}
			else {
				form.AddOwnedForm( this );
			}
		}

		/// <summary>
		/// Runs the splash thread's message loop until the splash closes; state is unused.
		/// </summary>
		private static void SplashScreenAsync( object state ) {
			Application.Run( s_SplashScreen );
		}

		private void OnBackgroundImageChanged( object sender, EventArgs e ) {
			if ( this.BackgroundImage != null ) {
				this.Width -= (this.Width - this.BackgroundImage.Width);
				this.Height -= (this.Height - this.BackgroundImage.Height);
			}
		}

		/// <summary>
		/// Starts the fade-in and centers the window on the screen.
		/// </summary>
		private void OnSplashScreenLoad( object sender, EventArgs e ) {
			// Fade in
			m_timerOpacity.Start();
			this.CenterToScreen();
			this.Focus();
			this.BringToFront();
		}

		/// <summary>
		/// The timer is stopped while a tick runs and restarted only while opacity is still below
		/// 1, so it stays stopped once the form is fully opaque.
		/// </summary>
		private void m_timerOpacity_Tick( object sender, EventArgs e ) {
			m_timerOpacity.Stop();
			float currentOpacity = ( float )this.Opacity;
			float destinationOpacity = currentOpacity;
			if ( currentOpacity < 1f ) {
				destinationOpacity = Math.Min( 1f, currentOpacity + 0.1f );
			}
			//gradually increase the display of the splash form
			bool continueTimer = true;
			if ( destinationOpacity != currentOpacity ) {
				this.Opacity = destinationOpacity;
				if ( !this.Visible ) {
					// The first tick raises 0.05 to 0.15, which makes the form visible.
					if ( destinationOpacity >= 0.1f ) {
						this.Visible = true;
					}
				}

				if ( destinationOpacity == 1f ) {
					continueTimer = false;
				}
			}
			if ( continueTimer ) {
				this.Update();
				m_timerOpacity.Start();
			}
		}
	}
}
