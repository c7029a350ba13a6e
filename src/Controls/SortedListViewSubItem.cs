/*
 * List view subitem that carries an optional comparable sort key and two boolean flags;
 * FromTextArray builds a set of them from strings.
 */
using System;
using System.Windows.Forms;

namespace LanneRia.Controls
{
	public class SortedListViewSubItem : ListViewItem.ListViewSubItem
	{
		/// <summary>
		/// Returns one new subitem per string, in the same order; a null array throws when its
		/// Length is read.
		/// </summary>
		public static ListViewItem.ListViewSubItem[] FromTextArray(string[] textArray)
		{
			ListViewItem.ListViewSubItem[] listViewItemSubItemArray = new ListViewItem.ListViewSubItem[textArray.Length];

			for (int i = 0; i < textArray.Length; i++)
			{
				listViewItemSubItemArray[i] = new SortedListViewSubItem();
				listViewItemSubItemArray[i].Text = textArray[i];
			}

			return listViewItemSubItemArray;
		}

		private bool m_default = false;
		private bool m_priority = false;
		
		private IComparable m_sortKey = null;

		#region Constructors

		public SortedListViewSubItem()
			: base()
		{
		}

		public SortedListViewSubItem(ListViewItem item, string text)
			: base(item, text)
		{
		}

		#endregion

		#region Properties

		public bool Default
		{
			get { return m_default; }
			set { m_default = value; }
		}

		public bool Priority
		{
			get { return m_priority; }
			set { m_priority = value; }
		}

		public IComparable SortKey
		{
			// Falls back to the displayed Text when no key has been set, so unset subitems sort by
			// their string.
			get
			{
				if (m_sortKey == null)
				{
					return this.Text;
				}
				else
				{
					return m_sortKey;
				}
			}
			set { m_sortKey = value; }
		}

		#endregion
	}
}
