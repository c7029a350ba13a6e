/*
 * Draws a horizontal progress meter: a two-tone gradient bar over a window-coloured background,
 * inside a one-pixel black frame. The range and current value are held in integer fields that the
 * Minimum, Maximum and Value setters keep consistent. Those setters raise ValueChanged whenever
 * the value moves and invalidate the control so that OnPaint redraws. Colours come from the shared
 * appearance settings unless a per-instance options object is set. The step and increment methods
 * adjust the value field directly, then raise the event and repaint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using TelriRo;

namespace LanneRia.CustomControls
{
    [ToolboxBitmap(typeof(ProgressBar)),
    Description("Color Progress Bar")]
    public class CustomProgressBar : Control
    {
        #region vars

        /// <summary>
        /// The current value of the ProgressBar. Can be set to any value between the minimum and maximum.
        /// <para>If the value is set to something outside that range an ArgumentException is raised.</para>
        /// </summary>
        private int m_value = 0;

        /// <summary>
        /// The upper bound of the ProgressBar's current range. Can be set to any value above the minimum but it's clamped by the minimum value.
        /// <para>If the value is set to be less than the current minimum the minimum is also set to the new maximum.</para>
        /// <para>Defaults to 100.</para>
        /// </summary>
        private int m_maximum = 100;

        /// <summary>
        /// The lower bound of the ProgressBar's current range. Can be set to any value below the maximum but it's clamped by the maximum value.
        /// <para>If the value is set to be greater than the maximum the maximum is also set to the new minimum.</para>
        /// </summary>
        private int m_minimum = 0;

        /// <summary>
        /// The increment by which the Step() method increases the current value.
        /// <para>Defaults to 10.</para>
        /// </summary>
        private int m_step = 10;

        /// <summary>
        /// When non-null, OnPaint takes its colours from this instead of the manager's shared
        /// options.
        /// </summary>
        private CustomControlOptions m_controlOptionsOverride = null;

        #endregion

        #region Constructors

        public CustomProgressBar()
        {
            Size = new Size(150, 15);
            // Caps the height at 17 pixels while leaving the width practically unbounded.
            MaximumSize = new Size(100000, 17);

            // The bar's width depends on Width, so a resize must redraw the whole control.
            SetStyle(ControlStyles.ResizeRedraw, true);
            // Together with double buffering, this skips the separate background erase and draws
            // off-screen, which avoids flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        #endregion

        #region events

        /// <summary>
        /// Raised when Value changes the value, or when Minimum or Maximum pull it into range. It
        /// is also raised after every step call and every nonzero increment or decrement, even when
        /// these leave the value unchanged.
        /// </summary>
        public event EventHandler ValueChanged;

        #endregion

        #region props

        /// <summary>
        /// The current value of the ProgressBar. Can be set to any value between the minimum and maximum.
        /// <para>If the value is set to something outside that range an ArgumentException is raised.</para>
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("ColorProgressBar")]
        [Description("The current value for the ColorProgressBar, in the range specified by the Minimum and Maximum properties.")]
        public int Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // Out-of-range values are rejected before any state changes, so the field, the
                // event and the repaint are all left untouched.
                if (value < m_minimum)
                {
                    throw new ArgumentException(String2.BuildString(new string[] { "'", value.ToString(), "' is not a valid value for 'Value'.\n'Value' must be between 'Minimum' and 'Maximum'." }));
                }
                if (value > m_maximum)
                {
                    throw new ArgumentException(String2.BuildString(new string[] { "'", value.ToString(), "' is not a valid value for 'Value'.\n'Value' must be between 'Minimum' and 'Maximum'." }));
                }

                // Assigning the current value again raises no event and causes no repaint.
                if (m_value != value)
                {
                    m_value = value;
                    if (ValueChanged != null)
                    {
                        ValueChanged(this, new EventArgs());
                    }
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The lower bound of the ProgressBar's current range. Can be set to any value below the maximum but it's clamped by the maximum value.
        /// <para>If the value is set to be greater than the maximum the maximum is also set to the new minimum.</para>
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Description("The lower bound of the range this ColorProgressbar is working with.")]
        [Category("ColorProgressBar")]
        public int Minimum
        {
            get
            {
                return m_minimum;
            }
            set
            {
                // The new minimum is stored first, then the maximum and the value are pulled up to
                // it. For example, with range 0..100 and value 30, setting 150 makes the maximum
                // and the value 150 and raises ValueChanged once.
                m_minimum = value;

                if (m_minimum > m_maximum)
                {
                    m_maximum = m_minimum;
                }

                if (m_minimum > m_value)
                {
                    m_value = m_minimum;

                    if (ValueChanged != null)
                    {
                        ValueChanged(this, new EventArgs());
                    }
                }

                Invalidate();
            }
        }

        /// <summary>
        /// The upper bound of the ProgressBar's current range. Can be set to any value above the minimum but it's clamped by the minimum value.
        /// <para>If the value is set to be less than the current minimum the minimum is also set to the new maximum.</para>
        /// <para>Defaults to 100.</para>
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [Category("ColorProgressBar")]
        [Description("The uppper bound of the range this ColorProgressbar is working with.")]
        public int Maximum
        {
            get
            {
                return m_maximum;
            }
            set
            {
                // This mirrors Minimum, pulling the value down before the minimum. For example,
                // with range 0..100 and value 30, setting the maximum to -10 gives value -10 and
                // minimum -10 and raises ValueChanged once.
                m_maximum = value;

                if (m_maximum < m_value)
                {
                    m_value = m_maximum;

                    if (ValueChanged != null)
                    {
                        ValueChanged(this, new EventArgs());
                    }
                }

                if (m_maximum < m_minimum)
                {
                    m_minimum = m_maximum;
                }

                Invalidate();
            }
        }

        /// <summary>
        /// The increment by which the Step() method increases the current value.
        /// <para>Defaults to 10.</para>
        /// </summary>
        [Description("The amount to jump the current value of the control by when the Step() method is called.")]
        [Category("ColorProgressBar")]
        public int Step
        {
            get
            {
                return m_step;
            }
            set
            {
                // Any integer is accepted, including zero or negative values; the step only takes
                // effect in PerformStep and PerformStepBack.
                m_step = value;

                Invalidate();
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
                m_controlOptionsOverride = value;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Performs a step where the current meter's value is incremented according to the specifications in the Step property.
        /// <para>If the value is already equal to the maximum then it does not change.</para>
        /// </summary>
        public void PerformStep()
        {
            // At the maximum, the value is reassigned the maximum and so stays put, yet the event
            // and the repaint still follow.
            if (m_value < m_maximum)
            {
                m_value = Math.Min(m_value + m_step, m_maximum);
            }
            else
            {
                m_value = m_maximum;
            }

            if (ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }

            Invalidate();
        }

        /// <summary>
        /// Performs a reverse step where the current meter's value is decremented according to the specifications in the Step property.
        /// <para>If the value is already equal to the minimum then it does not change.</para>
        /// </summary>
        public void PerformStepBack()
        {
            // The same pattern applies downwards: at the minimum the value stays put, but the
            // event and the repaint still happen.
            if (m_value > m_minimum)
            {
                m_value = Math.Max(m_value - m_step, m_minimum);
            }
            else
            {
                m_value = m_minimum;
            }

            if (ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }

            Invalidate();
        }

        /// <summary>
        /// Performs a step where the current meter's value is incremented according to the value given.
        /// <para>If the value given is zero then no change occurs.</para>
        /// </summary>
        public void IncrementValue(int value)
        {
            // A zero amount returns without raising ValueChanged or repainting, unlike
            // PerformStep.
            if (value != 0)
            {
                if (m_value < m_maximum)
                {
                    m_value = Math.Min(m_value + value, m_maximum);
                }
                else
                {
                    m_value = m_maximum;
                }

                if (ValueChanged != null)
                {
                    ValueChanged(this, new EventArgs());
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Performs a step where the current meter's value is decremented according to the value given.
        /// <para>If the value given is zero then no change occurs.</para>
        /// </summary>
        public void DecrementValue(int value)
        {
            if (value != 0)
            {
                if (m_value > m_minimum)
                {
                    m_value = Math.Max(m_value - value, m_minimum);
                }
                else
                {
                    m_value = m_minimum;
                }

                if (ValueChanged != null)
                {
                    ValueChanged(this, new EventArgs());
                }

                Invalidate();
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Handles the OnPaint event and performs some nice new look painting
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            CustomControlManager ccMgr = CustomControlManager.GetInstance();
            // The per-instance options, when set, override the shared settings for every colour
            // drawn below.
            CustomControlOptions controlOptions = m_controlOptionsOverride != null ? m_controlOptionsOverride : ccMgr.CustomControlOptions;
            using (SolidBrush brush = new SolidBrush(controlOptions.WindowColor))
            {
                // The whole client area is first cleared to the window colour, so the unfilled
                // part of the track and any earlier bar are painted over.
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }

            // An empty range would divide by zero below, and a value at the minimum needs no bar,
            // so both cases skip the fill.
            if ((m_maximum != m_minimum) && (m_value != m_minimum))
            {
                // Integer scaling of the control width from the minimum; for example, Width 150,
                // value 100 and range 50..150 give 150*50/100 = 75 pixels.
                int w = (Width * (m_value - m_minimum)) / (m_maximum - m_minimum);

                // Small values can round down to zero width; for example, Width 150, range 0..1000
                // and value 6 give 900/1000 = 0. In that case no brushes are created.
                if (w != 0)
                {
                    // The highlight is the bar colour lightened by the Gradient amount from the
                    // options.
                    Color top = ControlPaint.Light(controlOptions.ProgressBarColor, controlOptions.Gradient);

                    // The bar is drawn as two halves. The top half fades from the bar colour at
                    // the edge to the highlight at the middle, and the bottom half fades back, so
                    // the lightest band runs along the centre.
                    Rectangle r1 = new Rectangle(0, 0, w, Height / 2);
                    using (LinearGradientBrush fillTop = new LinearGradientBrush(new Point(0, 0), new Point(0, Height / 2), controlOptions.ProgressBarColor, top))
                    {
                        e.Graphics.FillRectangle(fillTop, r1);
                    }

                    Rectangle r2 = new Rectangle(0, Height / 2, w, Height / 2);
                    using (LinearGradientBrush fillBottom = new LinearGradientBrush(new Point(0, Height / 2 - 1), new Point(0, Height), top, controlOptions.ProgressBarColor))
                    {
                        e.Graphics.FillRectangle(fillBottom, r2);
                    }
                }
            }

            // A one-pixel DrawRectangle covers width+1 by height+1 pixels, so the size is reduced
            // by one to keep the right and bottom edges inside the client area.
            Rectangle blackBox = new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            using (Pen blackPen = new Pen(Color.Black, 1))
            {
                e.Graphics.DrawRectangle(blackPen, blackBox);
            }
        }

        #endregion
    }
}
