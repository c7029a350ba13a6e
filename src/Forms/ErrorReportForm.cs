/*
 * An error-report dialog that runs on its own STA thread with its own message loop and counts
 * down, then emails the report unless the user acts first. ShowErrorReport queues the arguments
 * with a ManualResetEvent and starts a thread, or with three reports open only sets the event.
 * ThreadStart dequeues them, runs the form until it closes and then sets the event. Showing the
 * form starts a one-second timer if a timeout was given, and a key press or View stops it for
 * good. Send, or the end of the countdown, emails the report and closes the form; Ignore only
 * closes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using TelriRo;
using TelriRo.Applications;
using TelriRo.Diagnostics.Reporting;
using TelriRo.Diagnostics.Reporting.Remote;
using TelriRo.Drawing;
using TelriRo.Resources;
using TelriRo.Text;
using TelriRo.Threading;

using LanneRia.CustomControls;

namespace LanneRia.Forms
{
	public class ErrorReportForm : DialogForm
	{
		private IContainer components;
		private CustomButton m_viewButton;
		private CustomButton m_ignoreButton;
		private CustomLabel m_timerLabel;
		private CustomPictureBox m_iconBox;
		private CustomLabel m_messageLabel;
		private CustomButton m_sendButton;
		private System.Windows.Forms.Timer m_timer;

		#region Statics

		/// <summary>
		/// Shared by all report threads; each array holds the app name, title, file path, timeout
		/// and done event, in that order.
		/// </summary>
		protected static Queue<object[]> s_errorQueue = new Queue<object[]>();
		private static int s_threadCount = 0;
		#endregion


		protected string m_title = "";
		protected string m_filepath = "";
		/// <summary>
		/// -1 means no countdown; StopTimer resets it to -1 so that a later VisibleChanged cannot
		/// restart the count.
		/// </summary>
		protected int m_timeOutSeconds = -1;
		protected int m_remainingSeconds = -1;

		#region Constructors / Destructor

		public ErrorReportForm(string applicationName, string title, string filepath, int timeOutSeconds)
		{
			InitializeComponent();

			Text = String2.BuildString(applicationName, " - Error Reporting");
			m_title = title;
			m_filepath = filepath;
			m_timeOutSeconds = timeOutSeconds;

			m_messageLabel.Text = String2.BuildString(applicationName, m_messageLabel.Text);

			Bitmap _iconBitmap = TelriRoResources.GetBitmap("warning.bmp");
			// Magenta pixels of the warning bitmap become the form's back color so the icon blends
			// into the dialog.
			BitmapUtils.ReplaceColor(_iconBitmap, Color.Magenta, BackColor);
			m_iconBox.Image = _iconBitmap;
		}
		#endregion


		#region Actions

		public static ManualResetEvent ShowErrorReport(string appName, string title, string filepath, int timeOutSeconds)
		{
			ManualResetEvent doneEvent = new ManualResetEvent(false);

			try
			{
				// Limit the error report threads to just a few at a time; a thread is counted as it is
				// started, and a report that is not shown sets its event at once.
				lock (s_errorQueue)
				{
					if (s_threadCount < 3)
					{
						object[] item = { appName, title, filepath, timeOutSeconds, doneEvent };

						s_errorQueue.Enqueue(item);
						s_threadCount++;

						Thread _thread = Thread2.CreateThread(ThreadStart);
						_thread.IsBackground = false;
						_thread.Priority = ThreadPriority.Lowest;
						// Application.Run needs an STA thread for the form; a foreground thread keeps
						// the process alive until the report closes.
						_thread.SetApartmentState(ApartmentState.STA);
						_thread.Start();
					}
					else
					{
						doneEvent.Set();
					}
				}
			}
			catch (Exception exception)
			{
				ApplicationManager.DisplayError(exception);
			}

			return doneEvent;
		}

		/// <summary>
		/// This method pops an ErrorReport off the queue, launches the form and then sets the ManualResetEvent if there is one.
		/// </summary>
		private static void ThreadStart()
		{
			ManualResetEvent doneEvent = null;

			try
			{
				object[] item;
				lock (s_errorQueue)
				{
					item = s_errorQueue.Dequeue();
				}
				string appName = (String)item[0];
				string title = (String)item[1];
				string filepath = (String)item[2];
				int timeOutSeconds = (int)item[3];
				doneEvent = (ManualResetEvent)item[4];

				ErrorReportForm form = new ErrorReportForm(appName, title, filepath, timeOutSeconds);
				form.TopMost = true;

				// Blocks until the form closes; doneEvent is set after that, or after the error
				// if anything before it throws.
				Application.Run(form);
			}
			catch (Exception exception)
			{
				ApplicationManager.DisplayError(exception);
			}
			finally
			{
				lock (s_errorQueue)
				{
					s_threadCount--;
				}
				if (doneEvent != null)
					doneEvent.Set();
			}
		}

		protected void StopTimer()
		{
			m_timeOutSeconds = -1;
			m_timer.Enabled = false;
			m_timerLabel.Text = "";
		}
		#endregion


		#region Events

		#region Timer

		private void m_timer_Tick(object sender, EventArgs e)
		{
			m_remainingSeconds--;
			m_timerLabel.Text = String2.BuildString("Closing in ", m_remainingSeconds.ToString(), " seconds...");
			// Example: with a timeout of 3 the label shows 3, then ticks give 2, 1, 0 and -1; at
			// -1 the report is sent if the form is visible, or else the form only closes.
			if (m_remainingSeconds < 0)
			{
				m_timer.Enabled = false;

				if (Visible)
					m_sendButton_Click(null, null);
				else
					Close();
			}
		}
		#endregion


		#region Buttons

		private void m_sendButton_Click(object sender, System.EventArgs e)
		{
			StopTimer();

			Cursor = Cursors.WaitCursor;
			m_sendButton.Text = "Sending...";

			try
			{
				RemoteErrorReporting.RemoteRecordException(m_title, m_filepath);
			}
			catch (Exception ex)
			{
				// A relay that is not empty replaces EmailServer in the error message.
				String smtpServer = RemoteErrorReporting.EmailServer;
				if (RemoteErrorReporting.RemoteErrorEmailRelay != "")
					smtpServer = RemoteErrorReporting.RemoteErrorEmailRelay;

				CustomMessageForm.Show(this,
					String2.BuildString("An error ocurred while trying to send an Error Report email. Please ensure that the email information required for Remote Error Reporting is correct.", Environment.NewLine, Environment.NewLine, "  SMTP Server: ", smtpServer, Environment.NewLine, ErrorReporting.GetExceptionReport(ex, ErrorReportDetail.Basic)), "Remote Error Reporting", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			Cursor = Cursors.Default;
			// The form closes whether sending worked or failed.
			Close();
		}

		private void m_ignoreButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void m_viewButton_Click(object sender, System.EventArgs e)
		{
			StopTimer();

			TextToolForm.ShowDialog(this, null, Path.GetFileNameWithoutExtension(m_filepath), TextFile.ReadStringFromFile(m_filepath));
		}

		#endregion


		#region Form

		private void ErrorReportForm_KeyDown(object sender, KeyEventArgs e)
		{
			// Wired to the form and to all three buttons, so any key press cancels the countdown.
			StopTimer();
		}

		private void ErrorReportForm_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible && m_timeOutSeconds >= 0)
			{
				// A timeout of 0 still gives a one-second countdown; hiding the form stops the
				// timer and clears the label.
				m_remainingSeconds = Math.Max(1, m_timeOutSeconds);
				m_timer.Enabled = true;
				m_timerLabel.Text = String2.BuildString("Closing in ", m_remainingSeconds.ToString(), " seconds...");
			}
			else
			{
				m_timer.Enabled = false;
				m_timerLabel.Text = "";
			}
		}
		#endregion


		#endregion


		#region Windows Forms Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorReportForm));
			this.m_viewButton = new LanneRia.CustomControls.CustomButton();
			this.m_ignoreButton = new LanneRia.CustomControls.CustomButton();
			this.m_sendButton = new LanneRia.CustomControls.CustomButton();
			this.m_timerLabel = new LanneRia.CustomControls.CustomLabel();
			this.m_iconBox = new LanneRia.CustomControls.CustomPictureBox();
			this.m_messageLabel = new LanneRia.CustomControls.CustomLabel();
			this.m_timer = new System.Windows.Forms.Timer(this.components);
			this.m_buttonPanel.SuspendLayout();
			this.m_mainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_iconBox)).BeginInit();
			this.SuspendLayout();
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.Controls.Add(this.m_ignoreButton);
			this.m_buttonPanel.Controls.Add(this.m_sendButton);
			this.m_buttonPanel.Controls.Add(this.m_viewButton);
			this.m_buttonPanel.Controls.Add(this.m_timerLabel);
			this.m_buttonPanel.Location = new System.Drawing.Point(0, 88);
			this.m_buttonPanel.Size = new System.Drawing.Size(466, 52);
			// 
			// m_mainPanel
			// 
			this.m_mainPanel.Controls.Add(this.m_messageLabel);
			this.m_mainPanel.Controls.Add(this.m_iconBox);
			this.m_mainPanel.Size = new System.Drawing.Size(466, 88);
			// 
			// m_viewButton
			// 
			this.m_viewButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.m_viewButton.Location = new System.Drawing.Point(200, 7);
			this.m_viewButton.Name = "m_viewButton";
			this.m_viewButton.Size = new System.Drawing.Size(75, 21);
			this.m_viewButton.TabIndex = 2;
			this.m_viewButton.Text = "View Report";
			this.m_viewButton.Image = null;
			this.m_viewButton.ControlOptionsOverride = null;
			this.m_viewButton.UseVisualStyleBackColor = false;
			this.m_viewButton.Click += new System.EventHandler(this.m_viewButton_Click);
			this.m_viewButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ErrorReportForm_KeyDown);
			// 
			// m_ignoreButton
			// 
			this.m_ignoreButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.m_ignoreButton.Location = new System.Drawing.Point(376, 7);
			this.m_ignoreButton.Name = "m_ignoreButton";
			this.m_ignoreButton.Size = new System.Drawing.Size(75, 21);
			this.m_ignoreButton.TabIndex = 1;
			this.m_ignoreButton.Text = "Ignore";
			this.m_ignoreButton.Image = null;
			this.m_ignoreButton.ControlOptionsOverride = null;
			this.m_ignoreButton.UseVisualStyleBackColor = false;
			this.m_ignoreButton.Click += new System.EventHandler(this.m_ignoreButton_Click);
			this.m_ignoreButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ErrorReportForm_KeyDown);
			// 
			// m_sendButton
			// 
			this.m_sendButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
			this.m_sendButton.Location = new System.Drawing.Point(288, 7);
			this.m_sendButton.Name = "m_sendButton";
			this.m_sendButton.Size = new System.Drawing.Size(75, 21);
			this.m_sendButton.TabIndex = 0;
			this.m_sendButton.Text = "Send";
			this.m_sendButton.Image = null;
			this.m_sendButton.ControlOptionsOverride = null;
			this.m_sendButton.UseVisualStyleBackColor = false;
			this.m_sendButton.Click += new System.EventHandler(this.m_sendButton_Click);
			this.m_sendButton.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ErrorReportForm_KeyDown);
			// 
			// m_timerLabel
			// 
			this.m_timerLabel.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_timerLabel.Location = new System.Drawing.Point(8, 7);
			this.m_timerLabel.Name = "m_timerLabel";
			this.m_timerLabel.Size = new System.Drawing.Size(184, 21);
			this.m_timerLabel.TabIndex = 0;
			this.m_timerLabel.Text = "Timer";
			this.m_timerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_timerLabel.UseWindowBackColor = false;
			// 
			// m_iconBox
			// 
			this.m_iconBox.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
			this.m_iconBox.Location = new System.Drawing.Point(16, 16);
			this.m_iconBox.Name = "m_iconBox";
			this.m_iconBox.Size = new System.Drawing.Size(48, 56);
			this.m_iconBox.TabIndex = 0;
			this.m_iconBox.TabStop = false;
			this.m_iconBox.UseWindowBackColor = true;
			// 
			// m_messageLabel
			// 
			this.m_messageLabel.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_messageLabel.Location = new System.Drawing.Point(72, 8);
			this.m_messageLabel.Name = "m_messageLabel";
			this.m_messageLabel.Size = new System.Drawing.Size(384, 80);
			this.m_messageLabel.TabIndex = 1;
			this.m_messageLabel.Text = resources.GetString("m_messageLabel.Text");
			this.m_messageLabel.UseWindowBackColor = false;
			// 
			// m_timer
			// 
			this.m_timer.Interval = 1000;
			this.m_timer.Tick += new System.EventHandler(this.m_timer_Tick);
			// 
			// ErrorReportForm
			// 
			this.ClientSize = new System.Drawing.Size(466, 140);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ErrorReportForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.VisibleChanged += new System.EventHandler(this.ErrorReportForm_VisibleChanged);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ErrorReportForm_KeyDown);
			this.FormPosition = TelriRo.Applications.Forms.FormPosition.CenterParent;
			this.m_buttonPanel.ResumeLayout(false);
			this.m_mainPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_iconBox)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
