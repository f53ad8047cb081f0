using Mailmerge4Act.Plugin.Classes;

namespace Mailmerge4Act.Merge
{
    /// <summary>The names that the settings form's pieces (SMTP/IMAP tests, Office 365 / Google sign-in) use for the members above.</summary>
    public partial class EmailEngine
    {
        public string ImapHost { get => IMAPHost; set => IMAPHost = value; }
        public int ImapPort { get => IMAPPort; set => IMAPPort = value; }
        public bool ImapSSL { get => UseSSLIMAP; set => UseSSLIMAP = value; }
        public bool ImapStartTls { get => UseTLSIMAP; set => UseTLSIMAP = value; }
        public string ImapUser { get => IMAPUsername; set => IMAPUsername = value; }
        public string ImapPass { get => IMAPPassword; set => IMAPPassword = value; }
        public bool IsImapConnected { get; private set; }
        public bool IsImapAuthenticated { get; private set; }
        public string SmtpFrom { get => EmailAddress; set => EmailAddress = value; }
        public string SmtpHost { get => SMTPHost; set => SMTPHost = value; }
        public int SmtpPort { get => SMTPPort; set => SMTPPort = value; }
        public bool SmtpSSL { get => UseSSL; set => UseSSL = value; }
        public bool SmtpStartTls { get => UseTLS; set => UseTLS = value; }
        public string AuthUser { get => SMTPUsername; set => SMTPUsername = value; }
        public string AuthPass { get => SMTPPassword; set => SMTPPassword = value; }
        public bool IsSmtpConnected { get; private set; }
        public bool IsSmtpAuthenticated { get; private set; }

        public void ConnectImap() => IsImapAuthenticated = (IsImapConnected = TestImapConnection()) && TestImapUserCredential();
        public void ConnectSmtp() => IsSmtpAuthenticated = (IsSmtpConnected = TestSMTPConnection()) && TestSMTPCredential();

        public void SetSmtpHost(string v) => SMTPHost = v;
        public void SetSmtpPort(int v) => SMTPPort = v;
        public void SetSmtpUseSsl(bool v) => UseSSL = v;
        public void SetSmtpAuthentication(bool v) => UseTLS = v;
        public void SetSmtpUserName(string v) => SMTPUsername = v;
        public void SetSmtpPassword(string v) => SMTPPassword = v;
        public void SetSenderName(string v) => EmailFrom = v;
        public void SetDefaultEmailAddress(string v) => EmailAddress = v;
        public void SetDefaultEmailType(EmailTypeEnum v) => EmailType = v;
        public void SetAccessToken(string v) => OAuthAccessToken = v;
        public void ApplySettings() => ReloadSMTPSettings();
        public object Connect(EmailTypeEnum type, string refreshToken) => RefreshAndSaveTokens(type, refreshToken);
        public bool IsConnected() => TestSMTPCredential();
        public string LastErrorMessage() => LastError;
        public void CancelAuth() => CancelOAuth();
    }
}
