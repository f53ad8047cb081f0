// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): the file MailItem.SaveAs writes, inside
// the stand-in. Outlook writes a .msg file; the stand-in writes the same mail as an RFC 822 / MIME message (UTF-8):
// From, To, Cc, Subject, Date, then the plain body, the HTML body (multipart/alternative) and the attachments
// (multipart/mixed, base64).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    internal static class MailFile
    {
        internal static void Write(MailItem mail, string path)
        {
            var text = new StringBuilder();
            if (mail.Sender != null)
                Header(text, "From", Address(mail.Sender.Name, string.IsNullOrEmpty(mail.Sender.SmtpAddress) ? mail.Sender.Address : mail.Sender.SmtpAddress));
            List<Recipient> recipients = mail.Recipients.Cast<Recipient>().ToList();
            string to = string.Join(", ", recipients.Where(r => r.Type == 1).Select(Address));
            string cc = string.Join(", ", recipients.Where(r => r.Type == 2).Select(Address));
            if (to.Length > 0) Header(text, "To", to);
            if (cc.Length > 0) Header(text, "Cc", cc);
            Header(text, "Subject", Encode(mail.Subject));
            Header(text, "Date", Rfc2822(mail.SentOn != ItemState.NoDate ? mail.SentOn : mail.CreationTime));
            Header(text, "MIME-Version", "1.0");

            List<Attachment> attachments = mail.Attachments.List;
            if (attachments.Count == 0)
            {
                Body(text, mail);
            }
            else
            {
                string boundary = "mixed-" + Guid.NewGuid().ToString("N");
                Header(text, "Content-Type", "multipart/mixed; boundary=\"" + boundary + "\"");
                text.Append("\r\n");
                text.Append("--").Append(boundary).Append("\r\n");
                Body(text, mail);
                foreach (Attachment attachment in attachments)
                {
                    text.Append("\r\n--").Append(boundary).Append("\r\n");
                    string name = Encode(attachment.FileName ?? "attachment");
                    Header(text, "Content-Type", "application/octet-stream; name=\"" + name + "\"");
                    Header(text, "Content-Disposition", "attachment; filename=\"" + name + "\"");
                    Header(text, "Content-Transfer-Encoding", "base64");
                    text.Append("\r\n");
                    text.Append(Convert.ToBase64String(attachment.Content ?? new byte[0], Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
                }
                text.Append("--").Append(boundary).Append("--\r\n");
            }
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(false));
        }

        /// <summary>The body part(s) with their headers: plain text, or plain text and HTML as alternatives.</summary>
        private static void Body(StringBuilder text, MailItem mail)
        {
            if (string.IsNullOrEmpty(mail.HTMLBody))
            {
                TextPart(text, "text/plain", mail.Body);
                return;
            }
            string boundary = "alt-" + Guid.NewGuid().ToString("N");
            Header(text, "Content-Type", "multipart/alternative; boundary=\"" + boundary + "\"");
            text.Append("\r\n");
            text.Append("--").Append(boundary).Append("\r\n");
            TextPart(text, "text/plain", mail.Body);
            text.Append("\r\n--").Append(boundary).Append("\r\n");
            TextPart(text, "text/html", mail.HTMLBody);
            text.Append("\r\n--").Append(boundary).Append("--\r\n");
        }

        private static void TextPart(StringBuilder text, string type, string content)
        {
            Header(text, "Content-Type", type + "; charset=utf-8");
            Header(text, "Content-Transfer-Encoding", "8bit");
            text.Append("\r\n");
            text.Append((content ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n")).Append("\r\n");
        }

        private static void Header(StringBuilder text, string name, string value) =>
            text.Append(name).Append(": ").Append(value).Append("\r\n");

        private static string Address(Recipient r)
        {
            string address = r.AddressEntry?.SmtpAddress;
            return Address(r.Name, !string.IsNullOrEmpty(address) ? address : r.Address.Length > 0 ? r.Address : r.Name);
        }

        private static string Address(string name, string address)
        {
            if (string.IsNullOrEmpty(name) || string.Equals(name, address, StringComparison.OrdinalIgnoreCase))
                return "<" + address + ">";
            string shown = Encode(name);
            return (shown == name ? "\"" + name.Replace("\"", "'") + "\"" : shown) + " <" + address + ">";
        }

        /// <summary>A header text, as RFC 2047 UTF-8 base64 if it is not plain ASCII.</summary>
        private static string Encode(string value)
        {
            if (value.All(c => c >= 32 && c < 127)) return value;
            return "=?utf-8?B?" + Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) + "?=";
        }

        private static string Rfc2822(DateTime local)
        {
            TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(local);
            string sign = offset < TimeSpan.Zero ? "-" : "+";
            return local.ToString("ddd, dd MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture) + sign + offset.ToString("hhmm", CultureInfo.InvariantCulture);
        }
    }
}
