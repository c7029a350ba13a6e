/*
 * The example program: registers a MainForm with the ApplicationManager and, by its first argument,
 * shows one job's dialogs and prints what comes back on stdout, one line each. The jobs of each
 * area live in the partial files beside this one; run with no argument to list them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TelriRo.Applications;
using TelriRo.Applications.MessageBoxes;
using TelriRo.IO;

using LanneRia.Forms;

namespace Example
{
    public static partial class Program
    {
        /// <summary>
        /// Builds a table from job name to a method that takes the main form. It fills the table
        /// with the dialog jobs below and with whatever each Add…Jobs method adds, then runs the
        /// job named by the first argument. A missing or unknown name prints the usage line and
        /// returns 2. Otherwise visual styles are turned on, the main form is created and handed to
        /// a new ApplicationManager, and the job runs with that form. Each dialog job here shows
        /// its dialogs and prints every result as one "name: value" line through Print.
        /// </summary>
        static partial void AddBrowseJobs(Dictionary<string, Action<MainForm>> jobs);
        static partial void AddScriptJobs(Dictionary<string, Action<MainForm>> jobs);
        static partial void AddListJobs(Dictionary<string, Action<MainForm>> jobs);
        static partial void AddDiagnosticJobs(Dictionary<string, Action<MainForm>> jobs);
        static partial void AddWindowJobs(Dictionary<string, Action<MainForm>> jobs);
        static partial void AddControlJobs(Dictionary<string, Action<MainForm>> jobs);

        /// <summary>
        /// Windows Forms dialogs, file choosers and the clipboard need a single-threaded apartment
        /// on the main thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Keys use the default case-sensitive comparer, so "Message" does not find the message
            // job.
            var jobs = new Dictionary<string, Action<MainForm>>
            {
                { "message", Message }, { "timed", Timed }, { "topmost", TopMost }, { "about", About },
                { "text", Text }, { "select", Select }, { "keyvalue", KeyValue }, { "bool", Bool },
                { "password", Password }, { "login", Login }, { "license", License },
                { "mapdrive", MapDrive }, { "mappath", MapPath }, { "domains", Domains },
            };
            // The Add…Jobs methods that are shown use Dictionary.Add, which throws
            // ArgumentException on a key that is already present, so a job name used twice stops
            // the program before the lookup.
            AddBrowseJobs(jobs);
            AddScriptJobs(jobs);
            AddListJobs(jobs);
            AddDiagnosticJobs(jobs);
            AddWindowJobs(jobs);
            AddControlJobs(jobs);

            Action<MainForm> job;
            // Main reads only args[0]; the menus job looks for "x11" in the full command line
            // itself. With no arguments, the || short-circuits, so args[0] is never indexed.
            if (args.Length == 0 || !jobs.TryGetValue(args[0], out job))
            {
                // Lists every registered job name, separated by spaces.
                Console.WriteLine("usage: Example.exe JOB, where JOB is one of: " + string.Join(" ", jobs.Keys));
                return 2;
            }
            // Visual styles only affect windows created after this call, so it comes before new
            // MainForm().
            Application.EnableVisualStyles();
            MainForm mainForm = new MainForm();
            mainForm.Text = "LanneRia example";
            // The manager is not kept in a local. Jobs that need it later reach it through
            // ApplicationManager.GetBaseInstance().
            new ApplicationManager(mainForm);
            // Dialog jobs return once their modal dialogs close, so Main returns 0 without calling
            // Application.Run. The window jobs block in Application.Run until the form closes.
            job(mainForm);
            return 0;
        }

        /// <summary>
        /// Writes "name: value". The as-cast gives null for non-string values, so only a real empty
        /// string prints as "(none)". A null value prints nothing after the colon, because
        /// concatenation treats null as empty. Other objects print through ToString; a bool, for
        /// example, prints True or False.
        /// </summary>
        static void Print(string name, object value)
        {
            Console.WriteLine(name + ": " + (value as string == "" ? "(none)" : value));
        }

        static void Message(MainForm main)
        {
            // Prints whatever each overload returns for the pressed button. The second call passes
            // its own button captions as a string array.
            Print("message box", main.ShowMessageBox("Save the changes?", "Message", MessageButtons.YesNoCancel, MessageTypes.Question, MessageButtonDefaults.Button1));
            Print("string buttons", main.ShowMessageBox("Pick a colour.", "Message", new[] { "Red", "Green", "Blue" }));
            // The error, warning and information boxes give nothing to print, so a fixed "closed"
            // line follows each one once it returns.
            main.ShowErrorBox("Something failed.", "Error");
            Print("error box", "closed");
            main.ShowWarningBox("Disk almost full.", "Warning");
            Print("warning box", "closed");
            main.ShowInformationBox("All done.", "Information");
            Print("information box", "closed");
        }

        static void Timed(MainForm main)
        {
            // Prints whatever each timed box returns, whether a button was clicked or the box
            // closed on its own.
            Print("timed", main.ShowTimedMessageBox("This box closes itself.", "Timed", new[] { "Stay", "Go" }, 5));
            Print("timed buttons", main.ShowTimedMessageBox("This one too.", "Timed", MessageButtons.OKCancel, 3));
        }

        static void TopMost(MainForm main)
        {
            Print("topmost", main.ShowTopMostMessageForm("Read more at http://localhost/help.", "Top most", new[] { "OK", "Later" }));
        }

        static void About(MainForm main)
        {
            main.ShowAboutForm("LanneRia example\nDialogs and controls for desktop programs.", null, "About");
            Print("about", "closed");
        }

        static void Text(MainForm main)
        {
            string text;
            // True means OK, and text holds the entry through the out parameter. On false, text is
            // ignored and "cancelled" is printed instead.
            Print("text", main.ShowSimpleTextForm("Enter some text:", "Text", "", out text) ? text : "cancelled");
            // The validator accepts input whose trimmed form is non-empty and starts with a
            // letter: "  abc" passes, while "1abc" and "   " fail. The && short-circuit keeps [0]
            // from being read on an empty trimmed string.
            SimpleTextForm form = new SimpleTextForm(input => input.Trim().Length > 0 && char.IsLetter(input.Trim()[0]));
            form.Text = "Simple text";
            form.LabelText = "Name:";
            Print("simple text", form.ShowDialog() == DialogResult.OK ? form.EditableText : "cancelled");
        }

        static void Select(MainForm main)
        {
            string text;
            Print("select", main.ShowTextSelectionForm("Pick a fruit:", "Select", new[] { "apple", "banana", "cherry" }, out text) ? text : "cancelled");
        }

        static void KeyValue(MainForm main)
        {
            KeyValuePairForm form = new KeyValuePairForm();
            form.Text = "Key and value";
            // Key and Value are read only after OK. Key a with value b prints "keyvalue: a=b".
            Print("keyvalue", form.ShowDialog() == DialogResult.OK ? form.Key + "=" + form.Value : "cancelled");
        }

        static void Bool(MainForm main)
        {
            bool value;
            // true is the starting choice. After OK, value holds the chosen radio, printed as True
            // or False.
            Print("bool", main.ShowBooleanRadioForm("Yes please", "No thanks", "Boolean", true, out value) ? value.ToString() : "cancelled");
        }

        static void Password(MainForm main)
        {
            Print("password", main.ShowPasswordForm("Password", "secret"));
        }

        static void Login(MainForm main)
        {
            UserLoginForm form = new UserLoginForm("Login", "alice", new[] { "alice", "bob" });
            // When CreateUser is set, " (new)" follows the chosen user name.
            Print("login", form.ShowDialog() == DialogResult.OK ? form.SelectedUserName + (form.CreateUser ? " (new)" : "") : "cancelled");
        }

        static void License(MainForm main)
        {
            LicenseServerForm form = new LicenseServerForm("27000@licenses");
            Print("license", form.ShowDialog() == DialogResult.OK ? form.LicenseServer : "cancelled");
        }

        static void MapDrive(MainForm main)
        {
            MappedDriveForm form = new MappedDriveForm(new List<string> { "Z:" });
            // drive is null exactly when the dialog was not confirmed, which the next line tests.
            MappedDrive drive = form.ShowDialog() == DialogResult.OK ? form.MappedDrive : null;
            Print("mapdrive", drive == null ? "cancelled" : drive.LocalPath + " -> " + drive.RemotePath + " as " + drive.Username);
        }

        static void MapPath(MainForm main)
        {
            MappedPathForm form = new MappedPathForm(new List<string> { "/data" });
            MappedOSPath path = form.ShowDialog() == DialogResult.OK ? form.MappedPath : null;
            // Joins the six members with " | ", using each one's string form.
            Print("mappath", path == null ? "cancelled" : string.Join(" | ", path.Path, path.WindowsPath, path.LinuxPath, path.MacPath, path.CaseSensitive, path.RegularExpression));
        }

        static void Domains(MainForm main)
        {
            DomainSelectionForm form = new DomainSelectionForm(new[] { "alpha.example", "beta.example", "gamma.example" });
            form.Text = "Domains";
            // Any result other than OK, including closing the window, counts as cancelled and
            // returns before the selection getters are read.
            if (form.ShowDialog() != DialogResult.OK)
            {
                Print("domains", "cancelled");
                return;
            }
            Print("domains", string.Join(", ", form.GetSelectedDomains()));
            Print("thorough search", form.GetPerformThoroughSearch());
            // The range text is printed after the flag even when the restriction is off.
            Print("restrict to range", form.GetRestrictToIpAddressRange() + " " + form.IpAddressRange);
        }
    }
}
