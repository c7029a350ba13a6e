/*
 * PropertiesBox that fulfils IOptionsFormControl; CanClose returns true for every dialog result,
 * so it never vetoes closing.
 */
using System.Windows.Forms;

using TelriRo.Applications.Controls;

namespace LanneRia.Controls
{
    public class OptionsFormPropertiesBox : PropertiesBox, IOptionsFormControl
    {
        #region IOptionsFormControl Members

        public bool CanClose(DialogResult dialogResult)
        {
            return true;
        }
        #endregion
    }
}
