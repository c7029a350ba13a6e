/*
 * Shows one label that fills its parent, with the text set through the constructor or LabelText.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LanneRia.Controls
{
	/// <summary>
	/// Summary description for WizardLabel.
	/// </summary>
	public class WizardLabel : LanneRia.CustomControls.CustomUserControl
	{
		private System.ComponentModel.IContainer components;
		private LanneRia.CustomControls.CustomLabel m_label;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.m_label = new LanneRia.CustomControls.CustomLabel();
			this.SuspendLayout();
			// 
			// m_label
			// 
			this.m_label.Location = new System.Drawing.Point(0, 8);
			this.m_label.Name = "m_label";
			this.m_label.Size = new System.Drawing.Size(440, 368);
			this.m_label.TabIndex = 0;
			this.m_label.Text = "Label...";

			this.Controls.Add(this.m_label);
			this.Name = "WizardLabel";
			this.Size = new System.Drawing.Size(440, 384);
			this.ResumeLayout(false);
		}

		public WizardLabel()
		{
			InitializeComponent();
			// The right anchor lets the label widen with the control while its height stays fixed,
			// and Dock Fill stretches the control over the parent.
			m_label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			Dock = DockStyle.Fill;
		}

		public WizardLabel(string labelText)
			: this()
		{
			// The chained constructor has already created m_label before this assignment.
			m_label.Text = labelText;
		}

		public string LabelText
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
	}
}
