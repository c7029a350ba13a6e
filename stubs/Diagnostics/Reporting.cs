// Stand-in for the missing TelriRo library: error reports (exception text plus named watch values)
// written to <temp>/TelriRo/Reports and, when remote reporting is enabled, e-mailed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using TelriRo.Diagnostics.Reporting.Remote;
using TelriRo.Utils;

namespace TelriRo.Diagnostics.Reporting
{
    // Basic: exception types and messages only. Full: environment, watches, stack traces.
    public enum ErrorReportDetail
    {
        Basic,
        Full
    }

    public static class ErrorReporting
    {
        private static readonly SortedDictionary<string, string> s_watches = new SortedDictionary<string, string>(StringComparer.Ordinal);
        private static int s_reportCount;

        // Adds or replaces a named value that goes into every Full report until it is cleared.
        public static void SetWatch(string name, string value)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            lock (s_watches)
            {
                s_watches[name] = value ?? "";
            }
        }

        public static void ClearWatch(string name)
        {
            if (name == null)
            {
                return;
            }
            lock (s_watches)
            {
                s_watches.Remove(name);
            }
        }

        public static string GetExceptionReport(Exception exception, ErrorReportDetail detail)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            if (detail == ErrorReportDetail.Basic)
            {
                return ExceptionUtils.ToString(exception, false);
            }
            StringBuilder builder = new StringBuilder();
            Assembly entry = Assembly.GetEntryAssembly();
            builder.AppendLine("Error Report");
            builder.AppendLine("Application: " + ApplicationName() + (entry != null ? " " + entry.GetName().Version : ""));
            builder.AppendLine("Date: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss zzz"));
            builder.AppendLine("Machine: " + Environment.MachineName);
            builder.AppendLine("User: " + Environment.UserName);
            builder.AppendLine("OS: " + Environment.OSVersion);
            builder.AppendLine("CLR: " + Environment.Version + (Type.GetType("Mono.Runtime") != null ? " (Mono)" : ""));
            builder.AppendLine();
            builder.AppendLine("Watches:");
            lock (s_watches)
            {
                if (s_watches.Count == 0)
                {
                    builder.AppendLine("  (none)");
                }
                foreach (KeyValuePair<string, string> watch in s_watches)
                {
                    builder.AppendLine("  " + watch.Key + " = " + watch.Value);
                }
            }
            builder.AppendLine();
            builder.AppendLine("Exception:");
            builder.AppendLine(ExceptionUtils.ToString(exception, true));
            return builder.ToString();
        }

        // Writes a Full report file; when the remote policy is Enabled it is also e-mailed on a
        // background thread. Never throws: failures go to the trace.
        public static void RecordException(Exception exception)
        {
            if (exception == null)
            {
                return;
            }
            try
            {
                string folder = Path.Combine(Path.GetTempPath(), "TelriRo", "Reports");
                Directory.CreateDirectory(folder);
                string appName = ApplicationName();
                string fileName = string.Format("{0}_{1:yyyyMMdd_HHmmss_fff}_{2}.txt", SafeFileName(appName), DateTime.Now, Interlocked.Increment(ref s_reportCount));
                string path = Path.Combine(folder, fileName);
                File.WriteAllText(path, GetExceptionReport(exception, ErrorReportDetail.Full), new UTF8Encoding(false));
                Trace2.WriteLine("Error report written to " + path);

                if (RemoteErrorReporting.RemoteErrorReportingPolicy == RemoteErrorReportingPolicy.Enabled)
                {
                    string message = exception.Message.Replace("\r", " ").Replace("\n", " ");
                    string title = appName + " error report: " + exception.GetType().Name + ": " + message;
                    if (title.Length > 200)
                    {
                        title = title.Substring(0, 200);
                    }
                    Thread thread = new Thread(delegate () { SendReport(title, path); });
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (Exception failure)
            {
                System.Diagnostics.Trace.WriteLine("Error report could not be recorded: " + failure.Message);
            }
        }

        private static void SendReport(string title, string path)
        {
            try
            {
                RemoteErrorReporting.RemoteRecordException(title, path);
                Trace2.WriteLine("Error report sent: " + path);
            }
            catch (Exception failure)
            {
                Trace2.WriteLine("Error report could not be sent: " + ExceptionUtils.ToString(failure));
            }
        }

        private static string ApplicationName()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            return entry != null ? entry.GetName().Name : AppDomain.CurrentDomain.FriendlyName;
        }

        private static string SafeFileName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name.Replace(' ', '_');
        }
    }
}
