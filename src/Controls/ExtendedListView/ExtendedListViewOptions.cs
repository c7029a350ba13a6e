/*
 * List options that present the inherited string sort order as a WinForms SortOrder and the
 * inherited ColumnDefinition array as ExtendedColumnHeaderDefinition objects. Both directions go
 * through conversion, so callers read and write typed values while the base class keeps its own
 * representation.
 */
using TelriRo.Applications.Lists;
using System.Windows.Forms;

namespace LanneRia.Controls.ExtendedListView
{
    public class ExtendedListViewOptions : ListOptions
    {
        public ExtendedListViewOptions()
        {
        }

        public ExtendedListViewOptions(ListOptions listOptions)
        {
            base.m_sortColumnIndex = listOptions.SortColumnIndex;
            base.m_sortOrder = listOptions.BaseSortOrder;
            base.m_columnDefinitions = listOptions.BaseColumnDefinitions;
        }

        public SortOrder SortOrder
        {
            // Enum.Parse needs the stored string to be a SortOrder name; for example, "Descending"
            // gives SortOrder.Descending, and any other text throws.
            get { return (SortOrder)System.Enum.Parse(typeof(SortOrder), base.BaseSortOrder); }
            set { base.BaseSortOrder = value.ToString(); }
        }

        public ExtendedColumnHeaderDefinition[] ColumnDefinitions
        {
            get 
            {
                // The getter builds new objects on every read, so editing a returned element
                // changes nothing stored; assign the whole array back to keep changes.
                ExtendedColumnHeaderDefinition[] extendedColumnHeaderDefinitions = new ExtendedColumnHeaderDefinition[base.BaseColumnDefinitions.Length];

                for (int i = 0; i < base.BaseColumnDefinitions.Length; i++)
                {
                    extendedColumnHeaderDefinitions[i] = new ExtendedColumnHeaderDefinition(base.BaseColumnDefinitions[i]);
                }

                return extendedColumnHeaderDefinitions; 
            }
            set
            {
                // The setter replaces the stored array with fresh ColumnDefinition copies of each
                // element, and value must not be null.
                base.BaseColumnDefinitions = new ColumnDefinition[value.Length];

                for (int i = 0; i < value.Length; i++)
                {
                    base.BaseColumnDefinitions[i] = new ColumnDefinition();
                    base.BaseColumnDefinitions[i].Index = value[i].Index;
                    base.BaseColumnDefinitions[i].Name = value[i].Name;
                    base.BaseColumnDefinitions[i].Visible = value[i].Visible;
                    base.BaseColumnDefinitions[i].Width = value[i].Width;
                }
            }
        }
    }
}
