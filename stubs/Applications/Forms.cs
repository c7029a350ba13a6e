// Stand-in for the missing TelriRo library: window placement/state enums and the interfaces the
// main window and its dialogs implement.
using System.Drawing;

namespace TelriRo.Applications.Forms
{
    // Parent and PreserveLocationAndSize are aliases (of CenterParent and Manual) so that
    // FormUtils.FromFormPosition can map every value.
    public enum FormPosition
    {
        CenterParent,
        CenterScreen,
        Manual,
        WindowsDefaultLocation,
        Parent = CenterParent,
        PreserveLocationAndSize = Manual
    }

    public enum FormState
    {
        Normal,
        Minimized,
        Maximized
    }

    public enum BrowserFormType
    {
        FileBrowser,
        FolderBrowser
    }

    public interface ISubsetForm
    {
        Icon Icon { get; set; }
        string Instructions { get; set; }
        string[] SelectedItems { get; set; }
        string[] UnselectedItems { get; set; }
        bool SortSelectedItems { get; set; }
        bool SortUnselectedItems { get; set; }
        string SelectedItemsText { get; set; }
        string UnselectedItemsText { get; set; }
        string SelectedItemsToolTip { get; set; }
        string UnselectedItemsToolTip { get; set; }
    }

    public interface IMainForm
    {
        Icon Icon { get; set; }
        bool Visible { get; set; }
        Point Location { get; set; }
        Size Size { get; set; }
        Rectangle RestoreBounds { get; }
        bool TopMost { get; set; }
    }

    // The options dialog a host fills with pages before MainForm.ShowOptionsForm shows it.
    public interface IOptionsForm
    {
        void SetLargeImageList(System.Windows.Forms.ImageList imageList);
        void SetSmallImageList(System.Windows.Forms.ImageList imageList);
        void AddLargeImage(Image image);
        void AddSmallImage(Image image);
        void AddObject(string name, object obj);
        void AddObject(string name, object obj, int imageIndex);
        void AddComponent(string name, TelriRo.Applications.Controls.IOptionsFormControl component);
        void AddComponent(string name, TelriRo.Applications.Controls.IOptionsFormControl component, int imageIndex);
        object GetObject(string name);
        void SetSelection(string name);
    }
}
