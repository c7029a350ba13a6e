/*
 * Lays out a scripted settings form inside one top-down flow panel, with nested containers opened
 * and closed by paired calls: AddTabControl/AddTabPage, AddGroupBox and AddRow, each matched by
 * its End call. Boolean flags plus "current" container fields act as a small state machine, and
 * every AddControl goes into the innermost open container, checked in the order row, group box,
 * tab page, main panel. Controls are built by type name from a lazily filled map of every
 * IScriptControl class. Each control is registered by name so its value, items, enabled state and
 * tooltip can be read or set later. Radio buttons sharing a group name are kept mutually
 * exclusive.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System;
using System.Drawing;
using System.ComponentModel;

using TelriRo;
using TelriRo.Reflection;
using TelriRo.Scripting;
using TelriRo.Applications.Commands;
using Action = TelriRo.Applications.Commands.Action;

using LanneRia.CustomControls;

namespace LanneRia.Controls.Scripting
{
    /// <summary>
    /// Rows, tab pages and group boxes are each flow panels that are only attached to their parent
    /// when the matching End call runs, so a caller must close them innermost first.
    /// </summary>
    public class ScriptControl : CustomUserControl
    {
        /// <summary>
        /// Right margin in pixels given to every row panel, which keeps a gap between a row's last
        /// control and the edge of its container.
        /// </summary>
        protected const int c_rowRightPadding = 6;

        #region Child Classes
        /// <summary>
        /// Context-menu action that forwards to ExpandAll on the ScriptControl it was built with;
        /// the two classes below do the same for CollapseAll and Invert.
        /// </summary>
        public class ScriptControlExpandAll : Action
        {
            ScriptControl m_control;

            public ScriptControlExpandAll(ScriptControl control)
            {
                m_control = control;
                this.Text = "Expand All Categories";
                this.Description = "Expands all categories";
            }

            protected override void InnerExecute()
            {
                m_control.ExpandAll();
            }
        }

        public class ScriptControlCollapseAll : Action
        {
            ScriptControl m_control;

            public ScriptControlCollapseAll(ScriptControl control)
            {
                m_control = control;
                this.Text = "Collapse All Categories";
                this.Description = "Collapses all categories";
            }

            protected override void InnerExecute()
            {
                m_control.CollapseAll();
            }
        }

        public class ScriptControlInvert : Action
        {
            ScriptControl m_control;

            public ScriptControlInvert(ScriptControl control)
            {
                m_control = control;
                this.Text = "Invert Categories";
                this.Description = "Expand collapsed categories and collapse expanded catetories";
            }

            protected override void InnerExecute()
            {
                m_control.Invert();
            }
        }
        #endregion

        #region Designer
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        protected CustomFlowLayoutPanel m_mainPanel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.m_mainPanel = new LanneRia.CustomControls.CustomFlowLayoutPanel();
            this.SuspendLayout();
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.AutoSize = true;
            this.m_mainPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_mainPanel.AutoScroll = true;
            this.m_mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_mainPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.m_mainPanel.Location = new System.Drawing.Point(0, 0);
            this.m_mainPanel.Name = "m_mainPanel";
            this.m_mainPanel.Size = new System.Drawing.Size(150, 150);
            this.m_mainPanel.TabIndex = 0;
            this.m_mainPanel.WrapContents = false;
            // 
            // ScriptControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(150, 150);
            this.Controls.Add(this.m_mainPanel);
            this.Name = "ScriptControl";
            this.ResumeLayout(false);
        }
        #endregion
        #region Local Vars
        /// <summary>
        /// Starts at -1 and is put back to -1 each time EndRow closes a row.
        /// </summary>
        protected int m_tallestControlHeight = -1;

        private BalloonToolTip m_toolTip;
        /// <summary>
        /// Shared by all instances and filled on first use of ScriptControlTypes; keys are
        /// lower-cased class names.
        /// </summary>
        private static Dictionary<string, Type> s_iScriptControlTypes;

        /// <summary>
        /// Maps each registered name to its control; tab controls are registered here too, so their
        /// names share the same namespace and count toward tab order.
        /// </summary>
        protected Dictionary<string, IScriptControl> m_nameControlPairs;
        /// <summary>
        /// Radio buttons grouped by the group name passed to AddRadioControl, which is also stored
        /// in each radio's TheFilter.
        /// </summary>
        protected Dictionary<string, List<RadioControl>> m_radioControlGroups;

        /// <summary>
        /// Each flag marks an open container of its kind; at most one of each can be open at once,
        /// since every Add method throws if its flag is already set.
        /// </summary>
        protected bool m_addingRow;
        protected bool m_addingTabControl;
        protected bool m_addingTabPage;
        protected bool m_addingGroupBox;

        protected ScriptTabControl m_currentTabControl;
        protected CustomTabPage m_currentTabPage;
        protected CustomGroupBox m_currentGroupBox;
        protected CustomFlowLayoutPanel m_currentTabPagePanel;
        protected CustomFlowLayoutPanel m_currentRowPanel;
        protected CustomFlowLayoutPanel m_currentGroupBoxPanel;
        #endregion

        public ScriptControl()
        {
            InitializeComponent();

            m_nameControlPairs = new Dictionary<string, IScriptControl>();
            m_radioControlGroups = new Dictionary<string, List<RadioControl>>();
            m_toolTip = new BalloonToolTip();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Mono works out a panel's scroll bars only once it has a window, so rows added before
            // then (a wizard's properties page) get them from this layout.
            m_mainPanel.PerformLayout();
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so adding or removing entries through it
        /// changes what the Get and Set methods can find.
        /// </summary>
        public Dictionary<string, IScriptControl> NameControlPairs
        {
            get
            {
                return m_nameControlPairs;
            }
        }

        #region Get/Set Values
        /// <summary>
        /// Every accessor in this region throws InvalidOperationException for a name that was never
        /// registered, rather than letting the dictionary's KeyNotFoundException escape.
        /// </summary>
        public object GetValue(string name)
        {
            if (!m_nameControlPairs.ContainsKey(name))
            {
                throw new InvalidOperationException(String2.BuildString("GetValue: Control with name ", name, " could not be found"));
            }
            else
            {
                return m_nameControlPairs[name].TheValue;
            }
        }

        public void SetValue(string name, object value)
        {
            if (!m_nameControlPairs.ContainsKey(name))
            {
                throw new InvalidOperationException(String2.BuildString("SetValue: Control with name ", name, " could not be found"));
            }
            else
            {
                m_nameControlPairs[name].TheValue = value;
            }
        }

        public void SetTooltip(string name, string tooltip)
        {
            if (!m_nameControlPairs.ContainsKey(name))
            {
                throw new InvalidOperationException(String2.BuildString("SetTooltip: Control with name ", name, " could not be found"));
            }
            else
            {
                // The tooltip goes both to the shared balloon tooltip, which needs the control
                // cast to Control, and to the control itself.
                m_toolTip.SetToolTip((Control)m_nameControlPairs[name], tooltip);
                m_nameControlPairs[name].SetTooltip(tooltip);
            }
        }

        public bool GetEnabled(string name)
        {
            if (!m_nameControlPairs.ContainsKey(name))
            {
                throw new InvalidOperationException(String2.BuildString("GetEnabled: Control with name ", name, " could not be found"));
            }
            else
            {
                return m_nameControlPairs[name].Enabled;
            }
        }

        public void SetEnabled(string name, bool enabled)
        {
            if (!m_nameControlPairs.ContainsKey(name))
            {
                throw new InvalidOperationException(String2.BuildString("SetEnabled: Control with name ", name, " could not be found"));
            }
            else
            {
                m_nameControlPairs[name].Enabled = enabled;
            }
        }

        public void SetItems(string name, string[] items)
        {
            if (!m_nameControlPairs.ContainsKey(name))
            {
                throw new InvalidOperationException(String2.BuildString("SetItems: Control with name ", name, " could not be found"));
            }
            else
            {
                m_nameControlPairs[name].TheItems = items;
            }
        }

        public string[] GetItems(string name)
        {
            if (!m_nameControlPairs.ContainsKey(name))
            {
                throw new InvalidOperationException(String2.BuildString("GetItems: Control with name ", name, " could not be found"));
            }
            else
            {
                return m_nameControlPairs[name].TheItems;
            }
        }
        #endregion

        #region Row Controls
        /// <summary>
        /// Only one row can be open; rows do not nest. The returned panel has no parent yet, and
        /// where it ends up is decided by the flags at the time EndRow is called, not now.
        /// </summary>
        public Control AddRow()
        {
            if (m_addingRow)
            {
                throw new InvalidOperationException("AddRow(): A row is already being added.");
            }

            m_addingRow = true;
            m_currentRowPanel = new CustomFlowLayoutPanel();
            m_currentRowPanel.FlowDirection = FlowDirection.LeftToRight;
            m_currentRowPanel.WrapContents = false;
            // Left, top and bottom margins are zero so rows stack tightly; only the right side
            // gets padding.
            m_currentRowPanel.Margin = new Padding(0, 0, c_rowRightPadding, 0);
            m_currentRowPanel.AutoSize = true;
            m_currentRowPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            return m_currentRowPanel;
        }

        public void EndRow()
        {
            if (!m_addingRow)
            {
                throw new InvalidOperationException("EndRow(): There is no row to end.");
            }

            // The row goes to the innermost open container. A group box wins over a tab page
            // because a group box opened inside a page is itself attached to that page later.
            if (m_addingGroupBox)
            {
                m_currentGroupBoxPanel.Controls.Add(m_currentRowPanel);
            }
            else if (m_addingTabPage)
            {
                m_currentTabPagePanel.Controls.Add(m_currentRowPanel);
            }
            else
            {
                m_mainPanel.Controls.Add(m_currentRowPanel);
            }

            m_addingRow = false;
            m_tallestControlHeight = -1;
            m_currentRowPanel = null;
        }
        #endregion

        #region Tab Controls
        /// <summary>
        /// A negative width or height keeps the tab control's default size for that dimension. The
        /// control is registered by name at once, but it is only placed in the main panel by
        /// EndTabControl, so it always sits at the top level even if a group box is open.
        /// </summary>
        public Control AddTabControl(string name, int width, int height)
        {
            if (m_addingTabControl)
            {
                throw new InvalidOperationException("AddTabControl(): A tab control is already being added.");
            }

            m_addingTabControl = true;
            m_currentTabControl = new ScriptTabControl();

            if (width < 0)
            {
                width = m_currentTabControl.Size.Width;
            }
            if (height < 0)
            {
                height = m_currentTabControl.Size.Height;
            }

            m_currentTabControl.Name = name;
            m_currentTabControl.Size = new Size(width, height);
            // TabIndex is the number of names registered so far, so tab order follows creation
            // order across tab controls and ordinary controls alike.
            m_currentTabControl.TabIndex = m_nameControlPairs.Count;

            // Dictionary.Add throws ArgumentException if the name is already registered.
            m_nameControlPairs.Add(m_currentTabControl.Name, m_currentTabControl);

            return m_currentTabControl;
        }

        public void EndTabControl()
        {
            if (!m_addingTabControl)
            {
                throw new InvalidOperationException("EndTabControl(): There is no tab control to end.");
            }

            m_mainPanel.Controls.Add(m_currentTabControl);

            m_addingTabControl = false;
            m_currentTabControl = null;
        }

        /// <summary>
        /// Needs an open tab control, and only one page can be open at a time. The page's flow
        /// panel is kept separately and is only put into the page when EndTabPage runs.
        /// </summary>
        public Control AddTabPage(string text)
        {
            if (m_addingTabPage)
            {
                throw new InvalidOperationException("AddTabPage(): A tab page is already being added.");
            }
            if (!m_addingTabControl)
            {
                throw new InvalidOperationException("AddTabPage(): There is no tab control to add a tab page to.");
            }

            m_addingTabPage = true;
            m_currentTabPage = new CustomTabPage(text);
            m_currentTabPagePanel = new CustomFlowLayoutPanel();
            m_currentTabPagePanel.AutoScroll = true;
            m_currentTabPagePanel.Dock = DockStyle.Fill;
            m_currentTabPagePanel.FlowDirection = FlowDirection.TopDown;
            m_currentTabPagePanel.WrapContents = false;
            m_currentTabPagePanel.AutoSize = true;
            m_currentTabPagePanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            return m_currentTabPage;
        }

        /// <summary>
        /// The panel is placed in the page, and the page in the current tab control. The flag is
        /// cleared first, so any later control goes to the next open container.
        /// </summary>
        public void EndTabPage()
        {
            if (!m_addingTabPage)
            {
                throw new InvalidOperationException("EndTabPage(): There is no tab page to end.");
            }

            m_addingTabPage = false;
            m_currentTabPage.Controls.Add(m_currentTabPagePanel);
            m_currentTabPagePanel = null;
            m_currentTabControl.TabPages.Add(m_currentTabPage);
            m_currentTabPage = null;
        }
        #endregion

        #region GroupBoxes
        /// <summary>
        /// Group boxes do not nest; a second AddGroupBox before EndGroupBox throws. The contents
        /// collect in a separate flow panel that becomes the box's child in EndGroupBox.
        /// </summary>
        public Control AddGroupBox(string name, string text, bool collapsible)
        {
            if (m_addingGroupBox)
            {
                throw new InvalidOperationException("AddGroupBox(): A group box is already being added.");
            }

            m_addingGroupBox = true;
            m_currentGroupBox = new CustomGroupBox();
            m_currentGroupBox.Name = name;
            m_currentGroupBox.Text = text;
            m_currentGroupBox.Collapsible = collapsible;

            m_currentGroupBoxPanel = new CustomFlowLayoutPanel();
            m_currentGroupBoxPanel.AutoScroll = true;
            m_currentGroupBoxPanel.AutoSize = true;
            m_currentGroupBoxPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_currentGroupBoxPanel.Dock = DockStyle.Fill;
            m_currentGroupBoxPanel.FlowDirection = FlowDirection.TopDown;
            m_currentGroupBoxPanel.WrapContents = false;

            return m_currentGroupBox;
        }

        public void EndGroupBox(bool isCollapsed)
        {
            EndGroupBox(isCollapsed, -1);
        }

        /// <summary>
        /// A negative newWidth makes the box fill the width of its parent container, minus margins.
        /// The one-argument overload always passes -1.
        /// </summary>
        public void EndGroupBox(bool isCollapsed, int newWidth)
        {
            if (!m_addingGroupBox)
            {
                throw new InvalidOperationException("EndGroupBox(): There is no group box to end.");
            }

            // The flag is cleared before the box is placed, so the placement below only looks at
            // whether a tab page is open.
            m_addingGroupBox = false;

            // Get the height of the flow control
            int flowControlHeight;

            // The expanded height is the panel's top and bottom margins plus the heights of its
            // children; the children's own margins are not added. With margins of 3 and rows 20
            // and 25 high, this gives 51.
            flowControlHeight = m_currentGroupBoxPanel.Margin.Top;
            foreach (Control c in m_currentGroupBoxPanel.Controls)
            {
                flowControlHeight += c.Height;
            }
            flowControlHeight += m_currentGroupBoxPanel.Margin.Bottom;

            m_currentGroupBox.Controls.Add(m_currentGroupBoxPanel);
            m_currentGroupBoxPanel = null;
            // The height is the content height plus CollapsedHeight. It is set to the full
            // expanded size before IsCollapsed is applied.
            m_currentGroupBox.Height = flowControlHeight + m_currentGroupBox.CollapsedHeight;
            m_currentGroupBox.IsCollapsed = isCollapsed;

            if (m_addingTabPage)
            {
                // Inside a tab page the box is sized from the tab control, not the page. For
                // example, a 400-pixel tab control with a horizontal margin of 6 and a page panel
                // margin of 6 gives 388.
                m_currentGroupBox.Width = newWidth >= 0 ? newWidth : (m_currentTabControl.Width - m_currentTabControl.Margin.Horizontal) -
                                                            m_currentTabPagePanel.Margin.Horizontal;
                m_currentTabPagePanel.Controls.Add(m_currentGroupBox);
            }
            else
            {
                // Outside a tab page the box spans the main panel's width minus its horizontal
                // margin.
                m_currentGroupBox.Width = newWidth >= 0 ? newWidth : m_mainPanel.Width - m_mainPanel.Margin.Horizontal;
                m_mainPanel.Controls.Add(m_currentGroupBox);
            }

            m_currentGroupBox = null;
        }

        /// <summary>
        /// Replaces this control's context menu with the three category actions. When the Mono X11
        /// flag is on, it uses the older ContextMenu type; otherwise it uses ContextMenuStrip.
        /// </summary>
        public void ShowGroupBoxMenu()
        {
            bool monoForceX11 = TelriRo.Environment2.MonoMacForceX11;

            IActionContextMenu contextMenu;

            if (monoForceX11)
            {
                contextMenu = new ActionContextMenu();
            }
            else
            {
                contextMenu = new ActionContextMenuStrip();
            }

            contextMenu.AddActionMenuItem(new ScriptControlExpandAll(this));
            contextMenu.AddActionMenuItem(new ScriptControlCollapseAll(this));
            contextMenu.AddActionMenuItem(new ScriptControlInvert(this));

            if (monoForceX11)
            {
                this.ContextMenu = contextMenu as ContextMenu;
            }
            else
            {
                this.ContextMenuStrip = contextMenu as ContextMenuStrip;
            }
        }

        public virtual void CollapseAll()
        {
            CollapseAllChildren(m_mainPanel);
        }

        /// <summary>
        /// Walks the whole control tree depth first, so group boxes inside tab pages, rows or other
        /// group boxes are all reached. A child is handled before its parent box.
        /// </summary>
        private void CollapseAllChildren(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                CollapseAllChildren(c);
                CustomGroupBox groupBox = c as CustomGroupBox;
                if (groupBox != null)
                {
                    groupBox.IsCollapsed = true;
                }
            }
        }

        public virtual void ExpandAll()
        {
            ExpandAllChildren(m_mainPanel);
        }

        private void ExpandAllChildren(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                ExpandAllChildren(c);
                CustomGroupBox groupBox = c as CustomGroupBox;
                if (groupBox != null)
                {
                    groupBox.IsCollapsed = false;
                }
            }
        }

        /// <summary>
        /// Flips each group box on its own, so a mix of collapsed and expanded boxes stays mixed,
        /// with every state reversed.
        /// </summary>
        public virtual void Invert()
        {
            InvertChildren(m_mainPanel);
        }

        private void InvertChildren(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                InvertChildren(c);
                CustomGroupBox groupBox = c as CustomGroupBox;
                if (groupBox != null)
                {
                    groupBox.IsCollapsed = !groupBox.IsCollapsed;
                }
            }
        }
        #endregion

        #region Controls
        /// <summary>
        /// The public Add overloads only fill in defaults for the full AddControl: no items, an
        /// empty filter, a zero range and -1 for any size not given, which keeps the control's
        /// natural size. An empty tooltip string means none is set.
        /// </summary>
        public IScriptControl AddControl(string name, string type, object value)
        {
            return AddControl(name, type, value, new string[] { }, "", 0, 0, 0, 0, -1, -1);
        }

        public IScriptControl AddControl(string name, string type, object value, string tooltip)
        {
            return AddControl(name, type, value, new string[] { }, "", 0, 0, 0, 0, -1, -1, tooltip);
        }

        public IScriptControl AddControl(string name, string type, object value, int width, int height)
        {
            return AddControl(name, type, value, new string[] { }, "", 0, 0, 0, 0, width, height);
        }

        public IScriptControl AddControl(string name, string type, object value, int width, int height, string tooltip)
        {
            return AddControl(name, type, value, new string[] { }, "", 0, 0, 0, 0, width, height, tooltip);
        }

        /// <summary>
        /// Range controls pass their minimum, maximum, decimal places and increment through
        /// unchanged; the control type decides how they are used.
        /// </summary>
        public IScriptControl AddRangeControl(string name, string type, object value, decimal minimum, decimal maximum, int decimalPlaces, decimal increment)
        {
            return AddControl(name, type, value, new string[] { }, "", minimum, maximum, decimalPlaces, increment, -1, -1);
        }

        public IScriptControl AddRangeControl(string name, string type, object value, decimal minimum, decimal maximum, int decimalPlaces, decimal increment, string tooltip)
        {
            return AddControl(name, type, value, new string[] { }, "", minimum, maximum, decimalPlaces, increment, -1, -1, tooltip);
        }

        public IScriptControl AddRangeControl(string name, string type, object value, decimal minimum, decimal maximum, int decimalPlaces, decimal increment, int width, int height)
        {
            return AddControl(name, type, value, new string[] { }, "", minimum, maximum, decimalPlaces, increment, width, height);
        }

        public IScriptControl AddRangeControl(string name, string type, object value, decimal minimum, decimal maximum, int decimalPlaces, decimal increment, int width, int height, string tooltip)
        {
            return AddControl(name, type, value, new string[] { }, "", minimum, maximum, decimalPlaces, increment, width, height, tooltip);
        }

        /// <summary>
        /// Selection controls differ only in passing a filter string, which ends up in the
        /// control's TheFilter.
        /// </summary>
        public IScriptControl AddSelectionControl(string name, string type, object value, string filter)
        {
            return AddControl(name, type, value, new string[] { }, filter, 0, 0, 0, 0, -1, -1);
        }

        public IScriptControl AddSelectionControl(string name, string type, object value, string filter, string tooltip)
        {
            return AddControl(name, type, value, new string[] { }, filter, 0, 0, 0, 0, -1, -1, tooltip);
        }

        public IScriptControl AddSelectionControl(string name, string type, object value, string filter, int width, int height)
        {
            return AddControl(name, type, value, new string[] { }, filter, 0, 0, 0, 0, width, height);
        }

        public IScriptControl AddSelectionControl(string name, string type, object value, string filter, int width, int height, string tooltip)
        {
            return AddControl(name, type, value, new string[] { }, filter, 0, 0, 0, 0, width, height, tooltip);
        }

        /// <summary>
        /// Combo controls pass their item list. An empty array leaves the control's own items
        /// alone, because AddControl only assigns non-empty lists.
        /// </summary>
        public IScriptControl AddComboControl(string name, string type, object value, string[] items)
        {
            return AddControl(name, type, value, items, "", 0, 0, 0, 0, -1, -1);
        }

        public IScriptControl AddComboControl(string name, string type, object value, string[] items, string tooltip)
        {
            return AddControl(name, type, value, items, "", 0, 0, 0, 0, -1, -1, tooltip);
        }

        public IScriptControl AddComboControl(string name, string type, object value, string[] items, int width, int height)
        {
            return AddControl(name, type, value, items, "", 0, 0, 0, 0, width, height);
        }

        public IScriptControl AddComboControl(string name, string type, object value, string[] items, int width, int height, string tooltip)
        {
            return AddControl(name, type, value, items, "", 0, 0, 0, 0, width, height, tooltip);
        }

        public IScriptControl AddRadioControl(string name, string type, object value, string text, string groupName)
        {
            return AddRadioControl(name, type, value, text, groupName, -1, -1);
        }

        public IScriptControl AddRadioControl(string name, string type, object value, string text, string groupName, string tooltip)
        {
            return AddRadioControl(name, type, value, text, groupName, -1, -1, tooltip);
        }

        public IScriptControl AddRadioControl(string name, string type, object value, string text, string groupName, int width, int height)
        {
            return AddRadioControl(name, type, value, text, groupName, width, height, "");
        }

        /// <summary>
        /// The radio's text is sent as its single item and the group name as its filter. The cast
        /// throws InvalidCastException if the type name did not resolve to a RadioControl.
        /// </summary>
        public IScriptControl AddRadioControl(string name, string type, object value, string text, string groupName, int width, int height, string tooltip)
        {
            IScriptControl control = AddControl(name, type, value, new string[] { text }, groupName, 0, 0, 0, 0, width, height, tooltip);
            RadioControl radioControl = (RadioControl)control;

            // The first radio with a given group name creates the group's list; later ones are
            // appended in creation order.
            if (!m_radioControlGroups.ContainsKey(groupName))
            {
                List<RadioControl> radioControlGroup = new List<RadioControl>();
                radioControlGroup.Add(radioControl);
                m_radioControlGroups.Add(groupName, radioControlGroup);
            }
            else
            {
                m_radioControlGroups[groupName].Add(radioControl);
            }

            radioControl.CheckChanged += new RadioControl.CheckChangedDelegate(RadioControl_CheckChanged);

            return control;
        }

        #region Add Controls Implementation
        /// <summary>
        /// These overloads resolve a type name to a new instance through GetIScriptControl, or take
        /// a ready-made control, and forward to the last overload with an empty tooltip when none
        /// is given.
        /// </summary>
        protected IScriptControl AddControl(string name, string type, object value, string[] items, string filter, decimal minimum, decimal maximum, int decimalPlaces, decimal increment, int width, int height)
        {
            return AddControl(name, GetIScriptControl(type), value, items, filter, minimum, maximum, decimalPlaces, increment, width, height, "");
        }

        protected IScriptControl AddControl(string name, string type, object value, string[] items, string filter, decimal minimum, decimal maximum, int decimalPlaces, decimal increment, int width, int height, string tooltip)
        {
            return AddControl(name, GetIScriptControl(type), value, items, filter, minimum, maximum, decimalPlaces, increment, width, height, tooltip);
        }

        protected IScriptControl AddControl(string name, IScriptControl control, object value, string[] items, string filter, decimal minimum, decimal maximum, int decimalPlaces, decimal increment, int width, int height)
        {
            return AddControl(name, control, value, items, filter, minimum, maximum, decimalPlaces, increment, width, height, "");
        }

        /// <summary>
        /// The properties are set before the value, so range, items and decimal places are already
        /// in place when TheValue is assigned.
        /// </summary>
        protected IScriptControl AddControl(string name, IScriptControl control, object value, string[] items, string filter, decimal minimum, decimal maximum, int decimalPlaces, decimal increment, int width, int height, string tooltip)
        {
            control.Name = name;
            control.TheFilter = filter;
            if (items.Length > 0)
            {
                control.TheItems = items;
            }
            control.DecimalPlaces = decimalPlaces;
            control.Minimum = minimum;
            control.Maximum = maximum;
            control.Increment = increment;
            control.TheValue = value;
            // A negative size in either dimension keeps whatever the new control reports as its
            // current size for that dimension.
            if (width < 0)
            {
                width = control.Size.Width;
            }
            if (height < 0)
            {
                height = control.Size.Height;
            }
            control.Size = new Size(width, height);
            control.TabIndex = m_nameControlPairs.Count;

            // The control goes to the innermost open container: an open row first, then a group
            // box, then a tab page, otherwise the main panel.
            if (m_addingRow)
            {
                m_currentRowPanel.Controls.Add((Control)control);
            }
            else if (m_addingGroupBox)
            {
                m_currentGroupBoxPanel.Controls.Add((Control)control);
            }
            else if (m_addingTabPage)
            {
                m_currentTabPagePanel.Controls.Add((Control)control);
            }
            else
            {
                m_mainPanel.Controls.Add((Control)control);
            }

            // A null or empty tooltip leaves both the balloon tooltip and the control without one.
            if (!string.IsNullOrEmpty(tooltip))
            {
                m_toolTip.SetToolTip((Control)control, tooltip);
                control.SetTooltip(tooltip);
            }

            // Names must be unique; Dictionary.Add throws ArgumentException on a duplicate, and by
            // then the control has already been placed in its container.
            m_nameControlPairs.Add(control.Name, control);

            return control;
        }
        #endregion
        #endregion

        #region Static Methods
        /// <summary>
        /// The lookup ignores case because both the key and the requested name are lower-cased. Any
        /// failure, such as an unknown or null name, a constructor that throws or a failed cast, is
        /// rethrown as InvalidControlException with the original as its inner exception.
        /// </summary>
        protected IScriptControl GetIScriptControl(string type)
        {
            try
            {
                return (IScriptControl)Activator.CreateInstance(ScriptControlTypes[type.ToLower()]);
            }
            catch (Exception e)
            {
                throw new InvalidControlException(type, e);
            }
        }

        /// <summary>
        /// Built once from every class that supports IScriptControl and keyed by its lower-cased
        /// simple name. Two such classes whose names differ only by case or namespace make Add
        /// throw while the map is being built.
        /// </summary>
        protected static Dictionary<string, Type> ScriptControlTypes
        {
            get
            {
                if (s_iScriptControlTypes == null)
                {
                    s_iScriptControlTypes = new Dictionary<string, Type>();
                    foreach (Type c in AppDomain2.GetClassesSupportingInterface(typeof(IScriptControl), false))
                    {
                        s_iScriptControlTypes.Add(c.Name.ToLower(), c);
                    }
                }
                return s_iScriptControlTypes;
            }
        }
        #endregion

        #region Radio Control
        /// <summary>
        /// The group is found through the sender's TheFilter, which holds its group name. When the
        /// sender becomes checked, every member is set to whether it is the sender. For example,
        /// with A, B and C, checking B leaves A false, B true and C false. Each change is wrapped
        /// in the BeginCheckChanging and EndCheckChanging calls.
        /// </summary>
        private void RadioControl_CheckChanged(RadioControl sender)
        {
            if (m_radioControlGroups.ContainsKey(sender.TheFilter) && (bool)sender.TheValue)
            {
                List<RadioControl> radioControlGroup = m_radioControlGroups[sender.TheFilter];
                foreach (RadioControl r in radioControlGroup)
                {
                    r.BeginCheckChanging();
                    r.TheValue = r.Equals(sender);
                    r.EndCheckChanging();
                }
            }

            // The value-modified event is raised for every check change, including unchecking and
            // radios whose group is unknown.
            sender.RaiseValueModifiedEvent();
        }
        #endregion
    }
}
