/*
 * Sets up the base browser form to pick folders only, with its own title and folder icon.
 */
using TelriRo.Resources;

namespace LanneRia.Forms
{
    public class FolderBrowserForm : BrowserForm
    {
        public FolderBrowserForm() : base()
        {
            this.Text = "Select Folder";
            this.DirectoriesOnly = true;
            Icon = TelriRoResources.GetIcon("foldr_16.ico");
        }
    }
}
