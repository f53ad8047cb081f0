using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Mailmerge4Act.Plugin.Classes;
using Newtonsoft.Json;

namespace LanraTro.Config
{
    public partial class ConfigurationItem
    {
        /// <summary>
        /// Settings for retrieving records from Web API
        /// </summary>
        public WebAPISettings WebAPISettings { get; set; }

        /// <summary>
        /// The current version number of the schema
        /// </summary>
        public static int CurrentSchemaVersion = 2;
        /// <summary>
        /// Schema version number of this object
        /// </summary>
        public int SchemaVersion { get; set; }
        /// <summary>
        /// Shared idenitifer for Optin Manager
        /// </summary>
        public string OptinUsername { get; set; }
        /// <summary>
        /// Shared secret for Optin Manager
        /// </summary>
        public string OptinPassword { get; set; }
        /// <summary>
        /// Account identifier
        /// </summary>
        public string AccountID;
        /// <summary>
        /// Custom client field mapping to Act! records
        /// </summary>
        public string FieldName { get; set; }
        /// <summary>
        /// Default path where the user opens Mail Manager
        /// </summary>
        public string DefaultTemplateFolder { get; set; }
        /// <summary>
        /// The value of the custom field to match when sending out email
        /// </summary>
        public string FieldValue { get; set; }
        ///<summary>
        ///Determines whether or not all email fields are used or just primary/default email
        /// </summary>
        public bool UseAllEmailFields { get; set; }
        /// <summary>
        /// Opt-in string
        /// </summary>
        public string OptinValue { get; set; }
        /// <summary>
        /// Opt-out string
        /// </summary>
        public string OptOutValue { get; set; }
        /// <summary>
        /// Additional preset email settings
        /// </summary>
        public List<EmailSettings> PresetSettings { get; set; }
        /// <summary>
        /// Settings to send email
        /// </summary>
        public EmailSettings EmailSettings { get; set; }
        /// <summary>
        /// Logs the last import from Optin Manager
        /// </summary>
        public DateTime LastImport { get; set; }
        /// <summary>
        /// Settings built into each email and used to make our emails compliant with various laws
        /// </summary>
        public FooterSettings FooterSettings { get; set; }
        /// <summary>
        /// Settings used for auto running Optin Manager import and Email Delivery notifications at a user defined interval
        /// </summary>
        public AutoSyncSettings AutoSyncSettings { get; set; }
        /// <summary>
        /// Hyperlink text to show the user at the bottom of the footer
        /// </summary>
        public string HyperlinkText { get; set; }
        /// <summary>
        /// Text to show for custom closing
        /// </summary>
        public string ClosingText { get; set; }
        /// <summary>
        /// Email history default subject
        /// </summary>
        public string Subject { get; set; }
        /// <summary>
        /// Email history default contact history type
        /// </summary>
        public int HistoryTypeId { get; set; }
        /// <summary>
        /// Text to show for greeting
        /// </summary>
        public string GreetingText { get; set; }
        /// <summary>
        /// Closing text for stationery
        /// </summary>
        public string ClosingTextStationery { get; set; }
        /// <summary>
        /// Auto center email in the page
        /// </summary>
        public bool AutoCenterStationeryEmail { get; set; }
        /// <summary>
        /// Width of the stationery page
        /// </summary>
        public decimal StationeryEmailWidth { get; set; }
        /// <summary>
        /// Path to the stationery logo
        /// </summary>
        public string StationeryLogo { get; set; }
        /// <summary>
        /// Alignment of the stationery logo
        /// </summary>
        public DocumentAlign StationeryLogoAlign { get; set; }
        /// <summary>
        /// Settings for Brightverify email validation
        /// </summary>
        public BVIntegration BVIntegration { get; set; }


        /// <summary>
        /// Constructor for Configuration Item
        /// </summary>
        public ConfigurationItem()
        {
            WebAPISettings = new WebAPISettings();
            BVIntegration = new BVIntegration();
            OptOutValue = Lang.Strings.CAPTION_Denied;
            EmailSettings = new EmailSettings();
            LastImport = DateTime.Now - TimeSpan.FromDays(1);
            HistoryTypeId = -99;

            UpgradeTo1();
            SchemaVersion = CurrentSchemaVersion;

            UpgradeTo2();

            PresetSettings = new List<EmailSettings>();

            OptinValue = Lang.Strings.CAPTION_Accepted;
            HyperlinkText = Lang.Strings.ConfigurationItem_ConfigurationItem_Please_click_here_to_Accept_or_Deny;

            FooterSettings = new FooterSettings();

            AutoSyncSettings = new AutoSyncSettings();
        }

        private void UpgradeTo2()
        {
            AutoCenterStationeryEmail = false;
            StationeryEmailWidth = (decimal)6.75;
        }

        public void Seed()
        {
            PresetSettings.Add( new EmailSettings
            {
                SMTPSettings = new EmailServerSettings
                {
                    ServerAddress = "smtp.gmail.com",
                    Username = "norrolia@gmail.com",
                    Port = 465,
                    UseSSL = true
                }
            });
        }

        public void SchemaUpgrade()
        {
            if (CurrentSchemaVersion == SchemaVersion)
                return;

            // upgrade from schema 0 (no version number) to version 1
            for (int fromSchema = SchemaVersion + 1; fromSchema <= CurrentSchemaVersion; fromSchema++)
            {
                // perform upgrade to schema version 1
                if (fromSchema == 1)
                {
                    UpgradeTo1();
                }
                if (fromSchema == 2)
                {
                    UpgradeTo2();
                }
            }
        }

        /// <summary>
        /// Schema upgrade to version 1
        /// </summary>
        private void UpgradeTo1()
        {
            GreetingText = Lang.Strings.CAPTION_Greeting;
        }
    }
}
