// Stand-in for the missing TelriRo library: saved list settings (columns, sort) and the contract
// of a list control that the copy/select commands work on.
namespace TelriRo.Applications.Lists
{
    // One column: name, width, visibility and display index. Visible by default.
    public class ColumnDefinition
    {
        protected string m_name = "";
        protected int m_width;
        protected bool m_visible = true;
        protected int m_index;

        public ColumnDefinition()
        {
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; }
        }

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }
    }

    // Sort order (a SortOrder name, "None" by default), sort column and column definitions
    // (an empty array by default).
    public class ListOptions
    {
        protected string m_sortOrder = "None";
        protected ColumnDefinition[] m_columnDefinitions = new ColumnDefinition[0];
        protected string m_sortColumnName = "";
        protected int m_sortColumnIndex = -1;

        public ListOptions()
        {
        }

        public string BaseSortOrder
        {
            get { return m_sortOrder; }
            set { m_sortOrder = value; }
        }

        public ColumnDefinition[] BaseColumnDefinitions
        {
            get { return m_columnDefinitions; }
            set { m_columnDefinitions = value; }
        }

        public string SortColumnName
        {
            get { return m_sortColumnName; }
            set { m_sortColumnName = value; }
        }

        public int SortColumnIndex
        {
            get { return m_sortColumnIndex; }
            set { m_sortColumnIndex = value; }
        }
    }

    public interface IListControl
    {
        int GetItemCount();
        int GetSelectedItemCount();
        // A DataObject with the selection as text (dragDrop tells what it is for).
        object GetSelectionDataObject(bool dragDrop);
        string GetSelectionAsString();
        void SelectAll();
        void ClearSelection();
    }
}
