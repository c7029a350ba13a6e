/*
 * Represents file system entries as list view rows and sorts them. Each item keeps a rooted full
 * path, a display name, a directory flag, a size, a last write time and a shortcut flag, and shows
 * the name, formatted size and date as its text and two subitems. The sorter compares two items by
 * directory flag first, then by the column in ColumnID, and negates the result for any order other
 * than ascending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using TelriRo;
using TelriRo.IO;
using TelriRo.Units;
using LanneRia;
using LanneRia.CustomControls;

namespace LanneRia.Controls
{
    public class BrowserListViewItem : ListViewItem
    {
        private bool m_isShortcut;
        private bool m_isDirectory;
        private String m_fullName;
        private String m_nameOnly;
        private DateTime m_lastWriteTime;
        private Int64 m_length;



        /// <summary>
        /// Uses the last path segment as the display name and marks the item as not a shortcut, so
        /// "C:\docs\a.txt" is shown as "a.txt".
        /// </summary>
        public BrowserListViewItem(string path, Boolean isDirectory, long length, DateTime lastWritetime, int imageIndex)
            : this(path, isDirectory, length, lastWritetime, imageIndex, Path.GetFileName(path), false)
        {

        }
        public BrowserListViewItem(string path, Boolean isDirectory, long length, DateTime lastWritetime, int imageIndex, string name, bool isShortcut)
        {
            // The check runs before any field is set, so a path that fails it throws and no item
            // is built without a rooted full name.
            if (Path2.IsPathRooted(path) == false)
                throw new InvalidOperationException(String2.BuildString("Specified path is not rooted: ", path));

            this.m_fullName = path;
            this.m_nameOnly = name;
            this.m_isDirectory = isDirectory;
            // All directories store -1, so sorting directories by the size column makes them
            // compare equal.
            this.m_length = isDirectory ? -1 : length;
            this.m_lastWriteTime = lastWritetime;
            this.m_isShortcut = isShortcut;


            Text = m_nameOnly;
            ImageIndex = imageIndex;

            // Subitem order matters: size becomes column 1 and date column 2, matching the column
            // IDs the sorter uses.
            SubItems.Add((m_isDirectory) ? "" : UnitFormatters.BytesFormatter.ToString(m_length));
            // DateTime.MinValue marks an unknown time and shows as blank; other times use a
            // 12-hour clock with AM/PM.
            SubItems.Add((m_lastWriteTime == DateTime.MinValue) ? "" : m_lastWriteTime.ToString("MM/dd/yyyy h:mm tt"));
        }


        public String NameOnly
        {
            get { return m_nameOnly; }
        }

        public String FullName
        {
            get { return m_fullName; }
        }

        public DateTime LastWriteTime
        {
            get { return m_lastWriteTime; }
        }

        public Boolean IsDirectory
        {
            get { return m_isDirectory; }
        }

        public Boolean IsShortcut
        {
            get { return m_isShortcut; }
        }

        public Int64 Length
        {
            get { return m_length; }
        }

    }

    public class BrowserListViewItemSorter : IComparer
    {
        private int m_columnID;
        private SortOrder m_sortOrder;
        private BrowserListView m_listView;

        public BrowserListViewItemSorter(BrowserListView listView)
        {
            m_listView = listView;
        }

        public int Compare(object x, object y)
        {
            // Every pair compares equal here, so the order is left to the sort routine.
            if (m_sortOrder == SortOrder.None)
                return 0;

            // Casting means the list must hold only BrowserListViewItem objects, or an
            // InvalidCastException is thrown.
            BrowserListViewItem item1 = (BrowserListViewItem)x;
            BrowserListViewItem item2 = (BrowserListViewItem)y;
            int compareVal;
            
            // Directories are placed ahead of files before any column is looked at; because the
            // result is negated afterwards, descending order puts files first.
            if (item1.IsDirectory != item2.IsDirectory)
                compareVal = (item1.IsDirectory) ? -1 : 1;
            else
            {
                switch (m_columnID)
                {
                    // Sorts by the current Text, which starts as the display name, ignoring case.
                    case 0: compareVal = String.Compare(item1.Text, item2.Text, true);
                        break;
                    case 1: compareVal = item1.Length.CompareTo(item2.Length);
                        break;
                    case 2: compareVal = DateTime.Compare(item1.LastWriteTime, item2.LastWriteTime);
                        break;
                    // An unknown column ID makes items with the same directory flag compare equal.
                    default:
                        compareVal = 0;
                        break;
                }
            }


            // Determine whether the sort order is descending.
            if (m_sortOrder != SortOrder.Ascending)
                // Invert the comparison result.
                return -compareVal;
            else
                return compareVal;
        }

        public int ColumnID
        {
            get { return m_columnID; }
            set { m_columnID = value; }
        }

        public SortOrder SortOrder
        {
            get { return m_sortOrder; }
            set { m_sortOrder = value; }
        }

    }
}
