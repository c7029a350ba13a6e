/*
 * List box that copies its selection as text, one item per line, and offers Copy (Ctrl+C) and
 * Select All (Ctrl+A) through a context menu opened by right-click or fired by those keys.
 * GetContextMenu builds that menu once and caches it, unless SetContextMenu supplied one first.
 * TelriRo.Environment2.MonoMacForceX11 picks ActionContextMenu or ActionContextMenuStrip, and
 * OnKeyDown and the mouse-up handler read the same flag to choose which menu type to cast to.
 */
using System;
using System.Windows.Forms;
using System.Text;
using TelriRo.Applications.Commands;
using TelriRo.Applications.Lists;
using LanneRia.Commands;

namespace LanneRia.Controls
{
	/// <summary>
	/// Summary description for List_Box2.
	/// </summary>
	public class ListBox2 : LanneRia.CustomControls.CustomListBox, IListControl
	{
		private IActionContextMenu m_contextMenu;

		public ListBox2()
		{
			MouseUp += new MouseEventHandler( ListBox2_MouseUp );
			SelectionMode = SelectionMode.One;
		}

		public void SetContextMenu( IActionContextMenu contextMenu )
		{
			m_contextMenu = contextMenu;
		}

		public object GetItemAt( int y )
		{
			int index = GetIndexAt( y );
			if ( index < 0 )
			{
				return null;
			}
			return Items[ index ];
		}

		public int GetIndexAt( int y )
		{
			// Treats every row as GetMaxItemHeight tall, adding the truncated quotient to
			// TopIndex: TopIndex 5, height 16 and y 40 give 5 + 2 = 7. Only an index past the end
			// maps to -1.
			int index = TopIndex + y / GetMaxItemHeight();
			if ( index >= Items.Count )
			{
				return -1;
			}
			return index;
		}

		public int VisibleItemCount()
		{
			// Integer division drops a partly shown row: a 100-pixel-tall control with 16-pixel
			// items gives 6.
			return ( Bottom - Top ) / GetMaxItemHeight();
		}

		public void EnsureVisible( int index )
		{
			int visibleCount = VisibleItemCount();
			if ( index < TopIndex )
			{
				TopIndex = index;
			}
			else if ( index >= TopIndex + visibleCount )
			{
				// Scrolls just far enough for index to become the last full row: TopIndex 0, 6
				// visible rows and index 8 give TopIndex 3, showing rows 3 to 8.
				TopIndex = index - visibleCount + 1;
			}
		}

		int IListControl.GetItemCount()
		{
			return Items.Count;
		}

		int IListControl.GetSelectedItemCount()
		{
			return SelectedItems.Count;
		}

		public void SelectAll()
		{
			BeginUpdate();
			for ( int i = 0; i < Items.Count; i++ )
			{
				try
				{
					SetSelected( i, true );
				}
				catch ( ArgumentOutOfRangeException )
				{
				}
			}
			EndUpdate();
		}

		public virtual object GetSelectionDataObject( bool dragDrop )
		{
			System.Windows.Forms.DataObject dataObj = new System.Windows.Forms.DataObject();
			dataObj.SetData( System.Windows.Forms.DataFormats.Text, GetSelectionAsString() );
			return dataObj;
		}

		public virtual string GetSelectionAsString()
		{
			StringBuilder sb = new StringBuilder();

			foreach ( object item in SelectedItems )
			{
				// Each item is followed by a line break, so the text ends with one; an empty
				// selection gives an empty string.
				sb.Append( item.ToString() );
				sb.AppendLine();
			}

			return sb.ToString();
		}

		public void ClearSelection()
		{
			BeginUpdate();
			ClearSelected();
			EndUpdate();
		}

		// Tell sub-classes what to use for a context menu.
		protected virtual IActionContextMenu GetContextMenu()
		{
			if ( ( ContextMenuStrip != null ) || ( ContextMenu != null ) )
				throw new InvalidOperationException( "should not call ListBox2.GetContextMenu() when also using .NET this.ContextMenuStrip or this.ContextMenu property. Pick one context menu method." );

			// Built on first need and cached, so later calls, including one per key press, reuse
			// the same menu.
			if ( m_contextMenu == null )
			{
				bool forceX11 = TelriRo.Environment2.MonoMacForceX11;

				IActionContextMenu cm;

				if ( forceX11 )
				{
					cm = new ActionContextMenu();
				}
				else
				{
					cm = new ActionContextMenuStrip();
				}

				cm.AddActionMenuItem( new ListControlCopy( this ), TelriRo.Resources.TelriRoResources.GetIcon( "copy_16.ico" ).ToBitmap(), Keys.C | Keys.Control );
				cm.AddActionMenuItem( new ListControlSelectAll( this ), Keys.A | Keys.Control );
				m_contextMenu = cm;
			}
			return m_contextMenu;
		}

		protected override void OnKeyDown( KeyEventArgs e )
		{
			bool handled = false;

			if ( e.KeyCode != 0 )
			{
				bool forceX11 = TelriRo.Environment2.MonoMacForceX11;

				if ( forceX11 )
				{
					// If the menu is not of the type the flag implies, the cast gives null,
					// handled stays false and the key goes to base.OnKeyDown.
					ContextMenu c = GetContextMenu() as ContextMenu;
					if ( c != null )
						handled = LanneRia.Utils.ShortcutUtils.ExecuteShortcut( c.MenuItems, LanneRia.Utils.ShortcutUtils.FromKeyEventArgs( e ) );
				}
				else
				{
					ContextMenuStrip cms = GetContextMenu() as ContextMenuStrip;
					if ( cms != null )
						handled = LanneRia.Utils.ShortcutUtils.ExecuteShortcut( cms.Items, e.KeyData );
				}
			}

			// Handled keeps Mono's list box from also taking the key as a search letter (Ctrl+C
			// would also select the next item that starts with C).
			if ( !handled )
				base.OnKeyDown( e );
			else
				e.Handled = true;
		}

		private void ListBox2_MouseUp( object sender, MouseEventArgs e )
		{
			if ( e.Button == MouseButtons.Right )
			{
				bool forceX11 = TelriRo.Environment2.MonoMacForceX11;

				if ( forceX11 )
				{
					ContextMenu c = GetContextMenu() as ContextMenu;
					if ( c != null )
						c.Show( this, e.Location );
				}
				else
				{
					ContextMenuStrip cms = GetContextMenu() as ContextMenuStrip;
					// ContextMenu.Show takes a point relative to this control, while
					// ContextMenuStrip.Show with one Point takes screen coordinates, so only this
					// branch converts.
					if ( cms != null )
						cms.Show( this.PointToScreen( e.Location ) );
				}
			}
		}
	}
}
