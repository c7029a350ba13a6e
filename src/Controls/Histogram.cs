/*
 * Draws a series of long values in three styles: Bars fills one rectangle per value, while Filled
 * and Lines build a polygon of points joined by a curve with tension 0.2. SetValues copies the
 * data and takes its largest and smallest values, then repaints. Paint and
 * MouseMove both scale by Height divided by that range. MouseMove inverts the mapping and raises
 * MouseMoveValue with the value under the pointer's height. Nothing is drawn or reported unless
 * the largest value is above zero.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TelriRo.Applications;
using TelriRo;
using System.Drawing;
using System.Drawing.Drawing2D;
using LanneRia.CustomControls;
using System.ComponentModel;

namespace LanneRia.Controls
{
    public class Histogram : CustomUserControl
    {       
        /// <summary>
        /// Raised on mouse move with the value at the pointer's height, computed from the same
        /// scale the paint handler uses.
        /// </summary>
        public event GenericDelegate1<long> MouseMoveValue;

        // Member Variables
        private List<long> m_values = new List<long>();
        /// <summary>
        /// Start at the opposite extremes so the first folded value replaces both; ClearValues
        /// restores these sentinels.
        /// </summary>
        private long m_largestValue = Int64.MinValue;
        private long m_smallestValue = Int64.MaxValue;
        private Color m_color = Color.Black;
        private HistogramType m_type = HistogramType.Filled;
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        #endregion

        // Constructor(s)
        public Histogram()
        {
            InitializeComponent();
            DoubleBuffered = true;

            Paint += new PaintEventHandler( Histogram_Paint );
            Resize += new EventHandler( Histogram_Resize );
            MouseMove += new MouseEventHandler( Histogram_MouseMove );
        }

        public void SetValues( long[] values )
        {
            m_values.Clear();
            m_values.AddRange( values );

            // The extremes start afresh and each value is folded in with Math.Max and Math.Min;
            // {5, 5} gives largest 5 and smallest 4, so the range is never zero.
            if ( values.Length > 0 )
            {
                // Get our min and max value...
                m_largestValue = Int64.MinValue;
                m_smallestValue = Int64.MaxValue;
                foreach ( long val in m_values )
                {
                    m_largestValue = Math.Max( m_largestValue, val );
                    m_smallestValue = Math.Min( m_smallestValue, val );
                }

                // Hack to ensure that if the smallest and the largest value are the same,
                // we still have a range.
                if ( m_largestValue == m_smallestValue )
                    { m_smallestValue = m_largestValue - 1; }
            }
            else
            {
                // With no values, both extremes become 0, and the paint check on largest > 0 then
                // draws nothing.
                m_largestValue = 0;
                m_smallestValue = 0;
            }

            Refresh();
        }

        /// <summary>
        /// Same as the long overload except for the equal-extremes case below.
        /// </summary>
        public void SetValues( int[] values )
        {
            m_values.Clear();
            foreach ( int val in values ) { m_values.Add( (long)val ); }

            if ( values.Length > 0 )
            {
                // Get our min and max value...
                m_largestValue = Int64.MinValue;
                m_smallestValue = Int64.MaxValue;
                foreach ( long val in m_values )
                {
                    m_largestValue = Math.Max( m_largestValue, val );
                    m_smallestValue = Math.Min( m_smallestValue, val );
                }

                // Hack to ensure that if the smallest and the largest value are the same,
                // we still have a range.
                if ( m_largestValue == m_smallestValue )
                    { m_smallestValue = 0; }
            }
            else
            {
                m_largestValue = 0;
                m_smallestValue = 0;
            }
            
            Refresh();
        }

        /// <summary>
        /// Resets the sentinels: largest becomes Int64.MinValue, so paint and mouse reporting stop
        /// until values are set.
        /// </summary>
        public void ClearValues()
        {
            m_values.Clear();
            m_largestValue = Int64.MinValue;
            m_smallestValue = Int64.MaxValue;
            Refresh();
        }

        [Browsable(false)]
        public long LargestValue
            { get { return m_largestValue; } }

        [Browsable( false )]
        public long SmallestValue
            { get { return m_smallestValue; } }

        [Description("The color used within the control"), Category("Histogram Options")]
        public Color DisplayColor
        {
            get { return m_color; }
            // The setter does not repaint; the new colour shows at the next Refresh or resize.
            set { m_color = value; }
        }

        [Category("Histogram Options"), Description("The histrogram type")]
        public HistogramType DisplayType
        {
            get { return m_type; }
            set { m_type = value; }
        }
        

        private void Histogram_Resize( Object sender, EventArgs e )
        {
            // Every coordinate depends on Width and Height, so a resize redraws everything.
            Refresh();
        }

        // Called when this control is shown or repainted.
        private void Histogram_Paint( Object sender, PaintEventArgs e )
        {
            // Skipped in the designer and whenever the largest value is zero or below, which also
            // covers the cleared state.
            if ( !DesignMode && m_largestValue > 0 )
            {
                Graphics gfx = e.Graphics;

                using ( SolidBrush brush = new SolidBrush( m_color ) )
                {
                    if ( m_type == HistogramType.Bars )
                    {
                        // Each value's height is (value - smallest) * Height / range, e.g. Height
                        // 100 and values {2, 4, 6} give a ratio of 25, so 4 draws 50 pixels tall
                        // and the smallest value draws zero height.
                        float heightRatio = Height / (float)( m_largestValue - m_smallestValue );
                        float colWidth = m_values.Count > 0 ? Width / (float)m_values.Count : Width;
                        int lastBarIndex = m_values.Count - 1;
                        float bottom = Height;

                        for ( int i = 0; i < m_values.Count; ++i )
                        {
                            float x = ( i ) * colWidth;
                            // The last bar takes whatever width remains, so rounding of colWidth
                            // never leaves a gap at the right edge; with Width 100 and 3 values
                            // the bars start at 0, 33.3 and 66.7.
                            float width = ( i == lastBarIndex ) ? Width - x : colWidth;
                            float currHeight = ( m_values[i] - m_smallestValue ) * heightRatio;
                            float y = bottom - currHeight;

                            gfx.FillRectangle( brush, x, y, width, currHeight );
                        }
                    }
                    else
                    {
                        float heightRatio = Height / (float)( m_largestValue - m_smallestValue );
                        // Dividing by Count - 1 puts the first value at x = 0 and the last at x =
                        // Width, e.g. Width 100 and 3 values give 0, 50 and 100; a single value
                        // uses a step of Width.
                        float xStep = m_values.Count > 1 ? Width / (float)( m_values.Count - 1 ) : Width;
                        float baseY = Height;
                        float xOffset = 0;
                        float xMax = Width - 1;
                        float yMax = Height - 1;
                        List<PointF> points = new List<PointF>();

                        // The outline starts at the bottom-right and bottom-left corners so the
                        // filled curve closes along the bottom edge.
                        points.Add( new PointF( xMax, yMax ) );
                        points.Add( new PointF( xOffset, yMax ) );

                        for ( int i = 0; i < m_values.Count; ++i )
                        {
                            float x = ( i ) * xStep;
                            float y = ( baseY - ( m_values[i] - m_smallestValue ) * heightRatio );

                            points.Add( new PointF( x, y ) );
                        }

                        if ( m_values.Count > 0 )
                            { points.Add( new PointF( xMax, baseY - ( m_values[ m_values.Count - 1 ] - m_smallestValue ) * heightRatio ) ); }

                        points.Add( new PointF( xMax, yMax ) );

                        if ( m_type == HistogramType.Lines )
                        {
                            using ( Pen pen = new Pen( brush ) )
                                { gfx.DrawCurve( pen, points.ToArray(), 0.2f ); }
                        }
                        else
                        {
                            // Alternate fill mode is used where the closed outline crosses itself.
                            gfx.FillClosedCurve( brush, points.ToArray(), FillMode.Alternate, 0.2f );
                        }
                    }
                }
            }
        }

        // Called when a mouse action occurs while the mouse is over this control.
        private void Histogram_MouseMove( Object sender, MouseEventArgs e )
        {
            if ( m_largestValue > 0 )
            {
                // Inverts the paint mapping, e.g. Height 100, smallest 2 and largest 6 give a
                // ratio of 25, so Y = 50 gives 50 / 25 + 2 = 4; the long cast truncates toward
                // zero.
                float ratio = this.Height / (float)( m_largestValue - m_smallestValue );
                float height = this.Height - e.Y;
                long value = (long)( height / ratio ) + m_smallestValue;

                if ( MouseMoveValue != null )
                    { MouseMoveValue( value ); }
            }
        }
    }
}
