/*
 * Form with no border, icon or taskbar entry and opacity 0, so it cannot be seen while it is
 * shown. White is also set as its transparency key. Dispose frees the components container when
 * there is one, before the base form is disposed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LanneRia.CustomControls;

namespace LanneRia.Forms
{
	/// <summary>
	/// Summary description for BlankForm.
	/// </summary>
	public class BlankForm : CustomForm
	{
		private System.ComponentModel.IContainer components;

		public BlankForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(165, 51);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BlankForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Opacity = 0;
            this.Text = "Blank";
            this.TransparencyKey = System.Drawing.Color.White;
            this.ResumeLayout(false);
		}
#endregion
	}
}
