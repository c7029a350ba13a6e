/*
 * Makes a text box follow the shared appearance settings, or a per-instance options object, by
 * checking its colours on every paint message. A stale back or fore colour is assigned before
 * that paint goes ahead.
 * DrawBorder switches the border on and off, while the public BorderStyle is masked.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using TelriRo;

namespace LanneRia.CustomControls
{
    public class CustomTextBox : TextBox
    {
        /// <summary>
        /// When non-null, this is used for colours instead of the manager's shared options.
        /// </summary>
        private CustomControlOptions m_controlOptionsOverride = null;
        /// <summary>
        /// Color.Empty means no override; any other colour replaces the computed back colour in
        /// both the read-only and the editable state.
        /// </summary>
        private Color m_backColorOverride = Color.Empty;

        private bool m_drawBorder = true;

        public CustomTextBox()
        {
            base.BorderStyle = BorderStyle.FixedSingle;
            if (Environment2.IsWindows7OrLater)
            {
                Font = SystemFonts.DialogFont;
            }
            else
            {
                Font = SystemFonts.IconTitleFont;
            }
        }

        /// <summary>
        /// Hidden from the designer and not serialized, so the system font set in the constructor
        /// is not written into form code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
            }
        }

        /// <summary>
        /// Always reports None and ignores assignment; the real border is held in base.BorderStyle
        /// and is driven by DrawBorder.
        /// </summary>
        public new BorderStyle BorderStyle
        {
            get
            {
                return BorderStyle.None;
            }
            set
            {
                // nop
            }
        }

        public Color BackColorOverride
        {
            get
            {
                return m_backColorOverride;
            }
            set
            {
                m_backColorOverride = value;
            }
        }

        public bool DrawBorder
        {
            get
            {
                return m_drawBorder;
            }
            set
            {
                if (m_drawBorder != value)
                {
                    m_drawBorder = value;

                    if (m_drawBorder)
                    {
                        base.BorderStyle = BorderStyle.FixedSingle;
                    }
                    else
                    {
                        base.BorderStyle = BorderStyle.None;
                    }

                    Invalidate();
                }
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

        protected override void WndProc(ref Message m)
        {
            // the ReadOnly property raises no change event, and the control paints before it applies it,
            // so the colors are refreshed on every paint message instead; read-only text boxes get the
            // same back color that disabled controls do.

            if (m.Msg == WindowsAPI.WM_PAINT)
            {
                // if settings change, update the window color:
                CustomControlManager ccMgr = CustomControlManager.GetInstance();
                CustomControlOptions controlOptions = m_controlOptionsOverride != null ? m_controlOptionsOverride : ccMgr.CustomControlOptions;
                Color customReadOnlyBackColor = ReadOnly ? controlOptions.ControlColor : controlOptions.WindowColor;

                if (m_backColorOverride != Color.Empty)
                {
                    customReadOnlyBackColor = m_backColorOverride;
                }

                Color customForeColor = ReadOnly ? controlOptions.ControlTextColor : controlOptions.WindowTextColor;

                // Stale colours are assigned and this message still paints: Mono sends no later
                // WM_PAINT to a window whose paint was dropped.
                if (BackColor != customReadOnlyBackColor)
                {
                    BackColor = customReadOnlyBackColor;
                }

                if (ForeColor != customForeColor)
                {
                    ForeColor = customForeColor;
                }
            }

            base.WndProc(ref m);
        }
    }
}
