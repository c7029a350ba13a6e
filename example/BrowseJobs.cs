/*
 * The browsing jobs: file and folder dialogs on the real file system, shown over the main form
 * (which runs the menu actions when idle). Each dialog is shown again after OK until it is
 * cancelled, so one run can pick in several ways and see the bookmarks kept. Paths start at the
 * current folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using TelriRo.Applications.Forms;

using LanneRia.Forms;

namespace Example
{
    public static partial class Program
    {
        /// <summary>
        /// Registers five browsing jobs, each run through RunBrowse, which places the main form at
        /// the top left, runs one dialog job from the Shown event and then closes the form, ending
        /// Application.Run. Open, OpenMany, Save and Folder loop on their dialog's bool result,
        /// printing each pick, and print once more when it turns false. BrowseSelect shows the
        /// selection form once for each browser type. The filter string holds display and pattern
        /// pairs separated by bars, so index 0 selects the text-file pair.
        /// </summary>
        const string TextFilter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";

        static partial void AddBrowseJobs(Dictionary<string, Action<MainForm>> jobs)
        {
            jobs.Add("open", main => RunBrowse(main, Open));
            jobs.Add("openmany", main => RunBrowse(main, OpenMany));
            jobs.Add("save", main => RunBrowse(main, Save));
            jobs.Add("folder", main => RunBrowse(main, Folder));
            jobs.Add("browseselect", main => RunBrowse(main, BrowseSelect));
        }

        static void RunBrowse(MainForm main, Action<MainForm> job)
        {
            main.AutoCommandExecutionEnabled = true;
            main.StartPosition = FormStartPosition.Manual;
            main.Location = Point.Empty;
            main.ClientSize = new Size(900, 700);
            // The job runs only after the form is visible and the message loop is running; Close
            // afterwards makes Application.Run return once the job ends.
            main.Shown += delegate { job(main); main.Close(); };
            Application.Run(main);
        }

        static void Open(MainForm main)
        {
            string file;
            bool ok;
            // The assignment inside the condition keeps the last result, so the final print shows
            // False with whatever the cancelled dialog left in the out parameter.
            while (ok = main.ShowOpenFileDialog(Path.Combine(Environment.CurrentDirectory, "a.txt"), TextFilter, 0, out file))
            {
                Print("open", file);
            }
            Print("open", ok + " " + file);
        }

        static void OpenMany(MainForm main)
        {
            string[] files;
            while (main.ShowMultiOpenFileDialog(Environment.CurrentDirectory, TextFilter, 0, out files))
            {
                foreach (string file in files)
                {
                    Print("openmany", file);
                }
            }
            Print("openmany", "cancelled");
        }

        static void Save(MainForm main)
        {
            string file;
            while (main.ShowSaveFileDialog(Path.Combine(Environment.CurrentDirectory, "new.txt"), TextFilter, 0, out file))
            {
                Print("save", file);
            }
            Print("save", "cancelled");
        }

        static void Folder(MainForm main)
        {
            string folder;
            while (main.ShowFolderBrowserDialog(Environment.CurrentDirectory, out folder))
            {
                Print("folder", folder);
            }
            Print("folder", "cancelled");
        }

        static void BrowseSelect(MainForm main)
        {
            // The second path contains "refused", so the predicate passed below returns false for
            // it; both browser types get the same earlier list.
            string[] earlier = { Path.Combine(Environment.CurrentDirectory, "a.txt"), Path.Combine(Environment.CurrentDirectory, "refused.txt") };
            foreach (BrowserFormType type in new[] { BrowserFormType.FileBrowser, BrowserFormType.FolderBrowser })
            {
                string path;
                bool check;
                bool ok = main.ShowBrowserSelectionForm("Pick a " + (type == BrowserFormType.FileBrowser ? "file:" : "folder:"), "Browse and select", earlier, type,
                    "Remember it", p => !p.Contains("refused"), out path, out check);
                // On a false result only "cancelled" is printed, never path or check.
                Print("browseselect " + type, ok ? path + " checked=" + check : "cancelled");
            }
        }
    }
}
