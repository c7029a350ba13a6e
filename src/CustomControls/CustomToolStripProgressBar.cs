/*
 * Hosts a CustomProgressBar in a tool strip; Value reads 0 and ignores writes when the hosted
 * control is not a CustomProgressBar.
 */
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
	public class CustomToolStripProgressBar : ToolStripControlHost
	{
		public CustomToolStripProgressBar()
			: base(new CustomProgressBar())
		{
		}

		public CustomProgressBar CustomProgressBar
		{
			get { return Control as CustomProgressBar; }
		}

		public int Value
		{
			get          { return this.CustomProgressBar == null ? 0 : this.CustomProgressBar.Value; }
			set          { if (this.CustomProgressBar != null) this.CustomProgressBar.Value = value;  }
		}
	}
}
