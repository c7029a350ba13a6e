/*
 * Shows a dialog with a label and an editable combo box, where the user types a string or picks
 * one from a list. The Items property copies between a string array and the combo entries. When
 * the dialog closes with OK, an optional validation delegate checks the text; if the check fails,
 * the close is cancelled and focus returns to the combo box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TelriRo;
using TelriRo.Collections;
using TelriRo.Collections.Specialized;

namespace LanneRia.Forms
{
    public class TextSelectionForm : OkCancelDialogForm
    {
        private SelectedTextValid m_validationMethod;

        private LanneRia.CustomControls.CustomComboBox m_comboBox;
        private LanneRia.CustomControls.CustomLabel m_label;

        public TextSelectionForm(String labelText, String[] items)
        {
            InitializeComponent();
            m_comboBox.Visible = true;
            m_label.Text = labelText;
            // Must follow InitializeComponent, because that is where the combo box is created.
            Items = items;
        }

        public TextSelectionForm(String labelText, String[] items, SelectedTextValid validationMethod)
            : this(labelText, items)
        {
            this.m_validationMethod = validationMethod;
        }



        public String LabelText
        {
            get { return m_label.Text; }
            set { m_label.Text = value; }
        }


        public String[] Items
        {
            get
            {
                StringCollection2 collection = new StringCollection2();

                // Each entry is converted with ToString and added through the base
                // StringCollection's Add.
                foreach (Object item in m_comboBox.ComboItems)
                    ((System.Collections.Specialized.StringCollection)collection).Add(item.ToString());

                return collection.ToArray();
            }

            set
            {
                // The list is cleared even for null, which leaves it empty and does not reset the
                // text.
                m_comboBox.ComboItems.Clear();

                if (value != null)
                {
                    foreach (String item in value)
                        m_comboBox.ComboItems.Add(item);

                    // Blanking the text and then selecting index 0 makes the first item the
                    // starting text; an empty array leaves the text blank.
                    m_comboBox.Text = "";

                    if (m_comboBox.ComboItems.Count > 0)
                        m_comboBox.SelectedIndex = 0;
                }
            }
        }

        public String SelectedText
        {
            // Returns whatever was typed, which need not be one of the Items.
            get { return m_comboBox.Text; }
            set { m_comboBox.Text = value; }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_label = new LanneRia.CustomControls.CustomLabel();
            this.m_comboBox = new LanneRia.CustomControls.CustomComboBox();
            this.m_mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Location = new System.Drawing.Point(0, 46);
            this.m_buttonPanel.Size = new System.Drawing.Size(593, 52);
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Controls.Add(this.m_comboBox);
            this.m_mainPanel.Controls.Add(this.m_label);
            this.m_mainPanel.Size = new System.Drawing.Size(593, 46);
            // 
            // m_label
            // 
            this.m_label.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_label.Location = new System.Drawing.Point(8, 0);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(576, 24);
            this.m_label.TabIndex = 1;
            this.m_label.Text = "Description...";
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_label.UseWindowBackColor = false;
            // 
            // m_comboBox
            // 
            this.m_comboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_comboBox.DropDownHeight = 200;
            this.m_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_comboBox.FormattingEnabled = true;
            this.m_comboBox.IsDroppedDown = false;
            this.m_comboBox.Location = new System.Drawing.Point(8, 24);
            this.m_comboBox.MaxDropDownItems = 8;
            this.m_comboBox.Name = "m_comboBox";
            this.m_comboBox.SelectedIndex = -1;
            this.m_comboBox.SelectedItem = null;
            this.m_comboBox.SelectedText = "";
            this.m_comboBox.Size = new System.Drawing.Size(576, 21);
            this.m_comboBox.Sorted = false;
            this.m_comboBox.TabIndex = 0;
            // 
            // TextSelectionForm
            // 
            this.CancelButtonVisible = true;
            this.ClientSize = new System.Drawing.Size(593, 98);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TextSelectionForm";
            this.OKButtonVisible = true;
            this.Text = "Text Selection Form";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.TextSelectionForm_Closing);
            this.m_mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private void TextSelectionForm_Closing(object sender, CancelEventArgs e)
        {
            // Closing fires for every kind of close, but only OK runs validation, so Cancel or the
            // close box skips it.
            if (DialogResult == DialogResult.OK && m_validationMethod != null)
                if (m_validationMethod(SelectedText) == false)
                {
                    // Cancelling keeps the dialog open so the user can correct the text.
                    e.Cancel = true;
                    m_comboBox.Focus();
                }
        }
    }
}
