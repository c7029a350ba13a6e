// Stand-in for the missing TelriRo library: the contract for a page of an options form.
using System.Windows.Forms;

namespace TelriRo.Applications.Controls
{
    public interface IOptionsFormControl
    {
        // Called when the options form is closing with dialogResult; false keeps it open.
        bool CanClose(DialogResult dialogResult);
    }
}
