using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using LanraTro.Config;
using LanraTro.Lang;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Smtp;
using MailKit.Security;
using Mailmerge4Act.Plugin;
using Mailmerge4Act.Plugin.Classes;
using MimeKit;
using OAuthSignIn;

namespace Mailmerge4Act.Merge
{
    /// <summary>Sends the merged e-mails over SMTP and files them in the IMAP Sent folder (MailKit); tests both servers.
    /// The SMTP and IMAP connections stay open across engines until the settings change or DisconnectSMTP.</summary>
    public partial class EmailEngine
    {
        static MailService smtp, imap;
        static string smtpKey, imapKey;
        SignInService signIn;

        public string SMTPHost { get; set; }
        public int SMTPPort { get; set; }
        public string SMTPUsername { get; set; }
        public string SMTPPassword { get; set; }
        public bool UseSSL { get; set; }
        public bool UseTLS { get; set; }
        public string IMAPHost { get; set; }
        public int IMAPPort { get; set; }
        public string IMAPUsername { get; set; }
        public string IMAPPassword { get; set; }
        public bool UseSSLIMAP { get; set; }
        public bool UseTLSIMAP { get; set; }
        public string EmailAddress { get; set; }
        public string EmailFrom { get; set; }
        public Image LogoData { get; set; }
        public EmailTypeEnum EmailType { get; set; }
        public string OAuthAccessToken { get; set; }
        public string LastError { get; set; }
        /// <summary>The Reply-To address of the mails CreateEML builds (none when empty).</summary>
        public string ReplyTo { get; set; }

        string SmtpKey => string.Join("|", SMTPHost, SMTPPort, UseSSL, UseTLS, SMTPUsername, SMTPPassword, EmailType, OAuthAccessToken);
        string ImapKey => string.Join("|", IMAPHost, IMAPPort, UseSSLIMAP, UseTLSIMAP, IMAPUsername, IMAPPassword, EmailType, OAuthAccessToken);

        public void ReloadSMTPSettings()
        {
            if (smtpKey != SmtpKey || smtp?.IsConnected == false) DisconnectSMTP();
        }

        public void ReloadIMAPSettings()
        {
            if (imapKey != ImapKey || imap?.IsConnected == false) Close(ref imap);
        }

        public void DisconnectSMTP() => Close(ref smtp);

        static void Close(ref MailService client)
        {
            if (client == null) return;
            if (client.IsConnected) client.Disconnect(true);
            client.Dispose();
            client = null;
        }

        T Open<T>(T client, string host, int port, bool ssl, bool tls, string user, string password, bool login) where T : MailService
        {
            client.Connect(host, port, tls ? SecureSocketOptions.StartTls : ssl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
            try
            {
                if (login && EmailType != EmailTypeEnum.SMTP) client.Authenticate(new SaslMechanismOAuth2(EmailAddress, OAuthAccessToken));
                else if (login && !string.IsNullOrEmpty(user)) client.Authenticate(user, password);
            }
            catch { client.Dispose(); throw; }
            return client;
        }

        SmtpClient Smtp()
        {
            ReloadSMTPSettings();
            if (smtp == null) { smtp = Open(new SmtpClient(), SMTPHost, SMTPPort, UseSSL, UseTLS, SMTPUsername, SMTPPassword, true); smtpKey = SmtpKey; }
            return (SmtpClient)smtp;
        }

        ImapClient Imap()
        {
            ReloadIMAPSettings();
            if (imap == null) { imap = Open(new ImapClient(), IMAPHost, IMAPPort, UseSSLIMAP, UseTLSIMAP, IMAPUsername, IMAPPassword, true); imapKey = ImapKey; }
            return (ImapClient)imap;
        }

        bool Test(MailService client, string host, int port, bool ssl, bool tls, string user, string password, bool login)
        {
            using (client)
                try
                {
                    Open(client, host, port, ssl, tls, user, password, login).Disconnect(true);
                    return true;
                }
                catch (Exception ex)
                {
                    LastError = ex.Message;
                    return false;
                }
        }

        public bool TestSMTPConnection() => Test(new SmtpClient(), SMTPHost, SMTPPort, UseSSL, UseTLS, null, null, false);

        public bool TestSMTPCredential() => Test(new SmtpClient(), SMTPHost, SMTPPort, UseSSL, UseTLS, SMTPUsername, SMTPPassword, true);

        public bool TestImapConnection() => Test(new ImapClient(), IMAPHost, IMAPPort, UseSSLIMAP, UseTLSIMAP, null, null, false);

        public bool TestImapUserCredential() => Test(new ImapClient(), IMAPHost, IMAPPort, UseSSLIMAP, UseTLSIMAP, IMAPUsername, IMAPPassword, true);

        public bool SendTestEmail()
        {
            try
            {
                var from = new MailboxAddress(EmailFrom, EmailAddress);
                Smtp().Send(new MimeMessage(new[] { from }, new[] { from }, Strings.CAPTION_LanraTro,
                    new TextPart("plain") { Text = Strings.SettingsForm_btnTestSMTPSettings_Click_Test_successful_ }));
                return true;
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return false;
            }
        }

        /// <summary>Builds the e-mail from the merged file (Mht, or Html when isHtml), writes it as an .eml file (added to bin), sends it
        /// and, when recordSent, files it in the IMAP Sent folder. historyBody gets the plain text once sent, and stays empty on failure.</summary>
        public void CreateEML(string name, List<string> sendTo, List<string> to, List<string> cc, string subject, string file, bool attachDoc,
            string attachment, ref string historyBody, bool recordSent, List<string> bin, string tempPath, FooterSettings footer, bool isHtml)
        {
            historyBody = "";
            var doc = isHtml ? new MimeMessage { Body = new TextPart("html") { Text = File.ReadAllText(file) } } : MimeMessage.Load(file);
            var html = doc.BodyParts.OfType<TextPart>().First(p => p.IsHtml);
            if (footer != null && !footer.HideFooter)
            {
                var text = "<p>" + string.Join("<br>", new[] { footer.Name, footer.Company, footer.Phone, footer.Address }
                    .Where(s => !string.IsNullOrEmpty(s)).Select(WebUtility.HtmlEncode)) + "</p>";
                var end = html.Text.LastIndexOf("</body>", StringComparison.OrdinalIgnoreCase);
                html.Text = end < 0 ? html.Text + text : html.Text.Insert(end, text);
            }
            var body = new Multipart("mixed") { doc.Body };
            if (attachDoc) body.Add(Attachment(file, name + Path.GetExtension(file)));
            if (!string.IsNullOrEmpty(attachment)) body.Add(Attachment(attachment, Path.GetFileName(attachment)));
            var message = new MimeMessage(new[] { new MailboxAddress(EmailFrom, EmailAddress) },
                sendTo.Concat(to).Where(a => !string.IsNullOrWhiteSpace(a)).Select(a => MailboxAddress.Parse(a.Trim())), subject, body);
            message.Cc.AddRange(cc.Where(a => !string.IsNullOrWhiteSpace(a)).Select(a => MailboxAddress.Parse(a.Trim())));
            if (!string.IsNullOrWhiteSpace(ReplyTo)) message.ReplyTo.Add(MailboxAddress.Parse(ReplyTo.Trim()));
            var eml = Path.Combine(string.IsNullOrEmpty(tempPath) ? Path.GetTempPath() : tempPath, name + "_" + Guid.NewGuid() + ".eml");
            message.WriteTo(eml);
            bin.Add(eml);
            try
            {
                Smtp().Send(message);
                historyBody = MailMergeHelper.Text(html.Text);
                if (recordSent)
                {
                    var client = Imap();
                    (((client.Capabilities & (ImapCapabilities.SpecialUse | ImapCapabilities.XList)) != 0 ? client.GetFolder(SpecialFolder.Sent) : null) ?? client.Inbox).Append(message, MessageFlags.Seen);
                }
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                Logger.GetInstance.Log(ex.Message, LogLevel.ERROR);
            }
        }

        static MimePart Attachment(string path, string fileName) => new MimePart(MimeTypes.GetMimeType(path))
        {
            Content = new MimeContent(new MemoryStream(File.ReadAllBytes(path))), FileName = fileName, ContentTransferEncoding = ContentEncoding.Base64
        };

        /// <summary>Starts the provider's sign-in; done gets the tokens of the account signed in.</summary>
        public void StartAuth(Action<OAuthTokens> done, OAuthType type)
        {
            signIn = new SignInService();
            signIn.Start(type.ToString(), t => done(Tokens(t)));
        }

        public void CancelOAuth() => signIn?.Cancel();

        public OAuthTokens RefreshAndSaveTokens(EmailTypeEnum type, string refreshToken)
        {
            var tokens = Tokens(new SignInService().Refresh((type == EmailTypeEnum.Google ? OAuthType.Google : OAuthType.Office365).ToString(), refreshToken));
            if (tokens != null) new OAuthManager().SaveConfig(tokens);
            return tokens;
        }

        static OAuthTokens Tokens(SignInTokens t) => t == null ? null : new OAuthTokens
        {
            AccessToken = t.AccessToken, RefreshToken = t.RefreshToken, EmailAddress = t.Account, ExpiryTime = DateTimeOffset.Now.AddSeconds(t.ExpiresIn)
        };
    }
}
