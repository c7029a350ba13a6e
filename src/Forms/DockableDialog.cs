/*
 * A tool-window dialog that stays on top of other windows and hosts one DockablePanel filling its
 * client area. Assigning DockPanel swaps the hosted panel, and the close handler closes the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanneRia.Controls;
using TelriRo.Applications.Forms;
using System.Drawing;

namespace LanneRia.Forms
{
	public class DockableDialog : MainForm
	{
		private System.ComponentModel.IContainer components;
		private DockablePanel m_dockablePanel;
		private Timer m_dragTimer = new Timer();
		private bool m_dragging = false;
		private int m_mouseDragX;
		private int m_mouseDragY;

		public DockableDialog()
		{
			InitializeComponent();

			TopMost = true;
		}

		public DockablePanel DockPanel
		{
			get { return m_dockablePanel; }
			set
			{
				// Only the previous panel is removed from Controls; this setter does not dispose
				// it.
				if (m_dockablePanel != null)
				{
					Controls.Remove(m_dockablePanel);
				}
				
				m_dockablePanel = value;
				
				Controls.Add(m_dockablePanel);
				m_dockablePanel.Size = ClientSize;
				// Anchoring on all four sides makes the panel follow the dialog as it resizes.
				m_dockablePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				m_dockablePanel.Location = Point.Empty;
				// Close and undock are hidden while the panel is hosted in this dialog.
				m_dockablePanel.ShowCloseAndUndock = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DockableDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(473, 255);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.FormPosition = TelriRo.Applications.Forms.FormPosition.PreserveLocationAndSize;
			this.Name = "DockableDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);

		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			// Closes through the base form's CloseForm method.
			CloseForm();
		}
	}
}
