/*
 * Turns on visual styles, then processes pending window messages immediately.
 */
using System.Windows.Forms;

namespace LanneRia.Utils
{
	public class ApplicationUtils
	{
		public static void EnableVisualStyles()
		{
			Application.EnableVisualStyles();

			Application.DoEvents();
		}
	}
}
