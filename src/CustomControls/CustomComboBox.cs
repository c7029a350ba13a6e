/*
 * Builds a self-painted combo box on ListControl. An inner CustomTextBox holds the text, and a
 * CustomListBox hosted in a CustomToolStripDropDown popup serves as the item list. The
 * SelectedIndex setter keeps m_selectedIndex, the list box selection and the text box text in
 * step, and list clicks commit through it. Child mouse and focus events are re-raised as the box's
 * own, so hover, press and focus painting treat the children as part of the box. AdjustControls
 * derives the box height and the button and content rectangles from the text box. OnPaint draws
 * from those rectangles and the hover, pressed and dropped flags.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
    /// <summary>
    /// Items live in the inner list box, not in ListControl. The ListControl item hooks below do
    /// nothing, and the data source, format and member settings are copied onto the list box.
    /// </summary>
    public class CustomComboBox : ListControl, ICustomControl, ICustomComboBox
    {
        #region Fields

        /// <summary>
        /// m_hovered and m_pressed only choose the background colours in OnPaint.
        /// </summary>
        private bool m_hovered = false;
        private bool m_pressed = false;
        /// <summary>
        /// When set, the next OnResize runs AdjustControls again. AdjustControls and the Font
        /// setter both set it.
        /// </summary>
        private bool m_resizing = false;
        /// <summary>
        /// Records whether the popup was asked to open. The popup's Closed handler may clear it
        /// without going through IsDroppedDown.
        /// </summary>
        private bool m_isDroppedDown = false;

        /// <summary>
        /// Pixel cap on the list height used when the popup opens.
        /// </summary>
        private int m_dropDownHeight = 200;
        /// <summary>
        /// How many leading items count toward the list height.
        /// </summary>
        private int m_maxDropDownItems = 8;
        /// <summary>
        /// -1 means no selection. The SelectedIndex getter also reports -1 once this index is past
        /// the item count.
        /// </summary>
        private int m_selectedIndex = -1;

        /// <summary>
        /// DropDownList paints the text in OnPaint and opens on a click anywhere. The other styles
        /// show the text box and open only from the button.
        /// </summary>
        private ComboBoxStyle m_dropDownStyle = ComboBoxStyle.DropDownList;

        private ToolStripControlHost m_controlHost;
        private CustomListBox m_listBox;

        /// <summary>
        /// Both rectangles start at 1x1 and are recomputed by AdjustControls, which the constructor
        /// calls.
        /// </summary>
        private Rectangle m_rectButton = new Rectangle(0, 0, 1, 1);
        private Rectangle m_rectContent = new Rectangle(0, 0, 1, 1);

        private CustomToolStripDropDown m_popupControl;
        private CustomTextBox m_textBox;
        
        /// <summary>
        /// When non-null, OnPaint uses these options instead of the shared manager's, and the list
        /// box receives them too.
        /// </summary>
        private CustomControlOptions m_controlOptionsOverride;

        #endregion Fields

        #region Constructor

        public CustomComboBox()
        {
            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer lets OnPaint draw the
            // whole box without flicker. SupportsTransparentBackColor goes with the parent-painted
            // background in OnPaintBackground.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ContainerControl, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserMouse, true);
            SetStyle(ControlStyles.UserPaint, true);

            // Starting size only. AdjustControls replaces Height with one derived from the text
            // box.
            Height = 21;
            Width = 95;

            SuspendLayout();

            // 
            // textBox1
            // 
            m_textBox = new CustomTextBox();

            m_textBox.BorderStyle = BorderStyle.None;
            m_textBox.DrawBorder = false;
            // AdjustControls moves the text box to Top 4, Left 5 and sets its width, so this
            // location and size are only a starting point.
            m_textBox.Location = new Point(3, 4);
            m_textBox.Size = new Size(60, 13);
            m_textBox.TabIndex = 0;
            m_textBox.WordWrap = false;
            m_textBox.Margin = new Padding(0);
            m_textBox.Padding = new Padding(0);
            m_textBox.TextAlign = HorizontalAlignment.Left;
            // Adding the child runs OnControlAdded, which hooks the text box's mouse and focus
            // events to this box.
            Controls.Add(m_textBox);
            ResumeLayout(false);
            // With a 13 px text box this gives Height 4 + 13 + 4 = 21 and a 19 px button at the
            // right edge.
            AdjustControls();

            // 
            // listBox1
            // 
            m_listBox = new CustomListBox();

            // IntegralHeight makes the list box snap its height to whole items.
            m_listBox.IntegralHeight = true;
            m_listBox.BorderStyle = BorderStyle.FixedSingle;
            m_listBox.SelectionMode = SelectionMode.One;
            // The list box lives in the popup, not in this control's tree, so it gets its own
            // BindingContext for DataSource binding.
            m_listBox.BindingContext = new BindingContext();

            // The host wraps the list box so the ToolStripDropDown can show it as an item.
            m_controlHost = new ToolStripControlHost(m_listBox);
            m_controlHost.Padding = new Padding(0);
            m_controlHost.Margin = new Padding(0);
            // AutoSize is off because IsDroppedDown sets the host Size to the list box size
            // itself.
            m_controlHost.AutoSize = false;
            m_controlHost.ControlAlign = ContentAlignment.TopLeft;
            
            m_popupControl = new CustomToolStripDropDown();
            m_popupControl.Padding = new Padding(0);
            m_popupControl.Margin = new Padding(0);
            m_popupControl.AutoSize = true;
            m_popupControl.DropShadowEnabled = false;
            m_popupControl.Items.Add(m_controlHost);
            // The popup can close without IsDroppedDown, for example on a click elsewhere, so this
            // handler resets the press and hover state.
            m_popupControl.Closed += new ToolStripDropDownClosedEventHandler(_popupControl_Closed);

            // 
            // Events
            // 
            m_listBox.MeasureItem += new MeasureItemEventHandler(_listBox_MeasureItem);
            // The list box's owner-draw events are re-raised as this box's DrawItem and
            // MeasureItem, with the box as sender.
            m_listBox.DrawItem += new DrawItemEventHandler(_listBox_DrawItem);
            m_listBox.MouseClick += new MouseEventHandler(_listBox_MouseClick);
            m_listBox.MouseMove += new MouseEventHandler(_listBox_MouseMove);
            // A change in text box height, for example after a font change, re-runs the layout.
            m_textBox.Resize += new EventHandler(_textBox_Resize);
            // Text edits in the inner box surface as this control's TextChanged.
            m_textBox.TextChanged += new EventHandler(_textBox_TextChanged);

            // Assigning base.Font skips the overridden setter, so m_resizing and the text box font
            // are not touched here.
            if (TelriRo.Environment2.IsWindows7OrLater)
                base.Font = SystemFonts.DialogFont;
            else
                base.Font = SystemFonts.IconTitleFont;
        }

        #endregion

        #region Methods

        /// <summary>
        /// A new data source starts at the first item. The SelectedIndex setter does nothing if the
        /// list is empty.
        /// </summary>
        protected override void OnDataSourceChanged(EventArgs e)
        {
            SelectedIndex = 0;
            base.OnDataSourceChanged(e);
        }

        protected override void OnDisplayMemberChanged(EventArgs e)
        {
            // The list box must have the new member before re-selecting, because the text comes
            // from its GetItemText.
            m_listBox.DisplayMember = DisplayMember;
            // Reassigning the same index refreshes the text box text for the new DisplayMember and
            // raises SelectedIndexChanged again.
            SelectedIndex = SelectedIndex;
            base.OnDisplayMemberChanged(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // Invalidate(true) also repaints the children, so disabled colours reach the text box.
            Invalidate(true);
            base.OnEnabledChanged(e);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            m_textBox.ForeColor = ForeColor;
            base.OnForeColorChanged(e);
        }

        protected override void OnFormatInfoChanged(EventArgs e)
        {
            // The format settings go to the list box because its GetItemText produces the text
            // shown in the box.
            m_listBox.FormatInfo = FormatInfo;
            base.OnFormatInfoChanged(e);
        }

        protected override void OnFormatStringChanged(EventArgs e)
        {
            m_listBox.FormatString = FormatString;
            base.OnFormatStringChanged(e);
        }

        protected override void OnFormattingEnabledChanged(EventArgs e)
        {
            m_listBox.FormattingEnabled = FormattingEnabled;
            base.OnFormattingEnabledChanged(e);
        }

        /// <summary>
        /// The property is hidden from the designer. Setting it updates the text box font and marks
        /// the next resize for a re-layout.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                // The flag is set before the text box font changes, so a resize that follows runs
                // AdjustControls.
                m_resizing = true;
                m_textBox.Font = value;
                base.Font = value;
                Invalidate(true);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            // Every added child gets these handlers. Each re-raises the event as this box's own,
            // so hovering or clicking the text box acts like hovering or clicking the box.
            e.Control.MouseDown += new MouseEventHandler(Control_MouseDown);
            e.Control.MouseEnter += new EventHandler(Control_MouseEnter);
            e.Control.MouseLeave += new EventHandler(Control_MouseLeave);
            e.Control.GotFocus += new EventHandler(Control_GotFocus);
            e.Control.LostFocus += new EventHandler(Control_LostFocus);
            base.OnControlAdded(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            m_hovered = true;
            Invalidate(true);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // MouseLeave also fires when the pointer moves onto a child. Checking the pointer's
            // screen position keeps the hover state while it is still inside the box.
            if (!RectangleToScreen(ClientRectangle).Contains(MousePosition))
            {
                m_hovered = false;
                Invalidate(true);
            }
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Enabled)
            {
                return;
            }

            // Focus goes to the inner text box so keyboard input lands there.
            m_textBox.Focus();

            // MousePosition is in screen coordinates, so the button rectangle is converted to
            // match. In DropDownList any click toggles the list; the other styles need the button.
            if (RectangleToScreen(m_rectButton).Contains(MousePosition) ||
                DropDownStyle == ComboBoxStyle.DropDownList)
            {
                m_pressed = true;
                Invalidate(true);
                // Each accepted mouse-down toggles the popup. Opening and closing happen in the
                // IsDroppedDown setter.
                if (IsDroppedDown)
                {
                    IsDroppedDown = false;
                }
                else
                {
                    IsDroppedDown = true;
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The press state is cleared, and hover is recomputed from where the pointer was
            // released.
            m_pressed = false;
            if (!RectangleToScreen(ClientRectangle).Contains(MousePosition))
            {
                m_hovered = false;
            }
            else
            {
                m_hovered = true;
            }
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            Invalidate(true);
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // ContainsFocus is still true when focus only moved to a child, and then no repaint is
            // needed.
            if (!ContainsFocus)
            {
                Invalidate();
            }
            base.OnLostFocus(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // Subscribers to this class's SelectedIndexChanged run before the repaint and before
            // the base handling.
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }

            Invalidate(true);

            base.OnSelectedIndexChanged(e);
        }

        protected override void OnValueMemberChanged(EventArgs e)
        {
            m_listBox.ValueMember = ValueMember;
            SelectedIndex = SelectedIndex;
            base.OnValueMemberChanged(e);
        }

        protected override void OnResize(EventArgs e)
        {
            // Layout is only recomputed when m_resizing was set. A plain resize just repaints.
            // AdjustControls sets the flag again, so later resizes keep re-laying out.
            if (m_resizing)
            {
                m_resizing = false;
                AdjustControls();
                Invalidate(true);
            }
            else
            {
                Invalidate(true);
            }
        }

        public override string Text
        {
            // The text always comes from the inner text box, even in DropDownList where the box is
            // hidden and OnPaint draws the text.
            get
            {
                return m_textBox.Text;
            }
            set
            {
                // The inner text box raises TextChanged for this box (see _textBox_TextChanged).
                m_textBox.Text = value;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // The parent's background is painted behind the box so the rounded corners show it.
            CustomControlUtils.PaintTransparentBackground(this, pevent.Graphics, pevent.ClipRectangle);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            CustomControlManager manager = CustomControlManager.GetInstance();
            // The override wins over the manager's shared options when it is non-null.
            CustomControlOptions options = m_controlOptionsOverride != null ? m_controlOptionsOverride : manager.CustomControlOptions;
            
            Rectangle rectContent = m_rectContent;
            GraphicsPath pathContent = CustomControlUtils.CreateRoundRectangle(rectContent, -1, -1);
            Rectangle rectButton = m_rectButton;
            GraphicsPath pathButton = CustomControlUtils.CreateRightRoundRectangle(rectButton, -1, -1);

            Color cBackgroundTop, cBackgroundBottom;

            // Disabled and idle boxes use the ControlColor to lighter gradient. Pressed or open
            // boxes are flat ControlColor. Hovered boxes are flat in the lighter colour.
            if (!Enabled)
            {
                cBackgroundTop = options.ControlColor;
                cBackgroundBottom = ControlPaint.Light(options.ControlColor, options.Gradient);
            }
            else if (m_pressed || m_isDroppedDown)
            {
                cBackgroundTop = options.ControlColor;
                cBackgroundBottom = options.ControlColor;
            }
            else if (m_hovered)
            {
                cBackgroundTop = ControlPaint.Light(options.ControlColor, options.Gradient);
                cBackgroundBottom = ControlPaint.Light(options.ControlColor, options.Gradient);
            }
            else
            {
                cBackgroundTop = options.ControlColor;
                cBackgroundBottom = ControlPaint.Light(options.ControlColor, options.Gradient);
            }

            Color cContentTop;
            Color cContentBottom;

            // In DropDownList the whole body uses the button colours, so the box looks like one
            // button. The other styles use a WindowColor field with a separate button.
            if (DropDownStyle == ComboBoxStyle.DropDownList)
            {
                cContentTop = cBackgroundTop;
                cContentBottom = cBackgroundBottom;
            }
            else
            {
                cContentTop = options.WindowColor;
                cContentBottom = DropDownStyle == ComboBoxStyle.DropDownList ? ControlPaint.Light(cContentTop, options.Gradient) : cContentTop;
            }

            // The bottom colour is passed first, and with Vertical mode the first colour sits at
            // the top edge. For an idle box the lighter tone is at the top and ControlColor at the
            // bottom.
            using (LinearGradientBrush brushMain = new LinearGradientBrush(pathContent.GetBounds(), cContentBottom, cContentTop, LinearGradientMode.Vertical))
            {
                e.Graphics.FillPath(brushMain, pathContent);
            }

            if (DropDownStyle != ComboBoxStyle.DropDownList)
            {
                using (LinearGradientBrush brushBackground = new LinearGradientBrush(pathButton.GetBounds(), cBackgroundBottom, cBackgroundTop, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillPath(brushBackground, pathButton);
                }
            }

            using (Pen penBorder = new Pen(Color.Black))
            {
                e.Graphics.DrawPath(penBorder, pathContent);
                if (DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    // The separator is drawn one pixel left of the button bounds, from its top to
                    // its bottom.
                    Rectangle rectSeparator = Rectangle.Round(pathButton.GetBounds());
                    e.Graphics.DrawLine(penBorder, rectSeparator.Left - 1, rectSeparator.Top, rectSeparator.Left - 1, rectSeparator.Bottom - 1);
                }
            }

            Rectangle rectExpand = m_rectButton;
            // For a 21 px high, 19 px wide button at X, buttonMiddle = 1 + (21 - 8) / 2 = 7 and
            // buttonCenter = X + 4. The lines below are 9, 7, 5 and 3 px wide on rows 8 to 11,
            // plus a centre column down to row 12, forming a down arrow.
            int buttonMiddle = rectExpand.Y + 1 + (rectExpand.Height - 8) / 2;
            int buttonCenter = rectExpand.X + (rectExpand.Width - 11) / 2;

            using (Pen penSign = new Pen(options.ControlTextColor))
            {
                e.Graphics.DrawLine(penSign, buttonCenter, buttonMiddle + 1, buttonCenter + 8, buttonMiddle + 1);
                e.Graphics.DrawLine(penSign, buttonCenter + 1, buttonMiddle + 2, buttonCenter + 7, buttonMiddle + 2);
                e.Graphics.DrawLine(penSign, buttonCenter + 2, buttonMiddle + 3, buttonCenter + 6, buttonMiddle + 3);
                e.Graphics.DrawLine(penSign, buttonCenter + 3, buttonMiddle + 4, buttonCenter + 5, buttonMiddle + 4);
                e.Graphics.DrawLine(penSign, buttonCenter + 4, buttonMiddle + 5, buttonCenter + 4, buttonMiddle + 1);
            }

            // In DropDownList the text box is hidden, so its text is painted directly where the
            // box would sit.
            if (DropDownStyle == ComboBoxStyle.DropDownList)
            {
                using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
                {
                    sf.Alignment = StringAlignment.Near;
                    Rectangle textBoxRect = m_textBox.Bounds;
                    // The text is drawn 3 px left of the text box bounds. With Left 5 it starts at
                    // x = 2.
                    textBoxRect.Offset(-3, 0);

                    if (Enabled)
                    {
                        using (SolidBrush brush = new SolidBrush(options.WindowTextColor))
                        {
                            e.Graphics.DrawString(m_textBox.Text, Font, brush, textBoxRect.Location, sf);
                        }
                    }
                    else
                    {
                        // Disabled text uses ControlPaint's disabled look instead of
                        // WindowTextColor.
                        ControlPaint.DrawStringDisabled(e.Graphics, m_textBox.Text, Font, options.WindowColor, textBoxRect, sf);
                    }
                }

                if (Focused && ShowFocusCues && TabStop)
                {
                    // The focus rectangle is inset 2 px inside the content area.
                    Rectangle rectFocus = m_rectContent;
                    rectFocus.Inflate(-2, -2);
                    if ((Focused) && (ShowFocusCues) && (TabStop))
                    {
                        ControlPaint.DrawFocusRectangle(e.Graphics, rectFocus, options.ControlTextColor, options.ControlColor);
                    }
                }
            }

            // The paths are disposed by hand because they were not created in using blocks.
            pathContent.Dispose();
            pathButton.Dispose();
        }

        public override int SelectedIndex
        {
            get
            {
                // An index past the items (after Items.Clear, say) is no selection.
                return (m_listBox == null || m_selectedIndex < m_listBox.Items.Count) ? m_selectedIndex : -1;
            }
            // The setter ignores empty lists and indexes outside -1 to Count - 1, for example 5
            // with three items. A bound DataSource cannot be cleared to -1. Otherwise it raises
            // SelectedIndexChanged every time, even for the same index.
            set
            {
                // m_listBox is null only before the constructor creates it.
                if (m_listBox != null)
                {
                    if (m_listBox.Items.Count == 0)
                    {
                        return;
                    }

                    if ((DataSource != null) && (value == -1))
                    {
                        return;
                    }

                    if (value <= (m_listBox.Items.Count - 1) && value >= -1)
                    {
                        m_listBox.SelectedIndex = value;
                        m_selectedIndex = value;
                        // -1 empties the text. Otherwise the text is the list box's formatted item
                        // text, which applies DisplayMember and FormatString.
                        m_textBox.Text = value > -1 ? m_listBox.GetItemText(m_listBox.SelectedItem) : "";

                        this.OnSelectedIndexChanged(EventArgs.Empty);
                    }
                }
            }
        }

        public object SelectedItem
        {
            get
            {
                return m_listBox.SelectedItem;
            }
            set
            {
                // The list box resolves the item to an index, and that index is pushed through the
                // setter so the text and event follow.
                m_listBox.SelectedItem = value;
                SelectedIndex = m_listBox.SelectedIndex;
            }
        }

        public object SelectedValue
        {
            get
            {
                return base.SelectedValue;
            }
            set
            {
                base.SelectedValue = value;
            }
        }

        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }

        /// <summary>
        /// Selects the inner text box's text.
        /// </summary>
        public void SelectAll() 
        {
            m_textBox.SelectAll();
        }

        /// <summary>
        /// Raised by OnDroppedDown only after the popup has been shown, never on close.
        /// </summary>
        [Description("Occurs when IsDroppedDown changed to True."), Category("Behavior")]
        public event EventHandler DropDown;

        [Description("Occurs when the SelectedIndex property changes."), Category("Behavior")]
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// Raised only for item indexes of 0 or more, with this box as sender.
        /// </summary>
        [Category("Behavior"), Description("Occurs whenever a particular item/area needs to be painted.")]
        public event CustomDrawItemEventHandler DrawItem;

        [Category("Behavior"), Description("Occurs whenever a particular item's height needs to be calculated.")]
        public event CustomMeasureItemEventHandler MeasureItem;

        /// <summary>
        /// Read each time the popup opens. It caps the list height, plus 3 px.
        /// </summary>
        public int DropDownHeight
        {
            get
            {
                return m_dropDownHeight;
            }
            set
            {
                m_dropDownHeight = value;
            }
        }

        public CustomControlOptions ControlOptionsOverride
        {
            get
            {
                return m_controlOptionsOverride;
            }
            set
            {
                // Passed on so the popup list paints with the same options.
                m_controlOptionsOverride = value;
                m_listBox.ControlOptionsOverride = value;
            }
        }

        public ListBox.ObjectCollection Items
        {
            get
            {
                // Returns the list box's own collection, so changes to it are changes to the shown
                // items.
                return m_listBox.Items;
            }
        }

        public IList ComboItems
        {
            get
            {
                return m_listBox.Items;
            }
        }

        /// <summary>
        /// These ListControl item hooks are empty because the list box keeps and refreshes the
        /// items.
        /// </summary>
        protected override void RefreshItem(int index) { }
        protected override void RefreshItems() { }
        protected override void SetItemCore(int index, object value) { }
        protected override void SetItemsCore(IList items) { }

        public int MaxDropDownItems
        {
            get
            {
                return m_maxDropDownItems;
            }
            set
            {
                // Read each time the popup opens. Only the first MaxDropDownItems item heights
                // count toward the list height.
                m_maxDropDownItems = value;
            }
        }

        public new object DataSource
        {
            get
            {
                return base.DataSource;
            }
            set
            {
                // The list box is bound first, so OnDataSourceChanged can select index 0 from its
                // items.
                m_listBox.DataSource = value;
                base.DataSource = value;
                OnDataSourceChanged(EventArgs.Empty);
            }
        }

        public bool Sorted
        {
            get
            {
                return m_listBox.Sorted;
            }
            set
            {
                m_listBox.Sorted = value;
            }
        }

        /// <summary>
        /// Owner-draw modes make the list box raise DrawItem and MeasureItem, which reach this
        /// box's events.
        /// </summary>
        [Description("Indicates whether the code or the OS will handle the drawing of elements in the list."), Category("Behavior")]
        public DrawMode DrawMode
        {
            get
            {
                return m_listBox.DrawMode;
            }
            set
            {
                m_listBox.DrawMode = value;
            }
        }

        public ComboBoxStyle DropDownStyle
        {
            get
            {
                return m_dropDownStyle;
            }
            set
            {
                // Only the text box visibility and the repaint follow from the style. OnPaint and
                // OnMouseDown read the style each time.
                m_dropDownStyle = value;
                if (m_dropDownStyle == ComboBoxStyle.DropDownList)
                {
                    m_textBox.Visible = false;
                }
                else
                {
                    m_textBox.Visible = true;
                }
                Invalidate(true);
            }
        }

        public bool IsDroppedDown
        {
            get
            {
                return m_isDroppedDown;
            }
            set
            {
                // Only a real change acts, so repeated assignments neither reopen the popup nor
                // raise DropDown again.
                if (m_isDroppedDown != value)
                {
                    m_isDroppedDown = value;
                    if (m_isDroppedDown == false)
                    {
                        if (m_popupControl.IsDropDown)
                        {
                            m_popupControl.Close();
                        }
                    }
                    else
                    {
                        // The popup is at least as wide as the box and widens to fit the widest
                        // item text.
                        int widest = this.Width;
                        // The list box is refreshed before its item heights are read for sizing.
                        m_listBox.Refresh();

                        if (m_listBox.Items.Count > 0)
                        {
                            // Calculate height of listBox           
                            int sum = 0;
                            int j = 0;
                            int sumMax = 0;
                            int maxItemHeight = 0;

                            // One pass finds the tallest item, the widest text and the summed
                            // height of the leading items.
                            foreach (object item in m_listBox.Items)
                            {
                                int itemHeight = m_listBox.GetItemHeight(j);
                                if (maxItemHeight < itemHeight)
                                {
                                    maxItemHeight = itemHeight;
                                }
                                sum += itemHeight;
                                // j runs from 0, so this covers the first m_maxDropDownItems
                                // items. With 20 items of 13 px and the default 8, sumMax = 104.
                                if (j <= (m_maxDropDownItems - 1))
                                {
                                    sumMax = sum;
                                }
                                j++;

                                // Width measures item.ToString() with this control's Font.
                                int itemWidth = TextRenderer.MeasureText(item.ToString(), this.Font).Width;

                                if (widest < itemWidth)
                                {
                                    widest = itemWidth;
                                }
                            }

                            // sumMax 104 under the 200 px cap gives height 107. A DropDownHeight
                            // of 80 would give 83. Every case adds 3 px.
                            if (sumMax > m_dropDownHeight)
                            {
                                m_listBox.Height = m_dropDownHeight + 3;
                            }
                            else if (sumMax > maxItemHeight)
                            {
                                m_listBox.Height = sumMax + 3;
                            }
                            else
                            {
                                m_listBox.Height = maxItemHeight + 3;
                            }

                        }
                        else
                        {
                            // An empty list still opens, at a fixed 15 px.
                            m_listBox.Height = 15;
                        }

                        m_controlHost.Control.Width = widest;
                        // The host takes the list box size after the width is set, because its
                        // AutoSize is off.
                        m_controlHost.Size = m_listBox.Size;
                        // The offset is relative to this control, below it or above it, as
                        // CalculateDropPosition decides.
                        m_popupControl.Show(this, CalculateDropPosition(), ToolStripDropDownDirection.BelowRight);
                    }
                    Invalidate();

                    if (m_isDroppedDown)
                    {
                        this.OnDroppedDown(this, EventArgs.Empty);
                    }
                }
            }
        }
        #region AutoComplete

        /// <summary>
        /// These AutoComplete properties pass straight through to the inner text box.
        /// </summary>
        public AutoCompleteMode AutoCompleteMode
        {
            get
            {
                return m_textBox.AutoCompleteMode;
            }
            set
            {
                m_textBox.AutoCompleteMode = value;
            }
        }

        public AutoCompleteStringCollection AutoCompleteCustomSource
        {
            get
            {
                return m_textBox.AutoCompleteCustomSource;
            }
            set
            {
                m_textBox.AutoCompleteCustomSource = value;
            }
        }

        public AutoCompleteSource AutoCompleteSource
        {
            get
            {
                return m_textBox.AutoCompleteSource;
            }
            set
            {
                m_textBox.AutoCompleteSource = value;
            }
        }

        #endregion

        public string SelectedText
        {
            get
            {
                return m_textBox.SelectedText;
            }
            set
            {
                // Replaces the selected text in the inner text box.
                m_textBox.SelectedText = value;
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// These handlers are hooked in OnControlAdded. OnMouseDown reads MousePosition, so a
        /// child's own coordinates in e do not matter.
        /// </summary>
        private void Control_LostFocus(object sender, EventArgs e)
        {
            OnLostFocus(e);
        }

        private void Control_GotFocus(object sender, EventArgs e)
        {
            OnGotFocus(e);
        }

        private void Control_MouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void Control_MouseEnter(object sender, EventArgs e)
        {
            OnMouseEnter(e);
        }

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        /// <summary>
        /// Hovering only moves the list box highlight. m_selectedIndex and the text change on
        /// click.
        /// </summary>
        private void _listBox_MouseMove(object sender, MouseEventArgs e)
        {
            // Each item rectangle is tested against the pointer in list box coordinates. The first
            // match is selected.
            for (int i = 0; i <= (m_listBox.Items.Count - 1); i++)
            {
                if (m_listBox.GetItemRectangle(i).Contains(m_listBox.PointToClient(MousePosition)))
                {
                    m_listBox.SelectedIndex = i;
                    return;
                }
            }
        }

        private void _listBox_MouseClick(object sender, MouseEventArgs e)
        {
            if (m_listBox.Items.Count == 0)
            {
                return;
            }

            // A single selected item is committed through SelectedIndex, which updates the text
            // and raises the event, and then the popup closes.
            if (m_listBox.SelectedItems.Count == 1)
            {
                SelectedIndex = m_listBox.SelectedIndex;
                if (DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    this.Invalidate(true);
                }
                IsDroppedDown = false;
            }
        }

        private void _listBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Negative indexes are dropped, so handlers only see real items.
            if (e.Index >= 0)
            {
                if (DrawItem != null)
                {
                    DrawItem(this, e);
                }
            }
        }

        private void _listBox_MeasureItem(object sender, MeasureItemEventArgs e)
        {
            if (MeasureItem != null)
            {
                MeasureItem(this, e);
            }
        }

        private void _popupControl_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            m_pressed = false;
            
            // When the pointer is outside the box, the hover and open flags are cleared. Inside
            // the box m_isDroppedDown stays true, so OnMouseDown's toggle treats the next click
            // there as a close.
            if (!RectangleToScreen(this.ClientRectangle).Contains(MousePosition))
            {
                m_hovered = false;
                m_isDroppedDown = false;
            }

            Invalidate(true);
        }

        private void _textBox_Resize(object sender, EventArgs e)
        {
            this.AdjustControls();
        }

        private void _textBox_TextChanged(object sender, EventArgs e)
        {
            // Re-raised so handlers of this box see edits made in the inner text box.
            OnTextChanged(e);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Text box Top 4 and Left 5 fix Height to 8 plus the text box height. The button is 19 px
        /// wide at the right edge. The text box fills to 2 px before the button. For Width 95 and a
        /// 13 px text box: Height 21, button at x 76, text box width 69.
        /// </summary>
        private void AdjustControls()
        {
            SuspendLayout();
            // The flag is left set, so later resizes, for example of Width, lay out again and move
            // the button to the new right edge.
            m_resizing = true;
            m_textBox.Top = 4;
            m_textBox.Left = 5;
            // Any Height given from outside is replaced by one derived from the text box.
            Height = m_textBox.Top + m_textBox.Height + m_textBox.Top;
            m_rectButton = new Rectangle(ClientRectangle.Width - 19, ClientRectangle.Top, 19, m_textBox.Height + 2*m_textBox.Top);
            m_textBox.Width = m_rectButton.Left - 2 - m_textBox.Left;
            m_rectContent = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width, m_textBox.Height + 2*m_textBox.Top);

            ResumeLayout();
            Invalidate(true);
        }

        private Point CalculateDropPosition()
        {
            // The popup opens below the box unless its bottom would pass the primary screen's
            // working-area height. For example, top 900 + 21 + host 107 = 1028 fits 1040. At 950
            // it does not, so y = -114, above the box.
            Point p = new Point(0, Height);
            if (PointToScreen(new Point(0, 0)).Y + Height + m_controlHost.Height > Screen.PrimaryScreen.WorkingArea.Height)
            {
                p.Y = -m_controlHost.Height - 7;
            }

            return p;
        }

        private Point CalculateDropPosition(int myHeight, int controlHostHeight)
        {
            Point p = new Point(0, myHeight);
            if (PointToScreen(new Point(0, 0)).Y + this.Height + controlHostHeight > Screen.PrimaryScreen.WorkingArea.Height)
            {
                p.Y = -controlHostHeight - 7;
            }

            return p;
        }

        /// <summary>
        /// Raises DropDown. IsDroppedDown calls this only after opening.
        /// </summary>
        public virtual void OnDroppedDown(object sender, EventArgs e)
        {
            if (DropDown != null)
            {
                DropDown(this, e);
            }
        }
        #endregion

        #region Interfaces
        /// <summary>
        /// These explicit interface members forward to the matching Control members of this box.
        /// </summary>
        void ICustomComboBox.Update()
        {
            Update();
        }

        Control ICustomControl.Parent
        {
            get
            {
                return Parent;
            }
            set
            {
                Parent = value; ;
            }
        }

        Point ICustomControl.Location
        {
            get
            {
                return Location;
            }
            set
            {
                Location = value;
            }
        }

        bool ICustomComboBox.Visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }

        bool ICustomComboBox.Enabled
        {
            get
            {
                return Enabled;
            }
            set
            {
                Enabled = value;
            }
        }

        bool ICustomComboBox.Focus()
        {
            return Focus();
        }

        /// <summary>
        /// These expose Control's protected InvokePaint and InvokePaintBackground, so other code
        /// can paint control c with e through this box.
        /// </summary>
        public void PaintSelf(Control c, PaintEventArgs e)
        {
            InvokePaint(c, e);
        }

        public void PaintSelfBackground(Control c, PaintEventArgs e)
        {
            InvokePaintBackground(c, e);
        }

        #endregion Interfaces
    }
}
