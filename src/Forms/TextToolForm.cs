/*
 * Shows text in a dark rich text box, read-only or editable, inside an OK/Cancel dialog. Each
 * static helper builds a new form, fills the text, sets the buttons, attaches it to the owner and
 * shows it modelessly or modally. The editable overloads hand the text back only when the result
 * is OK. The constructor restores a window size kept in the application options, clamped to the
 * working area. The FormClosing handler writes the current size back, so every new instance opens
 * at the last size used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanneRia.CustomControls;

namespace LanneRia.Forms
{
	/// <summary>
	/// Form that shows text which can be copied or edited.
	/// </summary>
	public class TextToolForm : OkCancelDialogForm
	{
		private CustomRichTextBox m_textBox;
		private CustomPanel m_textBoxPanel;

		/// <summary>
		/// Generates a new "copyable" description form and shows it.  The owner should be set to the
		/// calling form - this allows the new form to display over the calling form and makes
		/// it so that when the calling form is closed, the description form
		/// is also closed.  The contents of the form can be copied using ctrl-c.
		/// </summary>
		/// <param name="owner">The owner of this form.</param>
		/// <param name="icon">The icon for the form.</param>
		/// <param name="title">The title for the form.</param>
		/// <param name="contents">The contents of the form.</param>
		public static void Show(Form owner, Icon icon, string title, string contents)
		{
			// Show is modeless, so this method returns at once and the caller gets no result back.
			TextToolForm form = new TextToolForm();
			form.Text = title;
			if (icon != null)
				form.Icon = icon;
			form.m_textBox.Text = contents;
			// Hides OK and renames Cancel, so the single button only closes the viewer; the text
			// box stays read-only from InitializeComponent.
			form.OKButtonVisible = false;
			form.CancelButtonText = "Close";
			form.ShowInTaskbar = true;
			form.ControlBox = true;
			form.MaximizeBox = true;
			form.MinimizeBox = true;
			if (owner != null)
			{
				form.StartPosition = FormStartPosition.CenterParent;
				// An owned form closes with its owner and stays above it; TopMost is copied so
				// that a topmost owner does not cover it.
				owner.AddOwnedForm(form);
				form.TopMost = owner.TopMost;
			}
			form.Show();
		}
		/// <summary>
		/// Generates a new "copyable" description form and shows it.  The owner should be set to the
		/// calling form - this allows the new form to display over the calling form and makes
		/// it so that when the calling form is closed, the description form
		/// is also closed.  The contents of the form can be copied using ctrl-c.
		/// </summary>
		/// <param name="owner">The owner of this form.</param>
		/// <param name="icon">The icon for the form.</param>
		/// <param name="title">The title for the form.</param>
		/// <param name="contents">The contents of the form.</param>
		public static void ShowDialog(Form owner, Icon icon, string title, string contents)
		{
			TextToolForm form = new TextToolForm();
			form.Text = title;
			if (icon != null)
				form.Icon = icon;
			form.m_textBox.Text = contents;
			form.OKButtonVisible = false;
			form.CancelButtonText = "Close";
			if (owner != null)
			{
				form.StartPosition = FormStartPosition.CenterParent;
				owner.AddOwnedForm(form);
				form.TopMost = owner.TopMost;
			}
			// The result is discarded because the text cannot be changed.
			form.ShowDialog();
			form.Dispose();
		}
		/// <summary>
		/// Generates a new "copyable" description form and shows it.  The owner should be set to the
		/// calling form - this allows the new form to display over the calling form and makes
		/// it so that when the calling form is closed, the description form
		/// is also closed.  The contents of the form can be copied using ctrl-c.
		/// </summary>
		/// <param name="owner">The owner of this form.</param>
		/// <param name="icon">The icon for the form.</param>
		/// <param name="title">The title for the form.</param>
		/// <param name="contents">The contents of the form.</param>
		public static DialogResult ShowDialog(Form owner, Icon icon, string title, string contents, out string newContents)
		{
			TextToolForm form = new TextToolForm();
			form.Text = title;
			if (icon != null)
				form.Icon = icon;
			form.m_textBox.Text = contents;
			// Unlike the viewing overloads, the text is editable here and both buttons stay
			// visible.
			form.m_textBox.ReadOnly = false;
			if (owner != null)
			{
				form.StartPosition = FormStartPosition.CenterParent;
				owner.AddOwnedForm(form);
				form.TopMost = owner.TopMost;
			}
			DialogResult result = form.ShowDialog();
			// Any result other than OK, such as Cancel or closing the window, gives an empty
			// string, so callers should check the returned result first.
			newContents = (result == DialogResult.OK ? form.m_textBox.Text : "");
			form.Dispose();
			return result;
		}

		public static DialogResult ShowDialog(Form owner, Icon icon, string title, string[] contents,
			out string[] newContents)
		{
			TextToolForm form = new TextToolForm();
			form.Text = title;
			if (icon != null)
				form.Icon = icon;
			// Each array element becomes one line; when the result is not OK, an empty array is
			// returned.
			form.m_textBox.Lines = contents;
			form.m_textBox.ReadOnly = false;
			if (owner != null)
			{
				form.StartPosition = FormStartPosition.CenterParent;
				owner.AddOwnedForm(form);
				form.TopMost = owner.TopMost;
			}
			DialogResult result = form.ShowDialog();
			newContents = (result == DialogResult.OK ? form.m_textBox.Lines : new string[0]);
			form.Dispose();
			return result;
		}

		/// <summary>
		/// Constructor for the form class.
		/// </summary>
		public TextToolForm()
		{
			InitializeComponent();

		    var appManager = TelriRo.Applications.ApplicationManager.GetBaseInstance();
		    // Size.Empty means no size has been saved yet, so the designer's 592x570 client size
		    // is kept.
		    if (appManager != null && appManager.OptionsBase.TextToolFormSize != Size.Empty)
		    {
                Rectangle workingArea = GetWorkingArea();
                Size newSize = appManager.OptionsBase.TextToolFormSize;
		        // Example: a saved 1600x1200 on a 1366x728 working area becomes 1366x728, so a
		        // size saved on a larger screen still fits.
		        newSize.Width = Math.Min(newSize.Width, workingArea.Width);
                newSize.Height = Math.Min(newSize.Height, workingArea.Height);
                Size = newSize;
		    }

		    FormClosing += TextToolForm_FormClosing;
		}

	    private void TextToolForm_FormClosing(object sender, FormClosingEventArgs e)
	    {
            // Runs on every close, including Cancel, so the next TextToolForm opens at this size.
            var appManager = TelriRo.Applications.ApplicationManager.GetBaseInstance();
            if (appManager != null)
            {
                appManager.OptionsBase.TextToolFormSize = (WindowState == FormWindowState.Normal ? Size : RestoreBounds.Size);
            }
	    }

	    /// <summary>
		/// Initializes the form's components and aesthetic settings.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_textBox = new LanneRia.CustomControls.CustomRichTextBox();
			m_textBoxPanel = new CustomPanel();
			m_textBoxPanel.SuspendLayout();
			this.m_mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.Location = new System.Drawing.Point(0, 518);
			this.m_buttonPanel.Size = new System.Drawing.Size(592, 52);
			// 
			// m_mainPanel
			// 
			this.m_mainPanel.Controls.Add(this.m_textBoxPanel);
			this.m_mainPanel.Size = new System.Drawing.Size(592, 518);
			// 
			// m_textBoxPanel
			// 
			m_textBoxPanel.BorderStyle = BorderStyle.FixedSingle;
            m_textBoxPanel.ControlOptionsOverride = null;
            m_textBoxPanel.Controls.Add(this.m_textBox);
			m_textBoxPanel.Dock = DockStyle.Fill;
			m_textBoxPanel.Location = new System.Drawing.Point(0, 0);
			m_textBoxPanel.Name = "m_textBoxPanel";
			m_textBoxPanel.TabIndex = 0;
		    m_textBoxPanel.Size = new Size(592, 518);
		    m_textBoxPanel.UseWindowBackColor = false;
			// 
			// m_textBox
			// 
			this.m_textBox.BackColor = Color.FromArgb(64, 64, 64);
			this.m_textBox.BorderStyle = BorderStyle.FixedSingle;
			this.m_textBox.Dock = DockStyle.Fill;
			this.m_textBox.ForeColor = Color.Gainsboro;
			this.m_textBox.Location = new System.Drawing.Point(0, 0);
			this.m_textBox.Name = "m_textBox";
			this.m_textBox.ReadOnly = true;
			this.m_textBox.TabIndex = 0;
			this.m_textBox.Text = "";
			this.m_textBox.Size = new Size(592, 518);
			// 
			// TextToolForm
			// 
			this.CancelButtonVisible = true;
			this.ClientSize = new System.Drawing.Size(592, 570);
			this.Name = "TextToolForm";
			this.OKButtonVisible = true;
			m_textBoxPanel.ResumeLayout(false);
			this.m_mainPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
