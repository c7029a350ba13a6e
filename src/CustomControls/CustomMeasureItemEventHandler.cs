/*
 * Callback using the WinForms MeasureItem signature, for sizing owner-drawn items.
 */
namespace LanneRia.CustomControls
{
    using System.Windows.Forms;

    public delegate void CustomMeasureItemEventHandler(object sender, MeasureItemEventArgs e);
}
