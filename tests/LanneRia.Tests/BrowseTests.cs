/*
 * Drives the browser dialogs end to end through MainForm's Show...Dialog methods,
 * ShowBrowserSelectionForm, LicenseServerForm, AddBookmarkForm and a bare FileBrowserForm, then
 * checks the returned paths, the listed names and the files left on disk. OnMain gives each dialog
 * call a running MainForm. The helpers reach controls by their Name: Names reads a list's item
 * texts in display order, Select and Menu pick items and context-menu entries, and Press clicks a
 * named button. ShellLink writes the .lnk files used by the shortcut tests. Static state outlives
 * a test: Dispose resets BrowserForm.LastDirectory, and the network test swaps NetworkBrowser's
 * s_mountsFile and restores it in a finally block.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using TelriRo.Applications;
using TelriRo.Applications.Forms;
using TelriRo.Management.Network;

using LanneRia.Controls;
using LanneRia.CustomControls;
using LanneRia.Forms;
using Xunit;

namespace LanneRia.Tests
{
    /// <summary>
    /// File and folder browsing on a folder made for each test: sub/, a.txt, b.txt, c.log, .hidden.txt.
    /// The dialogs are shown over a running main form, which runs the menu actions when idle.
    /// </summary>
    public class BrowseTests : IDisposable
    {
        /// <summary>
        /// Two description|pattern pairs: index 0 lists *.txt files and index 1 lists all files.
        /// The tests start the dialogs at filter index 0.
        /// </summary>
        const string Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
        /// <summary>
        /// Unique per instance, and xUnit builds a new instance for every test, so each test gets
        /// its own folder, named browse- plus 32 hex digits.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "browse-" + Guid.NewGuid().ToString("N"));

        public BrowseTests()
        {
            // CreateDirectory makes dir itself along with sub. Each file holds its own name as
            // text. The expected lists leave out the dot file .hidden.txt until the eye button is
            // toggled.
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            foreach (string name in new[] { "a.txt", "b.txt", "c.log", ".hidden.txt" })
            {
                File.WriteAllText(P(name), name);
            }
        }

        public void Dispose()
        {
            // Recursive, so any folders and files a test adds (made, d.txt, the .lnk files,
            // mounts) are removed as well.
            Directory.Delete(dir, true);
            // LastDirectory is static and outlives this instance; clearing it keeps this test's
            // value from reaching the next test.
            BrowserForm.LastDirectory = null;
        }

        string P(string name)
        {
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// Calls job from the Shown event of a fresh MainForm, then closes that form.
        /// Application.Run blocks until the close, so job and any modal dialog it opens finish
        /// before the result is returned. If Shown never fires, default(T) comes back.
        /// </summary>
        static T OnMain<T>(Func<MainForm, T> job)
        {
            MainForm main = new MainForm { AutoCommandExecutionEnabled = true };
            new ApplicationManager(main);
            T result = default(T);
            main.Shown += delegate { result = job(main); main.Close(); };
            Application.Run(main);
            return result;
        }

        static Control Named(Form f, string name)
        {
            return Ui.Find<Control>(f, c => c.Name == name);
        }

        /// <summary>
        /// Goes through IButtonControl.PerformClick, so the button is found by its Name rather than
        /// its caption. A named control that is not a button throws InvalidCastException.
        /// </summary>
        static void Press(Form f, string name)
        {
            ((IButtonControl)Named(f, name)).PerformClick();
        }

        /// <summary>
        /// The default is the main file list. Tests pass m_volumeListView to read the side list of
        /// fixed places and bookmarks.
        /// </summary>
        static string[] Names(Form f, string list = "m_browserListView")
        {
            return ((ListView)Named(f, list)).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// Sets Selected on every item, so only items with that text stay selected and any earlier
        /// selection is cleared. To select several items, set Selected directly afterwards, as the
        /// shortcut test does.
        /// </summary>
        static void Select(Form f, string text, string list = "m_browserListView")
        {
            foreach (ListViewItem item in ((ListView)Named(f, list)).Items)
            {
                item.Selected = item.Text == text;
            }
        }

        // Opens the list's own menu (which updates its entries) and clicks one.
        static void Menu(Form f, string text, string list = "m_browserListView")
        {
            ContextMenuStrip menu = Named(f, list).ContextMenuStrip;
            menu.Show(Named(f, list), Point.Empty);
            // First throws InvalidOperationException when no entry has that text, which fails the
            // test.
            menu.Items.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick();
            menu.Close();
        }

        // A minimal shell link: the header, then a LinkInfo holding the local target path.
        static byte[] ShellLink(string target)
        {
            // The path is NUL-terminated. Its byte count depends on Encoding.Default, and the
            // offsets on the next line follow from it.
            byte[] basePath = Encoding.Default.GetBytes(target + "\0");
            // Offsets are counted from the first int of the block. The eleven ints take 0x2C
            // bytes, and the zero byte after them brings the total to 0x2D, which is local, where
            // basePath starts. Suffix is the byte after the path, where the final zero byte goes,
            // so suffix + 1, the first int written, is the block's whole length. Example: a 7-byte
            // path gives local 45, suffix 52 and length 53.
            int volume = 0x1C, local = volume + 0x11, suffix = local + basePath.Length;
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            w.Write(0x4C);
            w.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
            w.Write(0x2);
            // The 4 size bytes, 16 GUID bytes and 4 bytes of 0x2 make 24, so 52 zero bytes bring
            // the header to 0x4C, the value written first.
            w.Write(new byte[0x4C - 24]);
            foreach (int value in new[] { suffix + 1, 0x1C, 1, volume, local, 0, suffix, 0x11, 3, 0, 0x10 })
            {
                w.Write(value);
            }
            w.Write((byte)0);
            w.Write(basePath);
            w.Write((byte)0);
            return stream.ToArray();
        }

        [Fact]
        public void OpenListsTheFilterPicksAClickedFileAndCancelReturnsFalse()
        {
            string file = null;
            string[] txt = null, all = null;
            // The first step reads the list under filter 0 and switches the filter combo to index
            // 1. The second step reads the wider list and opens c.log, a file the first list did
            // not show.
            Assert.True(Ui.Run(() => OnMain(m => m.ShowOpenFileDialog(P("a.txt"), Filter, 0, out file)),
                f => { txt = Names(f); ((CustomComboBox)Named(f, "m_filterComboBox")).SelectedIndex = 1; },
                f => { all = Names(f); Select(f, "c.log"); Ui.Click(f, "Open"); }));
            // Folders come before files, and .hidden.txt is absent even though it matches *.txt.
            Assert.Equal(new[] { "sub", "a.txt", "b.txt" }, txt);
            Assert.Equal(new[] { "sub", "a.txt", "b.txt", "c.log" }, all);
            Assert.Equal(P("c.log"), file);
            // Cancel makes the Show method return false.
            Assert.False(Ui.Run(() => OnMain(m => m.ShowOpenFileDialog(P("a.txt"), Filter, 0, out file)), f => Ui.Click(f, "Cancel")));
        }

        /// <summary>
        /// Spaces around each name are dropped, and a name may be a full path. Both inputs give the
        /// same two paths, in the order typed.
        /// </summary>
        [Theory]
        [InlineData("a.txt; b.txt")]
        [InlineData(" a.txt ;DIR/b.txt ")]
        public void OpenManyTakesTypedNamesSeparatedBySemicolons(string typed)
        {
            string[] files = null;
            Assert.True(Ui.Run(() => OnMain(m => m.ShowMultiOpenFileDialog(dir, Filter, 0, out files)),
                f => { Ui.Type(Named(f, "m_pathTextBox"), typed.Replace("DIR", dir)); Ui.Click(f, "Open"); }));
            Assert.Equal(new[] { P("a.txt"), P("b.txt") }, files);
        }

        [Fact]
        public void SaveAsksBeforeOverwritingAddsTheExtensionAndMakesFolders()
        {
            string file = null;
            // The first Save targets the existing a.txt and gets a question, and No keeps the
            // browser open. The new-folder button asks for a name and creates made. The expected
            // P("new.txt") shows that the current folder stays dir, and the typed name new gets
            // .txt from filter 0.
            Assert.True(Ui.Run(() => OnMain(m => m.ShowSaveFileDialog(P("a.txt"), Filter, 0, out file)),
                f => Ui.Click(f, "Save"),
                f => Ui.Click(f, "No"),
                f => Press(f, "m_newButton"),
                f => { Ui.Type(Ui.Find<CustomTextBox>(f), "made"); Ui.Click(f, "OK"); },
                f => { Ui.Type(Named(f, "m_pathTextBox"), "new"); Ui.Click(f, "Save"); }));
            Assert.Equal(P("new.txt"), file);
            Assert.True(Directory.Exists(P("made")));
            // Answering Yes to the same question accepts the existing a.txt unchanged.
            Assert.True(Ui.Run(() => OnMain(m => m.ShowSaveFileDialog(P("a.txt"), Filter, 0, out file)), f => Ui.Click(f, "Save"), f => Ui.Click(f, "Yes")));
            Assert.Equal(P("a.txt"), file);
        }

        [Fact]
        public void FolderListsFoldersOnlyAndReturnsANewFolder()
        {
            string folder = null;
            string[] seen = null;
            // Only sub is listed, although dir also holds files. The new folder made then appears
            // in the list and can be selected and opened.
            Assert.True(Ui.Run(() => OnMain(m => m.ShowFolderBrowserDialog(dir, out folder)),
                f => { seen = Names(f); Press(f, "m_newButton"); },
                f => { Ui.Type(Ui.Find<CustomTextBox>(f), "made"); Ui.Click(f, "OK"); },
                f => { Select(f, "made"); Ui.Click(f, "Open"); }));
            Assert.Equal(new[] { "sub" }, seen);
            Assert.Equal(P("made"), folder);
        }

        [Fact]
        public void BrowseSelectRefusesWhatTheValidatorRefusesAndTakesABrowsedPath()
        {
            string path = null;
            bool check = false;
            // Refuses any path ending in c.log.
            Func<string, bool> notC = p => !p.EndsWith("c.log");
            // The first step offers c.log from the combo, which notC refuses, so the later steps
            // still find the selection form. There ... opens a file browser, its choice b.txt
            // fills the path, and ticking the box captioned Keep makes check true.
            Assert.True(Ui.Run(() => OnMain(m => m.ShowBrowserSelectionForm("File:", "t", new[] { P("a.txt"), P("c.log") }, BrowserFormType.FileBrowser, "Keep", s => notC(s), out path, out check)),
                f => { ((CustomComboBox)Named(f, "m_pathComboBox")).SelectedIndex = 1; Ui.Click(f, "OK"); },
                f => Ui.Click(f, "..."),
                f => { Select(f, "b.txt"); Ui.Click(f, "Open"); },
                f => { ((CheckBox)Named(f, "m_checkBox")).Checked = true; Ui.Click(f, "OK"); }));
            Assert.Equal(P("b.txt") + " True", path + " " + check);
            AutoCompleteSource source = AutoCompleteSource.None;
            // Folder type, with no check-box caption and no validator. The path combo
            // autocompletes directories, the browsed sub comes back, and check stays false.
            Assert.True(Ui.Run(() => OnMain(m => m.ShowBrowserSelectionForm("Folder:", "t", new[] { dir }, BrowserFormType.FolderBrowser, null, null, out path, out check)),
                f => { source = ((CustomComboBox)Named(f, "m_pathComboBox")).AutoCompleteSource; Ui.Click(f, "..."); },
                f => { Select(f, "sub"); Ui.Click(f, "Open"); },
                f => Ui.Click(f, "OK")));
            Assert.Equal(P("sub") + " False", path + " " + check);
            Assert.Equal(AutoCompleteSource.FileSystemDirectories, source);
        }

        [Fact]
        public void LicenseServerBrowseButtonOpensTheFileBrowser()
        {
            LicenseServerForm form = null;
            // The license form's ... button opens a file browser whose filter index 2 lets c.log
            // be listed and chosen. After OK, that path is left in LicenseServer.
            Assert.Equal(DialogResult.OK, Ui.Run(() => OnMain(m => (form = new LicenseServerForm(P("a.txt"))).ShowDialog()),
                f => Ui.Click(f, "..."),
                f => { ((CustomComboBox)Named(f, "m_filterComboBox")).SelectedIndex = 2; Select(f, "c.log"); Ui.Click(f, "Open"); },
                f => Ui.Click(f, "OK")));
            Assert.Equal(P("c.log"), form.LicenseServer);
        }

        /// <summary>
        /// A filter with an odd number of parts, such as Text|*.txt|Logs, is replaced by the single
        /// entry All Files (*.*). A well-formed filter lists each description, and FilterIndex
        /// reads the combo's selected index.
        /// </summary>
        [Theory]
        [InlineData(Filter, 1, "Text files (*.txt)|All files (*.*)")]
        [InlineData("Text|*.txt|Logs", 0, "All Files (*.*)")]
        public void FilterListsItsPairsAndFilterIndexReadsTheChosenOne(string filter, int choose, string names)
        {
            Ui.Run(() =>
            {
                FileBrowserForm form = new FileBrowserForm { Filter = filter, FilterIndex = 0 };
                CustomComboBox combo = (CustomComboBox)Named(form, "m_filterComboBox");
                combo.SelectedIndex = choose;
                Assert.Equal(names, string.Join("|", combo.ComboItems.Cast<object>()));
                Assert.Equal(choose, form.FilterIndex);
            });
        }

        [Fact]
        public void EyeButtonShowsAndHidesDotFiles()
        {
            string file;
            string[] shown = null, hidden = null;
            // One press of the eye button lists .hidden.txt ahead of a.txt, and a second press
            // hides it again.
            Ui.Run(() => OnMain(m => m.ShowOpenFileDialog(P("a.txt"), Filter, 0, out file)),
                f => { Press(f, "m_toggleHiddenButton"); shown = Names(f); Press(f, "m_toggleHiddenButton"); hidden = Names(f); Ui.Click(f, "Cancel"); });
            Assert.Equal(new[] { "sub", ".hidden.txt", "a.txt", "b.txt" }, shown);
            Assert.Equal(new[] { "sub", "a.txt", "b.txt" }, hidden);
        }

        [Fact]
        public void UpFromARootGoesToMyComputerAndBackReturns()
        {
            string file;
            string[] at = new string[3];
            // Starts at the root /. Up from there shows My Computer and disables Up. Back returns
            // to /, and Forward goes to My Computer again.
            Ui.Run(() => OnMain(m => m.ShowOpenFileDialog("/", Filter, 0, out file)),
                f => { Press(f, "m_upButton"); at[0] = Named(f, "m_currentFolderTextBox").Text + " " + Named(f, "m_upButton").Enabled; },
                f => { Press(f, "m_backButton"); at[1] = Named(f, "m_currentFolderTextBox").Text; Press(f, "m_forwardButton"); at[2] = Named(f, "m_currentFolderTextBox").Text; Ui.Click(f, "Cancel"); });
            Assert.Equal(new[] { "My Computer False", "/", "My Computer" }, at);
        }

        [Theory]
        [InlineData("", true, DialogResult.Cancel)]
        [InlineData("Work", false, DialogResult.Cancel)]
        [InlineData("Work", true, DialogResult.OK)]
        public void AddBookmarkRefusesAnEmptyNameOrAMissingFolder(string name, bool folderExists, DialogResult expected)
        {
            string path = folderExists ? dir : P("missing");
            // With a name and an existing folder, the first OK closes the form with OK. Otherwise
            // OK brings up another form, checked not to be the bookmark form. Its OK returns to
            // the bookmark form, and Cancel then gives Cancel.
            Assert.Equal(expected, Ui.Run(() => new AddBookmarkForm { BookmarkName = name, Path = path }.ShowDialog(),
                f => Ui.Click(f, "OK"),
                f => { Assert.IsNotType<AddBookmarkForm>(f); Ui.Click(f, "OK"); },
                f => Ui.Click(f, "Cancel")));
        }

        [Fact]
        public void BookmarksAreAddedEditedDeletedAndKeptForTheNextDialog()
        {
            string file;
            string[] first = null, second = null, last = null;
            string folderName = Path.GetFileName(dir);
            // The || opens a second dialog only when the first is cancelled, so the second dialog
            // shows which bookmarks outlived the first. The add button bookmarks the current
            // folder under the folder's name, and that bookmark is then renamed Work. Sub is added
            // from the menu with a typed path.
            Ui.Run(() => OnMain(m => m.ShowOpenFileDialog(P("a.txt"), Filter, 0, out file) || m.ShowOpenFileDialog(P("a.txt"), Filter, 0, out file)),
                f => Press(f, "m_addBookmarkButton"),
                f => Ui.Click(f, "OK"),
                f => { Select(f, folderName, "m_volumeListView"); Menu(f, "Edit Bookmark", "m_volumeListView"); },
                f => { Ui.Type(Named(f, "m_nameBox"), "Work"); Ui.Click(f, "OK"); },
                f => Menu(f, "Add Bookmark", "m_volumeListView"),
                f => { Ui.Type(Named(f, "m_nameBox"), "Sub"); Ui.Type(Named(f, "m_pathBox"), P("sub")); Ui.Click(f, "OK"); },
                f => { first = Names(f, "m_volumeListView"); Ui.Click(f, "Cancel"); },
                f => { second = Names(f, "m_volumeListView"); Select(f, "Work", "m_volumeListView"); Menu(f, "Delete Bookmark", "m_volumeListView"); },
                f => Ui.Click(f, "Yes"),
                f => { last = Names(f, "m_volumeListView"); Ui.Click(f, "Cancel"); });
            // The four fixed places come first, then the bookmarks, with Sub before Work although
            // Work was added first.
            Assert.Equal(new[] { "Home", "Desktop", "My Computer", "Network", "Sub", "Work" }, first);
            Assert.Equal(first, second);
            // Delete Bookmark asks first, and Yes removes Work.
            Assert.Equal(new[] { "Home", "Desktop", "My Computer", "Network", "Sub" }, last);
        }

        [Fact]
        public void ListMenuRefreshesRenamesAndDeletesOnDisk()
        {
            string file;
            string[] refreshed = null, renamed = null, deleted = null;
            // d.txt is written after the list is shown and appears only after Refresh. Rename and
            // Delete change the disk, and Delete acts only after an OK confirmation.
            Ui.Run(() => OnMain(m => m.ShowOpenFileDialog(P("a.txt"), Filter, 0, out file)),
                f => { File.WriteAllText(P("d.txt"), "d"); Menu(f, "Refresh"); },
                f => { refreshed = Names(f); Select(f, "d.txt"); Menu(f, "Rename"); },
                f => { Ui.Type(Ui.Find<CustomTextBox>(f), "e.txt"); Ui.Click(f, "OK"); },
                f => { renamed = Names(f); Select(f, "e.txt"); Menu(f, "Delete"); },
                f => Ui.Click(f, "OK"),
                f => { deleted = Names(f); Ui.Click(f, "Cancel"); });
            Assert.Equal(new[] { "sub", "a.txt", "b.txt", "d.txt" }, refreshed);
            Assert.Equal(new[] { "sub", "a.txt", "b.txt", "e.txt" }, renamed);
            Assert.Equal(new[] { "sub", "a.txt", "b.txt" }, deleted);
            Assert.False(File.Exists(P("d.txt")) || File.Exists(P("e.txt")));
        }

        [Fact]
        public void ShortcutsAreListedUnderTheirNamesAndOpenTheirTargets()
        {
            // Three shortcuts: one to a folder, one to a file and one to a path that does not
            // exist.
            File.WriteAllBytes(P("to sub.lnk"), ShellLink(P("sub")));
            File.WriteAllBytes(P("to a.lnk"), ShellLink(P("a.txt")));
            File.WriteAllBytes(P("broken.lnk"), ShellLink(P("gone")));
            string folder = null, file = null;
            string[] folders = null, files = null;
            Assert.True(Ui.Run(() => OnMain(m => m.ShowFolderBrowserDialog(dir, out folder)),
                f => { folders = Names(f); Select(f, "to sub"); Ui.Click(f, "Open"); }));
            Assert.True(Ui.Run(() => OnMain(m => m.ShowOpenFileDialog(P("b.txt"), Filter, 0, out file)),
                f => { files = Names(f); Select(f, "to a"); Ui.Click(f, "Open"); }));
            // Shortcuts are listed without .lnk. The folder browser shows only the folder
            // shortcut, broken.lnk appears in neither list, and opening a shortcut returns its
            // target.
            Assert.Equal(new[] { "sub", "to sub" }, folders);
            Assert.Equal(P("sub"), folder);
            Assert.Equal(new[] { "sub", "to sub", "a.txt", "b.txt", "to a" }, files);
            Assert.Equal(P("a.txt"), file);
            string[] many = null;
            Assert.True(Ui.Run(() => OnMain(m => m.ShowMultiOpenFileDialog(dir, Filter, 0, out many)),
                f => { Select(f, "b.txt"); ((ListView)Named(f, "m_browserListView")).Items.Cast<ListViewItem>().Last().Selected = true; Ui.Click(f, "Open"); }));
            Assert.Equal(new[] { P("b.txt"), P("a.txt") }, many);
        }

        // Rename and Delete on a listed shortcut act on the link, never on its target.
        [Fact]
        public void ShortcutsAreRenamedAndDeletedAsLinksLeavingTheirTargets()
        {
            File.WriteAllText(P("sub/t.txt"), "t");
            File.WriteAllBytes(P("to t.lnk"), ShellLink(P("sub/t.txt")));
            string file;
            string[] renamed = null, deleted = null;
            Ui.Run(() => OnMain(m => m.ShowOpenFileDialog(P("a.txt"), Filter, 0, out file)),
                f => { Select(f, "to t"); Menu(f, "Rename"); },
                f => { Ui.Type(Ui.Find<CustomTextBox>(f), "linked"); Ui.Click(f, "OK"); },
                f => { renamed = Names(f); Select(f, "linked"); Menu(f, "Delete"); },
                f => Ui.Click(f, "OK"),
                f => { deleted = Names(f); Ui.Click(f, "Cancel"); });
            Assert.Equal(new[] { "sub", "a.txt", "b.txt", "linked" }, renamed);
            Assert.Equal(new[] { "sub", "a.txt", "b.txt" }, deleted);
            // The target file survives, and no .lnk file is left in dir.
            Assert.True(File.Exists(P("sub/t.txt")));
            Assert.Empty(Directory.GetFiles(dir, "*.lnk"));
        }

        [Fact]
        public void NetworkListsTheServersAndTheSharesOfOne()
        {
            // Two lines in /proc/mounts layout (source, mount point, type, options, two numbers):
            // an NFS export mounted on sub and a CIFS share mounted on dir, both from server srv.
            File.WriteAllText(P("mounts"), "srv:/export " + P("sub") + " nfs4 rw 0 0\n//srv/public " + dir + " cifs rw 0 0\n");
            // Points the private static s_mountsFile at the file above. The finally block puts the
            // old value back, so later tests see the original.
            var mounts = typeof(NetworkBrowser).GetField("s_mountsFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            object old = mounts.GetValue(null);
            mounts.SetValue(null, P("mounts"));
            try
            {
                string file;
                string[] servers = null, shares = null;
                string up = null;
                Ui.Run(() => OnMain(m => m.ShowOpenFileDialog(P("a.txt"), Filter, 0, out file)),
                    f => { Select(f, "Network", "m_volumeListView"); servers = Names(f); Ui.Type(Named(f, "m_pathTextBox"), @"\\srv"); Ui.Click(f, "Open"); },
                    f => { shares = Names(f); Press(f, "m_upButton"); up = Named(f, "m_currentFolderTextBox").Text; Ui.Click(f, "Cancel"); });
                // Both mounts come from srv, so it is listed once. Its shares are listed by the
                // names of their local mount folders, and Up from the server returns to Network.
                Assert.Equal(new[] { @"\\srv" }, servers);
                Assert.Equal(new[] { Path.GetFileName(dir), "sub" }, shares);
                Assert.Equal("Network", up);
            }
            finally
            {
                mounts.SetValue(null, old);
            }
        }

        [Fact]
        public void AFailingOkCheckKeepsTheDialogOpen()
        {
            string file;
            // The typed name holds a NUL character, so Open brings up another form instead of
            // closing. Its OK returns to the still-open FileBrowserForm, and Cancel then makes the
            // dialog return false.
            Assert.False(Ui.Run(() => OnMain(m => m.ShowOpenFileDialog(P("a.txt"), Filter, 0, out file)),
                f => { Ui.Type(Named(f, "m_pathTextBox"), "bad\0.txt"); Ui.Click(f, "Open"); },
                f => { Assert.IsNotType<FileBrowserForm>(f); Ui.Click(f, "OK"); },
                f => { Assert.IsType<FileBrowserForm>(f); Ui.Click(f, "Cancel"); }));
        }
    }
}
