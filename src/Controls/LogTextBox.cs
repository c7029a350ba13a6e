namespace LanneRia.Controls
{
	using System;
    using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
    using TelriRo.Collections;
    using TelriRo.Diagnostics.Reporting;
	using TelriRo.Diagnostics.Tracing;
	using LanneRia.CustomControls;
	using LanneRia.Forms;
    using Math2 = TelriRo.Math2;
    using StringBuilder2 = System.Text.StringBuilder;

	/// <summary>
    /// A control for displaying and updating user interface log entries.
	/// </summary>
	public class LogTextBox : CustomUserControl
	{
		#region Private Member Variables

        private LogQueue m_logQueue;
        private bool m_updateTextBox;
        private ListBox2 m_logTextBox;
        private System.Windows.Forms.Timer m_logUpdateTimer;
        private List<string> m_filters = new List<string>();

        #endregion Private Member Variables

        #region Constructor & Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public LogTextBox()
		{
			InitializeComponent();			

			// LogTextbox
            m_logQueue = new LogQueue();
            m_logTextBox.ScrollAlwaysVisible = true;
            m_logTextBox.Items.Add("");

            // Setup the log update timer, so we can
			// update the log every x milliseconds.
			m_logUpdateTimer = new System.Windows.Forms.Timer();
			m_logUpdateTimer.Interval = 250;
			m_logUpdateTimer.Tick += new EventHandler(OnLogUpdate);
			m_logUpdateTimer.Enabled = true;

            // Add a handler to stop the update timer when we become hidden.
            this.VisibleChanged += new EventHandler(LogTextBox_VisibleChanged);

            m_logTextBox.Disposed += new EventHandler(m_logTextBox_Disposed);
            m_logTextBox.SelectedIndexChanged += new EventHandler(m_logTextBox_SelectedIndexChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (m_logUpdateTimer != null)
            {
                // Stop the log update timer.
                m_logUpdateTimer.Stop();
                m_logUpdateTimer = null;
            }

            if (disposing && m_components != null)
            {
                m_components.Dispose();
            }
            
            base.Dispose(disposing);
        }

        #endregion Constructor & Destructor

        #region Component Designer Code

        private System.ComponentModel.Container m_components;

        private void InitializeComponent()
        {
            this.m_logTextBox = new ListBox2();
            this.SuspendLayout();
            // 
            // m_logTextBox
            // 
            this.m_logTextBox.BackColor = System.Drawing.Color.White;
            this.m_logTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_logTextBox.HorizontalScrollbar = true;
            this.m_logTextBox.Location = new System.Drawing.Point(0, 0);
            this.m_logTextBox.Name = "m_logTextBox";
            this.m_logTextBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.m_logTextBox.Size = new System.Drawing.Size(680, 212);
            this.m_logTextBox.TabIndex = 0;
            // 
            // LogTextBox
            // 
            this.Controls.Add(this.m_logTextBox);
            this.Name = "LogTextBox";
            this.Size = new System.Drawing.Size(680, 216);
            this.ResumeLayout(false);

        }
        #endregion Component Designer Code

        #region Public Methods/Properties

        /// <summary>
        /// Adds a filter to the text box.
        /// </summary>
        /// <param name="filter">String represnting the left characters of a log entry.</param>
        public void AddFilter(string filter)
        {
            m_filters.Add(filter);
        }

        /// <summary>
        /// Clears all the filters of this log text box.
        /// </summary>
        public void ClearFilters()
        {
            m_filters.Clear();
        }

        /// <summary>
        /// The maximum number of lines for the log.
        /// </summary>
        public int MaximumLines
        {
            get { return m_logQueue.MaximumLines; }
            set { m_logQueue.MaximumLines = value; }
        }

        /// <summary>
        /// Determines whether or not to insert timestamps.
        /// </summary>
        public bool TimeStamps
        {
            get { return m_logQueue.TimeStamps; }
            set { m_logQueue.TimeStamps = value; }
        }

        /// <summary>
        /// The total number of lines that were deqeued over 
        /// the current execution of the program.
        /// </summary>
        public int LinesDequeued
        {
            get { return m_logQueue.LinesDequeued; }
        }

        /// <summary>
        /// Gets or sets the zero-based index of the first visible item in the control.
        /// </summary>
        public int TopIndex
        {
            get { return m_logTextBox.TopIndex; }
            set { m_logTextBox.TopIndex = value; }
        }

        /// <summary>
        /// Determines whether or not the listbox should be aligned to display
        /// entire lines.
        /// </summary>
        public bool IntegralHeight
        {
            get { return m_logTextBox.IntegralHeight; }
            set { m_logTextBox.IntegralHeight = value; }
        }

        private int m_maxLineSize;

        /// <summary>
        /// Gets or sets the number of maximum characters per log entry.
        /// </summary>
        /// <remarks>Setting this value to zero indicates and unlimited number of characters.</remarks>
        public int MaxLineSize
        {
            get
            {
                return m_maxLineSize;
            }
            set
            {
                if (value >= 0)
                {
                    m_maxLineSize = value;
                }
            }
        }


        /// <summary>
        /// Gets the underlying ListBox control.
        /// </summary>
        public ListBox2 ListBox
        {
            get
            {
                return m_logTextBox;
            }
        }

        /// <summary>
        /// Writes a line to the log text box.
        /// </summary>
        /// <param name="text">The text line.</param>
        public void WriteLine(TraceRouting traceRouting, string text)
        {
            bool willLog = false;

            if (m_filters.Count == 0)
            {
                willLog = true;
            }
            else
            {
                string text2 = text.Trim();

                foreach (string s in m_filters)
                {
                    if (text2.StartsWith(s))
                    {
                        willLog = true;
                        break;
                    }
                }
            }
            
            if (willLog)
            {
                if (m_maxLineSize != 0 && text.Length > m_maxLineSize)
                    text = text.Substring(0, m_maxLineSize);

                m_logQueue.WriteLine(traceRouting, text);
            }
        }

        #endregion Public Methods/Properties

        #region Event Handling Methods

        /// <summary>
        /// Sets the context menu strip.
        /// </summary>
        /// <param name="contextMenu"></param>
        public void SetContextMenu(IActionContextMenu contextMenu)
        {
            m_logTextBox.SetContextMenu(contextMenu);
        }

        private List<ListBox2> m_synchList = new List<ListBox2>();

        /// <summary>
        /// Handles the OnLogUpdate event.
        /// </summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">The event arguments.</param>
        protected void OnLogUpdate(object sender, EventArgs e)
        {
            try
            {
                if (m_logUpdateTimer != null)
                {
                    m_logUpdateTimer.Enabled = false;
                }

                Flush();

                if (m_updateTextBox)
                {
                    lock (m_logQueue)
                    {
                        int linesDequeued = m_logQueue.LinesDequeued;

                        int topIndex = m_logTextBox.TopIndex;

                        int[] synchTopIndexes = new int[m_synchList.Count];

                        for (int cnt = 0; cnt < m_synchList.Count; cnt++)
                        {
                            synchTopIndexes[cnt] = m_synchList[cnt].TopIndex;
                            m_synchList[cnt].BeginUpdate();
                        }

                        bool selected = false;

                        m_logTextBox.BeginUpdate();

                        try
                        {
                            if (m_logTextBox.SelectedIndex >= 0 && m_logTextBox.SelectedIndex <= m_logQueue.LinesDequeued)
                            {
                                selected = true;
                            }
                        }
                        catch (IndexOutOfRangeException)
                        {
                            //do nothing...intentionally
                        }

                        while (m_logTextBox.Items.Count > 1 && m_logQueue.LinesDequeued > 0)
                        {
                            m_logTextBox.Items.RemoveAt(0);
                                
                            foreach (ListBox2 listbox in m_synchList)
                            {
                                try
                                {
                                    listbox.Items.RemoveAt(0);
                                }
                                catch (Exception)
                                {
                                    //Don't care that much
                                }
                            }

                            m_logQueue.LinesDequeued--;
                        }

                        m_logQueue.LinesDequeued = 0;

                        List<Object> list = new List<Object>();

                        for (int cnt = m_logTextBox.Items.Count; cnt < m_logQueue.LogLines.Length; cnt++)
                        {
                            list.Add(m_logQueue.LogLines[cnt]);
                        }

                        list.Add("");

                        //Remove the last extra empty entry
                        m_logTextBox.Items.RemoveAt(m_logTextBox.Items.Count - 1);

                        //Add the new values
                        m_logTextBox.Items.AddRange(list.ToArray());

                        //Do the same for the synchronzied log text boxes
                        foreach (ListBox2 listbox in m_synchList)
                        {
                            try
                            {
                                listbox.Items.RemoveAt(listbox.Items.Count - 1);
                                listbox.Items.AddRange(list.ToArray());
                            }
                            catch (Exception)
                            {
                                //Don't care that much
                            }
                        }
                        int count = (int)Math.Floor((float)m_logTextBox.Height / (float)m_logTextBox.GetMaxItemHeight());

                        int items = m_logTextBox.Items.Count;

                        //Make the new Item display at the bottom of the listbox
                        int newIndex = Math2.Clamp((items - count) - 1 + 2, 0, Math.Max(0, items - 1));

                        m_logTextBox.EndUpdate();

                        if (selected)
                        {
                            m_logTextBox.SelectedIndex = 0;
                        }

                        try
                        {
                            if (m_logTextBox.SelectedIndex == -1 && m_logTextBox.TopIndex != newIndex)
                            {
                                m_logTextBox.TopIndex = newIndex;
                            }
                            else if(m_logTextBox.SelectedIndex != -1)
                            {
                                if (topIndex - linesDequeued >= 0)
                                {
                                    m_logTextBox.TopIndex = topIndex - linesDequeued;
                                }
                                else
                                {
                                    m_logTextBox.TopIndex = 0;
                                }
                            }
                        }
                        catch (IndexOutOfRangeException)
                        {
                            //Don't care
                        }

                        for (int cnt = 0; cnt < m_synchList.Count; cnt++)
                        {
                            try
                            {
                                m_synchList[cnt].EndUpdate();

                                if (synchTopIndexes[cnt] - linesDequeued >= 0)
                                {
                                    m_synchList[cnt].TopIndex = synchTopIndexes[cnt] - linesDequeued;
                                }
                                else
                                {
                                    m_synchList[cnt].TopIndex = 0;
                                }
                            }
                            catch (Exception)
                            {
                                //Don't care that much.
                            }
                        }

                        m_updateTextBox = false;
                    }
                }
            }
            catch (Exception exception)
            {
                if (!(exception is ObjectDisposedException))
                {
                    ErrorReporting.RecordException(exception);
                }
            }
            finally
            {
                if (m_logUpdateTimer != null)
                {
                    // Restart the log update timer.
                    m_logUpdateTimer.Enabled = this.Visible;
                }
            }
        }        

		/// <summary>
		/// Flushes the log buffer to the text box.
		/// </summary>
		public void Flush()
		{
			if (!m_logQueue.LogChanged)
            {
                return;
            }

			m_logQueue.Flush();

			m_updateTextBox = true;
		}

		/// <summary>
		/// Gets the complete text of the log text box.
		/// </summary>
		public string LogText
		{
			get { return m_logQueue.LogText; }
		}

		/// <summary>
		/// Clears the selection in this ListBox.
		/// </summary>
		public void DeSelect()
		{
			lock (m_logQueue)
			{
				m_logTextBox.SelectedIndex = -1;
			}
		}

		/// <summary>
		/// Clears the log to the state it was in when first initialized.
		/// </summary>
		public void ClearLog()
		{
			m_logTextBox.BeginUpdate();

			// Clear the contents of the log queue.
			m_logQueue.ClearLog();
			
			try
			{
				m_logTextBox.Items.Clear();
                m_logTextBox.Items.Add("");
			}
			catch(Exception)
			{
				//do nothing
			}

			m_logTextBox.EndUpdate();
		}

		/// <summary>
		///  Add a synchronize list box to follow in scroll
		/// </summary>
		/// <param name="listBox">The sync list box</param>
		/// <returns>If the attempt was successful</returns>
		public bool AddSynchronizeList(ListBox2 listBox)
		{
			try
			{
				m_synchList.Add(listBox);
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the current array of synchronize list boxes
		/// </summary>
		/// <returns>The list boxes.</returns>
		public ListBox2[] GetSynchronizeList()
		{
			return m_synchList.ToArray();
		}		
        
        #endregion Event Handling Methods

        #region Form Event Handlers

        private void LogTextBox_VisibleChanged(object sender, EventArgs e)
        {
            if (m_logUpdateTimer != null)
            {
                m_logUpdateTimer.Enabled = this.Visible;
            }
        }

        private void m_logTextBox_Disposed(object sender, EventArgs e)
        {
            if (m_logUpdateTimer != null)
            {
                // Stop the log update timer.
                m_logUpdateTimer.Stop();
                m_logUpdateTimer = null;
            }
        }

        private void m_logTextBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            //This should fix any bad syncronization from happening
            try
            {
                if (m_logTextBox.SelectedIndices.Count == 1 && m_logTextBox.SelectedItem.ToString() == "")
                {
                    m_logTextBox.ClearSelection();
                }
            }
            catch (Exception)
            {
                //Don't care.  Just trying to make sure the log box doesn't go
                //into some funky state.
            }
        }

        #endregion Form Event Handlers
    }    
}
