/*
 * Orders ListViewItems for ExtendedListView by the ExtendedListViewSubItem in column ColumnID.
 * Subitems marked as priority come first, then subitems whose sort key is an empty string go last,
 * and all other keys are compared with IComparable.CompareTo. The sort direction is applied only
 * to that final comparison. Any failure is written to Trace2 and treated as equal, so one bad item
 * cannot abort a sort.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using TelriRo;
using TelriRo.Diagnostics;

namespace LanneRia.Controls.ExtendedListView
{
    // This class is used for sorting in ExtendedListView.
    public class ExtendedListViewItemSorter : IComparer
    {
        // Member variables
        private int m_columnID;
        /// <summary>
        /// None makes every comparison equal, leaving the order untouched.
        /// </summary>
        private SortOrder m_sortOrder;
        /// <summary>
        /// Kept from the constructor and not read by Compare.
        /// </summary>
        private ExtendedListView m_listView;

        // Constructor(s)
        public ExtendedListViewItemSorter( ExtendedListView listView )
        {
            m_listView = listView;
        }

        // IComparer implementation
        public int Compare( Object x, Object y )
        {
            try
            {
                // If we don't need to sort, we always compare equally.
                if ( m_sortOrder == SortOrder.None ) { return 0; }

                // Convert our items to ListView items to we can get their information.
                ListViewItem itemX = ( ListViewItem ) x;
                ListViewItem itemY = ( ListViewItem ) y;

                // As a sanity check, we make sure we are trying to sort by a valid column.
                if ( m_columnID < 0 || m_columnID >= itemX.SubItems.Count ) { return 0; }

                // Get our subitems for column comparisons
                ExtendedListViewSubItem subItemX = ( ExtendedListViewSubItem )itemX.SubItems[m_columnID];
                ExtendedListViewSubItem subItemY = ( ExtendedListViewSubItem )itemY.SubItems[m_columnID];

                // First check the priority - a higher priority should always be sorted first.
                if ( subItemX.Priority != subItemY.Priority ) { return ( subItemX.Priority ) ? -1 : 1; }

                // Then we get our 'key'
                IComparable keyX = subItemX.SortKey;
                IComparable keyY = subItemY.SortKey;

                // Empty-string keys always sort last regardless of direction; two empty keys are
                // equal.
                if ( keyX is String && ( (String)keyX ).Length == 0 ) { return ( keyY is String && ( (String)keyY ).Length == 0 ) ? 0 : 1; }
                if ( keyY is String && ( (String)keyY ).Length == 0 ) { return -1; }
                
                // If the two keys are not the same base type, this can be a problem...
                int returnCode;
                try
                {
                    // Mismatched key types or a null keyX throw here; the failure is traced and
                    // the pair counts as equal.
                    returnCode = keyX.CompareTo( keyY );
                }
                catch ( Exception exception )
                {
                    Trace2.WriteLine( String2.BuildString( "exception in sort: ", exception.GetType().Name, " ", exception.Message ) );
                    Trace2.WriteVar( "keyX", keyX );
                    Trace2.WriteVar( "keyY", keyY );
                    Trace2.WriteLine( exception.StackTrace );
                    returnCode = 0;
                }

                // Sort order encodes information on the direction of sorting.
                return ( m_sortOrder == SortOrder.Ascending ) ? returnCode : -returnCode;  
            }
            catch ( Exception exception )
            {
                Trace2.WriteLine( String2.BuildString( "exception in compare: ", exception.GetType().Name, " ", exception.Message ) );
                Trace2.WriteLine( exception.StackTrace );
                return 0;
            }
        }

        // -- Property Implementation(s) --
        
        /// <summary>
        /// Tells the sorter what column to sort by.
        /// </summary>
        public int ColumnID
        {
            get { return m_columnID; }
            set { m_columnID = value; }
        }

        /// <summary>
        /// Tells the sorter what state our sorting of columns is in.
        /// </summary>
        public SortOrder SortOrder
        {
            get { return m_sortOrder; }
            set { m_sortOrder = value; }
        }
    }
}
