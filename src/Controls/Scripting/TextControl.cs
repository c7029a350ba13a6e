/*
 * Wraps a text box as a script-driven form input: TheValue reads and writes the text, and every
 * text change, whether typed or set through TheValue, raises ValueModified. Most IScriptControl
 * members are inert, returning fixed defaults and ignoring writes. The explicit Size, Location,
 * TabIndex, Name and Enabled members forward to the control's own properties. MultilineTextControl
 * is the same input set up for several lines.
 */
using System;
using System.Windows.Forms;
using TelriRo;
using TelriRo.Scripting;
using System.Drawing;
using LanneRia.CustomControls;
using LanneRia.Forms;

namespace LanneRia.Controls.Scripting
{
    public class TextControl : CustomTextBox, IScriptControl
    {
        public TextControl()
        {
            TextChanged += new EventHandler(TextControl_TextChanged);
        }

        #region IValueControl Members

        /// <summary>
        /// Raised with this control as its argument from the TextChanged handler.
        /// </summary>
        public event ValueModifiedDelegate ValueModified;

        /// <summary>
        /// Tooltips are ignored; the body is empty.
        /// </summary>
        public void SetTooltip(string tooltip)
        {
        }

        public object TheValue
        {
            get { return Text; }
            // The value is stored as its ToString text, so reading it back always yields a string:
            // setting 42 reads back "42". A null value throws, because ToString is called on it.
            set { Text = value.ToString(); }
        }

        /// <summary>
        /// Items, filter and numeric range have no meaning for free text, so these members return
        /// fixed values and drop anything assigned.
        /// </summary>
        public string[] TheItems
        {
            get { return null; }
            set { }
        }

        public string TheFilter
        {
            get { return ""; }
            set { }
        }

        public decimal Minimum
        {
            get { return 0; }
            set { }
        }

        public decimal Maximum
        {
            get { return 0; }
            set { }
        }

        public int DecimalPlaces
        {
            get { return 0; }
            set { }
        }

        public decimal Increment
        {
            get { return 0; }
            set { }
        }

        public bool LabelRequired
        {
            get { return true; }
        }

        public bool AllowResize
        {
            get { return true; }
        }

        #endregion // IValueControl Members

        #region IScriptControl Members

        Size IScriptControl.Size
        {
            get
            {
                return this.Size;
            }
            set
            {
                Size = value;
            }
        }

        Point IScriptControl.Location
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

        int IScriptControl.TabIndex
        {
            get
            {
                return TabIndex;
            }
            set
            {
                TabIndex = value;
            }
        }

        string IScriptControl.Name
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

        bool IScriptControl.Enabled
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

        #endregion

        /// <summary>
        /// Exceptions thrown by ValueModified handlers are caught here and reported in an error box
        /// that names the control, so a failing handler does not break text entry.
        /// </summary>
        private void TextControl_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (ValueModified != null)
                {
                    ValueModified(this);
                }
            }
            catch (Exception ex)
            {
                CustomMessageForm.Show(
                    "An exception occurred in the event handler for " + this.Name + Environment.NewLine +
                    ex.Message + " (" + ex.GetType().ToString() + ")", "Event Handler Exception", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }
    }

    public class MultilineTextControl : TextControl
    {
        public MultilineTextControl()
        {
            // Wrapping is off and both scroll bars are on, so long lines scroll sideways instead
            // of breaking.
            Multiline = true;
            WordWrap = false;
            ScrollBars = ScrollBars.Both;
        }
    }
}
