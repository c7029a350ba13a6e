/*
 * Lets a property grid edit a string path with a file browser dialog. GetEditStyle asks for a
 * modal editor, so the grid calls EditValue when its button is clicked; EditValue seeds the
 * browser with the current path and returns the chosen path on OK, or the incoming value unchanged
 * on any other result.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using LanneRia.Forms;

namespace LanneRia.Controls
{
	/// <summary>
	/// Summary description for FilePropertyEditor.
	/// </summary>
	public class FilePropertyEditor: System.Drawing.Design.UITypeEditor 
	{
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.Modal;
		} 

		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			// A value that is not a string throws InvalidCastException here; null passes through
			// as a null path.
			string selPath = (string) value;

			FileBrowserForm fbf = new FileBrowserForm( false );

			fbf.Filter = "exe files (*.exe)|*.exe|ini files (*.ini)|*.ini|All files (*.*)|*.*";
			fbf.FilterIndex = 2;
			
			fbf.SelectedPath = selPath;
			DialogResult dr = fbf.ShowDialog();
			if ( dr == DialogResult.OK )
			{
				selPath = fbf.SelectedPath;
			}
			// Forms shown with ShowDialog are not disposed when they close, so the browser is
			// disposed here once SelectedPath has been read.
			fbf.Dispose();
			return selPath;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			//indicates to container that this object does
			//not supply a paint value method
			return false;
		}
	}
}
