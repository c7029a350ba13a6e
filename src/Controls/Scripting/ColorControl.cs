/*
 * Lets a script dialog edit a color through three text boxes for red, green and blue, a swatch
 * label, and a button that opens the standard color dialog. All paths meet in the TheValue setter,
 * which stores the color, repaints the swatch, rewrites the boxes with their text-change handlers
 * detached, and then raises ValueModified. Typing in a box clamps it to 0 to 255 and rebuilds an
 * opaque color from all three boxes, and leaving a blank box fills it with 0. The remaining
 * IScriptControl members forward to the control itself or return fixed values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using LanneRia.CustomControls;
using TelriRo.Drawing;
using TelriRo.Scripting;
using TelriRo;

namespace LanneRia.Controls.Scripting {
    /// <summary>
    /// A color control for use by the script dialog.
    /// </summary>
    public class ColorControl : CustomUserControl, IScriptControl {
        /// <summary>
        /// A balloon tooltip control.
        /// </summary>
        protected BalloonToolTip m_toolTip;

        /// <summary>
        /// The current script filter for the color control.
        /// </summary>
        private string m_currentFilter = "%A,%R,%G,%B";

        /// <summary>
        /// Raised when the control's value has been modified.
        /// </summary>
        public event ValueModifiedDelegate ValueModified;

        #region Required by IScriptControl interface.
        /// <summary>
        /// Explicit IScriptControl members forward to the user control's own properties, so layout
        /// code that works through the interface moves and resizes the real control.
        /// </summary>
        System.Drawing.Size IScriptControl.Size {
            get { return this.Size; }
            set { this.Size = value; }
        }

        System.Drawing.Point IScriptControl.Location {
            get { return this.Location; }
            set { this.Location = value; }
        }

        int IScriptControl.TabIndex {
            get { return this.TabIndex; }
            set { this.TabIndex = value; }
        }

        string IScriptControl.Name {
            get { return this.Name; }
            set { this.Name = value; }
        }

        bool IScriptControl.Enabled {
            get { return this.Enabled; }
            set { this.Enabled = value; }
        }
        #endregion

        #region Control members.
        private IContainer components;

        private CustomButton m_browseButton;
        private CustomTextBox m_textBoxR;
        private CustomPanel m_buttonPanel;
        private CustomPanel m_textBoxPanel;
        private CustomLabel m_colorBox;
        private CustomTextBox m_textBoxB;
        private CustomTextBox m_textBoxG;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources are to be destroyed.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for designer support.
        /// </summary>
        private void InitializeComponent() {
            this.m_browseButton = new LanneRia.CustomControls.CustomButton();
            this.m_buttonPanel = new LanneRia.CustomControls.CustomPanel();
            this.m_textBoxPanel = new LanneRia.CustomControls.CustomPanel();
            this.m_colorBox = new LanneRia.CustomControls.CustomLabel();
            this.m_textBoxB = new LanneRia.CustomControls.CustomTextBox();
            this.m_textBoxG = new LanneRia.CustomControls.CustomTextBox();
            this.m_textBoxR = new LanneRia.CustomControls.CustomTextBox();
            this.m_buttonPanel.SuspendLayout();
            this.m_textBoxPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_browseButton
            // 
            this.m_browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_browseButton.ControlOptionsOverride = null;
            this.m_browseButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_browseButton.Image = null;
            this.m_browseButton.Location = new System.Drawing.Point(5, 0);
            this.m_browseButton.Name = "m_browseButton";
            this.m_browseButton.Size = new System.Drawing.Size(27, 21);
            this.m_browseButton.TabIndex = 1;
            this.m_browseButton.Text = "...";
            this.m_browseButton.UseVisualStyleBackColor = false;
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.ControlOptionsOverride = null;
            this.m_buttonPanel.Controls.Add(this.m_browseButton);
            this.m_buttonPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_buttonPanel.Location = new System.Drawing.Point(137, 0);
            this.m_buttonPanel.Name = "m_buttonPanel";
            this.m_buttonPanel.Size = new System.Drawing.Size(32, 21);
            this.m_buttonPanel.TabIndex = 1;
            this.m_buttonPanel.UseWindowBackColor = false;
            // 
            // m_textBoxPanel
            // 
            this.m_textBoxPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.m_textBoxPanel.ControlOptionsOverride = null;
            this.m_textBoxPanel.Controls.Add(this.m_colorBox);
            this.m_textBoxPanel.Controls.Add(this.m_textBoxB);
            this.m_textBoxPanel.Controls.Add(this.m_textBoxG);
            this.m_textBoxPanel.Controls.Add(this.m_textBoxR);
            this.m_textBoxPanel.Location = new System.Drawing.Point(0, 0);
            this.m_textBoxPanel.Name = "m_textBoxPanel";
            this.m_textBoxPanel.Size = new System.Drawing.Size(137, 21);
            this.m_textBoxPanel.TabIndex = 0;
            this.m_textBoxPanel.UseWindowBackColor = false;
            // 
            // m_colorBox
            // 
            this.m_colorBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_colorBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.m_colorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_colorBox.ControlOptionsOverride = null;
            this.m_colorBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_colorBox.Location = new System.Drawing.Point(1, 0);
            this.m_colorBox.Name = "m_colorBox";
            this.m_colorBox.Size = new System.Drawing.Size(20, 20);
            this.m_colorBox.TabIndex = 3;
            this.m_colorBox.UseWindowBackColor = false;
            // 
            // m_textBoxB
            // 
            this.m_textBoxB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxB.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_textBoxB.BackColorOverride = System.Drawing.Color.Empty;
            this.m_textBoxB.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_textBoxB.ControlOptionsOverride = null;
            this.m_textBoxB.DrawBorder = true;
            this.m_textBoxB.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_textBoxB.Location = new System.Drawing.Point(104, 0);
            this.m_textBoxB.Name = "m_textBoxB";
            this.m_textBoxB.Size = new System.Drawing.Size(33, 20);
            this.m_textBoxB.TabIndex = 2;
            // 
            // m_textBoxG
            // 
            this.m_textBoxG.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxG.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_textBoxG.BackColorOverride = System.Drawing.Color.Empty;
            this.m_textBoxG.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_textBoxG.ControlOptionsOverride = null;
            this.m_textBoxG.DrawBorder = true;
            this.m_textBoxG.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_textBoxG.Location = new System.Drawing.Point(68, 0);
            this.m_textBoxG.Name = "m_textBoxG";
            this.m_textBoxG.Size = new System.Drawing.Size(33, 20);
            this.m_textBoxG.TabIndex = 1;
            // 
            // m_textBoxR
            // 
            this.m_textBoxR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBoxR.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(54)))), ((int)(((byte)(54)))));
            this.m_textBoxR.BackColorOverride = System.Drawing.Color.Empty;
            this.m_textBoxR.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_textBoxR.ControlOptionsOverride = null;
            this.m_textBoxR.DrawBorder = true;
            this.m_textBoxR.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_textBoxR.Location = new System.Drawing.Point(32, 0);
            this.m_textBoxR.Name = "m_textBoxR";
            this.m_textBoxR.Size = new System.Drawing.Size(33, 20);
            this.m_textBoxR.TabIndex = 0;
            // 
            // ColorControl
            // 
            this.Controls.Add(this.m_textBoxPanel);
            this.Controls.Add(this.m_buttonPanel);
            this.Name = "ColorControl";
            this.Size = new System.Drawing.Size(169, 21);
            this.m_buttonPanel.ResumeLayout(false);
            this.m_textBoxPanel.ResumeLayout(false);
            this.m_textBoxPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The button that opens the color dialog.
        /// </summary>
        protected CustomButton BrowseButton {
            get { return m_browseButton; }
        }

        /// <summary>
        /// The R text box.
        /// </summary>
        protected CustomTextBox TextBoxR {
            get { return m_textBoxR; }
        }

        /// <summary>
        /// The G text box.
        /// </summary>
        protected CustomTextBox TextBoxG {
            get { return m_textBoxG; }
        }

        /// <summary>
        /// The B text box.
        /// </summary>
        protected CustomTextBox TextBoxB {
            get { return m_textBoxB; }
        }

        /// <summary>
        /// The color box.
        /// </summary>
        protected CustomLabel ColorBox {
            get { return m_colorBox; }
        }
        #endregion

        /// <summary>
        /// Backing store for TheValue; it holds whatever Color was last assigned, including its
        /// alpha, although the boxes show only R, G and B.
        /// </summary>
        Color m_color = Color.Empty;

        /// <summary>
        /// ColorControl constructor.
        /// </summary>
        public ColorControl() {
            // Must run before the handler hookups below, because it creates the button and the
            // text boxes that they attach to.
            InitializeComponent();

            // The tooltip is created here, and SetTooltip attaches its text to the browse button
            // rather than to the text boxes.
            m_toolTip = new BalloonToolTip();

            m_browseButton.Click += new EventHandler(BrowseButton_Click);
            // All three boxes share the same two handlers, which find their box through the sender
            // argument.
            m_textBoxR.TextChanged += new EventHandler(TextBox_TextChanged);
            m_textBoxR.LostFocus += new EventHandler(TextBox_LostFocus);
            m_textBoxG.TextChanged += new EventHandler(TextBox_TextChanged);
            m_textBoxG.LostFocus += new EventHandler(TextBox_LostFocus);
            m_textBoxB.TextChanged += new EventHandler(TextBox_TextChanged);
            m_textBoxB.LostFocus += new EventHandler(TextBox_LostFocus);
        }

        /// <summary>
        /// Set the tooltip for the control.
        /// </summary>
        /// <param name="tooltip">The tooltip text.</param>
        public void SetTooltip(String tooltip) {
            m_toolTip.SetToolTip(BrowseButton, tooltip);
        }

        private void TextBox_LostFocus(object sender, EventArgs e) {
            CustomTextBox textBox = (CustomTextBox)sender;

            // Leaving a blank box writes 0. That assignment raises TextChanged, which then
            // rebuilds the color with a zero component.
            if(textBox.Text.Trim() == "") {
                textBox.Text = "0";
            }
        }

        /// <summary>
        /// The current filter being used by the control.
        /// </summary>
        public String CurrentFilter {
            get {
                return m_currentFilter;
            }
            set {
            }
        }

        /// <summary>
        /// Invokes the event handler delegate when the control's value has been modified.
        /// </summary>
        protected void RaiseValueModifiedEvent() {
            // Handler exceptions are caught and shown in an error box naming this control, the
            // message and the exception type, so they do not propagate out of the TheValue setter
            // or the text box events.
            if(ValueModified != null) {
                try {
                    ValueModified(this);
                } catch(Exception e) {
                    String[] exceptionMessage = {
                        "An exception occurred in the event handler for ",
                        this.Name,
                        Environment.NewLine,
                        e.Message,
                        " (",
                        e.GetType().ToString(),
                        ")"
                    };
                    LanneRia.Forms.CustomMessageForm.Show(String2.BuildString(exceptionMessage), "Event Handler Exception",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Show a color dialog for selecting a color.
        /// </summary>
        /// <param name="sender">The calling object.</param>
        /// <param name="e">Event arguments.</param>
        protected void BrowseButton_Click(object sender, EventArgs e) {
            // Starts the dialog from the current color's A, R, G and B. If reading them fails, the
            // fallback is opaque white, with every component set to 255.
            int a, r, g, b;
            try {
                a = ((Color)TheValue).A;
                r = ((Color)TheValue).R;
                g = ((Color)TheValue).G;
                b = ((Color)TheValue).B;
            } catch {
                //invalid color or not a color at all
                r = g = b = a = 255;
            }

            using(ColorDialog dlg = new ColorDialog()) {
                dlg.FullOpen = true;
                // Custom swatches come from a static field shared by every color control, so
                // colors added in one dialog reappear in the next.
                dlg.CustomColors = ColorUtils.s_customColors;
                dlg.Color = Color.FromArgb(a, r, g, b);

                DialogResult result = dlg.ShowDialog();
                // Only OK applies the choice. Going through TheValue updates the boxes and the
                // swatch and raises ValueModified.
                if(result == DialogResult.OK) {
                    TheValue = dlg.Color;
                }

                // Custom colors are written back even when the dialog is cancelled, so swatch
                // edits are kept either way.
                TelriRo.Drawing.ColorUtils.s_customColors = dlg.CustomColors;
            }
        }

        /// <summary>
        /// Clamp the edited color component and update the color.
        /// </summary>
        /// <param name="sender">The calling object.</param>
        /// <param name="e">Event arguments.</param>
        protected void TextBox_TextChanged(object sender, EventArgs e) {
            CustomTextBox textBox = (CustomTextBox)sender;

            int val = 0;
            
            // Blank text is ignored so that a box can be cleared while typing; the stored color
            // stays until LostFocus writes 0.
            if(textBox.Text.Trim() != "") {
                if(int.TryParse(textBox.Text, out val)) {
                    // Writing the clamped text raises TextChanged again, so a nested call handles
                    // the clamped value first. For example, typing 300 sets the text to 255, the
                    // nested call builds the color from 255, and then this call builds it again.
                    if(val < 0) {
                        textBox.Text = "0";
                    } else if(val > 255) {
                        textBox.Text = "255";
                    }

                    // Alpha is fixed at 255, so editing any box yields an opaque color even if
                    // TheValue held a translucent one.
                    TheValue = ColorUtils.FromArgb(255, int.Parse(TextBoxR.Text), int.Parse(TextBoxG.Text), int.Parse(TextBoxB.Text));
                } else {
                    // Reassigning the stored color rewrites all three boxes from it and discards
                    // non-numeric text. For example, typing x after 12 gives 12x, which fails to
                    // parse and is replaced by 12. The reassignment also raises ValueModified.
                    TheValue = TheValue; //don't care what color we are, just want to reset the text
                }
            }
        }

        #region IScriptControl Members

        /// <summary>
        /// The current color value of the control.
        /// </summary>
        public object TheValue {
            get {
                return m_color;
            }
            set {
                // Detaching the TextChanged handlers keeps the text writes below from re-entering
                // TextBox_TextChanged and rebuilding the color from partly updated boxes.
                TextBoxR.TextChanged -= new EventHandler(TextBox_TextChanged);
                TextBoxG.TextChanged -= new EventHandler(TextBox_TextChanged);
                TextBoxB.TextChanged -= new EventHandler(TextBox_TextChanged);

                // The value must be a boxed Color; anything else fails this cast.
                m_color = (Color)value;

                
                // BackColorOverride colors the swatch, and Invalidate forces it to repaint with
                // the new color.
                ColorBox.BackColorOverride = m_color;
                ColorBox.Invalidate();
                // Each byte component prints as 0 to 255; for example, a color of (255, 10, 20,
                // 30) shows 10, 20 and 30.
                TextBoxR.Text = m_color.R.ToString();
                TextBoxG.Text = m_color.G.ToString();
                TextBoxB.Text = m_color.B.ToString();

                // Handlers are reattached only after all three boxes hold the new values.
                TextBoxR.TextChanged += new EventHandler(TextBox_TextChanged);
                TextBoxG.TextChanged += new EventHandler(TextBox_TextChanged);
                TextBoxB.TextChanged += new EventHandler(TextBox_TextChanged);

                // Raised last so that handlers reading TheValue see the stored color and the
                // refreshed boxes.
                RaiseValueModifiedEvent();
            }
        }

        /// <summary>
        /// The items used in a drop down list.
        /// </summary>
        public String[] TheItems {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Not used.
        /// </summary>
        public String TheFilter {
            get { return this.CurrentFilter; }
            set { }
        }

        /// <summary>
        /// Not used.
        /// </summary>
        public decimal Minimum {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Not used.
        /// </summary>
        public decimal Maximum {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Not used.
        /// </summary>
        public int DecimalPlaces {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Not used.
        /// </summary>
        public decimal Increment {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Indicates that this control needs to have a label associated with it.
        /// </summary>
        public bool LabelRequired {
            get { return true; }
        }

        /// <summary>
        /// Indicates that the control is resizeable.
        /// </summary>
        public bool AllowResize {
            get { return true; }
        }

        #endregion
    }
}
