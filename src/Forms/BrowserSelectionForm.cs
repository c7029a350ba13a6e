/*
 * Collects one file or folder path from the user through an editable combo box of earlier paths
 * and a browse button that opens a folder or file picker, according to BrowseType. A path chosen
 * in the picker is put at the top of the list if it is new, and then selected. SelectedPath reads
 * the combo text, so it reflects that choice or whatever the user typed. OK closes the form with
 * the OK result, and the Closing handler then runs the optional validation delegate, cancelling
 * the close when it returns false or throws. Cancel and Escape close without validation, and the
 * combo box takes focus with its text selected on Load and again on Shown.
 */
using System;
using System.Windows.Forms;
using TelriRo;
using TelriRo.Applications.Forms;
using TelriRo.Collections.Specialized;
using LanneRia.CustomControls;

namespace LanneRia.Forms
{
    /// <summary>
    /// Form for selecting either files or directories
    /// </summary>
    public class BrowserSelectionForm : DialogForm
    {
        #region Data Members

        BrowserFormType m_browserType = BrowserFormType.FileBrowser;
        /// <summary>
        /// Passed unchanged to the file picker's Filter and not used by the folder picker.
        /// </summary>
        string m_fileFilter = "";            // Filter for file browser
        /// <summary>
        /// Called with SelectedPath when the dialog closes with OK; a true result lets it close,
        /// and a null delegate skips validation.
        /// </summary>
        GenericDelegate1<bool,string> m_validationMethod;

        #region Controls
        CustomCheckBox m_checkBox = null;
        CustomLabel m_label = null;
        CustomButton m_browseButton = null;
        CustomButton m_okButton = null;
        CustomButton m_cancelButton = null;
        CustomComboBox m_pathComboBox = null;
        #endregion // Controls

        #endregion // Data Members

        #region Constructor

        public BrowserSelectionForm()
        {
            // Must run first, since every statement below and every chained constructor uses the
            // controls it creates.
            InitializeComponent();

            m_pathComboBox.Visible = true;
            m_pathComboBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            if (m_browserType == BrowserFormType.FileBrowser)
            {
                m_pathComboBox.AutoCompleteSource = AutoCompleteSource.FileSystem;
            }
            else
            {
                m_pathComboBox.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
            }

            // Enter acts as a click on OK, which goes through the same validation on closing.
            AcceptButton = m_okButton;

            Shown += new EventHandler(BrowserSelectionForm_Shown);
            Load += new EventHandler(BrowserSelectionForm_Load);
        }

        /// <summary>
        /// Each overload chains to the one with fewer arguments, so the label, type and items are
        /// set before the checkbox, and the checkbox before the validator.
        /// </summary>
        public BrowserSelectionForm(string browseLabel, string[] browseItems, BrowserFormType type)
            : this()
        {
            m_label.Text = browseLabel;
            BrowseType = type;
            // Goes through the property setter, which fills the combo and selects the first item.
            BrowseItems = browseItems;
        }

        public BrowserSelectionForm(string browseLabel, string[] browseItems, BrowserFormType type, string checkboxLabel) :
            this(browseLabel, browseItems, type)
        {
            // An empty label leaves the checkbox hidden, as InitializeComponent left it.
            if (!String2.IsEmpty(checkboxLabel))
            {
                m_checkBox.Visible = true;
                m_checkBox.Text = checkboxLabel;
            }
        }

        public BrowserSelectionForm(string browseLabel, string[] browseItems, BrowserFormType type, string checkboxLabel, 
            GenericDelegate1<bool, string> validationMethod) :
            this(browseLabel, browseItems, type, checkboxLabel)
        {
            m_validationMethod = validationMethod;
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// The label above the text box and browse buttons
        /// </summary>
        public string BrowseLabel
        {
            get { return m_label.Text; }
            set { m_label.Text = value; }
        }

        /// <summary>
        /// The type of browser (File or Folder)
        /// </summary>
        public BrowserFormType BrowseType
        {
            get { return m_browserType; }
            set
            {
                m_browserType = value;
                m_pathComboBox.AutoCompleteSource = (value == BrowserFormType.FileBrowser) ? AutoCompleteSource.FileSystem : AutoCompleteSource.FileSystemDirectories;
            }
        }

        /// <summary>
        /// The filter to use for file searching in file browser
        /// </summary>
        public string FileFilter
        {
            get { return m_fileFilter; }
            set { m_fileFilter = value; }
        }

        /// <summary>
        /// The items to browse, the user will see these in a dropdown list
        /// </summary>
        public string[] BrowseItems
        {
            get 
            {
                // Items are copied out as strings through ToString, so the returned array is a
                // snapshot and editing it does not change the list.
                StringCollection2 list = new StringCollection2();

                foreach (object item in m_pathComboBox.ComboItems)
                {
                    list.Add(item.ToString());
                }

                return list.ToArray();
            }
            set 
            {
                m_pathComboBox.ComboItems.Clear();

                // A null array leaves the list empty and the typed text as it was. Any other array
                // replaces the list, clears the text and, if non-empty, selects the first entry;
                // for example {"a", "b"} selects "a".
                if (value != null)
                {
                    foreach (string item in value)
                    {
                        m_pathComboBox.ComboItems.Add(item);
                    }

                    m_pathComboBox.Text = "";
                    if (m_pathComboBox.ComboItems.Count > 0)
                        m_pathComboBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// The label for the checkbox
        /// </summary>
        public string CheckboxLabel
        {
            get { return m_checkBox.Text; }
            set
            {
                // An empty label blanks and hides the checkbox, so no unlabeled box is left in the
                // button panel.
                if (String2.IsEmpty(value))
                {
                    m_checkBox.Text = "";
                    m_checkBox.Visible = false;
                }
                else
                {
                    m_checkBox.Text = value;
                    m_checkBox.Visible = true;
                }
            }
        }

        /// <summary>
        /// The check state of the checkbox
        /// </summary>
        public bool CheckboxChecked
        {
            get { return m_checkBox.Checked; }
            set { m_checkBox.Checked = value; }
        }

        /// <summary>
        /// The text that is selected by the user, either from the combo box or browse button
        /// </summary>
        public string SelectedPath
        {
            // The text is returned as typed; it need not be in the list or exist on disk, and only
            // the validation delegate checks it, on closing.
            get { return m_pathComboBox.Text; }
        }

        #endregion // Properties

        #region Private Methods

        /// <summary>
        /// Handler for the browse button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_browseButton_Click(object sender, EventArgs e)
        {
            if (m_browserType == BrowserFormType.FolderBrowser)
            {
                FolderBrowserForm dialog = new FolderBrowserForm();

                // The folder picker starts at the current text only when it names an existing
                // directory.
                string path = m_pathComboBox.Text;
                // If the path is valid, then start at this location
                if (System.IO.Directory.Exists(path))
                {
                    dialog.SelectedPath = path;
                }

                // This form is passed as owner, so the picker is modal to this dialog.
                DialogResult result = dialog.ShowDialog(this);

                // A path already in the list keeps its place and is only selected; a new one goes
                // to the top. With items {A, B}, picking B selects index 1, while picking C gives
                // {C, A, B} and selects index 0.
                if (result == DialogResult.OK)
                {
                    // Insert at the beginning if not in the combo box
                    if (!m_pathComboBox.ComboItems.Contains(dialog.SelectedPath))
                    {
                        m_pathComboBox.ComboItems.Insert(0, dialog.SelectedPath);
                    }

                    // Select the current item
                    m_pathComboBox.SelectedIndex = m_pathComboBox.ComboItems.IndexOf(dialog.SelectedPath);
                    // Repaints the combo at once, so the new selection shows while the dialog is
                    // still open.
                    m_pathComboBox.Update();
                }
            }
            else
            {
                // The file picker takes the label as its title and the current text as its start
                // path, whether or not that path exists, and allows a single file only.
                FileBrowserForm dialog = new FileBrowserForm(false);
                dialog.Text = m_label.Text;
                dialog.Filter = m_fileFilter;
                dialog.FilterIndex = 0;
                dialog.SelectedPath = m_pathComboBox.Text;
                dialog.MultiFileSelect = false;

                DialogResult result = dialog.ShowDialog();

                // Same insert-and-select rule as the folder branch.
                if (result == DialogResult.OK)
                {
                    // Insert at the beginning if not in the combo box
                    if (!m_pathComboBox.ComboItems.Contains(dialog.SelectedPath))
                    {
                        m_pathComboBox.ComboItems.Insert(0, dialog.SelectedPath);
                    }

                    // Select the current item
                    m_pathComboBox.SelectedIndex = m_pathComboBox.ComboItems.IndexOf(dialog.SelectedPath);
                    m_pathComboBox.Update();
                }
            }
        }
        #endregion // Private Methods

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( BrowserSelectionForm ) );
            this.m_pathComboBox = new LanneRia.CustomControls.CustomComboBox();
            this.m_browseButton = new LanneRia.CustomControls.CustomButton();
            this.m_label = new LanneRia.CustomControls.CustomLabel();
            this.m_checkBox = new LanneRia.CustomControls.CustomCheckBox();
            this.m_okButton = new LanneRia.CustomControls.CustomButton();
            this.m_cancelButton = new LanneRia.CustomControls.CustomButton();
            this.m_buttonPanel.SuspendLayout();
            this.m_mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonPanel
            // 
            this.m_buttonPanel.Controls.Add( this.m_okButton );
            this.m_buttonPanel.Controls.Add( this.m_checkBox );
            this.m_buttonPanel.Controls.Add( this.m_cancelButton );
            this.m_buttonPanel.Location = new System.Drawing.Point( 0, 50 );
            this.m_buttonPanel.Size = new System.Drawing.Size( 593, 52 );
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Controls.Add( this.m_label );
            this.m_mainPanel.Controls.Add( this.m_browseButton );
            this.m_mainPanel.Controls.Add( this.m_pathComboBox );
            this.m_mainPanel.Size = new System.Drawing.Size( 593, 50 );
            // 
            // m_pathComboBox
            // 
            this.m_pathComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_pathComboBox.DropDownHeight = 200;
            this.m_pathComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.m_pathComboBox.FormattingEnabled = true;
            this.m_pathComboBox.IsDroppedDown = false;
            this.m_pathComboBox.Location = new System.Drawing.Point( 8, 24 );
            this.m_pathComboBox.MaxDropDownItems = 8;
            this.m_pathComboBox.Name = "m_pathComboBox";
            this.m_pathComboBox.SelectedIndex = -1;
            this.m_pathComboBox.SelectedItem = null;
            this.m_pathComboBox.SelectedText = "";
            this.m_pathComboBox.Size = new System.Drawing.Size( 544, 21 );
            this.m_pathComboBox.Sorted = false;
            this.m_pathComboBox.TabIndex = 0;
            // 
            // m_browseButton
            // 
            this.m_browseButton.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_browseButton.BackgroundImage" ) ) );
            this.m_browseButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_browseButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_browseButton.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_browseButton.Image = null;
            this.m_browseButton.Location = new System.Drawing.Point( 560, 24 );
            this.m_browseButton.Name = "m_browseButton";
            this.m_browseButton.Size = new System.Drawing.Size( 27, 21 );
            this.m_browseButton.TabIndex = 1;
            this.m_browseButton.Text = "...";
            this.m_browseButton.UseVisualStyleBackColor = false;
            this.m_browseButton.Click += new System.EventHandler( this.m_browseButton_Click );
            // 
            // m_label
            // 
            this.m_label.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_label.Location = new System.Drawing.Point( 8, 0 );
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size( 576, 23 );
            this.m_label.TabIndex = 2;
            this.m_label.Text = "Browse...";
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_label.UseWindowBackColor = false;
            // 
            // m_checkBox
            // 
            this.m_checkBox.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_checkBox.Location = new System.Drawing.Point( 8, 5 );
            this.m_checkBox.Name = "m_checkBox";
            this.m_checkBox.Size = new System.Drawing.Size( 408, 24 );
            this.m_checkBox.TabIndex = 3;
            this.m_checkBox.Text = "Check me...";
            this.m_checkBox.UseVisualStyleBackColor = true;
            this.m_checkBox.Visible = false;
            // 
            // m_okButton
            // 
            this.m_okButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_okButton.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_okButton.BackgroundImage" ) ) );
            this.m_okButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_okButton.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_okButton.Image = null;
            this.m_okButton.Location = new System.Drawing.Point( 432, 7 );
            this.m_okButton.Name = "m_okButton";
            this.m_okButton.Size = new System.Drawing.Size( 75, 21 );
            this.m_okButton.TabIndex = 2;
            this.m_okButton.Text = "OK";
            this.m_okButton.UseVisualStyleBackColor = false;
            this.m_okButton.Click += new System.EventHandler( this.m_okButton_Click );
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_cancelButton.BackgroundImage = ( (System.Drawing.Image)( resources.GetObject( "m_cancelButton.BackgroundImage" ) ) );
            this.m_cancelButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.m_cancelButton.ForeColor = System.Drawing.Color.Gainsboro;
            this.m_cancelButton.Image = null;
            this.m_cancelButton.Location = new System.Drawing.Point( 512, 7 );
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size( 75, 21 );
            this.m_cancelButton.TabIndex = 3;
            this.m_cancelButton.Text = "Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = false;
            this.m_cancelButton.Click += new System.EventHandler( this.m_cancelButton_Click );
            // 
            // BrowserSelectionForm
            // 
            this.ClientSize = new System.Drawing.Size( 593, 102 );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "BrowserSelectionForm";
            this.Text = "Browser Selection Form";
            this.Closing += new System.ComponentModel.CancelEventHandler( this.BrowserSelectionForm_Closing );
            this.m_buttonPanel.ResumeLayout( false );
            this.m_mainPanel.ResumeLayout( false );
            this.ResumeLayout( false );
        }
        #endregion // Component Designer generated code

        private void BrowserSelectionForm_Load(object sender, EventArgs e)
        {
            // ComboBoxFocus runs on both Load and Shown, so the combo text is selected once the
            // form is visible.
            ComboBoxFocus();
        }

        private void BrowserSelectionForm_Shown(object sender, EventArgs e)
        {
            ComboBoxFocus();
        }

        private void ComboBoxFocus()
        {
            // This forces the combobox to loose focus and be inproperly colored, update it with a panel
            m_mainPanel.Focus();
            // This gives the combobox focus and highlights the text proerly.
            m_pathComboBox.Focus();
            // Selecting all the text lets the first keystroke replace the preset path instead of
            // appending to it.
            m_pathComboBox.SelectAll();
        }

        // Handler for the closing event, validate the contents of the text
        private void BrowserSelectionForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Any close with a result other than OK skips the delegate.
            if (DialogResult == DialogResult.OK && m_validationMethod != null)
            {
                bool validated = false;

                // If the delegate throws, the error is shown and validated stays false, so a
                // throwing validator keeps the dialog open just as a false result does.
                try
                {
                    validated = m_validationMethod(SelectedPath);
                }
                catch (Exception ex)
                {
                    ShowErrorBox(TelriRo.Utils.ExceptionUtils.ToString(ex), "Validation Failed");
                }

                if (!validated)
                {
                    // Cancelling the close keeps the dialog open with its text intact and returns
                    // focus to the combo for correction.
                    e.Cancel = true;

                    m_pathComboBox.Focus();
                }
            }
        }

        private void m_okButton_Click(object sender, EventArgs e)
        {
            // Close raises Closing, which may still cancel when validation fails.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Cancel if escape is pressed
            if (keyData == Keys.Escape)
            {
                // Escape closes with Cancel, so the validation in the Closing handler is skipped;
                // the key is still passed on to the base class afterwards.
                DialogResult = DialogResult.Cancel;
                Close();
            }

            return base.ProcessDialogKey(keyData);
        }
    }
}
