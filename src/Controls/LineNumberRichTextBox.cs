/*
 * Wraps a CustomRichTextBox with a line-number column, a label to its left that lists the numbers
 * of the visible lines. The column is rebuilt after load, scroll, resize and text change. Its
 * width follows the digit count of the line count, and the text box is shifted right by that
 * width. With word wrap on, only rows that start a logical line get a number, so continuation rows
 * stay blank. Pressing and dragging on the column selects whole lines. The remaining members pass
 * straight through to the inner box to implement IRichTextBox.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using LanneRia.CustomControls;
using TelriRo.Diagnostics.Profiling;
using MouseEventHandler = System.Windows.Forms.MouseEventHandler;
using LanneRia.Utils;

namespace LanneRia.Controls
{
    public class LineNumberRichTextBox : UserControl, IRichTextBox
    {
        #region Vars
        private const int EM_GETFIRSTVISIBLELINE = 0x00CE;
        private const int EM_GETLINE = 0x00C4;
        private const int EM_LINEINDEX = 0x00BB;

        /// <summary>
        /// True from a press on the number column until mouse up or mouse leave; m_startSelectIndex
        /// then holds the first character of the line that was pressed.
        /// </summary>
        private bool m_lineSelecting = false;
        private int m_startSelectIndex;
        /// <summary>
        /// The line count last used to size the column; the width is re-measured only when this
        /// count changes.
        /// </summary>
        private int m_lastNumLines = 0;

        private System.ComponentModel.IContainer components;

        private static ProfilingSection m_section1 = new ProfilingSection("LineNumberRichTextBox", "Section1");
        private static ProfilingSection m_section2 = new ProfilingSection("LineNumberRichTextBox", "Section2");
        private static ProfilingSection m_section3 = new ProfilingSection("LineNumberRichTextBox", "Section3");
        private static ProfilingSection m_section4 = new ProfilingSection("LineNumberRichTextBox", "Section4");
        private static ProfilingSection m_section5 = new ProfilingSection("LineNumberRichTextBox", "Section5");
        private static ProfilingSection m_total = new ProfilingSection("LineNumberRichTextBox", "Total");
        #endregion

        public LineNumberRichTextBox()
        {
            InitializeComponent();

            m_textBox.ShortcutsEnabled = true;
            m_textBox.WordWrap = true;

            m_textBox.TextChanged += new EventHandler(m_textBox_TextChanged);
            m_textBox.VScroll += new EventHandler(m_textBox_VScroll);
            m_textBox.Resize += new EventHandler(m_textBox_Resize);
            m_textBox.FontChanged += new EventHandler(m_textBox_FontChanged);

            m_lineNumbersLabel.MouseDown += new MouseEventHandler(m_lineNumbersLabel_MouseDown);
            m_lineNumbersLabel.MouseMove += new MouseEventHandler(m_lineNumbersLabel_MouseMove);
            m_lineNumbersLabel.MouseLeave += new EventHandler(m_lineNumbersLabel_MouseLeave);
            m_lineNumbersLabel.MouseUp += new MouseEventHandler(m_lineNumbersLabel_MouseUp);

            m_lineNumbersLabel.Font = m_textBox.Font;
            // The starting width fits one digit plus 10 pixels of padding.
            m_lineNumbersLabel.Width = TextRenderer.MeasureText("0", m_lineNumbersLabel.Font).Width + 10;
            m_textBox.Left = m_lineNumbersLabel.Width;
            m_textBox.Width = m_mainPanel.Width - m_textBox.Left;
        }
        #region LineNumber Column

        protected override void OnLoad(EventArgs e)
        {
            // Text set before the box was shown is numbered once it is laid out (Mono lays it out only then).
            base.OnLoad(e);
            // Posted rather than run at once, so the numbering runs after the load has finished.
            BeginInvoke(new MethodInvoker(UpdateLabel));
        }

        void m_textBox_VScroll(object sender, EventArgs e)
        {
            UpdateLabel();
        }

        void m_textBox_TextChanged(object sender, EventArgs e)
        {
            // The width is measured from the digits of the line count. Going from 99 to 100 lines
            // measures "100" instead of "99", which widens the column, and the text box is moved
            // right and narrowed by the same amount.
            if (m_lastNumLines != m_textBox.Lines.Length)
            {
                m_lineNumbersLabel.Width = TextRenderer.MeasureText(m_textBox.Lines.Length.ToString(), m_lineNumbersLabel.Font).Width + 10;
                m_textBox.Left = m_lineNumbersLabel.Width;
                m_textBox.Width = m_mainPanel.Width - m_textBox.Left;

                m_lastNumLines = m_textBox.Lines.Length;
                UpdateLabel();
            }
            else if (m_textBox.WordWrap)
            {
                // An edit can wrap a line onto more or fewer rows without changing the number of lines.
                UpdateLabel();
            }
        }

        void m_textBox_Resize(object sender, EventArgs e)
        {
            UpdateLabel();
        }

        void m_lineNumbersLabel_MouseUp(object sender, MouseEventArgs e)
        {
            m_lineSelecting = false;
        }

        void m_lineNumbersLabel_MouseLeave(object sender, EventArgs e)
        {
            m_lineSelecting = false;
        }

        void m_lineNumbersLabel_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_lineSelecting)
            {
                // UpdateLabel moves the label's Top to align it with the text, so adding Top turns
                // a label y into the text box's y; both sit in m_mainPanel, with the text box at y
                // 0.
                SelectLineByPoint(e.Y + m_lineNumbersLabel.Top, m_startSelectIndex);
            }
        }

        /// <summary>
        /// Finds the character at the left edge at this height and takes the start of its logical
        /// line as the anchor: the character after the preceding '\n', or 0 if there is none. Later
        /// moves reuse this anchor.
        /// </summary>
        private void SelectLineByPoint(int selectAtY)
        {
            int startChar = m_textBox.GetCharIndexFromPosition(new Point(0, selectAtY));
            m_startSelectIndex = m_textBox.Text.Substring(0, startChar).LastIndexOf("\n") + 1;
            SelectLineByPoint(selectAtY, m_startSelectIndex);
        }

        /// <summary>
        /// Selects from the anchor line to the line under y. Take the text "ab\ncd\nef" with the
        /// anchor at 3 ("cd"). Pointing at "ef" (char 6) finds no later '\n', so the end becomes 8
        /// and "cd\nef" is selected. Pointing at "ab" (char 0) gives an end of 0 and moves the
        /// start to the '\n' at 5, which selects "ab\ncd". Either way the anchor line stays inside
        /// the selection.
        /// </summary>
        private void SelectLineByPoint(int selectAtY, int startSelection)
        {
            int endChar = m_textBox.GetCharIndexFromPosition(new Point(0, selectAtY));

            int endSelection = 0;

            if (endChar > startSelection)
            {
                endSelection = m_textBox.Text.IndexOf("\n", endChar);
                if (endSelection == -1)
                {
                    endSelection = m_textBox.Text.Length;
                }
            }
            else
            {
                endSelection = m_textBox.Text.Substring(0, endChar).LastIndexOf("\n") + 1;

                startSelection = m_textBox.Text.IndexOf("\n", startSelection);

                if (endSelection == -1)
                {
                    endSelection = 0;
                }

                if (startSelection == -1)
                {
                    startSelection = m_textBox.Text.Length;
                }
            }

            // Mono takes no negative length, so a line picked upwards is selected from its start.
            m_textBox.Select(Math.Min(startSelection, endSelection), Math.Abs(endSelection - startSelection));
        }

        void m_lineNumbersLabel_MouseDown(object sender, MouseEventArgs e)
        {
            m_lineSelecting = true;
            // Converts to text box coordinates the same way as the move handler before choosing
            // the anchor.
            SelectLineByPoint(e.Y + m_lineNumbersLabel.Top);
        }

        void m_textBox_FontChanged(object sender, EventArgs e)
        {
            m_lineNumbersLabel.Font = m_textBox.Font;
        }

        #endregion

        #region IRichTextBox Members

        public bool ReadOnly
        {
            get
            {
                return m_textBox.ReadOnly;
            }
            set
            {
                m_textBox.ReadOnly = value;
            }
        }

        Point IRichTextBox.Location
        {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }
        }

        string IRichTextBox.Name
        {
            get
            {
                return this.Name;
            }
            set
            {
                this.Name = value;
            }
        }

        Size IRichTextBox.Size
        {
            get
            {
                return this.Size;
            }
            set
            {
                this.Size = value;
            }
        }

        int IRichTextBox.TabIndex
        {
            get
            {
                return this.TabIndex;
            }
            set
            {
                this.TabIndex = value;
            }
        }

        /// <summary>
        /// Hands out the inner box itself, so callers can change it without going through this
        /// wrapper.
        /// </summary>
        public CustomRichTextBox TextBox
        {
            get
            {
                return m_textBox;
            }
        }

        #endregion

        public string Rtf
        {
            get
            {
                return m_textBox.Rtf;
            }
            set
            {
                m_textBox.Rtf = value;
            }
        }

        /// <summary>
        /// Setting Text on the inner box raises its TextChanged, which refreshes the numbers.
        /// </summary>
        public override string Text
        {
            get
            {
                return m_textBox.Text;
            }

            set
            {
                m_textBox.Text = value;
            }
        }

        public void SelectAll()
        {
            m_textBox.SelectAll();
        }
        public void DeselectAll()
        {
            m_textBox.DeselectAll();
        }
        
        public Color SelectionBackColor
        {
            get
            {   
                return m_textBox.SelectionBackColor;
            }
            set
            {
                m_textBox.SelectionBackColor = value;
            }
        }

        public Color SelectionColor
        {
            get
            {
                return m_textBox.SelectionColor;
            }
            set
            {
                m_textBox.SelectionColor = value;
            }
        }

        public void UpdateTextColor()
        {
            m_textBox.UpdateTextColor();
        }
        
        #region Extra Functions
        public void ScrollToTop()
        {
            m_textBox.ScrollToTop();
        }

        #endregion

        /// <summary>
        /// The inner box's FontChanged handler copies the new font to the number label.
        /// </summary>
        public override Font Font
        {
            get
            {
                return m_textBox.Font;
            }
            set
            {
                m_textBox.Font = value;
            }
        }

        #region LineNumStuff
        
        /// <summary>
        /// Finds the first visible character at the top-left corner and its display row, then
        /// builds one label line per visible row, with either the logical-line path or the plain
        /// path below.
        /// </summary>
        public void UpdateLabel()
        {
            if (m_textBox.Text.Length > 0)
            {
                int firstIndex = m_textBox.GetCharIndexFromPosition(Point.Empty);

                int firstLine = m_textBox.GetLineFromCharIndex(firstIndex);
                int lastLine;

                StringBuilder numStr = new StringBuilder();

                if (m_textBox.WordWrap)
                {
                    string str = m_textBox.Text;

                    int lastLineNum = 0;
                    char lastChar = '\n';

                    string preStr = str.Substring(0, firstIndex);
                    // Counts the '\n' characters before the first visible character, which is the
                    // number of logical lines that start above it. In "ab\ncd\nef" with 'e' (index
                    // 6) at the top, the count is 2, the preceding character is '\n', and the
                    // first row is numbered 3.
                    lastLineNum = preStr.Length - preStr.Replace("\n", "").Length;

                    // Row height is measured from sample text in the box's font.
                    int lineHeight = TextRenderer.MeasureText("Some Text", m_textBox.Font).Height;

                    if (lastLineNum != 0)
                    {
                        // If the top row continues a wrapped line, the line already started above,
                        // so the count is advanced past it and the non-'\n' lastChar leaves this
                        // row blank.
                        lastChar = str[firstIndex - 1];
                        if (lastChar != '\n')
                            ++lastLineNum;
                    }

                    // Fills the client height plus one row for a partly shown row. With a row
                    // height of 13 and a height of 259, that is 19 + 1 = 20 rows.
                    int numLines = firstLine + m_textBox.ClientSize.Height / lineHeight + 1;
                    for (int i = firstLine; i < numLines; ++i)
                    {
                        if (lastChar == '\n')
                        {
                            ++lastLineNum;
                            numStr.Append(lastLineNum);
                        }
                        numStr.Append("\n");

                        // The character just before the next row's first character tells whether
                        // that row starts a new logical line. When there is no next row the index
                        // comes out negative and the loop stops.
                        int nextIndex = m_textBox.GetFirstCharIndexFromLine(i + 1) - 1;

                        if (nextIndex < 0)
                        {
                            break;
                        }
                        else
                        {
                            lastChar = str[nextIndex];
                        }
                    }

                    // Text that ends in '\n' has a final empty entry in Lines. If numbering
                    // stopped one short of Lines.Length, that last line gets its number here.
                    if (lastLineNum == m_textBox.Lines.Length - 1 && m_textBox.Lines[m_textBox.Lines.Length - 1] == "" && str[str.Length - 1] == '\n')
                    {
                        ++lastLineNum;
                        numStr.Append(lastLineNum);
                    }
                }
                else
                {
                    // Without wrapping each row is one logical line, so numbering runs from
                    // firstLine + 1 to the line of the character at the bottom-right corner, plus
                    // one.
                    int lastIndex = m_textBox.GetCharIndexFromPosition(new Point(m_textBox.Width, m_textBox.Height));

                    lastLine = m_textBox.GetLineFromCharIndex(lastIndex);

                    int numLines = lastLine;
                    for (int i = firstLine; i <= numLines; ++i)
                    {
                        numStr.Append(i + 1);
                        numStr.Append("\n");
                    }
                }

                m_lineNumbersLabel.Text = numStr.ToString();

                // Aligns the first number with the first visible row. That row's Y is at or above
                // the top edge when it is partly scrolled off, and 2 more pixels are taken off.
                m_lineNumbersLabel.Top = m_textBox.GetPositionFromCharIndex(firstIndex).Y - 2;
            }
            else
            {
                m_lineNumbersLabel.Text = "1";
            }

            // Repaints the label now instead of waiting for the next paint message.
            m_lineNumbersLabel.Update();
        }
        
        #endregion

        #region Windows.Forms.Control Members

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Places the label at x 0 with width 55 and the text box at x 55; the constructor
        /// re-measures both from the font.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_mainPanel = new LanneRia.CustomControls.CustomPanel();
            this.m_lineNumbersLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_textBox = new LanneRia.CustomControls.CustomRichTextBox();
            this.m_mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.m_mainPanel.ControlOptionsOverride = null;
            this.m_mainPanel.Controls.Add(this.m_lineNumbersLabel);
            this.m_mainPanel.Controls.Add(this.m_textBox);
            this.m_mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_mainPanel.Location = new System.Drawing.Point(0, 0);
            this.m_mainPanel.Name = "m_mainPanel";
            this.m_mainPanel.Size = new System.Drawing.Size(450, 259);
            this.m_mainPanel.TabIndex = 0;
            this.m_mainPanel.UseWindowBackColor = false;
            // 
            // m_lineNumbersLabel
            // 
            this.m_lineNumbersLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_lineNumbersLabel.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.m_lineNumbersLabel.BackColorOverride = System.Drawing.Color.Empty;
            this.m_lineNumbersLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_lineNumbersLabel.ControlOptionsOverride = null;
            this.m_lineNumbersLabel.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_lineNumbersLabel.ForeColorOverride = System.Drawing.Color.Empty;
            this.m_lineNumbersLabel.Location = new System.Drawing.Point(0, -1);
            this.m_lineNumbersLabel.Margin = new System.Windows.Forms.Padding(0);
            this.m_lineNumbersLabel.Name = "m_lineNumbersLabel";
            this.m_lineNumbersLabel.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.m_lineNumbersLabel.Size = new System.Drawing.Size(55, 279);
            this.m_lineNumbersLabel.TabIndex = 5;
            this.m_lineNumbersLabel.Text = "1";
            this.m_lineNumbersLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.m_lineNumbersLabel.UseWindowBackColor = false;
            // 
            // m_textBox
            // 
            this.m_textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_textBox.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.m_textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_textBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_textBox.HideSelection = false;
            this.m_textBox.Location = new System.Drawing.Point(55, 0);
            this.m_textBox.Name = "m_textBox";
            this.m_textBox.Size = new System.Drawing.Size(395, 259);
            this.m_textBox.TabIndex = 4;
            this.m_textBox.Text = "";
            // 
            // LineNumberRichTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_mainPanel);
            this.Name = "LineNumberRichTextBox";
            this.Size = new System.Drawing.Size(450, 259);
            this.m_mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private CustomPanel m_mainPanel;
        private CustomLabel m_lineNumbersLabel;
        private CustomRichTextBox m_textBox;
    }
}
