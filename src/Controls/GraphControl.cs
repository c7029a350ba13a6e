/*
 * Shows ZedGraph charts in the colors and fonts of the shared custom-control options. Callers add
 * panes through AddGraphPane and then lay them out with SetLayout or DoLayout. The constructor
 * starts with no panes and turns off the standard context menus. A right-click in OnMouseUp then
 * shows a menu that GetContextMenu builds once, as a ContextMenu or a ContextMenuStrip depending
 * on Environment2.MonoMacForceX11. The menu items are nested Action classes that keep a reference
 * back to this control, and each one acts on whichever pane is under the mouse when it runs or
 * updates.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
  
using LanneRia.CustomControls;
using LanneRia.Forms;

using TelriRo;
using TelriRo.Applications.Commands;
using TelriRo.Resources;

using Action = TelriRo.Applications.Commands.Action;

namespace LanneRia.Controls
{
	public class GraphControl : ZedGraph.ZedGraphControl
	{
		/// <summary>
		/// Created once from the window color and given to every pane's chart and legend fill, so
		/// all panes share this single brush.
		/// </summary>
		private SolidBrush m_brush;
		/// <summary>
		/// Null until the first right-click, then built by GetContextMenu and reused for every
		/// later right-click.
		/// </summary>
		private IActionContextMenu m_contextMenu;
		public GraphControl() : base()
		{
			CustomControlManager customControlManager = CustomControlManager.GetInstance();
			CustomControlOptions options = customControlManager.CustomControlOptions;

			m_brush = new SolidBrush(options.WindowColor);

			MasterPane.Fill.Color = options.WindowColor;
			MasterPane.Title.FontSpec.FontColor = options.WindowTextColor;

			// The control starts with no panes, so only panes added through AddGraphPane are
			// drawn.
			MasterPane.PaneList.Clear();

			// Both standard menus must stay null, because GetContextMenu throws if either is set;
			// IsShowContextMenu also turns off ZedGraph's own menu, so only the menu from
			// OnMouseUp appears.
			this.ContextMenu = null;
			this.ContextMenuStrip = null;
			this.IsShowContextMenu = false;

			// ZedGraph draws the drag-zoom frame with gdi32, which only Windows has; elsewhere the wheel zooms.
			if(Environment.OSVersion.Platform != PlatformID.Win32NT)
			{
				this.ZoomButtons = MouseButtons.None;
			}
		}

		public void SetLayout( ZedGraph.PaneLayout paneLayout )
		{
			// The Graphics is used only for the layout call and is disposed right after it.
			using(Graphics g = CreateGraphics())
			{
				MasterPane.SetLayout(g, paneLayout);
			}
		}

		public void DoLayout()
		{
			using(Graphics g = CreateGraphics())
			{
				MasterPane.DoLayout(g);
			}
		}

		public ZedGraph.GraphPane AddGraphPane( string title, string xTitle, string yTitle )
		{
			// Uses 10-point text for legend and scale labels and 12-point titles.
			return AddGraphPane(title, xTitle, yTitle, 10, 12);
		}
		public ZedGraph.GraphPane AddGraphPane( string title, string xTitle, string yTitle, int fontSize, int titleFontSize )
		{
			CustomControlManager customControlManager = CustomControlManager.GetInstance();
			CustomControlOptions options = customControlManager.CustomControlOptions;

			// The 10x10 rectangle is only a starting size; the pane's real bounds come from the
			// master pane's layout.
			ZedGraph.GraphPane pane = new ZedGraph.GraphPane(new RectangleF(10, 10, 10, 10), title, xTitle, yTitle);
			// Keeps every font at the point size given here instead of scaling it with the pane
			// size.
			pane.IsFontsScaled = false;
			pane.CurveList.Clear();

			// specify colors
			pane.Fill.Color = options.WindowColor;
			pane.Title.FontSpec.FontColor = options.WindowTextColor;
			pane.Title.FontSpec.Fill.Color = options.WindowColor;
			pane.Title.FontSpec.Size = titleFontSize;

			pane.Chart.Fill.Color = options.WindowColor;
			// The chart gets both the window color and the shared brush, so its background matches
			// the rest of the control.
			pane.Chart.Fill.Brush = m_brush;

			pane.Legend.Fill.Color = options.WindowColor;
			pane.Legend.Fill.Brush = m_brush;
			pane.Legend.FontSpec.FontColor = options.WindowTextColor;
			pane.Legend.FontSpec.Fill.Color = options.WindowColor;
			pane.Legend.FontSpec.Size = fontSize;

			pane.XAxis.Title.FontSpec.FontColor = options.WindowTextColor;
			pane.XAxis.Title.FontSpec.Fill.Color = options.WindowColor;
		
			pane.XAxis.Title.FontSpec.Size = titleFontSize;
			// Axis titles are drawn at the title size but not in bold.
			pane.XAxis.Title.FontSpec.IsBold = false;
		
			pane.XAxis.Scale.FontSpec.FontColor = options.WindowTextColor;
			pane.XAxis.Scale.FontSpec.Fill.Color = options.WindowColor;
			pane.XAxis.Scale.FontSpec.Size = fontSize;

			pane.X2Axis.Title.FontSpec.FontColor = options.WindowTextColor;
			pane.X2Axis.Title.FontSpec.Fill.Color = options.WindowColor;

			pane.X2Axis.Title.FontSpec.Size = titleFontSize;
			pane.X2Axis.Title.FontSpec.IsBold = false;
			
			pane.X2Axis.Scale.FontSpec.FontColor = options.WindowTextColor;
			pane.X2Axis.Scale.FontSpec.Fill.Color = options.WindowColor;
			pane.X2Axis.Scale.FontSpec.Size = fontSize;

			pane.YAxis.Title.FontSpec.FontColor = options.WindowTextColor;
			pane.YAxis.Title.FontSpec.Fill.Color = options.WindowColor;

			pane.YAxis.Title.FontSpec.Size = titleFontSize;
			pane.YAxis.Title.FontSpec.IsBold = false;
			
			pane.YAxis.Scale.FontSpec.FontColor = options.WindowTextColor;
			pane.YAxis.Scale.FontSpec.Fill.Color = options.WindowColor;
			pane.YAxis.Scale.FontSpec.Size = fontSize;

			pane.Y2Axis.Title.FontSpec.FontColor = options.WindowTextColor;
			pane.Y2Axis.Title.FontSpec.Fill.Color = options.WindowColor;

			pane.Y2Axis.Title.FontSpec.Size = titleFontSize;
			pane.Y2Axis.Title.FontSpec.IsBold = false;
			
			pane.Y2Axis.Scale.FontSpec.FontColor = options.WindowTextColor;
			pane.Y2Axis.Scale.FontSpec.Fill.Color = options.WindowColor;
			pane.Y2Axis.Scale.FontSpec.Size = fontSize;


			// add pane to master pane list
			MasterPane.PaneList.Add(pane);
			// The pane was appended to the end of the master pane list, so panes keep the order in
			// which they were added.
			return pane;
		}

		public void ClearPanes()
		{
			MasterPane.PaneList.Clear();
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			// Base handling runs first, so ZedGraph finishes its own mouse-up work before any menu
			// is shown.
			base.OnMouseUp (e);

			if( e.Button == MouseButtons.Right )
			{
				// The cast must match the type that GetContextMenu builds for this flag; if it
				// doesn't, the as cast gives null and no menu is shown.
				if(Environment2.MonoMacForceX11)
				{
					ContextMenu menu = GetContextMenu() as ContextMenu;
					if(menu != null)
					{
						// ContextMenu.Show takes a point in control coordinates, while
						// ContextMenuStrip.Show(Point) needs screen coordinates, which is why the
						// other branch calls PointToScreen.
						menu.Show(this, e.Location);
					}
				}
				else
				{
					ContextMenuStrip menu = GetContextMenu() as ContextMenuStrip;
					if(menu != null)
					{
						menu.Show(this.PointToScreen(e.Location));
					}
				}
			}
		}

		private IActionContextMenu GetContextMenu()
		{
			if(this.ContextMenuStrip != null || this.ContextMenu != null)
			{
				throw new InvalidOperationException("should not call ListBox2.GetContextMenu() when also using .NET this.ContextMenuStrip or this.ContextMenu property. Pick one context menu method.");
			}
			// The menu type is fixed on the first call, which must therefore come after
			// Environment2.MonoMacForceX11 has its final value.
			if(m_contextMenu == null)
			{
				IActionContextMenu cm;
				if(Environment2.MonoMacForceX11)
				{
					cm = new ActionContextMenu();
				}
				else
				{
					cm = new ActionContextMenuStrip();
				}
				cm.AddActionMenuItem(new GraphSaveImage(this), TelriRoResources.GetIcon("save_16.ico").ToBitmap());
				cm.AddSeparator();
				cm.AddActionMenuItem(new GraphUnzoom(this));
				cm.AddActionMenuItem(new GraphUnzoomAll(this));
				cm.AddActionMenuItem(new GraphDefaultScale(this));
				m_contextMenu = cm;
			}
			return m_contextMenu;
		}

		public class GraphSaveImage : Action
		{
			private GraphControl m_graph;
			public GraphSaveImage(GraphControl graph)
			{
				m_graph = graph;
				this.Text = "Save As...";
			}

			/// <summary>
			/// Asks for a file, and on OK writes an image of the whole master pane, with all of its
			/// panes, in the format of the chosen filter.
			/// </summary>
			protected override void InnerExecute()
			{
			    FileBrowserForm saveAsFileBrowser = new FileBrowserForm(true);
			    saveAsFileBrowser.Filter = "PNG Format (*.png)|*.png|Gif Format (*.gif)|*.gif|Jpeg Format (*.jpg)|*.jpg|Tiff Format (*.tif)|*.tif|Bmp Format (*.bmp)|*.bmp";
			    DialogResult result = saveAsFileBrowser.ShowDialog();
				
			    if ( result == DialogResult.OK ) 
			    {
					// FileMode.Create overwrites a file that already exists at the chosen path.
					using(System.IO.Stream stream = new System.IO.FileStream( saveAsFileBrowser.SelectedPath, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite ))
					if( stream != null )
					{
						ImageFormat imageFormat = ImageFormat.Png;
						// FilterIndex counts the browser's filters from 0.
						switch( saveAsFileBrowser.FilterIndex + 1 )
						{
							case 1: imageFormat = ImageFormat.Png; break;
							case 2: imageFormat = ImageFormat.Gif; break;
							case 3: imageFormat = ImageFormat.Jpeg; break;
							case 4: imageFormat = ImageFormat.Tiff; break;
							case 5: imageFormat = ImageFormat.Bmp; break;
							default: break;
						}
						// The image is antialiased only if the master pane is, and the bitmap is
						// disposed once it has been saved.
						using(Bitmap bitmap = m_graph.MasterPane.GetImage(m_graph.MasterPane.IsAntiAlias))
						bitmap.Save(stream, imageFormat);
						stream.Close();
					}
				}
    		}
    	}

		/// <summary>
		/// Turns ZedGraph's point-value display on and off; InnerUpdate shows the current state as
		/// a check mark.
		/// </summary>
		public class GraphShowValues : Action
		{
			private GraphControl m_graph;
			public GraphShowValues(GraphControl graph)
			{
				m_graph = graph;
				this.Text = "Show Point Values";
			}

			protected override void InnerExecute()
			{
				m_graph.IsShowPointValues = !m_graph.IsShowPointValues;
    		}

			protected override void InnerUpdate()
			{
				this.Checked = m_graph.IsShowPointValues;
			}
    	}

		public class GraphUnzoom : Action
		{
			private GraphControl m_graph;
			public GraphUnzoom(GraphControl graph)
			{
				m_graph = graph;
				this.Text = "Undo Zoom";
			}

			protected override void InnerExecute()
			{
				// Control.MousePosition is in screen coordinates, so it is converted before the
				// pane under the cursor is looked up.
				Point ptClient = m_graph.PointToClient(Control.MousePosition);
				ZedGraph.GraphPane pane = m_graph.MasterPane.FindPane( ptClient );

				m_graph.ZoomOut( pane );
    		}

			protected override void InnerUpdate()
			{
				Point ptClient = m_graph.PointToClient(Control.MousePosition);
				ZedGraph.GraphPane pane = m_graph.MasterPane.FindPane( ptClient );

				bool visible;
				// The item is hidden and disabled when the cursor is over no pane or when the pane
				// has nothing to undo.
				if( pane == null || pane.ZoomStack.IsEmpty )
				{
					this.Text = "Undo Zoom";
					visible = false;
				}
				else
				{
					// The label names the most recent zoom-stack entry; a state type not listed
					// here keeps the previous text.
					switch(pane.ZoomStack.Top.Type)
					{
						case ZedGraph.ZoomState.StateType.Zoom:
						case ZedGraph.ZoomState.StateType.WheelZoom:
							this.Text = "Undo Zoom";
							break;
						case ZedGraph.ZoomState.StateType.Pan:
							this.Text = "Undo Pan";
							break;
						case ZedGraph.ZoomState.StateType.Scroll:
							this.Text = "Undo Scroll";
							break;
					}
					visible = true;
				}
				this.Enabled = visible;
				this.Visible = visible;
			}
		}

		public class GraphUnzoomAll : Action
		{
			private GraphControl m_graph;
			public GraphUnzoomAll(GraphControl graph)
			{
				m_graph = graph;
				this.Text = "Undo All Zoom/Pan";
			}

			protected override void InnerExecute()
			{
				Point ptClient = m_graph.PointToClient(Control.MousePosition);
				ZedGraph.GraphPane pane = m_graph.MasterPane.FindPane( ptClient );

				// Undoes every zoom, pan and scroll on that pane, not just the latest one.
				m_graph.ZoomOutAll( pane );
    		}

			protected override void InnerUpdate()
			{
				Point ptClient = m_graph.PointToClient(Control.MousePosition);
				ZedGraph.GraphPane pane = m_graph.MasterPane.FindPane( ptClient );

				bool visible;
				// Visible under the same conditions as Undo Zoom: a pane under the cursor with a
				// zoom stack that is not empty.
				if( pane == null || pane.ZoomStack.IsEmpty )
				{
					visible = false;
				}
				else
				{
					visible = true;
				}
				this.Enabled = visible;
				this.Visible = visible;
			}
		}

		public class GraphDefaultScale : Action
		{
			private GraphControl m_graph;
			public GraphDefaultScale(GraphControl graph)
			{
				m_graph = graph;
				this.Text = "Set Scale To Default";
			}

			protected override void InnerExecute()
			{
				Point ptClient = m_graph.PointToClient(Control.MousePosition);
				ZedGraph.GraphPane pane = m_graph.MasterPane.FindPane( ptClient );

				m_graph.RestoreScale( pane );
    		}

			protected override void InnerUpdate()
			{
				Point ptClient = m_graph.PointToClient(Control.MousePosition);
				ZedGraph.GraphPane pane = m_graph.MasterPane.FindPane( ptClient );

				// Unlike the undo items, this one stays visible over empty space and is only
				// disabled there.
				if( pane == null )
				{
					this.Enabled = false;
					return;
				}
				this.Enabled = true;
			}
		}

	}
}
