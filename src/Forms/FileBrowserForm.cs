/*
 * Sets up the shared browser form to pick files rather than only folders, titled Save File or Open
 * File by the SaveFile flag.
 */
using TelriRo.Resources;

namespace LanneRia.Forms
{
    public class FileBrowserForm : BrowserForm
    {
        public FileBrowserForm()
        {
            DirectoriesOnly = false;
            Icon = TelriRoResources.GetIcon("docs_16.ico");
            Text = SaveFile ? "Save File" : "Open File";
        }

        public FileBrowserForm(bool saveFile) : this()
        {
            SaveFile = saveFile;
            Text = SaveFile ? "Save File" : "Open File";
        }
    }
}
