/*
 * Builds lists of visible and hidden column titles for an extended list view, shows them in a
 * subset dialog, and applies the user's choice back to the columns. On OK, each chosen title is
 * made visible and moved to its chosen position, and every other column is hidden. An empty choice
 * makes every column visible instead. Titles are matched ignoring case, so columns sharing a title
 * are changed together.
 */
using System;
using System.Windows.Forms;
using TelriRo;
using TelriRo.Applications.Commands;
using TelriRo.Collections.Specialized;
using TelriRo.Resources;
using LanneRia.Controls.ExtendedListView;
using LanneRia.Forms;
using Action = TelriRo.Applications.Commands.Action;

namespace LanneRia.Commands
{
    public class ExtendedColumnHeaderCustomize : Action
    {
        ExtendedListView m_listView;

        public ExtendedColumnHeaderCustomize(ExtendedListView listView, string menuText)
        {
            Text = menuText;
            Description = "Change the order and visibility of the column headers for this list.";

            m_listView = listView;
        }

        public ExtendedColumnHeaderCustomize(ExtendedListView listView)
            : this(listView, "Customize Columns...")
        {
        }

        protected override void InnerExecute()
        {
            // Visible titles are stored at their DisplayIndex, so visible columns must have
            // display indexes running from 0 to CountVisible-1, while hidden ones have a negative
            // index; e.g. five columns with three visible give arrays of length 3 and 2.
            string[] visible = new string[m_listView.ExtendedColumns.CountVisible];
            string[] hidden = new string[m_listView.ExtendedColumns.CountTotal - m_listView.ExtendedColumns.CountVisible];

            int counter = 0;

            for (int cnt = 0; cnt < m_listView.ExtendedColumns.CountTotal; cnt++)
            {
                if (m_listView.ExtendedColumns[cnt].DisplayIndex >= 0)
                    visible[m_listView.ExtendedColumns[cnt].DisplayIndex] = m_listView.ExtendedColumns[cnt].Text;
                else
                {
                    hidden[counter] = m_listView.ExtendedColumns[cnt].Text;
                    counter++;
                }
            }

            SubsetForm form = new SubsetForm();

            form.StartPosition = FormStartPosition.CenterParent;

            form.Text = "Customize Columns";
            form.Instructions = "Customize which columns are visible and hidden.";
            form.Icon = TelriRoResources.GetIcon("column_16.ico");

            // The visible list keeps the current display order, since its order becomes the new
            // column order; only the hidden list is shown sorted.
            form.SortSelectedItems = false;
            form.SelectedItems = visible;
            form.SelectedItemsText = "Visible Columns";

            form.SortUnselectedItems = true;
            form.UnselectedItems = hidden;
            form.UnselectedItemsText = "Hidden Columns";

            DialogResult result = form.ShowDialog();

            if (result != DialogResult.OK)
                return;

            // Cancelling returns before this point, so every BeginUpdate is paired with the
            // EndUpdate at the end of the method.
            m_listView.BeginUpdate();

            if (form.SelectedItems.Length > 0)
            {
                StringCollection2 sc = new StringCollection2(form.SelectedItems);

                //Turn on the visibility of the selected columns, placing them in the chosen order
                for (int index = 0; index < sc.Count; index++)
                {
                    // Every column is scanned for each selected title, so any column whose title
                    // matches ignoring case is shown and moved to position index.
                    for (int cnt = 0; cnt < m_listView.ExtendedColumns.CountTotal; cnt++)
                    {
                        if (String.Compare(m_listView.ExtendedColumns[cnt].Text, sc[index], true) == 0)
                        {
                            m_listView.ExtendedColumns[cnt].Visible = true;

                            //Keep the column width across the move.
                            int width = m_listView.ExtendedColumns[cnt].Width;
                            m_listView.ExtendedColumns.MoveColumn(m_listView.ExtendedColumns[cnt], index);
                            m_listView.ExtendedColumns[cnt].Width = width;
                        }
                    }
                }

                //Turn off the visiblity of the unselected columns
                for (int cnt = 0; cnt < m_listView.ExtendedColumns.CountTotal; cnt++)
                {
                    // Any column whose title is not in the chosen list is hidden, including
                    // columns that were visible before.
                    if (sc.IndexOf(m_listView.ExtendedColumns[cnt].Text, true) < 0)
                    {
                        m_listView.ExtendedColumns[cnt].Visible = false;
                    }
                }
            }
            else
            {
                //Set all the columns to be visible
                for (int cnt = 0; cnt < m_listView.ExtendedColumns.CountTotal; cnt++)
                {
                    m_listView.ExtendedColumns[cnt].Visible = true;
                }
            }

            m_listView.EndUpdate();
        }

        protected override void InnerUpdate()
        {
            // The command is both disabled and hidden when there is no list view, the list view is
            // not visible, or it has no columns.
            bool enabled = (m_listView != null && m_listView.Visible && m_listView.ExtendedColumns.CountTotal > 0);
            Enabled = enabled;
            Visible = enabled;
        }
    }
}
