// Stand-in for the missing TelriRo library: SmtpClient2 sends e-mail through System.Net.Mail and
// lets its exceptions through unchanged, except that a failed connection gives the message
// "The transport failed to connect to the server." (the inner exception says why).
using System;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Net.Sockets;
using System.Text;

namespace TelriRo.Net
{
    public class SmtpClient2
    {
        private readonly string m_host;
        private readonly int m_port;
        private NetworkCredential m_credentials;
        private bool m_enableSsl;

        public SmtpClient2(string host, int port)
        {
            m_host = host;
            m_port = port;
        }

        public void RequireAuthentication(string userName, string password)
        {
            m_credentials = new NetworkCredential(userName, password);
        }

        public void EnableSSL()
        {
            m_enableSsl = true;
        }

        public void DisableSSL()
        {
            m_enableSsl = false;
        }

        // Sends one message. Address arrays may be null; an entry may hold several addresses
        // separated by ',' or ';'. attachments are file paths (null for none). isHtml sends the body
        // as HTML. Blocks until the server accepted the message or throws what SmtpClient throws.
        public void SendEmail(string[] to, string[] cc, string[] bcc, string subject, string body, string from, MailPriority priority, string[] attachments, bool isHtml)
        {
            using (MailMessage message = new MailMessage())
            {
                message.From = new MailAddress(from);
                AddAddresses(message.To, to);
                AddAddresses(message.CC, cc);
                AddAddresses(message.Bcc, bcc);
                message.Subject = subject ?? "";
                message.SubjectEncoding = new UTF8Encoding(false);
                // The text goes as a quoted-printable view (Mono sends a UTF-8 Body as base64), so
                // it stays readable; the empty Body keeps Mono's MIME parts well formed.
                message.Body = "";
                AlternateView view = AlternateView.CreateAlternateViewFromString(body ?? "", new UTF8Encoding(false), isHtml ? "text/html" : "text/plain");
                view.TransferEncoding = TransferEncoding.QuotedPrintable;
                message.AlternateViews.Add(view);
                message.Priority = priority;
                if (attachments != null)
                {
                    foreach (string path in attachments)
                    {
                        if (!string.IsNullOrEmpty(path))
                        {
                            message.Attachments.Add(new Attachment(path));
                        }
                    }
                }

                using (SmtpClient client = new SmtpClient(m_host, m_port))
                {
                    client.DeliveryMethod = SmtpDeliveryMethod.Network;
                    client.EnableSsl = m_enableSsl;
                    if (m_credentials != null)
                    {
                        client.UseDefaultCredentials = false;
                        client.Credentials = m_credentials;
                    }
                    try
                    {
                        client.Send(message);
                    }
                    catch (SmtpException exception) when (exception.InnerException is SocketException)
                    {
                        throw new SmtpException("The transport failed to connect to the server.", exception);
                    }
                }
            }
        }

        private static void AddAddresses(MailAddressCollection collection, string[] addresses)
        {
            if (addresses == null)
            {
                return;
            }
            foreach (string address in addresses)
            {
                if (!string.IsNullOrEmpty(address) && address.Trim().Length > 0)
                {
                    collection.Add(address.Replace(';', ','));
                }
            }
        }
    }
}
