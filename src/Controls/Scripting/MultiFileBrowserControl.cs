/*
 * A text box with a browse button that holds a semicolon-separated list of files, with file-system
 * autocomplete. Browsing opens a multi-select file dialog that starts at the first file in the
 * list. When a list already exists, the user chooses to append the new picks (with duplicates
 * removed), overwrite the list, or cancel. The result is written to the text box and to
 * LastSelection, and every text edit also updates LastSelection and raises the value-modified
 * event.
 */
using System;
using System.Collections.Generic;
using LanneRia.Forms;
using TelriRo;
using TelriRo.Collections.Specialized;

namespace LanneRia.Controls.Scripting
{
    public class MultiFileBrowserControl : SelectionControl
    {
        public MultiFileBrowserControl()
        {
            TextBox.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            TextBox.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
        }

        protected override void BrowseButton_Click(object sender, EventArgs e)
        {
            FileBrowserForm fileBrowser = new FileBrowserForm(false);

            fileBrowser.Filter = CurrentFilter;
            fileBrowser.MultiFileSelect = true;

            StringCollection2 stringCollection = new StringCollection2();

            bool selectionSet = false;

            // If the box text fails to parse, the previous selection seeds the dialog instead; a
            // parse failure there propagates out of the handler.
            try
            {
                stringCollection = new StringCollection2(String2.FromSemicolonSeparatedString(TextBox.Text, false));

                if (stringCollection.Count > 0)
                {
                    fileBrowser.SelectedPath = stringCollection[0];
                    selectionSet = true;
                }
            }
            catch
            {
                stringCollection = new StringCollection2(String2.FromSemicolonSeparatedString(LastSelection, false));

                if (stringCollection.Count > 0)
                {
                    fileBrowser.SelectedPath = stringCollection[0];
                    selectionSet = true;
                }
            }

            System.Windows.Forms.DialogResult result = fileBrowser.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                string selection;

                // selectionSet is true only when an existing list supplied a starting path, so the
                // append prompt appears only when there is a list to append to.
                if (selectionSet)
                {
                    // Newline separators make the prompt show the current list one path per line.
                    string currentValues = String2.ToDelimeterSeparatedString(stringCollection.ToArray(), '\n', false);

                    System.Windows.Forms.DialogResult dialogResult = CustomMessageForm.Show("Do you wish to append the selected file(s) to the following list:" + System.Environment.NewLine +
                                                System.Environment.NewLine + currentValues + System.Environment.NewLine + System.Environment.NewLine +
                                                "If you select No, the current list will be overwritten.", "Append selection?", System.Windows.Forms.MessageBoxButtons.YesNoCancel, System.Windows.Forms.MessageBoxIcon.Question);

                    if (dialogResult == System.Windows.Forms.DialogResult.Cancel)
                        return;

                    if (dialogResult == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Appending and then removing duplicates means a file picked again appears
                        // only once in the result.
                        stringCollection.AddRange(fileBrowser.SelectedPaths);
                        stringCollection.RemoveDuplicates();

						selection = String2.ToSemicolonSeparatedString(stringCollection.ToArray(), false);
                    }
                    else
                    {
                        selection = String2.ToSemicolonSeparatedString(fileBrowser.SelectedPaths, false);
                    }
                }
                else
                {
					selection = String2.ToSemicolonSeparatedString(fileBrowser.SelectedPaths, false);
                }

                TextBox.Text = selection;

                LastSelection = selection;
            }
        }

        protected override void TextBox_TextChanged(object sender, EventArgs e)
        {
            LastSelection = TextBox.Text;

            RaiseValueModifiedEvent();
        }
    }
}
