/*
 * Tool strip combo box contract: selection by text, index or item, an IList of items, a maximum
 * drop-down item count, update batching and a selection-change event.
 */
using System;
using System.Collections;

namespace LanneRia.CustomControls
{
    public interface ICustomToolStripComboBox
    {
        string SelectedText { get; set; }
        int SelectedIndex { get; set; }
        object SelectedItem { get; set; }
        IList ComboItems { get; }
        int MaxDropDownItems { get; set; }

        event EventHandler SelectedIndexChanged;

        void BeginUpdate();
        void EndUpdate();
    }
}
