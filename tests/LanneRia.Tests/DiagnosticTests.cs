/*
 * Drives the diagnostic windows end to end. It covers the trace log window and a DualLogBox fed by
 * Trace2, the exception and message lists, the timed error report form, and the mail relay page of
 * ErrorReportingSetup inside an OptionsForm. Mail checks rely on the static RemoteErrorReporting
 * settings, which UseServer sets again before each mail test, and on Mail, which polls the SMTP
 * server's printout until a message carrying a fresh Marker appears. The printout is read whole
 * and may hold other messages, so each test looks only for its own random marker, and it checks
 * for absence with a short wait. Relay failures are provoked with a loopback TcpListener that is
 * either stopped at once or answers like a server that demands authentication.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

using TelriRo.Collections;
using TelriRo.Diagnostics;
using TelriRo.Diagnostics.Reporting;
using TelriRo.Diagnostics.Reporting.Remote;

using LanneRia.Controls;
using LanneRia.CustomControls;
using LanneRia.Forms;
using Xunit;

namespace LanneRia.Tests
{
    /// <summary>
    /// Trace log, error list, error report and mail settings. E-mail goes to the SMTP server on
    /// 127.0.0.1:LANNERIA_SMTP_PORT (default 2525), whose printout is read from LANNERIA_SMTP_LOG
    /// (default /tmp/lanneria-smtp.log), as .ci/run starts it.
    /// </summary>
    public class DiagnosticTests
    {
        /// <summary>
        /// Read on each access. An unset variable falls back to the default, while a set but
        /// non-numeric value makes int.Parse throw.
        /// </summary>
        static int SmtpPort
        {
            get { return int.Parse(Environment.GetEnvironmentVariable("LANNERIA_SMTP_PORT") ?? "2525"); }
        }

        /// <summary>
        /// A short random tag made of "m" and the first 8 hex digits of a GUID in N format. Putting
        /// it into subjects, bodies and sender names lets Mail pick one test's message out of a
        /// shared printout.
        /// </summary>
        static string Marker()
        {
            return "m" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// RemoteErrorReporting settings are static, so each mail test sets them again. Clearing
        /// the destinations first leaves exactly one recipient even when an earlier test added
        /// others.
        /// </summary>
        static void UseServer()
        {
            RemoteErrorReporting.EmailServer = "127.0.0.1";
            RemoteErrorReporting.Port = SmtpPort;
            RemoteErrorReporting.LocalDomainName = "localhost";
            RemoteErrorReporting.EmailDestinations.Clear();
            RemoteErrorReporting.EmailDestinations.Add("support@localhost");
        }

        // The printed message that contains marker, or null when none comes within the wait.
        static string Mail(string marker, int seconds = 15)
        {
            string log = Environment.GetEnvironmentVariable("LANNERIA_SMTP_LOG") ?? "/tmp/lanneria-smtp.log";
            // Polls every 200 ms until the deadline and rereads the whole log on each pass, so a
            // message that is still being written is found on a later pass once its marker is in
            // the text.
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(200))
            {
                // Quoted-printable soft line breaks and "=3D" undone.
                string text = File.Exists(log) ? File.ReadAllText(log).Replace("=\n", "").Replace("=3D", "=") : "";
                // Splitting on the separator the server prints gives one chunk per message, plus
                // whatever precedes the first separator. The first chunk that holds the marker is
                // returned, so two messages sharing a marker yield the earlier one.
                string mail = text.Split(new[] { "---------- MESSAGE FOLLOWS ----------" }, StringSplitOptions.None).FirstOrDefault(m => m.Contains(marker));
                if (mail != null)
                {
                    return mail;
                }
            }
            return null;
        }

        /// <summary>
        /// Joins the items of the first ListBox2 found under root with '|', so a test can compare
        /// the visible lines as one string.
        /// </summary>
        static string Lines(Control root)
        {
            return string.Join("|", Ui.Find<ListBox2>(root).Items.Cast<object>());
        }

        /// <summary>
        /// Polls Application.OpenForms every 100 ms for a visible form of type T, because forms
        /// opened from another thread show up there only after a delay. Returns null once the wait
        /// runs out.
        /// </summary>
        static T Open<T>(int seconds = 10) where T : Form
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    return form;
                }
            }
            return null;
        }

        [Fact]
        public void LogShowsTraceLinesTrimmedAndFilteredAndCloses()
        {
            MainForm main = null;
            DualLogBox box = null;
            string dual = null, trace = null;
            bool stillOpen = true;
            Action<Form> wait = f => { };
            Ui.Run(() =>
            {
                main = new MainForm();
                box = new DualLogBox { Dock = DockStyle.Fill, MaximumLines = 5 };
                box.AddFilter("keep");
                main.Controls.Add(box);
                TraceLogForm.ShowLog();
                // The lines are written from Shown, so they come after ShowLog has opened the
                // trace window and after the box sits in a visible form.
                main.Shown += delegate
                {
                    for (int i = 1; i <= 20; i++)
                    {
                        Trace2.WriteLine((i % 2 == 0 ? "keep " : "hide ") + i);
                    }
                };
                Application.Run(main);
            }, wait, wait, wait, wait, f =>
            {
                // Closing main in finally ends Application.Run even when a lookup throws, so the
                // test cannot hang on an open window.
                try
                {
                    dual = Lines(box);
                    trace = Lines(Application.OpenForms.OfType<TraceLogForm>().Single());
                    TraceLogForm.CloseLog();
                    // Records whether any TraceLogForm is still listed right after CloseLog was
                    // called on the UI thread.
                    stillOpen = Application.OpenForms.OfType<TraceLogForm>().Any();
                }
                finally
                {
                    main.Close();
                }
            });
            // Of the 20 lines only the ten even ones pass the keep filter, and MaximumLines 5
            // keeps the last five, 12 to 20. The expected trailing empty string means the list
            // ends with an empty item. Lines longer than 10 characters lose their first 10 before
            // the comparison.
            Assert.Equal(new[] { "keep 12", "keep 14", "keep 16", "keep 18", "keep 20", "" }, dual.Split('|').Select(l => l.Length > 10 ? l.Substring(10) : l));
            // The trace window is neither filtered nor trimmed, so it holds both the first and the
            // last pair of lines.
            Assert.Contains("hide 19|keep 20|", trace);
            Assert.Contains("hide 1|keep 2|", trace);
            Assert.False(stillOpen);
        }

        [Theory]
        [InlineData(RemoteErrorReportingPolicy.Enabled)]
        [InlineData(RemoteErrorReportingPolicy.Disabled)]
        public void ErrorsAreReportedAsBugOnlyWhenPolicyEnabled(RemoteErrorReportingPolicy policy)
        {
            // Both policies show the same two exceptions. The checkbox's Enabled state and whether
            // any mail arrives must both follow the policy.
            UseServer();
            RemoteErrorReporting.RemoteErrorReportingPolicy = policy;
            string marker = Marker();
            ExceptionCollection exceptions = new ExceptionCollection
            {
                new InvalidOperationException("Queue full " + marker),
                new IOException("Save failed " + marker, new UnauthorizedAccessException("Access denied " + marker)),
            };
            string details = null;
            bool boxEnabled = false;
            Ui.Run(() => new MainForm().ShowExceptions(exceptions, "Errors " + marker), f =>
            {
                boxEnabled = Ui.Find<CustomCheckBox>(f).Enabled;
                ListView list = Ui.Find<ListView>(f);
                // Selecting the IOException row makes the details box show that exception, and its
                // text must include the inner UnauthorizedAccessException.
                list.Items.Cast<ListViewItem>().First(i => i.Text.StartsWith("Save")).Selected = true;
                details = Ui.Find<CustomRichTextBox>(f).Text;
                Ui.Click(f, "Close");
            });
            Assert.Contains("System.UnauthorizedAccessException: Access denied " + marker, details);
            Assert.Equal(policy == RemoteErrorReportingPolicy.Enabled, boxEnabled);
            // The wait is long when a message is expected and short when its absence is checked,
            // because a null result only comes after the whole wait.
            string mail = Mail(marker, policy == RemoteErrorReportingPolicy.Enabled ? 15 : 3);
            if (policy == RemoteErrorReportingPolicy.Enabled)
            {
                // One report carries the recipient and the list title, and both exception messages
                // must be found somewhere in the printout.
                Assert.Contains("To: support@localhost", mail);
                Assert.Contains("ErrorMessageList_titleText = Errors " + marker, mail);
                Assert.NotNull(Mail("Access denied " + marker));
                Assert.NotNull(Mail("Queue full " + marker));
            }
            else
            {
                Assert.Null(mail);
            }
        }

        [Fact]
        public void MessagesShowTheirText()
        {
            string details = null;
            Ui.Run(() => new MainForm().ShowMessages(new MessageCollection { "First note.", "Second note." }, "Messages"), f =>
            {
                Ui.Find<ListView>(f).Items[1].Selected = true;
                details = Ui.Find<CustomRichTextBox>(f).Text;
                Ui.Click(f, "Close");
            });
            Assert.Equal("Second note.", details.Trim());
        }

        // View shows the file and Send mails it; Ignore sends nothing; the end of the countdown sends.
        [Theory]
        [InlineData("Send", 30, true)]
        [InlineData("Ignore", 30, false)]
        [InlineData(null, 1, true)]
        public void ReportIsViewedSentIgnoredOrSentAtTimeout(string button, int seconds, bool sent)
        {
            UseServer();
            string marker = Marker();
            // Each case writes a two-line report file into the temp folder, named with the marker.
            // The text "Report " plus the marker is what Mail later waits for.
            string path = Path.Combine(Path.GetTempPath(), "report-" + marker + ".txt");
            File.WriteAllText(path, "Report text " + marker + "\nSecond line.\n");
            // Ui.Run returns while the report form is still up, so this thread drives the form
            // itself through Open, BeginInvoke and Invoke.
            Ui.Run(() => new MainForm().ShowErrorReportForm("Tests", "Report " + marker, path, seconds));
            ErrorReportForm form = Open<ErrorReportForm>();
            Assert.NotNull(form);
            if (button == "Send")
            {
                // The click is posted with BeginInvoke so that this thread stays free to find and
                // close the viewer the click opens.
                form.BeginInvoke((Action)(() => Ui.Click(form, "View Report")));
                TextToolForm view = Open<TextToolForm>();
                Assert.Contains("Report text " + marker, Ui.Find<TextBoxBase>(view).Text);
                view.Invoke((Action)view.Close);
                // Send is clicked once the viewer's own loop has ended, as a user can only click it
                // then: a close that this loop took would leave the report's thread running.
                for (DateTime end = DateTime.Now.AddSeconds(5); view.Visible && DateTime.Now < end; Thread.Sleep(100))
                {
                }
                Thread.Sleep(500);
            }
            if (button != null)
            {
                // When button is null nothing is clicked, and a seconds value of 1 lets the
                // countdown send the report on its own.
                form.BeginInvoke((Action)(() => Ui.Click(form, button)));
            }
            string mail = Mail("Report " + marker, sent ? 15 : 3);
            Assert.Equal(sent, mail != null);
            if (sent)
            {
                // Line endings are first reduced to \n and then all turned into CRLF, so the
                // report's two lines match however the server printed them.
                Assert.Contains("Report text " + marker + "\r\nSecond line.", mail.Replace("\r", "").Replace("\n", "\r\n"));
            }
            // In every case, whether sent, ignored or timed out, the report form must hide within
            // ten seconds.
            for (DateTime end = DateTime.Now.AddSeconds(10); form.Visible && DateTime.Now < end; Thread.Sleep(100))
            {
            }
            Assert.False(form.Visible);
        }

        /// <summary>
        /// Finds a control by its Name, for the setup page's fields that have no distinctive text.
        /// </summary>
        static Control Named(Control root, string name)
        {
            return Ui.Find<Control>(root, c => c.Name == name);
        }

        // Shows the setup on an OptionsForm page, fills the relay fields, clicks Test and OK.
        static string TestMail(ErrorReportingSetup setup, int port, bool authentication, string sender)
        {
            string result = null;
            OptionsForm form = null;
            Ui.Run(() =>
            {
                form = new OptionsForm();
                form.AddComponent("Error Reporting", setup);
                form.SetSelection("Error Reporting");
                return form.ShowDialog();
            }, f =>
            {
                // Chooses the option whose text starts with "Use Local" before the relay fields
                // are filled.
                Ui.Find<RadioButton>(f, r => r.Text.StartsWith("Use Local")).Checked = true;
                Ui.Type(Named(f, "m_smtpServerTextBox"), "127.0.0.1");
                ((NumericUpDown)Named(f, "m_portBox")).Value = port;
                Ui.Type(Named(f, "m_senderTextBox"), sender);
                ((CheckBox)Named(f, "m_authenticationCheckBox")).Checked = authentication;
                Ui.Type(Named(f, "m_usernameTextBox"), "alice");
                Ui.Type(Named(f, "m_passwordTextBox"), "secret");
                Ui.Click(f, "Test");
                // The test result text is read after Test returns and before OK closes the dialog;
                // the caller checks the entered values on the setup afterwards.
                result = Named(f, "m_testResultsTextBox").Text;
                Ui.Click(f, "OK");
            });
            return result;
        }

        [Fact]
        public void MailSetupTestSendsThroughTheRelayAndKeepsTheSettings()
        {
            UseServer();
            string marker = Marker();
            ErrorReportingSetup setup = new ErrorReportingSetup();
            // A new setup starts out Disabled, both in its property and in its combo box.
            Assert.Equal(RemoteErrorReportingPolicy.Disabled, setup.ReportingPolicy);
            Assert.Equal("Disabled", Ui.Find<CustomComboBox>(setup).SelectedItem);
            string result = TestMail(setup, SmtpPort, true, marker + "@localhost");
            Assert.EndsWith("Success!", result);
            string mail = Mail("From: " + marker + "@localhost");
            Assert.Contains("Subject: Remote Error Reporting Test Email", mail);
            Assert.Contains("To: support@localhost", mail);
            // Every relay field typed on the page is read back from the setup. UseSSL is expected
            // to be false, and the test never sets it.
            Assert.Equal(new object[] { "127.0.0.1", SmtpPort, false, "alice", "secret", marker + "@localhost" },
                new object[] { setup.SmtpRelayServer, setup.Port, setup.UseSSL, setup.Username, setup.Password, setup.SenderAccount });
        }

        // A port where nothing listens gives the could-not-connect text; a server that answers 503
        // "requires authentication" gives the authentication diagnosis for each checkbox state.
        [Theory]
        [InlineData(false, false, "Could not connect to 127.0.0.1 or there is no mail server at this address.")]
        [InlineData(true, false, "Could not authenticate with server. Please enable authentication")]
        [InlineData(true, true, "Could not authenticate with server. User name and password combination were not accepted.")]
        public void MailSetupTestDiagnosesFailures(bool serverRunning, bool authentication, string diagnosis)
        {
            UseServer();
            // Port 0 lets the system pick a free loopback port. When no server is wanted, stopping
            // the listener at once leaves that port with nothing listening.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            if (serverRunning)
            {
                // The fake server runs on a background thread, so it cannot keep the test process
                // alive, and it handles only one connection.
                new Thread(() => RefuseUnauthenticated(listener)) { IsBackground = true }.Start();
            }
            else
            {
                listener.Stop();
            }
            try
            {
                Assert.Contains(diagnosis, TestMail(new ErrorReportingSetup(), port, authentication, "me@localhost"));
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// Plays a minimal SMTP server for one client. It greets with 220, answers MAIL with 503
        /// and the requires-authentication text, QUIT with 221 and every other line with 250, until
        /// the client closes the stream.
        /// </summary>
        static void RefuseUnauthenticated(TcpListener listener)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            using (StreamReader reader = new StreamReader(client.GetStream()))
            using (StreamWriter writer = new StreamWriter(client.GetStream()) { NewLine = "\r\n", AutoFlush = true })
            {
                writer.WriteLine("220 localhost");
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    // Upper-casing makes the match case-insensitive, so "mail from:" counts as
                    // MAIL.
                    string command = line.ToUpperInvariant();
                    writer.WriteLine(command.StartsWith("MAIL") ? "503 This mail server requires authentication when attempting to send to a non-local e-mail address."
                        : command.StartsWith("QUIT") ? "221 bye" : "250 localhost");
                }
            }
        }

        [Theory]
        [InlineData(1, 1)]
        [InlineData(65535, 65535)]
        [InlineData(65536, 2000)]
        [InlineData(0, 2000)]
        public void MailSetupPortStaysWithinBounds(int port, int expected)
        {
            ErrorReportingSetup setup = new ErrorReportingSetup();
            setup.SmtpRelayServer = "127.0.0.1";
            setup.Port = 2000;
            // The valid range is 1 to 65535. Setting 65536 or 0 leaves the earlier value 2000 in
            // place, so out-of-range input is ignored rather than clamped.
            setup.Port = port;
            Assert.Equal(expected, setup.Port);
            // The port box's Maximum matches the upper bound of the accepted range.
            Assert.Equal(65535, ((NumericUpDown)Named(setup, "m_portBox")).Maximum);
        }
    }
}
