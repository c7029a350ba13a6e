/*
 * A MenuStrip that draws itself with the shared renderer from
 * CustomToolStripRenderer.GetCustomToolStripRenderer, so every menu built on it looks the same.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace LanneRia.CustomControls
{
	public class CustomMenuStrip : MenuStrip
	{
		private IContainer components;

		#region Construction / Destruction

		public CustomMenuStrip()
		{
			InitializeComponent();

			Renderer = CustomToolStripRenderer.GetCustomToolStripRenderer();
		}

		public CustomMenuStrip(IContainer container)
			: this()
		{
			// Adding the strip to the container lets the container dispose it along with its other
			// components.
			container.Add(this);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
