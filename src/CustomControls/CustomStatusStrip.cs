/*
 * A StatusStrip that draws with the shared custom tool strip renderer instead of the default
 * renderer.
 */
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
	public class CustomStatusStrip : StatusStrip
	{
		public CustomStatusStrip() : base()
		{
			Renderer = CustomToolStripRenderer.GetCustomToolStripRenderer();
		}
	}
}
