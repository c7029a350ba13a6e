/*
 * List view that adds user-customisable columns, clipboard and drag-and-drop export of the
 * selection, batched selection changes and a saveable column layout. The first time column
 * definitions are needed, the columns present at that moment are cached by header text as the full
 * set of available columns. Later layouts, whether loaded from options, toggled from the header's
 * right-click menu or restored to defaults, are built from those cached headers. Selection changes
 * made in code go through BeginSelectionChange and EndSelectionChange, which set the
 * SelectionChanging flag and call OnSelectionChanged once at the end. A lazily built action menu
 * supplies both the right-click menu and the keyboard shortcuts handled in OnKeyDown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using TelriRo;
using TelriRo.Applications;
using TelriRo.Applications.Commands;
using TelriRo.Applications.Lists;
using LanneRia.Commands;
using LanneRia.CustomControls;
using LanneRia.Utils;

namespace LanneRia.Controls
{
	public class ListView2 : CustomListView, IListControl, IOptionsProvider
	{
		#region class HeaderControl
		
		/// <summary>
		/// Subclasses the parent list's native header window so that a right-click on the header
		/// shows a menu of column visibility toggles.
		/// </summary>
		protected internal class HeaderControl : NativeWindow
		{
			private const int WM_RBUTTONUP = 0x0205;
			
			private ListView2 m_parent;
			
			private ActionContextMenuStrip m_menuStrip;
			
			public HeaderControl( ListView2 parent )
			{
				m_parent = parent;
				
				// The header handle is requested with LVM_GETHEADER, passed straight to default
				// window processing.
				Message message = Message.Create( m_parent.Handle, api.common.LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero );
				m_parent.DefWndProc( ref message );
				
				IntPtr ptr = message.Result;
				
				// Mono answers no LVM_GETHEADER: its header is a control of its own, kept in the
				// ListView's header_control field.
				if ( ptr == IntPtr.Zero )
				{
					FieldInfo headerField = typeof( ListView ).GetField( "header_control", BindingFlags.Instance | BindingFlags.NonPublic );
					Control header = ( headerField != null ) ? headerField.GetValue( m_parent ) as Control : null;
					if ( header != null )
					{
						ptr = header.Handle;
					}
				}
				
				// If neither lookup finds a header, the zero handle is assigned.
				AssignHandle( ptr );
			}

			protected override void WndProc(ref Message m)
			{
				if ( m.Msg == WM_RBUTTONUP )
				{
					if ( m_parent.AllowColumnCustomization )
					{
						// Builds one toggle per available column, ordered by each column's cached
						// index, and marks it shown when a current column has the same text,
						// compared without regard to case.
						Dictionary< string, ColumnOrderPair > definitions = m_parent.GetAvailableColumnHeaderDefinitions();
						
						// The array is filled by cached index, which came from header.Index when
						// the cache was built, so positions 0 to Count-1 are each filled.
						ColumnHeader[] availableHeaders = new ColumnHeader[ definitions.Count ];
						foreach( ColumnOrderPair pair in definitions.Values )
						{
							availableHeaders[ pair.Index ] = pair.ColumnHeader;
						}
						
						ListViewColumnDefinition[] currentDefinition = m_parent.RetrieveColumnDefinitions();
						
						// The previous header menu is disposed before a new one replaces it, so at
						// most one is kept.
						if ( m_menuStrip != null )
						{
							m_menuStrip.Dispose();
						}
						
						ActionContextMenuStrip menuStrip = new ActionContextMenuStrip();
						m_menuStrip = menuStrip;
						bool found;
						foreach( ColumnHeader header in availableHeaders )
						{
							found = false;
							foreach( ListViewColumnDefinition columnDefinition in currentDefinition )
							{
								if ( String.Compare( columnDefinition.Text, header.Text, true ) == 0 )
								{
									found = true;
									break;
								}
							}
							
							// if found, then it is visible
							menuStrip.AddActionMenuItem( new ColumnViewToggle( header.Text, found, m_parent) );
						}
						
						menuStrip.Show( m_parent, m_parent.PointToClient( Cursor.Position ) );
					}
				}
				
				// The message is passed on in every case, so the header keeps its own right-click
				// handling.
				base.WndProc( ref m );
			}
		}
		#endregion
		
		#region Fields
		
		protected HeaderControl m_headerControl;
		
		private bool m_dragDropEnabled = false;
		
		/// <summary>
		/// True between BeginSelectionChange and EndSelectionChange; exposed as SelectionChanging.
		/// </summary>
		private bool m_selectionChanging = false;
		private bool m_allowMultipleSelections = false;
		
		/// <summary>
		/// Cache of every column available to this list, keyed by exact header text; filled on
		/// first use by GetAvailableColumnHeaderDefinitions and not rebuilt afterwards.
		/// </summary>
		private Dictionary< string, ColumnOrderPair > m_availableColumnHeaderDefinitions = null;
		/// <summary>
		/// Set by SetContextMenu, or lazily by GetContextMenu.
		/// </summary>
		private IActionContextMenu m_contextMenu = null;
		
		/// <summary>
		/// Rectangle.Empty means no drag is pending; otherwise it is the area around the
		/// left-button press that the mouse must leave to start a drag.
		/// </summary>
		private Rectangle m_dragBoxFromMouseDown = Rectangle.Empty;
		
		/// <summary>
		/// Trimmed from the end of exported rows and headers, which removes the separator left
		/// after the last cell and the final line break.
		/// </summary>
		private static char[] s_clipboardTrailingChars = new char[]{ ',', '\t', '\n', '\r' };
		
		private event ListViewColumnsChangedEventHandler m_columnsChanged;
		
		#endregion

		#region Constructor

		public ListView2()
		{
			DoubleClick += new EventHandler(ListView2_DoubleClick);
			KeyDown += new KeyEventHandler(ListView2_KeyDown);
			MouseDown += new MouseEventHandler(ListView2_MouseDown);
			MouseMove += new MouseEventHandler(ListView2_MouseMove);
			MouseUp += new MouseEventHandler(ListView2_MouseUp);
		}

		#endregion

		#region Public

		#region Properties
		
		public bool AllowColumnCustomization
		{
			get
			{
				return m_allowColumnCustomization;
			}
			set
			{
				m_allowColumnCustomization = value;
			}
		}
		
		public bool SelectionChanging
		{
			get
			{
				return m_selectionChanging;
			}
		}
		
		public bool MaintainSelection
		{
			get
			{
				return m_maintainSelection;
			}
			set
			{
				m_maintainSelection = value;
			}
		}
		
		public bool AllowMultipleSelections
		{
			get
			{
				return m_allowMultipleSelections;
			}
			set
			{
				m_allowMultipleSelections = value;
			}
		}
		
		public bool DragDropEnabled
		{
			get
			{
				return m_dragDropEnabled;
			}
			set
			{
				m_dragDropEnabled = value;
			}
		}
		
		private DragDropEffects m_allowedDragDropEffects = DragDropEffects.Copy;
		public DragDropEffects AllowedDragDropEffects
		{
			get
			{
				return m_allowedDragDropEffects;
			}
			set
			{
				m_allowedDragDropEffects = value;
			}
		}
		
		/// <summary>
		/// The getter reports only the column layout: sort column and order are always empty and
		/// None. A null value passed to the setter is ignored.
		/// </summary>
		public virtual ListViewOptions Options
		{
			get
			{
				ListViewOptions options = new ListViewOptions();
				
				options.ColumnDefinitions = RetrieveColumnDefinitions();
				
				options.SortColumnName = "";
				options.SortOrder = SortOrder.None;
				
				return options;
			}
			set
			{
				if ( value != null )
				{
					LoadColumnDefinitions( value.ColumnDefinitions );
				}
			}
		}
		
		public ListViewItem BottomItem
		{
			get
			{
				// The item under the point one pixel in from the left and one pixel above the
				// bottom of the client area, or null if nothing is there.
				return GetItemAt( 1, this.ClientRectangle.Bottom - 1 );
			}
		}

		#endregion

		#region Methods
		
		public string ToColumnNames()
		{
			return ToColumnNames( false );
		}
		
		/// <summary>
		/// Joins the column header texts with a comma or a tab. For columns Name and Size the built
		/// text is "Name,Size,", and trimming leaves "Name,Size". The trim also removes any
		/// trailing commas, tabs or line breaks in the last header text.
		/// </summary>
		public string ToColumnNames( bool tabSeparatedList )
		{
			char separator = tabSeparatedList ? '\t' : ',';
			
			StringBuilder selected = new StringBuilder();
			
			for( int i = 0; i < Columns.Count; i++ )
			{
				selected.Append( Columns[ i ].Text );
				selected.Append( separator );
			}
			
			return selected.ToString().TrimEnd( s_clipboardTrailingChars );
		}
		
		public virtual string ToClipboardString( bool tabSeparatedList, bool columnHeaders )
		{
			char separator = tabSeparatedList ? '\t' : ',';
			
			StringBuilder result = new StringBuilder();
			
			// When an application instance exists, a status is pushed here and popped after the
			// loop, and progress counts one step per selected item.
			ApplicationManager manager = ApplicationManager.GetBaseInstance();
			if ( manager != null )
			{
				manager.PushStatus( "Copying selection to clipboard..." );
				manager.StartProgress( SelectedItems.Count );
			}
			
			if ( columnHeaders )
			{
				result.Append( ToColumnNames( tabSeparatedList ) );
				result.AppendLine();
			}
			
			StringBuilder row = null;
			foreach( ListViewItem item in SelectedItems )
			{
				row = new StringBuilder();
				
				// With no columns only the item text is written. Otherwise there is one cell per
				// column, left empty where the item has fewer subitems.
				if( Columns.Count == 0 )
				{
					row.Append( item.Text );
				}
				else
				{
					for( int j = 0; j < Columns.Count; j++ )
					{
						if ( j < item.SubItems.Count )
						{
							row.Append( item.SubItems[ j ].Text );
						}
						row.Append( separator );
					}
				}
				
				// Trimming each row drops empty trailing cells along with their separators, so "a"
				// followed by two tabs becomes "a".
				result.Append( row.ToString().TrimEnd( s_clipboardTrailingChars ) );
				result.AppendLine();
				
				if ( manager != null )
				{
					manager.AdvanceProgress();
				}
			}
			
			if ( manager != null )
			{
				manager.FinishProgress();
				manager.PopStatus();
			}
			
			// The final trim removes the last line break.
			return result.ToString().TrimEnd( s_clipboardTrailingChars );
		}
		
		/// <summary>
		/// Selects exactly one item. An index past the end selects the last item, so index 9 in a
		/// 5-item list selects item 4; a negative index deselects every item. On an empty list
		/// nothing changes, but EndSelectionChange still runs.
		/// </summary>
		public void SetSelectedIndex( int index )
		{
			BeginSelectionChange();
			
			if ( Items.Count > 0 )
			{
				if ( index >= Items.Count )
				{
					index = Items.Count - 1;
				}
				if ( index >= 0 )
				{
					Items[ index ].Selected = true;
				}
				foreach( ListViewItem item in Items )
				{
					if ( item.Index != index )
					{
						item.Selected = false;
					}
				}
			}
			
			EndSelectionChange();
		}
		
		public void BeginSelectionChange()
		{
			m_selectionChanging = true;
		}
		
		/// <summary>
		/// Ends a batch: clears the flag, gives the control focus and calls OnSelectionChanged
		/// once.
		/// </summary>
		public void EndSelectionChange()
		{
			m_selectionChanging = false;
			
			Select();
			
			OnSelectionChanged();
		}
		
		public void SetContextMenu( IActionContextMenu contextMenu )
		{
			m_contextMenu = contextMenu;
		}
		
		/// <summary>
		/// Acts only when MaintainSelection is set. The first push stores the cached selection from
		/// ListViewUtils. Later pushes store it only when multiple selections are allowed;
		/// otherwise they store a plain object, which PopSelection treats as nothing to restore.
		/// </summary>
		public void PushSelection()
		{
			if ( this.m_maintainSelection )
			{
				if ( m_selectionStack.Count == 0 )
				{
					m_selectionStack.Push( ListViewUtils.UpdateCachedSelection( typeof( object ), this ) );
				}
				else
				{
					if ( m_allowMultipleSelections )
					{
						m_selectionStack.Push( ListViewUtils.UpdateCachedSelection( typeof( object ), this ) );
					}
					else
					{
						// don't save selection because only one thing can be selected at a time
						m_selectionStack.Push( new object() );
					}
				}
			}
		}
		
		/// <summary>
		/// Must be paired with an earlier PushSelection made while MaintainSelection was set, since
		/// popping an empty Stack throws. The stored array is sorted, and each item is selected
		/// exactly when its Tag is found in it by binary search. Every item must therefore have an
		/// IComparable tag, or an ArgumentException is thrown; EndSelectionChange runs in either
		/// case.
		/// </summary>
		public void PopSelection()
		{
			if ( this.m_maintainSelection )
			{
				System.Array selectedTags = ( m_selectionStack.Pop() as System.Array );
				
				if ( selectedTags != null )
				{
					BeginSelectionChange();
					
					try
					{
						System.Array.Sort( selectedTags );
					
						object tag;
						foreach( ListViewItem item in Items )
						{
							tag = item.Tag;
	
							if ( !( tag is IComparable ) )
							{
								throw new ArgumentException( "tag doesn't support IComparable", "tag" );
							}
						
							if ( System.Array.BinarySearch( selectedTags, tag ) >= 0 )
							{
								item.Selected = true;
							}
							else
							{
								item.Selected = false;
							}
						}
					
					}
					finally
					{
						EndSelectionChange();
					}
				}
			}
		}

		public void ToggleColumnVisible( string columnName, bool useDefaultLocation )
		{
			ToggleColumnVisible( new string[] { columnName }, useDefaultLocation );
		}

		/// <summary>
		/// Each name in turn is removed if it is shown or added if it is hidden, working on the
		/// result left by the previous name. Names are matched to shown columns without regard to
		/// case.
		/// </summary>
		public void ToggleColumnVisible( string[] columnNames, bool useDefaultLocation )
		{
			ListViewColumnDefinition[] columnDefinitions = RetrieveColumnDefinitions();
			
			List< ListViewColumnDefinition > columns;
			bool found;
			int removedIndex;
			Dictionary< string, ColumnOrderPair > definitions;
			
			foreach( string columnName in columnNames )
			{
				columns = new List< ListViewColumnDefinition >();
				
				found = false;
				removedIndex = -1;
				
				foreach( ListViewColumnDefinition column in columnDefinitions )
				{
					if ( String.Compare( column.Text, columnName, true ) == 0 )
					{
						found = true;
						removedIndex = column.Index;
					}
					else
					{
						columns.Add( column );
					}
				}
				
				// if not found, toggle it
				if ( !found )
				{
					// A name that is not shown must match a cache key exactly, or the dictionary
					// lookup throws.
					definitions = GetAvailableColumnHeaderDefinitions();
					
					ColumnOrderPair pair = definitions[ columnName ];
					
					ListViewColumnDefinition definition = new ListViewColumnDefinition();
					definition.Text = pair.ColumnHeader.Text;
					definition.Width = pair.ColumnHeader.Width;
					
					// Without the default location, or when the column's original index is past
					// the end, the column is appended. Otherwise it takes its original index and
					// later columns shift right: with A, B, C at 0, 1, 2 and D originally at 1, D
					// gets 1, B gets 2 and C gets 3.
					if ( !useDefaultLocation || pair.Index >= columns.Count )
					{
						definition.Index = columns.Count;
					}
					else
					{
						definition.Index = pair.Index;
						
						foreach( ListViewColumnDefinition column in columns )
						{
							if ( column.Index >= pair.Index )
							{
								++column.Index;
							}
						}
					}
					
					columns.Add( definition );
				}
				else
				{
					// Removing the column at index 1 from A, B, C moves C from 2 to 1.
					foreach( ListViewColumnDefinition column in columns )
					{
						// left-shift any columns that were after the removed column
						if ( column.Index > removedIndex )
						{
							--column.Index;
						}
					}
				}
				
				columnDefinitions = columns.ToArray();
			}
			
			LoadColumnDefinitions( columnDefinitions );
		}
		
		/// <summary>
		/// Snapshot of the shown columns' text, width and display position. The definitions are new
		/// objects, so changing them does not touch the columns.
		/// </summary>
		public ListViewColumnDefinition[] RetrieveColumnDefinitions()
		{
			List< ListViewColumnDefinition > columns = new List<ListViewColumnDefinition>();
			
			ListViewColumnDefinition definition;
			foreach( ColumnHeader header in Columns )
			{
				definition = new ListViewColumnDefinition();
				definition.Text = header.Text;
				definition.Width = header.Width;
				definition.Index = header.Index;
				
				columns.Add( definition );
			}
			
			return columns.ToArray();
		}
		
		public void LoadColumnDefinitions( ListViewColumnDefinition[] columnDefinitions )
		{
			// Fetched before the columns are cleared, because on the first call the cache is built
			// from the current columns and would throw once they are gone.
			Dictionary< string, ColumnOrderPair > definitions = GetAvailableColumnHeaderDefinitions();
			
			this.BeginUpdate();
			
			Columns.Clear();
			// remove any existing items (if this is being recalculated after having been set)
			Items.Clear();
			
			bool illegalState = false;
			if ( columnDefinitions.Length > 0 )
			{
				try
				{
					// Each definition places the cached header with its text at its Index, with
					// the stored width. Any exception, such as text missing from the cache or an
					// Index outside the array, falls back to the default layout below.
					ColumnHeader[] theList = new ColumnHeader[ columnDefinitions.Length ];
					ColumnOrderPair pair;
					foreach( ListViewColumnDefinition columnDefinition in columnDefinitions )
					{
						pair = definitions[ columnDefinition.Text ];
						pair.ColumnHeader.Width = columnDefinition.Width;
						theList[ columnDefinition.Index ] = pair.ColumnHeader;
					}
					Columns.AddRange( theList );
				}
				catch( Exception )
				{
					illegalState = true;
				}
			}
			
			// An empty definition list also gets the default layout: every available column in its
			// cached order.
			if ( columnDefinitions.Length == 0 || illegalState )
			{
				Dictionary< string, ColumnOrderPair > reindexedDefinitions = GetDefaultColumnHeaderDefinitions();
				
				ColumnHeader[] defaultHeaders = new ColumnHeader[ reindexedDefinitions.Count ];
				foreach( ColumnOrderPair pair in reindexedDefinitions.Values )
				{
					defaultHeaders[ pair.Index ] = pair.ColumnHeader;
				}
				
				Columns.AddRange( defaultHeaders );
			}
			
			// ColumnsChanged fires once per load, before EndUpdate.
			if ( m_columnsChanged != null )
			{
				m_columnsChanged();
			}
			
			this.EndUpdate();
		}

		public event ListViewColumnsChangedEventHandler ColumnsChanged
		{
			add
			{
				m_columnsChanged += value;
			}
			remove
			{
				m_columnsChanged -= value;
			}
		}

		/// <summary>
		/// Duplicate header texts make the first build throw, since Dictionary.Add rejects repeated
		/// keys.
		/// </summary>
		public Dictionary< string, ColumnOrderPair > GetAvailableColumnHeaderDefinitions()
		{
			if ( m_availableColumnHeaderDefinitions == null )
			{
				if ( Columns.Count == 0 )
				{
					throw new InvalidOperationException( "can not LoadColumnDefinitions for the first time if m_availableColumnHeaderDefinitions is null and this.Columns.Count is zero - there are no columns available." );
				}
				
				m_availableColumnHeaderDefinitions = new Dictionary<string, ColumnOrderPair>();
				
				foreach( ColumnHeader header in Columns )
				{
					m_availableColumnHeaderDefinitions.Add( header.Text, new ColumnOrderPair( header, header.Index ) );
				}
			}
			
			return m_availableColumnHeaderDefinitions;
		}
		
		/// <summary>
		/// Returns fresh pairs, so the cache's indices are left alone, with the indices compacted
		/// to their ranks: cached indices 0, 2 and 5 would become 0, 1 and 2.
		/// </summary>
		public Dictionary< string, ColumnOrderPair > GetDefaultColumnHeaderDefinitions()
		{
			Dictionary< string, ColumnOrderPair > headers = GetAvailableColumnHeaderDefinitions();
			
			Dictionary< string, ColumnOrderPair > reindexedDefinitions = new Dictionary<string, ColumnOrderPair>();
			List< int > headerIndicies = new List<int>();
			
			ColumnHeader header;
			ColumnOrderPair pair;
			foreach( ColumnOrderPair columnOrderPair in headers.Values )
			{
				header = columnOrderPair.ColumnHeader;
				pair = new ColumnOrderPair( columnOrderPair.ColumnHeader, columnOrderPair.Index );
				
				reindexedDefinitions.Add( header.Text, pair );
				headerIndicies.Add( pair.Index );
			}
			
			int[] indicies = headerIndicies.ToArray();
			Array.Sort<int>( indicies );
			
			foreach( ColumnOrderPair pair2 in reindexedDefinitions.Values )
			{
				pair2.Index = Array.IndexOf<int>( indicies, pair2.Index );
			}
			
			return reindexedDefinitions;
		}

		#region Feck!

		/// <summary>
		/// Despite what it sounds like, this inits the list view's selection
		/// in case the user jumps on straight away and tries to copy stuff they
		/// see, but don't actually see selected, without eventually noticing
		/// that there is no selection.
		/// </summary>
		public void InitSelection()
		{
			// Probes the diagonal points (2,2), (7,7) and so on up to (37,37), selects the first
			// item found, then focuses the list. If no probe hits an item, nothing changes.
			for ( int i = 2; i < 40; i += 5 )
			{
				ListViewItem item = GetItemAt( i, i );
				
				if ( item == null )
				{
					continue;
				}
				
				item.Selected = true;
				
				Select();
				
				break;
			}
		}

		#endregion
		
		/// <summary>
		/// Hands a message straight to default window processing, bypassing this control's WndProc.
		/// </summary>
		public void CallWndProc( ref Message message )
		{
			DefWndProc( ref message );
		}
		#endregion

		#region Protected

		/// <summary>
		/// Throws if a standard ContextMenuStrip or ContextMenu is also assigned. Otherwise it
		/// returns the menu given to SetContextMenu, or builds a default one with Copy and, for
		/// multi-select lists, Select All.
		/// </summary>
		protected virtual IActionContextMenu GetContextMenu()
		{
			if( ContextMenuStrip != null || ContextMenu != null )
			{
				throw new InvalidOperationException( "should not call ListView2.GetContextMenu() when also using .NET this.ContextMenuStrip or this.ContextMenu property. Pick one context menu method." );
			}
			
			if ( m_contextMenu == null )
			{
				// On MonoMacForceX11 a classic ActionContextMenu is built, elsewhere an
				// ActionContextMenuStrip; OnKeyDown and the mouse-up handler cast to ContextMenu
				// or ContextMenuStrip to match.
				bool isMono = Environment2.MonoMacForceX11;

				IActionContextMenu contextMenu;
				if ( isMono )
				{
					contextMenu = new ActionContextMenu();
				}
				else
				{
					contextMenu = new ActionContextMenuStrip();
				}
				contextMenu.AddActionMenuItem( new ListControlCopy( this ), TelriRo.Resources.TelriRoResources.GetIcon( "copy_16.ico" ).ToBitmap(), Keys.Control | Keys.C );
					
				// MultiSelect is read only when the menu is first built, so later changes do not
				// add or remove Select All.
				if ( this.MultiSelect )
				{
					contextMenu.AddActionMenuItem( new ListControlSelectAll( this ), Keys.Control | Keys.A );
				}
				
				m_contextMenu = contextMenu;
			}
			
			return m_contextMenu;
		}
		
		protected virtual void OnSelectionChanged()
		{
			
		}
		
		/// <summary>
		/// The header is subclassed each time a handle is created, so it follows the current
		/// handle.
		/// </summary>
		protected override void OnHandleCreated( EventArgs e )
		{
			m_headerControl = new HeaderControl( this );
			
			base.OnHandleCreated( e );
		}
		
		#endregion
		#endregion
		
		public int GetItemCount()
		{
			return Items.Count;
		}
		
		public int GetSelectedItemCount()
		{
			return SelectedItems.Count;
		}

		/// <summary>
		/// Drag and clipboard both carry tab-separated text of the selected rows, with a header
		/// row.
		/// </summary>
		public virtual object GetSelectionDataObject( bool dragDrop )
		{
			DataObject data = new DataObject();
			data.SetData( DataFormats.Text, ToClipboardString( true, true ) );
			return data;
		}

		public virtual string GetSelectionAsString()
		{
			return ToClipboardString( true, true );
		}
		
		public void SelectAll()
		{
			// this prevents selectionChanged events from firing for each item
			BeginSelectionChange();
			
			foreach( ListViewItem item in Items )
			{
				item.Selected = true;
			}
			
			// EndSelectionChange then focuses the list and calls OnSelectionChanged once for the
			// whole batch.
			EndSelectionChange();
		}
		
		/// <summary>
		/// Deselects inside BeginUpdate and EndUpdate rather than a selection batch, so
		/// OnSelectionChanged is not called.
		/// </summary>
		public void ClearSelection()
		{
			BeginUpdate();
			
			foreach( ListViewItem item in Items )
			{
				item.Selected = false;
			}
			
			EndUpdate();
		}
		public void LoadOptions( ApplicationOptions options )
		{
			// Options are stored per list under a key built from "ListView_" and the control's
			// Name. A stored option of another type makes the cast throw.
			ListOptions baseOptions = (ListOptions)options.GetOption( TelriRo.String2.BuildString( "ListView_", this.Name ) );
	
			if ( baseOptions != null )
			{
				Options = new ListViewOptions( baseOptions );
			}
		}
		
		public void SaveOptions( ApplicationOptions options )
		{
			// Saves the sort fields and column definitions as read through the Options getter.
			ListOptions baseOptions = new ListOptions();
			
			ListViewOptions currentOptions = Options;
			
			baseOptions.SortColumnName = currentOptions.SortColumnName;
			baseOptions.BaseSortOrder = currentOptions.BaseSortOrder;
			baseOptions.BaseColumnDefinitions = currentOptions.BaseColumnDefinitions;
			
			options.SetOption( TelriRo.String2.BuildString( "ListView_", this.Name ), baseOptions );
		}


		private void ListView2_DoubleClick( object sender, EventArgs e )
		{

		}

		private void ListView2_KeyDown( object sender, KeyEventArgs e )
		{

		}

		protected override void OnKeyDown( KeyEventArgs e )
		{
			// Every key with a code first goes to the shortcut keys of the menu from
			// GetContextMenu, which builds the default menu if none is set and throws if a
			// standard context menu is assigned. Default key handling runs only when no shortcut
			// ran.
			bool actionPerformed = false;
			
			// check for keyboard shortcuts first (note ctrl-c)
			if( e.KeyCode != Keys.None )
			{
				bool isMono = Environment2.MonoMacForceX11;
				
				if( isMono )
				{
					ContextMenu monoContextMenu = GetContextMenu() as ContextMenu;
					
					if( monoContextMenu != null )
					{
						actionPerformed = ShortcutUtils.ExecuteShortcut( monoContextMenu.MenuItems, ShortcutUtils.FromKeyEventArgs( e ) );
					}
				}
				else
				{
					ContextMenuStrip contextMenuStrip = GetContextMenu() as ContextMenuStrip;
					
					if( contextMenuStrip != null )
					{
						actionPerformed = ShortcutUtils.ExecuteShortcut( contextMenuStrip.Items, e.KeyData );
					}
				}
			}
			
			if( !actionPerformed )
			{
				base.OnKeyDown( e );
			}
		}
		
		private void ListView2_MouseDown( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Left && m_dragDropEnabled )
			{
				// Remember the point where the mouse down occurred. The DragSize indicates
				// the size that the mouse can move before a drag event should be started.                
				Size dragSize = SystemInformation.DragSize;

				// Create a rectangle using the DragSize, with the mouse position being
				// at the center of the rectangle.
				m_dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2),
																	e.Y - (dragSize.Height / 2)), dragSize );
			}
		}
		
		private void ListView2_MouseMove( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Left && m_dragDropEnabled )
			{
				// If the mouse moves outside the rectangle, start the drag.
				if( ( m_dragBoxFromMouseDown != Rectangle.Empty ) && !m_dragBoxFromMouseDown.Contains( e.X, e.Y ) )
				{
					// The selection is exported as a DataObject; a subclass that returns any other
					// type skips the drag.
					DataObject data = GetSelectionDataObject( true ) as DataObject;
					
					if( data != null )
					{
						// Proceed with the drag and drop, passing in the list item.
						DoDragDrop( data, m_allowedDragDropEffects );
					}
				}
			}
		}
		
		private void ListView2_MouseUp( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Left )
			{
				// Releasing the left button ends any pending drag.
				m_dragBoxFromMouseDown = Rectangle.Empty;
			}
			
			if( e.Button == MouseButtons.Right )
			{
				bool isMono = Environment2.MonoMacForceX11;

				if ( isMono )
				{
					ContextMenu mono = GetContextMenu() as ContextMenu;
					if ( mono != null )
					{
						// The classic menu is shown at the client point, relative to this control.
						mono.Show( this, e.Location );
					}
				}
				else
				{
					ContextMenuStrip contextMenuStrip = GetContextMenu() as ContextMenuStrip;
					
					if( contextMenuStrip != null )
					{
						// LVIs are in client co-ordinates, so convert to screen...
						contextMenuStrip.Show( PointToScreen( e.Location ) );
					}
				}
			}
		}
		
		private bool m_allowColumnCustomization = true;
		private bool m_maintainSelection = true;
		
		/// <summary>
		/// Holds one entry for each PushSelection not yet popped.
		/// </summary>
		private System.Collections.Stack m_selectionStack = new System.Collections.Stack();
	}
}
