/*
 * Hosts a CustomComboBox in a ToolStrip by passing it to ToolStripControlHost's constructor, then
 * forwards the combo box's properties, item lists, update calls and selection event. The host
 * stores no state of its own. Every member reads or writes the hosted control through the
 * CustomComboBox property.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
    public class CustomToolStripComboBox : ToolStripControlHost, ICustomToolStripComboBox
    {
        public CustomToolStripComboBox()
            : base( new CustomComboBox() )
        {
            CustomComboBox.SelectedIndexChanged += new EventHandler( CustomComboBox_SelectedIndexChanged );
        }

        private void CustomComboBox_SelectedIndexChanged( Object sender, EventArgs e )
        {
            // Re-raises the event with the inner combo box as sender, not this host, so handlers
            // that inspect sender see the CustomComboBox.
            if ( SelectedIndexChanged != null ) { SelectedIndexChanged( sender, e ); }
        }

        public event EventHandler SelectedIndexChanged;
        
        public CustomComboBox CustomComboBox
            { get { return Control as CustomComboBox; } }

        public ComboBoxStyle DropDownStyle
        {
            get { return CustomComboBox.DropDownStyle; }
            set { CustomComboBox.DropDownStyle = value; }
        }

        public String SelectedText
        {
            get { return CustomComboBox.SelectedText; }
            set { CustomComboBox.SelectedText = value; }
        }

        public int SelectedIndex
        {
            get { return CustomComboBox.SelectedIndex; }
            set { CustomComboBox.SelectedIndex = value; }
        }

        public Object SelectedItem
        {
            get { return CustomComboBox.SelectedItem; }
            set { CustomComboBox.SelectedItem = value; }
        }

        public int MaxDropDownItems
        {
            get { return CustomComboBox.MaxDropDownItems; }
            set { CustomComboBox.MaxDropDownItems = value; }
        }

        public ListBox.ObjectCollection Items
            { get { return CustomComboBox.Items; } }

        public System.Collections.IList ComboItems
            { get { return CustomComboBox.ComboItems; } }

        /// <summary>
        /// Calls must be paired with EndUpdate, which passes straight through to the hosted combo
        /// box.
        /// </summary>
        public void BeginUpdate()
            { CustomComboBox.BeginUpdate(); }

        public void EndUpdate()
            { CustomComboBox.EndUpdate(); }
    }
}
