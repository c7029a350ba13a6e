/*
 * A menu action that flips its own checked state on each execution and asks the wrapped list view
 * to toggle the column named by the action's text.
 */
using System;
using TelriRo.Applications.Commands;
using LanneRia.Controls;
using Action = TelriRo.Applications.Commands.Action;

namespace LanneRia.Commands
{
	public class ColumnViewToggle : Action
	{
        private string m_columnText;
        ListView2 m_listview;

        public ColumnViewToggle(string columnText, bool visible, ListView2 listview)
		{
			Text = columnText;
			Checked = visible;

            m_columnText = columnText;
            m_listview = listview;
        }

		protected override void InnerExecute()
		{
			Checked = !Checked;

            m_listview.ToggleColumnVisible(m_columnText, true);
        }
	}

}
