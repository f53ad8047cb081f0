// Stand-in for the Office 365 / Google sign-in service: a small window takes the account that would be entered
// in the provider's browser page and hands back tokens for it; a refresh token gives new tokens for the same account.
using System;
using System.Text;
using System.Windows.Forms;

namespace OAuthSignIn
{
    public class SignInTokens
    {
        public string AccessToken, RefreshToken, Account;
        public int ExpiresIn = 3600;
    }

    public class SignInService
    {
        Form window;

        static SignInTokens For(string provider, string account) => new SignInTokens
        {
            AccessToken = Guid.NewGuid().ToString("N"), Account = account,
            RefreshToken = Convert.ToBase64String(Encoding.UTF8.GetBytes(provider + "\n" + account))
        };

        public void Start(string provider, Action<SignInTokens> done)
        {
            var account = new TextBox { Dock = DockStyle.Top };
            var ok = new Button { Text = "Sign in", Dock = DockStyle.Bottom };
            window = new Form { Text = provider + " sign-in", Width = 320, Height = 120 };
            window.Controls.AddRange(new Control[] { account, ok });
            ok.Click += (s, e) => { window.Close(); done(For(provider, account.Text)); };
            window.Show();
        }

        public SignInTokens Refresh(string provider, string refreshToken)
        {
            var parts = Encoding.UTF8.GetString(Convert.FromBase64String(refreshToken ?? "")).Split('\n');
            return parts.Length == 2 && parts[0] == provider ? For(provider, parts[1]) : null;
        }

        public void Cancel() => window?.Close();
    }
}
