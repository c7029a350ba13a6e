using System.Windows.Forms;

namespace LanneRia.CustomControls
{
	/// <summary>
	/// A ToolStrip control class that draws itself with the custom tool strip renderer.
	/// </summary>
	public class CustomToolStrip : ToolStrip
	{
    /// <summary>
    /// CustomToolStrip constructor.
    /// </summary>
		public CustomToolStrip()
		{
      Renderer = CustomToolStripRenderer.GetCustomToolStripRenderer();
    }
  }
}
