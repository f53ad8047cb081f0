/*
 * Groups a sender's display name and address with separate IMAP and SMTP server settings, a flag
 * for recording sent messages, and an email type.
 */
using System;

namespace Mailmerge4Act.Plugin.Classes
{
    public partial class EmailSettings
    {
        public String DisplayName { get; set; }
        public String EmailAddress { get; set; }

        public EmailServerSettings IMAPSettings { get; set; }
        public EmailServerSettings SMTPSettings { get; set; }

        public Boolean RecordSentMessages { get; set; }

        public EmailTypeEnum EmailType { get; set; }

        public EmailSettings()
        {
            // Both server settings objects are created up front, so callers can set their
            // properties without checking for null.
            SMTPSettings = new EmailServerSettings();
            IMAPSettings = new EmailServerSettings();
        }
    }
}
