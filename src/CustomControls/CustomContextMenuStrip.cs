using System.Windows.Forms;

namespace LanneRia.CustomControls
{
	/// <summary>
	/// Summary description for CustomContextMenuStrip.
	/// </summary>
	public class CustomContextMenuStrip : ContextMenuStrip
	{
		public CustomContextMenuStrip()
		{
			Renderer = CustomToolStripRenderer.GetCustomToolStripRenderer();
		}

	}
}
