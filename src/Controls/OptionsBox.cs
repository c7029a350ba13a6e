/*
 * Shows a list of named option pages on the left and, on the right, the control for the selected
 * page under a bold title. Pages are registered through AddObject, which wraps any object in an
 * AutoScriptControl, or AddComponent. They are kept in a dictionary keyed by the same name used as
 * the list item's text. A selection change swaps the matching control into the controls panel and
 * moves focus to it; mouse-up and Load repeat those focus steps. CanClose polls every registered
 * page before an OK close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TelriRo.Applications.Controls;
using TelriRo.Scripting;
using LanneRia.Controls.Scripting;
using LanneRia.CustomControls;
using System.Collections.Generic;


namespace LanneRia.Controls
{
    /// <summary>
    /// Summary description for OptionsBox.
    /// </summary>
    public class OptionsBox : CustomUserControl
    {
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private ListView2 m_optionsListView;
        private System.Windows.Forms.ColumnHeader m_columnHeader;
        private CustomPanel m_contentPanel;
        private CustomPanel m_controlsPanel;
        private CustomLabel m_contentLabel;
        /// <summary>
        /// Cleared at the start of every selection change. Set when the selection becomes empty, or
        /// after a mouse-up has already refocused the page, so that later mouse-ups leave focus
        /// alone.
        /// </summary>
        private bool m_skipSelectedIndex;
        /// <summary>
        /// The page control shown by the latest selection change, or null when nothing is selected.
        /// </summary>
        private Control m_selectedControl;
        private CustomLabel m_autoScriptControlLabel;

        /// <summary>
        /// Pages that are not currently shown are not children of any panel, so base disposal would
        /// not reach them; this loop disposes every registered page. The hint label exists only if
        /// an AutoScriptControl page was ever shown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (IOptionsFormControl option in this.m_options.Values)
                {
                    ((Control)option).Dispose();
                }

                if (this.m_autoScriptControlLabel != null)
                {
                    this.m_autoScriptControlLabel.Dispose();
                }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            LanneRia.Controls.ListViewOptions listViewOptions1 = new LanneRia.Controls.ListViewOptions();
            TelriRo.Applications.Lists.ColumnDefinition columnDefinition1 = new TelriRo.Applications.Lists.ColumnDefinition();
            LanneRia.Controls.ListViewColumnDefinition listViewColumnDefinition1 = new LanneRia.Controls.ListViewColumnDefinition();
            this.m_contentPanel = new CustomPanel();
            this.m_controlsPanel = new CustomPanel();
            this.m_contentLabel = new CustomLabel();
            this.m_optionsListView = new ListView2();
            this.m_columnHeader = new System.Windows.Forms.ColumnHeader();

            this.m_contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_contentPanel
            // 
            this.m_contentPanel.Controls.Add(this.m_controlsPanel);
            this.m_contentPanel.Controls.Add(this.m_contentLabel);
            this.m_contentPanel.Dock = DockStyle.Fill;
            this.m_contentPanel.Location = new Point(144, 0);
            this.m_contentPanel.Name = "m_contentPanel";
            this.m_contentPanel.Size = new Size(545, 408);
            this.m_contentPanel.TabIndex = 9;
            // 
            // m_controlsPanel
            // 
            this.m_controlsPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left | AnchorStyles.Right;
            this.m_controlsPanel.Location = new Point(8, 27);
            this.m_controlsPanel.Name = "m_controlsPanel";
            this.m_controlsPanel.Size = new Size(528, 381);
            this.m_controlsPanel.TabIndex = 8;
            // 
            // m_contentLabel
            // 
            this.m_contentLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
            this.m_contentLabel.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
            this.m_contentLabel.Location = new Point(8, 0);
            this.m_contentLabel.Name = "m_contentLabel";
            this.m_contentLabel.Size = new Size(528, 24);
            this.m_contentLabel.TabIndex = 7;
            this.m_contentLabel.Text = "No Selection";
            // 
            // m_optionsListView
            // 
            this.m_optionsListView.AllowColumnCustomization = true;
            this.m_optionsListView.AllowDrop = true;
            this.m_optionsListView.AllowedDragDropEffects = DragDropEffects.Copy;
            this.m_optionsListView.AllowMultipleSelections = false;
            this.m_optionsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.m_columnHeader});
            this.m_optionsListView.Dock = DockStyle.Left;
            this.m_optionsListView.DragDropEnabled = false;
            this.m_optionsListView.FullRowSelect = true;
            this.m_optionsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.m_optionsListView.HideSelection = false;
            this.m_optionsListView.Location = new Point(0, 0);
            this.m_optionsListView.MaintainSelection = true;
            this.m_optionsListView.MultiSelect = false;
            this.m_optionsListView.Name = "m_optionsListView";
            columnDefinition1.Index = 0;
            columnDefinition1.Name = "ColumnHeader";
            columnDefinition1.Visible = false;
            columnDefinition1.Width = 140;
            listViewOptions1.BaseColumnDefinitions = new TelriRo.Applications.Lists.ColumnDefinition[] {
            columnDefinition1};
            listViewOptions1.BaseSortOrder = "None";
            listViewColumnDefinition1.Index = 0;
            listViewColumnDefinition1.Name = "ColumnHeader";
            listViewColumnDefinition1.Text = "ColumnHeader";
            listViewColumnDefinition1.Visible = false;
            listViewColumnDefinition1.Width = 140;
            listViewOptions1.ColumnDefinitions = new LanneRia.Controls.ListViewColumnDefinition[] {
            listViewColumnDefinition1};
            listViewOptions1.SortColumnIndex = -1;
            listViewOptions1.SortColumnName = "";
            listViewOptions1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.m_optionsListView.Options = listViewOptions1;
            this.m_optionsListView.Size = new Size(144, 408);
            this.m_optionsListView.TabIndex = 8;
            this.m_optionsListView.UseCompatibleStateImageBehavior = false;
            this.m_optionsListView.View = System.Windows.Forms.View.Details;
            // 
            // m_columnHeader
            // 
            this.m_columnHeader.Width = 140;
            // 
            // OptionsBox
            // 
            this.Controls.Add(this.m_contentPanel);
            this.Controls.Add(this.m_optionsListView);
            this.Name = "OptionsBox";
            this.Size = new Size(689, 408);
            this.m_contentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Starts at -1, which matches no real item index, so the first selection always moves
        /// focus to its page.
        /// </summary>
        private int m_lastSelectedIndex = -1;
        /// <summary>
        /// Keys must equal the list item texts, because the selection handler looks pages up by the
        /// selected item's text.
        /// </summary>
        private Dictionary<string, IOptionsFormControl> m_options = new Dictionary<string, IOptionsFormControl>();

        public OptionsBox()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            this.InitializeComponent();

            // The focus and page-swapping behaviour comes from these handlers, not from the
            // designer code.
            this.m_optionsListView.BorderStyle = BorderStyle.FixedSingle;
            this.m_optionsListView.SelectedIndexChanged += this.m_optionsListView_SelectedIndexChanged;
            this.m_optionsListView.MouseUp += this.m_optionsListView_MouseUp;
            this.Load += this.OptionsBox_Load;
        }

        public void SetLargeImageList(ImageList imageList)
        {
            this.m_optionsListView.LargeImageList = imageList;
            this.m_optionsListView.View = View.LargeIcon;
        }

        public void SetSmallImageList(ImageList imageList)
        {
            this.m_optionsListView.SmallImageList = imageList;
            this.m_optionsListView.View = View.Details;
        }

        /// <summary>
        /// A new image list is created with the components container as its owner, so it is
        /// disposed with the box. Adding a large image also switches the list to large-icon view.
        /// </summary>
        public void AddLargeImage(Image image)
        {
            ImageList imageList = this.m_optionsListView.LargeImageList;

            if (imageList == null)
            {
                imageList = new ImageList(this.components);
            }

            imageList.Images.Add(image);

            this.m_optionsListView.LargeImageList = imageList;
            this.m_optionsListView.View = View.LargeIcon;
        }

        /// <summary>
        /// The small-image counterpart; adding an image switches the list to details view.
        /// </summary>
        public void AddSmallImage(Image image)
        {
            ImageList imageList = this.m_optionsListView.SmallImageList;

            if (imageList == null)
            {
                imageList = new ImageList(this.components);
            }

            imageList.Images.Add(image);

            this.m_optionsListView.SmallImageList = imageList;
            this.m_optionsListView.View = View.Details;
        }

        public void AddObject(string name, object obj)
        {
            this.AddObject(name, obj, 0);
        }

        /// <summary>
        /// The duplicate check runs before the wrapper is built, so a repeated name throws before
        /// anything is created. The 629 width is only a starting value; AddComponent widens it
        /// further if the panel is wider.
        /// </summary>
        public void AddObject(string name, object obj, int imageIndex)
        {
            if (this.m_options.ContainsKey(name))
            {
                throw new ArgumentException(TelriRo.String2.BuildString("an object or component by the name '", name,
                                                                         "' has already been added to the options dialog"),
                                            "name");
            }

            AutoScriptControl scriptControl = new AutoScriptControl();
            scriptControl.Width = 629;
            scriptControl.SetObject(obj);

            this.AddComponent(name, scriptControl, imageIndex);
        }

        public void AddComponent(string name, IOptionsFormControl component)
        {
            this.AddComponent(name, component, 0);
        }

        public void AddComponent(string name, IOptionsFormControl component, int imageIndex)
        {
            if (this.m_options.ContainsKey(name))
            {
                throw new ArgumentException(TelriRo.String2.BuildString("an object or component by the name '", name,
                                                                        "' has already been added to the options dialog"),
                                            "name");
            }

            // The item text is the dictionary key, and the image index selects from whichever
            // image list the current view uses.
            this.m_optionsListView.Items.Add(new ListViewItem(name, imageIndex));

            // Pages are only widened to the panel, never narrowed. For example, a 400-wide page in
            // a 528-wide panel becomes 528 wide.
            if (this.m_controlsPanel.Width > ((Control)component).Width)
            {
                ((Control)component).Width = this.m_controlsPanel.Width;
            }

            this.m_options.Add(name, component);
        }

        /// <summary>
        /// Returns the wrapped object for pages added through AddObject, and the page control
        /// itself otherwise. An unknown name throws KeyNotFoundException from the dictionary
        /// indexer.
        /// </summary>
        public object GetObject(string name)
        {
            AutoScriptControl scriptControl = this.m_options[name] as AutoScriptControl;
            return scriptControl != null ? scriptControl.GetObject() : this.m_options[name];
        }

        /// <summary>
        /// Selects the first item whose text matches, which raises SelectedIndexChanged and shows
        /// that page. If no name matches, the current selection is left unchanged.
        /// </summary>
        public void SetSelection(string name)
        {
            for (int i = 0; i < this.m_optionsListView.Items.Count; ++i)
            {
                if (this.m_optionsListView.Items[i].Text == name)
                {
                    this.m_optionsListView.Items[i].Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the panel's contents from scratch on every change. This includes the
        /// intermediate event in which the selection is briefly empty.
        /// </summary>
        private void m_optionsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            Control ctl = null;
            int index = -1;

            this.m_skipSelectedIndex = false;

            this.m_controlsPanel.SuspendLayout();

            if (this.m_optionsListView.SelectedIndices.Count > 0)
            {
                index = this.m_optionsListView.SelectedItems[0].Index;

                this.m_contentLabel.Text = this.m_optionsListView.SelectedItems[0].Text;

                // Removes the previous page and the hint label, so each page is shown alone.
                this.m_controlsPanel.Controls.Clear();

                ctl = (Control)this.m_options[this.m_optionsListView.SelectedItems[0].Text];

                ctl.Dock = DockStyle.Fill;
                ctl.Size = this.m_controlsPanel.Size;
                ctl.Location = new Point(0, 0);

                this.m_controlsPanel.Controls.Add(ctl);

                // AutoScriptControl pages get a shared hint label, created once and then reused.
                if (ctl is AutoScriptControl)
                {
                    if (this.m_autoScriptControlLabel == null)
                    {
                        this.m_autoScriptControlLabel = new CustomLabel();
                        this.m_autoScriptControlLabel.Text = "Hover the mouse cursor over the name of a setting to get its description and an example if applicable.";
                        this.m_autoScriptControlLabel.AutoSize = false;
                    }

                    this.m_autoScriptControlLabel.Dock = DockStyle.Top;
                    this.m_autoScriptControlLabel.Size = new Size(this.m_controlsPanel.Width,
                                                                  this.m_autoScriptControlLabel.Height);

                    this.m_autoScriptControlLabel.Location = new Point(0, 0);
                    // The label is added after the Fill-docked page, so it takes the top strip and
                    // the page fills what remains.
                    this.m_controlsPanel.Controls.Add(this.m_autoScriptControlLabel);
                }
            }
            else
            {
                this.m_contentLabel.Text = "No Selection";

                this.m_controlsPanel.Controls.Clear();

                // Prevents the next mouse-up from refocusing a page that is no longer shown.
                this.m_skipSelectedIndex = true;
            }

            this.m_controlsPanel.ResumeLayout();

            // Repaints immediately instead of waiting for the message loop, so the swap is visible
            // at once.
            this.m_controlsPanel.Invalidate();
            this.m_controlsPanel.Update();

            // Focus moves only when a different index is selected. If index 2 is reselected while
            // m_lastSelectedIndex is already 2, the page is shown but focus stays where it is. The
            // panels are focused first, down through the parent chain, before the page itself.
            if ((ctl != null) && (!this.m_skipSelectedIndex) && (this.m_lastSelectedIndex != index))
            {
                this.m_contentPanel.Focus();
                this.m_controlsPanel.Focus();
                ctl.Focus();

                this.m_lastSelectedIndex = index;
            }

            this.m_selectedControl = ctl;
        }

        /// <summary>
        /// A click on the list can pull focus back to the list after the selection change. This
        /// handler returns focus to the page once, then sets the skip flag so later clicks do
        /// nothing until the next selection change.
        /// </summary>
        private void m_optionsListView_MouseUp(object sender, MouseEventArgs e)
        {
            if ((this.m_selectedControl != null) && (!this.m_skipSelectedIndex))
            {
                this.m_contentPanel.Focus();
                this.m_controlsPanel.Focus();
                this.m_selectedControl.Focus();

                this.m_skipSelectedIndex = true;
            }
        }

        /// <summary>
        /// Handles a selection made before the box was loaded, such as through SetSelection, by
        /// focusing and selecting that page once the box appears.
        /// </summary>
        private void OptionsBox_Load(object sender, EventArgs e)
        {
            if (this.m_selectedControl != null)
            {
                this.m_contentPanel.Focus();
                this.m_controlsPanel.Focus();
                this.m_selectedControl.Focus();
                this.m_selectedControl.Select();
            }
        }

        /// <summary>
        /// Results other than OK always allow closing without consulting any page. For OK, polling
        /// stops at the first page that refuses, so the pages after it are not asked.
        /// </summary>
        public bool CanClose(DialogResult dialogResult)
        {
            bool canClose = true;

            if (dialogResult == DialogResult.OK)
            {
                foreach (IOptionsFormControl optionsFormControl in this.m_options.Values)
                {
                    if (!optionsFormControl.CanClose(dialogResult))
                    {
                        canClose = false;
                        break;
                    }
                }
            }

            return canClose;
        }

        /// <summary>
        /// Hiding the list leaves the Fill-docked content panel to take the whole width.
        /// </summary>
        public bool ShowListView
        {
            get { return this.m_optionsListView.Visible; }
            set { this.m_optionsListView.Visible = value; }
        }
    }
}
