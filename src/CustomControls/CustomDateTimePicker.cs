using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TelriRo.Interop;

namespace LanneRia.CustomControls
{
    /// <summary>
    /// Custom DateTimePicker control with additional skinning capabilities.
    /// </summary>
    public class CustomDateTimePicker : DateTimePicker, ICustomControl, ICustomDateTimePicker
    {
        private const int m_CustomUpDownWidth = 17;

        private bool m_hot = false;
        private bool m_droppedDown = false;
        private StringFormat m_stringFormat;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CustomDateTimePicker()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ContainerControl, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            m_stringFormat = new StringFormat(StringFormatFlags.NoWrap);
            m_stringFormat.Alignment = StringAlignment.Near;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseEnter"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            m_hot = true;

            base.OnMouseEnter(e);
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseLeave"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            m_hot = false;

            base.OnMouseLeave(e);
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"></see> that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Enabled)
            {
                return;
            }

            Rectangle arrowRect =
                new Rectangle((ClientRectangle.Width - m_CustomUpDownWidth), 0, m_CustomUpDownWidth,
                              ClientRectangle.Height);

            // Open the calendar with Alt+Down unless the click is on the up/down buttons.
            if (!arrowRect.Contains(e.Location))
            {
                SendKeys.SendWait("%{DOWN}");
            }

            base.OnMouseDown(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.LostFocus"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.GotFocus"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.DateTimePicker.OnCloseUp"></see> event.
        /// </summary>
        /// <param name="eventargs">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnCloseUp(EventArgs eventargs)
        {
            m_droppedDown = false;

            base.OnCloseUp(eventargs);
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.DateTimePicker.OnDropDown"></see> event.
        /// </summary>
        /// <param name="eventargs">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnDropDown(EventArgs eventargs)
        {
            CustomControlManager manager = CustomControlManager.GetInstance();
            CalendarForeColor = manager.CustomControlOptions.WindowTextColor;
            CalendarMonthBackground = manager.CustomControlOptions.WindowColor;
            CalendarTitleBackColor = manager.CustomControlOptions.ControlColor;
            CalendarTitleForeColor = manager.CustomControlOptions.ControlTextColor;

            m_droppedDown = true;

            base.OnDropDown(eventargs);
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.PaintBackground"></see> event.
        /// </summary>
        /// <param name="pevent">A <see cref="T:System.Windows.Forms.PaintEventArgs"></see> that contains the event data.</param>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            CustomControlUtils.PaintTransparentBackground(this, pevent.Graphics, pevent.ClipRectangle);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.OnPaint"></see> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"></see> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Paints the up/down arrow.
        /// </summary>
        /// <param name="g">The graphics context.</param>
        /// <param name="x">The X position of the arrow.</param>
        /// <param name="y">The Y position of the arrow.</param>
        private void PaintArrow(Graphics g, int x, int y)
        {
            CustomControlManager manager = CustomControlManager.GetInstance();
            Color arrowColor = manager.CustomControlOptions.ControlTextColor;
            using (Pen arrowPen = new Pen(arrowColor))
            {
                g.DrawLine(arrowPen, x, y + 1, x + 8, y + 1);
                g.DrawLine(arrowPen, x + 1, y + 2, x + 7, y + 2);
                g.DrawLine(arrowPen, x + 2, y + 3, x + 6, y + 3);
                g.DrawLine(arrowPen, x + 3, y + 4, x + 5, y + 4);
                g.DrawLine(arrowPen, x + 4, y + 5, x + 4, y + 1);
            }
        }

        /// <summary>
        /// Paints the up/down text.
        /// </summary>
        /// <param name="g">The graphics context.</param>
        /// <param name="rectText">The client rectangle.</param>
        private void PaintText(Graphics g, Rectangle rectText)
        {
            CustomControlManager manager = CustomControlManager.GetInstance();
            if (Enabled)
            {
                using (SolidBrush brush = new SolidBrush(manager.CustomControlOptions.WindowTextColor))
                {
                    g.DrawString(Text, Font, brush, rectText.Location);
                }
            }
            else
            {
                ControlPaint.DrawStringDisabled(g, Text, Font, manager.CustomControlOptions.WindowColor, rectText,
                                                m_stringFormat);
            }
        }

        /// <summary>
        /// Gets the dark and light colors.
        /// </summary>
        /// <param name="darkColor">The dark color.</param>
        /// <param name="lightColor">The light color.</param>
        private void GetDarkAndLightColors(out Color darkColor, out Color lightColor)
        {
            CustomControlManager manager = CustomControlManager.GetInstance();
            if (!Enabled)
            {
                darkColor = manager.CustomControlOptions.ControlColor;
                lightColor = ControlPaint.Light(manager.CustomControlOptions.ControlColor,
                                                manager.CustomControlOptions.Gradient);
                return;
            }
            if (m_droppedDown)
            {
                darkColor = manager.CustomControlOptions.ControlColor;
                lightColor = manager.CustomControlOptions.ControlColor;
                return;
            }
            if (m_hot)
            {
                darkColor = ControlPaint.Light(manager.CustomControlOptions.ControlColor,
                                               manager.CustomControlOptions.Gradient);
                lightColor = ControlPaint.Light(manager.CustomControlOptions.ControlColor,
                                                manager.CustomControlOptions.Gradient);
                return;
            }
            darkColor = manager.CustomControlOptions.ControlColor;
            lightColor = ControlPaint.Light(manager.CustomControlOptions.ControlColor,
                                            manager.CustomControlOptions.Gradient);
        }

        /// <summary>
        /// Window message processing function.
        /// </summary>
        /// <param name="m">The window message.</param>
        protected override void WndProc(ref Message m)
        {
            IntPtr hDC = User32.GetWindowDC(m.HWnd);
            Graphics g = Graphics.FromHdc(hDC);

            switch (m.Msg)
            {
                case 0x85: // WM_NCPAINT
                    // Passed on first: Mono queues no later WM_PAINT until the window's WM_NCPAINT is handled.
                    base.WndProc(ref m);
                    User32.SendMessage(Handle, 0x14, hDC, 0);
                    SendPrintClientMsg();
                    User32.SendMessage(Handle, TelriRo.WindowsAPI.WM_PAINT, IntPtr.Zero, 0);
                    OverrideControlBorder(g);
                    m.Result = new IntPtr(1);
                    break;
                case 0xF: // WM_PAINT
                    base.WndProc(ref m);
                    OverrideControlBorder(g);
                    break;
                case 0x84: // WM_NCHITTEST
                    base.WndProc(ref m);
                    if (m_droppedDown)
                    {
                        // fix theme painting
                        Invalidate(ClientRectangle, false);
                    }
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
            User32.ReleaseDC(m.HWnd, hDC);
            g.Dispose();
        }

        /// <summary>
        /// Sends the print client message to the underlying edit control.
        /// </summary>
        private void SendPrintClientMsg()
        {
            Graphics g = CreateGraphics();
            IntPtr ptrDeviceContext = g.GetHdc();
            User32.SendMessage(Handle, 0x318, ptrDeviceContext, 0);
            g.ReleaseHdc(ptrDeviceContext);
            g.Dispose();
        }

        /// <summary>
        /// Overrides the control border to allow us to make it look flat.
        /// </summary>
        /// <param name="g">The graphics context.</param>
        private void OverrideControlBorder(Graphics g)
        {
            CustomControlManager manager = CustomControlManager.GetInstance();
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            Color parentBackColor = (Parent != null)
                                        ? Parent.BackColor
                                        : manager.CustomControlOptions.ControlColor;
            using (Pen pen = new Pen(parentBackColor, 3))
            {
                g.DrawRectangle(pen, bounds);
            }
            bounds.X += 2;
            bounds.Width -= 2;
            Rectangle innerBounds = new Rectangle(0, 0, ClientRectangle.Width - m_CustomUpDownWidth, ClientRectangle.Height);

            {
                Rectangle rectUpDown = new Rectangle(
                    ClientRectangle.Width - m_CustomUpDownWidth, 0,
                    m_CustomUpDownWidth,
                    ClientRectangle.Height);

                Color darkButton, lightButton;
                GetDarkAndLightColors(out darkButton, out lightButton);

                GraphicsPath path = CustomControlUtils.CreateRoundRectangle(bounds, 0, 0);
                using (LinearGradientBrush lgb =
                    new LinearGradientBrush(path.GetBounds(), lightButton, darkButton, LinearGradientMode.Vertical))
                {
                    g.FillPath(lgb, path);
                }

                using (Pen pen = new Pen(Color.Black))
                {
                    g.DrawPath(pen, path);
                }
                path.Dispose();

                int y = rectUpDown.Y + 3 + (rectUpDown.Height - 8)/2;
                int x = rectUpDown.X + (rectUpDown.Width - 11)/2;
                PaintArrow(g, x, y);
                innerBounds.Offset(4, 3);
                PaintText(g, innerBounds);
                if (Focused && ShowFocusCues && TabStop)
                {
                    Rectangle rectCue = bounds;
                    rectCue.Inflate(-2, -2);
                    rectCue.Height += 1;
                    rectCue.Width += 1;
                    if (Focused && ShowFocusCues && TabStop)
                    {
                        ControlPaint.DrawFocusRectangle(g, rectCue, manager.CustomControlOptions.ControlTextColor,
                                                        manager.CustomControlOptions.ControlColor);
                    }
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.DateTimePicker.OnValueChanged"></see> event.
        /// </summary>
        /// <param name="eventargs">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            Invalidate();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Resize"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            Invalidate();
        }

        #region ICustomControl Members

        /// <summary>
        /// Paints the buttons.
        /// </summary>
        /// <param name="c">The control to paint.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs"></see> instance containing the event data.</param>
        public void PaintSelf(Control c, PaintEventArgs e)
        {
            InvokePaint(c, e);
        }

        /// <summary>
        /// Paints the buttons.
        /// </summary>
        /// <param name="c">The control to paint.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs"></see> instance containing the event data.</param>
        public void PaintSelfBackground(Control c, PaintEventArgs e)
        {
            InvokePaintBackground(c, e);
        }

        /// <summary>
        /// Gets/sets the parent control.
        /// </summary>
        Control ICustomControl.Parent
        {
            get { return Parent; }
            set { Parent = value; }
        }

        /// <summary>
        /// Gets/sets the location.
        /// </summary>
        Point ICustomControl.Location
        {
            get { return Location; }
            set { Location = value; }
        }

        #endregion

        #region ICustomDateTimePicker Members

        DateTime ICustomDateTimePicker.Value
        {
            get { return Value; }
            set { Value = value; }
        }

        bool ICustomDateTimePicker.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        #endregion
    }
}
