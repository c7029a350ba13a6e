/*
 * Drop-down whose constructor installs the shared custom tool strip renderer.
 */
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
    public class CustomToolStripDropDown : ToolStripDropDown
    {
        public CustomToolStripDropDown()
        {
            this.Renderer = (CustomToolStripRenderer.GetCustomToolStripRenderer());
        }
    }
}
