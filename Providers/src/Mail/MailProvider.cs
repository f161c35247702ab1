using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Providers.Mail
{
    /// <summary>
    /// Prepares a mail in the user's mail program, for him to read and send.
    /// </summary>
    public class MailProvider
    {
        private const string SupportAddress = "support@licensing.example";
        private const string Boundary = "mail-part-boundary";

        /// <summary>
        /// A mail to the licence support.
        /// </summary>
        public bool PrepareMail(string body, string subject, string attachment, out string errorMessage)
        {
            return PrepareMail(SupportAddress, body, subject, attachment, out errorMessage);
        }

        /// <summary>
        /// Writes the mail as an unsent draft (.eml), with the file (e.g. an .ics invitation)
        /// attached when one is given, and opens it with the program the system gives to mails.
        /// </summary>
        public bool PrepareMail(string to, string body, string subject, string icsFilePath, out string errorMessage)
        {
            try
            {
                var mail = new StringBuilder();
                mail.AppendLine("X-Unsent: 1");
                mail.AppendLine("To: " + to);
                mail.AppendLine("Subject: =?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(subject)) + "?=");
                mail.AppendLine("MIME-Version: 1.0");
                mail.AppendLine($"Content-Type: multipart/mixed; boundary=\"{Boundary}\"");
                mail.AppendLine();
                mail.AppendLine("--" + Boundary);
                mail.AppendLine("Content-Type: text/plain; charset=utf-8");
                mail.AppendLine();
                mail.AppendLine(body);
                if (!string.IsNullOrEmpty(icsFilePath))
                {
                    string name = Path.GetFileName(icsFilePath);
                    mail.AppendLine("--" + Boundary);
                    mail.AppendLine($"Content-Type: application/octet-stream; name=\"{name}\"");
                    mail.AppendLine("Content-Transfer-Encoding: base64");
                    mail.AppendLine($"Content-Disposition: attachment; filename=\"{name}\"");
                    mail.AppendLine();
                    mail.AppendLine(Convert.ToBase64String(File.ReadAllBytes(icsFilePath), Base64FormattingOptions.InsertLineBreaks));
                }
                mail.AppendLine("--" + Boundary + "--");

                string draft = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".eml");
                File.WriteAllText(draft, mail.ToString());
                Process.Start(new ProcessStartInfo(draft) { UseShellExecute = true });

                errorMessage = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
