/*
 * A selection control for choosing a file to save: the text box autocompletes file system paths,
 * and a browse dialog can fill it in.
 */
using System;
using System.Windows.Forms;
using LanneRia.Forms;
using LanneRia.CustomControls;
using TelriRo.Scripting;

namespace LanneRia.Controls.Scripting
{
	public class FileSaverControl : SelectionControl
	{
		public FileSaverControl()
		{
			TextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
			TextBox.AutoCompleteSource = AutoCompleteSource.FileSystem;
		}

		protected override void BrowseButton_Click(object sender, EventArgs e)
		{
			FileBrowserForm fbf = new FileBrowserForm(true);
			fbf.Filter = CurrentFilter;
			// If assigning the typed text throws, the dialog opens at the last selection instead.
			try
			{
				fbf.SelectedPath = TextBox.Text;
			}
			catch
			{
				fbf.SelectedPath = LastSelection;
			}

			DialogResult dr = fbf.ShowDialog();

			if (dr == DialogResult.OK)
			{
				TextBox.Text = fbf.SelectedPath;
				LastSelection = fbf.SelectedPath;
			}

			fbf.Dispose();
		}

		protected override void TextBox_TextChanged(object sender, EventArgs e)
		{
			// Any text change, typed or set by the dialog, becomes LastSelection and is reported.
			LastSelection = TextBox.Text;

			RaiseValueModifiedEvent();
		}
	}
}
