/*
 * A themed menu strip that meets IMainMenu by appending action items to the top-level menu and
 * returning them as IActionMenuItem.
 */
using System.ComponentModel;
using System.Windows.Forms;

using LanneRia.CustomControls;

namespace LanneRia.Controls
{
	public class ActionMenuStrip : CustomMenuStrip, IMainMenu
	{
		#region Constructors

		public ActionMenuStrip()
		{
		}

		public ActionMenuStrip(IContainer container)
			: base(container)
		{
		}
		#endregion


		/// <summary>
		/// Add a new ActionMenuItem to the end of the MainMenu.
		/// </summary>
		public IActionMenuItem AddActionMenuItem(string text)
		{
			ActionToolStripMenuItem item = new ActionToolStripMenuItem(text);
			Items.Add(item);
			return item;
		}
	}
}
