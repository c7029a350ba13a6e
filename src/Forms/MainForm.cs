/*
 * Serves as the application's main window and as the IMainForm service that other code uses to ask
 * for dialogs. Each Show method builds a dialog, centres it, shows it modally with this window as
 * owner, and returns true only for OK. Out parameters get defaults first so they are defined on
 * cancel. If AutoCommandExecutionEnabled is set before the window loads, the shared ActionQueue is
 * drained one action per idle event. ShowForm, HideForm and CloseForm can be called from any
 * thread.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using TelriRo;
using TelriRo.Applications.Commands;
using TelriRo.Applications.Forms;
using TelriRo.Applications.MessageBoxes;
using TelriRo.Collections;
using TelriRo.Diagnostics;
using TelriRo.Scripting;

using LanneRia.CustomControls;

namespace LanneRia.Forms
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public class MainForm : CustomForm, IMainForm
	{
        /// <summary>
        /// Read only once, in the Load handler, so it must be set before the form is first shown;
        /// changing it later neither starts nor stops idle execution.
        /// </summary>
        private Boolean m_autoCommandExecutionEnabled = false;

		public MainForm()
		{
            // 
            // Setup
            // 
            this.Load += new System.EventHandler(this.MainForm_Load);
        }

        private void MainForm_Load(Object sender, System.EventArgs e)
        {
            if (m_autoCommandExecutionEnabled)
            {
                Application.Idle += new System.EventHandler(this.Application_Idle);
                this.Disposed += delegate { Application.Idle -= new System.EventHandler(this.Application_Idle); };
            }
        }

        /// <summary>
        /// Application.Idle fires each time the UI thread's message queue becomes empty, so queued
        /// actions run one at a time on the UI thread.
        /// </summary>
        private void Application_Idle(Object sender, System.EventArgs e)
        {
            ActionQueue.GetInstance().ExecuteNextAction();
        }

        public Boolean AutoCommandExecutionEnabled
        {
            get
            {
                return m_autoCommandExecutionEnabled;
            }
            set
            {
                m_autoCommandExecutionEnabled = value;
            }
        }

        /// <summary>
        /// Virtual so a derived window can supply the refresh; this version only writes a trace
        /// line.
        /// </summary>
        public virtual void UpdateAll()
        {
            Trace2.WriteLine("MainForm.UpdateAll()");
        }

        /// <summary>
        /// Does nothing when no splash screen form exists.
        /// </summary>
        public void CloseSplashScreen()
        {
            if (SplashScreen.SplashScreenForm != null)
            {
                SplashScreen.SplashScreenForm.CloseSplashScreen();
            }
        }

        /// <summary>
        /// Makes a single attempt, so if another process holds the clipboard, SetDataObject throws
        /// to the caller; passing true keeps the data after the application exits.
        /// </summary>
        public void CopyToClipBoard(Object dataObject)
        {
            System.Windows.Forms.Clipboard.SetDataObject(dataObject, true);
        }

        public Boolean ShowOpenFileDialog(String initialFilename, String filter, Int32 filterIndex, out String selectedFilename)
        {
            // Defaults to an empty string so the out value is defined when the user cancels.
            selectedFilename = "";
            FileBrowserForm dialog = new FileBrowserForm(false);
            dialog.SelectedPath = initialFilename;

            // Filter and FilterIndex are set only when a filter is given; otherwise the dialog's
            // settings are left as they are.
            if (!String2.IsEmpty(filter))
            {
                dialog.Filter = filter;
                dialog.FilterIndex = filterIndex;
            }

            DialogResult dialogResult = dialog.ShowDialog(this);
            if (dialogResult != DialogResult.OK)
            {
                dialog.Dispose();
                return false;
            }
            selectedFilename = dialog.SelectedPath;
            dialog.Dispose();
            return true;
        }

        public Boolean ShowMultiOpenFileDialog(String initialFilename, String filter, Int32 filterIndex, out String[] selectedFilenames)
        {
            // An empty array rather than null on cancel, so callers can loop over the result
            // without a null check.
            selectedFilenames = new String[0];
            FileBrowserForm dialog = new FileBrowserForm(false);
            dialog.SelectedPath = initialFilename;
            dialog.MultiFileSelect = true;

            if (!String2.IsEmpty(filter))
            {
                dialog.Filter = filter;
                dialog.FilterIndex = filterIndex;
            }

			DialogResult dialogResult = dialog.ShowDialog(this);
			if (dialogResult != DialogResult.OK)
			{
				dialog.Dispose();
				return false;
			}
            selectedFilenames = dialog.SelectedPaths;
            dialog.Dispose();
            return true;
        }

        public Boolean ShowSaveFileDialog(String initialFilename, String filter, Int32 filterIndex, out String selectedFilename)
        {
            selectedFilename = "";
            // Constructed with true here and false in the open variants; that flag is the only
            // difference from ShowOpenFileDialog.
            FileBrowserForm dialog = new FileBrowserForm(true);
            dialog.SelectedPath = initialFilename;

            if (!String2.IsEmpty(filter))
            {
                dialog.Filter = filter;
                dialog.FilterIndex = filterIndex;
            }

            DialogResult dialogResult = dialog.ShowDialog(this);
            if (dialogResult != DialogResult.OK)
            {
                dialog.Dispose();
                return false;
            }
            selectedFilename = dialog.SelectedPath;
            dialog.Dispose();
            return true;
        }

        public Boolean ShowFolderBrowserDialog(String initialPath, out String selectedPath)
        {
            selectedPath = "";
            FolderBrowserForm dialog = new FolderBrowserForm();
            dialog.SelectedPath = initialPath;

            DialogResult dialogResult = dialog.ShowDialog(this);

            if (dialogResult != DialogResult.OK)
            {
                dialog.Dispose();
                return false;
            }

            selectedPath = dialog.SelectedPath;
            dialog.Dispose();

            return true;
        }

        public String ShowTopMostMessageForm(String message, String title, String[] buttons)
        {
            return TopMostMessageForm.Show(message, title, buttons);
        }

        public void ShowModelessTextToolForm(String text, String title, Icon icon)
        {
            TextToolForm.Show(this, icon, title, text);
        }

        public void ShowTextToolForm(String text, String title, Icon icon)
        {
            TextToolForm.ShowDialog(this, icon, title, text);
        }

        /// <summary>
        /// newText is whatever TextToolForm writes, so callers should rely on it only when true is
        /// returned.
        /// </summary>
        public Boolean ShowTextToolForm(String text, String title, Icon icon, out String newText)
        {
            DialogResult result = TextToolForm.ShowDialog(this, icon, title, text, out newText);
            return (result == DialogResult.OK);
        }

        public Boolean ShowTextToolForm(String[] lines, String title, Icon icon, out String[] newLines)
        {
            DialogResult result = TextToolForm.ShowDialog(this, icon, title, lines, out newLines);
            return (result == DialogResult.OK);
        }

        public void ShowErrorReportForm(String applicationName, String title, String filepath, Int32 timeOutSeconds)
        {
            ErrorReportForm.ShowErrorReport(applicationName, title, filepath, timeOutSeconds);
        }

        public void ShowAboutForm(String aboutMessage, Image aboutImage, String title)
        {
            AboutForm aboutForm = new AboutForm();
            // Centres on this window only while it is visible, because a hidden main window gives
            // no useful position, so the screen is used instead. Every dialog below follows the
            // same rule.
            aboutForm.StartPosition = this.Visible? FormStartPosition.CenterParent: FormStartPosition.CenterScreen;
            aboutForm.AboutText = aboutMessage;
            aboutForm.AboutImage = aboutImage;
            aboutForm.Text = title;
            aboutForm.ShowDialog(this);
            aboutForm.Dispose();
        }

        public void ShowExceptions(ExceptionCollection exceptions, String title)
        {
            ErrorListForm.ShowExceptions(this.Visible? this: null, exceptions, title);
        }

        public void ShowExceptions(ExceptionCollection exceptions, String title, Boolean hideReportAsBug)
        {
            ErrorListForm.ShowExceptions(this.Visible? this: null, exceptions, title, hideReportAsBug);
        }

        public void ShowMessages(MessageCollection messages, String title)
        {
            ErrorListForm.ShowMessages(this.Visible? this: null, messages, title);
        }

        public Boolean ShowSimpleTextForm(String label, String title, String initialValue, out String selectedText)
        {
            selectedText = "";
            EditTextForm editTextForm = new EditTextForm(label);
            editTextForm.StartPosition = this.Visible? FormStartPosition.CenterParent: FormStartPosition.CenterScreen;
            editTextForm.Text = title;
            editTextForm.EditedText = initialValue;

            DialogResult dialogResult = editTextForm.ShowDialog(this);
            if (dialogResult != DialogResult.OK)
            {
                editTextForm.Dispose();
                return false;
            }
            selectedText = editTextForm.EditedText;
            editTextForm.Dispose();
            return true;
        }

        public Boolean ShowTextSelectionForm(String label, String title, String[] values, out String selectedText)
        {
            selectedText = "";
            TextSelectionForm textSelectionForm = new TextSelectionForm(label, values);
            textSelectionForm.StartPosition = this.Visible? FormStartPosition.CenterParent: FormStartPosition.CenterScreen;
            textSelectionForm.Text = title;

            DialogResult dialogResult = textSelectionForm.ShowDialog(this);
            if (dialogResult != DialogResult.OK)
            {
                textSelectionForm.Dispose();
                return false;
            }
            selectedText = textSelectionForm.SelectedText;
            textSelectionForm.Dispose();
            return true;
        }

        /// <summary>
        /// validationMethod is passed to the dialog unchanged; on cancel the out values stay at ""
        /// and false.
        /// </summary>
        public Boolean ShowBrowserSelectionForm(String label, String title, String[] values, BrowserFormType type, String checkboxLabel, GenericDelegate1<Boolean, String> validationMethod, out String selectedText, out Boolean checkboxChecked)
        {
            selectedText    = "";
            checkboxChecked = false;
            BrowserSelectionForm browserSelectionForm = new BrowserSelectionForm(label, values, type, checkboxLabel, validationMethod);
            browserSelectionForm.StartPosition = this.Visible? FormStartPosition.CenterParent: FormStartPosition.CenterScreen;
            browserSelectionForm.Text = title;

            DialogResult dialogResult = browserSelectionForm.ShowDialog(this);
            if (dialogResult != DialogResult.OK)
            {
                return false;
            }
            selectedText = browserSelectionForm.SelectedPath;
            checkboxChecked = browserSelectionForm.CheckboxChecked;
            return true;
        }

        /// <summary>
        /// Never compares the password here; the expected password is passed to PasswordForm, and
        /// this method only reports whether the dialog closed with OK.
        /// </summary>
        public Boolean ShowPasswordForm(String title, String password)
        {
            PasswordForm passwordForm = new PasswordForm();
            passwordForm.StartPosition = this.Visible? FormStartPosition.CenterParent: FormStartPosition.CenterScreen;
            passwordForm.Text = title;
            passwordForm.CorrectPassword = password;

            DialogResult dialogResult = passwordForm.ShowDialog(this);
            return (dialogResult == DialogResult.OK);
        }

        public Boolean ShowBooleanRadioForm(String trueLabel, String falseLabel, String title, Boolean initialValue, out Boolean selectedValue)
        {
            selectedValue = false;
            BooleanRadioForm booleanRadioForm = new BooleanRadioForm();
            booleanRadioForm.StartPosition = this.Visible? FormStartPosition.CenterParent: FormStartPosition.CenterScreen;
            booleanRadioForm.Text = title;
            booleanRadioForm.TrueText = trueLabel;
            booleanRadioForm.FalseText = falseLabel;
            booleanRadioForm.Value = initialValue;

            DialogResult dialogResult = booleanRadioForm.ShowDialog(this);
            if (dialogResult != DialogResult.OK)
            {
                return false;
            }
            selectedValue = booleanRadioForm.Value;
            return true;
        }

        public Boolean ShowPropertiesForm(String title, Object selectedObject)
        {
            PropertiesForm propertiesForm = new PropertiesForm(title);
            propertiesForm.StartPosition = this.Visible? FormStartPosition.CenterParent: FormStartPosition.CenterScreen;
            propertiesForm.SelectedObject = selectedObject;
            DialogResult dialogResult = propertiesForm.ShowDialog(this);
            return (dialogResult == DialogResult.OK);
        }

        /// <summary>
        /// Each call creates a new dialog of the concrete type that ShowSubsetForm accepts.
        /// </summary>
        public ISubsetForm GetSubsetForm()
        {
            return new SubsetForm();
        }

        public Boolean ShowSubsetForm(String title, ref ISubsetForm dialog)
        {
            // Only a SubsetForm, such as one from GetSubsetForm, is shown; null or any other
            // ISubsetForm returns false and no dialog appears. The ref argument is never
            // reassigned, so the caller reads the results from the same object.
            if (dialog is SubsetForm)
            {
                SubsetForm sform = (SubsetForm)dialog;
                sform.StartPosition = this.Visible? FormStartPosition.CenterParent: FormStartPosition.CenterScreen;
                sform.Text = title;
                DialogResult dialogResult = sform.ShowDialog(this);
                if (dialogResult == DialogResult.OK)
                {
                    return true;
                }
            }
            return false;
        }

        public IScriptDialog GetScriptDialog()
        {
            return new ScriptDialog();
        }

        public IOptionsForm GetOptionsForm()
        {
            return new OptionsForm();
        }

        public Boolean ShowOptionsForm(String title, Icon icon, ref IOptionsForm dialog)
        {
            // Only an OptionsForm, such as one from GetOptionsForm, is shown; anything else
            // returns false. A null icon leaves the form's own icon in place.
            if (dialog is OptionsForm)
            {
                OptionsForm oform = (OptionsForm)dialog;
                oform.StartPosition = this.Visible? FormStartPosition.CenterParent: FormStartPosition.CenterScreen;
                oform.Text = title;
                if (icon != null)
                {
                    oform.Icon = icon;
                }
                DialogResult dialogResult = oform.ShowDialog(this);
                if (dialogResult == DialogResult.OK)
                {
                    return true;
                }
            }
            return false;
        }

        public void ShowErrorBox(String message, String title)
        {
            CustomMessageForm.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowWarningBox(String message, String title)
        {
            CustomMessageForm.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ShowInformationBox(String message, String title)
        {
            CustomMessageForm.Show(this, message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public MessageResult ShowMessageBox(String message, String title, MessageButtons buttons, MessageTypes type, MessageButtonDefaults defaultButton)
        {
            MessageBoxButtons msgButtons = LanneRia.Utils.FormUtils.FromMessageButtons(buttons);
            MessageBoxIcon msgIcon = LanneRia.Utils.FormUtils.FromMessageTypes(type);

            // Earlier Designer generated form with reference to parent causes problems when reusing form
            // No one knows why. Workaround is to set parent to null to avoid problem
            // This only shows up in explorer frozen baseline workflow
            // It doesn't show up in the FileReplacer frozen baseline workflow
            try
            {
                // A defaultButton of 0 means no explicit default, so the overload without one is
                // used; any other value is converted by FormUtils.
                if (defaultButton != 0)
                {
                    return LanneRia.Utils.FormUtils.ToMessageResult(CustomMessageForm.Show(this, message, title, msgButtons, msgIcon, LanneRia.Utils.FormUtils.FromMessageButtonDefaults(defaultButton)));
                }
                else
                {
                    return LanneRia.Utils.FormUtils.ToMessageResult(CustomMessageForm.Show(this, message, title, msgButtons, msgIcon));
                }

            }
            catch (ObjectDisposedException)
            {
                // Only ObjectDisposedException leads to this single retry without an owner window;
                // other exceptions, and a failure of the retry itself, go to the caller.
                if (defaultButton != 0)
                {
                    return LanneRia.Utils.FormUtils.ToMessageResult(CustomMessageForm.Show(message, title, msgButtons, msgIcon, LanneRia.Utils.FormUtils.FromMessageButtonDefaults(defaultButton)));
                }
                else
                {
                    return LanneRia.Utils.FormUtils.ToMessageResult(CustomMessageForm.Show(message, title, msgButtons, msgIcon));
                }
            }
        }

        /// <summary>
        /// These string-button overloads take no owner window and return whatever CustomMessageForm
        /// returns for the button that was clicked.
        /// </summary>
        public String ShowMessageBox(String message, String title)
        {
            return CustomMessageForm.Show(message, title);
        }

        public String ShowMessageBox(String message, String title, String[] buttons)
        {
            return CustomMessageForm.Show(message, title, buttons);
        }

        /// <summary>
        /// Both timed overloads pass straight through to TimedMessageForm, with no owner window.
        /// </summary>
        public String ShowTimedMessageBox(String message, String title, String[] buttons, Int32 secondsToDisplay)
        {
            return TimedMessageForm.Show(message, title, buttons, secondsToDisplay);
        }

        public MessageResult ShowTimedMessageBox(String message, String title, MessageButtons buttons, Int32 secondsToDisplay)
        {
            return TimedMessageForm.Show(message, title, buttons, secondsToDisplay);
        }

        /// <summary>
        /// Converts between the library's position and state enums and the Windows Forms
        /// StartPosition and WindowState through FormUtils.
        /// </summary>
        public FormPosition FormPosition
        {
            get
            {
                return LanneRia.Utils.FormUtils.ToFormPosition(this.StartPosition);
            }
            set
            {
                this.StartPosition = LanneRia.Utils.FormUtils.FromFormPosition(value);
            }
        }

        public FormState FormState
        {
            get
            {
                return LanneRia.Utils.FormUtils.ToFormState(this.WindowState);
            }
            set
            {
                this.WindowState = LanneRia.Utils.FormUtils.FromFormState(value);
            }
        }

        public Rectangle GetWorkingArea(Point point)
        {
            // Returns the working area, meaning the screen bounds minus taskbars and docked bars,
            // of the display closest to the point.
            return Screen.GetWorkingArea(point);
        }

        public void ShowForm()
        {
            // From a thread other than the UI thread, the call is passed over with Invoke, which
            // blocks until the UI thread has run it. The repeated call then sees InvokeRequired as
            // false and shows the form. HideForm and CloseForm work the same way.
            if (this.InvokeRequired)
            {
                GenericDelegate0 callback = delegate { this.ShowForm(); };
                this.Invoke(callback);
            }
            else
            {
                this.Show();
            }
        }

        public void HideForm()
        {
            if (this.InvokeRequired)
            {
                GenericDelegate0 callback = delegate { this.HideForm(); };
                this.Invoke(callback);
            }
            else
            {
                this.Hide();
            }
        }

        public void CloseForm()
        {
            if (this.InvokeRequired)
            {
                GenericDelegate0 action = delegate { this.CloseForm(); };
                this.Invoke(action);
            }
            else
            {
                this.Close();
            }
        }

        #region IMainForm Members

        /// <summary>
        /// These explicit IMainForm members forward to the form's own properties; Visible goes
        /// through base.Visible.
        /// </summary>
        Icon IMainForm.Icon
        {
            get
            {
                return this.Icon;
            }
            set
            {
                this.Icon = value;
            }
        }

        Boolean IMainForm.Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                base.Visible = value;
            }
        }

        Point IMainForm.Location
        {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }
        }

        Size IMainForm.Size
        {
            get
            {
                return this.Size;
            }
            set
            {
                this.Size = value;
            }
        }

        Rectangle IMainForm.RestoreBounds
        {
            get
            {
                return this.RestoreBounds;
            }
        }

        Boolean IMainForm.TopMost
        {
            get
            {
                return this.TopMost;
            }
            set
            {
                this.TopMost = value;
            }
        }

        #endregion
    }
}
