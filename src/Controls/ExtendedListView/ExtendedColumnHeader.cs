/*
 * A list-view column header that carries an ID, assigned by the owning collection, and a Visible
 * flag. A change to that flag raises VisibilityChanged, which the collection uses to add the
 * header to or remove it from the shown columns.
 */
using System.Windows.Forms;

namespace LanneRia.Controls.ExtendedListView
{
    public class ExtendedColumnHeader : ColumnHeader
    {
        #region Data Members

        /// <summary>
        /// ID for referencing position in list
        /// </summary>
        private int m_id = -1;

        /// <summary>
        /// Is this column visible
        /// </summary>
        private bool m_visible = true;

        #endregion

        #region Delegates

        public delegate void VisibilityChangedDelegate(ExtendedColumnHeader sender);

        #endregion

        #region Events

        public event VisibilityChangedDelegate VisibilityChanged;

        #endregion

        #region Constructors

        public ExtendedColumnHeader()
        {
        }

        /// <summary>
        /// Copies only text, alignment, tag and width from a plain header; the copy starts visible,
        /// with ID -1 until a collection assigns one.
        /// </summary>
        public ExtendedColumnHeader(ColumnHeader columnHeader)
            : this()
        {
            Text = columnHeader.Text;
            TextAlign = columnHeader.TextAlign;
            Tag = columnHeader.Tag;
            Width = columnHeader.Width;
        }

        #endregion

        #region Properties

        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                // The event fires only on a real change, so setting the current value again does
                // not add or remove the column twice.
                if (m_visible != value)
                {
                    m_visible = value;
                    if (VisibilityChanged != null)
                    {
                        VisibilityChanged(this);
                    }
                }
            }
        }

        #endregion
    }
}
