using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

using LanneRia.Forms;


namespace LanneRia.Controls
{
  /// <summary>
  /// Custom property editor for folder paths.
  /// </summary>
  public class FolderPropertyEditor : UITypeEditor
  {
    /// <summary>
    /// Gets the editing style for this property editor.
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }

    /// <summary>
    /// Gets a modified value.
    /// </summary>
    /// <param name="context"></param>
    /// <param name="provider"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
      string strFolder = (string)value;
      FolderBrowserForm folderForm = new FolderBrowserForm();

      folderForm.SelectedPath = strFolder;

      DialogResult result = folderForm.ShowDialog();
      if (result == DialogResult.OK)
        strFolder = folderForm.SelectedPath;
      folderForm.Dispose();
              
      return strFolder;
    }

    /// <summary>
    /// Gets whether this editor paints property value representations.
    /// </summary>
    /// <param name="context"></param>
    /// <returns></returns>
    public override bool GetPaintValueSupported(ITypeDescriptorContext context)
    {
      return false;
    }
  }
}
