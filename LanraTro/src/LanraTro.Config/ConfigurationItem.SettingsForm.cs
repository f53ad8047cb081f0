using Newtonsoft.Json;

namespace LanraTro.Config
{
    /// <summary>The names the settings form uses for the settings above.</summary>
    public partial class ConfigurationItem
    {
        public string HistoryTypeName { get; set; }
        [JsonIgnore] public string HistoryType { get => HistoryTypeName; set => HistoryTypeName = value; }
        [JsonIgnore] public WebAPISettings Connection => WebAPISettings;
        [JsonIgnore] public WebAPISettings ActSettings => WebAPISettings;
        [JsonIgnore] public Mailmerge4Act.Plugin.Classes.EmailSettings Email => EmailSettings;
        /// <summary>The preset the mail settings came from: presets are named by their SMTP host.</summary>
        [JsonIgnore] public string MailPreset => EmailSettings.SMTPSettings.ServerAddress;

        /// <summary>Reloads this item from the saved configuration, if there is one.</summary>
        public void Load()
        {
            var saved = new ConfigurationManager().LoadConfig();
            if (saved != null)
                JsonConvert.PopulateObject(JsonConvert.SerializeObject(saved), this, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        }
    }
}

namespace Mailmerge4Act.Plugin.Classes
{
    public partial class EmailSettings
    {
        [JsonIgnore] public EmailServerSettings Smtp => SMTPSettings;
        [JsonIgnore] public EmailServerSettings Imap => IMAPSettings;
        [JsonIgnore] public EmailServerSettings SmtpSettings => SMTPSettings;
        [JsonIgnore] public EmailServerSettings ImapSettings => IMAPSettings;
        [JsonIgnore] public string SenderAddress { get => EmailAddress; set => EmailAddress = value; }
        [JsonIgnore] public string SenderName { get => DisplayName; set => DisplayName = value; }
        [JsonIgnore] public string SenderDisplayName { get => DisplayName; set => DisplayName = value; }
        [JsonIgnore] public bool SaveToSentItems { get => RecordSentMessages; set => RecordSentMessages = value; }
    }

    public partial class EmailServerSettings
    {
        [JsonIgnore] public string Host { get => ServerAddress; set => ServerAddress = value; }
        [JsonIgnore] public string Server { get => ServerAddress; set => ServerAddress = value; }
        [JsonIgnore] public string User { get => Username; set => Username = value; }
        [JsonIgnore] public string UserName { get => Username; set => Username = value; }
        [JsonIgnore] public bool UseSsl { get => UseSSL; set => UseSSL = value; }
        [JsonIgnore] public bool UseStartTls { get => UseTLS; set => UseTLS = value; }
    }
}
