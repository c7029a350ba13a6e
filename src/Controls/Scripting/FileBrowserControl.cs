/*
 * A file-path field with a browse button: typing updates the remembered selection and reports a
 * change, while the browse button opens a file dialog seeded with the current text and writes the
 * chosen path back.
 */
using System;
using System.Windows.Forms;
using LanneRia.Forms;

namespace LanneRia.Controls.Scripting
{
    public class FileBrowserControl : SelectionControl
    {
        public FileBrowserControl()
        {
            TextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            TextBox.AutoCompleteSource = AutoCompleteSource.FileSystem;
        }

        protected override void BrowseButton_Click(object sender, EventArgs e)
        {
            FileBrowserForm form = new FileBrowserForm( false );
            form.Filter = CurrentFilter;

            // If the typed text is rejected as a starting path, the dialog falls back to the last
            // remembered selection.
            try
            {
                form.SelectedPath = TextBox.Text;
            }
            catch
            {
                form.SelectedPath = LastSelection;
            }

            DialogResult result = form.ShowDialog();
            // On cancel, both the text and the remembered selection stay as they were.
            if (result == DialogResult.OK)
            {
                TextBox.Text = form.SelectedPath;
                LastSelection = form.SelectedPath;
            }
            form.Dispose();
        }

        protected override void TextBox_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke, including one made by the browse result, becomes the remembered
            // selection and notifies the host.
            LastSelection = TextBox.Text;
            RaiseValueModifiedEvent();
        }
    }
}
