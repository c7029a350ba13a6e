/*
 * Modal message box built at run time. The static Show overloads fill in defaults and all lead to
 * one string-based Show, which sets the text, title, icon and buttons and returns the caption of
 * the clicked button. The MessageBoxButtons overloads turn the enum into captions and parse the
 * chosen caption back into a DialogResult. The label grows up to the working-area width, and the
 * buttons are widened to fit the widest caption and centred below the label or the icon.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LanneRia.CustomControls;
using LanneRia.Controls;
using TelriRo;
using TelriRo.Resources;

namespace LanneRia.Forms
{
	/// <summary>
	/// Message box with custom buttons and icons.
	/// </summary>
	public class CustomMessageForm : MainForm
	{
		/// <summary>
		/// Stays null when the form is closed without a button, for example with the control box.
		/// </summary>
		string m_selectedButton = null;
		public static string Show(IWin32Window parent, string message)
		{
			return Show(parent, message, "");
		}
		public static string Show(string message, string title)
		{
			return Show(null, message, title);
		}
		public static string Show(IWin32Window parent, string message, string title)
		{
			string[] buttons = { "OK" };
			return Show(parent, message, title, buttons);
		}
		public static string Show(string message, string title, string[] buttons)
		{
			return Show(null, message, title, buttons);
		}
		public static string Show(IWin32Window parent, string message, string title, string[] buttons)
		{
			// MessageBoxIcon.None falls into the default branch of AddIcon, which hides the icon.
			return Show(parent, message, title, buttons, MessageBoxIcon.None); 
		}
		public static string Show(string message, string title, string[] buttons, MessageBoxIcon icon)
		{
			return Show(null, message, title, buttons, icon);
		}
		public static string Show(IWin32Window parent, string message, string title,
			string[] buttons, MessageBoxIcon icon)
		{
			// An empty default matches no normal caption, so no button is made the default.
			return Show(parent, message, title, buttons, icon, "");
		}
		public static string Show(string message, string title,
			string[] buttons, MessageBoxIcon icon, string defaultButton)
		{
			return Show(null, message, title, buttons, icon, defaultButton);
		}
		public static string Show(IWin32Window parent, string message, string title,
			string[] buttons, MessageBoxIcon icon, string defaultButton)
		{
			CustomMessageForm form = new CustomMessageForm();
			form.MessageText = message;
			form.Text = title;
			// Order matters: AddButtons reads the label's bottom, which depends on the message
			// text, and reads m_hideIcon as set by AddIcon.
			form.AddIcon(icon);
			form.AddButtons(buttons, defaultButton);
            // The form is centred on the parent only when the parent is a visible Form; a hidden
            // form or any other window handle centres it on the screen.
            if (parent == null)
            {
                form.StartPosition = FormStartPosition.CenterScreen;
            }
            else if (parent is Form && ((Form)parent).Visible)
            {
                form.StartPosition = FormStartPosition.CenterParent;
            }
            else
            {
                form.StartPosition = FormStartPosition.CenterScreen;
            }
			
			// Blocks until button_Click or the control box closes the form.
			try
			{
				form.ShowDialog(parent);
				return form.SelectedButton;
			}
			finally
			{
				Image iconImage = form.m_iconBox.Image;
				form.Dispose();
				if (iconImage != null)
					iconImage.Dispose();
			}
		}

		public static DialogResult Show(string message, string title, MessageBoxButtons buttons)
		{
			return Show(null, message, title, buttons);
		}
		public static DialogResult Show(IWin32Window parent, string message, string title,
			MessageBoxButtons buttons)
		{
			return Show(parent, message, title, buttons, MessageBoxIcon.None);
		}

		public static DialogResult Show(string message, string title, MessageBoxButtons buttons,
			MessageBoxIcon icon)
		{
			return Show(null, message, title, buttons, icon);
		}
		
		public static DialogResult Show(IWin32Window parent, string message, string title, 
			MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			string[] buttonText = null;
			// The captions are spelled exactly like the DialogResult members, so "Yes" parses back
			// to DialogResult.Yes.
			if (buttons == MessageBoxButtons.AbortRetryIgnore)
			{
				string[] newButtons = { "Abort", "Retry", "Ignore" };
				buttonText = newButtons;
			}
			else if (buttons == MessageBoxButtons.OK)
			{
				string[] newButtons = { "OK" };
				buttonText = newButtons;
			}
			else if (buttons == MessageBoxButtons.OKCancel)
			{
				string[] newButtons = { "OK", "Cancel" };
				buttonText = newButtons;
			}
			else if (buttons == MessageBoxButtons.RetryCancel)
			{
				string[] newButtons = { "Retry", "Cancel" };
				buttonText = newButtons;
			}
			else if (buttons == MessageBoxButtons.YesNo)
			{
				string[] newButtons = { "Yes", "No" };
				buttonText = newButtons;
			}
			else if (buttons == MessageBoxButtons.YesNoCancel)
			{
				string[] newButtons = { "Yes", "No", "Cancel" };
				buttonText = newButtons;
			}
			string result = Show(parent, message, title, buttonText, icon, "");
			DialogResult returnValue;
			// A null result, from closing without a button, makes Enum.Parse throw, and the catch
			// maps it to DialogResult.None.
			try
			{
				// Parse the result
				returnValue = (DialogResult)Enum.Parse(typeof(DialogResult), result);
			}
			catch(Exception)
			{
				// Unparsable, return it as "None"
				returnValue=DialogResult.None;
			}
			return returnValue;
		}

		public static DialogResult Show(string message, string title, MessageBoxButtons buttons,
			MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			return Show(null, message, title, buttons, icon, defaultButton);
		}
		public static DialogResult Show(IWin32Window parent, string message, string title, 
			MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			string[] buttonText = null;
			if (buttons == MessageBoxButtons.AbortRetryIgnore)
			{
				string[] newButtons = { "Abort", "Retry", "Ignore" };
				buttonText = newButtons;
			}
			else if (buttons == MessageBoxButtons.OK)
			{
				string[] newButtons = { "OK" };
				buttonText = newButtons;
			}
			else if (buttons == MessageBoxButtons.OKCancel)
			{
				string[] newButtons = { "OK", "Cancel" };
				buttonText = newButtons;
			}
			else if (buttons == MessageBoxButtons.RetryCancel)
			{
				string[] newButtons = { "Retry", "Cancel" };
				buttonText = newButtons;
			}
			else if (buttons == MessageBoxButtons.YesNo)
			{
				string[] newButtons = { "Yes", "No" };
				buttonText = newButtons;
			}
			else if (buttons == MessageBoxButtons.YesNoCancel)
			{
				string[] newButtons = { "Yes", "No", "Cancel" };
				buttonText = newButtons;
			}
			string defaultText = "";
			// Button2 or Button3 asked for with fewer buttons leaves defaultText empty, so no
			// button is made the default.
			if (defaultButton == MessageBoxDefaultButton.Button1)
			{
				defaultText = buttonText[0];
			}
			else if (defaultButton == MessageBoxDefaultButton.Button2)
			{
				if (buttonText.Length>1)
					defaultText = buttonText[1];
			}
			else if (defaultButton == MessageBoxDefaultButton.Button3)
			{
				if (buttonText.Length>2)
					defaultText = buttonText[2];
			}
			string result = Show(parent, message, title, buttonText, icon, defaultText);
			DialogResult returnValue;
			try
			{
				// Parse the result
				returnValue = (DialogResult)Enum.Parse(typeof(DialogResult), result);
			}
			catch(Exception)
			{
				// Unparsable, return it as "None"
				returnValue=DialogResult.None;
			}
			return returnValue;
		}

		/// <summary>
		/// Layout in pixels; m_buttonWidth is a minimum that AddButtons raises to fit the widest
		/// caption and then keeps.
		/// </summary>
		private int m_buttonHeight = 23;
		private int m_marginSize = 5;
		private int m_buttonWidth = 75;

		private GrowLabel m_label;
		private PictureBox m_iconBox;

		public CustomMessageForm()
		{
			InitializeComponent();
			// Allows up to 800 px but never more than the working-area width.
			m_label.MaxWidth = 800;
            if (m_label.MaxWidth > GetWorkingArea().Width)
                m_label.MaxWidth = GetWorkingArea().Width;
			// Adds 8 px at the bottom; with AutoSize GrowAndShrink this leaves space below the
			// button row.
			Padding = new Padding(Padding.Left, Padding.Top, Padding.Right, 8);
		}

		public void AddIcon(MessageBoxIcon icon)
		{
			switch (icon)
			{
				case MessageBoxIcon.Question:
					// The icon resource is turned into a bitmap because the PictureBox shows
					// Images.
					m_iconBox.Image = TelriRoResources.GetIcon("question_48.ico").ToBitmap();
					break;
				case MessageBoxIcon.Information:
					m_iconBox.Image = TelriRoResources.GetIcon("info_48.ico").ToBitmap();
					break;
				case MessageBoxIcon.Warning:
					m_iconBox.Image = TelriRoResources.GetIcon("warning_48.ico").ToBitmap();
					break;
				case MessageBoxIcon.Error:
					m_iconBox.Image = TelriRoResources.GetIcon("cross_48.ico").ToBitmap();
					break;
				default:
					// With no icon, the label moves to the icon's X of 8, and m_hideIcon makes
					// AddButtons ignore the icon's bottom.
					m_label.Location = new Point(m_iconBox.Location.X, m_label.Location.Y);
					m_hideIcon = true;
					m_iconBox.Visible=false;
					break;
			}
		}
		public void AddButtons(string[] buttonText, string defaultButton)
		{
			if (buttonText == null)
			{
				throw new ArgumentNullException("buttonText");
			}
			// This first button only supplies the default font used for measuring.
			CustomButton button = new CustomButton();
			for (int i=0; i<buttonText.Length; i++)
			{
				using (Graphics g = CreateGraphics())
				{
					// Captions are measured in bold with 10 px of padding; a caption 90 px wide
					// gives 100, above the 75 minimum, so every button becomes 100 wide.
					SizeF size;
					using (Font boldFont = new Font(button.Font, FontStyle.Bold))
						size = g.MeasureString(buttonText[i], boldFont);
					Size temp = size.ToSize();
					int newButtonWidth = (temp.Width+10);
					if (newButtonWidth > m_buttonWidth)
						m_buttonWidth = newButtonWidth;
				}
			}
			// Example: three buttons at 75 need (75+5)*3+5 = 245; a narrower client area widens
			// the form by that amount plus its border width.
			int totalWidth = (m_buttonWidth+m_marginSize)*buttonText.Length+m_marginSize;
			if (totalWidth > this.ClientSize.Width)
			{
				int prefixWidth = this.Width-this.ClientSize.Width;
				this.Width = totalWidth+prefixWidth;
			}
			
			// Example: client width 300 with three 75-px buttons gives (300-225-10)/2 = 32; the
			// result is never less than the margin.
			int xStart = (this.ClientSize.Width-m_buttonWidth*buttonText.Length-m_marginSize*(buttonText.Length-1))/2;
			if (xStart < m_marginSize)
			{
				xStart = m_marginSize;
			}
			int yStart;
			// The button row starts 8 px below the label or the icon, whichever ends lower.
			if (m_hideIcon)
			{
				yStart = m_label.Bottom+8;
			}
			else
			{
				if (m_label.Bottom > m_iconBox.Bottom)
				{
					yStart = m_label.Bottom+8;
				}
				else
				{
					yStart = m_iconBox.Bottom+8;
				}
			}
			for (int i=0; i<buttonText.Length; i++)
			{
				button = new CustomButton();
				int x = (m_buttonWidth+m_marginSize)*i+xStart;
				button.Location = new Point(x, yStart);
				button.Size = new Size(m_buttonWidth, m_buttonHeight);
				button.TabIndex = i;
				button.Text = buttonText[i];

				// The default button gets the default look, the focus and TabIndex 0; every other
				// button gets 1, which replaces the TabIndex i set above.
				if (buttonText[i] == defaultButton)
				{
					button.NotifyDefault(true);
					button.Focus();
					button.TabIndex = 0;
				}
				else
				{
					button.TabIndex = 1;
				}
                button.Click += new EventHandler(button_Click);
				Controls.Add(button);
			}
		}
		private bool m_hideIcon = false;

		public string MessageText
		{
			get
			{
				return m_label.Text;
			}
			set
			{
				m_label.Text = value;
			}
		}

		public string SelectedButton
		{
			get
			{
				return m_selectedButton;
			}
			set
			{
				m_selectedButton = value;
			}
		}

		public int ButtonWidth
		{
			get {return m_buttonWidth;}
			set {m_buttonWidth = value;}
		}

		private void InitializeComponent()
		{
			this.m_label = new LanneRia.Controls.GrowLabel();
			this.m_iconBox = new PictureBox();
			
			((System.ComponentModel.ISupportInitialize)(this.m_iconBox)).BeginInit();
			this.SuspendLayout();
			// 
			// m_label
			// 
			this.m_label.ControlOptionsOverride = null;
			this.m_label.Location = new Point(64, 9);
			this.m_label.MaxWidth = 150;
			this.m_label.Name = "m_label";
			this.m_label.Size = new Size(28, 13);
			this.m_label.TabIndex = 0;
			this.m_label.Text = "Text";
			this.m_label.UseWindowBackColor = false;
			// 
			// CustomMessageForm
			// 
			this.AutoSize = true;
			this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.ClientSize = new Size(105, 63);
			this.ControlBox = true;
			this.Controls.Add(this.m_iconBox);
			this.Controls.Add(this.m_label);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.FormPosition = TelriRo.Applications.Forms.FormPosition.Parent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomMessageForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Custom Message Form";
			this.m_label.ForeColor = System.Drawing.Color.Gainsboro;
			// 
			// m_iconBox
			// 
			this.m_iconBox.Location = new Point(8, 9);
			this.m_iconBox.Name = "m_iconBox";
			this.m_iconBox.Size = new Size(48, 48);
			this.m_iconBox.TabIndex = 1;
			this.m_iconBox.TabStop = false;
			((System.ComponentModel.ISupportInitialize)(this.m_iconBox)).EndInit();
			this.ResumeLayout(false);
		}

		private void button_Click(object sender, System.EventArgs e)
		{
			// The caption is what Show returns and what the MessageBoxButtons overloads parse.
			m_selectedButton = ((Control)sender).Text;
			Close();
		}
	}
}
