/*
 * List view subitem carrying extra per-cell data: an image index (-1 by default), a priority flag,
 * a sort key, and back, alternate back and fore colour overrides. For the overrides, Color.Empty
 * means no override. SortKey falls back to the cell's Text when no key has been set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace LanneRia.Controls.ExtendedListView
{
	public class ExtendedListViewSubItem : ListViewItem.ListViewSubItem
	{
		private bool m_priority = false;
		private IComparable m_sortKey = null;
		
		private int m_imageIndex = -1;
		
		private Color m_backColorOverride = Color.Empty;
		private Color m_backColorAlternateOverride = Color.Empty;
		private Color m_foreColorOverride = Color.Empty;
		
		/// <summary>
		/// Created with no owner item and empty text.
		/// </summary>
		public ExtendedListViewSubItem()
			: base( null, "" )
		{

		}

		public int ImageIndex
		{
			get
			{
				return m_imageIndex;
			}
			set
			{
				m_imageIndex = value;
			}
		}

		public bool Priority
		{
			get
			{
				return m_priority;
			}
			set
			{
				m_priority = value;
			}
		}

		public IComparable SortKey
		{
			get
			{
				// Setting SortKey back to null restores the fallback to Text.
				if ( m_sortKey == null )
				{
					return this.Text;
				}
				else
				{
					return m_sortKey;
				}
			}
			set
			{
				m_sortKey = value;
			}
		}
		
		public Color BackColorOverride
		{
			get
			{
				return m_backColorOverride;
			}
			set
			{
				m_backColorOverride = value;
			}
		}
		
		public Color BackColorAlternateOverride
		{
			get
			{
				return m_backColorAlternateOverride;
			}
			set
			{
				m_backColorAlternateOverride = value;
			}
		}
		
		public Color ForeColorOverride
		{
			get
			{
				return m_foreColorOverride;
			}
			set
			{
				m_foreColorOverride = value;
			}
		}
	}
}
