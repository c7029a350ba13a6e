/*
 * A selection control for folders: typing suggests file system directories, and the browse button
 * opens a folder dialog that starts at the typed path. A confirmed choice is combined with the
 * directory separator string and stored as the last selection. Every text edit also updates the
 * last selection and raises ValueModified.
 */
using System;
using System.Windows.Forms;

using LanneRia.Forms;
using LanneRia.CustomControls;
using TelriRo;
using TelriRo.IO;

namespace LanneRia.Controls.Scripting
{
	/// <summary>
	/// Summary description for FolderBrowserControl.
	/// </summary>
	public class FolderBrowserControl : SelectionControl
	{
		#region Constructor

		public FolderBrowserControl()
		{
			TextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
			TextBox.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
		}

		#endregion

		#region Explicit Overrides SelectionControl

		protected override void BrowseButton_Click(object sender, EventArgs e)
		{
			FolderBrowserForm folderBrowserForm = new FolderBrowserForm();
			folderBrowserForm.Filter = CurrentFilter;
			try
			{
				folderBrowserForm.SelectedPath = TextBox.Text;
			}
			catch
			{
				// If the typed text is rejected as a start path, the dialog opens at the last
				// stored selection instead.
				folderBrowserForm.SelectedPath = LastSelection;
			}
			DialogResult result = folderBrowserForm.ShowDialog();
			if( result == DialogResult.OK )
			{
				TextBox.Text = TelriRo.String2.BuildString( folderBrowserForm.SelectedPath , Path2.DirectorySeparatorString );
				LastSelection = TextBox.Text;
			}
			folderBrowserForm.Dispose();
		}

		protected override void TextBox_TextChanged(object sender, EventArgs e)
		{
			LastSelection = TextBox.Text;
			RaiseValueModifiedEvent();
		}

		#endregion
	}
}
