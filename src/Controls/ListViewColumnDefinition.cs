using System;
using System.Windows.Forms;
using TelriRo.Applications.Lists;

namespace LanneRia.Controls
{
	// *********************************************************
	/// <summary>
	/// Summary description for ListViewColumnDefinition.
	/// </summary>
	// *********************************************************
	public class ListViewColumnDefinition : ColumnDefinition
	{
		// ===============================================================
		/// <summary>
		/// Default constructor
		/// </summary>
		// ===============================================================
		public ListViewColumnDefinition()
		{
		}

		// ===============================================================
		/// <summary>
		/// Copies ColumnDefinition into ListViewColumnDefinition
		/// </summary>
		// ===============================================================
		public ListViewColumnDefinition( ColumnDefinition columnDefinition )
		{
			m_name = columnDefinition.Name;
			m_width = columnDefinition.Width;
			m_visible = columnDefinition.Visible;
			m_index = columnDefinition.Index;
		}

		// ===============================================================
		/// <summary>
		/// Creates a new ListVIewColumn with the settings in this
		/// </summary>
		// ===============================================================
		public ColumnHeader ToColumnHeader()
		{
			ColumnHeader columnHeader = new ColumnHeader();

			columnHeader.Width = m_width;
			columnHeader.Text = m_name;

			return columnHeader;
		}

		// ===============================================================
		/// <summary>
		/// Converts this to a ColumnOrderPair, for use by ListView.
		/// </summary>
		// ===============================================================
		public ColumnOrderPair ToColumnOrderPair()
		{
			ColumnOrderPair colOrder = new ColumnOrderPair( ToColumnHeader(), m_index );
			return colOrder;
		}

		// ===============================================================
		/// <summary>
		/// Gets or sets the text (name) of this column.
		/// </summary>
		// ===============================================================
		public string Text
		{
			get { return m_name; }
			set { m_name = value; }
		}
	}
}
