/*
 * Combo control offering only True and False, with True selected at index 0.
 */
namespace LanneRia.Controls.Scripting
{
    public class BooleanComboControl : ComboControl
    {
        public BooleanComboControl()
        {
            this.TheItems = new string[] { "True", "False" };
            this.SelectedIndex = 0;
        }
    }
}
