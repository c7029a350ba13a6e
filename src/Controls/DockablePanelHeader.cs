/*
 * Provides the title strip of a dockable panel. Its two buttons relay their clicks through
 * UndockClick and CloseClick. A left-button press followed by a mouse move starts a drag-and-drop
 * that carries the parent panel. The strip also accepts a dragged panel as a drop target and docks
 * it in the parent's middle position. Every drag handler works on the parent panel, which is
 * supplied by the constructor or by UpdateParentDockablePanel. DragOver shows the middle dock
 * marker only for a valid target, and DragLeave and DragDrop hide it again.
 */
using System;
using System.Collections.Generic;
using LanneRia.CustomControls;
using System.Windows.Forms;
using LanneRia.Utils;
using System.ComponentModel;
using System.Drawing;

namespace LanneRia.Controls
{
    public class DockablePanelHeader : CustomUserControl
    {
        /// <summary>
        /// Public delegate fields, raised by the button click handlers with the clicked button as
        /// sender; they stay null until someone subscribes.
        /// </summary>
        public EventHandler UndockClick;
        public EventHandler CloseClick;

        /// <summary>
        /// Set by a left press and cleared by mouse up or by the first move that starts a drag, so
        /// one press starts at most one drag.
        /// </summary>
        private bool m_mouseDown = false;

        CustomButton m_closeButton;
        CustomButton m_undockButton;

        /// <summary>
        /// The drag handlers use this without a null check, so a header built with the
        /// parameterless constructor needs UpdateParentDockablePanel before any drag event arrives.
        /// </summary>
        DockablePanel m_parentDockablePanel;

        private bool m_isDraggable = true;

        private System.ComponentModel.IContainer components;

        #region Construction

        /// <summary>
        /// Chains to the parameterless constructor so the buttons and all handlers are wired before
        /// the parent is stored.
        /// </summary>
        public DockablePanelHeader(DockablePanel parent) : this()
        {
            m_parentDockablePanel = parent;
        }

        public DockablePanelHeader()
        {
            InitializeComponent();

            m_closeButton.Click += new EventHandler(m_closeButton_Click);
            m_undockButton.Click += new EventHandler(m_undockButton_Click);

            MouseDown += new MouseEventHandler(DockablePanelHeader_MouseDown);
            MouseMove += new MouseEventHandler(DockablePanelHeader_MouseMove);
            MouseUp += new MouseEventHandler(DockablePanelHeader_MouseUp);

            // Without AllowDrop the DragOver, DragLeave and DragDrop events below are never
            // raised.
            AllowDrop = true;

            DragOver += new DragEventHandler(DockablePanelHeader_DragOver);
            DragLeave += new EventHandler(DockablePanelHeader_DragLeave);
            DragDrop += new DragEventHandler(DockablePanelHeader_DragDrop);

            DoubleBuffered = true;
        }

        public void UpdateParentDockablePanel(DockablePanel parent)
        {
            m_parentDockablePanel = parent;
        }

        #endregion

        private void DockablePanelHeader_DragDrop(object sender, DragEventArgs e)
        {
            // Clears the marker that DragOver showed before the panel is moved.
            m_parentDockablePanel.HideMiddleDockPosition();

            DockablePanel panel = (DockablePanel)e.Data.GetData(typeof(DockablePanel));

            Console.WriteLine("Removing panel");
            // The dropped panel is removed from its current place first and only then added to the
            // middle of this header's panel.
            panel.Remove();

            Console.WriteLine("Adding panel");
            m_parentDockablePanel.AddDockablePanel(panel, DockablePanelLocation.Middle);

            e.Effect = DragDropEffects.None;
        }

        private void DockablePanelHeader_DragLeave(object sender, EventArgs e)
        {
            m_parentDockablePanel.HideMiddleDockPosition();
        }

        private void DockablePanelHeader_DragOver(object sender, DragEventArgs e)
        {
            // Drag data that is not a DockablePanel is ignored, which leaves the effect at its
            // default.
            if (e.Data.GetData(typeof(DockablePanel)) != null)
            {
                DockablePanel panel = (DockablePanel)e.Data.GetData(typeof(DockablePanel));

                // A panel dragged over its own header falls through with the effect untouched.
                if (panel != m_parentDockablePanel)
                {
                    // Walks up from the parent's container. If the dragged panel is found there,
                    // it is an ancestor, and docking it inside its own descendant is refused. For
                    // example, if panel A holds panel B, dragging A over B's header meets A in B's
                    // chain and gives None.
                    Control c = m_parentDockablePanel.Parent;
                    bool valid = true;

                    while (c != null)
                    {
                        if (c == panel)
                        {
                            valid = false;
                            break;
                        }

                        c = c.Parent;
                    }

                    if (valid)
                    {
                        m_parentDockablePanel.ShowMiddleDockPosition();

                        e.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
            }
        }

        private void DockablePanelHeader_MouseUp(object sender, MouseEventArgs e)
        {
            m_mouseDown = false;
        }

        private void DockablePanelHeader_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_mouseDown && m_isDraggable)
            {
                // Cleared before DoDragDrop so that moves after the drag ends do not start a
                // second one.
                m_mouseDown = false;

                DockablePanel.ShowAllDockPanels = true;
                // DoDragDrop blocks until the drop or the cancel, so every dock panel stays shown
                // for the whole drag.
                DoDragDrop(m_parentDockablePanel, DragDropEffects.Move);
                // Hidden once the drag is over: hiding them changes their border, and Mono then
                // recreates the windows, which loses a drop that has not been delivered yet.
                DockablePanel.ShowAllDockPanels = false;
            }
        }

        private void DockablePanelHeader_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button arms a drag.
            if (e.Button == MouseButtons.Left)
            {
                m_mouseDown = true;
            }
        }

        private void m_undockButton_Click(object sender, EventArgs e)
        {
            if(UndockClick != null)
            {
                UndockClick(sender, e);
            }
        }

        private void m_closeButton_Click(object sender, EventArgs e)
        {
            if(CloseClick != null)
            {
                CloseClick(sender, e);
            }
        }

        /// <summary>
        /// Setting false also hides both buttons; setting true does not show them again.
        /// </summary>
        public bool IsDraggable
        {
            get
            {
                return m_isDraggable;
            }
            set
            {
                m_isDraggable = value;

                if (!value)
                {
                    ShowCloseAndUndock = false;
                }
            }
        }

        public bool ShowCloseAndUndock
        {
            get
            {
                // True only when both buttons are visible.
                return m_closeButton.Visible && m_undockButton.Visible;
            }
            set
            {
                m_closeButton.Visible = value;
                m_undockButton.Visible = value;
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

        /// <summary>
        /// The buttons are anchored top-right at x 275 and 299 in a 323-pixel-wide header, so they
        /// stay at the right edge when the header is resized.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_closeButton = new LanneRia.CustomControls.CustomButton();
            this.m_undockButton = new LanneRia.CustomControls.CustomButton();
            this.SuspendLayout();
            // 
            // m_closeButton
            // 
            this.m_closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_closeButton.ControlOptionsOverride = null;
            this.m_closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_closeButton.Image = null;
            this.m_closeButton.Location = new System.Drawing.Point(299, 0);
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.Size = new System.Drawing.Size(23, 18);
            this.m_closeButton.TabIndex = 0;
            this.m_closeButton.Text = "x";
            this.m_closeButton.UseVisualStyleBackColor = false;
            // 
            // m_undockButton
            // 
            this.m_undockButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_undockButton.ControlOptionsOverride = null;
            this.m_undockButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_undockButton.Image = null;
            this.m_undockButton.Location = new System.Drawing.Point(275, 0);
            this.m_undockButton.Name = "m_undockButton";
            this.m_undockButton.Size = new System.Drawing.Size(23, 18);
            this.m_undockButton.TabIndex = 1;
            this.m_undockButton.Text = "-";
            this.m_undockButton.UseVisualStyleBackColor = false;
            // 
            // DockablePanelHeader
            // 
            this.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.m_undockButton);
            this.Controls.Add(this.m_closeButton);
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Name = "DockablePanelHeader";
            this.Size = new System.Drawing.Size(323, 19);
            this.ResumeLayout(false);

        }
    }
}
