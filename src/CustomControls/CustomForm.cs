/*
 * Applies the shared ControlColor from CustomControlManager.GetInstance() as the form's background
 * on Load and re-checks it on every Paint, so a changed shared colour appears on the next repaint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
	public class CustomForm : System.Windows.Forms.Form
	{
		public CustomForm() : base()
		{
			this.Load += new EventHandler(this.CustomForm_Load);
			this.Paint += new PaintEventHandler(this.CustomForm_Paint);
		}
		public Rectangle GetWorkingArea()
		{
			// Always the primary screen's area, whichever screen the form is on.
			return Screen.PrimaryScreen.WorkingArea;
		}
		// On Mono each DialogResult set and each Close() closes a modal form at once, so one click
		// can run the closing checks several times; after a refusal the rest of that click is
		// refused quietly, and the cleared DialogResult keeps the dialog open as on Windows.
		private bool m_closeRefused = false;
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (m_closeRefused)
			{
				e.Cancel = true;
				return;
			}
			base.OnClosing(e);
		}
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (m_closeRefused)
			{
				e.Cancel = true;
				return;
			}
			base.OnFormClosing(e);
			if (e.Cancel)
			{
				m_closeRefused = true;
				DialogResult = DialogResult.None;
				BeginInvoke((MethodInvoker)delegate { m_closeRefused = false; });
			}
		}
		private void CustomForm_Load(object sender, EventArgs e)
		{
			CustomControlManager controlManager = CustomControlManager.GetInstance();
			if(this.BackColor != controlManager.CustomControlOptions.ControlColor)
			{
				this.BackColor = controlManager.CustomControlOptions.ControlColor;
			}
		}
		private void CustomForm_Paint(object sender, PaintEventArgs e)
		{
			CustomControlManager controlManager = CustomControlManager.GetInstance();
			// The comparison skips reassigning BackColor when it already matches.
			if(this.BackColor != controlManager.CustomControlOptions.ControlColor)
			{
				this.BackColor = controlManager.CustomControlOptions.ControlColor;
			}
		}
	}
}
