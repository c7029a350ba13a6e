/*
 * Dialog for editing one object through an AutoScriptControl, which is added to the main panel
 * after the designer layout. SelectedObject reads from and writes to that control directly. A
 * close is vetoed whenever the control reports that it cannot close for the pending DialogResult.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanneRia.CustomControls;
using LanneRia.Controls;
using LanneRia.Controls.Scripting;

namespace LanneRia.Forms
{
	/// <summary>
	/// Dialog for editing the properties of an object.
	/// </summary>
	public class PropertiesForm : OkCancelDialogForm
	{
		private PropertiesBox m_propertiesBox;
		private AutoScriptControl m_autoScriptControl;

		public PropertiesForm()
		{
			InitializeComponent();

			// Created after InitializeComponent and placed at 8,8 inside the 456x398 main panel.
			m_autoScriptControl = new AutoScriptControl();
			m_autoScriptControl.Location = new System.Drawing.Point(8, 8);
			m_autoScriptControl.Name = "m_autoScriptControl";
			m_autoScriptControl.Size = new System.Drawing.Size(440, 384);
			m_autoScriptControl.TabIndex = 0;
		    m_autoScriptControl.UseWindowBackColor = false;

			m_mainPanel.Controls.Add(m_autoScriptControl);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// The pending DialogResult (OK, Cancel or None) is passed, so the decision can depend
			// on how the dialog is being closed; false keeps it open.
			e.Cancel = !m_autoScriptControl.CanClose(DialogResult);
			base.OnClosing (e);
		}

		/// <summary>
		/// Constructor for the form class.
		/// </summary>
		public PropertiesForm(string title)
			: this()
		{
			Text = title;
		}

		private void InitializeComponent()
		{
            m_mainPanel.SuspendLayout();
            SuspendLayout();
            // 
            // m_buttonPanel
            // 
            m_buttonPanel.Location = new System.Drawing.Point(0, 398);
            m_buttonPanel.Size = new System.Drawing.Size(456, 52);
            // 
            // m_mainPanel
            // 
            m_mainPanel.Size = new System.Drawing.Size(456, 398);
            // 
            // PropertiesForm
            // 
            CancelButtonVisible = true;
            ClientSize = new System.Drawing.Size(456, 450);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "PropertiesForm";
            OKButtonVisible = true;
            Text = "Properties";
            m_mainPanel.ResumeLayout(false);
            ResumeLayout(false);

		}

		/// <value>
		/// The selected object in the form.
		/// </value>
		public object SelectedObject
		{
			get
			{
				return m_autoScriptControl.GetObject();
			}
			set
			{
				m_autoScriptControl.SetObject(value);
			}
		}
	}
}
