/*
 * A details-view ListView2 that owns an ExtendedListViewItemCollection (Items, where rows can be
 * hidden) and an ExtendedColumnHeaderCollection (ExtendedColumns, where columns can be hidden and
 * moved). A column's data stays in the sub-item at its ID, so a column that is not in its first
 * place (after another was hidden or moved) is drawn, and copied, from that sub-item rather than
 * from the one at its visible position. Clicking a header sorts by that column with
 * ExtendedListViewItemSorter, ascending first and descending on a second click.
 * Under Mono a collection made with "new ...Collection(owner)" keeps its own list and the ListView
 * draws only from its private ones, so the two collections are put in their place.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace LanneRia.Controls.ExtendedListView
{
    public class ExtendedListView : ListView2
    {
        #region Data Members

        private ExtendedListViewItemCollection m_items;

        private ExtendedColumnHeaderCollection m_columns;

        private ExtendedListViewItemSorter m_sorter;

        /// <summary>
        /// Kept here rather than in ListView2, whose own mouse-move drag would start before
        /// ItemDrag under Mono.
        /// </summary>
        private bool m_dragDropEnabled = false;

        private ItemDragEventHandler m_itemDrag;

        private static char[] s_clipboardTrailingChars = new char[] { ',', '\t', '\n', '\r' };

        #endregion

        #region Constructors

        public ExtendedListView()
        {
            m_items = new ExtendedListViewItemCollection(this);
            m_columns = new ExtendedColumnHeaderCollection(this);
            m_sorter = new ExtendedListViewItemSorter(this);

            UseOwnCollections();

            View = View.Details;

            // ListView2's header menu rebuilds Columns and clears Items, which would bypass the
            // extended collections; ExtendedColumnHeaderCustomize and ExtendedColumnHeaderToggle
            // are the way to change columns here.
            AllowColumnCustomization = false;
        }

        #endregion

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ExtendedColumnHeaderCollection ExtendedColumns
        {
            get { return m_columns; }
        }

        /// <summary>
        /// Only the visible rows are in the base collection; CountTotal and InternalList include
        /// the hidden ones.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new ExtendedListViewItemCollection Items
        {
            get { return m_items; }
        }

        /// <summary>
        /// When true, dragging an item raises ItemDrag; when nothing handles ItemDrag, the selection
        /// is dragged as text with AllowedDragDropEffects, as in ListView2.
        /// </summary>
        public new bool DragDropEnabled
        {
            get { return m_dragDropEnabled; }
            set { m_dragDropEnabled = value; }
        }

        public new event ItemDragEventHandler ItemDrag
        {
            add { m_itemDrag += value; }
            remove { m_itemDrag -= value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Sorts the rows by the sub-item at columnID (the column's ID, not its visible place).
        /// SortOrder.None leaves the order as it is.
        /// </summary>
        public void SortColumn(int columnID, SortOrder sortOrder)
        {
            m_sorter.ColumnID = columnID;
            m_sorter.SortOrder = sortOrder;

            // Setting the sorter sorts; setting the same one again would not.
            if (ListViewItemSorter != m_sorter)
            {
                ListViewItemSorter = m_sorter;
            }
            else
            {
                Sort();
            }
        }

        /// <summary>
        /// As ListView2's, but each visible column takes the sub-item at its ID.
        /// </summary>
        public override string ToClipboardString(bool tabSeparatedList, bool columnHeaders)
        {
            char separator = tabSeparatedList ? '\t' : ',';

            StringBuilder result = new StringBuilder();

            if (columnHeaders)
            {
                result.Append(ToColumnNames(tabSeparatedList));
                result.AppendLine();
            }

            foreach (ListViewItem item in SelectedItems)
            {
                StringBuilder row = new StringBuilder();

                if (m_columns.CountVisible == 0)
                {
                    row.Append(item.Text);
                }
                else
                {
                    for (int i = 0; i < m_columns.CountVisible; i++)
                    {
                        int id = GetSubItemIndex(Columns[i], i);
                        if (id < item.SubItems.Count)
                        {
                            row.Append(item.SubItems[id].Text);
                        }
                        row.Append(separator);
                    }
                }

                result.Append(row.ToString().TrimEnd(s_clipboardTrailingChars));
                result.AppendLine();
            }

            return result.ToString().TrimEnd(s_clipboardTrailingChars);
        }

        #endregion

        #region Protected Methods

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // Mono sorts only once the handle exists, so a SortColumn made before is done now.
            if (ListViewItemSorter == m_sorter && m_sorter.SortOrder != SortOrder.None)
            {
                Sort();
            }
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            ExtendedColumnHeader header = m_columns.GetVisibleHeaderByIndex(e.Column);
            if (header != null)
            {
                SortOrder sortOrder = SortOrder.Ascending;
                if (ListViewItemSorter == m_sorter && m_sorter.ColumnID == header.ID &&
                    m_sorter.SortOrder == SortOrder.Ascending)
                {
                    sortOrder = SortOrder.Descending;
                }

                SortColumn(header.ID, sortOrder);
            }

            base.OnColumnClick(e);
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            if (m_itemDrag != null)
            {
                m_itemDrag(this, e);
            }
            else if (m_dragDropEnabled && e.Button == MouseButtons.Left && SelectedItems.Count > 0)
            {
                DataObject data = GetSelectionDataObject(true) as DataObject;
                if (data != null)
                {
                    DoDragDrop(data, AllowedDragDropEffects);
                }
            }

            base.OnItemDrag(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            base.OnDrawItem(e);

            // Mono raises DrawSubItem only when the item is not drawn by default.
            if (View == View.Details && HasMovedColumns())
            {
                e.DrawDefault = false;
            }
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);

            int id = GetSubItemIndex(e.Header, e.ColumnIndex);
            if (id != e.ColumnIndex)
            {
                e.DrawDefault = false;
                DrawSubItem(e, id);
            }
        }

        #endregion

        #region Private Methods

        private void UseOwnCollections()
        {
            // Under .NET the collections read through to the owner and these fields are not
            // there, so nothing is done.
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;

            FieldInfo itemsField = typeof(ListView).GetField("items", flags);
            if (itemsField != null && itemsField.FieldType == typeof(ListView.ListViewItemCollection))
            {
                // The ListView listens to its item collection for changes.
                FieldInfo changedField = typeof(ListView.ListViewItemCollection).GetField("Changed", flags);
                if (changedField != null)
                {
                    changedField.SetValue(m_items, changedField.GetValue(itemsField.GetValue(this)));
                }
                itemsField.SetValue(this, m_items);
            }

            FieldInfo columnsField = typeof(ListView).GetField("columns", flags);
            if (columnsField != null && columnsField.FieldType == typeof(ListView.ColumnHeaderCollection))
            {
                columnsField.SetValue(this, m_columns);
            }
        }

        private static int GetSubItemIndex(ColumnHeader header, int columnIndex)
        {
            ExtendedColumnHeader extendedHeader = header as ExtendedColumnHeader;
            if (extendedHeader != null && extendedHeader.ID >= 0)
            {
                return extendedHeader.ID;
            }

            return columnIndex;
        }

        private bool HasMovedColumns()
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                if (GetSubItemIndex(Columns[i], i) != i)
                {
                    return true;
                }
            }

            return false;
        }

        private void DrawSubItem(DrawListViewSubItemEventArgs e, int id)
        {
            ListViewItem item = e.Item;
            ListViewItem.ListViewSubItem subItem = (id < item.SubItems.Count) ? item.SubItems[id] : null;
            bool itemStyle = (subItem == null || item.UseItemStyleForSubItems);

            Color backColor = itemStyle ? item.BackColor : subItem.BackColor;
            Color foreColor = itemStyle ? item.ForeColor : subItem.ForeColor;
            Font font = itemStyle ? item.Font : subItem.Font;

            if (item.Selected && (FullRowSelect || e.ColumnIndex == 0) && (ContainsFocus || !HideSelection))
            {
                backColor = SystemColors.Highlight;
                foreColor = SystemColors.HighlightText;
            }

            using (SolidBrush backBrush = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(backBrush, e.Bounds);
            }

            if (subItem != null)
            {
                TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine |
                                        TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix;
                if (e.Header.TextAlign == HorizontalAlignment.Center)
                {
                    flags |= TextFormatFlags.HorizontalCenter;
                }
                else if (e.Header.TextAlign == HorizontalAlignment.Right)
                {
                    flags |= TextFormatFlags.Right;
                }

                Rectangle textBounds = e.Bounds;
                textBounds.Inflate(-2, 0);
                TextRenderer.DrawText(e.Graphics, subItem.Text, font, textBounds, foreColor, flags);
            }
        }

        #endregion
    }
}
