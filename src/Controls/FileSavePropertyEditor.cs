/*
 * A property-grid editor that edits a string path through a modal file browser dialog. The dialog
 * opens on the current value with the second filter entry (ini files) selected. The value changes
 * only when the dialog returns OK; otherwise the original string is returned.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using LanneRia.Forms;

namespace LanneRia.Controls
{
    public class FileSavePropertyEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The value is cast to string, so the property must be a string. A null value reaches
            // the dialog as null and comes back null if the dialog is cancelled.
            string stringValue = (string)value;

            FileBrowserForm fileBrowser = new FileBrowserForm(true);

            fileBrowser.Filter = "exe files (*.exe)|*.exe|ini files (*.ini)|*.ini|All files (*.*)|*.*";

            fileBrowser.FilterIndex = 2;

            fileBrowser.SelectedPath = stringValue;

            System.Windows.Forms.DialogResult result = fileBrowser.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                stringValue = fileBrowser.SelectedPath;
            }
            fileBrowser.Dispose();

            return stringValue;
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
