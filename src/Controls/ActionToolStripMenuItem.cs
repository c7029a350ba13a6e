/*
 * Menu item that mirrors an Action's text, checked, visible and enabled state and queues that
 * action when clicked. When built with text only it acts as a submenu whose visibility follows its
 * children. State is copied from the action at construction and again on each Update. Opening a
 * drop-down updates every direct child that is one of these items, then OnDropDownOpened hides
 * separators left at either end or doubled. Hovering posts the action's description, or the item
 * text, to the status manager, and leaving clears it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using TelriRo.Applications.Commands;
using TelriRo.Applications.Status;
using TelriRo.Applications;
using Action = TelriRo.Applications.Commands.Action;

namespace LanneRia.Controls
{
	public class ActionToolStripMenuItem : ToolStripMenuItem, IActionMenuItem
	{
		/// <summary>
		/// Null for text-only items; Update, OnClick and OnMouseEnter each branch on whether it is
		/// set.
		/// </summary>
		private Action m_action;
		
		public ActionToolStripMenuItem()
			: this( "" )
		{

		}

		public ActionToolStripMenuItem( string text )
		{
			this.Text = text;
			
			// Every constructor chains here, so each item refreshes its own children before its
			// drop-down shows.
			DropDownOpening += new EventHandler( ActionToolStripMenuItem_DropDownOpening );
		}

		public ActionToolStripMenuItem( Action action )
			: this( action.Text )
		{
			// Initial state is a snapshot; it changes again only when Update copies it from the
			// action.
			this.Checked = action.Checked;
			this.Visible = action.Visible;
			this.Enabled = action.Enabled;
			m_action = action;
		}

		public ActionToolStripMenuItem( Action action, Image image ) : this( action )
		{
			Image = image;
		}
		
		public IActionMenuItem AddActionMenuItem( string text )
		{
			ActionToolStripMenuItem menuItem = new ActionToolStripMenuItem( text );
			
			DropDownItems.Add( menuItem );
			
			return menuItem;
		}
		
		public IActionMenuItem AddActionMenuItem( Action action )
		{
			// A null image and Keys.None mean "leave the default", as the four-argument overload
			// checks before applying them.
			return AddActionMenuItem( action, null, Keys.None );
		}
		
		public IActionMenuItem AddActionMenuItem( Action action, Image image )
		{
			return AddActionMenuItem( action, image, Keys.None );
		}

		public IActionMenuItem AddActionMenuItem( Action action, Keys shortcutKeys )
		{
			return AddActionMenuItem( action, null, shortcutKeys );
		}

		public IActionMenuItem AddActionMenuItem( Action action, Image image, Keys shortcutKeys )
		{
			ActionToolStripMenuItem menuItem = new ActionToolStripMenuItem( action );
			
			if ( image != null )
			{
				menuItem.Image = image;
			}
			if ( shortcutKeys != Keys.None )
			{
				menuItem.ShortcutKeys = shortcutKeys;
			}

			DropDownItems.Add( menuItem );
			
			return menuItem;
		}

		public void AddSeparator()
		{
			DropDownItems.Add( new ToolStripSeparator() );
		}
		
		public void AddItem( IActionMenuItem item )
		{
			// Only ToolStripItem implementations can be hosted; a null item also fails the cast
			// and throws.
			ToolStripItem toolStripItem = item as ToolStripItem;
			if ( toolStripItem == null )
			{
				throw new ArgumentException( "item is not of type ToolStripItem", "item" );
			}
			
			DropDownItems.Add( toolStripItem );
		}
		
		public void ClearItems()
		{
			DropDownItems.Clear();
		}

		public int GetItemCount()
		{
			return DropDownItems.Count;
		}

		public void AddToolStripItem( ToolStripItem item )
		{
			DropDownItems.Add( item );
		}

		public void Update()
		{
			if ( m_action != null )
			{
				// The action recomputes its own state first, so the values copied below are
				// current.
				m_action.Update();

				this.Text = m_action.Text;
				this.Checked = m_action.Checked;
				this.Visible = m_action.Visible;
				this.Enabled = m_action.Enabled;
			}
			else
			{
				// A text-only item is shown only if some child is visible. Child action items are
				// updated in order until the first visible one is found, and the loop stops there,
				// so later children are not updated here. Other items, separators included, count
				// by their current Visible value.
				bool show = false;
				foreach( ToolStripItem baseItem in DropDownItems )
				{
					ActionToolStripMenuItem item = baseItem as ActionToolStripMenuItem;

					if ( item != null && item.m_action != null )
					{
						item.Update();

						if ( !item.m_action.Visible )
						{
							continue;
						}
						else
						{
							show = true;
							break;
						}
					}
					else
					{
						if ( baseItem.Visible )
						{
							show = true;
							break;
						}
					}
				}
				
				this.Visible = show;
			}
			
            // Whether shortcut keys are displayed follows the application setting when an
            // application instance exists.
            ApplicationManager instance = ApplicationManager.GetBaseInstance();
            if ( instance != null )
            {
                ShowShortcutKeys = instance.KeyboardShortcuts;
            }
		}

		private void ActionToolStripMenuItem_DropDownOpening( object sender, EventArgs e )
		{
			// Only direct children are refreshed; deeper levels refresh when their own drop-down
			// opens.
			foreach( ToolStripItem item in this.DropDownItems )
			{
				ActionToolStripMenuItem aItem = item as ActionToolStripMenuItem;
				
				if( aItem != null )
				{
					aItem.Update();
				}
			}
		}

		protected override void OnDropDownOpened( EventArgs e )
		{
			// fix separators - remove them if both neighbours are hidden or if two adjacent ones are visible
			List< ToolStripItem > visibleAndSeparators = new List<ToolStripItem>();
            
			// Visible items and every separator, hidden or not, form the sequence that is checked
			// below.
			foreach( ToolStripItem item in DropDownItems )
			{
				if ( item.Visible || item is ToolStripSeparator )
				{
					visibleAndSeparators.Add( item );
				}
			}

			for ( int i = 0; i < visibleAndSeparators.Count; ++i )
			{
				if ( visibleAndSeparators[ i ] is ToolStripSeparator )
				{
					// A separator stays visible only if it is not first, some non-separator
					// follows it, and the entry before it is not a separator. For [A, sep, sep, B]
					// the first separator shows and the second hides; for [sep, A] or [A, sep] the
					// separator hides.
					visibleAndSeparators[ i ].Visible = ( i > 0 && visibleAndSeparators.FindIndex( i, delegate( ToolStripItem item ) { return !( item is ToolStripSeparator ); } ) >= 0 && !( visibleAndSeparators[ i - 1 ] is ToolStripSeparator ) );
				}
			}
			
			// continue with default behaviour
			base.OnDropDownOpened( e );
		}

		/// <summary>
		/// Clicking enqueues the action on ActionQueue rather than running it here, and only when
		/// it is visible and enabled; base click handling runs either way.
		/// </summary>
		protected override void OnClick( EventArgs e )
		{
			if( m_action != null && m_action.Visible && m_action.Enabled )
			{
				ActionQueue.GetInstance().Enqueue( m_action );
			}
			
			base.OnClick( e );
		}
		
		protected override void OnMouseEnter( EventArgs e )
		{
			if ( m_action != null )
			{
				StatusManager.GetInstance().UpdateStatus( m_action.Description );
			}
			else
			{
				StatusManager.GetInstance().UpdateStatus( this.Text );
			}
			
			base.OnMouseEnter( e );
		}
		
		protected override void OnMouseLeave( EventArgs e )
		{
			// Leaving the item clears the status text set on enter.
			StatusManager.GetInstance().UpdateStatus( "" );
			
			base.OnMouseLeave( e );
		}

		public Action Action
		{
			get
			{
				return this.m_action;
			}
		}
	}
}
