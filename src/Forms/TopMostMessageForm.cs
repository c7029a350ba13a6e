using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace LanneRia.Forms
{
	public partial class TopMostMessageForm : DialogForm
	{
		private int m_buttonWidth = 75;
		private int m_buttonHeight = 23;
		private int m_marginSize = 5;

		private bool m_isTopMost = true;

		public TopMostMessageForm()
		{
			InitializeComponent();
			m_textBox.LinkClicked += new LinkClickedEventHandler(m_textBox_LinkClicked);
			Load += new EventHandler(TopMostMessageForm_Load);
			Shown += new EventHandler(TopMostMessageForm_Shown);
		}

		private void TopMostMessageForm_Shown(object sender, EventArgs e)
		{
			TopMost = m_isTopMost;
		}

		private void TopMostMessageForm_Load(object sender, EventArgs e)
		{
			TopMost = m_isTopMost;
		}

		/// <summary>
		/// Adds buttons to the message box.
		/// </summary>
		/// <param name="buttonText">An array of text Strings to add as buttons.</param>
		public void AddButtons(String[] buttonText)
		{
			if (buttonText == null)
				throw new ArgumentNullException("buttonText");

			CustomControls.CustomButton cbCurrent = new CustomControls.CustomButton();
			for (int i = 0; i < buttonText.Length; i++)
			{
				using (Graphics gfx = m_buttonPanel.CreateGraphics())
				{
					Size size = gfx.MeasureString(buttonText[i], cbCurrent.Font).ToSize();
					int width = size.Width + 10;
					if (width > m_buttonWidth)
						m_buttonWidth = width;
				}
			}

			// widen the form so all buttons fit next to each other
			int totalWidth = (m_buttonWidth + m_marginSize) * buttonText.Length + m_marginSize;
			if (totalWidth > ClientSize.Width)
			{
				Width = totalWidth + (Width - ClientSize.Width);
			}

			int buttonStartX = (ClientSize.Width - (m_buttonWidth * buttonText.Length) - (m_marginSize * (buttonText.Length - 1))) / 2;
			int buttonY = 7;

			for (int i = 0; i < buttonText.Length; i++)
			{
				cbCurrent = new CustomControls.CustomButton();
				cbCurrent.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

				int buttonX = ((m_buttonWidth + m_marginSize) * i) + buttonStartX;

				cbCurrent.Location = new Point(buttonX, buttonY);
				cbCurrent.Size = new Size(m_buttonWidth, m_buttonHeight);
				cbCurrent.TabIndex = i;
				cbCurrent.Text = buttonText[i];

				cbCurrent.Click += new EventHandler(button_Click);

				m_buttonPanel.Controls.Add(cbCurrent);
			}
		}

		/// <summary>
		/// Sets the message text.
		/// </summary>
		public string MessageText
		{
			get { return m_textBox.Text; }
			set
			{
				string[] splitted = value.Split('\n');
				int width = m_textBox.Width;
				int height = 3;

				foreach (string s in splitted)
				{
					int curr = this.CreateGraphics().MeasureString(s, m_textBox.Font).ToSize().Width;

					if (curr > width)
						width = curr;

					height += 13;
				}

				height += m_buttonPanel.Height;

				this.ClientSize = new Size(width, height);

				// make sure the form is not larger than the working area
				bool tooWide = false;
				if (this.Width > Screen.PrimaryScreen.WorkingArea.Width)
				{
					this.Width = Screen.PrimaryScreen.WorkingArea.Width;
					tooWide = true;
				}
				
				bool tooTall = false;
				if (this.Height > Screen.PrimaryScreen.WorkingArea.Height)
				{
					this.Height = Screen.PrimaryScreen.WorkingArea.Height;
					tooTall = true;
				}

				if (tooWide && tooTall)
				{
					m_textBox.ScrollBars = RichTextBoxScrollBars.Both;
				}
				else if (tooWide && ! tooTall)
				{
					m_textBox.ScrollBars = RichTextBoxScrollBars.Horizontal;
				}
				else if (! tooWide && tooTall)
				{
					m_textBox.ScrollBars = RichTextBoxScrollBars.Vertical;
				}
				else
				{
					m_textBox.ScrollBars = RichTextBoxScrollBars.None;
				}

				m_textBox.Text = value;
			}
		}

		/// <summary>
		/// Gets the selected button.
		/// </summary>
		public string SelectedButton
		{
			get { return m_selectedButton; }
			set { m_selectedButton = value; }
		}

		/// <summary>
		/// The button width of the message box.
		/// </summary>
		public int ButtonWidth
		{
			get { return m_buttonWidth; }
			set { m_buttonWidth = value; }
		}

		/// <summary>
		/// Gets or sets whether the form is topmost.
		/// </summary>
		public bool IsTopMost
		{
			get { return m_isTopMost; }
			set { m_isTopMost = value; }
		}

		/// <summary>
		/// Initializes the components.
		/// </summary>
		private void InitializeComponent()
		{
			m_textBox = new CustomControls.CustomRichTextBox();

			// panels
			this.m_mainPanel.SuspendLayout();
			this.SuspendLayout();

			// textbox
			m_mainPanel.Controls.Add(m_textBox);
			m_textBox.BorderStyle = BorderStyle.None;
			m_textBox.Dock = DockStyle.Fill;
			m_textBox.Location = new Point(0, 0);
			m_textBox.Name = "m_textBox";
			m_textBox.ReadOnly = true;
			m_textBox.Size = new Size(292, 226);
			m_textBox.TabIndex = 0;
			m_textBox.TabStop = false;
			m_textBox.Text = "";
			m_textBox.WordWrap = false;

			// form
			this.ClientSize = new Size(292, 266);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "TopMostMessageForm";
			this.Text = "Message Box";
			this.TopMost = true;

			// end
			this.m_mainPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Fired when a message box button is clicked.
		/// </summary>
		/// <param name="sender">The sending button.</param>
		/// <param name="e">The events.</param>
		private void button_Click(object sender, EventArgs e)
		{
			m_selectedButton = ((Control)sender).Text;
			this.Close();
		}

		private void m_textBox_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			ThreadPool.QueueUserWorkItem(OpenLink, e.LinkText);
		}

		private void OpenLink(object data)
		{
			try
			{
				TelriRo.Processes.Process2.OpenLink(data.ToString());
			}
			catch
			{
				// there's nothing that we can do, just ignore it
			}
		}

	}
}
