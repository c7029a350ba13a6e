/*
 * A single debug-log window that shows Trace2 messages. ShowLog reuses the static instance or
 * builds a new one, and then makes it visible. The constructor subscribes the log box to Trace2,
 * and Dispose unsubscribes it. CloseLog closes the window and clears the static reference.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TelriRo.Diagnostics;
using TelriRo.Drawing;
using TelriRo.Resources;
using LanneRia.Controls;

namespace LanneRia.Forms
{
    public class TraceLogForm : CloseDialogForm
    {
        #region Member Variables
        protected static TraceLogForm s_traceLogForm = null;

        private LogTextBox m_logTextBox;
        #endregion Member Variables

        #region Methods
		/// <summary>
		/// Shows the log TraceLogForm
		/// </summary>
		public static void ShowLog()
		{
			// Closing a modeless form disposes it, so a disposed instance is replaced rather than
			// shown again.
			if( s_traceLogForm == null || s_traceLogForm.IsDisposed )
			{
				s_traceLogForm = new TraceLogForm();
			}
			if( !s_traceLogForm.Visible )
			{
				s_traceLogForm.Visible = true;
			}
        }

		/// <summary>
		/// The TraceLogForm
		/// 
		/// This is where Trace2 messages are displayed when user requests
		///  a debug log.
		/// </summary>
		public TraceLogForm()
        {
			InitializeComponent();
			Text = "Debug Log";
			Icon = IconUtils.PreprocessSmallIcon( TelriRo.Resources.TelriRoResources.GetIcon( "hist_16.ico" ) );
			// From here on, each Trace2 message is written into the log box.
			Trace2.Listener += new TelriRo.Diagnostics.Tracing.Trace2Listener( m_logTextBox.WriteLine );
        }

        /// <summary>
        /// Closes the TraceLogForm
        /// </summary>
        public static void CloseLog()
        {
            if (s_traceLogForm != null && !s_traceLogForm.IsDisposed)
            {
                s_traceLogForm.Close();
                // Clearing the reference makes the next ShowLog build a fresh form.
                s_traceLogForm = null;
            }
        }
        #endregion Methods

		#region Component Designer Generated Methods
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// A new delegate for the same method and target compares equal, so this removes the
			// one added in the constructor.
			Trace2.Listener -= new TelriRo.Diagnostics.Tracing.Trace2Listener( m_logTextBox.WriteLine );

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.m_logTextBox = new LanneRia.Controls.LogTextBox();
			this.m_mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.Size = new System.Drawing.Size( 480, 52 );
			// 
			// m_mainPanel
			// 
			this.m_mainPanel.Controls.Add( this.m_logTextBox );
			this.m_mainPanel.Size = new System.Drawing.Size( 480, 214 );
			// 
			// m_logTextBox
			// 
			this.m_logTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_logTextBox.ClearFilters();
			this.m_logTextBox.IntegralHeight = true;
			this.m_logTextBox.Location = new System.Drawing.Point( 0, 0 );
			this.m_logTextBox.MaximumLines = 1000;
			this.m_logTextBox.Name = "m_logTextBox";
			this.m_logTextBox.Size = new System.Drawing.Size( 480, 214 );
			this.m_logTextBox.TabIndex = 0;
			this.m_logTextBox.TimeStamps = false;
			this.m_logTextBox.TopIndex = 0;
			this.m_logTextBox.UseWindowBackColor = false;
			// 
			// TraceLogForm
			// 
			this.ClientSize = new System.Drawing.Size( 480, 266 );
			this.Name = "TraceLogForm";
			this.TopMost = true;
			this.m_mainPanel.ResumeLayout( false );
			this.ResumeLayout( false );

		}
		#endregion Component Designer Generated Methods
    }
}
