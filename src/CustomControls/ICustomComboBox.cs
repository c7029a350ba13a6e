/*
 * Combo box contract whose members follow the WinForms ComboBox. Items are exposed as an IList
 * named ComboItems, and a ControlOptionsOverride supplies per-control colour options. It also
 * covers selection and text, auto-complete settings, update batching, focus and refresh, and
 * selection-change and drop-down events.
 */
namespace LanneRia.CustomControls
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using System.Drawing;

    public interface ICustomComboBox
    {
        string Text { get; set; }
        int SelectedIndex { get; set; }
        object SelectedItem { get; set; }
        object SelectedValue { get; set; }
        IList ComboItems { get; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        AutoCompleteMode AutoCompleteMode { get; set; }
        AutoCompleteSource AutoCompleteSource { get; set; }
        CustomControlOptions ControlOptionsOverride { get; set; }
        Font Font { get; set; }

        event EventHandler SelectedIndexChanged;
        event EventHandler DropDown;

        void Update();
        void BeginUpdate();
        void EndUpdate();
        bool Focus();
        void SelectAll();
        void Refresh();
    }
}
