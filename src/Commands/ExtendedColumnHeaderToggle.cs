/*
 * A menu action bound to one extended column header: it starts checked when the header is visible,
 * and each execution flips the check and copies it to the header's visibility.
 */
using System;
using TelriRo.Applications.Commands;
using LanneRia.Controls.ExtendedListView;
using Action = TelriRo.Applications.Commands.Action;

namespace LanneRia.Commands
{
	public class ExtendedColumnHeaderToggle : Action
	{
        ExtendedColumnHeader m_header;

		public ExtendedColumnHeaderToggle(ExtendedColumnHeader header)
		{
			Text = header.Text;
			Checked = header.Visible;

            m_header = header;
        }

		protected override void InnerExecute()
		{
			Checked = !Checked;

            m_header.Visible = Checked;
        }
	}

}
