/*
 * Provides a two-list picker that moves string items between an unselected list on the left and a
 * selected list on the right. Items move by double-click, Space, the add and remove buttons, or
 * drag and drop. Within an unsorted list they can be reordered by the move buttons or by dragging.
 * Both list views share one set of handlers, which tell them apart by comparing control Name
 * values. A drag packs the source list's name and the dragged texts into a newline-separated
 * string; DragOver turns the mouse position into m_dropIndex and places an arrow indicator, and
 * DragDrop then reads m_dropIndex, so a drop relies on an earlier DragOver. The move buttons read
 * the add and remove buttons' Enabled flags to tell which list is active, and SubsetChanged is
 * raised after each drop, transfer and reorder.
 */
#region Imports

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using LanneRia.Controls.ExtendedListView;
using LanneRia.CustomControls;
using System.Collections.Generic;
using System.Text;
using TelriRo.Collections.Specialized;
using TelriRo.Drawing;
using TelriRo.Resources;
using TelriRo;

#endregion

namespace LanneRia.Controls
{
	#region SubsetControl

	public class SubsetControl : CustomUserControl
	{
		#region Delegates

		/// <summary>
		/// Raised with no arguments after a drop, after items are transferred between the lists,
		/// and after a move up or down.
		/// </summary>
		public event SubsetChangedDelegate SubsetChanged;

		#endregion
		
		#region Fields

		/// <summary>
		/// Insertion index worked out by SubsetControlDragOver and read by SubsetControlDragDrop.
		/// It starts at -1, which makes an unsorted receiver ignore a drop until a DragOver has set
		/// it. DragOver never updates it for a sorted list.
		/// </summary>
		private int              m_dropIndex = -1;

		/// <summary>
		/// When true, the list is kept in ascending order by column 0. Move up and down and drop
		/// positioning are then turned off for that list.
		/// </summary>
		private bool			 m_sortSelectedItems;
		private bool			 m_sortUnselectedItems;

		/// <summary>
		/// Design-time indicator locations, used as the row-zero point that DragOver offsets by
		/// whole item heights.
		/// </summary>
		private	Point			 m_originalSelectedPosition;
		private	Point			 m_originalUnselectedPosition;

		private CustomButton						m_moveDownButton;
		private CustomButton						m_moveUpButton;
		private CustomButton						m_addButton;
		private CustomButton						m_removeButton;
		private CustomLabel							m_unselectedLabel;
		private CustomLabel							m_selectedLabel;
		private CustomPictureBox					m_unselectedIndicator;
		private CustomPictureBox					m_selectedIndicator;
		private ExtendedListView.ExtendedListView	m_unselectedListView;
		private ExtendedListView.ExtendedListView	m_selectedListView;
		private ExtendedColumnHeader				m_unselectedColumn;
		private ExtendedColumnHeader				m_selectedColumn;
		private CustomPanel							m_subsetControlPanel;
		private BalloonToolTip						m_toolTip;
		private System.ComponentModel.Container		components;

		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// Creates the child controls, hooks the same drag, key and double-click handlers onto both
		/// lists, and loads the button and indicator images.
		/// </summary>
		public SubsetControl( )
		{
			InitializeComponent( );

			// Setup events.
			m_unselectedListView.AllowedDragDropEffects	= DragDropEffects.Copy;
			// Both lists get identical handlers, so every handler below decides which list it
			// serves by comparing the sender's Name with m_selectedListView.Name.
			m_unselectedListView.DragDropEnabled		= true;
			m_unselectedListView.DragDrop				+= new DragEventHandler( SubsetControlDragDrop );
			m_unselectedListView.DragEnter				+= new DragEventHandler( SubsetControlDragEnter );
			m_unselectedListView.ItemDrag				+= new ItemDragEventHandler( SubsetControlItemDrag );
			m_unselectedListView.DragLeave				+= new EventHandler( SubsetControlDragLeave );
			m_unselectedListView.DragOver				+= new DragEventHandler( SubsetControlDragOver );

			m_selectedListView.AllowedDragDropEffects	= DragDropEffects.Copy;
			m_selectedListView.DragDropEnabled			= true;
			m_selectedListView.DragDrop					+= new DragEventHandler( SubsetControlDragDrop );
			m_selectedListView.DragEnter				+= new DragEventHandler( SubsetControlDragEnter );
			m_selectedListView.ItemDrag					+= new ItemDragEventHandler( SubsetControlItemDrag );
			m_selectedListView.DragLeave				+= new EventHandler( SubsetControlDragLeave );
			m_selectedListView.DragOver					+= new DragEventHandler( SubsetControlDragOver );

			// Magenta pixels in the icon bitmaps are made transparent, so only the arrow shape
			// shows over the panel.
			Bitmap selectedIndicatorImage				= TelriRoResources.GetIcon( "browseNext.ico" ).ToBitmap();
			selectedIndicatorImage.MakeTransparent		( Color.Magenta );
			m_selectedIndicator.Image					= selectedIndicatorImage;
			// Captured here, after InitializeComponent has placed the indicator, so DragOver can
			// offset from this fixed base.
			m_originalSelectedPosition					= m_selectedIndicator.Location;

			Bitmap unselectedIndicatorImage				= TelriRoResources.GetIcon( "browseBack.ico" ).ToBitmap();
			unselectedIndicatorImage.MakeTransparent	( Color.Magenta );
			m_unselectedIndicator.Image					= unselectedIndicatorImage;
			m_originalUnselectedPosition				= m_unselectedIndicator.Location;

			m_addButton.Image							= IconUtils.PreprocessSmallIcon( TelriRoResources.GetIcon( "forwd_16.ico" ) ).ToBitmap();
			m_removeButton.Image						= IconUtils.PreprocessSmallIcon( TelriRoResources.GetIcon( "back_16.ico" ) ).ToBitmap();
			m_moveUpButton.Image						= IconUtils.PreprocessSmallIcon( TelriRoResources.GetIcon( "up_16.ico" ) ).ToBitmap();
			m_moveDownButton.Image						= IconUtils.PreprocessSmallIcon( TelriRoResources.GetIcon( "down_16.ico" ) ).ToBitmap();
			// Buttons start disabled. SubsetControlEnableButtons turns them on once a list gets
			// focus, a left click or a selection change.
			m_addButton.Enabled							= false;
			m_removeButton.Enabled						= false;
			m_moveUpButton.Enabled						= false;
			m_moveDownButton.Enabled					= false;

			m_toolTip									= new BalloonToolTip( );
			this.Load									+= SubsetControl2_Load;
			this.SizeChanged							+= SubsetControl_SizeChanged;

			m_selectedListView.KeyDown					+= new KeyEventHandler(m_selectedListView_KeyDown);
			m_unselectedListView.KeyDown				+= new KeyEventHandler(m_unselectedListView_KeyDown);

			m_selectedListView.DoubleClick				+= new EventHandler(m_selectedListView_DoubleClick);
			m_unselectedListView.DoubleClick			+= new EventHandler(m_unselectedListView_DoubleClick);
		}

		/// <summary>
		/// The SelectedItems and UnselectedItems setters do not sort. Sorting again here orders any
		/// items assigned before the control loads.
		/// </summary>
		private void SubsetControl2_Load(object sender, EventArgs e)
		{
			if( m_sortSelectedItems )
			{
				m_selectedListView.BeginUpdate	( );
				m_selectedListView.SortColumn	( 0, SortOrder.Ascending );
				m_selectedListView.EndUpdate	( );
			}

			if( m_sortUnselectedItems )
			{
				m_unselectedListView.BeginUpdate();
				m_unselectedListView.SortColumn	( 0, SortOrder.Ascending );
				m_unselectedListView.EndUpdate	( );
			}
		}

		#endregion
		
		#region Properties
		
		/// <summary>
		/// Returns the selected list's item texts in display order; an empty list gives an empty
		/// array.
		/// </summary>
		public string[] SelectedItems
		{
			get
			{
				StringCollection2 selectedItems = new StringCollection2	( );

				foreach( ExtendedListViewItem selectedItem in m_selectedListView.Items )
				{
					selectedItems.Add( selectedItem.Text );
				}

				return selectedItems.ToArray( );
			}
			// Replaces the whole list with the given strings, in the given order and without
			// sorting. Each item gets the window colours from CustomControlManager's options.
			set
			{
				m_selectedListView.BeginUpdate	( );
				m_selectedListView.Items.Clear	( );

				CustomControlManager ccm = CustomControlManager.GetInstance( );

				foreach( string item in value	)
				{
					ExtendedListViewItem extendedListViewItem	= m_selectedListView.Items.Add( item );
					extendedListViewItem.BackColor				= ccm.CustomControlOptions.WindowColor;
					extendedListViewItem.ForeColor				= ccm.CustomControlOptions.WindowTextColor;
				}

				m_selectedListView.EndUpdate	( );
			}
		}
		
		/// <summary>
		/// Same as SelectedItems, but reads and replaces the left-hand, unselected list.
		/// </summary>
		public string[] UnselectedItems
		{
			get
			{
				StringCollection2 unselectedItems = new StringCollection2	( );

				foreach( ExtendedListViewItem unselectedItem in m_unselectedListView.Items )
				{
					unselectedItems.Add( unselectedItem.Text );
				}

				return unselectedItems.ToArray( );
			}
			set
			{
				m_unselectedListView.BeginUpdate	( );
				m_unselectedListView.Items.Clear	( );

				CustomControlManager ccm = CustomControlManager.GetInstance( );

				foreach( string item in value	)
				{
					ExtendedListViewItem extendedListViewItem	= m_unselectedListView.Items.Add( item );
					extendedListViewItem.BackColor				= ccm.CustomControlOptions.WindowColor;
					extendedListViewItem.ForeColor				= ccm.CustomControlOptions.WindowTextColor;
				}

				m_unselectedListView.EndUpdate	( );
			}
		}

		/// <summary>
		/// Turning sorting on sorts the list at once. Turning it off leaves the current order as it
		/// is.
		/// </summary>
		public bool SortSelectedItems
		{
			get { return m_sortSelectedItems; }
			set
			{
				if( m_sortSelectedItems != value )
				{
					m_sortSelectedItems = value;

					if( m_sortSelectedItems )
					{
						m_selectedListView.BeginUpdate	( );
						m_selectedListView.SortColumn	( 0, SortOrder.Ascending );
						m_selectedListView.EndUpdate	( );
					}
				}

				// The move buttons stay visible while at least one list is unsorted. They are
				// hidden only when both lists are sorted.
				m_moveUpButton.Visible		= ( !m_sortSelectedItems || !m_sortUnselectedItems );
				m_moveDownButton.Visible	= ( !m_sortSelectedItems || !m_sortUnselectedItems );
			}
		}

		public bool SortUnselectedItems
		{
			get { return m_sortUnselectedItems; }
			set
			{
				if( m_sortUnselectedItems != value )
				{
					m_sortUnselectedItems = value;

					if( m_sortUnselectedItems )
					{
						m_unselectedListView.BeginUpdate	( );
						m_unselectedListView.SortColumn		( 0, SortOrder.Ascending );
						m_unselectedListView.EndUpdate		( );
					}
				}

				m_moveUpButton.Visible		= ( !m_sortSelectedItems || !m_sortUnselectedItems );
				m_moveDownButton.Visible	= ( !m_sortSelectedItems || !m_sortUnselectedItems );
			}
		}

		public string SelectedItemsText
		{
			get { return m_selectedLabel.Text; }
			set { m_selectedLabel.Text = value; }
		}

		public string UnselectedItemsText
		{
			get { return m_unselectedLabel.Text; }
			set { m_unselectedLabel.Text = value; }
		}

		public Font SelectedItemsFont
		{
			get { return m_selectedLabel.Font; }
			set { m_selectedLabel.Font = value; }
		}

		public Font UnselectedItemsFont
		{
			get { return m_unselectedLabel.Font; }
			set { m_unselectedLabel.Font = value; }
		}

		/// <summary>
		/// The tooltip is attached to the heading label, not to the list.
		/// </summary>
		public string SelectedItemsToolTip
		{
			get { return m_toolTip.GetToolTip( m_selectedLabel ); }
			set { m_toolTip.SetToolTip( m_selectedLabel, value ); }
		}

		public string UnselectedItemsToolTip
		{
			get { return m_toolTip.GetToolTip( m_unselectedLabel ); }
			set { m_toolTip.SetToolTip( m_unselectedLabel, value ); }
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Only the designer container is disposed here; the child controls go through
		/// base.Dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose( );
			}

			base.Dispose( disposing );
		}

		#endregion

		#region InitializeComponent

		/// <summary>
		/// Designer layout for a 328-pixel width. The lists are at x 0 and 192, the buttons at 152
		/// and the indicators at 136 and 176, which matches what SubsetControl_SizeChanged computes
		/// for that width.
		/// </summary>
		private void InitializeComponent( )
		{
			this.m_addButton = new LanneRia.CustomControls.CustomButton();
			this.m_removeButton = new LanneRia.CustomControls.CustomButton();
			this.m_unselectedLabel = new LanneRia.CustomControls.CustomLabel();
			this.m_selectedLabel = new LanneRia.CustomControls.CustomLabel();
			this.m_selectedIndicator = new LanneRia.CustomControls.CustomPictureBox();
			this.m_unselectedIndicator = new LanneRia.CustomControls.CustomPictureBox();
			this.m_moveDownButton = new LanneRia.CustomControls.CustomButton();
			this.m_moveUpButton = new LanneRia.CustomControls.CustomButton();
			this.m_subsetControlPanel = new LanneRia.CustomControls.CustomPanel();
			this.m_unselectedListView = new LanneRia.Controls.ExtendedListView.ExtendedListView();
			this.m_selectedListView = new LanneRia.Controls.ExtendedListView.ExtendedListView();
			this.m_unselectedColumn = new LanneRia.Controls.ExtendedListView.ExtendedColumnHeader();
			this.m_selectedColumn = new LanneRia.Controls.ExtendedListView.ExtendedColumnHeader();
			((System.ComponentModel.ISupportInitialize)(this.m_selectedIndicator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_unselectedIndicator)).BeginInit();
			this.m_subsetControlPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_addButton
			// 
			this.m_addButton.Location = new System.Drawing.Point(152, 64);
			this.m_addButton.Name = "m_addButton";
			this.m_addButton.Size = new System.Drawing.Size(24, 24);
			this.m_addButton.TabIndex = 1;
			this.m_addButton.Click += new System.EventHandler(this.m_addButton_Click);
			// 
			// m_removeButton
			// 
			this.m_removeButton.Location = new System.Drawing.Point(152, 96);
			this.m_removeButton.Name = "m_removeButton";
			this.m_removeButton.Size = new System.Drawing.Size(24, 24);
			this.m_removeButton.TabIndex = 3;
			this.m_removeButton.Click += new System.EventHandler(this.m_removeButton_Click);
			// 
			// m_unselectedLabel
			// 
			this.m_unselectedLabel.Location = new System.Drawing.Point(0, 0);
			this.m_unselectedLabel.Name = "m_unselectedLabel";
			this.m_unselectedLabel.Size = new System.Drawing.Size(136, 16);
			this.m_unselectedLabel.TabIndex = 17;
			this.m_unselectedLabel.Text = "Unselected";
			// 
			// m_selectedLabel
			// 
			this.m_selectedLabel.Location = new System.Drawing.Point(192, 0);
			this.m_selectedLabel.Name = "m_selectedLabel";
			this.m_selectedLabel.Size = new System.Drawing.Size(136, 16);
			this.m_selectedLabel.TabIndex = 18;
			this.m_selectedLabel.Text = "Selected";
			// 
			// m_selectedIndicator
			// 
			this.m_selectedIndicator.Location = new System.Drawing.Point(176, 8);
			this.m_selectedIndicator.Name = "m_selectedIndicator";
			this.m_selectedIndicator.Size = new System.Drawing.Size(16, 16);
			this.m_selectedIndicator.TabIndex = 15;
			this.m_selectedIndicator.TabStop = false;
			this.m_selectedIndicator.Visible = false;
			// 
			// m_unselectedIndicator
			// 
			this.m_unselectedIndicator.Location = new System.Drawing.Point(136, 8);
			this.m_unselectedIndicator.Name = "m_unselectedIndicator";
			this.m_unselectedIndicator.Size = new System.Drawing.Size(16, 16);
			this.m_unselectedIndicator.TabIndex = 15;
			this.m_unselectedIndicator.TabStop = false;
			this.m_unselectedIndicator.Visible = false;
			// 
			// m_moveDownButton
			// 
			this.m_moveDownButton.Location = new System.Drawing.Point(152, 160);
			this.m_moveDownButton.Name = "m_moveDownButton";
			this.m_moveDownButton.Size = new System.Drawing.Size(24, 24);
			this.m_moveDownButton.TabIndex = 20;
			this.m_moveDownButton.Click += new System.EventHandler(this.m_moveDownButton_Click);
			// 
			// m_moveUpButton
			// 
			this.m_moveUpButton.Location = new System.Drawing.Point(152, 128);
			this.m_moveUpButton.Name = "m_moveUpButton";
			this.m_moveUpButton.Size = new System.Drawing.Size(24, 24);
			this.m_moveUpButton.TabIndex = 19;
			this.m_moveUpButton.Click += new System.EventHandler(this.m_moveUpButton_Click);
			// 
			// m_unselectedColumn
			// 
			this.m_unselectedColumn.Width = 108;
			// 
			// m_unselectedListView
			// 
			this.m_unselectedListView.AllowColumnReorder = false;
			this.m_unselectedListView.AllowDrop = true;
			this.m_unselectedListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.m_unselectedListView.ExtendedColumns.Add(this.m_unselectedColumn);
			this.m_unselectedListView.FullRowSelect = true;
			this.m_unselectedListView.GridLines = false;
			this.m_unselectedListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.m_unselectedListView.HideSelection = false;
			this.m_unselectedListView.Location = new System.Drawing.Point(0, 16);
			this.m_unselectedListView.MultiSelect = true;
			this.m_unselectedListView.Name = "m_unselectedListView";
			this.m_unselectedListView.Size = new System.Drawing.Size(136, 82);
			this.m_unselectedListView.TabIndex = 21;
			this.m_unselectedListView.GotFocus += new System.EventHandler(this.SubsetControlGotFocus);
			this.m_unselectedListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SubsetControlMouseDown);
			this.m_unselectedListView.SelectedIndexChanged += new System.EventHandler(this.SubsetControlSelectedIndexChanged);
			// 
			// m_selectedColumn
			// 
			this.m_selectedColumn.Width = 108;
			// 
			// m_selectedListView
			// 
			this.m_selectedListView.AllowColumnReorder = false;
			this.m_selectedListView.AllowDrop = true;
			this.m_selectedListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
			this.m_selectedListView.ExtendedColumns.Add(this.m_selectedColumn);
			this.m_selectedListView.FullRowSelect = true;
			this.m_selectedListView.GridLines = false;
			this.m_selectedListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.m_selectedListView.HideSelection = false;
			this.m_selectedListView.Location = new System.Drawing.Point(192, 16);
			this.m_selectedListView.MultiSelect = true;
			this.m_selectedListView.Name = "m_selectedListView";
			this.m_selectedListView.Size = new System.Drawing.Size(136, 82);
			this.m_selectedListView.TabIndex = 22;
			this.m_selectedListView.GotFocus += new System.EventHandler(this.SubsetControlGotFocus);
			this.m_selectedListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SubsetControlMouseDown);
			this.m_selectedListView.SelectedIndexChanged += new System.EventHandler(this.SubsetControlSelectedIndexChanged);
			// 
			// m_subsetControlPanel
			// 
			this.m_subsetControlPanel.Controls.Add(this.m_selectedListView);
			this.m_subsetControlPanel.Controls.Add(this.m_unselectedListView);
			this.m_subsetControlPanel.Controls.Add(this.m_moveDownButton);
			this.m_subsetControlPanel.Controls.Add(this.m_moveUpButton);
			this.m_subsetControlPanel.Controls.Add(this.m_removeButton);
			this.m_subsetControlPanel.Controls.Add(this.m_addButton);
			this.m_subsetControlPanel.Controls.Add(this.m_selectedLabel);
			this.m_subsetControlPanel.Controls.Add(this.m_unselectedLabel);
			this.m_subsetControlPanel.Controls.Add(this.m_selectedIndicator);
			this.m_subsetControlPanel.Controls.Add(this.m_unselectedIndicator);
			this.m_subsetControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_subsetControlPanel.Location = new System.Drawing.Point(0, 0);
			this.m_subsetControlPanel.Name = "m_subsetControlPanel";
			this.m_subsetControlPanel.Size = new System.Drawing.Size(100, 100);
			this.m_subsetControlPanel.TabIndex = 0;
			// 
			// SubsetControl
			// 
			this.Controls.Add(this.m_subsetControlPanel);
			this.Name = "SubsetControl";
			this.Size = new System.Drawing.Size(328, 245);
			((System.ComponentModel.ISupportInitialize)(this.m_selectedIndicator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_unselectedIndicator)).EndInit();
			this.m_subsetControlPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Utilities

		/// <summary>
		/// Builds the drag payload with the source list's Name as the first line. Dragging items
		/// "Alpha" and "Beta" from the selected list gives "m_selectedListView\nAlpha\nBeta".
		/// DragEnter checks the first line, and DragDrop splits on the newlines.
		/// </summary>
		private string GetDataString( ExtendedListView.ExtendedListView sender )
		{
			StringBuilder data = new StringBuilder	( );
			data.Append( sender.Name );
			
			// One line per item, so an item's text may hold commas.
			foreach( ExtendedListViewItem item in sender.SelectedItems )
			{
				data.Append( "\n" + item.Text );
			}

			return data.ToString( );
		}

		#endregion
		
		#region Events

		/// <summary>
		/// A null sender disables all buttons. Otherwise only the active list's transfer button can
		/// be enabled, and the other transfer button is cleared. The move buttons' enabled state
		/// follows that same list.
		/// </summary>
		private void SubsetControlEnableButtons( ExtendedListView.ExtendedListView sender )
		{
			if( sender == null )
			{
				m_removeButton.Enabled	= false;
				m_moveUpButton.Enabled	= false;
				m_moveDownButton.Enabled= false;
				m_addButton.Enabled		= false;
			}
			else
			{
				if( sender.Name == m_selectedListView.Name )
				{
					m_removeButton.Enabled	= m_selectedListView.SelectedIndices.Count > 0;
					// Move up needs an unsorted list, a selection, and a first selected index
					// other than 0. With items A, B, C and B selected, index 1 enables it;
					// selecting A disables it.
					m_moveUpButton.Enabled	= ( !m_sortSelectedItems && m_selectedListView.SelectedIndices.Count > 0 ) && ( m_selectedListView.SelectedIndices[0] != 0 );
					m_moveDownButton.Enabled= ( !m_sortSelectedItems && m_selectedListView.SelectedIndices.Count > 0 ) && ( m_selectedListView.SelectedIndices[m_selectedListView.SelectedIndices.Count - 1] != m_selectedListView.Items.Count - 1 );
					m_addButton.Enabled		= false;
				}
				else
				{
					// These enabled flags also record which list is active: the move button click
					// handlers test m_removeButton.Enabled and then m_addButton.Enabled to choose
					// the list to reorder.
					m_addButton.Enabled		= m_unselectedListView.SelectedIndices.Count > 0;
					m_moveUpButton.Enabled	= ( !m_sortUnselectedItems && m_unselectedListView.SelectedIndices.Count > 0 ) && ( m_unselectedListView.SelectedIndices[0] != 0 );
					m_moveDownButton.Enabled= ( !m_sortUnselectedItems && m_unselectedListView.SelectedIndices.Count > 0 ) && ( m_unselectedListView.SelectedIndices[m_unselectedListView.SelectedIndices.Count - 1] != m_unselectedListView.Items.Count - 1 );
					m_removeButton.Enabled	= false;
				}
			}

			m_moveUpButton.Visible		= ( !m_sortSelectedItems || !m_sortUnselectedItems );
			m_moveDownButton.Visible	= ( !m_sortSelectedItems || !m_sortUnselectedItems );
		}

		private void SubsetControlSelectedIndexChanged( object sender, EventArgs e )
		{
			SubsetControlEnableButtons( sender as ExtendedListView.ExtendedListView );
		}

		private void SubsetControlGotFocus( object sender, EventArgs e )
		{
			SubsetControlEnableButtons( sender as ExtendedListView.ExtendedListView );
		}

		/// <summary>
		/// Only the left button refreshes the buttons, so a right click leaves them as they are.
		/// </summary>
		private void SubsetControlMouseDown( object sender, MouseEventArgs e )
		{
			if( e.Button == MouseButtons.Left )
			{
				SubsetControlEnableButtons( sender as ExtendedListView.ExtendedListView );
			}
		}

		/// <summary>
		/// Starts a Move drag only when something is selected. The payload is plain text from
		/// GetDataString.
		/// </summary>
		private void SubsetControlItemDrag( object sender, ItemDragEventArgs e )
		{
			if( e.Button == MouseButtons.Left )
			{
				ExtendedListView.ExtendedListView senderListView = sender as ExtendedListView.ExtendedListView;

				if( senderListView.SelectedItems.Count > 0 )
				{
					DataObject data		= new DataObject( DataFormats.Text, GetDataString( senderListView ) );
					senderListView.DoDragDrop	( data, DragDropEffects.Move );
				}
			}
		}
		
		/// <summary>
		/// Accepts a drag only when its text holds a newline and its first line names one of this
		/// control's two lists. Any other text, or data that is not a string, gets no drop effect.
		/// </summary>
		private void SubsetControlDragEnter( object sender, DragEventArgs e )
		{
			if( e.Data.GetDataPresent( typeof( string ) ) )
			{
				string data			= ( string ) e.Data.GetData( typeof( string ) );
				int dataIndex		= data.IndexOf( '\n' );

				if( dataIndex != -1 )
				{
					string dataStart	= data.Substring( 0, dataIndex );

					if( dataStart == m_unselectedListView.Name ||
						dataStart == m_selectedListView.Name )
					{
						e.Effect = DragDropEffects.Move;
					}
					else
					{
						e.Effect = DragDropEffects.None;
					}
				}
				else
				{
					e.Effect = DragDropEffects.None;
				}
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Hides the arrow for whichever list the drag left.
		/// </summary>
		private void SubsetControlDragLeave( object sender, EventArgs e )
		{
			if( ( sender as ExtendedListView.ExtendedListView ).Name == m_selectedListView.Name )
			{
				m_selectedIndicator.Visible = false;
			}
			else
			{
				m_unselectedIndicator.Visible = false;
			}
		}

		/// <summary>
		/// Works out the drop slot and moves the arrow beside it. This is skipped entirely for a
		/// sorted list, which therefore shows no arrow and leaves m_dropIndex unchanged.
		/// </summary>
		private void SubsetControlDragOver( object sender, DragEventArgs e )
		{
			ExtendedListView.ExtendedListView listView;
			bool			 sortedControl;

			if( ( sender as ExtendedListView.ExtendedListView ).Name == m_selectedListView.Name )
			{
				listView		= m_selectedListView;
				sortedControl	= m_sortSelectedItems;
			}
			else
			{
				listView		= m_unselectedListView;
				sortedControl	= m_sortUnselectedItems;
			}

			if( !sortedControl )
			{
				// The drag event gives screen coordinates, so they are converted to the list's
				// client space before hit-testing.
				Point mousePosition = listView.PointToClient( new Point( e.X, e.Y ) );
				ExtendedListViewItem itemUnderMouse = listView.GetItemAt( mousePosition.X, mousePosition.Y ) as ExtendedListViewItem;

				if( itemUnderMouse != null )
				{
					int itemIndex		= itemUnderMouse.Index;
					int itemHeight		= itemUnderMouse.Bounds.Height;
					// Integer division happens before the float conversion, so for a 15-pixel item
					// the half height is 7, not 7.5.
					float itemHalfHeight	= itemHeight / 2;

					int position;
					int result;
					
					// Rounds the mouse Y to the nearest row boundary. With 16-pixel rows the half
					// height is 8: Y 20 gives 2 halves, which is even, so the position is 1. Y 28
					// gives 3 halves, rounded up to 4, so the position is 2.
					if( mousePosition.Y < itemHalfHeight )
					{
						position = 0;
					}
					else
					{
						result		= ( int ) ( mousePosition.Y / itemHalfHeight );

						if( ( result % 2 ) != 0 )
						{
							result++;
						}

						position	= ( int ) ( result / 2 );

						// The boundary count is capped at the number of visible rows, so the arrow
						// cannot go past the last visible item.
						if( ( listView.TopItem != null ) && ( listView.BottomItem != null ) )
						{
							int visibleItems	= listView.BottomItem.Index - listView.TopItem.Index + 1;

							if( position > visibleItems )
							{
								position = visibleItems;
							}
						}
					}

					if( ( sender as ExtendedListView.ExtendedListView ).Name == m_selectedListView.Name )
					{
						m_selectedIndicator.Location = new Point( m_originalSelectedPosition.X, m_originalSelectedPosition.Y + ( position * itemHeight ) );
					}
					else
					{
						m_unselectedIndicator.Location = new Point( m_originalUnselectedPosition.X, m_originalUnselectedPosition.Y + ( position * itemHeight ) );
					}

					// Scrolls one item above and below the hovered item into view, so dragging
					// near an edge scrolls the list.
					if( itemIndex > 0 )
					{
						listView.EnsureVisible( itemIndex - 1 );
					}

					if( itemIndex < listView.Items.Count - 1 )
					{
						listView.EnsureVisible( itemIndex + 1 );
					}

					// The position counts from the first visible row, so the top item's index is
					// added to turn it into an index in Items.
					m_dropIndex = position + listView.TopItem.Index;
				}
				else if( ( mousePosition.Y > 0 ) && ( listView.Items.Count > 0 ) )
				{
					// No item is under the mouse but the list has items, so the pointer is below
					// the last item. The drop goes at the end, and the arrow is placed Count rows
					// down.
					int itemHeight = listView.Items[0].Bounds.Height;
					int position				= listView.Items.Count;

					if( ( sender as ExtendedListView.ExtendedListView ).Name == m_selectedListView.Name )
					{
						m_selectedIndicator.Location = new Point( m_originalSelectedPosition.X, m_originalSelectedPosition.Y + ( position * itemHeight ) );
					}
					else
					{
						m_unselectedIndicator.Location = new Point( m_originalUnselectedPosition.X, m_originalUnselectedPosition.Y + ( position * itemHeight ) );
					}

					m_dropIndex = position;
				}
				else
				{
					// An empty list, or a pointer at or above the top edge, drops at index 0 and
					// resets the arrow.
					if( ( sender as ExtendedListView.ExtendedListView ).Name == m_selectedListView.Name )
					{
						m_selectedIndicator.Location = m_originalSelectedPosition;
					}
					else
					{
						m_unselectedIndicator.Location = m_originalUnselectedPosition;
					}

					m_dropIndex = 0;
				}

				if( ( sender as ExtendedListView.ExtendedListView ).Name == m_selectedListView.Name )
				{
					m_selectedIndicator.Visible = true;
				}
				else
				{
					m_unselectedIndicator.Visible = true;
				}
			}
		}

		/// <summary>
		/// Finishes a drag on the list that received it. A drag from the other list moves items
		/// across: they are appended when the receiver is sorted, or inserted at m_dropIndex when
		/// it is not. A drag within an unsorted list reorders it. The indicator is then hidden and
		/// SubsetChanged is raised, even when nothing moved.
		/// </summary>
		private void SubsetControlDragDrop( object sender, DragEventArgs e )
		{
			CustomControlManager	ccm = CustomControlManager.GetInstance( );
			ExtendedListView.ExtendedListView		receiver;
			ExtendedListView.ExtendedListView		sender2;
			bool					receiverIsSorted;
			bool					senderIsSorted;

			if( ( sender as ExtendedListView.ExtendedListView ).Name == m_selectedListView.Name )
			{
				receiver			= m_selectedListView;
				sender2				= m_unselectedListView;
				receiverIsSorted	= m_sortSelectedItems;
				senderIsSorted		= m_sortUnselectedItems;
			}
			else
			{
				receiver			= m_unselectedListView;
				sender2				= m_selectedListView;
				receiverIsSorted	= m_sortUnselectedItems;
				senderIsSorted		= m_sortSelectedItems;
			}

			// Splits the payload from GetDataString: args[0] is the source list's Name, and the
			// remaining entries are the dragged item texts.
			string data		= ( string ) e.Data.GetData( typeof( string ) );
			string[] args	= String2.ToArray( data, new char[] { '\n' } );

			if( receiverIsSorted )
			{
				// A sorted receiver only takes items from the other list. A drag inside a sorted
				// list changes nothing.
				if( args[0] == sender2.Name )
				{
					receiver.BeginUpdate			( );
					sender2.BeginUpdate				( );

					int targetIndex					= sender2.SelectedIndices[0];

					List<ExtendedListViewItem>	itemsToRemove	= new List<ExtendedListViewItem>	( );
					List<ExtendedListViewItem>	itemsToSelect	= new List<ExtendedListViewItem>	( );

					for( int i = 1; i < args.Length; i++ )
					{
						ExtendedListViewItem newItem				= receiver.Items.Add( args[i] );
						newItem.BackColor							= ccm.CustomControlOptions.WindowColor;
						newItem.ForeColor							= ccm.CustomControlOptions.WindowTextColor;
						itemsToSelect.Add							( newItem );

						// Removes only the first source item whose text matches, ignoring case.
						// Removals are gathered first and done after the loop, because the Items
						// collection is being enumerated here.
						foreach( ExtendedListViewItem item in sender2.Items )
						{
							if( string.Compare( item.Text, args[i], true ) == 0 )
							{
								itemsToRemove.Add( item );
								break;
							}
						}
					}

					foreach( ExtendedListViewItem itemToRemove in itemsToRemove )
					{
						sender2.Items.Remove( itemToRemove );							
					}

					// Only the source is sorted again here, because removing items does not change
					// the order of what remains.
					if( senderIsSorted )
					{
						sender2.SortColumn	( 0, SortOrder.Ascending );
					}

					receiver.ClearSelection			( );

					foreach( ExtendedListViewItem item in itemsToSelect	)
					{
						item.Selected				= true;
					}

					receiver.Focus					( );
					receiver.EndUpdate				( );
					sender2.EndUpdate				( );
				}
			}
			else
			{
				if( m_dropIndex >= 0 )
				{
					if( args[0] == sender2.Name )
					{
						receiver.BeginUpdate			( );
						sender2.BeginUpdate				( );

						int dropIndex					= m_dropIndex;
						int targetIndex					= sender2.SelectedIndices[0];

						List<ExtendedListViewItem>	itemsToRemove	= new List<ExtendedListViewItem>	( );
						List<ExtendedListViewItem>	itemsToSelect	= new List<ExtendedListViewItem>	( );

						// Inserting the texts from last to first at the same index keeps their
						// original order. Dropping A and B at index 2 inserts B at 2 and then A at
						// 2, giving A, B from index 2.
						for( int i = args.Length - 1; i >= 1; i-- )
						{
							ExtendedListViewItem newItem = receiver.Items.Insert( dropIndex, args[i] );
							newItem.BackColor = ccm.CustomControlOptions.WindowColor;
							newItem.ForeColor = ccm.CustomControlOptions.WindowTextColor;
							itemsToSelect.Add( newItem );

							foreach( ExtendedListViewItem item in sender2.Items )
							{
								if( string.Compare( item.Text, args[i], true ) == 0 )
								{
									itemsToRemove.Add( item );
									break;
								}
							}
						}

						foreach( ExtendedListViewItem itemToRemove in itemsToRemove	)
						{
							sender2.Items.Remove( itemToRemove );							
						}

						receiver.ClearSelection( );

						foreach( ExtendedListViewItem item in itemsToSelect	)
						{
							item.Selected = true;
						}

						receiver.Focus( );
						receiver.EndUpdate( );
						sender2.EndUpdate( );
					}
					else if( args[0] == receiver.Name )
					{
						receiver.BeginUpdate			( );

						int dropIndex					= m_dropIndex;
						List<ExtendedListViewItem> selectedItems = new List<ExtendedListViewItem>( receiver.SelectedItems.Count );
					
						// The moved items are copies, because each original still has to be
						// removed after the copies are inserted.
						foreach( ExtendedListViewItem preProcessedItem in receiver.SelectedItems )
						{
							// Mono's ListViewItem.Clone gives a plain ListViewItem, so the copy is made here.
							ExtendedListViewItem copy	= new ExtendedListViewItem( preProcessedItem.Text );
							copy.BackColor				= preProcessedItem.BackColor;
							copy.ForeColor				= preProcessedItem.ForeColor;
							selectedItems.Add( copy );
						}

						// Goes in reverse so the copies keep their order at dropIndex. An index
						// past the end falls back to appending.
						for( int i = selectedItems.Count - 1; i >= 0; i-- )
						{
							if( dropIndex <= receiver.Items.Count )
							{
								receiver.Items.Insert( dropIndex, selectedItems[i] );
							}
							else
							{
								receiver.Items.Add( selectedItems[i] );
							}
						}

						// Only the originals are still selected, so this removes them and leaves
						// the copies. For A, B, C, D with A dragged to index 3, the copy goes in
						// before D, giving B, C, A, D once the original A is removed.
						foreach( ExtendedListViewItem itemToRemove in receiver.SelectedItems )
						{
							receiver.Items.Remove( itemToRemove );
						}

						receiver.ClearSelection( );

						foreach( ExtendedListViewItem item in selectedItems	)
						{
							item.Selected = true;
						}

						receiver.Focus( );
						receiver.EndUpdate( );
					}
				}
			}

			if( ( sender as ExtendedListView.ExtendedListView ).Name == m_selectedListView.Name )
			{
				m_selectedIndicator.Visible = false;
			}
			else
			{
				m_unselectedIndicator.Visible = false;
			}

			if( SubsetChanged != null )
			{
				SubsetChanged( );
			}
		}

		/// <summary>
		/// Transfers every selected item from the sender list to the other list. New items are
		/// appended, and the other list is sorted if it is a sorted list. The new items end up
		/// selected, scrolled into view and focused, and SubsetChanged is raised. The add and
		/// remove buttons, Space, and double-click all lead here.
		/// </summary>
		private void SubsetControlItemActivate( object sender, EventArgs e )
		{
			CustomControlManager	ccm = CustomControlManager.GetInstance( );

			ExtendedListView.ExtendedListView		selectedItems;
			ExtendedListView.ExtendedListView		unselectedItems;
			bool					sortedUnselectedItems;

			// The local names refer to the source and the target of this transfer, not to the two
			// lists' fixed roles.
			if( ( sender as ExtendedListView.ExtendedListView ).Name == m_selectedListView.Name )
			{
				selectedItems			= m_selectedListView;
				unselectedItems			= m_unselectedListView;
				sortedUnselectedItems	= m_sortUnselectedItems;
			}
			else
			{
				selectedItems			= m_unselectedListView;
				unselectedItems			= m_selectedListView;
				sortedUnselectedItems	= m_sortSelectedItems;
			}

			selectedItems.BeginUpdate	( );
			unselectedItems.BeginUpdate	( );
			List< ExtendedListViewItem > itemsToRemove	= new List<ExtendedListViewItem>( );
			List< ExtendedListViewItem > newItems		= new List<ExtendedListViewItem>( );

			foreach( ExtendedListViewItem selectedItem in selectedItems.SelectedItems )
			{
				string text					= selectedItem.Text;
				ExtendedListViewItem item	= unselectedItems.Items.Add( text );
				item.BackColor				= ccm.CustomControlOptions.WindowColor;
				item.ForeColor				= ccm.CustomControlOptions.WindowTextColor;
				newItems.Add				( item );

				// As in DragDrop, the first item whose text matches, ignoring case, is queued for
				// removal. Removals wait until the loop over SelectedItems ends.
				foreach( ExtendedListViewItem selectedListViewItem in selectedItems.Items )
				{
					if( string.Compare( selectedListViewItem.Text, text, true ) == 0 )
					{
						itemsToRemove.Add( selectedListViewItem );
						break;
					}
				}
			}

			foreach( ExtendedListViewItem item in itemsToRemove )
			{
				selectedItems.Items.Remove( item );
			}

			if( sortedUnselectedItems )
			{
				unselectedItems.SortColumn( 0, SortOrder.Ascending );
			}

			// Indices are read after the optional sort, so the smallest one is the topmost new
			// item, and that item is scrolled into view.
			int selectIndex = -1;
			unselectedItems.ClearSelection( );

			foreach( ExtendedListViewItem item in newItems )
			{
				int index			= item.Index;
				item.Selected		= true;

				if( selectIndex < 0 || index < selectIndex )
				{
					selectIndex		= index;
				}
			}

			unselectedItems.EnsureVisible( selectIndex );

			unselectedItems.EndUpdate	( );
			selectedItems.EndUpdate		( );

			unselectedItems.Focus		( );

			SubsetControlEnableButtons	( unselectedItems );

			if( SubsetChanged != null )
			{
				SubsetChanged( );
			}
		}

		/// <summary>
		/// Shifts each selected item one place up or down by swapping it with its neighbour. The
		/// same items are then selected again, and the list scrolls to the row just past the block.
		/// </summary>
		private void SubsetControlItemMove( ExtendedListView.ExtendedListView sender, bool moveUp )
		{
			sender.BeginUpdate( );

			List<ExtendedListViewItem> itemsToMove = new List<ExtendedListViewItem>( );

			int selectIndex;

			if( moveUp )
			{
				// Moving up walks the selection from top to bottom. It removes the item above and
				// reinserts it at the selected item's index. For A, B, C with B selected, A goes
				// to index 1, giving B, A, C. An item already at index 0 stays where it is.
				for( int i = 0; i < sender.SelectedIndices.Count; i++ )
				{
					int index = sender.SelectedIndices[i];
					itemsToMove.Add( sender.Items[index] );

					if( index > 0 )
					{
						ExtendedListViewItem item = sender.Items[index - 1];
						sender.Items.Remove( item );
						sender.Items.Insert( index, item );
					}
				}

				// The row above the moved block is scrolled into view, clamped to 0 at the top.
				selectIndex = sender.SelectedIndices[0] - 1;

				if( selectIndex < 0 )
				{
					selectIndex = 0;
				}
			}
			else
			{
				// Moving down walks the selection from bottom to top. It takes the item below and
				// inserts it at the selected index. For A, B, C with B selected, C goes to index
				// 1, giving A, C, B.
				for( int i = sender.SelectedIndices.Count - 1; i >= 0; i-- )
				{
					int index = sender.SelectedIndices[i];
					itemsToMove.Add( sender.Items[index] );

					if( index < sender.Items.CountVisible - 1 )
					{
						ExtendedListViewItem item = sender.Items[index + 1];
						sender.Items.Remove( item );
						sender.Items.Insert( index, item );
					}
				}

				// The row below the moved block is scrolled into view, clamped to the last index.
				selectIndex = sender.SelectedIndices[sender.SelectedIndices.Count - 1] + 1;

				if( selectIndex > sender.Items.Count - 1 )
				{
					selectIndex = sender.Items.Count - 1;
				}
			}

			// Selection is restored from the saved item references, not from indices, because the
			// indices changed during the swaps.
			sender.ClearSelection( );

			foreach( ExtendedListViewItem itemToMove in itemsToMove )
			{
				itemToMove.Selected = true;
			}

			sender.EnsureVisible    ( selectIndex );
			
			sender.EndUpdate( );
			sender.Focus( );

			SubsetControlEnableButtons( sender );

			if( SubsetChanged != null )
			{
				SubsetChanged( );
			}
		}

		// Key Events.
		private void m_unselectedListView_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyData includes modifier keys, so only Space pressed alone transfers items.
			if( e.KeyData == Keys.Space && m_unselectedListView.SelectedIndices.Count > 0 )
			{
				SubsetControlItemActivate(m_unselectedListView, e);
			}
		}

		private void m_selectedListView_KeyDown(object sender, KeyEventArgs e)
		{
			if( e.KeyData == Keys.Space && m_selectedListView.SelectedIndices.Count > 0 )
			{
				SubsetControlItemActivate(m_selectedListView, e);
			}
		}

		// Mouse Double-button click events.
		private void m_selectedListView_DoubleClick(object sender, EventArgs e)
		{
			if( m_selectedListView.SelectedIndices.Count > 0 )
			{
				SubsetControlItemActivate(m_selectedListView, e);
			}
		}

		private void m_unselectedListView_DoubleClick(object sender, EventArgs e)
		{
			if( m_unselectedListView.SelectedIndices.Count > 0 )
			{
				SubsetControlItemActivate(m_unselectedListView, e);
			}
		}

		// Button clicks.
		private void m_addButton_Click(object sender, EventArgs e)
		{
			if( m_unselectedListView.SelectedIndices.Count > 0 )
			{
				SubsetControlItemActivate( m_unselectedListView, e );
			}
		}

		private void m_removeButton_Click(object sender, EventArgs e)
		{
			if( m_selectedListView.SelectedIndices.Count > 0 )
			{
				SubsetControlItemActivate( m_selectedListView, e );
			}
		}

		private void m_moveUpButton_Click(object sender, EventArgs e)
		{
			// Whichever transfer button is enabled shows the active list. Remove means the
			// selected list, add means the unselected list, and if neither is enabled nothing
			// moves.
			if( m_removeButton.Enabled )
			{
				SubsetControlItemMove( m_selectedListView, true );
			}
			else if( m_addButton.Enabled )
			{
				SubsetControlItemMove( m_unselectedListView, true );
			}
		}

		private void m_moveDownButton_Click(object sender, EventArgs e)
		{
			if( m_removeButton.Enabled )
			{
				SubsetControlItemMove( m_selectedListView, false );
			}
			else if( m_addButton.Enabled )
			{
				SubsetControlItemMove( m_unselectedListView, false );
			}
		}

		/// <summary>
		/// Lays the columns out from left to right: unselected list, 16-pixel indicator, 24-pixel
		/// buttons, 16-pixel indicator, selected list. Each list keeps its own height.
		/// </summary>
		private void SubsetControl_SizeChanged(object sender, EventArgs e)
		{
			m_unselectedListView.Location	= new Point( 0, m_unselectedListView.Location.Y );
			// The 56 pixels are the two indicators plus the button column. For a width of 328,
			// each list is (328 - 56) / 2 = 136 wide, the buttons sit at 152, and the selected
			// list starts at 192 and takes the remaining 136.
			m_unselectedListView.Size		= new Size( ( Width - ( 56 ) ) / 2, m_unselectedListView.Height );
			m_unselectedColumn.Width		= m_unselectedListView.Width - 4;
			m_unselectedLabel.Location		= new Point( 0, m_unselectedLabel.Location.Y );
			m_unselectedLabel.Size			= new Size( m_unselectedListView.Width, m_unselectedLabel.Height );
			m_unselectedIndicator.Location	= new Point( m_unselectedListView.Location.X + m_unselectedListView.Width, m_unselectedIndicator.Location.Y );

			m_moveUpButton.Location			= new Point( m_unselectedIndicator.Location.X + 16, m_moveUpButton.Location.Y );
			m_moveDownButton.Location		= new Point( m_moveUpButton.Location.X, m_moveDownButton.Location.Y );
			m_addButton.Location			= new Point( m_moveUpButton.Location.X, m_addButton.Location.Y );
			m_removeButton.Location			= new Point( m_moveUpButton.Location.X, m_removeButton.Location.Y );

			m_selectedIndicator.Location	= new Point( m_removeButton.Location.X + 24, m_selectedIndicator.Location.Y );
			m_selectedListView.Location		= new Point( m_selectedIndicator.Location.X + 16, m_selectedListView.Location.Y );
			// The selected list takes whatever width is left, so an odd width puts the extra pixel
			// on the right.
			m_selectedListView.Size			= new Size( Width - m_selectedListView.Location.X, m_selectedListView.Height );
			m_selectedColumn.Width			= m_selectedListView.Width - 4;
			m_selectedLabel.Location		= new Point( m_selectedListView.Location.X, m_selectedLabel.Location.Y );
			m_selectedLabel.Size			= new Size( m_selectedListView.Width, m_selectedLabel.Height );
		}

		#endregion
	}
	
	#endregion
}
