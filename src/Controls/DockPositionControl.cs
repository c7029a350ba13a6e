/*
 * A 70-by-70 user control that holds one auto-sized, light-gray label placed at (-2, 28); the
 * constructor only lays that label out, and Dispose releases the component container before
 * handing off to the base class.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using LanneRia.CustomControls;

namespace LanneRia.Controls
{
	/// <summary>
	///
	/// Summary description for DockPositionControl.
	/// 
	/// </summary>
	/// 
	public class DockPositionControl : CustomUserControl
	{
        private System.ComponentModel.IContainer components;
        private CustomLabel customLabel1;

        public DockPositionControl()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// 
		/// Clean up any resources being used.
		/// 
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			// The base call runs on both the disposing and the finalizer paths, so the base class
			// always releases its own resources.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		
		/// <summary>
		///
		/// Required method for Designer support - do not modify.
		///  the contents of this method with the code editor.
		/// 
		/// </summary>
		private void InitializeComponent()
		{
            this.customLabel1 = new LanneRia.CustomControls.CustomLabel();
            this.SuspendLayout();
            // 
            // customLabel1
            // 
            this.customLabel1.AutoSize = true;
            this.customLabel1.BackColorOverride = System.Drawing.Color.Empty;
            this.customLabel1.ControlOptionsOverride = null;
            this.customLabel1.ForeColor = System.Drawing.Color.Gainsboro;
            this.customLabel1.ForeColorOverride = System.Drawing.Color.Empty;
            this.customLabel1.Location = new System.Drawing.Point(-2, 28);
            this.customLabel1.Name = "customLabel1";
            this.customLabel1.Size = new System.Drawing.Size(72, 13);
            this.customLabel1.TabIndex = 0;
            this.customLabel1.Text = "customLabel1";
            this.customLabel1.UseWindowBackColor = false;
            // 
            // DockPositionControl
            // 
            this.Controls.Add(this.customLabel1);
            this.Name = "DockPositionControl";
            this.Size = new System.Drawing.Size(70, 70);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
