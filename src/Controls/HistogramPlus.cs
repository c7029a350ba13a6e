/*
 * Wraps a Histogram control with a left-docked label panel. The panel shows the formatted largest
 * value at the top and the smallest at the bottom, and the value under the mouse appears as a
 * tooltip. SetValues keeps the formatter, and the mouse-move handler reuses it for the tooltip
 * text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LanneRia.Controls
{
    public class HistogramPlus : CustomControls.CustomUserControl
    {
        private CustomControls.CustomPanel m_labelPanel;
        private CustomControls.CustomLabel m_bottomLabel;
        private CustomControls.CustomLabel m_topLabel;
        private Histogram m_histogram;
        private ToolTip m_toolTip;

        /// <summary>
        /// Formatter stored by the most recent SetValues call and reused for every tooltip.
        /// </summary>
        private TelriRo.GenericDelegate1<string, long> LabelFormatter;

        public HistogramPlus()
        {
            InitializeComponent();

            m_toolTip = new ToolTip();
            // Each value the histogram reports under the mouse becomes tooltip text through the
            // stored formatter.
            m_histogram.MouseMoveValue += m_histogram_MouseMoveValue;
        }

        public Color HistrogramColor
        {
            get { return m_histogram.DisplayColor; }
            set { m_histogram.DisplayColor = value; }
        }

        public void SetValues(long[] values, TelriRo.GenericDelegate1<string, long> labelFormatter, TelriRo.Applications.HistogramType type)
        {
            // The display type is assigned before the data, and the labels are read back from the
            // histogram's LargestValue and SmallestValue only after SetValues has processed the
            // array.
            m_histogram.DisplayType = type;
            m_histogram.SetValues(values);
            m_topLabel.Text = labelFormatter(m_histogram.LargestValue);
            m_bottomLabel.Text = labelFormatter(m_histogram.SmallestValue);
            LabelFormatter = labelFormatter;
        }

        /// <summary>
        /// Same steps as the long overload, for int data.
        /// </summary>
        public void SetValues(int[] values, TelriRo.GenericDelegate1<string, long> labelFormatter, TelriRo.Applications.HistogramType type)
        {
            m_histogram.DisplayType = type;
            m_histogram.SetValues(values);
            m_topLabel.Text = labelFormatter(m_histogram.LargestValue);
            m_bottomLabel.Text = labelFormatter(m_histogram.SmallestValue);
            LabelFormatter = labelFormatter;
        }

        public void ClearValues()
        {
            // The stored formatter is kept, so tooltips still format values after clearing.
            m_histogram.ClearValues();
            m_topLabel.Text = "";
            m_bottomLabel.Text = "";
        }

        void m_histogram_MouseMoveValue(long arg)
        {
            m_toolTip.SetToolTip(m_histogram, LabelFormatter(arg));
        }

        private void InitializeComponent()
        {
            this.m_labelPanel = new LanneRia.CustomControls.CustomPanel();
            this.m_bottomLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_topLabel = new LanneRia.CustomControls.CustomLabel();
            this.m_histogram = new LanneRia.Controls.Histogram();
            this.m_labelPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_labelPanel
            // 
            this.m_labelPanel.Controls.Add(this.m_bottomLabel);
            this.m_labelPanel.Controls.Add(this.m_topLabel);
            this.m_labelPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_labelPanel.Location = new System.Drawing.Point(0, 0);
            this.m_labelPanel.Name = "m_labelPanel";
            this.m_labelPanel.Size = new System.Drawing.Size(89, 303);
            this.m_labelPanel.TabIndex = 1;
            // 
            // m_bottomLabel
            // 
            this.m_bottomLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_bottomLabel.Location = new System.Drawing.Point(0, 239);
            this.m_bottomLabel.Name = "m_bottomLabel";
            this.m_bottomLabel.Size = new System.Drawing.Size(89, 64);
            this.m_bottomLabel.TabIndex = 4;
            this.m_bottomLabel.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // m_topLabel
            // 
            this.m_topLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_topLabel.Location = new System.Drawing.Point(0, 0);
            this.m_topLabel.Name = "m_topLabel";
            this.m_topLabel.Size = new System.Drawing.Size(89, 64);
            this.m_topLabel.TabIndex = 3;
            this.m_topLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // m_histogram
            // 
            this.m_histogram.BackColor = System.Drawing.SystemColors.Window;
            this.m_histogram.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_histogram.DisplayColor = System.Drawing.Color.Black;
            this.m_histogram.DisplayType = TelriRo.Applications.HistogramType.DefaultPoints;
            this.m_histogram.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_histogram.Location = new System.Drawing.Point(89, 0);
            this.m_histogram.Name = "m_histogram";
            this.m_histogram.Size = new System.Drawing.Size(312, 303);
            this.m_histogram.TabIndex = 2;
            // 
            // HistogramPlus
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.m_histogram);
            this.Controls.Add(this.m_labelPanel);
            this.Name = "HistogramPlus";
            this.Size = new System.Drawing.Size(401, 303);
            this.m_labelPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
