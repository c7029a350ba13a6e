#if !BF4_PORT
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using LanneRia.Controls;

using StringUtilities = TelriRo.String2;
using PathUtilities = TelriRo.IO.Path2;
using TelriRo;
using TelriRo.IO;
using TelriRo.Management.Network;

using TelriRo.Applications;
using TelriRo.Applications.Commands;

using CustomMessageForm = LanneRia.Forms.CustomMessageForm;

namespace LanneRia.Forms
{
    /// <summary>
    /// A custom browser control
    /// Supports filtering files based on several file types
    /// Supports bookmarks
    /// Supports browsing only directories, in which case you can create new folders
    /// Supports Save and Load file dialogs
    /// </summary>
    public partial class BrowserForm : DialogForm
    {
        #region Private Fields

        private static string s_defaultFilter = "All Files (*.*)|*.*";

        private IActionMenuItem m_volumeListViewContextMenu = null;
        private AddBookmarkAction m_addBookmarkAction = null;
        private DeleteBookmarkAction m_deleteBookmarkAction = null;
        private EditBookmarkAction m_editBookmarkAction = null;

        private String m_filter = "";
        private Int32 m_filterIndex = 0;

        private Stack<String> m_backStack = new Stack<String>();
        private Stack<String> m_forwardStack = new Stack<String>();

        private string m_selectedPath;
        private string[] m_selectedPaths;

        private List<ListViewItem> m_bookmarkItems = new List<ListViewItem>();

        private bool m_useBookmarks = false;

        private bool m_navigationButtonPressed = false;

        private BalloonToolTip m_toolTip;

        #endregion

        #region Public Static Fields

        public static string LastDirectory = null;

        #endregion

        #region Public Properties

        public string SelectedPath
        {
            get { return m_selectedPath; }
            set { m_selectedPath = value; }
        }

        public string[] SelectedPaths
        {
            get { return m_selectedPaths; }
        }

        public Boolean DirectoriesOnly
        {
            get { return m_browserListView.DirectoriesOnly; }
            set
            {
                if (m_browserListView.DirectoriesOnly != value)
                {
                    m_browserListView.DirectoriesOnly = value;
                    m_filterLabel.Visible = !value;
                    m_filterComboBox.Visible = !value;
                    m_pathLabel.Text = value ? "Folder Name" : "File Name";
                }

                m_pathTextBox.AutoCompleteSource = (value) ? AutoCompleteSource.FileSystemDirectories : AutoCompleteSource.FileSystem;
            }
        }

        public Boolean MultiFileSelect
        {
            get
            {
                return m_browserListView.MultiFileSelect;
            }
            set
            {
                m_browserListView.MultiFileSelect = value;
            }
        }

        public Boolean SaveFile
        {
            get { return m_browserListView.SaveFile; }
            set
            {
                m_browserListView.SaveFile = value;
                m_okButton.Text = (value) ? "Save" : "Open";
                m_filterLabel.Text = (value) ? "Extension" : "Filter";
            }
        }

        public String Filter
        {
            get { return m_filter; }
            set
            {
                if (value != m_filter)
                {
                    if (StringUtilities.IsEmpty(value))
                    {
                        value = s_defaultFilter;
                    }
                    String[] split = value.Split(new Char[] { '|' });
                    // Odd number of filter parts
                    if (split == null || split.Length % 2 != 0)
                    {
                        value = s_defaultFilter;
                        split = value.Split(new Char[] { '|' });
                    }
                    m_filter = value;
                    m_filterComboBox.BeginUpdate();
                    m_filterComboBox.ComboItems.Clear();
                    for (Int32 i = 0; i < split.Length; i += 2)
                    {
                        m_filterComboBox.ComboItems.Add(new FileFilter(split[i], split[i + 1]));
                    }
                    m_filterComboBox.EndUpdate();
                    Int32 fillerIndex = m_filterIndex;
                    if (fillerIndex < 0 || fillerIndex >= m_filterComboBox.ComboItems.Count)
                    {
                        fillerIndex = 0;
                    }
                    if (fillerIndex < m_filterComboBox.ComboItems.Count)
                    {
                        m_filterComboBox.SelectedIndex = fillerIndex;
                    }
                    UpdateFilter(((FileFilter)m_filterComboBox.SelectedItem).Filter);
                }
            }
        }

        public Int32 FilterIndex
        {
            get { return m_filterIndex; }
            set
            {
                m_filterIndex = value;
                Int32 filterIndex = m_filterIndex;
                if (filterIndex < 0 || filterIndex >= m_filterComboBox.ComboItems.Count)
                {
                    filterIndex = 0;
                }
                m_filterComboBox.SelectedIndex = filterIndex;
            }
        }

        #endregion

        #region Public Constructors

        public BrowserForm()
        {
            InitializeComponent();
            m_backButton.Image = TelriRo.Resources.TelriRoResources.GetIcon("back_16.ico").ToBitmap();
            m_forwardButton.Image = TelriRo.Resources.TelriRoResources.GetIcon("forwd_16.ico").ToBitmap();
            m_upButton.Image = TelriRo.Resources.TelriRoResources.GetIcon("up_16.ico").ToBitmap();
            m_newButton.Image = TelriRo.Resources.TelriRoResources.GetIcon("newfoldr_16.ico").ToBitmap();
            m_toggleHiddenButton.Image = TelriRo.Resources.TelriRoResources.GetIcon("eyeX.ico").ToBitmap();
            m_addBookmarkButton.Image = TelriRo.Resources.TelriRoResources.GetIcon("add_16.ico").ToBitmap();

            m_pathTextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            m_pathTextBox.AutoCompleteSource = AutoCompleteSource.FileSystem;

            m_toolTip = new BalloonToolTip();
            m_toolTip.SetToolTip(m_toggleHiddenButton, "Toggles whether or not files with leading periods are shown.");
            m_toolTip.SetToolTip(m_newButton, "Creates a new folder.");
            m_toolTip.SetToolTip(m_addBookmarkButton, "Creates a bookmark for the current path.");

            m_filterComboBox.Visible = true;
            m_filterComboBox.SelectedIndexChanged += new EventHandler(m_filterComboBox_SelectedIndexChanged);
            Filter = s_defaultFilter;

            m_backButton.Enabled = false;
            m_forwardButton.Enabled = false;
            m_upButton.Enabled = false;

            m_volumeListView.HideSelection = false;
            m_volumeListView.MultiSelect = false;

            m_volumeListView.SmallImageList = new ImageList();
            //add icons to image list
            m_volumeListView.SmallImageList.Images.Add(TelriRo.Resources.TelriRoResources.GetIcon("home_16.ico"));
            m_volumeListView.SmallImageList.Images.Add(TelriRo.Resources.TelriRoResources.GetIcon("drive.ico"));
            m_volumeListView.SmallImageList.Images.Add(TelriRo.Resources.TelriRoResources.GetIcon("cd_16.ico"));
            m_volumeListView.SmallImageList.Images.Add(TelriRo.Resources.TelriRoResources.GetIcon("networkDrive.ico"));
            m_volumeListView.SmallImageList.Images.Add(TelriRo.Resources.TelriRoResources.GetIcon("machine.ico"));
            m_volumeListView.SmallImageList.Images.Add(TelriRo.Resources.TelriRoResources.GetIcon("desktop.ico"));
            m_volumeListView.SmallImageList.Images.Add(TelriRo.Resources.TelriRoResources.GetIcon("foldrShortcut_16.ico"));

            //build up the default file structure of the browser
            ListViewItem item1 = new ListViewItem();
            item1.Text = "Home";
            item1.Tag = PathUtilities.EnsureTrailingPathSeparator(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            item1.ImageIndex = 0;
            m_volumeListView.Items.Add(item1);

            ListViewItem item2 = new ListViewItem();
            item2.Text = "Desktop";
            item2.Tag = PathUtilities.EnsureTrailingPathSeparator(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            item2.ImageIndex = 5;
            m_volumeListView.Items.Add(item2);

            ListViewItem item3 = new ListViewItem();
            item3.Text = "My Computer";
            item3.Tag = "My Computer";
            item3.ImageIndex = 4;
            m_volumeListView.Items.Add(item3);

            ListViewItem item4 = new ListViewItem();
            item4.Text = "Network";
            item4.Tag = "Network";
            item4.ImageIndex = 3;
            m_volumeListView.Items.Add(item4);

            if (ApplicationManager.GetBaseInstance() != null && ApplicationManager.GetBaseInstance().OptionsBase != null)
            {
                //We can use bookmarks
                m_useBookmarks = true;
                ApplicationOptions options = ApplicationManager.GetBaseInstance().OptionsBase;
                foreach (BrowserBookmark bookmark in options.BrowserBookmarks)
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = bookmark.Name;
                    item.Tag = bookmark.Path;
                    item.ImageIndex = 6;
                    m_volumeListView.Items.Add(item);
                    m_bookmarkItems.Add(item);
                }
            }

            //build the context menu only if we're allowed to use bookmarks
            bool forceX11;
            if (m_useBookmarks)
            {
                forceX11 = Environment2.MonoMacForceX11;
                if (forceX11)
                {
                    m_volumeListViewContextMenu = new ActionContextMenu();
                }
                else
                {
                    m_volumeListViewContextMenu = new ActionContextMenuStrip();
                }

                m_addBookmarkAction = new AddBookmarkAction(this);
                m_deleteBookmarkAction = new DeleteBookmarkAction(m_volumeListView, m_bookmarkItems);
                m_editBookmarkAction = new EditBookmarkAction(this);

                m_deleteBookmarkAction.Visible = false;
                m_editBookmarkAction.Visible = false;

                m_volumeListViewContextMenu.AddActionMenuItem(m_addBookmarkAction, TelriRo.Resources.TelriRoResources.GetIcon("add_16.ico").ToBitmap());
                m_volumeListViewContextMenu.AddActionMenuItem(m_deleteBookmarkAction, TelriRo.Resources.TelriRoResources.GetIcon("del_16.ico").ToBitmap(), Keys.Delete);
                m_volumeListViewContextMenu.AddActionMenuItem(m_editBookmarkAction, TelriRo.Resources.TelriRoResources.GetIcon("edit_16.ico").ToBitmap());

                //attach the context menu to the quick access list
                if (forceX11)
                {
                    m_volumeListView.ContextMenu = m_volumeListViewContextMenu as ActionContextMenu;
                }
                else
                {
                    m_volumeListView.ContextMenuStrip = m_volumeListViewContextMenu as ActionContextMenuStrip;
                }
            }
            else
            {
                m_addBookmarkButton.Visible = false;
                m_currentFolderTextBox.Width = m_browserListView.Width;
            }

            m_volumeListView.SelectedIndexChanged += new EventHandler(m_volumeListView_SelectedIndexChanged);
            m_volumeListView.ItemActivate += new EventHandler(m_volumeListView_ItemActivate);

            m_browserListView.CurrentDirectoryChanged += new LanneRia.Controls.BrowserListView.CurrentDirectoryChangedDelegate(m_browserListView_CurrentDirectoryChanged);
            m_browserListView.SelectedIndexChanged += new EventHandler(m_browserListView_SelectedIndexChanged);
            m_browserListView.FolderEntered += new LanneRia.Controls.BrowserListView.FolderEnteredDelegate(m_browserListView_FolderEntered);
            m_browserListView.FileSelected += new LanneRia.Controls.BrowserListView.FileSelectedDelegate(m_browserListView_FileSelected);

            m_pathTextBox.PreviewKeyDown += new PreviewKeyDownEventHandler(m_pathTextBox_PreviewKeyDown);

            Load += new EventHandler(BrowserForm_Load);
            FormClosing += new FormClosingEventHandler(BrowserForm_FormClosing);
        }

        #endregion

        #region Protected Methods

        protected override Boolean ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }

            return base.ProcessDialogKey(keyData);
        }

        #endregion

        #region Private Methods

        private void BrowserForm_Load(Object sender, EventArgs e)
        {
            String intialPath = "";
            String selectedFile = "";

            try
            {
                if (!StringUtilities.IsEmpty(m_selectedPath))
                {
                    if (System.IO.Directory.Exists(m_selectedPath) || NetworkBrowser.IsServer(m_selectedPath))
                    {
                        intialPath = m_selectedPath;
                    }
                    else
                    {
                        String directory = System.IO.Path.GetDirectoryName(m_selectedPath);
                        selectedFile = System.IO.Path.GetFileName(m_selectedPath);

                        if (System.IO.Directory.Exists(directory))
                        {
                            intialPath = directory;
                        }
                    }
                }

                if (StringUtilities.IsEmpty(intialPath))
                {
                    //no current path specified
                    if (!StringUtilities.IsEmpty(LastDirectory))
                    {
                        intialPath = PathUtilities.EnsureTrailingPathSeparator(LastDirectory);
                    }
                    else
                    {
                        intialPath = PathUtilities.EnsureTrailingPathSeparator(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                    }
                    if (!System.IO.Directory.Exists(intialPath))//didn't work
                    {
                        intialPath = GetRoot();
                    }
                }
            }
            catch
            {
                intialPath = GetRoot();
            }

            m_browserListView.UpdatePath(PathUtilities.EnsureTrailingPathSeparator(intialPath));

            m_pathTextBox.Text = selectedFile;
            m_pathTextBox.Select();
            m_pathTextBox.SelectAll();
        }

        private String GetRoot()
        {
            return "C:\\";
        }

        #endregion

        public void EditSelectedBookmark()
        {
            if (m_volumeListView.SelectedItems.Count > 0)
            {
                AddBookmarkForm addBookmarkForm = new AddBookmarkForm();

                addBookmarkForm.BookmarkName = m_volumeListView.SelectedItems[0].Text;
                addBookmarkForm.Path = (String)m_volumeListView.SelectedItems[0].Tag;
                addBookmarkForm.Text = "Edit Bookmark";

                addBookmarkForm.ShowDialog();

                if (addBookmarkForm.DialogResult == DialogResult.OK)
                {
                    m_volumeListView.SelectedItems[0].Text = addBookmarkForm.BookmarkName;
                    m_volumeListView.SelectedItems[0].Tag = PathUtilities.EnsureTrailingPathSeparator(addBookmarkForm.Path);
                }
            }
        }

        public void ShowAddBookmarkDialog()
        {
            ShowAddBookmarkDialog("", "");
        }

        public void ShowAddBookmarkDialog(string name, string path)
        {
            AddBookmarkForm addBookmarkForm = new AddBookmarkForm();
            addBookmarkForm.BookmarkName = name;
            addBookmarkForm.Path = path;
            addBookmarkForm.ShowDialog();

            if (addBookmarkForm.DialogResult == DialogResult.OK)
            {
                ListViewItem item = new ListViewItem();
                item.Text = addBookmarkForm.BookmarkName;
                item.Tag = PathUtilities.EnsureTrailingPathSeparator(addBookmarkForm.Path);
                item.ImageIndex = 6;

                if (m_bookmarkItems.Count > 0)
                {
                    for (Int32 i = 0; i < m_bookmarkItems.Count; i++)
                    {
                        if (m_bookmarkItems[i].Text.CompareTo(item.Text) >= 0)
                        {
                            m_volumeListView.Items.Insert(m_bookmarkItems[0].Index + i, item);
                            m_bookmarkItems.Insert(i, item);
                            break;
                        }
                    }
                }

                //it wasn't added yet so add it at the end
                if (item.Index == -1)
                {
                    m_volumeListView.Items.Add(item);
                    m_bookmarkItems.Add(item);
                }
            }
        }

        private void BrowserForm_FormClosing(Object sender, FormClosingEventArgs e)
        {
            if (!m_browserListView.MultiFileSelect)
            {
                String selectedPath = m_pathTextBox.Text;
                if (!PathUtilities.IsPathRooted(selectedPath))
                {
                    selectedPath = PathUtilities.Combine(m_currentFolderTextBox.Text, selectedPath);
                }
                m_selectedPath = selectedPath;
                m_selectedPaths = new string[] { m_selectedPath };
            }
            else
            {
                List<String> selectedPaths = new List<String>();
                String[] strs = m_pathTextBox.Text.Split(new Char[] { ';' });
                foreach (var s in strs)
                {
                    String selectedPath = s.Trim();
                    if (!PathUtilities.IsPathRooted(selectedPath))
                    {
                        selectedPath = PathUtilities.Combine(m_currentFolderTextBox.Text, selectedPath);
                    }
                    selectedPaths.Add(selectedPath);
                }
                m_selectedPaths = selectedPaths.ToArray();
                m_selectedPath = m_selectedPaths[0];
            }
            LastDirectory = m_browserListView.CurrentDirectory;

            ApplicationManager applicationManager = ApplicationManager.GetBaseInstance();

            if (m_useBookmarks && applicationManager != null && applicationManager.OptionsBase != null)
            {
                ApplicationOptions options = applicationManager.OptionsBase;

                List<BrowserBookmark> bookmarks = new List<BrowserBookmark>();
                foreach (ListViewItem item in m_bookmarkItems)
                {
                    BrowserBookmark bookmark = new BrowserBookmark();
                    bookmark.Name = item.Text;
                    bookmark.Path = (String)item.Tag;
                    bookmarks.Add(bookmark);
                }
                options.BrowserBookmarks = bookmarks;
            }
        }

        private void m_filterComboBox_SelectedIndexChanged(Object sender, EventArgs e)
        {
            m_filterIndex = m_filterComboBox.SelectedIndex;
            UpdateFilter(((FileFilter)m_filterComboBox.SelectedItem).Filter);
        }

        private void m_pathTextBox_PreviewKeyDown(Object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                m_okButton.PerformClick();
            }
        }

        private void CheckUpButton()
        {
            Boolean enableUpButton = false;

            try
            {
                String parent = System.IO.Path.GetDirectoryName(m_browserListView.CurrentDirectory);

                //You can go up unless we're at the top of My Computer
                if (!StringUtilities.IsEmpty(parent))//Has a parent
                {
                    if (!parent.StartsWith("My Computer")) //Not the top of My Computer
                    {
                        enableUpButton = true;
                    }
                }
                else//No parent - but since we updated it as [Network/Mycomputer]\Drive\ we may have one... are we at a local drive
                {
                    if (NetworkBrowser.IsLocalDrive(m_browserListView.CurrentDirectory))
                    {
                        enableUpButton = true;
                    }
                }

                if (!enableUpButton)
                {
                    if (NetworkBrowser.IsRootShare(m_browserListView.CurrentDirectory) || NetworkBrowser.IsServer(m_browserListView.CurrentDirectory))
                    {
                        enableUpButton = true;
                    }
                }
            }
            catch { }

            m_upButton.Enabled = enableUpButton;
        }

        #region Event handling methods: Browser List View

        private void m_browserListView_CurrentDirectoryChanged()
        {
            if (!m_navigationButtonPressed)
            {
                if (m_browserListView.PreviousDirectory != null)
                {
                    if (m_backStack.Count == 0 || String.Compare(m_backStack.Peek(), m_browserListView.PreviousDirectory, true) != 0)
                    {
                        m_backStack.Push(m_browserListView.PreviousDirectory);
                        m_backButton.Enabled = true;
                    }
                }
                m_forwardStack.Clear();
                m_forwardButton.Enabled = false;
            }

            m_currentFolderTextBox.Text = m_browserListView.CurrentDirectory;

            CheckUpButton();
        }

        private void m_browserListView_SelectedIndexChanged(Object sender, EventArgs e)
        {
            if (m_browserListView.SelectedItems.Count > 0)
            {
                if (m_browserListView.DirectoriesOnly)
                {
                    LanneRia.Controls.BrowserListViewItem item = (LanneRia.Controls.BrowserListViewItem)m_browserListView.SelectedItems[0];

                    if (item.IsDirectory)
                    {
                        if (item.IsShortcut)
                        {
                            m_pathTextBox.Text = item.FullName;
                        }
                        else
                        {
                            m_pathTextBox.Text = item.Text;
                        }
                    }
                }
                else if (m_browserListView.SaveFile)
                {
                    LanneRia.Controls.BrowserListViewItem item = (LanneRia.Controls.BrowserListViewItem)m_browserListView.SelectedItems[0];

                    //avoids folder names of corrupting the path text box text
                    if (!item.IsDirectory)
                    {
                        if (item.IsShortcut)
                        {
                            m_pathTextBox.Text = item.FullName;
                        }
                        else
                        {
                            m_pathTextBox.Text = item.Text;
                        }
                    }
                }
                else
                {
                    if (m_browserListView.MultiFileSelect)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (LanneRia.Controls.BrowserListViewItem item in m_browserListView.SelectedItems)
                        {
                            if (!item.IsDirectory)
                            {
                                sb.Append(item.IsShortcut ? item.FullName : item.Text);
                                sb.Append(";");
                            }
                        }

                        if (sb.Length > 0)
                        {
                            sb.Remove(sb.Length - 1, 1);//remove the last semicolon
                        }

                        m_pathTextBox.Text = sb.ToString();
                    }
                    else
                    {
                        LanneRia.Controls.BrowserListViewItem item = (LanneRia.Controls.BrowserListViewItem)m_browserListView.SelectedItems[0];

                        //avoids folder names of corrupting the path text box text
                        if (!item.IsDirectory)
                        {
                            if (item.IsShortcut)
                            {
                                m_pathTextBox.Text = item.FullName;
                            }
                            else
                            {
                                m_pathTextBox.Text = item.Text;
                            }
                        }
                    }
                }
            }
            else
            {
                if (m_browserListView.DirectoriesOnly)
                {
                    m_pathTextBox.Clear();
                }
            }

            CheckUpButton();
        }

        private void m_browserListView_FolderEntered()
        {
            if (m_browserListView.DirectoriesOnly)
            {
                m_pathTextBox.Clear();
            }
        }

        private void m_browserListView_FileSelected()
        {
            m_okButton.PerformClick();
        }

        #endregion

        #region Event handling methods: Volume List View

        private void m_volumeListView_SelectedIndexChanged(Object sender, EventArgs e)
        {
            //if we have one selected
            if (m_volumeListView.SelectedItems.Count > 0)
            {
                String selectedVolume = (String)m_volumeListView.SelectedItems[0].Tag;
                m_browserListView.UpdatePath(selectedVolume);

                if (m_browserListView.DirectoriesOnly || selectedVolume == "My Computer")
                {
                    m_pathTextBox.Clear();
                }

                m_toggleHiddenButton.Enabled = (selectedVolume != "My Computer");

                //only show the edit and delete bookmark if a bookmark is selected 
                if (m_useBookmarks)
                {
                    if (m_bookmarkItems.Contains(m_volumeListView.SelectedItems[0]))
                    {
                        m_deleteBookmarkAction.Visible = true;
                        m_editBookmarkAction.Visible = true;
                    }
                }
            }
            //if we don't have any selected
            else
            {
                if (m_useBookmarks)
                {
                    m_deleteBookmarkAction.Visible = false;
                    m_editBookmarkAction.Visible = false;
                }
            }
        }

        private void m_volumeListView_ItemActivate(Object sender, EventArgs e)
        {
            //if we have one selected
            if (m_volumeListView.SelectedItems.Count > 0)
            {
                String selectedVolume = (String)m_volumeListView.SelectedItems[0].Tag;
                m_browserListView.UpdatePath(selectedVolume);

                if (m_browserListView.DirectoriesOnly || selectedVolume == "My Computer")
                {
                    m_pathTextBox.Clear();
                }

                m_toggleHiddenButton.Enabled = (selectedVolume != "My Computer");

                //only show the edit and delete bookmark if a bookmark is selected 
                if (m_bookmarkItems.Contains(m_volumeListView.SelectedItems[0]))
                {
                    m_deleteBookmarkAction.Visible = true;
                    m_editBookmarkAction.Visible = true;
                }
            }
            //if we don't have any selected
            else
            {
                m_addBookmarkAction.Visible = true;
                m_deleteBookmarkAction.Visible = false;
                m_editBookmarkAction.Visible = false;
            }
        }

        #endregion

        #region Event handling methods: Top Browser Buttons

        private void m_backButton_Click(Object sender, EventArgs e)
        {
            if (m_backButton.Enabled)
            {
                if (m_backStack.Count > 0)
                {
                    m_forwardStack.Push(m_browserListView.CurrentDirectory);
                    m_forwardButton.Enabled = true;
                    m_navigationButtonPressed = true;
                    m_browserListView.UpdatePath(PathUtilities.EnsureTrailingPathSeparator(m_backStack.Pop()));
                    m_navigationButtonPressed = false;
                }

                if (m_backStack.Count == 0)
                {
                    m_backButton.Enabled = false;
                }

                if (m_browserListView.DirectoriesOnly)
                {
                    m_pathTextBox.Clear();
                }
            }
        }

        private void m_forwardButton_Click(Object sender, EventArgs e)
        {
            if (m_forwardButton.Enabled)
            {
                if (m_forwardStack.Count > 0)
                {
                    m_backStack.Push(m_browserListView.CurrentDirectory);
                    m_backButton.Enabled = true;
                    m_navigationButtonPressed = true;
                    m_browserListView.UpdatePath(PathUtilities.EnsureTrailingPathSeparator(m_forwardStack.Pop()));
                    m_navigationButtonPressed = false;
                }

                if (m_forwardStack.Count == 0)
                {
                    m_forwardButton.Enabled = false;
                }

                if (m_browserListView.DirectoriesOnly)
                {
                    m_pathTextBox.Clear();
                }
            }
        }

        private void m_upButton_Click(Object sender, EventArgs e)
        {
            if (m_upButton.Enabled)
            {
                //if it's at the network level, select the server
                if (NetworkBrowser.IsRootShare(m_browserListView.CurrentDirectory))
                {
                    m_browserListView.UpdatePath(NetworkBrowser.ToNetwork(NetworkBrowser.GetServer(m_browserListView.CurrentDirectory)));
                    return;
                }

                if (NetworkBrowser.IsServer(m_browserListView.CurrentDirectory))
                {
                    m_browserListView.UpdatePath("Network");
                    return;
                }

                if (NetworkBrowser.IsLocalDrive(m_browserListView.CurrentDirectory))
                {
                    m_browserListView.UpdatePath("My Computer");
                    return;
                }
                m_browserListView.UpdatePath(m_browserListView.CurrentDirectory);
                if (m_browserListView.DirectoriesOnly)
                {
                    m_pathTextBox.Clear();
                }
            }
        }

        private void m_newButton_Click(Object sender, EventArgs e)
        {
            SimpleTextForm newFolderForm = new SimpleTextForm(new ValidInput(ValidateInput));
            newFolderForm.Text = "New Folder";
            newFolderForm.LabelText = "Folder Name";
            newFolderForm.EditableText = "New Folder";

            if (newFolderForm.ShowDialog(this) == DialogResult.OK)
            {
                try
                {
                    String folderName = newFolderForm.EditableText;

                    System.IO.Directory.CreateDirectory(PathUtilities.Combine(m_browserListView.CurrentDirectory, folderName));

                    String currentDir = m_browserListView.CurrentDirectory;
                    m_browserListView.UpdatePath(PathUtilities.EnsureTrailingPathSeparator(currentDir));
                }
                catch (Exception ex)
                {
                    CustomMessageForm.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void m_toggleHiddenButton_Click(Object sender, EventArgs e)
        {
            //simply toggles the hidden (those that start with a period) state
            m_browserListView.ShowHidden = !m_browserListView.ShowHidden;
            if (m_browserListView.ShowHidden)
            {
                m_toggleHiddenButton.Image = TelriRo.Resources.TelriRoResources.GetIcon("eye.ico").ToBitmap();
            }
            else
            {
                m_toggleHiddenButton.Image = TelriRo.Resources.TelriRoResources.GetIcon("eyeX.ico").ToBitmap();
            }
        }

        #endregion

        private void m_okButton_Click(Object sender, EventArgs e)
        {
            try
            {
                m_pathTextBox.Text = m_pathTextBox.Text.Trim();

                if (!m_browserListView.DirectoriesOnly)//specific file selection
                {
                    if (!m_browserListView.SaveFile && m_browserListView.MultiFileSelect && m_pathTextBox.Text.IndexOf(';') >= 0)
                    {
                        List<String> selectedPaths = new List<String>();
                        String[] strs = m_pathTextBox.Text.Split(new Char[] { ';' });
                        foreach (var s in strs)
                        {
                            String selectedPath = s;
                            selectedPath = selectedPath.Trim();
                            if (!PathUtilities.IsPathRooted(selectedPath))
                            {
                                selectedPath = PathUtilities.Combine(m_currentFolderTextBox.Text, selectedPath);
                            }
                            selectedPaths.Add(selectedPath);
                        }
                        if (selectedPaths.Count == 0)//nothing in the box
                        {
                            CustomMessageForm.Show(this, "No files specified.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        foreach (var selectedPath in selectedPaths)//make sure each file exists
                        {
                            if (!System.IO.File.Exists(selectedPath))
                            {
                                CustomMessageForm.Show(this, "Specified file '" + selectedPath + "' does not exist.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                    }
                    else
                    {
                        String selectedPath = m_pathTextBox.Text;

                        //nothing specified
                        if (StringUtilities.IsEmpty(selectedPath))
                        {
                            CustomMessageForm.Show(this, "No file name specified.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        if (!PathUtilities.IsPathRooted(selectedPath))
                        {
                            selectedPath = PathUtilities.Combine(m_currentFolderTextBox.Text, m_pathTextBox.Text);
                        }

                        //open it up
                        if (System.IO.Directory.Exists(selectedPath) || NetworkBrowser.IsServer(selectedPath))
                        {
                            m_browserListView.UpdatePath(PathUtilities.EnsureTrailingPathSeparator(selectedPath));
                            return;
                        }
                        else
                        {
                            //if the extension was not specified, we want to append the currently selected one
                            if (StringUtilities.IsEmpty(System.IO.Path.GetExtension(m_pathTextBox.Text)))
                            {
                                FileFilter fileFilter = (FileFilter)m_filterComboBox.SelectedItem;
                                if (fileFilter.Filter != "*.*")
                                {
                                    string filter = fileFilter.Filter.Replace("*", "");
                                    String[] strs = fileFilter.Filter.Split(new Char[] { ';' });
                                    if (strs.Length > 1)
                                    {
                                        filter = strs[0].Replace("*", "");
                                    }

                                    m_pathTextBox.Text = System.IO.Path.ChangeExtension(m_pathTextBox.Text, filter);
                                    selectedPath = m_pathTextBox.Text;
                                    if (!PathUtilities.IsPathRooted(selectedPath))
                                    {
                                        selectedPath = PathUtilities.Combine(m_currentFolderTextBox.Text, m_pathTextBox.Text);
                                    }
                                }
                            }

                            //saving file
                            if (m_browserListView.SaveFile)
                            {
                                //the file exists
                                if (System.IO.File.Exists(selectedPath))
                                {
                                    DialogResult dlgResult = CustomMessageForm.Show(this, "Specified file '" + selectedPath + "' already exists. Do you wish to continue?", "File Exists", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                    if (dlgResult != DialogResult.Yes)
                                    {
                                        return;
                                    }
                                }
                                else//the file does NOT exist
                                {
                                    String directory = System.IO.Path.GetDirectoryName(selectedPath);
                                    if (!System.IO.Directory.Exists(directory))
                                    {
                                        CustomMessageForm.Show(this, "Specified path '" + selectedPath + "' does not exist", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                    else
                                    {
                                        //extract the file name
                                        String fileName = System.IO.Path.GetFileName(selectedPath);
                                        //no file name
                                        if (StringUtilities.IsEmpty(fileName))
                                        {
                                            CustomMessageForm.Show(this, "No file name specified.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                //if the file does not exist
                                if (!System.IO.File.Exists(selectedPath))
                                {
                                    //try to update the path of the current browswer control to show the last directory
                                    String dir = System.IO.Path.GetDirectoryName(selectedPath);
                                    if (System.IO.Directory.Exists(dir))
                                    {
                                        m_browserListView.UpdatePath(PathUtilities.EnsureTrailingPathSeparator(dir));
                                        CustomMessageForm.Show(this, "Specified file '" + selectedPath + "' does not exist", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                    else
                                    {
                                        CustomMessageForm.Show(this, "Specified path '" + selectedPath + "' does not exist", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
                else//select just the directory
                {
                    String selectedPath = m_pathTextBox.Text;

                    if (!PathUtilities.IsPathRooted(selectedPath))
                    {
                        selectedPath = PathUtilities.Combine(m_currentFolderTextBox.Text, m_pathTextBox.Text);
                    }

                    if (!System.IO.Directory.Exists(selectedPath))
                    {
                        String directory = System.IO.Path.GetDirectoryName(selectedPath);

                        if (System.IO.Directory.Exists(directory))
                        {
                            m_browserListView.UpdatePath(PathUtilities.EnsureTrailingPathSeparator(directory));
                            CustomMessageForm.Show(this, "Specified folder '" + selectedPath + "' does not exist)", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        else
                        {
                            CustomMessageForm.Show(this, "Specified path '" + selectedPath + "' does not exist", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    else//select the directory
                    {
                        if (selectedPath.EndsWith(PathUtilities.DirectorySeparatorString))
                        {
                            m_browserListView.UpdatePath(PathUtilities.EnsureTrailingPathSeparator(selectedPath));
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CustomMessageForm.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_cancelButton_Click(Object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void m_addBookmarkButton_Click(Object sender, EventArgs e)
        {
            string name = System.IO.Path.GetFileName(m_currentFolderTextBox.Text);
            if (name.Length == 0)
            {
                name = m_currentFolderTextBox.Text;
            }
            ShowAddBookmarkDialog(name, m_currentFolderTextBox.Text);
        }
   
        #region Helpers

        private void UpdateFilter(string filter)
        {
            m_browserListView.FileSearchPattern = filter;
            String currentDir = m_browserListView.CurrentDirectory;
            if (currentDir != null)
            {
                m_browserListView.UpdatePath(PathUtilities.EnsureTrailingPathSeparator(currentDir));
            }
        }

        private Boolean ValidateInput(string directoryName)
        {
            return BrowserListView.IsDirectoryNameValid(directoryName, m_browserListView.CurrentDirectory);
        }
        #endregion

        #region Nested Classes

        public class AddBookmarkAction : TelriRo.Applications.Commands.Action
        {
            private BrowserForm m_browserForm;

            public AddBookmarkAction(BrowserForm browserForm)
            {
                base.Text = "Add Bookmark";
                m_browserForm = browserForm;
            }

            protected override void InnerExecute()
            {
                m_browserForm.ShowAddBookmarkDialog();
            }
        }

        public class EditBookmarkAction : TelriRo.Applications.Commands.Action
        {
            private BrowserForm m_browserForm;

            public EditBookmarkAction(BrowserForm browserForm)
            {
                base.Text = "Edit Bookmark";
                m_browserForm = browserForm;
            }

            protected override void InnerExecute()
            {
                m_browserForm.EditSelectedBookmark();
            }
        }

        public class DeleteBookmarkAction : TelriRo.Applications.Commands.Action
        {
            private ListView m_volumeListView;
            private List<ListViewItem> m_bookmarkItems;

            public DeleteBookmarkAction(ListView volumeListView, List<ListViewItem> bookmarkItems)
            {
                base.Text = "Delete Bookmark";
                m_volumeListView = volumeListView;
                m_bookmarkItems = bookmarkItems;
            }

            protected override void InnerExecute()
            {
                if (m_volumeListView.SelectedItems.Count > 0)
                {
                    DialogResult result = CustomMessageForm.Show("Are you sure you want to delete \"" + m_volumeListView.SelectedItems[0].Text + "\"?", "Delete bookmark?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        ListViewItem item = m_volumeListView.SelectedItems[0];
                        if (m_bookmarkItems.Contains(item))
                        {
                            item.Remove();
                            m_bookmarkItems.Remove(item);
                        }
                    }
                }
            }
        }

        public class FileFilter
        {
            private string m_name;
            private string m_filter;

            public FileFilter(string name, string filter)
            {
                m_name = name;
                m_filter = filter;
            }

            public string Name
            {
                get { return m_name; }
            }

            public string Filter
            {
                get { return m_filter; }
            }

            public override string ToString()
            {
                return m_name;
            }
        }

        #endregion
    }
}
#endif
