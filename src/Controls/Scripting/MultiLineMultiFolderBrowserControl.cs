/*
 * Edits a list of folders as one path per line in a multi-line text box, while TheValue exposes
 * the same list as one semicolon-separated string. Typing copies the text into LastSelection and
 * raises the value-modified event. The browse button seeds a folder dialog with the first listed
 * path and, when paths already exist, asks whether to append the choice or replace the list.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using TelriRo;
using LanneRia.Forms;

using TelriRo.Collections.Specialized;

namespace LanneRia.Controls.Scripting
{
	public class MultiLineMultiFolderBrowserControl : SelectionControl
	{
		public MultiLineMultiFolderBrowserControl()
		{
			this.TextBox.Multiline = true;
			this.TextBox.WordWrap = false;
			this.TextBox.ScrollBars = ScrollBars.Both;
			this.TextBox.Height = 80;
			this.Height = (20 + 60);
			this.BrowseButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
		}

		/// <summary>
		/// LastSelection holds the text as typed here, with line breaks, not the semicolon form
		/// stored after browsing or by TheValue.
		/// </summary>
		protected override void TextBox_TextChanged(object sender, System.EventArgs e)
		{
			this.LastSelection = this.TextBox.Text;
			this.RaiseValueModifiedEvent();
		}

		protected override void BrowseButton_Click(object sender, System.EventArgs e)
		{
			FolderBrowserForm folderBrowserForm = new FolderBrowserForm();
			folderBrowserForm.MultiFileSelect = false;

			StringCollection2 currentPaths = new StringCollection2();
			bool hasPaths = false;

			// If reading the text box fails, the previous LastSelection split on newlines seeds
			// the dialog instead.
			try
			{
				currentPaths = new StringCollection2(this.TextBox.Lines);
				if (currentPaths.Count > 0)
				{
					folderBrowserForm.SelectedPath = currentPaths[0];
					hasPaths = true;
				}
			}
			catch
			{
				currentPaths = new StringCollection2(TelriRo.String2.ToArray(this.LastSelection, new char[] { '\n' }));
				if (currentPaths.Count > 0)
				{
					folderBrowserForm.SelectedPath = currentPaths[0];
					hasPaths = true;
				}
			}

			DialogResult result = folderBrowserForm.ShowDialog();
			if (result == (DialogResult.OK))
			{
				string[] selections;

				// With an existing list, Yes appends SelectedPaths and drops duplicates, No
				// replaces the list with the single SelectedPath, and Cancel leaves everything
				// unchanged.
				if (hasPaths)
				{
					string caption = String2.ToDelimeterSeparatedString(currentPaths.ToArray(), '\n', false);

					DialogResult dialogResult = CustomMessageForm.Show
					(
						TelriRo.String2.BuildString
						(
							"Do you wish to append the selected folder(s) to the following list:",
							Environment.NewLine,
							Environment.NewLine,
							caption,
							Environment.NewLine,
							Environment.NewLine,
							"If you select No, the current list will be overwritten."
						),
						"Append selection?",
						MessageBoxButtons.YesNoCancel,
						MessageBoxIcon.Question
					);

					if (dialogResult == DialogResult.Cancel)
					{
						return;
					}

					if (dialogResult == DialogResult.Yes)
					{
						currentPaths.AddRange(folderBrowserForm.SelectedPaths);
						currentPaths.RemoveDuplicates();
						selections = currentPaths.ToArray();
					}
					else
					{
						selections = new string[]
						{
							folderBrowserForm.SelectedPath
						};
					}
				}
				else
				{
					selections = folderBrowserForm.SelectedPaths;
				}

				string value = TelriRo.String2.ToSemicolonSeparatedString(selections, false);

                this.LastSelection = value;
				this.TextBox.Lines = selections;
			}
		}

        public override object TheValue
        {
            get
            {
                // Rebuilt from the current lines on each read, so it reflects typed edits.
                return TelriRo.String2.ToSemicolonSeparatedString(this.TextBox.Lines, false);
            }
            set
            {
                // Unhooking TextChanged keeps the load from overwriting LastSelection with newline
                // text or raising the value-modified event.
                this.TextBox.TextChanged -= new EventHandler(TextBox_TextChanged);
				this.LastSelection = value.ToString();
                this.TextBox.Lines = TelriRo.String2.FromSemicolonSeparatedString(value.ToString());
                this.TextBox.TextChanged += new EventHandler(TextBox_TextChanged);
            }
        }
    }
}
