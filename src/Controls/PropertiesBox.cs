/*
 * A user control with a descriptive label docked at the top and a toolbar-less property grid
 * filling the space below it.
 */
using System.Windows.Forms;

using LanneRia.CustomControls;

namespace LanneRia.Controls
{
	/// <summary>
	/// Summary description for PropertiesBox
	/// </summary>
	public class PropertiesBox : CustomUserControl
	{
		#region Variables

		private System.ComponentModel.IContainer components;
		private LanneRia.CustomControls.CustomLabel m_label;
		private LanneRia.CustomControls.CustomPropertyGrid m_propertyGrid;

		#endregion

		#region Constructor
		public PropertiesBox()
		{
			InitializeComponent();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Setting this only replaces the stored reference; it neither adds the new grid to
		/// Controls nor removes the one InitializeComponent added.
		/// </summary>
		public CustomPropertyGrid PropertyGrid
		{
			get
			{
				return m_propertyGrid;
			}
			set
			{
				m_propertyGrid = value;
			}
		}
		#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_label = new LanneRia.CustomControls.CustomLabel();
			this.m_propertyGrid = new LanneRia.CustomControls.CustomPropertyGrid();
			this.SuspendLayout();
			// 
			// label
			// 
			this.m_label.Dock = DockStyle.Top;
			this.m_label.Location = new System.Drawing.Point(0, 0);
			this.m_label.Name = "m_label";
			this.m_label.Size = new System.Drawing.Size(440, 40);
			this.m_label.TabIndex = 1;
			this.m_label.Text = "Selecting an item on the grid will display a description of its purpose or other useful information about the item in the box below.";
			this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// propertyGrid
			// 
			this.m_propertyGrid.Dock = DockStyle.Fill;
			this.m_propertyGrid.Location = new System.Drawing.Point(0, 40);
			this.m_propertyGrid.Name = "m_propertyGrid";
			this.m_propertyGrid.Size = new System.Drawing.Size(440, 344);
			this.m_propertyGrid.TabIndex = 2;
			this.m_propertyGrid.ToolbarVisible = false;
			//
			// PropertiesBox
			//
			this.Controls.Add(this.m_propertyGrid);
			this.Controls.Add(this.m_label);
			this.Name = "PropertiesBox";
			this.Size = new System.Drawing.Size(440, 384);
			this.ResumeLayout(false);

		}
	}
}
