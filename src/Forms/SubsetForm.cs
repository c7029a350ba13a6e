/*
 * A dialog for choosing a subset of items: an instruction label sits above a SubsetControl holding
 * selected and unselected lists, inside the OK/Cancel frame. Every ISubsetForm property reads or
 * writes straight through to the label or the subset control and keeps no state of its own. A
 * caller sets the lists, captions and sort flags before showing the dialog, then reads the lists
 * back after it closes.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;

using TelriRo.IO;
using LanneRia.CustomControls;

namespace LanneRia.Forms
{
	/// <summary>
	/// Dialog for choosing a subset of items.
	/// </summary>
	public class SubsetForm : OkCancelDialogForm, TelriRo.Applications.Forms.ISubsetForm
	{
		private CustomLabel m_instructions;
		private LanneRia.Controls.SubsetControl m_subsetControl;

		public SubsetForm()
		{			
			InitializeComponent();	
		}

		#region ISubsetForm

		/// <summary>
		/// This label's text is also what the interface's Instructions member exposes.
		/// </summary>
		public string Instructions
		{
			get { return m_instructions.Text; }
			set { m_instructions.Text = value; }
		}

		public string[] SelectedItems
		{
			get { return m_subsetControl.SelectedItems; }
			set { m_subsetControl.SelectedItems = value; }
		}

		public string[] UnselectedItems
		{
			get { return m_subsetControl.UnselectedItems; }
			set { m_subsetControl.UnselectedItems = value; }
		}

		/// <summary>
		/// The sort flags are passed to the subset control unchanged; the designer starts both at
		/// false.
		/// </summary>
		public bool SortSelectedItems
		{
			get { return m_subsetControl.SortSelectedItems; }
			set { m_subsetControl.SortSelectedItems = value; }
		}

		public bool SortUnselectedItems
		{
			get { return m_subsetControl.SortUnselectedItems; }
			set { m_subsetControl.SortUnselectedItems = value; }
		}

		/// <summary>
		/// Captions start as "Selected" and "Unselected", and both tooltips start empty.
		/// </summary>
		public string SelectedItemsText
		{
			get { return m_subsetControl.SelectedItemsText; }
			set { m_subsetControl.SelectedItemsText = value; }
		}

		public string UnselectedItemsText
		{
			get { return m_subsetControl.UnselectedItemsText; }
			set { m_subsetControl.UnselectedItemsText = value; }
		}

		public string SelectedItemsToolTip
		{
			get { return m_subsetControl.SelectedItemsToolTip; }
			set { m_subsetControl.SelectedItemsToolTip = value; }
		}

		public string UnselectedItemsToolTip
		{
			get { return m_subsetControl.UnselectedItemsToolTip; }
			set { m_subsetControl.UnselectedItemsToolTip = value; }
		}

		#endregion
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_instructions = new CustomLabel();
			this.m_subsetControl = new LanneRia.Controls.SubsetControl();
			this.m_mainPanel.SuspendLayout();
			this.SuspendLayout();
			//
			// m_buttonPanel
			//
			m_buttonPanel.Location = new System.Drawing.Point( 0, 289 );
			m_buttonPanel.Size = new System.Drawing.Size( 342, 52 );
			//
			// m_mainPanel
			//
			m_mainPanel.Controls.Add( m_subsetControl );
			m_mainPanel.Controls.Add( m_instructions );
			m_mainPanel.Size = new System.Drawing.Size( 342, 289 );
			// 
			// m_Instructions
			//
			this.m_instructions.Anchor = ( (AnchorStyles) ( ( ( AnchorStyles.Top | AnchorStyles.Left )
				| AnchorStyles.Right ) ) );
			this.m_instructions.ForeColor = System.Drawing.Color.Gainsboro;
			this.m_instructions.Location = new System.Drawing.Point(8, 8);
			this.m_instructions.Name = "m_instructions";
			this.m_instructions.Size = new System.Drawing.Size(328, 32);
			this.m_instructions.TabIndex = 3;
			this.m_instructions.Text = "Instructions";
			this.m_instructions.UseWindowBackColor = false;
			// 
			// m_subsetControl
			// 
			this.m_subsetControl.Anchor = ( (AnchorStyles) ( (((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right) ) );
			this.m_subsetControl.Location = new System.Drawing.Point(8, 48);
			this.m_subsetControl.Name = "m_subsetControl";
			this.m_subsetControl.SelectedItems = new string[0];
			this.m_subsetControl.SelectedItemsText = "Selected";
			this.m_subsetControl.SelectedItemsToolTip = "";
			this.m_subsetControl.Size = new System.Drawing.Size(328, 240);
			this.m_subsetControl.SortSelectedItems = false;
			this.m_subsetControl.SortUnselectedItems = false;
			this.m_subsetControl.TabIndex = 2;
			this.m_subsetControl.UnselectedItems = new string[0];
			this.m_subsetControl.UnselectedItemsText = "Unselected";
			this.m_subsetControl.UnselectedItemsToolTip = "";
			this.m_subsetControl.UseWindowBackColor = false;
			//
			// SubsetForm
			//
			this.CancelButtonVisible = true;
			this.ClientSize = new System.Drawing.Size(342, 341);
			this.MinimumSize = new System.Drawing.Size( 350, 363 );
			this.Name = "SubsetForm";
			this.OKButtonVisible = true;
			this.m_mainPanel.ResumeLayout( false );
			this.ResumeLayout(false);
		}
		#endregion

		#region Explicit Interface ISubsetForm

		/// <summary>
		/// An explicit implementation forwarding to the form's own Icon, so callers holding only
		/// the interface can still set the dialog icon.
		/// </summary>
		Icon TelriRo.Applications.Forms.ISubsetForm.Icon
		{
			get { return this.Icon; }
			set { this.Icon = value; }
		}

		#endregion
	}
}
