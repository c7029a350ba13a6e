/*
 * Exposes the custom progress bar to scripts through IScriptControl so they can read, write and
 * watch its value. A script sets TheValue, which is parsed as a whole number and clamped into the
 * bar's range before it is assigned. The ValueChanged subscription made in the constructor passes
 * each change on to whoever subscribed to ValueModified. Minimum and Maximum appear to scripts as
 * Decimal but are stored as Int32, and the other interface members return fixed values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using TelriRo.Scripting;

using LanneRia.CustomControls;
using LanneRia.Forms;

namespace LanneRia.Controls.Scripting
{
    /// <summary>
    /// Summary description for ProgressBarControl.
    /// </summary>
    public class ProgressBarControl : CustomProgressBar, IScriptControl
	{
        /// <summary>
        /// Backing multicast delegate for ValueModified; it is null while nobody is subscribed,
        /// which is why the handler checks it before calling.
        /// </summary>
        private ValueModifiedDelegate m_valueModifiedHandlers;

        public ProgressBarControl()
        {
            // 
            // Setup
            // 
            ValueChanged += new EventHandler(this.ProgressBarControl_ValueChanged);
        }

        public void SetTooltip(String tooltip)
        {
        }

        /// <summary>
        /// Runs on each ValueChanged of the bar and passes this control to the script subscribers.
        /// Any exception they throw is caught here and shown in an error box with the control name,
        /// the message and the exception type, so a failing handler does not escape the event.
        /// </summary>
        private void ProgressBarControl_ValueChanged(Object sender, EventArgs e)
        {
            // call the value modified event handler
            try
            {
                if (m_valueModifiedHandlers != null)
                {
                    m_valueModifiedHandlers(this);
                }
            }
            catch (Exception ex)
            {
                CustomMessageForm.Show("An exception occurred in the event handler for " + this.Name + Environment.NewLine + ex.Message + " (" + ex.GetType().ToString() + ")", "Event Handler Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region IScriptControl Members

        public event ValueModifiedDelegate ValueModified
        {
            add
            {
                m_valueModifiedHandlers += value;
            }
            remove
            {
                m_valueModifiedHandlers -= value;
            }
        }

        public Object TheValue
        {
            get
            {
                return Value;
            }
            set
            {
                // Going through ToString accepts strings, integers and decimals alike, but the
                // text must parse as a whole number: "12.5" or a null value throws, and text
                // beyond the Int32 range throws OverflowException instead of being clamped.
                Int32 v = Int32.Parse(value.ToString());

                // Clamps to the range rather than passing an out-of-range value to Value; with
                // Minimum 0 and Maximum 100, setting "150" stores 100 and "-5" stores 0.
                if (v < base.Minimum)
                {
                    v = base.Minimum;
                }
                else if (v > base.Maximum)
                {
                    v = base.Maximum;
                }

                Value = v;
            }
        }

        public String[] TheItems
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public String TheFilter
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        /// <summary>
        /// Hides the integer Minimum with a Decimal view for scripts; reading widens the stored
        /// Int32 exactly.
        /// </summary>
        public new Decimal Minimum
        {
            get
            {
                return Convert.ToDecimal(base.Minimum);
            }
            set
            {
				// Convert.ToInt32 rounds a fractional value to the nearest integer, with halves
				// going to even, so 2.5 becomes 2 and 3.5 becomes 4; values outside the Int32
				// range throw OverflowException. Maximum converts the same way.
				base.Minimum = Convert.ToInt32(value);
            }
        }

        public new Decimal Maximum
        {
            get
            {
                return Convert.ToDecimal(base.Maximum);
            }
            set
            {
                base.Maximum = Convert.ToInt32(value);
            }
        }

        public Int32 DecimalPlaces
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public Decimal Increment
        {
            get
            {
				return new Decimal(0);
            }
            set
            {
            }
        }

        public Boolean LabelRequired
        {
            get
            {
                return false;
            }
        }

        public Boolean AllowResize
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region IScriptControl Members

        /// <summary>
        /// These explicit interface members forward to the control's own properties so scripts can
        /// place, order, rename and enable it.
        /// </summary>
        Size IScriptControl.Size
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

        Point IScriptControl.Location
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

        Int32 IScriptControl.TabIndex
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

        String IScriptControl.Name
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

        Boolean IScriptControl.Enabled
        {
            get
            {
                return this.Enabled;
            }
            set
            {
                this.Enabled = value;
            }
        }
        #endregion
    }
}
