/*
 * Keeps every column, hidden or not, in a list keyed by ID, while the base collection holds only
 * the visible ones. IDs run from 0 to CountTotal-1 in the order columns were added and are
 * renumbered on removal. Visible position is separate from the ID and changes through MoveColumn
 * or when a column is shown again. Each added header is subscribed to, so toggling its Visible
 * flag adds it to or removes it from the base collection.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanneRia.Controls.ExtendedListView
{
    /// <summary>
    /// Adds functionality to the inherited ColumnHeaderCollection
    /// </summary>
    public class ExtendedColumnHeaderCollection : ListView.ColumnHeaderCollection
    {
        #region Delegates

        public delegate void ColumnAddedDelegate(ExtendedColumnHeaderCollection sender, ExtendedColumnHeader header);

        public delegate void ColumnMovedDelegate(ExtendedColumnHeaderCollection sender, ExtendedColumnHeader header,
                                                 int newIndex);

        public delegate void ColumnRemovedDelegate(ExtendedColumnHeaderCollection sender, ExtendedColumnHeader header);

        public delegate void ColumnsClearedDelegate(ExtendedColumnHeaderCollection sender);

        #endregion Delegates

        #region Events

        public event ColumnAddedDelegate ColumnAdded;

        public event ColumnMovedDelegate ColumnMoved;

        public event ColumnRemovedDelegate ColumnRemoved;

        public event ColumnsClearedDelegate ColumnsCleared;

        #endregion Events

        #region Data Members

        /// <summary>
        /// Collection of columns
        /// </summary>
        private SortedList<int, ExtendedColumnHeader> m_columnCollection =
            new SortedList<int, ExtendedColumnHeader>();

        /// <summary>
        /// Owner ExtendedListView
        /// </summary>
        private ExtendedListView m_owner = null;

        #endregion Data Members

        #region Constructors

        public ExtendedColumnHeaderCollection(ExtendedListView owner) : base(owner)
        {
            m_owner = owner;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Takes an ID, not a visible position. With three columns and ID 1 hidden, this[2] and
        /// GetVisibleHeaderByIndex(1) return the same header.
        /// </summary>
        public ExtendedColumnHeader this[int id]
        {
            get { return m_columnCollection[id]; }
        }

        public ExtendedColumnHeader GetVisibleHeaderByIndex(int index)
        {
            return base[index] as ExtendedColumnHeader;
        }

        /// <summary>
        /// Gets the size of the collection, including all, even hidden columns
        /// </summary>
        public int CountTotal
        {
            get { return m_columnCollection.Count; }
        }

        /// <summary>
        /// Gets the size of the collection, for visible columns only
        /// </summary>
        public int CountVisible
        {
            get { return Count; }
        }

        /// <summary>
        /// Sums widths over the base enumeration, so hidden columns add nothing.
        /// </summary>
        public int TotalVisibleWidth
        {
            get
            {
                int pixels = 0;
                foreach (ExtendedColumnHeader header in this)
                {
                    pixels += header.Width;
                }

                return pixels;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds an existing ExtendedColumnHeader to the collection.
        /// </summary>
        /// <param name="header">The ColumnHeader to add to the collection.</param>
        /// <returns>The zero-based index of the column header within the collection.</returns>
        public int Add(ExtendedColumnHeader header)
        {
            // These methods hide rather than override the base members, so calls made through a
            // ListView.ColumnHeaderCollection reference skip the ID bookkeeping and events.
            header.VisibilityChanged += column_VisibilityChanged;

            // The new ID equals the current total: with IDs 0 to 2 stored, the next header gets 3.
            // This relies on Remove keeping the IDs contiguous.
            header.ID = m_columnCollection.Count;
            m_columnCollection.Add(header.ID, header);

            // A hidden header is stored by ID only, returns -1 and raises no ColumnAdded; it is
            // appended to the visible columns once it is shown.
            if(!header.Visible)
            {
                return -1;
            }

            if (ColumnAdded != null)
            {
                ColumnAdded(this, header);
            }

            return base.Add(header);
        }

        public int Add(ColumnHeader header)
        {
            if (header is ExtendedColumnHeader)
            {
                return Add(header as ExtendedColumnHeader);
            }

            throw new System.ArgumentException("header must be of type ExtendedColumnHeader");
        }

        public void AddRange(ExtendedColumnHeader[] headers)
        {
            foreach (ExtendedColumnHeader header in headers)
            {
                Add(header);
            }
        }

        public void AddRange(ColumnHeader[] headers)
        {
            foreach (ColumnHeader header in headers)
            {
                Add(header);
            }
        }

        public void Remove(ColumnHeader header)
        {
            if (header is ExtendedColumnHeader)
            {
                Remove(header as ExtendedColumnHeader);
                return;
            }

            throw new System.ArgumentException("item must be of type ExtendedColumnHeader");
        }

        public void Remove(ExtendedColumnHeader header)
        {
            int originalCount = m_columnCollection.Count;
            header.VisibilityChanged -= column_VisibilityChanged;
            m_columnCollection.Remove(header.ID);

            // Update subsequent ID numbers now
            for (int i = header.ID + 1; i < originalCount; i++)
            {
                // Later headers are re-keyed one lower in ascending order, so each new key is
                // already free. Removing ID 1 from IDs 0 to 3 moves key 2 to 1 and key 3 to 2.
                ExtendedColumnHeader column = m_columnCollection[i];
                m_columnCollection.Remove(i);
                column.ID--;
                m_columnCollection.Add(column.ID, column);
            }

            if (ColumnRemoved != null)
            {
                ColumnRemoved(this, header);
            }

            base.Remove(header);
        }

        public void RemoveAt(int index)
        {
            // The argument is an ID key that counts hidden columns, not a visible position.
            ExtendedColumnHeader header = m_columnCollection[index];
            Remove(header);
        }

        public void Clear()
        {
            // The ID list is emptied before ColumnsCleared fires, so handlers see a CountTotal of
            // 0 while the base collection still holds the visible columns.
            foreach (ExtendedColumnHeader header in m_columnCollection.Values)
            {
                header.VisibilityChanged -= column_VisibilityChanged;
            }
            m_columnCollection.Clear();
            if (ColumnsCleared != null)
            {
                ColumnsCleared(this);
            }

            base.Clear();
        }

        public void MoveColumn(ExtendedColumnHeader header, int newIndex)
        {
            // Fires before the move, while the header is still in its old place. newIndex is a
            // visible position applied after the header is taken out, and the ID is unchanged.
            if (ColumnMoved != null)
            {
                ColumnMoved(this, header, newIndex);
            }

            base.Remove(header);
            Insert(newIndex, header);
        }

        #endregion Public Methods

        #region Properties

        public SortedList<int, ExtendedColumnHeader> InternalList
        {
            get { return m_columnCollection; }
        }

        #endregion Properties

        #region Private Methods

        private void column_VisibilityChanged(ExtendedColumnHeader sender)
        {
            // A header shown again is appended after the visible columns, not returned to its
            // earlier position.
            if (sender.Visible)
            {
                base.Add(sender);
            }
            else
            {
                base.Remove(sender);
                // When the last visible column is hidden, every column is made visible again. Each
                // setter re-enters this handler, which appends the columns in ID order: hiding A,
                // then B, then C brings back A, B, C.
                if (CountVisible == 0)
                {
                    for (int i = 0; i < m_columnCollection.Count; ++i)
                    {
                        m_columnCollection[i].Visible = true;
                    }
                }
            }
        }

        #endregion
    }
}
