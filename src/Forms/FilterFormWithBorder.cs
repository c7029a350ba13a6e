/*
 * Shows a resizable tool window of checkable filter names and reports each user change through
 * OnFilterChange. Filters copies the caller's name-to-state map into a sorted dictionary and fills
 * the list. When the Show All box is offered and unchecked, the list is limited to ItemsInUse.
 * Every check change runs through m_filtersListView_ItemCheck, which writes the new state back,
 * keeps Select All in step and raises the event. Select All and Invert Selection use
 * m_invokeOnCheck and m_forceUpdate so that only their last item raises a single event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Specialized;
using LanneRia.CustomControls;
using LanneRia.Controls;

namespace LanneRia.Forms
{
    public class FilterFormWithBorder : DialogForm
    {
        private CustomButton m_invertButton;
        private CustomCheckBox m_selectAllBox;
        private CustomCheckedListBox m_filtersListView;
        /// <summary>
        /// When false, ItemCheck still updates state but raises no OnFilterChange. Bulk operations
        /// clear it for all but their last item.
        /// </summary>
        private bool m_invokeOnCheck = true;
        /// <summary>
        /// Set for the last item of a bulk operation so that its single event reports UpdateNeeded
        /// true. It is cleared after every raised event.
        /// </summary>
        private bool m_forceUpdate = false;
        private StringCollection m_usedItems = new StringCollection();
        private bool m_showShowAllBox;
        private CustomCheckBox m_showAllBox;
        /// <summary>
        /// Null until Filters is assigned. Sorted so that the list shows names in key order.
        /// </summary>
        private SortedDictionary<string, bool> m_filters = null;
        public EventHandler<FilterFormArgs> OnFilterChange;
        public FilterFormWithBorder()
        {
            InitializeComponent();
            // The designer size becomes the minimum, so the window can only be enlarged.
            MinimumSize = Size;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            ControlBox = true;
            MinimizeBox = false;
            MaximizeBox = false;
        }

        public FilterFormWithBorder(double opacity)
            : this()
        {
            Opacity = opacity;
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                Close();
            }
            return base.ProcessDialogKey(keyData);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_filtersListView = new LanneRia.CustomControls.CustomCheckedListBox();
            this.m_invertButton = new LanneRia.CustomControls.CustomButton();
            this.m_selectAllBox = new LanneRia.CustomControls.CustomCheckBox();
            this.m_showAllBox = new LanneRia.CustomControls.CustomCheckBox();
            this.m_buttonPanel.SuspendLayout();
            this.m_mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Controls.Add(this.m_showAllBox);
            this.m_buttonPanel.Controls.Add(this.m_selectAllBox);
            this.m_buttonPanel.Controls.Add(this.m_invertButton);
            this.m_buttonPanel.Location = new System.Drawing.Point(0, 230);
            this.m_buttonPanel.Size = new System.Drawing.Size(190, 60);
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Controls.Add(this.m_filtersListView);
            this.m_mainPanel.Size = new System.Drawing.Size(190, 230);
            // 
            // m_filtersListView
            // 
            this.m_filtersListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_filtersListView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_filtersListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_filtersListView.CheckOnClick = true;
            this.m_filtersListView.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_filtersListView.IntegralHeight = false;
            this.m_filtersListView.Location = new System.Drawing.Point(12, 12);
            this.m_filtersListView.Name = "m_filtersListView";
            this.m_filtersListView.Size = new System.Drawing.Size(166, 214);
            this.m_filtersListView.TabIndex = 4;
            this.m_filtersListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.m_filtersListView_ItemCheck);
            // 
            // m_invertButton
            // 
            this.m_invertButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_invertButton.ControlOptionsOverride = null;
            this.m_invertButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_invertButton.Image = null;
            this.m_invertButton.Location = new System.Drawing.Point(12, 7);
            this.m_invertButton.Name = "m_invertButton";
            this.m_invertButton.Size = new System.Drawing.Size(166, 21);
            this.m_invertButton.TabIndex = 6;
            this.m_invertButton.Text = "Invert Selection";
            this.m_invertButton.UseVisualStyleBackColor = false;
            this.m_invertButton.Click += new System.EventHandler(this.m_invertButton_Click);
            // 
            // m_selectAllBox
            // 
            this.m_selectAllBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_selectAllBox.ControlOptionsOverride = null;
            this.m_selectAllBox.Font = new System.Drawing.Font("Tahoma", 8F);
            this.m_selectAllBox.Location = new System.Drawing.Point(12, 34);
            this.m_selectAllBox.Name = "m_selectAllBox";
            this.m_selectAllBox.Size = new System.Drawing.Size(71, 17);
            this.m_selectAllBox.TabIndex = 5;
            this.m_selectAllBox.Text = "Select All";
            this.m_selectAllBox.UseVisualStyleBackColor = true;
            this.m_selectAllBox.Click += new System.EventHandler(this.m_selectAllBox_CheckedChanged);
            // 
            // m_showAllBox
            // 
            this.m_showAllBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_showAllBox.ControlOptionsOverride = null;
            this.m_showAllBox.Font = new System.Drawing.Font("Tahoma", 8F);
            this.m_showAllBox.Location = new System.Drawing.Point(104, 34);
            this.m_showAllBox.Name = "m_showAllBox";
            this.m_showAllBox.Size = new System.Drawing.Size(74, 17);
            this.m_showAllBox.TabIndex = 7;
            this.m_showAllBox.Text = "Show All";
            this.m_showAllBox.UseVisualStyleBackColor = true;
            this.m_showAllBox.Visible = false;
            this.m_showAllBox.CheckedChanged += new System.EventHandler(this.m_showAllBox_CheckedChanged);
            // 
            // FilterFormWithBorder
            // 
            this.ClientSize = new System.Drawing.Size(190, 290);
            this.Name = "FilterFormWithBorder";
            this.m_buttonPanel.ResumeLayout(false);
            this.m_mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public StringCollection ItemsInUse
        {
            get
            {
                return m_usedItems;
            }
            set
            {
                m_usedItems = value;
            }
        }

        public bool ShowAll
        {
            get { return m_showAllBox.Checked; }
            set { m_showAllBox.Checked = value; }
        }

        public bool ShowShowAllBox
        {
            get { return m_showShowAllBox; }
            // The flag is kept separately because Visible on a child control reads false while the
            // form itself is hidden.
            set { m_showAllBox.Visible = value; m_showShowAllBox = value; }
        }

        public Dictionary<string, bool> Filters
        {
            get
            {
                // Returns a copy so callers can't change the form's state. Reading before Filters
                // is assigned throws, because the Dictionary constructor rejects null.
                return new Dictionary<string, bool>(m_filters);
            }
            set
            {
                m_filters = new SortedDictionary<string, bool>(value);
                m_filtersListView.Items.Clear();

                // Unhooked while refilling so that building the list raises no filter events.
                m_filtersListView.ItemCheck -= m_filtersListView_ItemCheck;

                foreach (string key in m_filters.Keys)
                {
                    // Example: with the Show All box offered and unchecked and ItemsInUse {a}, the
                    // filters {a, b} list only a.
                    if (!ShowShowAllBox || ShowAll || m_usedItems.Contains(key))
                    {
                        m_filtersListView.Items.Add(key, m_filters[key]);
                    }
                }

                UpdateSelectAllBox();

                m_filtersListView.ItemCheck += m_filtersListView_ItemCheck;
            }
        }

        public string Label
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        /// <summary>
        /// Wired to Click rather than CheckedChanged, so it runs only for user clicks. Programmatic
        /// Checked writes from UpdateSelectAllBox don't re-enter this loop.
        /// </summary>
        private void m_selectAllBox_CheckedChanged(object sender, EventArgs e)
        {
            m_invokeOnCheck = false;

            for (int i = 0; i < m_filtersListView.Items.Count; i++)
            {
                // SetItemChecked raises ItemCheck only when the state changes. So the last item is
                // first flipped with the handler detached, then set back, which guarantees one
                // event with both flags set. Example: with three checked items and Select All
                // checked, items 0 and 1 are unchanged, item 2 goes false silently, then true,
                // raising the single OnFilterChange.
                if (i == m_filtersListView.Items.Count - 1)
                {
                    m_filtersListView.ItemCheck -= m_filtersListView_ItemCheck;

                    m_filtersListView.SetItemChecked(i, !m_selectAllBox.Checked);

                    m_filtersListView.ItemCheck += m_filtersListView_ItemCheck;

                    m_invokeOnCheck = true;
                    m_forceUpdate = true;
                }
                m_filtersListView.SetItemChecked(i, m_selectAllBox.Checked);
            }

            m_invokeOnCheck = true;
        }


        private void m_showAllBox_CheckedChanged(object sender, EventArgs e)
        {
            // Before Filters is assigned there is nothing to list.
            if (m_filters != null)
            {
                m_filtersListView.BeginUpdate();
                m_filtersListView.ItemCheck -= m_filtersListView_ItemCheck;
                m_filtersListView.Items.Clear();

                foreach (string key in m_filters.Keys)
                {
                    if (ShowAll || m_usedItems.Contains(key))
                    {
                        m_filtersListView.Items.Add(key, m_filters[key]);
                    }
                }

                UpdateSelectAllBox();

                m_filtersListView.ItemCheck += m_filtersListView_ItemCheck;
                m_filtersListView.EndUpdate();
            }
        }

        private void m_invertButton_Click(object sender, EventArgs e)
        {
            m_invokeOnCheck = false;

            for (int i = 0; i < m_filtersListView.Items.Count; i++)
            {
                // Toggling always changes state, so every item raises ItemCheck, but only the
                // last, with the flags set here, raises OnFilterChange. An empty list raises
                // nothing.
                if (i == m_filtersListView.Items.Count - 1)
                {
                    m_invokeOnCheck = true;
                    m_forceUpdate = true;
                }
                m_filtersListView.SetItemChecked(i, !m_filtersListView.GetItemChecked(i));
            }

            m_invokeOnCheck = true;
        }

        /// <summary>
        /// ItemCheck fires before the list records the new state, so e.NewValue is the only source
        /// of that state here and in UpdateSelectAllBox.
        /// </summary>
        private void m_filtersListView_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.NewValue == CheckState.Unchecked)
            {
                m_selectAllBox.Checked = false;
            }
            else if (!m_selectAllBox.Checked)
            {
                UpdateSelectAllBox(e.Index);
            }

            if (m_filters.ContainsKey(m_filtersListView.Items[e.Index].ToString()))
            {
                m_filters[m_filtersListView.Items[e.Index].ToString()] = (e.NewValue == CheckState.Checked);
            }

            if (OnFilterChange != null && m_invokeOnCheck)
            {
                FilterFormArgs args = new FilterFormArgs();
                args.Filters = this.Filters;
                // When the Show All box is offered, a change to a name not in use reports
                // UpdateNeeded false. Bulk operations always report true.
                if (ShowShowAllBox && !m_forceUpdate)
                {
                    args.UpdateNeeded = m_usedItems.Contains(m_filtersListView.Items[e.Index].ToString());
                }
                else
                {
                    args.UpdateNeeded = true;
                }
                m_forceUpdate = false;
                args.Filters[m_filtersListView.Items[e.Index].ToString()] = (e.NewValue == CheckState.Checked);
                OnFilterChange(this, args);
            }
        }

        private void UpdateSelectAllBox()
        {
            UpdateSelectAllBox(-1);
        }

        private void UpdateSelectAllBox(int ignoreIndex)
        {
            // Example: items 0 and 1 are checked and the user checks 2. Index 2 still reads
            // unchecked but is skipped, so Select All becomes checked. An empty list also leaves
            // it checked.
            bool check = true;

            for (int i = 0; i < m_filtersListView.Items.Count; i++)
            {
                if (i != ignoreIndex && !m_filtersListView.GetItemChecked(i))
                {
                    check = false;
                    break;
                }
            }

            m_selectAllBox.Checked = check;
        }
    }
}
