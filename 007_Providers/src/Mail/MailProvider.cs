using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Providers.Mail
{
    /// <summary>
    /// Prepares a mail to support in the user's mail program, for him to read and send.
    /// </summary>
    public class MailProvider
    {
        private const string SupportAddress = "support@vendor.example";
        private const string Boundary = "mail-part-boundary";

        /// <summary>
        /// Writes the mail as an unsent draft (.eml), with the file attached when one is given, and
        /// opens it with the program the system gives to mails.
        /// </summary>
        public bool PrepareMail(string body, string subject, string attachment, out string error)
        {
            try
            {
                var mail = new StringBuilder();
                mail.AppendLine("X-Unsent: 1");
                mail.AppendLine("To: " + SupportAddress);
                mail.AppendLine("Subject: =?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(subject)) + "?=");
                mail.AppendLine("MIME-Version: 1.0");
                mail.AppendLine($"Content-Type: multipart/mixed; boundary=\"{Boundary}\"");
                mail.AppendLine();
                mail.AppendLine("--" + Boundary);
                mail.AppendLine("Content-Type: text/plain; charset=utf-8");
                mail.AppendLine();
                mail.AppendLine(body);
                if (!string.IsNullOrEmpty(attachment))
                {
                    string name = Path.GetFileName(attachment);
                    mail.AppendLine("--" + Boundary);
                    mail.AppendLine($"Content-Type: application/octet-stream; name=\"{name}\"");
                    mail.AppendLine("Content-Transfer-Encoding: base64");
                    mail.AppendLine($"Content-Disposition: attachment; filename=\"{name}\"");
                    mail.AppendLine();
                    mail.AppendLine(Convert.ToBase64String(File.ReadAllBytes(attachment), Base64FormattingOptions.InsertLineBreaks));
                }
                mail.AppendLine("--" + Boundary + "--");

                string draft = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".eml");
                File.WriteAllText(draft, mail.ToString());
                Process.Start(new ProcessStartInfo(draft) { UseShellExecute = true });

                error = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }
    }
}
