namespace Mailmerge4Act.Merge
{
    /// <summary>The settings form's SMTP and IMAP tests: connect, then log in, and keep which of the two worked.</summary>
    public partial class EmailEngine
    {
        public bool IsImapConnected { get; private set; }
        public bool IsImapAuthenticated { get; private set; }
        public bool IsSmtpConnected { get; private set; }
        public bool IsSmtpAuthenticated { get; private set; }

        public void ConnectImap() => IsImapAuthenticated = (IsImapConnected = TestImapConnection()) && TestImapUserCredential();
        public void ConnectSmtp() => IsSmtpAuthenticated = (IsSmtpConnected = TestSMTPConnection()) && TestSMTPCredential();
    }
}
