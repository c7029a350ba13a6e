/*
 * Shows a one-column list of strings that the user reorders with up and down buttons. Items is
 * filled from a string array and read back in the current display order. Selection changes, focus
 * and left mouse clicks all refresh which buttons are enabled. A button click moves every selected
 * row by one place, selects those rows again, scrolls them into view and raises SubsetChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

using TelriRo;
using TelriRo.Collections;
using TelriRo.Collections.Specialized;
using TelriRo.Drawing;
using TelriRo.Resources;

using LanneRia.Controls.ExtendedListView;
using LanneRia.CustomControls;

namespace LanneRia.Controls
{
    /// <summary>
    /// Summary description for ListOrderControl.
    /// </summary>
    public class ListOrderControl : CustomUserControl
	{
        /// <summary>
        /// Backing delegate for SubsetChanged; it is invoked with no arguments after each move.
        /// </summary>
        private SubsetChangedDelegate m_subsetChangedHandlers;
        private System.ComponentModel.Container components = null;
        private CustomButton m_moveDownButton;
        private CustomButton m_moveUpButton;
        private ExtendedListView.ExtendedListView m_itemListView;

        private ExtendedColumnHeader m_selectedColumn;
        private CustomPanel m_subsetControlPanel;

        private BalloonToolTip m_toolTip;

        public ListOrderControl()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();

            // 
            // Setup
            // 
            m_moveUpButton.Image = IconUtils.PreprocessSmallIcon(TelriRoResources.GetIcon("up_16.ico")).ToBitmap();
            m_moveDownButton.Image = IconUtils.PreprocessSmallIcon(TelriRoResources.GetIcon("down_16.ico")).ToBitmap();
            // Both move buttons start disabled and are enabled only after the list reports a
            // selection that can move.
            m_moveUpButton.Enabled = false;
            m_moveDownButton.Enabled = false;
            m_toolTip = new BalloonToolTip();

            this.SizeChanged += new EventHandler(this.ListOrderControl_SizeChanged);
            this.m_itemListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListOrderControlMouseDown);
            this.m_itemListView.GotFocus += new System.EventHandler(this.ListOrderControlGotFocus);
            this.m_itemListView.SelectedIndexChanged += new System.EventHandler(this.ListOrderControlSelectedIndexChanged);
            this.m_itemListView.Resize += new EventHandler(this.m_itemListView_Resize);
        }

        public event SubsetChangedDelegate SubsetChanged
        {
            add
            {
                m_subsetChangedHandlers += value;
            }
            remove
            {
                m_subsetChangedHandlers -= value;
            }
        }

        public String[] Items
        {
            get
            {
                // Builds the array from the current row order, so after a move the result reflects
                // the user's new arrangement.
                StringCollection2 items = new StringCollection2();
                foreach (ExtendedListViewItem item in m_itemListView.Items)
                {
                    items.Add(item.Text);
                }
                return items.ToArray();
            }
            set
            {
                // The list is cleared and refilled between BeginUpdate and EndUpdate so it
                // repaints once. Each row takes the window colours from the shared
                // CustomControlManager options. The value must not be null, because foreach over
                // null throws.
                m_itemListView.BeginUpdate();
                m_itemListView.Items.Clear();
                CustomControlManager control = CustomControlManager.GetInstance();
                ExtendedListViewItem it;
                foreach (String item in value)
                {
                    it = m_itemListView.Items.Add(item);
                    it.BackColor = control.CustomControlOptions.WindowColor;
                    it.ForeColor = control.CustomControlOptions.WindowTextColor;
                }
                m_itemListView.EndUpdate();
            }
        }

        /// <summary>
        /// Keeps the single column as wide as the list whenever the list resizes, because the
        /// header is hidden and that column is the whole row.
        /// </summary>
        private void m_itemListView_Resize(object sender, EventArgs e)
        {
            this.m_selectedColumn.Width = this.m_itemListView.Width;
        }


        #region Disposing code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only when disposing is true; base.Dispose always
			// runs.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion

        #region AutoGenerated Component Code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_moveDownButton = new LanneRia.CustomControls.CustomButton();
            this.m_moveUpButton = new LanneRia.CustomControls.CustomButton();
            this.m_subsetControlPanel = new LanneRia.CustomControls.CustomPanel();
            this.m_itemListView = new LanneRia.Controls.ExtendedListView.ExtendedListView();
            this.m_selectedColumn = new LanneRia.Controls.ExtendedListView.ExtendedColumnHeader();
            this.m_subsetControlPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_moveDownButton
            // 
            this.m_moveDownButton.ControlOptionsOverride = null;
            this.m_moveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_moveDownButton.Image = null;
            this.m_moveDownButton.Location = new System.Drawing.Point(10, 127);
            this.m_moveDownButton.Name = "m_moveDownButton";
            this.m_moveDownButton.Size = new System.Drawing.Size(24, 24);
            this.m_moveDownButton.TabIndex = 20;
            this.m_moveDownButton.UseVisualStyleBackColor = false;
            this.m_moveDownButton.Click += new System.EventHandler(this.m_moveDownButton_Click);
            // 
            // m_moveUpButton
            // 
            this.m_moveUpButton.ControlOptionsOverride = null;
            this.m_moveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_moveUpButton.Image = null;
            this.m_moveUpButton.Location = new System.Drawing.Point(10, 95);
            this.m_moveUpButton.Name = "m_moveUpButton";
            this.m_moveUpButton.Size = new System.Drawing.Size(24, 24);
            this.m_moveUpButton.TabIndex = 19;
            this.m_moveUpButton.UseVisualStyleBackColor = false;
            this.m_moveUpButton.Click += new System.EventHandler(this.m_moveUpButton_Click);
            // 
            // m_subsetControlPanel
            // 
            this.m_subsetControlPanel.ControlOptionsOverride = null;
            this.m_subsetControlPanel.Controls.Add(this.m_itemListView);
            this.m_subsetControlPanel.Controls.Add(this.m_moveDownButton);
            this.m_subsetControlPanel.Controls.Add(this.m_moveUpButton);
            this.m_subsetControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_subsetControlPanel.Location = new System.Drawing.Point(0, 0);
            this.m_subsetControlPanel.Name = "m_subsetControlPanel";
            this.m_subsetControlPanel.Size = new System.Drawing.Size(194, 240);
            this.m_subsetControlPanel.TabIndex = 0;
            this.m_subsetControlPanel.UseWindowBackColor = false;
            // 
            // m_itemListView
            // 
            this.m_itemListView.AllowColumnReorder = false;
            this.m_itemListView.AllowDrop = true;
            this.m_itemListView.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right));
            this.m_itemListView.ExtendedColumns.Add(this.m_selectedColumn);
            this.m_itemListView.FullRowSelect = true;
            this.m_itemListView.GridLines = false;
            this.m_itemListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_itemListView.HideSelection = false;
            this.m_itemListView.Location = new System.Drawing.Point(50, 3);
            this.m_itemListView.MultiSelect = true;
            this.m_itemListView.Name = "m_selectedListView";
            this.m_itemListView.Size = new System.Drawing.Size(136, 234);
            this.m_itemListView.TabIndex = 22;
            // 
            // m_selectedColumn
            // 
            this.m_selectedColumn.ID = 0;
            this.m_selectedColumn.Visible = true;
            this.m_selectedColumn.Width = 108;
            // 
            // ListOrderControl
            // 
            this.Controls.Add(this.m_subsetControlPanel);
            this.Name = "ListOrderControl";
            this.Size = new System.Drawing.Size(194, 240);
            this.m_subsetControlPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Returns the list's name followed by the text of each selected row, separated by commas;
        /// with rows "A" and "C" selected the result is "m_selectedListView,A,C".
        /// </summary>
        private String GetDataString(ExtendedListView.ExtendedListView sender)
        {
            System.Text.StringBuilder builder = new StringBuilder();
            builder.Append(sender.Name);
            foreach (ExtendedListViewItem item in sender.SelectedItems)
            {
                builder.Append("," + item.Text);
            }
            return builder.ToString();
        }

        private void ListOrderControlEnableButtons(ExtendedListView.ExtendedListView sender)
        {
            // A sender that is not an ExtendedListView arrives as null from the as-casts in the
            // event handlers, and both buttons are then disabled.
            if (sender == null)
            {
                this.m_moveUpButton.Enabled = false;
                this.m_moveDownButton.Enabled = false;
                return;
            }

            // Compares by Name, which InitializeComponent sets to "m_selectedListView", so only
            // this list's events change the buttons.
            if (sender.Name == m_itemListView.Name)
            {
                // SelectedIndices[0] is taken as the topmost selected row and the last entry as
                // the bottommost. With five rows and rows 0 and 2 selected, Up is disabled because
                // row 0 cannot move higher, while Down stays enabled because row 4 is not
                // selected.
                m_moveUpButton.Enabled = m_itemListView.SelectedIndices.Count > 0 && m_itemListView.SelectedIndices[0] != 0;
                m_moveDownButton.Enabled = m_itemListView.SelectedIndices.Count > 0 && m_itemListView.SelectedIndices[m_itemListView.SelectedIndices.Count - 1] != (m_itemListView.Items.Count - 1);
            }
        }

        private void ListOrderControlSelectedIndexChanged(object sender, System.EventArgs e)
        {
            ListOrderControlEnableButtons(sender as ExtendedListView.ExtendedListView);
        }

        private void ListOrderControlGotFocus(object sender, System.EventArgs e)
        {
            ListOrderControlEnableButtons(sender as ExtendedListView.ExtendedListView);
        }

        private void ListOrderControlMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ListOrderControlEnableButtons(sender as ExtendedListView.ExtendedListView);
            }
        }

        /// <summary>
        /// Needs at least one selected row, because SelectedIndices[0] is read after the loop; the
        /// button enabling rules ensure this for clicks.
        /// </summary>
        private void ListOrderControlItemMove(ExtendedListView.ExtendedListView sender, Boolean moveUp)
        {
            sender.BeginUpdate();
            List<ExtendedListViewItem> itemsMoved = new List<ExtendedListViewItem>();
            Int32 newIndex;
            if (moveUp)
            {
                // Walks the selection from top to bottom and swaps each row with the one above it:
                // the upper neighbour is removed and put back in at the row's old index. In A B C
                // D with C selected, B is removed to give A C D and inserted at 2 to give A C B D.
                // A selected row already at index 0 stays where it is.
                for (Int32 n = 0; n < sender.SelectedIndices.Count; ++n)
                {
                    Int32 index = sender.SelectedIndices[n];
                    itemsMoved.Add(sender.Items[index]);
                    if (index > 0)
                    {
                        ExtendedListViewItem temp = sender.Items[index - 1];
                        sender.Items.Remove(temp);
                        sender.Items.Insert(index, temp);
                    }
                }

                // The row just above the moved block, clamped to 0, is the one scrolled into view.
                newIndex = sender.SelectedIndices[0] - 1;
                if (newIndex < 0)
                {
                    newIndex = 0;
                }
            }
            else
            {
                // Walks from bottom to top so the lowest selected row moves first, swapping with
                // the row below in the same way. In A B C D with B selected, C is removed to give
                // A B D and inserted at 1 to give A C B D. The bound here uses CountVisible, while
                // the scroll target below is clamped with Items.Count.
                for (Int32 n = sender.SelectedIndices.Count - 1; n >= 0; --n)
                {
                    Int32 index = sender.SelectedIndices[n];
                    itemsMoved.Add(sender.Items[index]);
                    if (index < (sender.Items.CountVisible - 1))
                    {
                        ExtendedListViewItem temp = sender.Items[index + 1];
                        sender.Items.Remove(temp);
                        sender.Items.Insert(index, temp);
                    }
                }

                // The row just below the moved block, clamped to the last index, is the one
                // scrolled into view.
                newIndex = sender.SelectedIndices[sender.SelectedIndices.Count - 1] + 1;
                if (newIndex > (sender.Items.Count - 1))
                {
                    newIndex = sender.Items.Count - 1;
                }
            }

            // Select the items again after they've been moved
            sender.ClearSelection();
            // Selection is restored from the collected item references rather than from indices,
            // because the removals and inserts shifted row positions.
            foreach (ExtendedListViewItem item in itemsMoved)
            { 
                item.Selected = true;
            }
            sender.EnsureVisible(newIndex);

            sender.EndUpdate();
            sender.Focus();
            // The buttons are refreshed afterwards because a moved row may now be at the top or
            // the bottom.
            ListOrderControlEnableButtons(sender);

            // call the subset modified event handler
            if (m_subsetChangedHandlers != null)
            {
                // No arguments are passed; the new order is available through Items.
                m_subsetChangedHandlers();
            }
        }

        private void m_moveUpButton_Click(object sender, System.EventArgs e)
        {
            ListOrderControlItemMove(m_itemListView, true);
        }

        private void m_moveDownButton_Click(object sender, System.EventArgs e)
        {
            ListOrderControlItemMove(m_itemListView, false);
        }

        private void ListOrderControl_SizeChanged(object sender, System.EventArgs e)
        {
        }
	}
}
