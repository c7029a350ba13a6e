/*
 * Edits a time of day as a whole number of minutes since midnight in a numeric up-down, shown and
 * typed as HH:MM. Value holds the minutes, Time converts to and from a DateTime, and the up and
 * down actions wrap around midnight. Typed input is limited to digits, colons and backspace. The
 * text is parsed back into Value when it is validated or when Return is pressed during an edit.
 */
using System;
using System.Windows.Forms;

using LanneRia.CustomControls;

namespace LanneRia.Controls
{
    public class TimePicker : CustomNumericUpDown
    {
        public TimePicker() :
            base()
        {
            Minimum = 0;
            // 1439 minutes is 23:59, the last minute of the day.
            Maximum = (60 * 24) - 1;
        }

        public DateTime Time
        {
            get
            {
                // The date part is fixed and only the hour and minute carry meaning; for example,
                // Value 615 gives 10:15.
                return new DateTime(2000, 1, 1, (int)Value / 60, (int)Value % 60, 0);
            }
            set
            {
                Value = (value.Hour * 60) + value.Minute;
            }
        }

        public override void DownButton()
        {
            // Stepping down from 00:00 wraps to 23:59, and UpButton mirrors this by wrapping from
            // 23:59 to 00:00.
            if (Value == Minimum)
            {
                Value = Maximum;
            }
            else
            {
                base.DownButton();
            }
        }

        public override void UpButton()
        {
            if (Value == Maximum)
            {
                Value = Minimum;
            }
            else
            {
                base.UpButton();
            }
        }

        protected override void OnTextBoxKeyDown(object source, KeyEventArgs e)
        {
            // KeyDown is raised first, so subscribers see the key before arrow or Return handling.
            OnKeyDown(e);

            if (InterceptArrowKeys)
            {
                if (e.KeyData == Keys.Up)
                {
                    UpButton();
                    e.Handled = true;
                }
                else if (e.KeyData == Keys.Down)
                {
                    DownButton();
                    e.Handled = true;
                }
            }

            if (e.KeyCode == Keys.Return)
            {
                if (UserEdit == true)
                {
                    ValidateEditText();
                }
            }
        }

        protected override void OnTextBoxKeyPress(object source, KeyPressEventArgs e)
        {
            // Ctrl and Alt combinations pass through so that shortcuts such as copy and paste
            // still reach the box.
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != ':' && e.KeyChar != (char)Keys.Back && ((Control.ModifierKeys & (Keys.Control | Keys.Alt)) == 0))
            {
                e.Handled = true;
            }
        }

        protected override void UpdateEditText()
        {
            // For example, Value 75 gives a span of 1 hour and 15 minutes, which is written as
            // hours, a colon, then minutes.
            TimeSpan span = TimeSpan.FromMinutes(Convert.ToDouble(Value));
            string hours = TelriRo.String2.ToZeroPaddedString(span.Hours, 2, false);
            string minutes = TelriRo.String2.ToZeroPaddedString(span.Minutes, 2, false);
            Text = TelriRo.String2.BuildString(new string[]
                {
                    hours, ":", minutes
                });
        }

        protected override void ValidateEditText()
        {
            ParseEditTextForTime();
            UpdateEditText();
        }

        private void ParseEditTextForTime()
        {
            try
            {
                if (!string.IsNullOrEmpty(Text))
                {
                    if (!(Text.Length == 1 && Text == ":"))
                    {
                        string[] tokens = Text.Split(':');
                        if (tokens.Length == 2)
                        {
                            int hh, mm;
                            if (int.TryParse(tokens[0], out hh) && int.TryParse(tokens[1], out mm))
                            {
                                // Minutes over 59 carry into hours; for example, 0:90 gives 90 and
                                // is displayed as 01:30.
                                int totalMinutes = hh * 60 + mm;
                                // Out-of-range input such as 24:00 (1440) leaves Value unchanged,
                                // and ValidateEditText then rewrites the text from the old value.
                                if ((totalMinutes >= Minimum) && (totalMinutes <= Maximum))
                                {
                                    Value = totalMinutes;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                // if exceptions appear, assume that the String failed to convert properly because Value could not be represented
                // as a Decimal, and do not update the value
            }
            finally
            {
                // This is cleared even when parsing fails, so the text no longer counts as a user
                // edit.
                UserEdit = false;
            }
        }
    }

}
