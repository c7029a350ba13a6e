/*
 * Shows trace output in two stacked log boxes: the lower one fills the control and is fed by the
 * static Trace2 listener, while the upper one starts at zero height above a splitter. Dragging or
 * double-clicking the splitter opens the upper pane, and positions under 10 pixels collapse and
 * hide it again. The listener subscription made in the constructor is undone in Dispose.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;
using System.Drawing;

using TelriRo;
using TelriRo.Collections.Specialized;
using TelriRo.Diagnostics.Tracing;

using TelriRo.Diagnostics.Reporting;
using TelriRo.Resources;
using LanneRia.Controls;
using TelriRo.Utils;
using LanneRia.CustomControls;

namespace LanneRia.Controls
{
	public class DualLogBox : CustomUserControl
	{
		private System.ComponentModel.IContainer components;
		private CustomPanel m_mainPanel;
		private CustomPanel m_lowerLogPanel;
		private CustomPanel m_upperLogPanel;
		private CustomSplitter m_logSplitter;
		protected LogTextBox m_lowerLogBox;
		protected LogTextBox m_upperLogBox;
		/// <summary>
		/// True while code is already assigning SplitPosition, so SplitterMoved does not assign it
		/// a second time.
		/// </summary>
		private bool m_updatingSplitter;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (this.m_lowerLogBox != null)
				{
					// Trace2.Listener is static, so without this removal the subscription would
					// keep the disposed box reachable and still receiving lines.
					TelriRo.Diagnostics.Trace2.Listener -= new Trace2Listener(this.m_lowerLogBox.WriteLine);
				}
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_mainPanel = new LanneRia.CustomControls.CustomPanel();
			this.m_lowerLogPanel = new LanneRia.CustomControls.CustomPanel();
			this.m_lowerLogBox = new LogTextBox();
			this.m_logSplitter = new LanneRia.CustomControls.CustomSplitter();
			this.m_upperLogPanel = new LanneRia.CustomControls.CustomPanel();
			this.m_upperLogBox = new LogTextBox();
			this.m_mainPanel.SuspendLayout();
			this.m_lowerLogPanel.SuspendLayout();
			this.m_upperLogPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_mainPanel
			// 
			this.m_mainPanel.Controls.Add(this.m_lowerLogPanel);
			this.m_mainPanel.Controls.Add(this.m_logSplitter);
			this.m_mainPanel.Controls.Add(this.m_upperLogPanel);
			this.m_mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_mainPanel.Location = new System.Drawing.Point(0, 0);
			this.m_mainPanel.Name = "m_mainPanel";
			this.m_mainPanel.Size = new System.Drawing.Size(600, 350);
			this.m_mainPanel.TabIndex = 0;
			// 
			// m_lowerLogPanel
			// 
			this.m_lowerLogPanel.Controls.Add(this.m_lowerLogBox);
			this.m_lowerLogPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lowerLogPanel.Location = new System.Drawing.Point(0, 4);
			this.m_lowerLogPanel.Name = "m_lowerLogPanel";
			this.m_lowerLogPanel.Size = new System.Drawing.Size(600, 346);
			this.m_lowerLogPanel.TabIndex = 0;
			// 
			// m_lowerLogBox
			// 
			this.m_lowerLogBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_lowerLogBox.IntegralHeight = false;
			this.m_lowerLogBox.Location = new System.Drawing.Point(0, 0);
			this.m_lowerLogBox.Name = "m_lowerLogBox";
			this.m_lowerLogBox.Size = new System.Drawing.Size(600, 346);
			this.m_lowerLogBox.TabIndex = 0;
			this.m_lowerLogBox.TimeStamps = true;
			this.m_lowerLogBox.TopIndex = 0;
			// 
			// m_logSplitter
			// 
			this.m_logSplitter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(203)))), ((int)(((byte)(203)))));
			this.m_logSplitter.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_logSplitter.Location = new System.Drawing.Point(0, 0);
			this.m_logSplitter.MaintainProportions = false;
			this.m_logSplitter.MinExtra = 57;
			this.m_logSplitter.MinSize = 0;
			this.m_logSplitter.MouseOverHighlight = true;
			this.m_logSplitter.Name = "m_logSplitter";
			this.m_logSplitter.ProportionalSplitPosition = 0;
			this.m_logSplitter.Size = new System.Drawing.Size(600, 4);
			this.m_logSplitter.TabIndex = 2;
			this.m_logSplitter.TabStop = false;
			this.m_logSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.m_logSplitter_SplitterMoved);
			this.m_logSplitter.DoubleClick += new System.EventHandler(this.m_logSplitter_DoubleClick);
			// 
			// m_upperLogPanel
			// 
			this.m_upperLogPanel.Controls.Add(this.m_upperLogBox);
			this.m_upperLogPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_upperLogPanel.Location = new System.Drawing.Point(0, 0);
			this.m_upperLogPanel.Name = "m_upperLogPanel";
			this.m_upperLogPanel.Size = new System.Drawing.Size(600, 0);
			this.m_upperLogPanel.TabIndex = 1;
			// 
			// m_upperLogBox
			// 
			this.m_upperLogBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_upperLogBox.IntegralHeight = false;
			this.m_upperLogBox.Location = new System.Drawing.Point(0, 0);
			this.m_upperLogBox.Name = "m_upperLogBox";
			this.m_upperLogBox.Size = new System.Drawing.Size(600, 0);
			this.m_upperLogBox.TabIndex = 0;
			this.m_upperLogBox.TimeStamps = true;
			this.m_upperLogBox.TopIndex = 0;
			this.m_upperLogBox.VisibleChanged += new System.EventHandler(this.m_upperLogBox_VisibleChanged);
			// 
			// DualLogBox
			// 
			this.Controls.Add(this.m_mainPanel);
			this.Name = "DualLogBox";
			this.Size = new System.Drawing.Size(600, 350);
			this.m_mainPanel.ResumeLayout(false);
			this.m_lowerLogPanel.ResumeLayout(false);
			this.m_upperLogPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Toggles the upper pane: a closed splitter opens to half the main panel height (350 gives
		/// 175), and any other position closes it.
		/// </summary>
		private void m_logSplitter_DoubleClick(object sender, EventArgs e)
		{
			this.m_updatingSplitter = true;
			if (m_logSplitter.SplitPosition == 0)
			{
				m_logSplitter.SplitPosition = m_mainPanel.Height / 2;
			}
			else
			{
				m_logSplitter.SplitPosition = 0;
			}
			this.m_updatingSplitter = false;
		}

		private void m_logSplitter_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// Anything under 10 px counts as closed, so a drag that ends at 7 snaps to 0 and hides
			// the upper box.
			if (m_logSplitter.SplitPosition < 10)
			{
				if (!this.m_updatingSplitter)
				{
					this.m_updatingSplitter = true;
					m_logSplitter.SplitPosition = 0;
					this.m_updatingSplitter = false;
				}
				m_upperLogBox.Visible = false;
			}
			else
			{
				m_upperLogBox.Visible = true;
			}
		}

		private void m_upperLogBox_VisibleChanged(object sender, EventArgs e)
		{
			// Scrolls a newly shown upper box to the lower box's first visible line, so both panes
			// start at the same place.
			if (m_upperLogBox.Visible)
			{
				m_upperLogBox.TopIndex = m_lowerLogBox.TopIndex;
			}
		}

		public DualLogBox()
		{
			InitializeComponent();

			this.MaximumLines = 5000;

			TelriRo.Diagnostics.Trace2.Listener += new Trace2Listener(this.m_lowerLogBox.WriteLine);

			// Each box gets its own menu because every command is bound to that box's ListBox; the
			// flag only picks which menu type is built.
			bool forcemono = TelriRo.Environment2.MonoMacForceX11;

			IActionContextMenu contextMenu;
			if (forcemono)
			{
				contextMenu = new ActionContextMenu();
			}
			else
			{
				contextMenu = new ActionContextMenuStrip();
			}
			contextMenu.AddActionMenuItem(new LanneRia.Commands.ListControlCopy(this.m_lowerLogBox.ListBox), TelriRo.Resources.TelriRoResources.GetIcon("copy_16.ico").ToBitmap(), Keys.C | Keys.Control);
			contextMenu.AddActionMenuItem(new TelriRo.Applications.Commands.ListControlSelectAll(this.m_lowerLogBox.ListBox), Keys.A | Keys.Control);
			contextMenu.AddActionMenuItem(new TelriRo.Applications.Commands.ListControlClearSelection(this.m_lowerLogBox.ListBox), Keys.F12);

			IActionContextMenu upperLogContextMenu;
			if (forcemono)
			{
				upperLogContextMenu = new ActionContextMenu();
			}
			else
			{
				upperLogContextMenu = new ActionContextMenuStrip();
			}
			upperLogContextMenu.AddActionMenuItem(new LanneRia.Commands.ListControlCopy(this.m_upperLogBox.ListBox), TelriRo.Resources.TelriRoResources.GetIcon("copy_16.ico").ToBitmap(), Keys.C | Keys.Control);
			upperLogContextMenu.AddActionMenuItem(new TelriRo.Applications.Commands.ListControlSelectAll(this.m_upperLogBox.ListBox), Keys.A | Keys.Control);
			upperLogContextMenu.AddActionMenuItem(new TelriRo.Applications.Commands.ListControlClearSelection(this.m_upperLogBox.ListBox), Keys.F12);

			m_lowerLogBox.SetContextMenu(contextMenu);
			m_upperLogBox.SetContextMenu(upperLogContextMenu);

			// The upper box has no trace listener of its own; its list is registered with the
			// lower box instead.
			m_lowerLogBox.AddSynchronizeList(m_upperLogBox.ListBox);
			m_lowerLogBox.Focus();
		}

		public void UpdateSplitter()
		{
			// Assigning the current position to itself sends it through the setter again without
			// moving the split.
			m_logSplitter.SplitPosition = m_logSplitter.SplitPosition;
		}

		/// <summary>
		/// Filters and MaxLineSize reach only the lower box, while MaximumLines is set on both
		/// boxes.
		/// </summary>
		public void AddFilter(string filter)
		{
			this.m_lowerLogBox.AddFilter(filter);
		}
		public void ClearFilters()
		{
			this.m_lowerLogBox.ClearFilters();
		}
		#region Public Properties
		public int MaximumLines
		{
			get
			{
				return this.m_lowerLogBox.MaximumLines;
			}
			set
			{
				this.m_lowerLogBox.MaximumLines = value;
				this.m_upperLogBox.MaximumLines = value;
			}
		}
		public int MaxLineSize
		{
			get
			{
				return this.m_lowerLogBox.MaxLineSize;
			}
			set
			{
				this.m_lowerLogBox.MaxLineSize = value;
			}
		}
		#endregion
	}
}
