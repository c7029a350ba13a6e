/*
 * Jobs of the diagnostics area: the trace log, the error and message lists, the error report and
 * the mail settings. E-mail goes to the SMTP server on 127.0.0.1 at the port given as the second
 * argument (or LANNERIA_SMTP_PORT, or 2525); the host may be given as the third argument.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using TelriRo.Collections;
using TelriRo.Diagnostics;
using TelriRo.Diagnostics.Reporting;
using TelriRo.Diagnostics.Reporting.Remote;

using LanneRia.Controls;
using LanneRia.Forms;

namespace Example
{
    public static partial class Program
    {
        /// <summary>
        /// Sets up four diagnostic jobs. Errors, Report and MailSetup first call SetMailServer,
        /// which fills the static RemoteErrorReporting settings from the command line and
        /// environment, then show their forms over the main form and print what comes back. Log
        /// instead runs the main form itself, with a timer writing through Trace2 to both the trace
        /// log form and a filtered DualLogBox, and reads the lines of each back through LogLines.
        /// </summary>
        static partial void AddDiagnosticJobs(Dictionary<string, Action<MainForm>> jobs)
        {
            jobs.Add("log", Log);
            jobs.Add("errors", Errors);
            jobs.Add("report", Report);
            jobs.Add("mailsetup", MailSetup);
        }

        static void SetMailServer()
        {
            string[] args = Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the program itself at index 0, so args[2] is the second
            // argument; without it the environment variable is used, and if that is unset or empty
            // the port is 2525. A non-numeric value makes int.Parse throw.
            string port = args.Length > 2 ? args[2] : Environment.GetEnvironmentVariable("LANNERIA_SMTP_PORT");
            RemoteErrorReporting.EmailServer = args.Length > 3 ? args[3] : "127.0.0.1";
            RemoteErrorReporting.Port = string.IsNullOrEmpty(port) ? 2525 : int.Parse(port);
            RemoteErrorReporting.LocalDomainName = "localhost";
            // Each call appends the destination to the list again.
            RemoteErrorReporting.EmailDestinations.Add("support@localhost");
        }

        // Trace2 writes a line every 300 ms ("keep N" and "hide N" in turn) to the trace log form and
        // to a DualLogBox that keeps 10 lines starting with "keep". Ctrl+L closes the trace log,
        // Ctrl+Q the main form.
        static void Log(MainForm main)
        {
            TraceLogForm.ShowLog();
            DualLogBox box = new DualLogBox { Dock = DockStyle.Fill, MaximumLines = 10 };
            box.AddFilter("keep");
            int n = 0;
            Timer timer = new Timer { Interval = 300 };
            // n counts every tick, but only ticks 1 to 40 write: odd n gives "hide 1", "hide 3",
            // even n gives "keep 2", "keep 4"; after 40 the timer keeps ticking without writing.
            timer.Tick += delegate { if (++n <= 40) Trace2.WriteLine((n % 2 == 0 ? "keep " : "hide ") + n); };
            // Joins the log lines of every open TraceLogForm with bars; a form without a ListBox2
            // adds an empty entry, since string.Join treats null as empty.
            Func<string> traceLog = () => string.Join("|", Application.OpenForms.OfType<TraceLogForm>().Select(f => LogLines(f)));
            main.AutoCommandExecutionEnabled = true;
            main.KeyPreview = true;
            main.KeyDown += (sender, e) =>
            {
                if (e.KeyData == (Keys.Control | Keys.L))
                {
                    Print("trace log", traceLog());
                    TraceLogForm.CloseLog();
                    // Reports whether any trace log form is still listed as open after CloseLog.
                    Print("trace log open", Application.OpenForms.OfType<TraceLogForm>().Any());
                }
                else if (e.KeyData == (Keys.Control | Keys.Q))
                {
                    main.Close();
                }
            };
            main.FormClosed += delegate
            {
                Print("dual log", LogLines(box));
                Print("clipboard", Clipboard.GetText().Replace(Environment.NewLine, "|"));
            };
            main.StartPosition = FormStartPosition.Manual;
            main.Location = new Point(0, 320);
            main.ClientSize = new Size(600, 350);
            main.Controls.Add(box);
            timer.Start();
            Application.Run(main);
        }

        // The lines of the first log list under root.
        static string LogLines(Control root)
        {
            foreach (Control c in root.Controls)
            {
                // Depth-first search: a ListBox2 returns its items joined by bars, which is an
                // empty string rather than null when it has no items, so the search stops at the
                // first ListBox2 found.
                string lines = c is ListBox2 ? string.Join("|", ((ListBox2)c).Items.Cast<object>()) : LogLines(c);
                if (lines != null)
                {
                    return lines;
                }
            }
            // null means no ListBox2 anywhere under root.
            return null;
        }

        static void Errors(MainForm main)
        {
            SetMailServer();
            // Only the first line of each traced text is printed.
            Trace2.Listener += (routing, text) => Print("trace", text.Split('\n')[0]);
            ExceptionCollection exceptions = new ExceptionCollection
            {
                new InvalidOperationException("The render queue is full."),
                new IOException("Could not save the scene.", new UnauthorizedAccessException("Access to the scene file is denied.")),
            };
            // The policy is a static setting, so it is changed before each form; the same two
            // exceptions are shown once with reporting enabled and once with it disabled.
            RemoteErrorReporting.RemoteErrorReportingPolicy = RemoteErrorReportingPolicy.Enabled;
            main.ShowExceptions(exceptions, "Errors (reporting enabled)");
            Print("errors", "closed");
            RemoteErrorReporting.RemoteErrorReportingPolicy = RemoteErrorReportingPolicy.Disabled;
            main.ShowExceptions(exceptions, "Errors (reporting disabled)");
            Print("errors", "closed");
            main.ShowMessages(new MessageCollection { "The scene was saved with warnings.", "Two frames were skipped." }, "Messages");
            Print("messages", "closed");
        }

        // Shows the report twice: answer the first (30 s), let the second (5 s) count down.
        static void Report(MainForm main)
        {
            SetMailServer();
            string path = Path.Combine(Path.GetTempPath(), "example-error-report.txt");
            File.WriteAllText(path, ErrorReporting.GetExceptionReport(new InvalidOperationException("Frame 12 failed to render."), ErrorReportDetail.Full));
            Print("report file", path);
            foreach (int seconds in new[] { 30, 5 })
            {
                main.ShowErrorReportForm("Example", "Example error report (" + seconds + " s)", path, seconds);
                // Waits in 200 ms steps until no ErrorReportForm is open, then prints and moves on
                // to the next duration.
                do
                {
                    System.Threading.Thread.Sleep(200);
                }
                while (Application.OpenForms.OfType<ErrorReportForm>().Any());
                Print("report", "closed");
            }
        }

        static void MailSetup(MainForm main)
        {
            SetMailServer();
            ErrorReportingSetup setup = new ErrorReportingSetup();
            OptionsForm form = new OptionsForm();
            form.Text = "Options";
            form.AddComponent("Error Reporting", setup);
            // Any result other than OK prints "cancelled" and skips reading the setup.
            if (form.ShowDialog() != DialogResult.OK)
            {
                Print("mailsetup", "cancelled");
                return;
            }
            Print("policy", setup.ReportingPolicy);
            Print("relay server", setup.SmtpRelayServer + " port " + setup.Port + " ssl " + setup.UseSSL);
            Print("authentication", setup.Username + " / " + setup.Password);
            Print("sender", setup.SenderAccount);
        }
    }
}
