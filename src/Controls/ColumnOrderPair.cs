using System.Windows.Forms;

namespace LanneRia.Controls
{
  /// <summary>
  /// Type that abstracts a column order pair.
  /// </summary>
  public class ColumnOrderPair
  {
    private ColumnHeader m_columnHeader;
    private int m_index;

    /// <summary>
    /// Constructs a new column order pair.
    /// </summary>
    /// <param name="columnHeader"></param>
    /// <param name="index"></param>
    public ColumnOrderPair(ColumnHeader columnHeader, int index)
    {
      m_columnHeader = columnHeader;
      m_index = index;
    }

    /// <summary>
    /// Gets/Sets the column header.
    /// </summary>
    public ColumnHeader ColumnHeader
    {
      get { return m_columnHeader; }
      set { m_columnHeader = value; }
    }

    /// <summary>
    /// Gets/Sets the column header index.
    /// </summary>
    public int Index
    {
      get { return m_index; }
      set { m_index = value; }
    }
  }
}
