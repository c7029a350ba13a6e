/*
 * Lists one location at a time for a file dialog: a folder, the drives under "My Computer", the
 * "Network" connections, or the shares of one server. UpdatePath picks the kind of location, and
 * each refresh method records the previous and current location, builds all new items first, then
 * swaps them in and re-sorts by the current column without flipping the order. Activating an item
 * enters a folder or server, or raises FileSelected for a file. The Refresh, Rename and Delete
 * context actions work on CurrentDirectory and reload it through UpdatePath. Shortcut files are
 * followed, and only shortcuts whose targets exist are listed.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using TelriRo;
using TelriRo.IO;
using TelriRo.Applications.Commands;
using TelriRo.Resources;
using TelriRo.Management.Network;
using LanneRia.Forms;
using LanneRia.CustomControls;
using TelriRo.Utils;
using TelriRo.Diagnostics;

namespace LanneRia.Controls
{
	public class BrowserListView : CustomListView
	{
		public delegate void		SelectedPathsChangedDelegate();
		public delegate void		CurrentDirectoryChangedDelegate();
		public delegate void		FolderEnteredDelegate();
		public delegate void		FileSelectedDelegate();

		private bool				m_saveFile;
		private bool				m_multiFileSelect;
		private bool				m_directoriesOnly;
		/// <summary>
		/// "*.*" means every file; any other value is a semicolon-separated list such as
		/// "*.txt;*.log".
		/// </summary>
		private string				m_fileSearchPattern			= "*.*";

		private bool				m_showHidden;

		/// <summary>
		/// Holds a rooted folder path, a server path, or the literal "My Computer" or "Network"
		/// that UpdatePath dispatches on.
		/// </summary>
		private string				m_currentDirectory;
		private string				m_previousDirectory;

		private ColumnHeader		m_nameColumn;
		private ColumnHeader		m_sizeColumn;
		private ColumnHeader		m_modifiedColumn;

		private BrowserListViewItemSorter	m_itemSorter;
		private SelectedPathsChangedDelegate	m_selectedPathsChanged;
		private CurrentDirectoryChangedDelegate	m_currentDirectoryChanged;
		private FolderEnteredDelegate			m_folderEntered;
		private FileSelectedDelegate			m_fileSelected;
		private Dictionary<ListViewItem, string>	m_shortcutPaths			= new Dictionary<ListViewItem, string>();
		
		#region validation methods

		/// <summary>
		/// Shows its own error box and returns false for an empty name, a name with characters not
		/// allowed in file names, or a folder that already exists in currentDirectory. Any
		/// exception raised by these checks is shown the same way and also gives false.
		/// </summary>
		public static bool				IsDirectoryNameValid(string directoryName, string currentDirectory)
		{
			try
			{
				if(String2.IsEmpty(directoryName))
				{
					CustomMessageForm.Show("Please specify a folder name.", "Error",
											MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
				else if(directoryName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
				{
					CustomMessageForm.Show("Folder name contains invalid characters.", "Error",
											MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
				else if(Directory.Exists(Path2.Combine(currentDirectory, directoryName)))
				{
					CustomMessageForm.Show("Folder already exists.", "Error",
											MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return false;
				}
			}
			catch(Exception e)
			{
				CustomMessageForm.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return false;
			}

			return true;
		}

		#endregion

		#region public methods

		public 							BrowserListView()
		{
			HeaderStyle					= ColumnHeaderStyle.Clickable;
			HideSelection				= false;
			Sorting						= SortOrder.Ascending;
			View						= View.Details;
			
			// The order of these images fixes the indices the refresh methods use: 0 folder, 1
			// file, 2 drive, 3 CD, 4 network drive, 5 machine, 6 folder shortcut, 7 file shortcut.
			SmallImageList				= new ImageList();
			SmallImageList.Images.Add(TelriRoResources.GetIcon("foldr_16.ico"));
			SmallImageList.Images.Add(TelriRoResources.GetIcon("docs_16.ico"));
			SmallImageList.Images.Add(TelriRoResources.GetIcon("drive.ico"));
			SmallImageList.Images.Add(TelriRoResources.GetIcon("cd_16.ico"));
			SmallImageList.Images.Add(TelriRoResources.GetIcon("networkDrive.ico"));
			SmallImageList.Images.Add(TelriRoResources.GetIcon("machine.ico"));
			SmallImageList.Images.Add(TelriRoResources.GetIcon("foldrShortcut_16.ico"));
			SmallImageList.Images.Add(TelriRoResources.GetIcon("docsShortcut_16.ico"));

			FullRowSelect				= true;

			// Every refresh ends by sorting through this sorter, so its column and order persist
			// across folder changes.
			m_itemSorter				= new BrowserListViewItemSorter(this);
			m_itemSorter.SortOrder		= SortOrder.Ascending;
			ListViewItemSorter			= m_itemSorter;

			m_nameColumn				= new ColumnHeader();
			m_nameColumn.Text			= "Name";
			m_nameColumn.Width			= 284;

			m_sizeColumn				= new ColumnHeader();
			m_sizeColumn.Text			= "Size";
			m_sizeColumn.Width			= 70;

			m_modifiedColumn			= new ColumnHeader();
			m_modifiedColumn.Text		= "Modified";
			m_modifiedColumn.Width		= 132;

			// The three widths add up to 486 pixels; CustomListView stretches the last column when
			// the control is wider.
			Columns.AddRange(new ColumnHeader[] { m_nameColumn, m_sizeColumn, m_modifiedColumn });

			ItemActivate				+= new EventHandler(BrowserListView_ItemActivate);
			ColumnClick					+= new ColumnClickEventHandler(BrowserListView_ColumnClick);

			bool						forceX11					= Environment2.MonoMacForceX11;
			IActionMenuItem				actionContextMenu;

			// The menu type depends on Environment2.MonoMacForceX11, and the matching property
			// (ContextMenu or ContextMenuStrip) is set below, so each cast always hits the type
			// that was created.
			if(forceX11 == true)
				actionContextMenu		= new ActionContextMenu();
			else
				actionContextMenu		= new ActionContextMenuStrip();

			actionContextMenu.AddActionMenuItem(new RefreshAction(this), TelriRoResources.GetIcon("ref_16.ico").ToBitmap(), Keys.F5);
			actionContextMenu.AddActionMenuItem(new RenameAction(this), TelriRoResources.GetIcon("move_16.ico").ToBitmap(), Keys.F2);
			actionContextMenu.AddActionMenuItem(new DeleteAction(this), TelriRoResources.GetIcon("del_16.ico").ToBitmap(), Keys.Delete);

			if(forceX11 == true)
				ContextMenu				= actionContextMenu as ActionContextMenu;
			else
				ContextMenuStrip		= actionContextMenu as ActionContextMenuStrip;
		}

		/// <summary>
		/// Add and remove are synchronized; the raise sites only check the field for null and then
		/// call it.
		/// </summary>
		public event SelectedPathsChangedDelegate		SelectedPathsChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_selectedPathsChanged		+= value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_selectedPathsChanged		-= value;
			}
		}

		public event CurrentDirectoryChangedDelegate	CurrentDirectoryChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_currentDirectoryChanged	+= value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_currentDirectoryChanged	-= value;
			}
		}

		public event FolderEnteredDelegate				FolderEntered
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_folderEntered				+= value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_folderEntered				-= value;
			}
		}

		public event FileSelectedDelegate				FileSelected
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_fileSelected				+= value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_fileSelected				-= value;
			}
		}

		public bool					DirectoriesOnly
		{
			get
			{
				return m_directoriesOnly;
			}
			set
			{
				m_directoriesOnly			= value;
			}
		}
		
		public string				FileSearchPattern
		{
			get
			{
				return m_fileSearchPattern;
			}
			set
			{
				m_fileSearchPattern			= value;
			}
		}

		public string				PreviousDirectory
		{
			get
			{
				return m_previousDirectory;
			}
		}
		
		public string				CurrentDirectory
		{
			get
			{
				return m_currentDirectory;
			}
			set
			{
				UpdateListView(value);
			}
		}

		/// <summary>
		/// Turning multi-selection on clears SaveFile; turning it off leaves SaveFile as it was.
		/// </summary>
		public bool					MultiFileSelect
		{
			get
			{
				return m_multiFileSelect;
			}
			set
			{
				m_multiFileSelect			= value;

				MultiSelect					= value;

				if(m_multiFileSelect == true)
					m_saveFile				= false;
			}
		}

		public bool					SaveFile
		{
			get
			{
				return m_saveFile;
			}
			// Save mode forces single selection in both the flag and the ListView itself.
			set
			{
				m_saveFile					= value;

				if(m_saveFile == true)
				{
					m_multiFileSelect		= false;

					MultiSelect				= false;
				}
			}
		}

		public bool					ShowHidden
		{
			get
			{
				return m_showHidden;
			}
			// Only a real change rescans the current folder; CurrentDirectoryChanged is not
			// raised, and a scan exception reaches the caller.
			set
			{
				if(value != m_showHidden)
				{
					m_showHidden			= value;

					RefreshListView();

					if(m_selectedPathsChanged != null)
						m_selectedPathsChanged();
				}
			}
		}

		/// <summary>
		/// A new column always starts ascending; the same column flips order only when
		/// changeSortOrder is true. For example, clicking Size twice sorts ascending and then
		/// descending, and refreshes keep the order by passing false.
		/// </summary>
		public void					Sort(int columnIndex, bool changeSortOrder)
		{
			if(columnIndex == m_itemSorter.ColumnID)
			{
				if(changeSortOrder == true)
				{
					if(m_itemSorter.SortOrder == SortOrder.Ascending)
						m_itemSorter.SortOrder		= SortOrder.Descending;
					else
						m_itemSorter.SortOrder		= SortOrder.Ascending;
				}
			}
			else
			{
				m_itemSorter.ColumnID				= columnIndex;
				m_itemSorter.SortOrder				= SortOrder.Ascending;
			}

			Sort();
		}

		/// <summary>
		/// For a plain path the parent folder is listed, so "C:\Docs\" lists C:\Docs and a file
		/// path lists its folder. A root such as "C:\" has no parent name, so the root itself is
		/// listed.
		/// </summary>
		public void					UpdatePath(string path)
		{
			if(path.StartsWith("My Computer") == true)
				RefreshMyComputer();
			else if(path.StartsWith("Network") == true)
				RefreshNetwork();
			else if(NetworkBrowser.IsServer(path) == true)
				RefreshNetworkConnection(path);
			else
			{
				string				parentDirectory			= System.IO.Path.GetDirectoryName(path);

				if(String2.IsEmpty(parentDirectory))
					UpdateListView(path);
				else
					UpdateListView(parentDirectory);
			}
		}

		#endregion

		#region private event handlers

		private void				BrowserListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			Sort(e.Column, true);
		}

		private void				BrowserListView_ItemActivate(object sender, EventArgs e)
		{
			// Only the first selected item is acted on, even with multi-selection.
			if(SelectedItems.Count > 0)
			{
				BrowserListViewItem		item			= (BrowserListViewItem)SelectedItems[0];

				// Network items carry their network form in Tag, and a server there opens its
				// share list instead of a folder listing.
				if(item.Tag != null &&
					NetworkBrowser.IsServer(item.Tag.ToString()) == true)
					RefreshNetworkConnection(item.Tag.ToString());
				else
				{
					if(item.IsDirectory == true)
					{
						UpdateListView(item.FullName);

						if(m_folderEntered != null)
							m_folderEntered();
					}
					else if(m_fileSelected != null)
						m_fileSelected();
				}
			}
		}

		#endregion

		#region private refresh methods

		/// <summary>
		/// Empty input is ignored, and a path that is not rooted is rejected before any state
		/// changes. The current path is recorded before the scan, so a folder that fails to list
		/// still becomes CurrentDirectory. SelectedPathsChanged fires only when the scan succeeds,
		/// while CurrentDirectoryChanged fires in either case.
		/// </summary>
		private void				UpdateListView(string path)
		{
			if(String2.IsEmpty(path) == false)
			{
				if(Path2.IsPathRooted(path) == false)
				{
					CustomMessageForm.Show(String2.BuildString("Specified path is not rooted: ", path),
											"Error", MessageBoxButtons.OK,
											MessageBoxIcon.Hand);
					return;
				}

				m_previousDirectory		= m_currentDirectory;
				m_currentDirectory		= path;

				try
				{
					RefreshListView();

					if(m_selectedPathsChanged != null)
						m_selectedPathsChanged();
				}
				catch(Exception exception)
				{
					CustomMessageForm.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}

				if(m_currentDirectoryChanged != null)
					m_currentDirectoryChanged();
			}
		}

		/// <summary>
		/// Builds the complete item list before touching Items, so an exception during the scan
		/// leaves the old listing on screen.
		/// </summary>
		private void				RefreshListView()
		{
			List<ListViewItem>		items						= new List<ListViewItem>();
			Dictionary<ListViewItem, string>	shortcutPaths	= new Dictionary<ListViewItem, string>();
			string					searchPattern				= m_fileSearchPattern;

			if(m_directoriesOnly == true)
			{
				// Shortcuts are added to the pattern so links to folders can be shown in
				// folder-only mode.
				searchPattern										= String2.BuildString(m_fileSearchPattern, ";*.lnk");

				// The third argument is true exactly when ShowHidden is off.
				foreach(FileData data in Directory2.GetAllDatas(m_currentDirectory, searchPattern, m_showHidden == false))
				{
					if(data.IsDirectory == true)
						items.Add(new BrowserListViewItem(data.Path, data.IsDirectory, data.Size, data.LastWriteTime, data.IsDirectory == true ? 0 : 1));
					else if(String.Compare(System.IO.Path.GetExtension(data.Path), ".lnk", true) == 0)
					{
						IWshRuntimeLibrary.IWshShell		shell		= new IWshRuntimeLibrary.WshShellClass();
						IWshRuntimeLibrary.IWshShortcut		shortcut	= (IWshRuntimeLibrary.IWshShortcut) shell.CreateShortcut(data.Path);

						// A shortcut is listed only when its target folder exists. The item points
						// at the target path but is labelled with the shortcut's name without
						// ".lnk", and it uses the folder-shortcut image.
						if(Directory.Exists(shortcut.TargetPath) == true)
						{
							BrowserListViewItem	shortcutItem	= new BrowserListViewItem(shortcut.TargetPath, true, data.Size, data.LastWriteTime, 6, System.IO.Path.GetFileNameWithoutExtension(shortcut.FullName), true);
							shortcutPaths[shortcutItem]			= data.Path;
							items.Add(shortcutItem);
						}
					}
				}
			}
			else
			{
				bool				searchPatternAll					= m_fileSearchPattern == "*.*";
				string[]			searchPatternExtensions				= null;

				if(searchPatternAll == false)
				{
					// Turns the pattern into bare extensions for matching shortcut targets:
					// "*.TXT;*.log" becomes ".txt" and ".log".
					searchPatternExtensions							= m_fileSearchPattern.Split(';');

					for(int i = 0; i < searchPatternExtensions.Length; i++)
						searchPatternExtensions[i]					= searchPatternExtensions[i].ToLower().TrimStart('*');

					searchPattern									= String2.BuildString(m_fileSearchPattern, ";*.lnk");
				}

				foreach(FileData data in Directory2.GetAllDatas(m_currentDirectory, searchPattern, m_showHidden == false))
				{
					// Shortcuts are matched on extension without regard to case; a shortcut whose
					// target is neither an existing folder nor an existing file is dropped.
					if(String.Compare(System.IO.Path.GetExtension(data.Path), ".lnk", true) == 0)
					{
						IWshRuntimeLibrary.IWshShell		shell		= new IWshRuntimeLibrary.WshShellClass();
						IWshRuntimeLibrary.IWshShortcut		shortcut	= (IWshRuntimeLibrary.IWshShortcut) shell.CreateShortcut(data.Path);

						if(Directory.Exists(shortcut.TargetPath) == true)
						{
							BrowserListViewItem	shortcutItem	= new BrowserListViewItem(shortcut.TargetPath, true, data.Size, data.LastWriteTime, 6, System.IO.Path.GetFileNameWithoutExtension(shortcut.FullName), true);
							shortcutPaths[shortcutItem]			= data.Path;
							items.Add(shortcutItem);
						}
						else if(File.Exists(shortcut.TargetPath) == true)
						{
							bool		matchingExtension			= false;

							if(searchPatternAll == false)
							{
								string	targetExtension				= System.IO.Path.GetExtension(shortcut.TargetPath).ToLower();

								foreach(string searchPatternExtension in searchPatternExtensions)
								{
									if(targetExtension == searchPatternExtension)
									{
										matchingExtension			= true;
										break;
									}
								}
							}
							// A file shortcut passes if every file is shown or its target's
							// lower-cased extension equals one of the listed extensions, so a link
							// to "a.TXT" passes for "*.txt".
							if(matchingExtension == true || searchPatternAll == true)
							{
								BrowserListViewItem	shortcutItem	= new BrowserListViewItem(shortcut.TargetPath, false, data.Size, data.LastWriteTime, 7, System.IO.Path.GetFileNameWithoutExtension(shortcut.FullName), true);
								shortcutPaths[shortcutItem]			= data.Path;
								items.Add(shortcutItem);
							}
						}
					}
					else
						items.Add(new BrowserListViewItem(data.Path, data.IsDirectory, data.Size, data.LastWriteTime, data.IsDirectory == true ? 0 : 1));
				}
			}

			BeginUpdate();
		    Items.Clear();
			Items.AddRange(items.ToArray());
			m_shortcutPaths								= shortcutPaths;
            // Re-sorts by the current column without flipping the order; BeginUpdate and EndUpdate
            // keep the clear and refill to a single redraw.
            Sort(m_itemSorter.ColumnID, false);
			EndUpdate();
		}

		/// <summary>
		/// Drives that are not ready are skipped, and an exception from one drive is swallowed so
		/// the remaining drives are still listed.
		/// </summary>
		private void				RefreshMyComputer()
		{
			try
			{
				List<ListViewItem>	items					= new List<ListViewItem>();

				m_previousDirectory							= m_currentDirectory;
				m_currentDirectory							= "My Computer";

				foreach(DriveInfo driveInfo in DriveInfo.GetDrives())
				{
					try
					{
						if(driveInfo.IsReady == true)
						{
							string			 path			= Path2.EnsureTrailingPathSeparator(driveInfo.RootDirectory.FullName);
							DirectoryInfo	 root			= new DirectoryInfo(path);

							BrowserListViewItem
											 item			= new BrowserListViewItem(root.FullName, true, -1, root.LastWriteTime, -1);

							// A "/" root is labelled "Root" except in folder-only mode, where it
							// keeps the text set by the item's constructor.
							if(driveInfo.Name == "/")
							{
								if(DirectoriesOnly == false)
									item.Text				= "Root";
							}
							else
							{
								item.Text					= driveInfo.Name;

								if(DirectoriesOnly == true)
								{
									// In folder-only mode the trailing separator is dropped from
									// the label, so "C:\" shows as "C:".
									if(item.Text.EndsWith("\\") == true ||
										item.Text.EndsWith("/") == true)
										item.Text			= item.Text.Remove(item.Text.Length - 1);
								}
							}

							switch(driveInfo.DriveType)
							{
								case DriveType.CDRom:
									item.ImageIndex			= 3;
									break;
								case DriveType.Network:
									item.ImageIndex			= 4;

									// A network drive with a volume label shows it in brackets,
									// for example "Z:\ (Share)", except in folder-only mode.
									if(DirectoriesOnly == false &&
										String2.IsEmpty(driveInfo.VolumeLabel) == false)
										item.Text			= item.Text + String2.BuildString(" (", driveInfo.VolumeLabel, ")");

									break;
								default:
									item.ImageIndex			= 2;
									break;
							}

							items.Add(item);
	                    }
					}
					catch
					{
					}
				}

				BeginUpdate();
			    Items.Clear();
				Items.AddRange(items.ToArray());
                Sort(m_itemSorter.ColumnID, false);
				EndUpdate();

				if(m_selectedPathsChanged != null)
					m_selectedPathsChanged();
			}
			catch(Exception exception)
			{
				CustomMessageForm.Show(exception.Message, "Error",
										MessageBoxButtons.OK, MessageBoxIcon.Hand);
		    }

			if(m_currentDirectoryChanged != null)
				m_currentDirectoryChanged();
		}

		/// <summary>
		/// Lists the network connections as machine entries. Each item's Tag holds the
		/// NetworkBrowser.ToNetwork form that ItemActivate tests with IsServer, and its Name holds
		/// the raw connection string.
		/// </summary>
		private void				RefreshNetwork()
		{
			try
			{
				List<ListViewItem>	items					= new List<ListViewItem>();

				m_previousDirectory							= m_currentDirectory;
				m_currentDirectory							= "Network";

				ArrayList			connections				= NetworkBrowser.GetNetworkConnections();

				foreach(string connection in connections)
				{
					DirectoryInfo	directoryInfo			= new DirectoryInfo(connection);
					
					BrowserListViewItem
									item					= new BrowserListViewItem(directoryInfo.FullName, true, -1, directoryInfo.LastWriteTime, 5);
					item.Tag								= NetworkBrowser.ToNetwork(directoryInfo.ToString());
					item.Name								= connection;
					items.Add(item);
				}

				BeginUpdate();
			    Items.Clear();
				Items.AddRange(items.ToArray());
                Sort(m_itemSorter.ColumnID, false);
				EndUpdate();

				if(m_selectedPathsChanged != null)
					m_selectedPathsChanged();
			}
			catch(Exception exception)
			{
				CustomMessageForm.Show(exception.Message, "Error",
										MessageBoxButtons.OK, MessageBoxIcon.Hand);
		    }

			if(m_currentDirectoryChanged != null)
				m_currentDirectoryChanged();
		}

		/// <summary>
		/// Has no outer try, so an exception from GetNetworkFolders reaches the caller before any
		/// state other than the directory fields changes. A share that fails to load is traced and
		/// skipped, and SelectedPathsChanged is not raised here.
		/// </summary>
		private void				RefreshNetworkConnection(string path)
		{
			List<ListViewItem>	items						= new List<ListViewItem>();

			m_previousDirectory								= m_currentDirectory;
			m_currentDirectory								= path;

			ArrayList			networkFolders				= NetworkBrowser.GetNetworkFolders(path);

			foreach(string networkFolder in networkFolders)
			{
				try
				{
					DirectoryInfo	directoryInfo			= new DirectoryInfo(networkFolder);

					BrowserListViewItem	
									item					= new BrowserListViewItem(directoryInfo.FullName, true, -1, DateTime.MinValue, 0);
					item.Tag								= NetworkBrowser.ToNetwork(directoryInfo.ToString());
					item.Name								= item.Text;
					items.Add(item);
				}
				catch(Exception exception)
				{
					Trace2.WriteLine(String2.BuildString("Error getting directory info for network folder ", networkFolder, ": ", ExceptionUtils.ToString(exception)));
				}
			}

			BeginUpdate();
		    Items.Clear();
			Items.AddRange(items.ToArray());
            Sort(m_itemSorter.ColumnID, false);
			EndUpdate();

			if(m_currentDirectoryChanged != null)
				m_currentDirectoryChanged();
		}

		#endregion

		#region RefreshAction

		public class			RefreshAction : TelriRo.Applications.Commands.Action
		{
			private BrowserListView												m_listView;

			public				RefreshAction(BrowserListView listView)
			{
				Text															= "Refresh";

				m_listView														= listView;
			}

			protected override void			InnerExecute()
			{
				string path														= m_listView.CurrentDirectory;

				// The trailing separator makes UpdatePath list the folder itself rather than its
				// parent. "My Computer" and "Network" still match their prefixes with the
				// separator added.
				m_listView.UpdatePath(Path2.EnsureTrailingPathSeparator(path));
			}
		}

		#endregion

		#region RenameAction

		public class			RenameAction : TelriRo.Applications.Commands.Action
		{
			private BrowserListView												m_listView;

			public				RenameAction(BrowserListView listView)
			{
				Text															= "Rename";

				m_listView														= listView;
			}

			/// <summary>
			/// Runs only with exactly one item selected; the dialog checks each entered name
			/// through ValidateInput before it can return OK.
			/// </summary>
			protected override void			InnerExecute()
			{
				if(m_listView.SelectedItems.Count == 1)
				{
					BrowserListViewItem item									= (BrowserListViewItem) m_listView.SelectedItems[0];

					SimpleTextForm textForm										= new SimpleTextForm(ValidateInput);
					textForm.Text												= "Rename";
					textForm.LabelText											= "New Name";
					textForm.EditableText										= item.NameOnly;

					if(textForm.ShowDialog() == DialogResult.OK)
					{
						try
						{
							// The new name is placed in the current folder, so the item can be
							// renamed but not moved elsewhere.
							string newName										= Path2.Combine(m_listView.CurrentDirectory, textForm.EditableText);
							string shortcutPath;

							if(m_listView.m_shortcutPaths.TryGetValue(item, out shortcutPath) == true)
								File.Move(shortcutPath, String2.BuildString(newName, System.IO.Path.GetExtension(shortcutPath)));
							else if(item.IsDirectory == true)
								Directory.Move(item.FullName, newName);
							else
								File.Move(item.FullName, newName);
						}
						catch(Exception exception)
						{
							CustomMessageForm.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}

						// Reloads after OK whether or not the move succeeded, so the list shows
						// the real state on disk.
						string path												= m_listView.CurrentDirectory;

						m_listView.UpdatePath(Path2.EnsureTrailingPathSeparator(path));
					}
				}
			}

			/// <summary>
			/// Hides and disables the menu entry unless exactly one item is selected.
			/// </summary>
			protected override void			InnerUpdate()
			{
				Enabled															=
				Visible															= m_listView.SelectedItems.Count == 1;
			}

			private bool					ValidateInput(string directoryName)
			{
				return IsDirectoryNameValid(directoryName, m_listView.CurrentDirectory);
			}
		}

		#endregion

		#region DeleteAction

		public class			DeleteAction : TelriRo.Applications.Commands.Action
		{
			private BrowserListView												m_listView;

			public				DeleteAction(BrowserListView listView)
			{
				Text															= "Delete";

				m_listView														= listView;
			}

			/// <summary>
			/// One confirmation covers all selected items. A failure on one item is shown and the
			/// loop goes on to the rest. Directory.Delete without the recursive flag throws for a
			/// folder that is not empty, so such a folder is reported and kept.
			/// </summary>
			protected override void			InnerExecute()
			{
				if(m_listView.SelectedItems.Count > 0)
				{
					DialogResult dialogResult									= CustomMessageForm.Show("You are about to delete the selected items.", "Delete",
																						MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

					if(dialogResult == DialogResult.OK)
					{
						foreach(BrowserListViewItem item in m_listView.SelectedItems)
						{
							try
							{
								string shortcutPath;

								if(m_listView.m_shortcutPaths.TryGetValue(item, out shortcutPath) == true)
									File.Delete(shortcutPath);
								else if(item.IsDirectory == true)
									Directory.Delete(item.FullName);
								else
									File.Delete(item.FullName);
							}
							catch(Exception exception)
							{
								CustomMessageForm.Show(exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							}
						}

						string path												= m_listView.CurrentDirectory;

						m_listView.UpdatePath(Path2.EnsureTrailingPathSeparator(path));
					}
				}
			}

			protected override void			InnerUpdate()
			{
				Enabled															=
				Visible															= m_listView.SelectedItems.Count > 0;
			}
		}

		#endregion
	}
}
