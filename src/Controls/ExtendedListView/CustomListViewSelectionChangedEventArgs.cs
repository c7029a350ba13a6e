/*
 * Event data for a list view selection change, holding the items that became deselected and the
 * items that became selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanneRia.Controls.ExtendedListView
{
    public class CustomListViewSelectionChangedEventArgs : EventArgs
    {
        // Properties
        public IList<ListViewItem> Selected { get; private set; }

        public IList<ListViewItem> Deselected { get; private set; }

        /// <summary>
        /// Deselected comes first in the parameter list, the reverse of the property order.
        /// </summary>
        public CustomListViewSelectionChangedEventArgs( IList<ListViewItem> deselected,
            IList<ListViewItem> selected )
        {
            Deselected = deselected;
            Selected = selected;
        }
    }
}
