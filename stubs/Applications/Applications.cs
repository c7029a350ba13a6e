// Stand-in for the missing TelriRo library: the application hub (ApplicationManager) with its
// options store, status text stack and progress reporting, plus small option types.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TelriRo.Applications.Forms;
using TelriRo.Applications.Status;

namespace TelriRo.Applications
{
    public enum HistogramType
    {
        DefaultPoints,
        Filled,
        Bars,
        Lines
    }

    public class BrowserBookmark
    {
        private string m_name = "";
        private string m_path = "";

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Path
        {
            get { return m_path; }
            set { m_path = value; }
        }
    }

    // Named options kept in memory: GetOption returns null for a name never set.
    public class ApplicationOptions
    {
        private readonly Dictionary<string, object> m_options = new Dictionary<string, object>();
        private Size m_textToolFormSize = Size.Empty;
        private List<BrowserBookmark> m_browserBookmarks = new List<BrowserBookmark>();

        public object GetOption(string name)
        {
            object value;
            lock (m_options)
            {
                return m_options.TryGetValue(name, out value) ? value : null;
            }
        }

        public void SetOption(string name, object value)
        {
            lock (m_options)
            {
                m_options[name] = value;
            }
        }

        // Size.Empty until a size has been saved.
        public Size TextToolFormSize
        {
            get { return m_textToolFormSize; }
            set { m_textToolFormSize = value; }
        }

        // Never null: setting null stores an empty list.
        public List<BrowserBookmark> BrowserBookmarks
        {
            get { return m_browserBookmarks; }
            set { m_browserBookmarks = value ?? new List<BrowserBookmark>(); }
        }
    }

    public interface IOptionsProvider
    {
        void LoadOptions(ApplicationOptions options);
        void SaveOptions(ApplicationOptions options);
    }

    // A program registers itself by constructing one: new ApplicationManager(mainForm). The last one
    // constructed is the base instance.
    public class ApplicationManager
    {
        private static ApplicationManager s_baseInstance;

        private readonly object m_lock = new object();
        private readonly IMainForm m_mainForm;
        private ApplicationOptions m_options = new ApplicationOptions();
        private bool m_keyboardShortcuts = true;
        private readonly Stack<string> m_statusStack = new Stack<string>();
        private int m_progressTotal;
        private int m_progressCount;
        private int m_progressPercent = -1;

        public ApplicationManager(IMainForm mainForm)
        {
            m_mainForm = mainForm;
            s_baseInstance = this;
        }

        // Null until an ApplicationManager has been constructed.
        public static ApplicationManager GetBaseInstance()
        {
            return s_baseInstance;
        }

        public IMainForm MainForm
        {
            get { return m_mainForm; }
        }

        public ApplicationOptions OptionsBase
        {
            get { return m_options; }
            set { m_options = value; }
        }

        // Whether menus show their shortcut keys.
        public bool KeyboardShortcuts
        {
            get { return m_keyboardShortcuts; }
            set { m_keyboardShortcuts = value; }
        }

        // Shows text as the status until the matching PopStatus.
        public void PushStatus(string text)
        {
            lock (m_lock)
            {
                m_statusStack.Push(text ?? "");
            }
            StatusManager.GetInstance().UpdateStatus(text ?? "");
        }

        // Restores the status text shown before the last PushStatus ("" when none is left).
        public void PopStatus()
        {
            string text;
            lock (m_lock)
            {
                if (m_statusStack.Count > 0)
                {
                    m_statusStack.Pop();
                }
                text = m_statusStack.Count > 0 ? m_statusStack.Peek() : "";
            }
            StatusManager.GetInstance().UpdateStatus(text);
        }

        // Starts counting towards total steps and reports 0 percent.
        public void StartProgress(int total)
        {
            lock (m_lock)
            {
                m_progressTotal = Math.Max(0, total);
                m_progressCount = 0;
                m_progressPercent = -1;
            }
            ReportProgress(0);
        }

        // Counts one step and reports the new percentage when it changes.
        public void AdvanceProgress()
        {
            int percent;
            lock (m_lock)
            {
                if (m_progressCount < m_progressTotal)
                {
                    m_progressCount++;
                }
                percent = m_progressTotal > 0 ? (int)(m_progressCount * 100L / m_progressTotal) : 100;
            }
            ReportProgress(percent);
        }

        // Ends the progress run and clears the bar (reports 0 percent).
        public void FinishProgress()
        {
            lock (m_lock)
            {
                m_progressTotal = 0;
                m_progressCount = 0;
                m_progressPercent = -1;
            }
            ReportProgress(0);
        }

        private void ReportProgress(int percent)
        {
            lock (m_lock)
            {
                if (percent == m_progressPercent)
                {
                    return;
                }
                m_progressPercent = percent;
            }
            StatusManager.GetInstance().UpdateProgress(percent);
        }

        // Shows the exception's full text in an error message box; callable from any thread.
        public static void DisplayError(Exception exception)
        {
            string text = exception != null ? exception.ToString() : "An unknown error occurred.";
            string title = Application.ProductName;
            title = String2.IsEmpty(title) ? "Error" : title + " - Error";
            MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
