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
