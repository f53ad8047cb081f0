using System;
using System.IO;
using Mailmerge4Act.Plugin.Classes;
using Newtonsoft.Json;

namespace Mailmerge4Act.Merge
{
    /// <summary>The account kinds as the forms name them; the values are the settings' EmailTypeEnum, which the forms assign to EmailEngine.EmailType.</summary>
    public static class EmailType
    {
        public const EmailTypeEnum SMTP = EmailTypeEnum.SMTP, Basic = EmailTypeEnum.SMTP, Office = EmailTypeEnum.Microsoft, Google = EmailTypeEnum.Google;
    }

    public enum OAuthType { Office365, Google }

    public class OAuthTokens
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTimeOffset ExpiryTime { get; set; }
        [JsonIgnore] public DateTime ExpiresAt => ExpiryTime.LocalDateTime;
        public string EmailAddress { get; set; }
    }

    /// <summary>Keeps the sign-in tokens in a file beside the plug-in's configuration.</summary>
    public class OAuthManager
    {
        readonly string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MailManagerForAct", "OAuthTokens.json");

        public OAuthTokens LoadConfig() => File.Exists(file) ? JsonConvert.DeserializeObject<OAuthTokens>(File.ReadAllText(file)) : null;

        public bool SaveConfig(OAuthTokens tokens)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonConvert.SerializeObject(tokens));
            return true;
        }
    }
}
