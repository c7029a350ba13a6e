/*
 * A base dialog split into a 52-pixel button panel docked at the bottom and a main panel that
 * fills the rest. Both panels are protected, so derived dialogs add their controls to them and
 * resize them. The dialog opens centered on its parent, stays out of the taskbar and has no
 * minimize or maximize box.
 */
using System.Windows.Forms;

using TelriRo.Applications.Forms;

namespace LanneRia.Forms
{
	public class DialogForm : MainForm
	{
		protected Panel m_buttonPanel;
		protected Panel m_mainPanel;
        protected System.ComponentModel.Container m_components;

		public DialogForm()
		{		
			InitializeComponent();	
		}

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (m_components != null)
                    m_components.Dispose();
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// Switches between sizable and fixed tool-window borders; any other border style reads as
		/// false.
		/// </summary>
		public bool Sizable 
		{
			get { return ( FormBorderStyle == FormBorderStyle.SizableToolWindow ); }
			set { FormBorderStyle = value ? FormBorderStyle.SizableToolWindow : FormBorderStyle.FixedToolWindow; }
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_buttonPanel = new System.Windows.Forms.Panel();
			this.m_mainPanel = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_buttonPanel.Location = new System.Drawing.Point(0, 214);
			this.m_buttonPanel.Name = "m_buttonPanel";
			this.m_buttonPanel.Size = new System.Drawing.Size(292, 52);
			this.m_buttonPanel.TabIndex = 0;
			// 
			// m_mainPanel
			// 
			this.m_mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_mainPanel.Location = new System.Drawing.Point(0, 0);
			this.m_mainPanel.Name = "m_mainPanel";
			this.m_mainPanel.Size = new System.Drawing.Size(292, 214);
			this.m_mainPanel.TabIndex = 1;
			// 
			// DialogForm
			// 
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Controls.Add(this.m_mainPanel);
			this.Controls.Add(this.m_buttonPanel);
			this.FormPosition = TelriRo.Applications.Forms.FormPosition.Parent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DialogForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "DialogForm";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
