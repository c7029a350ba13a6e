/*
 * Wraps ListOptions in Windows Forms types: the sort order stored as a string is read and written
 * as a SortOrder, and stored column definitions are converted to and from
 * ListViewColumnDefinition.
 */
using System;

using System.Windows.Forms;
using TelriRo.Applications.Lists;

namespace LanneRia.Controls
{
	public class ListViewOptions : ListOptions
	{
		public ListViewOptions()
		{
		}
		public ListViewOptions(ListOptions listOptions)
		{
			m_sortOrder = listOptions.BaseSortOrder;
			m_columnDefinitions = listOptions.BaseColumnDefinitions;
			m_sortColumnName = listOptions.SortColumnName;
		}

		public SortOrder SortOrder
		{
			get
			{
				// Throws if the stored string is not a SortOrder name; values written by the
				// setter round-trip, e.g. Ascending is stored as "Ascending".
				return (SortOrder)Enum.Parse(typeof(SortOrder), BaseSortOrder);
			}
			set
			{
				BaseSortOrder = value.ToString();
			}
		}
		public ListViewColumnDefinition[] ColumnDefinitions
		{
			get
			{
				// A fresh array is built on each read, so replacing its elements does not change
				// the options; assign through the setter to keep changes.
				ListViewColumnDefinition[] columnDefinitions = new ListViewColumnDefinition[BaseColumnDefinitions.Length];
				for (int i = 0; i < BaseColumnDefinitions.Length; i++)
				{
					columnDefinitions[i] = new ListViewColumnDefinition(BaseColumnDefinitions[i]);
				}
				return columnDefinitions;
			}
			set
			{
				// Only Index, Name, Visible and Width are copied into the new ColumnDefinition
				// objects.
				BaseColumnDefinitions = new ColumnDefinition[value.Length];
				for (int i = 0; i < value.Length; i++)
				{
					BaseColumnDefinitions[i] = new ColumnDefinition();
					BaseColumnDefinitions[i].Index = value[i].Index;
					BaseColumnDefinitions[i].Name = value[i].Name;
					BaseColumnDefinitions[i].Visible = value[i].Visible;
					BaseColumnDefinitions[i].Width = value[i].Width;
				}
			}
		}
    }
}
