/*
 * Shows a message with a row of buttons named by the caller, closes itself after a countdown, and
 * returns the text of the button pressed. The static Show overloads build the form, call
 * AddButtons to size and place the buttons below the message and countdown label, then block in
 * ShowDialog. When the form becomes visible, a one-second timer starts counting down in the label
 * and closes the form when it runs out. A button click stops the timer and records the button's
 * text in SelectedButton.
 */
using System;
using System.Windows.Forms;
using TelriRo;
using TelriRo.Applications.Forms;
using TelriRo.Applications.MessageBoxes;
using LanneRia.Controls;
using LanneRia.CustomControls;

namespace LanneRia.Forms
{
	public class TimedMessageForm : MainForm
	{
		private int m_buttonWidth = 75;
		private int m_buttonHeight = 23;
		private int m_marginSize = 5;
		/// <summary>
		/// Set when the form becomes visible and reduced by one on each tick; the form closes once
		/// it drops below zero.
		/// </summary>
		private int m_remainingSeconds = -1;

		private TimeSpan m_displayTime = TimeSpan.FromSeconds(5);
		/// <summary>
		/// Stays null when the form closes by timeout or through the control box, because only
		/// button_Click assigns it.
		/// </summary>
		private string m_selectedButton;
		private LanneRia.Controls.GrowLabel m_text;
		private LanneRia.CustomControls.CustomLabel m_timerDisplay;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer m_timer;

		#region Static Methods
		public static string Show(string message, string title, int secondsToDisplay)
		{
			return Show(message, title, new string[] { "OK" }, secondsToDisplay);
		}

		public static string Show(string message, string title, string[] buttons, int secondsToDisplay)
		{
			return Show(message, title, buttons, secondsToDisplay, true);
		}

		public static string Show(string message, string title, string[] buttons, int secondsToDisplay, bool topMost)
		{
			TimedMessageForm form = new TimedMessageForm();
			form.MessageText = message;
			form.Text = title;
			form.DisplayTime = TimeSpan.FromSeconds(secondsToDisplay);
			form.AddButtons(buttons);
			form.StartPosition = FormStartPosition.CenterScreen;
			form.TopMost = topMost;
			form.ShowDialog();

			string selectedButton = form.SelectedButton;
			form.Dispose();
			return selectedButton;
		}

		public static MessageResult Show(string message, string title, MessageButtons buttons, int secondsToDisplay)
		{
			string[] buttonStrings = null;
			// Any other MessageButtons value leaves buttonStrings null, and AddButtons then throws
			// ArgumentNullException.
			if (buttons == MessageButtons.OK)
			{
				buttonStrings = new string[] { "OK" };
			}
			else if (buttons == MessageButtons.OKCancel)
			{
				buttonStrings = new string[] { "OK", "Cancel" };
			}
			else if (buttons == MessageButtons.YesNo)
			{
				buttonStrings = new string[] { "Yes", "No" };
			}
			else if (buttons == MessageButtons.YesNoCancel)
			{
				buttonStrings = new string[] { "Yes", "No", "Cancel" };
			}

			string result = Show(message, title, buttonStrings, secondsToDisplay);
			MessageResult messageResult;
			try
			{
				// The button text is parsed as a MessageResult name, so "Yes" maps to
				// MessageResult.Yes. A timeout returns null, Enum.Parse throws, and the result
				// becomes None.
				messageResult = (MessageResult)Enum.Parse(typeof(MessageResult), result);
			}
			catch(Exception)
			{
				messageResult = MessageResult.None;
			}

			return messageResult;
		}
		#endregion

		public TimedMessageForm()
		{
			this.InitializeComponent();

			m_text.MaxWidth = 800;
			// Caps the message label's wrap width at 800 pixels or the working-area width,
			// whichever is smaller.
			if(m_text.MaxWidth > this.GetWorkingArea().Width)
				m_text.MaxWidth = this.GetWorkingArea().Width;
			
			// Need to combat the shadowing of the autosize panel.
			this.Padding = new Padding(this.Padding.Left, this.Padding.Top, this.Padding.Right, 8);
	
			this.VisibleChanged += new EventHandler(TimedMessageForm_VisibleChanged);
		}

		public void AddButtons(string[] buttonText)
		{
			if(buttonText == null)
				throw new ArgumentNullException("buttonText");

			// This first button is used only to read the default button font for measuring.
			CustomButton button = new CustomButton();

			for(int i = 0; i < buttonText.Length; i++)
			{
				using(System.Drawing.Graphics g = this.CreateGraphics())
				{
					// Each label is measured in bold plus 10 pixels, and m_buttonWidth only grows,
					// so every button gets the widest width.
					int width;
					using(System.Drawing.Font boldFont = new System.Drawing.Font(button.Font, System.Drawing.FontStyle.Bold))
						width = g.MeasureString(buttonText[i], boldFont).ToSize().Width + 10;
					if(width > m_buttonWidth)
						m_buttonWidth = width;
				}
			}

			// Resize this form if necessary.
			int totalButtonWidth = (m_buttonWidth + m_marginSize) * buttonText.Length + m_marginSize;
			if(totalButtonWidth > this.ClientSize.Width)
				this.Width = totalButtonWidth + (this.Width - this.ClientSize.Width);

			// Determine the left coordinate of the first button.
			int left = (this.ClientSize.Width - m_buttonWidth * buttonText.Length - m_marginSize * (buttonText.Length - 1)) / 2;
			if(left < m_marginSize)
				left = m_marginSize;
			// The countdown label is placed 8 pixels under the message and the buttons 8 pixels
			// under that label, so the message length sets the vertical layout.
			int top = m_text.Bottom + 8;

			m_timerDisplay.Location = new System.Drawing.Point(m_timerDisplay.Location.X, top);
			top = m_timerDisplay.Bottom + 8;

			// Add the button objects.
			for(int i = 0; i < buttonText.Length; i++)
			{
				button = new CustomButton();
				int x = (m_buttonWidth + m_marginSize) * i + left;

				button.Location = new System.Drawing.Point(x, top);
				button.Size = new System.Drawing.Size(m_buttonWidth, m_buttonHeight);
				button.TabIndex = i;
				button.Text = buttonText[i];
				button.Click += new EventHandler(button_Click);

				this.Controls.Add(button);
			}
		}
		#region Public Properties
		public string MessageText
		{
			get { return m_text.Text; }
			set { m_text.Text = value; }
		}

		public TimeSpan DisplayTime
		{
			get { return m_displayTime; }
			set { m_displayTime = value; }
		}

		public string SelectedButton
		{
			get { return m_selectedButton; }
			set { m_selectedButton = value; }
		}

		public int ButtonWidth
		{
			get { return m_buttonWidth; }
			set { m_buttonWidth = value; }
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_timerDisplay = new LanneRia.CustomControls.CustomLabel();
			this.m_text = new LanneRia.Controls.GrowLabel();
			this.m_timer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// m_timerDisplay
			// 
			this.m_timerDisplay.AutoSize = true;
			this.m_timerDisplay.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_timerDisplay.Location = new System.Drawing.Point(8, 48);
			this.m_timerDisplay.Name = "m_timerDisplay";
			this.m_timerDisplay.Size = new System.Drawing.Size(408, 16);
			this.m_timerDisplay.TabIndex = 0;
			this.m_timerDisplay.UseWindowBackColor = false;
			// 
			// m_text
			// 
			this.m_text.ControlOptionsOverride = null;
			this.m_text.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_text.Location = new System.Drawing.Point(8, 8);
			this.m_text.MaxWidth = 150;
			this.m_text.Name = "m_text";
			this.m_text.Size = new System.Drawing.Size(28, 13);
			this.m_text.TabIndex = 0;
			this.m_text.Text = "Text";
			this.m_text.UseWindowBackColor = false;
			// 
			// m_timer
			//
			this.m_timer.Interval = 1000;
			this.m_timer.Tick += new System.EventHandler(this.m_timer_Tick);
			// 
			// TimedMessageForm
			// 
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(424, 262);
			this.ControlBox = true;
			this.Controls.Add(this.m_text);
			this.Controls.Add(this.m_timerDisplay);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.FormPosition = FormPosition.Manual;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TimedMessageForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Timed Message Form";
			this.ResumeLayout(false);
		}
		#endregion

		#region Event Handlers
		private void m_timer_Tick(object sender, EventArgs e)
		{
			m_remainingSeconds--;

			m_timerDisplay.Text = TelriRo.String2.BuildString("Closing in ", m_remainingSeconds.ToString(), " seconds...");

			if(m_remainingSeconds <= 0)
			{
				m_timer.Enabled = false;
				this.Close();
			}
		}
		#endregion

		private void TimedMessageForm_VisibleChanged(object sender, EventArgs e)
		{
			if(this.Visible)
			{
				// Rounds the display time to whole seconds, with a minimum of 1. For 5 seconds the
				// label shows 4, 3, 2 and 1 on successive ticks, and the fifth tick closes the form.
				m_remainingSeconds = Math.Max(1, (int)Math.Round(m_displayTime.TotalSeconds));
				m_timer.Enabled = true;
			}
			else
				m_timer.Enabled = false;
		}

		private void button_Click(object sender, EventArgs e)
		{
			// Stopping the timer first keeps a pending tick from closing the form a second time.
			m_timer.Enabled = false;
			m_selectedButton = ((Control)sender).Text;
			this.Close();
		}
	}
}
