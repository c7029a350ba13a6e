/*
 * A numeric spin box that acts as a scripting field. Every change to its value is passed on as a
 * ValueModified event. Values written through TheValue are parsed and clamped to the box's limits.
 * The item and filter members have no use for a number, so they are fixed and ignore writes.
 */
using System;
using System.Windows.Forms;
using TelriRo;
using LanneRia.CustomControls;
using TelriRo.Scripting;
using LanneRia.Forms;

namespace LanneRia.Controls.Scripting
{
    public class RangeControl : CustomNumericUpDown, IScriptControl
    {
        public RangeControl()
        {
			ValueChanged += new EventHandler( RangeControl_ValueChanged );
        }

        private ValueModifiedDelegate m_eventModified = null;

		/// <summary>
		/// Forwards each value change to the subscribers; any exception they throw is shown in an
		/// error box naming this control, so it does not escape into the spin box's own event.
		/// </summary>
		private void RangeControl_ValueChanged( object sender, EventArgs e )
		{
			try
			{
				if( m_eventModified != null )
				{
					m_eventModified( this );
				}
			}
			catch( Exception ex )
			{
				CustomMessageForm.Show( String2.BuildString(
					"An exception occurred in the event handler for ", Name, Environment.NewLine,
					ex.Message, " (", ex.GetType().ToString(), ")" ), "Event Handler Exception", 
					MessageBoxButtons.OK, MessageBoxIcon.Error );
			}
        }

        /// <summary>
        /// The add and remove accessors lock on this instance while they change the handler list.
        /// </summary>
        public event ValueModifiedDelegate ValueModified
        {
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            add
            {
                lock (this)
                {
                    m_eventModified += value;
                }
            }
            [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.Synchronized )]
            remove
            {
                lock (this)
                {
                    m_eventModified -= value;
                }
            }
        }

        #region IScriptControl Members

        public object TheValue
        {
            get
            {
                return Value;
            }
            set
            {
                // Any value whose text parses as a double is accepted; for example, with limits 0
                // to 10, "12.5" becomes 12.5 and is clamped to 10. Text that does not parse makes
                // double.Parse throw.
                decimal newValue = (decimal)double.Parse(value.ToString());
                if (newValue < Minimum)
                    newValue = Minimum;
                else if (newValue > Maximum)
                    newValue = Maximum;

                Value = newValue;
            }
        }

        /// <summary>
        /// A number has no item list, so this always returns null and ignores assignments.
        /// </summary>
        public string[] TheItems
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public string TheFilter
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        public void SetTooltip(string tooltip)
        {
        }

        /// <summary>
        /// Always true, so the host adds a separate caption label next to this box.
        /// </summary>
        public bool LabelRequired
        {
            get { return true; }
        }

		public bool AllowResize
		{
			get { return true; }
		}
		#endregion
	}
}
