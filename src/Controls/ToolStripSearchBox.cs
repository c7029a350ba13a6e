/*
 * Hosts a newly created SearchBox in a tool strip and exposes that control, typed as SearchBox,
 * through SearchBoxControl.
 */
using System.Windows.Forms;

namespace LanneRia.Controls
{
	public class ToolStripSearchBox : ToolStripControlHost
	{
		public ToolStripSearchBox() : base(new SearchBox())
		{
		}

		public SearchBox SearchBoxControl
		{
			get { return Control as SearchBox; }
		}
	}
}
