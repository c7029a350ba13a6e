/*
 * Column definition built empty, from another ColumnDefinition, or from an ExtendedColumnHeader,
 * each time by writing the inherited fields directly.
 */
using TelriRo.Applications.Lists;
using System.Windows.Forms;

namespace LanneRia.Controls.ExtendedListView
{
    public class ExtendedColumnHeaderDefinition : ColumnDefinition
    {
        public ExtendedColumnHeaderDefinition()
        {
        }

        public ExtendedColumnHeaderDefinition(ColumnDefinition columnDefinition)
        {
            base.m_name = columnDefinition.Name;
            base.m_width = columnDefinition.Width;
            base.m_visible = columnDefinition.Visible;
            base.m_index = columnDefinition.Index;
        }

        public ExtendedColumnHeaderDefinition(ExtendedColumnHeader header)
        {
            base.m_name = header.Name;
            base.m_width = header.Width;
            base.m_visible = header.Visible;
            // The stored index is the header's DisplayIndex, so a saved definition records where
            // the column is displayed.
            base.m_index = header.DisplayIndex;
        }
    }
}
