/*
 * Options dialog that implements IOptionsForm by passing every call straight to one OptionsBox.
 * The box fills the main panel and is anchored on all sides. Image lists, objects, components and
 * the selection are all held by the box, not by the form. A close is refused whenever the box
 * reports that it cannot close for the current DialogResult.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using TelriRo;
using LanneRia.CustomControls;
using LanneRia.Controls;
using TelriRo.Applications.Forms;
using TelriRo.Applications.Controls;

namespace LanneRia.Forms
{
	/// <summary>
	/// Summary description for OptionsForm.
	/// </summary>
	public class OptionsForm : OkCancelDialogForm, IOptionsForm
	{
		private OptionsBox m_optionsBox;

		public OptionsForm()
		{
			InitializeComponent();
		}

		public void SetLargeImageList(ImageList imageList)
		{
			m_optionsBox.SetLargeImageList(imageList);
		}
		public void SetSmallImageList(ImageList imageList)
		{
			m_optionsBox.SetSmallImageList(imageList);
		}
		public void AddLargeImage(Image image)
		{
			m_optionsBox.AddLargeImage(image);
		}
		public void AddSmallImage(Image image)
		{
			m_optionsBox.AddSmallImage(image);
		}
		public void AddObject(string name, object obj)
		{
			m_optionsBox.AddObject(name, obj);
		}
		public void AddObject(string name, object obj, int imageIndex)
		{
			m_optionsBox.AddObject(name, obj, imageIndex);
		}
		public void AddComponent(string name, IOptionsFormControl component)
		{
			m_optionsBox.AddComponent(name, component);
		}
		public void AddComponent(string name, IOptionsFormControl component, int imageIndex)
		{
			m_optionsBox.AddComponent(name, component, imageIndex);
		}
		/// <summary>
		/// Returns the object added under name (for a component, the component); the form keeps no copy.
		/// </summary>
		public object GetObject(string name)
		{
			return m_optionsBox.GetObject(name);
		}
		public void SetSelection(string name)
		{
			m_optionsBox.SetSelection(name);
		}
		private void InitializeComponent()
		{
			this.m_optionsBox = new LanneRia.Controls.OptionsBox();
			this.m_mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.Location = new Point(0, 413);
			this.m_buttonPanel.Size = new Size(805, 52);
			// 
			// m_mainPanel
			// 
			this.m_mainPanel.Controls.Add(this.m_optionsBox);
			this.m_mainPanel.Size = new Size(805, 413);
			// 
			// m_optionsBox
			// 
			this.m_optionsBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right;
			this.m_optionsBox.Location = new Point(8, 8);
			this.m_optionsBox.Name = "m_optionsBox";
			this.m_optionsBox.Size = new Size(788, 400);
			this.m_optionsBox.TabIndex = 0;
			this.m_optionsBox.UseWindowBackColor = false;
			// 
			// OptionsForm
			// 
			this.CancelButtonVisible = true;
			this.ClientSize = new Size(805, 465);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "OptionsForm";
			this.OKButtonVisible = true;
			this.m_mainPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

	    protected override void OnClosing(CancelEventArgs e)
	    {
	        // Same veto as in PropertiesForm: if CanClose returns false, the dialog stays open.
	        e.Cancel = !m_optionsBox.CanClose(DialogResult);
	        base.OnClosing(e);
	    }
	}
}
