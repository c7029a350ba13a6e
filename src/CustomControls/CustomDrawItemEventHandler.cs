/*
 * Owner-draw callback using the WinForms sender plus DrawItemEventArgs signature.
 */
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
    public delegate void CustomDrawItemEventHandler(object sender, DrawItemEventArgs e);
}
