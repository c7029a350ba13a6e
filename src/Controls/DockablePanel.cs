/*
 * Implements a Windows Forms docking panel that holds one content panel, a tab control of child
 * docking panels, or two child docking panels in a split container, and lets the user rearrange
 * them by dragging one panel onto another's edge strips. Every constructed instance joins a static
 * list, so the edge strips of all panels can be shown or hidden together. A drop first detaches
 * the dragged panel with Remove, which can collapse a tab control or splitter and pull the
 * survivor's contents up into its parent. It then calls AddDockablePanel on the target, or on the
 * panel that took over the target's contents. The middle position turns content into tabs, while
 * an edge position moves the current contents into a new child and splits through
 * UseSplitterPanels; undocking moves a panel into a DockableDialog window.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using LanneRia.CustomControls;
using LanneRia.Forms;

namespace LanneRia.Controls
{
	public class DockablePanel : CustomPanel
	{
        /// <summary>
        /// Collapsed thickness of an edge strip, in pixels; it matches the 5-pixel strip sizes set
        /// up in InitializeComponent, and every drop and drag-leave handler restores a strip to
        /// this value.
        /// </summary>
        private const int c_dockPanelSize = 5;
        // A strip under a drag widens to this; its border is not changed, as Mono recreates a window whose
        // border changes and the drag then loses its target.
        private const int c_dockPanelSizeExpanded = 20;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Registry shared by all instances: the constructor adds to it and Dispose removes from
        /// it, and ShowAllDockPanels walks it to toggle every panel's strips at once.
        /// </summary>
        private static List<DockablePanel> m_dockablePanels = new List<DockablePanel>();
        /// <summary>
        /// Set to true by UseSplitterPanels and cleared when Remove(DockablePanel) collapses the
        /// split; it is also copied between panels when contents move.
        /// </summary>
        private bool m_usingSplitter = false;
        /// <summary>
        /// The docking panel that owns this one as a tab or split half; when it is null, Remove
        /// detaches from the plain parent control instead.
        /// </summary>
        private DockablePanel m_parentPanel;
        /// <summary>
        /// The single content panel shown directly in the main area; it is null once the content
        /// has been moved into tabs or a split.
        /// </summary>
        private CustomPanel m_childPanel;
        /// <summary>
        /// Holds either the docking panels wrapped in tab pages or exactly the two halves of a
        /// split, depending on m_usingSplitter. AddDockablePanel can make two panels share this
        /// list instance.
        /// </summary>
        private List<DockablePanel> m_childDockPanels;
        /// <summary>
        /// Non-null only while the contents are split in two; Remove(DockablePanel) uses it to tell
        /// a split parent from a tab parent.
        /// </summary>
        private CustomSplitContainer m_splitContainer;
        /// <summary>
        /// Tab control that hosts the child docking panels when they are tabbed rather than split.
        /// </summary>
        private CustomTabControl m_tabControl;
        /// <summary>
        /// Title bar that raises close and undock clicks; AddDockablePanel can replace it with a
        /// child's header, so the forwarding properties below always act on the current one.
        /// </summary>
        private DockablePanelHeader m_header;
        /// <summary>
        /// Filled area that holds the content panel, tab control or split container; MainControls
        /// exposes its collection.
        /// </summary>
        private CustomPanel m_mainPanel;
        /// <summary>
        /// Edge strips that are drop targets around the main area, hidden until DockPanelsVisible
        /// is set.
        /// </summary>
        private CustomPanel m_rightDockPanel;
        private CustomPanel m_bottomDockPanel;
        private CustomPanel m_leftDockPanel;
        private CustomPanel m_topDockPanel;
        /// <summary>
        /// Marker created lazily by ShowMiddleDockPosition and only hidden afterwards, never
        /// disposed here.
        /// </summary>
        private CustomPanel m_middleDockPanel;
        // The panel that took over this one's contents when a sibling was removed from their split or tabs.
        private DockablePanel m_replacedBy;

		/// <summary>
		/// Builds the child controls, wires drag handling on the four strips and the header clicks,
		/// and registers the panel in the static list.
		/// </summary>
		public DockablePanel()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Created before any Add call, because AddPanel and AddDockablePanel read its Count to
            // choose a branch.
            m_childDockPanels = new List<DockablePanel>();

            // The panel and each strip must allow drops, or WinForms raises no DragEnter or
            // DragDrop on them.
            this.AllowDrop = true;
            m_topDockPanel.AllowDrop = true;

            m_topDockPanel.DragEnter += m_topDockPanel_DragEnter;
            m_topDockPanel.DragLeave += m_topDockPanel_DragLeave;
            m_topDockPanel.DragDrop += m_topDockPanel_DragDrop;

            m_leftDockPanel.AllowDrop = true;
            m_leftDockPanel.DragEnter += m_leftDockPanel_DragEnter;
            m_leftDockPanel.DragLeave += m_leftDockPanel_DragLeave;
            m_leftDockPanel.DragDrop += m_leftDockPanel_DragDrop;

            m_rightDockPanel.AllowDrop = true;
            m_rightDockPanel.DragEnter += m_rightDockPanel_DragEnter;
            m_rightDockPanel.DragLeave += m_rightDockPanel_DragLeave;
            m_rightDockPanel.DragDrop += m_rightDockPanel_DragDrop;

            m_bottomDockPanel.AllowDrop = true;
            m_bottomDockPanel.DragEnter += m_bottomDockPanel_DragEnter;
            m_bottomDockPanel.DragLeave += m_bottomDockPanel_DragLeave;
            m_bottomDockPanel.DragDrop += m_bottomDockPanel_DragDrop;

            // Closing detaches the panel, while undocking detaches it and reopens it in its own
            // dialog.
            m_header.CloseClick += m_header_CloseClick;
            m_header.UndockClick += m_header_UndockClick;
			
            // Registration is undone only in Dispose, so an undisposed panel stays in the static
            // list.
            DockablePanels.Add( this );
		}

        /// <summary>
        /// Unsubscribes exactly the handlers the constructor attached, from the strips and from the
        /// header currently held in m_header.
        /// </summary>
        public void DisconnectAllEventHandlers()
        {
            m_topDockPanel.DragEnter -= m_topDockPanel_DragEnter;
            m_topDockPanel.DragLeave -= m_topDockPanel_DragLeave;
            m_topDockPanel.DragDrop -= m_topDockPanel_DragDrop;

            m_leftDockPanel.DragEnter -= m_leftDockPanel_DragEnter;
            m_leftDockPanel.DragLeave -= m_leftDockPanel_DragLeave;
            m_leftDockPanel.DragDrop -= m_leftDockPanel_DragDrop;

            m_rightDockPanel.DragEnter -= m_rightDockPanel_DragEnter;
            m_rightDockPanel.DragLeave -= m_rightDockPanel_DragLeave;
            m_rightDockPanel.DragDrop -= m_rightDockPanel_DragDrop;

            m_bottomDockPanel.DragEnter -= m_bottomDockPanel_DragEnter;
            m_bottomDockPanel.DragLeave -= m_bottomDockPanel_DragLeave;
            m_bottomDockPanel.DragDrop -= m_bottomDockPanel_DragDrop;

            m_header.CloseClick -= m_header_CloseClick;
            m_header.UndockClick -= m_header_UndockClick;
        }

        /// <summary>
        /// Exposes the shared static list to derived classes; it is the same list instance for
        /// every panel.
        /// </summary>
        protected static List<DockablePanel> DockablePanels
        {
            get { return m_dockablePanels; }
        }

        /// <summary>
        /// Getter: reports the first registered panel's strip visibility only when more than one
        /// panel exists, and false with zero or one. Setter: applies the value to every registered
        /// panel.
        /// </summary>
        public static bool ShowAllDockPanels
        {
            get
            {
                if (m_dockablePanels.Count > 1)
                {
                    return m_dockablePanels[0].DockPanelsVisible;
                }
                else return false;
            }
            set
            {                
                // Layout is suspended on all panels before any change and resumed only after all
                // have changed, so no panel lays out against a half-updated set of neighbours.
                foreach (DockablePanel panel in m_dockablePanels)
                {
                    panel.SuspendLayout();
                }
                foreach (DockablePanel panel in m_dockablePanels)
                {
                    panel.DockPanelsVisible = value;
                }
                foreach (DockablePanel panel in m_dockablePanels)
                {
                    panel.ResumeLayout();
                }
            }
        }

        /// <summary>
        /// Closing simply detaches the panel through Remove; it is not disposed here.
        /// </summary>
        private void m_header_CloseClick(object sender, EventArgs e)
        {
            this.Remove();
        }

        /// <summary>
        /// Detaches the panel from its current place, then hosts it in a new floating dialog placed
        /// under the mouse cursor.
        /// </summary>
        private void m_header_UndockClick(object sender, EventArgs e)
        {
            // Removal must come first, because a panel can belong to only one parent control and
            // Remove also collapses the old tab or split parent.
            this.Remove();
            DockableDialog dockPanel = new DockableDialog();
            dockPanel.DockPanel = this;            
            // With the owner cleared, a later Remove takes the branch that pulls the panel out of
            // its parent control and closes the DockableDialog that holds it.
            ParentDockablePanel = null;            
            dockPanel.ShowForm();
            // Centres the dialog horizontally on the cursor and puts its top 5 pixels above it;
            // for example, a cursor at (800, 300) and a 400-pixel-wide dialog give a location of
            // (600, 295).
            dockPanel.Location = new Point(Cursor.Position.X - dockPanel.Width/2, Cursor.Position.Y - 5);
        }

        /// <summary>
        /// Docks the dragged panel below this one. The same steps repeat for the other three
        /// strips, differing only in location and in which dimension is reset.
        /// </summary>
        void m_bottomDockPanel_DragDrop(object sender, DragEventArgs e)
        {
            Console.WriteLine("DragDrop");
            // Drops whose data holds no DockablePanel change no layout; they only reset the strip.
            if (e.Data.GetData(typeof(DockablePanel)) != null)
            {
                DockablePanel panel = ((DockablePanel)(e.Data.GetData(typeof(DockablePanel))));
                // Refuses to drop a panel onto itself, or onto a panel nested inside it, which
                // would make a control its own ancestor.
                if (panel != this && !panel.IsParent(this))
                {
                    // The null-coalescing target is evaluated after this Remove. Removing the
                    // dragged panel can collapse a shared tab or split parent and move this
                    // panel's contents into its parent, which sets m_replacedBy, so the drop goes
                    // to whichever panel now holds the contents.
                    panel.Remove();
                    (m_replacedBy ?? this).AddDockablePanel(panel, DockablePanelLocation.Bottom);
                }
            }        

            // Collapses the strip back to its resting thickness whether or not anything was
            // docked; the border is reset as well.
            m_bottomDockPanel.Height = c_dockPanelSize;
            m_bottomDockPanel.BorderStyle = BorderStyle.None;
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Shrinks the strip again once the drag leaves it without dropping.
        /// </summary>
        void m_bottomDockPanel_DragLeave(object sender, EventArgs e)
        {
            Console.WriteLine("DragLeave");            
            m_bottomDockPanel.Height = c_dockPanelSize;
            m_bottomDockPanel.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Accepts a move only for a DockablePanel that is neither this panel nor an ancestor of
        /// it, and widens the strip to mark the target.
        /// </summary>
        void m_bottomDockPanel_DragEnter(object sender, DragEventArgs e)
        {
            Console.WriteLine("DragEnter");
            // For other data the effect is not set here, so the event's initial value stands.
            if (e.Data.GetData(typeof(DockablePanel)) != null)
            {
                DockablePanel panel = ((DockablePanel)(e.Data.GetData(typeof(DockablePanel))));
                if (panel != this && !panel.IsParent(this))
                {
                    e.Effect = DragDropEffects.Move;
                    
                    // Only the height changes on hover, and the border stays as it was.
                    m_bottomDockPanel.Height = c_dockPanelSizeExpanded;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }        
        }

        /// <summary>
        /// Docks the dragged panel to the right of this one, with the same checks and reset as the
        /// bottom strip.
        /// </summary>
        void m_rightDockPanel_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(DockablePanel)) != null)
            {
                DockablePanel panel = ((DockablePanel)(e.Data.GetData(typeof(DockablePanel))));
                if (panel != this && !panel.IsParent(this))
                {
                    // Remove must run before the target is chosen; see the bottom-strip drop for
                    // the reason.
                    panel.Remove();
                    (m_replacedBy ?? this).AddDockablePanel(panel, DockablePanelLocation.Right);
                }
            }            

            m_rightDockPanel.Width = c_dockPanelSize;
            m_rightDockPanel.BorderStyle = BorderStyle.None;
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Shrinks the right strip back to its collapsed width when the drag leaves.
        /// </summary>
        void m_rightDockPanel_DragLeave(object sender, EventArgs e)
        {
            m_rightDockPanel.Width = c_dockPanelSize;
            m_rightDockPanel.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Widens the right strip to mark a valid target; self and ancestor drops are refused.
        /// </summary>
        void m_rightDockPanel_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(DockablePanel)) != null)
            {
                DockablePanel panel = ((DockablePanel)(e.Data.GetData(typeof(DockablePanel))));
                if (panel != this && !panel.IsParent(this))
                {
                    e.Effect = DragDropEffects.Move;

                    m_rightDockPanel.Width = c_dockPanelSizeExpanded;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Docks the dragged panel to the left of this one, following the same steps as the other
        /// strips.
        /// </summary>
        void m_leftDockPanel_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(DockablePanel)) != null)
            {
                DockablePanel panel = ((DockablePanel)(e.Data.GetData(typeof(DockablePanel))));
                if (panel != this && !panel.IsParent(this))
                {
                    panel.Remove();
                    (m_replacedBy ?? this).AddDockablePanel(panel, DockablePanelLocation.Left);
                }
            }            

            m_leftDockPanel.Width = c_dockPanelSize;
            m_leftDockPanel.BorderStyle = BorderStyle.None;
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Shrinks the left strip back to its collapsed width when the drag leaves.
        /// </summary>
        void m_leftDockPanel_DragLeave(object sender, EventArgs e)
        {
            m_leftDockPanel.Width = c_dockPanelSize;
            m_leftDockPanel.BorderStyle = BorderStyle.None;
        }


        /// <summary>
        /// Widens the left strip to mark a valid target; self and ancestor drops are refused.
        /// </summary>
        void m_leftDockPanel_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(DockablePanel)) != null)
            {
                DockablePanel panel = ((DockablePanel)(e.Data.GetData(typeof(DockablePanel))));
                if (panel != this && !panel.IsParent(this))
                {
                    e.Effect = DragDropEffects.Move;

                    m_leftDockPanel.Width = c_dockPanelSizeExpanded;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Docks the dragged panel above this one, printing the whole control tree to the console
        /// before removal, after removal and after docking.
        /// </summary>
        void m_topDockPanel_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(DockablePanel)) != null)
            {
                DockablePanel panel = ((DockablePanel)(e.Data.GetData(typeof(DockablePanel))));
                if (panel != this && !panel.IsParent(this))
                {
                    // ParentWalk climbs to the top-level control, so each print shows the full
                    // tree at that moment.
                    ParentWalk(this);
                    Console.WriteLine("Removing panel");
                    panel.Remove();
                    ParentWalk(this);
                    Console.WriteLine("Adding panel to top");
                    (m_replacedBy ?? this).AddDockablePanel(panel, DockablePanelLocation.Top);
                    ParentWalk(this);
                }
            }            

            m_topDockPanel.Height = c_dockPanelSize;
            m_topDockPanel.BorderStyle = BorderStyle.None;
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Shrinks the top strip back to its collapsed height when the drag leaves.
        /// </summary>
        void m_topDockPanel_DragLeave(object sender, EventArgs e)
        {
            m_topDockPanel.Height = c_dockPanelSize;
            m_topDockPanel.BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Widens the top strip to mark a valid target; self and ancestor drops are refused.
        /// </summary>
        void m_topDockPanel_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetData(typeof(DockablePanel)) != null)
            {
                DockablePanel panel = ((DockablePanel)(e.Data.GetData(typeof(DockablePanel))));
                if (panel != this && !panel.IsParent(this))
                {
                    e.Effect = DragDropEffects.Move;

                    m_topDockPanel.Height = c_dockPanelSizeExpanded;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Returns true when the given panel is this panel, or when this panel is one of its parent
        /// controls at any depth.
        /// </summary>
        private bool IsParent(DockablePanel panel)
        {
            bool parent = false;
            if (panel != this)
            {
                // Walks the ordinary Control.Parent chain rather than ParentDockablePanel, so tab
                // pages, split panels and the main panel in between are crossed too.
                for (Control control = panel.Parent; control != null; control = control.Parent)
                {
                    if (control == this)
                    {
                        parent = true;
                        break;
                    }
                }
            }
            else
            {
                // A panel counts as its own parent here, so callers need no separate identity
                // check.
                parent = true;
            }
            return parent;
        }

        /// <summary>
        /// Places a 50-by-50 bordered marker and brings it to the front, creating it on the first
        /// call and moving and reshowing it on later calls.
        /// </summary>
        public void ShowMiddleDockPosition()
        {
            // On the first call the marker is added to the top-level control when there is one, so
            // it can be drawn over sibling panels.
            if (m_middleDockPanel == null)
            {
                m_middleDockPanel = new CustomPanel();
                m_middleDockPanel.Size = new Size(50, 50);                                
                m_middleDockPanel.BorderStyle = BorderStyle.FixedSingle;
                if (TopLevelControl != null)
                {
                    TopLevelControl.Controls.Add(m_middleDockPanel);
                    // The offset is Location plus half this panel's size minus half the marker's.
                    // For example, a 440-by-384 panel at (100, 40) gives (295, 207), which is then
                    // mapped through screen coordinates into the top-level control's client
                    // coordinates.
                    m_middleDockPanel.Location = TopLevelControl.PointToClient(PointToScreen(new Point(
                        Location.X + Width / 2 - m_middleDockPanel.Width / 2,
                        Location.Y + Height / 2 - m_middleDockPanel.Height / 2)));
                }
                else
                {
                    this.Controls.Add(m_middleDockPanel);
                    m_middleDockPanel.Location = new Point(
                        Location.X + Width / 2 - m_middleDockPanel.Width / 2,
                        Location.Y + Height / 2 - m_middleDockPanel.Height / 2);
                }
            }
            else
            {
                // Later calls only recompute the position with the same arithmetic; the marker's
                // parent control stays the one chosen on creation.
                if (TopLevelControl != null)
                {
                    m_middleDockPanel.Location = TopLevelControl.PointToClient(PointToScreen(new Point(
                        Location.X + Width / 2 - m_middleDockPanel.Width / 2,
                        Location.Y + Height / 2 - m_middleDockPanel.Height / 2)));
                }
                else
                {
                    m_middleDockPanel.Location = new Point(
                        Location.X + Width / 2 - m_middleDockPanel.Width / 2,
                        Location.Y + Height / 2 - m_middleDockPanel.Height / 2);
                }
                m_middleDockPanel.Visible = true;
            }
            // Keeps the marker above controls added after it.
            m_middleDockPanel.BringToFront();
        }

        /// <summary>
        /// Hides the marker if one has been created; calling this before ShowMiddleDockPosition
        /// does nothing.
        /// </summary>
        public void HideMiddleDockPosition()
        {
            if (m_middleDockPanel != null)
            {
                m_middleDockPanel.Visible = false;
            }
        }

        /// <summary>
        /// Shows or hides all four edge strips together and gives the panel a single-line border
        /// while they are shown.
        /// </summary>
        public bool DockPanelsVisible
        {
            get
            {
                // Only the bottom strip is read, because the setter keeps all four strips in step.
                return m_bottomDockPanel.Visible;
            }
            set
            {
                m_leftDockPanel.Visible = value;
                m_topDockPanel.Visible = value;
                m_rightDockPanel.Visible = value;
                m_bottomDockPanel.Visible = value;
                if (!value)
                {
                    this.BorderStyle = BorderStyle.None;
                }
                else
                {
                    this.BorderStyle = BorderStyle.FixedSingle;
                }
            }
        }

        /// <summary>
        /// True while the contents are the two halves of a split container rather than a single
        /// panel or tabs.
        /// </summary>
        public bool IsUsingSplitterPanels
        {
            get { return m_usingSplitter; }
        }

        /// <summary>
        /// Returns the directly hosted content panel, which is null once the contents are tabbed or
        /// split.
        /// </summary>
        public CustomPanel GetChildPanel()
        {
            return m_childPanel;
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers such as AddDockablePanel can adopt
        /// or modify it.
        /// </summary>
        public List<DockablePanel> GetChildDockPanels()
        {
            return m_childDockPanels;
        }

        /// <summary>
        /// Detaches this panel from whatever holds it. A docking parent collapses its own layout;
        /// otherwise the panel leaves its parent control, and a DockableDialog host is closed.
        /// </summary>
        public void Remove()
        {
            if (m_parentPanel != null)
            {
                m_parentPanel.Remove(this);
            }
            else
            {
                // Assumes a parent control exists; only an exact DockableDialog type closes the
                // window, not a subclass.
                Control parent = Parent;
                parent.Controls.Remove(this);
                if (parent.GetType() == typeof(LanneRia.Forms.DockableDialog))
                {
                    ((LanneRia.Forms.DockableDialog)parent).CloseForm();
                }
            }
        }

        /// <summary>
        /// Takes a child out of this panel's tabs or split and collapses the layout when only one
        /// child is left. The survivor is re-added at Middle, which adopts its header and contents
        /// into this panel.
        /// </summary>
        public void Remove(DockablePanel childToRemove)
        {
            // A child that is not in m_childDockPanels matches neither branch and is ignored.
            if (m_splitContainer == null && m_childDockPanels.Contains(childToRemove))
            {                
                m_childDockPanels.Remove(childToRemove);
                // In the tab case the child's parent control is its tab page, so removing that
                // page removes the tab.
                m_tabControl.Controls.Remove(childToRemove.Parent);
                // With one tab left, the tab control is torn down. Emptying the list first sends
                // the survivor down the replace branch of AddDockablePanel.
                if (1 == m_childDockPanels.Count)
                {
                    DockablePanel newChildPanel = m_childDockPanels[0];
                    m_tabControl.Controls.Remove(newChildPanel.Parent);
                    MainControls.Remove(m_tabControl);
                    m_tabControl = null;
                    m_childDockPanels.Remove(newChildPanel);                    
                    this.AddDockablePanel(newChildPanel, DockablePanelLocation.Middle);
                }
            }
            else if (m_splitContainer != null && m_childDockPanels.Contains(childToRemove))
            {
                // Only the removed half is taken out; the survivor is moved when its contents are
                // adopted below.
                if (m_splitContainer.Panel1.Controls.Contains(childToRemove))
                {
                    m_splitContainer.Panel1.Controls.Remove(childToRemove);
                }
                else if (m_splitContainer.Panel2.Controls.Contains(childToRemove))
                {
                    m_splitContainer.Panel2.Controls.Remove(childToRemove);
                }
                // Dropping the splitter and clearing the list leaves one entry, the other half,
                // since a split always has two.
                MainControls.Remove(m_splitContainer);
                m_splitContainer = null;
                m_childDockPanels.Remove(childToRemove);
                DockablePanel newChildPanel = m_childDockPanels[0];
                m_childDockPanels.Remove(newChildPanel);
                // Re-showing this header first matters, because the Middle replace branch shows
                // the adopted header only if this one is visible and the survivor is not itself
                // split.
                m_header.Visible = true;
                m_usingSplitter = false;
                this.AddDockablePanel(newChildPanel, DockablePanelLocation.Middle);
            }
        }

        /// <summary>
        /// The collection of the inner fill panel, not of the DockablePanel itself, which also
        /// holds the header and edge strips.
        /// </summary>
        public Control.ControlCollection MainControls
        {
            get
            {
                return m_mainPanel.Controls;
            }
        }

        /// <summary>
        /// The owning docking panel used by Remove; it is set by the Add methods and
        /// UseSplitterPanels and cleared on undock.
        /// </summary>
        public DockablePanel ParentDockablePanel
        {
            get
            {
                return m_parentPanel;
            }
            set
            {
                m_parentPanel = value;
            }
        }

        /// <summary>
        /// Adds a plain content panel. At Middle it becomes the content, or a new tab once content
        /// exists; any edge location wraps it in a new DockablePanel and docks that through
        /// AddDockablePanel.
        /// </summary>
        public void AddPanel(CustomPanel newPanel, DockablePanelLocation location)
        {
            // Layout stays suspended across the whole rearrangement and resumes with a forced
            // layout at the end.
            SuspendLayout();
            switch (location)
            {
                case DockablePanelLocation.Middle:
                    // The first content panel fills the main area directly, with no tabs or
                    // wrapper.
                    if (m_childPanel == null && m_childDockPanels.Count == 0)
                    {
                        newPanel.Dock = DockStyle.Fill;
                        m_childPanel = newPanel;
                        MainControls.Add(newPanel);
                    }
                    else
                    {                        
                        // When a single content panel exists, it is first moved into a wrapping
                        // DockablePanel on tab page A, which turns the main area into a tab
                        // control.
                        if (m_childDockPanels.Count == 0)
                        {
                            m_tabControl = new CustomTabControl();
                            MainControls.Remove(m_childPanel);
                            CustomTabPage tabPageA = new CustomTabPage(m_childPanel.Name);
                            DockablePanel newChildPanelA = new DockablePanel();
                            newChildPanelA.Name = m_childPanel.Name;
                            newChildPanelA.AddPanel(m_childPanel, DockablePanelLocation.Middle);
                            tabPageA.Controls.Add(newChildPanelA);
                            m_tabControl.Controls.Add(tabPageA);
                            MainControls.Add(m_tabControl);
                            m_tabControl.Size = Size;
                            m_tabControl.Dock = DockStyle.Fill;
                            newChildPanelA.Size = tabPageA.Size;
                            newChildPanelA.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                            newChildPanelA.ParentDockablePanel = this;
                            m_childDockPanels.Add(newChildPanelA);
                            m_childPanel = null;
                        }
                        // Without a split, the new panel gets its own wrapping DockablePanel on a
                        // new tab page.
                        if (!m_usingSplitter)
                        {
                            CustomTabPage tabPageB = new CustomTabPage(newPanel.Name);
                            DockablePanel newChildPanelB = new DockablePanel();
                            newChildPanelB.Name = newPanel.Name;
                            newChildPanelB.AddPanel(newPanel, DockablePanelLocation.Middle);
                            tabPageB.Controls.Add(newChildPanelB);
                            m_tabControl.Controls.Add(tabPageB);                            
                            newChildPanelB.Size = tabPageB.Size;
                            newChildPanelB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                            newChildPanelB.ParentDockablePanel = this;
                            m_childDockPanels.Add(newChildPanelB);
                        }
                        else
                        {                                                        
                            // With a split, the new panel is wrapped and forwarded to the half in
                            // Panel1, which adds it at its own Middle position.
                            DockablePanel newChildPanel = new DockablePanel();
                            newChildPanel.AddPanel( newPanel, DockablePanelLocation.Middle );
                            newChildPanel.Name = newPanel.Name;
                            ((DockablePanel)m_splitContainer.Panel1.Controls[0]).AddDockablePanel( newChildPanel, DockablePanelLocation.Middle );
                        }
                    }
                    break;
                // Edge locations always go through a wrapper, so that AddDockablePanel has a
                // DockablePanel to split against.
                default:
                    DockablePanel dockPanel = new DockablePanel();
                    dockPanel.AddPanel(newPanel, DockablePanelLocation.Middle);
                    dockPanel.Name = newPanel.Name;
                    this.AddDockablePanel(dockPanel, location);
                    break;
            }
            ResumeLayout(true);
        }

        /// <summary>
        /// Docks another DockablePanel into this one. Middle either replaces this panel's empty
        /// contents with newPanel's or adds newPanel's contents as tabs; an edge location moves the
        /// current contents into a new child and splits.
        /// </summary>
        public void AddDockablePanel(DockablePanel newPanel, DockablePanelLocation location)
        {
            SuspendLayout();
            switch (location)
            {
                case DockablePanelLocation.Middle:
                    // An empty panel takes newPanel's place: it adopts its header, main controls
                    // and child state, so newPanel is left as an empty shell.
                    if (m_childPanel == null && m_childDockPanels.Count == 0)
                    {
                        Console.WriteLine("Replacing root dock panel");
                        // The adopted header keeps this panel's drag and button settings, and
                        // stays hidden if newPanel is a split, whose halves have their own
                        // headers.
                        newPanel.m_header.IsDraggable = m_header.IsDraggable;
                        newPanel.m_header.ShowCloseAndUndock = m_header.ShowCloseAndUndock;
                        newPanel.m_header.Visible = m_header.Visible && !newPanel.m_usingSplitter;
                        // Swaps the headers in this panel's control collection; this panel's
                        // previous header is dropped from view.
                        Controls.Remove(m_header);
                        Controls.Add(newPanel.m_header);
                        m_header = newPanel.m_header;
                        // The adopted header still raises events into newPanel, so its handlers
                        // are rewired to this panel's close and undock.
                        m_header.CloseClick -= newPanel.m_header_CloseClick;
                        m_header.UndockClick -= newPanel.m_header_UndockClick;
                        m_header.CloseClick += m_header_CloseClick;
                        m_header.UndockClick += m_header_UndockClick;
                        m_header.UpdateParentDockablePanel(this);
                        // Moves newPanel's main controls into this panel's main area, sized to
                        // fill the client area from its origin.
                        foreach (Control control in newPanel.MainControls)
                        {
                            MainControls.Add(control);
                            control.Size = ClientSize;
                            control.Location = Point.Empty;
                        }
                        // Child state is copied by reference, so both panels share the same child
                        // list; the children are then re-pointed at this panel.
                        m_childPanel = newPanel.GetChildPanel();
                        m_childDockPanels = newPanel.GetChildDockPanels();
                        m_splitContainer = newPanel.m_splitContainer;
                        m_tabControl = newPanel.m_tabControl;
                        m_usingSplitter = newPanel.m_usingSplitter;
                        foreach (DockablePanel child in m_childDockPanels)
                        {
                            child.ParentDockablePanel = this;
                        }
                        // Later drops on newPanel's strips are redirected here through
                        // m_replacedBy.
                        newPanel.m_replacedBy = this;
                    }
                    else
                    {
                        // A single content panel is first moved into a new tab, as in AddPanel.
                        // This is skipped when newPanel is split, since a split's contents replace
                        // the main area instead.
                        if (m_childDockPanels.Count == 0 && !newPanel.IsUsingSplitterPanels && m_childPanel != null)
                        {
                            Console.WriteLine("Creating tab control");
                            m_tabControl = new CustomTabControl();
                            MainControls.Remove(m_childPanel);
                            CustomTabPage tabPageA = new CustomTabPage(m_childPanel.Name);
                            DockablePanel newChildPanelA = new DockablePanel();
                            newChildPanelA.Name = m_childPanel.Name;
                            newChildPanelA.AddPanel(m_childPanel, DockablePanelLocation.Middle);
                            tabPageA.Controls.Add(newChildPanelA);
                            m_tabControl.Controls.Add(tabPageA);
                            MainControls.Add(m_tabControl);
                            m_tabControl.Size = Size;
                            m_tabControl.Dock = DockStyle.Fill;
                            newChildPanelA.Size = tabPageA.Size;
                            newChildPanelA.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                            newChildPanelA.ParentDockablePanel = this;
                            m_childDockPanels.Add(newChildPanelA);
                            m_childPanel = null;
                        }
                        // newPanel's children go in by one of two routes: tabbed children each
                        // become a new tab here, while a split's controls replace this main area
                        // along with its child list.
                        if (newPanel.GetChildDockPanels().Count > 0)
                        {
                            if (!newPanel.IsUsingSplitterPanels)
                            {
                                Console.WriteLine("Adding a new tab page");
                                foreach (DockablePanel dockedPanel in newPanel.GetChildDockPanels())
                                {
                                    CustomTabPage tabPageB = new CustomTabPage(newPanel.Name);
                                    tabPageB.Controls.Add(dockedPanel);
                                    tabPageB.Text = dockedPanel.Name;
                                    m_tabControl.Controls.Add(tabPageB);
                                    
                                    dockedPanel.Size = tabPageB.Size;
                                    dockedPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                                    dockedPanel.ParentDockablePanel = this;
                                    m_childDockPanels.Add(dockedPanel);
                                }                                                                
                            }
                            else
                            {
                                // Moves the split container and takes over newPanel's child list;
                                // the halves' ParentDockablePanel is not updated here.
                                Console.WriteLine("Doing something with a splitter");
                                foreach (Control control in newPanel.MainControls)
                                {
                                    MainControls.Add(control);
                                    control.Size = ClientSize;
                                    control.Location = Point.Empty;
                                }
                                // Clears newPanel's main collection after the move.
                                newPanel.MainControls.Clear();
                                m_childDockPanels = newPanel.GetChildDockPanels();
                            }
                        }
                        else if (newPanel.GetChildPanel() != null)
                        {
                            Console.WriteLine("Not sure what this is for");
                            // A newPanel with only a content panel has that panel rewrapped in a
                            // fresh DockablePanel on a new tab.
                            CustomPanel newChildPanelX = newPanel.GetChildPanel();
                            CustomTabPage tabPageB = new CustomTabPage(newChildPanelX.Name);
                            DockablePanel newChildPanelB = new DockablePanel();
                            newChildPanelB.Name = newChildPanelX.Name;
                            newChildPanelB.Size = tabPageB.Size;
                            newChildPanelB.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                            newChildPanelB.AddPanel(newChildPanelX, DockablePanelLocation.Middle);
                            newChildPanelB.ParentDockablePanel = this;
                            tabPageB.Controls.Add(newChildPanelB);
                            m_tabControl.Controls.Add(tabPageB);
                            m_childDockPanels.Add(newChildPanelB);
                        }
                    }
                    break;
                // Edge locations: the current contents move into a new DockablePanel, and this
                // panel becomes a split holding that panel and newPanel.
                default:
                    Console.WriteLine("Creating a splitter");
                    // The new holder gets this panel's client size, so moved controls keep their
                    // dimensions.
                    DockablePanel panel = new DockablePanel();
                    panel.ClientSize = ClientSize;
                    foreach (Control control in this.MainControls)
                    {
                        panel.MainControls.Add(control);
                        control.Size = panel.ClientSize;
                        control.Location = Point.Empty;
                    }
                    // This clears the main area after the move, so this panel's own main
                    // collection is left empty.
                    this.MainControls.Clear();
                    // Child state moves by reference to the holder, whose header is hidden if the
                    // moved contents were split.
                    panel.m_childPanel = m_childPanel;
                    panel.m_childDockPanels = this.m_childDockPanels;
                    panel.m_splitContainer = m_splitContainer;
                    panel.m_tabControl = m_tabControl;
                    panel.m_usingSplitter = m_usingSplitter;
                    panel.m_header.Visible = !m_usingSplitter;
                    foreach (DockablePanel child in panel.m_childDockPanels)
                    {
                        child.ParentDockablePanel = panel;
                    }
                    // This panel is reset to an empty state, with a fresh list, before
                    // UseSplitterPanels refills it with exactly two halves.
                    this.m_splitContainer = null;
                    this.m_tabControl = null;
                    this.m_childPanel = null;
                    this.m_childDockPanels = new List<DockablePanel>();
                    // Right and Bottom put the existing contents first and newPanel second; Left
                    // and Top reverse the order. Vertical orientation places the halves side by
                    // side, and Horizontal stacks them.
                    switch (location)
                    {
                        case DockablePanelLocation.Right:
                            UseSplitterPanels(panel, newPanel, Orientation.Vertical);
                            break;
                        case DockablePanelLocation.Left:
                            UseSplitterPanels(newPanel, panel, Orientation.Vertical);
                            break;
                        case DockablePanelLocation.Bottom:
                            UseSplitterPanels(panel, newPanel, Orientation.Horizontal);
                            break;
                        case DockablePanelLocation.Top:
                            UseSplitterPanels(newPanel, panel, Orientation.Horizontal);
                            break;
                    }
                    break;
            }
            // The forced layout applies the sizes and docking set while layout was suspended.
            ResumeLayout(true);
        }

        /// <summary>
        /// Climbs from the control to its topmost ancestor and prints that ancestor's whole
        /// subtree; a control with no parent prints nothing.
        /// </summary>
        public static void ParentWalk(Control control)
        {
            Control current = control;
            Control rootParent = null;
            while (current.Parent != null)
            {
                rootParent = current.Parent;
                current = current.Parent;
            }
            if (rootParent != null)
            {
                ChildWalk(rootParent, 0);
            }
        }

        /// <summary>
        /// Prints the type name of each control under the parent, recursing so that each level is
        /// indented two more spaces than its parent.
        /// </summary>
        public static void ChildWalk(Control parent, int spaces)
        {
            foreach (Control child in parent.Controls)
            {
                string space = "";
                while (space.Length < spaces)
                {
                    space += " ";
                }
                Console.WriteLine(space + child.GetType().ToString());
                ChildWalk(child, spaces + 2);
            }
        }

        /// <summary>
        /// Makes this panel a two-way split of panel1 and panel2, creating the split container on
        /// first use and reusing it afterwards. It also replaces the child list with just the two
        /// panels and hides the header.
        /// </summary>
        public void UseSplitterPanels(DockablePanel panel1, DockablePanel panel2, Orientation orientation)
        {            
            // A new container clears the main area and starts with the splitter halfway; for
            // example, a 430-pixel-wide main area with Vertical orientation gets a distance of
            // 215.
            if (m_splitContainer == null)
            {
                m_splitContainer = new CustomSplitContainer();
                MainControls.Clear();
                MainControls.Add(m_splitContainer);
                m_splitContainer.Size = m_mainPanel.Size;
                m_splitContainer.Location = Point.Empty;
                m_splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                if (orientation == Orientation.Vertical)
                {
                    m_splitContainer.SplitterDistance = m_mainPanel.Size.Width / 2;
                }
                else
                {
                    m_splitContainer.SplitterDistance = m_mainPanel.Size.Height / 2;
                }
            }
            // Each half is emptied before its panel is added, so a reused container holds only the
            // two given panels.
            m_splitContainer.Panel1.Controls.Clear();
            m_splitContainer.Panel1.Controls.Add(panel1);
            panel1.Size = m_splitContainer.Panel1.ClientSize;
            panel1.Location = Point.Empty;
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The owner is set only on panels other than this one, so this panel never becomes its
            // own parent.
            if (panel1 != this)
            {
                panel1.ParentDockablePanel = this;
            }
            m_splitContainer.Panel2.Controls.Clear();
            m_splitContainer.Panel2.Controls.Add(panel2);
            panel2.Size = m_splitContainer.Panel2.ClientSize;
            panel2.Location = Point.Empty;
            panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            if (panel2 != this)
            {
                panel2.ParentDockablePanel = this;
            }
            // The list ends with exactly panel1 and panel2, in that order, which
            // Remove(DockablePanel) relies on when it takes the survivor at index 0.
            m_childDockPanels.Clear();
            m_childDockPanels.Add(panel1);
            m_childDockPanels.Add(panel2);            
            m_splitContainer.Orientation = orientation;
            // A split shows no header of its own; its halves provide theirs.
            m_header.Visible = false;
            m_usingSplitter = true;
        }
        
        /// <summary>
        /// Forwards to the current header, which may be one adopted from a child in
        /// AddDockablePanel.
        /// </summary>
        public bool IsDraggable
        {
            get
            {
                return m_header.IsDraggable;
            }
            set
            {
                m_header.IsDraggable = value;
            }
        }

        /// <summary>
        /// Forwards to the current header's close and undock button setting.
        /// </summary>
        public bool ShowCloseAndUndock
        {
            get
            {
                return m_header.ShowCloseAndUndock;
            }
            set
            {
                m_header.ShowCloseAndUndock = value;
            }
        }

        /// <summary>
        /// Reads and writes the current header's visibility; splitting and collapsing also change
        /// it.
        /// </summary>
        public bool HeaderVisible
        {
            get
            {
                return m_header.Visible;
            }
            set
            {
                m_header.Visible = value;
            }
        }      

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Frees designer components only on explicit disposal, then lets the base class
			// dispose the control.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
            // The panel is removed from the shared registry on every Dispose call, whether or not
            // disposing is true.
            DockablePanels.Remove(this);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            m_header = new DockablePanelHeader(this);
            m_mainPanel = new CustomPanel();
            m_rightDockPanel = new CustomPanel();
            m_bottomDockPanel = new CustomPanel();
            m_leftDockPanel = new CustomPanel();
            m_topDockPanel = new CustomPanel();
            this.SuspendLayout();
            // 
            // m_header
            // 
            this.m_header.AllowDrop = true;
            this.m_header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.m_header.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_header.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_header.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_header.IsDraggable = true;
            this.m_header.Location = new System.Drawing.Point(0, 0);
            this.m_header.Name = "m_header";
            this.m_header.Size = new System.Drawing.Size(440, 20);
            this.m_header.TabIndex = 0;
            this.m_header.UseWindowBackColor = false;
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.m_mainPanel.ControlOptionsOverride = null;
            this.m_mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_mainPanel.Location = new System.Drawing.Point(5, 25);
            this.m_mainPanel.Name = "m_mainPanel";
            this.m_mainPanel.Size = new System.Drawing.Size(430, 354);
            this.m_mainPanel.TabIndex = 1;
            this.m_mainPanel.UseWindowBackColor = false;
            // 
            // m_rightDockPanel
            // 
            this.m_rightDockPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.m_rightDockPanel.ControlOptionsOverride = null;
            this.m_rightDockPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_rightDockPanel.Location = new System.Drawing.Point(435, 25);
            this.m_rightDockPanel.Name = "m_rightDockPanel";
            this.m_rightDockPanel.Size = new System.Drawing.Size(5, 359);
            this.m_rightDockPanel.TabIndex = 2;
            this.m_rightDockPanel.UseWindowBackColor = false;
            this.m_rightDockPanel.Visible = false;
            // 
            // m_bottomDockPanel
            // 
            this.m_bottomDockPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.m_bottomDockPanel.ControlOptionsOverride = null;
            this.m_bottomDockPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_bottomDockPanel.Location = new System.Drawing.Point(5, 379);
            this.m_bottomDockPanel.Name = "m_bottomDockPanel";
            this.m_bottomDockPanel.Size = new System.Drawing.Size(430, 5);
            this.m_bottomDockPanel.TabIndex = 2;
            this.m_bottomDockPanel.UseWindowBackColor = false;
            this.m_bottomDockPanel.Visible = false;
            // 
            // m_leftDockPanel
            // 
            this.m_leftDockPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.m_leftDockPanel.ControlOptionsOverride = null;
            this.m_leftDockPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_leftDockPanel.Location = new System.Drawing.Point(0, 25);
            this.m_leftDockPanel.Name = "m_leftDockPanel";
            this.m_leftDockPanel.Size = new System.Drawing.Size(5, 359);
            this.m_leftDockPanel.TabIndex = 3;
            this.m_leftDockPanel.UseWindowBackColor = false;
            this.m_leftDockPanel.Visible = false;
            // 
            // m_topDockPanel
            // 
            this.m_topDockPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.m_topDockPanel.ControlOptionsOverride = null;
            this.m_topDockPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_topDockPanel.Location = new System.Drawing.Point(0, 20);
            this.m_topDockPanel.Name = "m_topDockPanel";
            this.m_topDockPanel.Size = new System.Drawing.Size(440, 5);
            this.m_topDockPanel.TabIndex = 4;
            this.m_topDockPanel.UseWindowBackColor = false;
            this.m_topDockPanel.Visible = false;
            // 
            // DockablePanel
            // 
            this.Controls.Add(this.m_mainPanel);
            this.Controls.Add(this.m_bottomDockPanel);
            this.Controls.Add(this.m_leftDockPanel);
            this.Controls.Add(this.m_rightDockPanel);
            this.Controls.Add(this.m_topDockPanel);
            this.Controls.Add(this.m_header);
            this.Name = "DockablePanel";
            this.Size = new System.Drawing.Size(440, 384);
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ResumeLayout(false);

		}
		#endregion
	}
}
