/*
 * Makes a file-browser control whose text box holds several paths, one per line. Browse opens a
 * multi-select FileBrowserForm that starts at the first listed path. When a list already exists it
 * asks whether to append, overwrite or cancel. TheValue and LastSelection hold the list as one
 * semicolon-separated string, while the box shows it one path per line.
 */
using System;
using System.Collections.Generic;
using TelriRo;
using TelriRo.Collections.Specialized;
using LanneRia.Forms;
using System.Windows.Forms;

namespace LanneRia.Controls.Scripting
{
    public class MultiLineMultiFileBrowserControl : MultiFileBrowserControl
    {
        public MultiLineMultiFileBrowserControl()
        {
            TextBox.Multiline = true;
            TextBox.WordWrap = false;
            TextBox.ScrollBars = ScrollBars.Both;
            TextBox.Height = 80;
            this.Height = 80;
            // Keeps the button at the top right now that the control is 80 pixels tall.
            BrowseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        }

        protected override void BrowseButton_Click(object sender, EventArgs e)
        {
            FileBrowserForm fileBrowser = new FileBrowserForm(false);
            fileBrowser.Filter = CurrentFilter;
            fileBrowser.MultiFileSelect = true;

            StringCollection2 prevSelection = new StringCollection2();
            bool pathSet = false;

            // Seeds the dialog from the lines in the box. If that throws, it falls back to
            // LastSelection split at newline characters.
            try
            {
                prevSelection = new StringCollection2(TextBox.Lines);
                if (prevSelection.Count > 0)
                {
                    fileBrowser.SelectedPath = prevSelection[0];
                    pathSet = true;
                }
            }
            catch
            {
                prevSelection = new StringCollection2(String2.ToArray(LastSelection, new char[] { '\n' }));
                if (prevSelection.Count > 0)
                {
                    fileBrowser.SelectedPath = prevSelection[0];
                    pathSet = true;
                }
            }

            DialogResult dlgRes = fileBrowser.ShowDialog();
            if(dlgRes == DialogResult.OK)
            {
                string[] str;

                // The append question is asked only when a previous list gave the dialog a
                // starting path.
                if (pathSet)
                {
                    string prevSelStr = String2.ToDelimeterSeparatedString(prevSelection.ToArray(), '\n', false);

                    DialogResult res = CustomMessageForm.Show(
                        "Do you wish to append the selected file(s) to the following list:" + Environment.NewLine +
                        Environment.NewLine + prevSelStr + Environment.NewLine + Environment.NewLine +
                        "If you select No, the current list will be overwritten.", "Append selection?",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    if (res == DialogResult.Cancel)
                    {
                        return;
                    }

                    // Yes appends the new paths and drops duplicates, No replaces the list, and
                    // Cancel returns with the box and LastSelection unchanged.
                    if(res == DialogResult.Yes)
                    {
                        prevSelection.AddRange(fileBrowser.SelectedPaths);
                        prevSelection.RemoveDuplicates();

                        str = prevSelection.ToArray();
                    }
                    else
                    {
                        str = fileBrowser.SelectedPaths;
                    }
                }
                else
                {
                    str = fileBrowser.SelectedPaths;
                }
                
                // The chosen list is stored in semicolon form and shown one path per line.
                string str2 = String2.ToSemicolonSeparatedString(str, false);
                
                LastSelection = str2;
                TextBox.Lines = str;
            }
        }
        public override object TheValue
        {
            get
            {
                return String2.ToSemicolonSeparatedString(TextBox.Lines, false);
            }
            set
            {
                // The handler is detached while the value loads so that TextBox_TextChanged is not
                // raised, then re-attached. The value must not be null, since ToString is called
                // on it.
                TextBox.TextChanged -= new EventHandler(TextBox_TextChanged);
                LastSelection = value.ToString();
                TextBox.Lines = String2.FromSemicolonSeparatedString(value.ToString());
                TextBox.TextChanged += new EventHandler(TextBox_TextChanged);
            }
        }
    }
}
