using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using LanneRia.Controls.Scripting;
using LanneRia.CustomControls;

using TelriRo;
using TelriRo.Applications;
using TelriRo.Database;
using TelriRo.Diagnostics;
using TelriRo.Drawing;
using TelriRo.Resources;
using TelriRo.Scripting;
using TelriRo.Text;

namespace LanneRia.Forms {
    public class ScriptDialog : MainForm, IScriptDialog {
        private IContainer components;
        private ScriptControl m_mainPanel;

        protected override void Dispose( bool disposing ) {
            if( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent() {
            this.m_mainPanel = new LanneRia.Controls.Scripting.ScriptControl();
            this.SuspendLayout();
            // 
            // m_mainPanel
            // 
            this.m_mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_mainPanel.Location = new System.Drawing.Point( 0, 0 );
            this.m_mainPanel.Name = "m_mainPanel";
            this.m_mainPanel.Size = new System.Drawing.Size( 176, 17 );
            this.m_mainPanel.TabIndex = 0;
            // 
            // ScriptDialog
            // 
            this.ClientSize = new System.Drawing.Size( 176, 17 );
            this.Controls.Add( this.m_mainPanel );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScriptDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Script Dialog";
            this.ResumeLayout( false );

        }

        public ScriptDialog() {
            InitializeComponent();
            AutoCommandExecutionEnabled = true;
            Icon = IconUtils.PreprocessSmallIcon( TelriRoResources.GetIcon( "python2_16.ico" ) );
        }

        #region IScriptDialog Members

        /// <summary>
        /// Show the script dialog, indicate whether the dialog is modal or not.
        /// </summary>
        /// <param name="modal">True will show the dialog box as a modal dialog.</param>
        public void ShowDialog( bool modal ) {
            ApplicationManager manager = ApplicationManager.GetBaseInstance();

            Form parentForm = null;

            if( manager.MainForm != null ) {
                parentForm = (Form)(Object)manager.MainForm;
            }

            if( modal ) {
                base.ShowDialog( parentForm );
            } else {
                Show( parentForm );
            }
        }

        /// <summary>
        /// Close the dialog window.
        /// </summary>
        public void CloseDialog() {
            Close();
        }

        /// <summary>
        /// Sets the size of the dialog box.
        /// </summary>
        /// <param name="width">The width of the dialog box.</param>
        /// <param name="height">The height of the dialog box.</param>
        public void SetSize( int width, int height ) {
            // The caller has to specify both dimensions otherwise the dialog
            // size will remain unchanged.
            if( width >= 0 && height >= 0 ) {
                ClientSize = new Size( width, height );

                m_mainPanel.Width = width;
                if( Width > Screen.PrimaryScreen.WorkingArea.Width ) {
                    Width = Screen.PrimaryScreen.WorkingArea.Width;
                }
                
                if( Height > Screen.PrimaryScreen.WorkingArea.Height ) {
                    Height = Screen.PrimaryScreen.WorkingArea.Height;
                }
            }
        }

        /// <summary>
        /// Sets the title of the dialog box.
        /// </summary>
        /// <param name="title">The title of the dialog box.</param>
        public void SetTitle( string title ) {
            Text = title;
        }

        /// <summary>
        /// Sets the icon to be used for the dialog's titlebar icon.
        /// </summary>
        /// <param name="filename">The icon filename.</param>
        public void SetIcon( string filename ) {
            if( File.Exists( filename ) ) {
                Icon = IconUtils.GetIconFromFile( filename );
            }
        }

        /// <summary>
        /// Returns the value of the control name of the script control.
        /// </summary>
        /// <param name="name">The control name of the script control.</param>
        /// <returns>The value of the script control.</returns>
        public object GetValue( string name ) {
            return m_mainPanel.GetValue( name );
        }

        /// <summary>
        /// Sets the value of a specific control in the dialog.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="value">The value of the control to set.</param>
        public void SetValue( string name, object value ) {
            m_mainPanel.SetValue( name, value );
        }

        /// <summary>
        /// Sets the tooltip on a specific control in the dialog.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="tooltip">The tooltip used on the control.</param>
        public void SetTooltip( string name, string tooltip ) {
            m_mainPanel.SetTooltip( name, tooltip );
        }

        /// <summary>
        /// Gets the enabled value on a specific control in the dialog.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        public bool GetEnabled( string name ) {
            return m_mainPanel.GetEnabled( name );
        }

        /// <summary>
        /// Sets the enabled value on a specific control in the dialog.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="enabled">The enabled value of the control.</param>
        public void SetEnabled( string name, bool enabled ) {
            m_mainPanel.SetEnabled( name, enabled );
        }

        /// <summary>
        /// Sets the items on a specific control in the dialog that uses items.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="items">The items of the control.</param>
        public void SetItems( string name, string[] items ) {
            m_mainPanel.SetItems( name, items );
        }

        /// <summary>
        /// Gets the items on a specific control in the dialog that uses items.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        public string[] GetItems( string name ) {
            return m_mainPanel.GetItems( name );
        }

        /// <summary>
        /// Begin a row of controls.
        /// </summary>
        /// <returns>The UserControl object.</returns>
        public Control AddRow() {
            return m_mainPanel.AddRow();
        }

        /// <summary>
        /// End a row of controls.
        /// </summary>
        public void EndRow() {
            m_mainPanel.EndRow();
        }

        /// <summary>
        /// Adds a tab control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="width">The width of the control.</param>
        /// <param name="height">The height of the control.</param>
        /// <returns>The UserControl object.</returns>
        public Control AddTabControl( string name, int width, int height ) {
            return m_mainPanel.AddTabControl( name, width, height );
        }

        /// <summary>
        /// Ends the tab control.
        /// </summary>
        public void EndTabControl() {
            m_mainPanel.EndTabControl();
        }

        /// <summary>
        /// Adds a tab page to the current tab control.
        /// </summary>
        /// <param name="text">The tab's label.</param>
        /// <returns>The UserControl object.</returns>
        public Control AddTabPage( string text ) {
            return m_mainPanel.AddTabPage( text );
        }

        /// <summary>
        /// Ends the tab page.
        /// </summary>
        public void EndTabPage() {
            m_mainPanel.EndTabPage();
        }

        /// <summary>
        /// Adds a collapsible group box.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="text">The text of the group box.</param>
        /// <param name="collapsible">True when it can be collapsed.</param>
        /// <returns>The UserControl object.</returns>
        public Control AddGroupBox( string name, string text, bool collapsible ) {
            return m_mainPanel.AddGroupBox( name, text, collapsible );
        }

        /// <summary>
        /// Ends the group box.
        /// </summary>
        /// <param name="isCollapsed">True when the group box is collapsed.</param>
        public void EndGroupBox( bool isCollapsed ) {
            m_mainPanel.EndGroupBox( isCollapsed );
        }

        /// <summary>
        /// Ends the group box.
        /// </summary>
        /// <param name="isCollapsed">True when the group box is collapsed.</param>
        /// <param name="newWidth">The new width of the group box.</param>
        public void EndGroupBox( bool isCollapsed, int newWidth ) {
            m_mainPanel.EndGroupBox( isCollapsed, newWidth );
        }

        /// <summary>
        /// Shows the group box context menu.
        /// </summary>
        public void ShowGroupBoxMenu() {
            m_mainPanel.ShowGroupBoxMenu();
        }

        /// <summary>
        /// Collapses all group controls.
        /// </summary>
        public void CollapseAll() {
            m_mainPanel.CollapseAll();
        }

        /// <summary>
        /// Expands all group controls.
        /// </summary>
        public void ExpandAll() {
            m_mainPanel.ExpandAll();
        }

        /// <summary>
        /// Inverts all group controls.
        /// </summary>
        public void Invert() {
            m_mainPanel.Invert();
        }

        /// <summary>
        /// Adds a generic control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddControl( string name, string type, object value ) {
            return m_mainPanel.AddControl( name, type, value );
        }

        /// <summary>
        /// Adds a generic control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="tooltip">The tooltip for the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddControl( string name, string type, object value, string tooltip ) {
            return m_mainPanel.AddControl( name, type, value, tooltip );
        }

        /// <summary>
        /// Adds a generic control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="width">The width of the control.</param>
        /// <param name="height">The height of the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddControl( string name, string type, object value, int width, int height ) {
            return m_mainPanel.AddControl( name, type, value, width, height );
        }

        /// <summary>
        /// Adds a generic control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="width">The width of the control.</param>
        /// <param name="height">The height of the control.</param>
        /// <param name="tooltip">The tooltip for the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddControl( string name, string type, object value, int width, int height, string tooltip ) {
            return m_mainPanel.AddControl( name, type, value, width, height, tooltip );
        }

        /// <summary>
        /// Adds a range control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="minimum">The minimum of the range for the control.</param>
        /// <param name="maximum">The maximum of the range for the control.</param>
        /// <param name="decimalPlaces">The number of decimal places to show in the control.</param>
        /// <param name="increment">The increment for the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddRangeControl( string name, string type, object value, decimal minimum, decimal maximum, int decimalPlaces, decimal increment ) {
            return m_mainPanel.AddRangeControl( name, type, value, minimum, maximum, decimalPlaces, increment );
        }

        /// <summary>
        /// Adds a range control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="minimum">The minimum of the range for the control.</param>
        /// <param name="maximum">The maximum of the range for the control.</param>
        /// <param name="decimalPlaces">The number of decimal places to show in the control.</param>
        /// <param name="increment">The increment for the control.</param>
        /// <param name="tooltip">The tooltip for the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddRangeControl( string name, string type, object value, decimal minimum, decimal maximum, int decimalPlaces, decimal increment, string tooltip ) {
            return m_mainPanel.AddRangeControl( name, type, value, minimum, maximum, decimalPlaces, increment, tooltip );
        }

        /// <summary>
        /// Adds a range control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="minimum">The minimum of the range for the control.</param>
        /// <param name="maximum">The maximum of the range for the control.</param>
        /// <param name="decimalPlaces">The number of decimal places to show in the control.</param>
        /// <param name="increment">The increment for the control.</param>
        /// <param name="width">The width of the control.</param>
        /// <param name="height">The height of the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddRangeControl( string name, string type, object value, decimal minimum, decimal maximum, int decimalPlaces, decimal increment, int width, int height ) {
            return m_mainPanel.AddRangeControl( name, type, value, minimum, maximum, decimalPlaces, increment, width, height );
        }

        /// <summary>
        /// Adds a range control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="minimum">The minimum of the range for the control.</param>
        /// <param name="maximum">The maximum of the range for the control.</param>
        /// <param name="decimalPlaces">The number of decimal places to show in the control.</param>
        /// <param name="increment">The increment for the control.</param>
        /// <param name="width">The width of the control.</param>
        /// <param name="height">The height of the control.</param>
        /// <param name="tooltip">The tooltip for the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddRangeControl( string name, string type, object value, decimal minimum, decimal maximum, int decimalPlaces, decimal increment, int width, int height, string tooltip ) {
            return m_mainPanel.AddRangeControl( name, type, value, minimum, maximum, decimalPlaces, increment, width, height, tooltip );
        }

        /// <summary>
        /// Adds a selection control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="filter">The script filter for the control to use.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddSelectionControl( string name, string type, object value, string filter ) {
            return m_mainPanel.AddSelectionControl( name, type, value, filter );
        }

        /// <summary>
        /// Adds a selection control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="filter">The script filter for the control to use.</param>
        /// <param name="tooltip">The tooltip for the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddSelectionControl( string name, string type, object value, string filter, string tooltip ) {
            return m_mainPanel.AddSelectionControl( name, type, value, filter, tooltip );
        }

        /// <summary>
        /// Adds a selection control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="filter">The script filter for the control to use.</param>
        /// <param name="width">The width of the control.</param>
        /// <param name="height">The height of the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddSelectionControl( string name, string type, object value, string filter, int width, int height ) {
            return m_mainPanel.AddSelectionControl( name, type, value, filter, width, height );
        }

        /// <summary>
        /// Adds a selection control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="filter">The script filter for the control to use.</param>
        /// <param name="width">The width of the control.</param>
        /// <param name="height">The height of the control.</param>
        /// <param name="tooltip">The tooltip for the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddSelectionControl( string name, string type, object value, string filter, int width, int height, string tooltip ) {
            return m_mainPanel.AddSelectionControl( name, type, value, filter, width, height, tooltip );
        }

        /// <summary>
        /// Adds a combo control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="items">The items for the combo control to show.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddComboControl( string name, string type, object value, string[] items ) {
            return m_mainPanel.AddComboControl( name, type, value, items );
        }

        /// <summary>
        /// Adds a combo control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="items">The items for the combo control to show.</param>
        /// <param name="tooltip">The tooltip for the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddComboControl( string name, string type, object value, string[] items, string tooltip ) {
            return m_mainPanel.AddComboControl( name, type, value, items, tooltip );
        }

        /// <summary>
        /// Adds a combo control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="items">The items for the combo control to show.</param>
        /// <param name="width">The width of the control.</param>
        /// <param name="height">The height of the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddComboControl( string name, string type, object value, string[] items, int width, int height ) {
            return m_mainPanel.AddComboControl( name, type, value, items, width, height );
        }

        /// <summary>
        /// Adds a combo control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="items">The items for the combo control to show.</param>
        /// <param name="width">The width of the control.</param>
        /// <param name="height">The height of the control.</param>
        /// <param name="tooltip">The tooltip for the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddComboControl( string name, string type, object value, string[] items, int width, int height, string tooltip ) {
            return m_mainPanel.AddComboControl( name, type, value, items, width, height, tooltip );
        }

        /// <summary>
        /// Adds a radio control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="text">The label text of the radio control.</param>
        /// <param name="groupName">The group that the radio control belongs to.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddRadioControl( string name, string type, object value, string text, string groupName ) {
            return m_mainPanel.AddRadioControl( name, type, value, text, groupName );
        }

        /// <summary>
        /// Adds a radio control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="text">The label text of the radio control.</param>
        /// <param name="groupName">The group that the radio control belongs to.</param>
        /// <param name="tooltip">The tooltip for the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddRadioControl( string name, string type, object value, string text, string groupName, string tooltip ) {
            return m_mainPanel.AddRadioControl( name, type, value, text, groupName, tooltip );
        }

        /// <summary>
        /// Adds a radio control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="text">The label text of the radio control.</param>
        /// <param name="groupName">The group that the radio control belongs to.</param>
        /// <param name="width">The width of the control.</param>
        /// <param name="height">The height of the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddRadioControl( string name, string type, object value, string text, string groupName, int width, int height ) {
            return m_mainPanel.AddRadioControl( name, type, value, text, groupName, width, height );
        }

        /// <summary>
        /// Adds a radio control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="text">The label text of the radio control.</param>
        /// <param name="groupName">The group that the radio control belongs to.</param>
        /// <param name="width">The width of the control.</param>
        /// <param name="height">The height of the control.</param>
        /// <param name="tooltip">The tooltip for the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddRadioControl( string name, string type, object value, string text, string groupName, int width, int height, string tooltip ) {
            return m_mainPanel.AddRadioControl( name, type, value, text, groupName, width, height, tooltip );
        }

        /// <summary>
        /// Adds a radio control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="groupName">The group that the radio control belongs to.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddRadioControl( string name, string type, object value, string groupName ) {
            return m_mainPanel.AddRadioControl( name, type, value, name, groupName );
        }

        /// <summary>
        /// Adds a radio control.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="type">The type of the control to add.</param>
        /// <param name="value">The value for the control to default.</param>
        /// <param name="groupName">The group that the radio control belongs to.</param>
        /// <param name="width">The width of the control.</param>
        /// <param name="height">The height of the control.</param>
        /// <returns>The script control object.</returns>
        public IScriptControl AddRadioControl( string name, string type, object value, string groupName, int width, int height ) {
            return m_mainPanel.AddRadioControl( name, type, value, name, groupName, width, height );
        }

        /// <summary>
        /// Open a file browser dialog box.
        /// </summary>
        /// <param name="initialFilename">The initial filename.</param>
        /// <param name="filter">The file filter.</param>
        /// <param name="filterIndex">The filter index.</param>
        public string ShowOpenFileBrowser( string initialFilename, string filter, int filterIndex ) {
            string filename;
            bool result = ShowOpenFileDialog( initialFilename, filter, filterIndex, out filename );

            if( result == true ) {
                return filename;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Open a file browser dialog box allowing for multiple files to be selected.
        /// </summary>
        /// <param name="initialFilename">The initial filename.</param>
        /// <param name="filter">The file filter.</param>
        /// <param name="filterIndex">The filter index.</param>
        public string[] ShowMultiOpenFileBrowser( string initialFilename, string filter, int filterIndex ) {
            string[] filenames;
            bool result = ShowMultiOpenFileDialog( initialFilename, filter, filterIndex, out filenames );

            if( result == true ) {
                return filenames;
            } else {
                return new string[0];
            }
        }

        /// <summary>
        /// Open a file browser dialog box.
        /// </summary>
        /// <param name="initialFilename">The initial filename.</param>
        /// <param name="filter">The file filter.</param>
        /// <param name="filterIndex">The filter index.</param>
        public string ShowSaveFileBrowser( string initialFilename, string filter, int filterIndex ) {
            string filename;
            bool result = ShowSaveFileDialog( initialFilename, filter, filterIndex, out filename );

            if( result == true ) {
                return filename;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Opens the folder browser dialog box.
        /// </summary>
        /// <param name="initialPath">The initial path.</param>
        /// <returns>The path that was chosen.</returns>
        public string ShowFolderBrowser( string initialPath ) {
            string path;
            bool result = ShowFolderBrowserDialog( initialPath, out path );

            if( result == true ) {
                return path;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Loads the settings file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="controlNames">The controls being used in the dialog.</param>
        public void LoadSettings( string filename, string[] controlNames ) {
            if( controlNames == null ) {
                throw new ArgumentNullException( "controlNames" );
            }

            if( File.Exists( filename ) ) {
                Hashtable table = HashtableReader.FromTextFile( filename, true );

                foreach( string key in controlNames ) {
                    if( m_mainPanel.NameControlPairs.ContainsKey( key ) && table.ContainsKey( key ) ) {

                        // Loading settings is best effort - we won't allow an exception to disrupt the loading
                        // of other settings.
                        try {
                            m_mainPanel.NameControlPairs[key].TheValue = table[key];
                        } catch( Exception e ) {
                            string[] exceptionMessage = {
                                "An error occurred while loading initial setting for ", key, ": ", e.Message
                            };
                            Trace2.WriteLine( String2.BuildString( exceptionMessage ) );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the settings file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="controlNames">The controls being used in the dialog.</param>
        public void SaveSettings( string filename, string[] controlNames ) {
            if( controlNames == null ) {
                throw new ArgumentNullException( "controlNames" );
            }

            try {
                Hashtable table = new Hashtable();

                foreach( string key in controlNames ) {
                    if( m_mainPanel.NameControlPairs.ContainsKey( key ) ) {
                        table.Add( key, m_mainPanel.NameControlPairs[key].TheValue );
                    }
                }

                HashtableWriter.WriteToTextFile( filename, table );
            } catch( Exception e ) {
                string[] exceptionMessage = {
                    "An error occurred while trying to save the settings:", 
                    Environment.NewLine,
                    e.Message,
                    Environment.NewLine,
                    Environment.NewLine,
                    "Check that your settings to be saved have been defined correctly."
                };
                throw new Exception( String2.BuildString( exceptionMessage ) );
            }
        }

        /// <summary>
        /// Load tooltips from a file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        public void LoadTooltips( string filename ) {
            if( File.Exists( filename ) ) {
                try {
                    Hashtable table = HashtableReader.FromTextFile( filename, true );

                    foreach( string key in table.Keys ) {
                        if( m_mainPanel.NameControlPairs.ContainsKey( key ) ) {
                            m_mainPanel.SetTooltip( key, (string)table[key] );
                        }
                    }
                } catch( Exception e ) {
                    string[] exceptionMessage = {
                        "An error occurred while trying to load the tooltips:", 
                        Environment.NewLine,
                        e.Message,
                        Environment.NewLine,
                        Environment.NewLine,
                        "Check that your tooltips have been defined correctly."
                    };
                    throw new Exception( String2.BuildString( exceptionMessage ) );
                }
            }
        }

        #endregion
    }
}
