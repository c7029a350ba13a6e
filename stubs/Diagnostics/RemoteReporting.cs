// Stand-in for the missing TelriRo library: remote error reporting settings and the e-mailing of a
// report file through SmtpClient2. No server is built in: every address is a settable static.
using System;
using System.Net.Mail;
using TelriRo.Collections.Specialized;
using TelriRo.Net;
using TelriRo.Text;

namespace TelriRo.Diagnostics.Reporting.Remote
{
    public enum RemoteErrorReportingPolicy
    {
        Enabled,
        Disabled
    }

    public static class RemoteErrorReporting
    {
        // SMTP host for reports (default empty: nothing can be sent until it is set).
        public static string EmailServer { get; set; } = "";

        public static int Port { get; set; } = 25;

        // Used for SMTP authentication when both are not empty.
        public static string EmailUserName { get; set; } = "";

        public static string EmailPassword { get; set; } = "";

        public static bool EnableSSL { get; set; }

        // Sender address; when empty it is built as user.machine@LocalDomainName (or the user's
        // domain, or UNKNOWN).
        public static string SenderAccount { get; set; } = "";

        public static string LocalDomainName { get; set; } = "";

        public static StringCollection2 EmailDestinations { get; set; } = new StringCollection2();

        public static RemoteErrorReportingPolicy RemoteErrorReportingPolicy { get; set; } = RemoteErrorReportingPolicy.Disabled;

        // When not empty, this host is used instead of EmailServer (same Port).
        public static string RemoteErrorEmailRelay { get; set; } = "";

        // E-mails the report file at filepath (as body and attachment) with the title as subject to
        // EmailDestinations. Throws when no server or destination is set, when the file cannot be
        // read, and whatever System.Net.Mail throws when sending fails.
        public static void RemoteRecordException(string title, string filepath)
        {
            string host = !string.IsNullOrEmpty(RemoteErrorEmailRelay) ? RemoteErrorEmailRelay : EmailServer;
            if (string.IsNullOrEmpty(host))
            {
                throw new InvalidOperationException("The SMTP host for remote error reporting was not specified.");
            }
            string[] to = EmailDestinations == null ? new string[0] : EmailDestinations.ToArray();
            if (to.Length == 0)
            {
                throw new InvalidOperationException("No e-mail destination for remote error reporting was specified.");
            }
            string subject = string.IsNullOrEmpty(title) ? "Error Report" : title.Replace("\r", " ").Replace("\n", " ");
            string body = subject;
            string[] attachments = null;
            if (!string.IsNullOrEmpty(filepath))
            {
                body = TextFile.ReadStringFromFile(filepath);
                attachments = new string[] { filepath };
            }

            SmtpClient2 client = new SmtpClient2(host, Port);
            if (!string.IsNullOrEmpty(EmailUserName) && !string.IsNullOrEmpty(EmailPassword))
            {
                client.RequireAuthentication(EmailUserName, EmailPassword);
            }
            if (EnableSSL)
            {
                client.EnableSSL();
            }
            else
            {
                client.DisableSSL();
            }
            client.SendEmail(to, new string[0], new string[0], subject, body, Sender(), MailPriority.Normal, attachments, false);
        }

        private static string Sender()
        {
            if (!string.IsNullOrEmpty(SenderAccount))
            {
                return SenderAccount;
            }
            string user = Environment.UserName.Replace(" ", "") + "." + Environment.MachineName.ToLower();
            if (!string.IsNullOrEmpty(LocalDomainName))
            {
                return user + "@" + LocalDomainName;
            }
            string domain = Environment.UserDomainName;
            return user + "@" + (string.IsNullOrEmpty(domain) ? "UNKNOWN" : domain);
        }
    }
}
