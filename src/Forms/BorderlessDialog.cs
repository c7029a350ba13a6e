/*
 * Dialog with no border, moved by dragging either of its panels. Mouse down on a panel records the
 * grab point, mouse move shifts the form by the pointer's offset from it, and mouse up ends the
 * drag. The X button calls CloseForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LanneRia.CustomControls;
using TelriRo.Resources;

namespace LanneRia.Forms
{
	/// <summary>
	/// Dialog without a border that can be dragged with the mouse.
	/// </summary>
	public class BorderlessDialog : DialogForm
	{
		private CustomButton closeButton;

		public BorderlessDialog()
		{
			InitializeComponent();
		}

		public BorderlessDialog(double opacity)
			: this()
		{
			Opacity = opacity;
		}

		private void InitializeComponent()
		{
			this.closeButton = new LanneRia.CustomControls.CustomButton();
			this.m_mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.Location = new Point(0, 212);
			this.m_buttonPanel.Size = new Size(190, 40);
			this.m_buttonPanel.MouseMove += new MouseEventHandler(this.DialogMouseMove);
			this.m_buttonPanel.MouseDown += new MouseEventHandler(this.DialogMouseDown);
			this.m_buttonPanel.MouseUp += new MouseEventHandler(this.DialogMouseUp);
			// 
			// m_mainPanel
			// 
			this.m_mainPanel.Controls.Add(this.closeButton);
			this.m_mainPanel.Cursor = Cursors.Arrow;
			this.m_mainPanel.Size = new Size(190, 212);
			this.m_mainPanel.MouseMove += new MouseEventHandler(this.DialogMouseMove);
			this.m_mainPanel.MouseDown += new MouseEventHandler(this.DialogMouseDown);
			this.m_mainPanel.MouseUp += new MouseEventHandler(this.DialogMouseUp);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.closeButton.ControlOptionsOverride = null;
			this.closeButton.FlatStyle = FlatStyle.Standard;
			this.closeButton.Image = null;
			this.closeButton.Location = new Point(169, 1);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(20, 20);
			this.closeButton.TabIndex = 7;
			this.closeButton.Text = "X";
			this.closeButton.UseVisualStyleBackColor = false;
			this.closeButton.Click += new EventHandler(this.closeButton_Click);
			// 
			// BorderlessDialog
			// 
			this.ClientSize = new Size(190, 252);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "BorderlessDialog";
			this.Text = "Filter Form";
			this.m_mainPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private bool isDragging = false;
		private int m_mouseDragX;
		private int m_mouseDragY;
		protected void DialogMouseMove(object sender, MouseEventArgs e)
		{
			if (isDragging)
			{
				// e.X is relative to the panel, which moves with the form, so the offset is the
				// distance to move: grabbed at 10, now at 15, the form moves 5 px right.
				this.Location = new Point(Location.X+(e.X-m_mouseDragX), Location.Y+(e.Y-m_mouseDragY));
			}
		}

		protected void DialogMouseUp(object sender, MouseEventArgs e)
		{
			isDragging = false;
		}
		protected void DialogMouseDown(object sender, MouseEventArgs e)
		{
			isDragging = true;
			m_mouseDragX = e.X;
			m_mouseDragY = e.Y;
		}
		private void closeButton_Click(object sender, System.EventArgs e)
		{
			CloseForm();
		}
	}
}
