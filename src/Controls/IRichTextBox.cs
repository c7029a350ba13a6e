/*
 * Rich text box contract covering layout, plain and RTF text, read-only mode and select-all. It
 * also adds selection colours for highlighting, plus operations to deselect, recolour the text and
 * scroll to the top, so callers can use any implementing control.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LanneRia.Controls
{
    public interface IRichTextBox
    {
        // Properties
        DockStyle Dock { get; set; }
        Point Location { get; set; }
        Size MinimumSize { get; set; }
        string Name { get; set; }
        bool ReadOnly { get; set; }
        Size Size { get; set; }
        int TabIndex { get; set; }
        string Text { get; set; }
        string Rtf { get; set; }

        // Methods
        void SelectAll();
        #region Text Highlighting support

        // Extended properties
        Color SelectionBackColor { get; set; }
        Color SelectionColor { get; set; }

        // Extended methods
        void DeselectAll();
        void UpdateTextColor();

        #endregion
        void ScrollToTop();
    }
}
