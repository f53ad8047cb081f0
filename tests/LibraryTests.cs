using System;
using System.IO;
using System.Collections.Generic;
using Act4Outlook.Config;
using Act4Outlook.Shared;
using LanraTro.Lang;
using MelriVia.Config;
using Xunit;

namespace Enterprise.Tests
{
    public class ConfigTests
    {
        public ConfigTests() { TestEnv.Init(); }

        [Fact]
        public void AddinConfigurationSavesAndLoadsBack()
        {
            var manager = new ConfigManager();
            var item = new ConfigurationItem { Username = "chris", APIType = 1, HistoryRecordType = HistoryRecordType.SubjectOnly };
            item.DomainsToIgnore.Add("example.org");
            item.ContactSyncSettings.GroupName = "Customers";
            Assert.True(manager.SaveConfig(item));

            var loaded = new ConfigManager().LoadConfig();
            Assert.Equal("chris", loaded.Username);
            Assert.Equal(1, loaded.APIType);
            Assert.Equal(HistoryRecordType.SubjectOnly, loaded.HistoryRecordType);
            Assert.Equal(new List<string> { "example.org" }, loaded.DomainsToIgnore);
            Assert.Equal("Customers", loaded.ContactSyncSettings.GroupName);
        }

        [Fact]
        public void ColumnAndSyncConfigurationsSaveAndLoadBack()
        {
            var columns = new ColumnConfigItem();
            columns.ContactColumns.Add("Company");
            new ColumnConfigManager().SaveConfig(columns);
            Assert.Equal(new List<string> { "Company" }, new ColumnConfigManager().LoadConfig().ContactColumns);

            new ActivitySyncConfigManager().SaveConfig(new SyncConfigItem { LastSyncTicks = 42 });
            new ContactSyncConfigManager().SaveConfig(new SyncConfigItem { LastSyncTicks = 7 });
            Assert.Equal(42, new ActivitySyncConfigManager().LoadConfig().LastSyncTicks);
            Assert.Equal(7, new ContactSyncConfigManager().LoadConfig().LastSyncTicks);
        }

        [Fact]
        public void MailMergeConfigurationSavesAndLoadsBack()
        {
            var manager = new LanraTro.Config.ConfigurationManager();
            var item = new LanraTro.Config.ConfigurationItem { FieldName = "Permission", HistoryTypeId = 12 };
            item.WebAPISettings.Database = "Demo";
            Assert.True(manager.SaveConfig(item));

            var loaded = new LanraTro.Config.ConfigurationManager().LoadConfig();
            Assert.Equal("Permission", loaded.FieldName);
            Assert.Equal(12, loaded.HistoryTypeId);
            Assert.Equal("Demo", loaded.WebAPISettings.Database);
            Assert.Equal("Accepted", loaded.OptinValue);
            Assert.Equal(LanraTro.Config.ConfigurationItem.CurrentSchemaVersion, loaded.SchemaVersion);
        }
    }

    public class CryptoTests
    {
        [Fact]
        public void SimpleAesRoundTripsInDigitTriples()
        {
            var aes = new SimpleAES();
            string encrypted = aes.EncryptToString("s3cret pässword");
            Assert.Matches("^([0-9]{3})+$", encrypted);
            Assert.Equal("s3cret pässword", new SimpleAES().DecryptString(encrypted));
            Assert.Equal("", aes.DecryptString(""));
        }

        [Fact]
        public void AesHelperRoundTripsThroughBase64()
        {
            var aes = new LanraTro.Config.AESHelper();
            string encrypted = aes.Encrypt("smtp-password");
            Assert.NotEqual("smtp-password", encrypted);
            Assert.Equal("smtp-password", new LanraTro.Config.AESHelper().Decrypt(encrypted));
            Assert.Equal("", aes.Encrypt(null));
        }
    }

    public class SyncSettingsTests
    {
        [Fact]
        public void SyncIntervalFollowsTheComboIndex()
        {
            Assert.Equal(TimeSpan.FromMinutes(5), new SyncSettings { SyncInterval = 0 }.GetSyncInterval());
            Assert.Equal(TimeSpan.FromHours(24), new SyncSettings { SyncInterval = 10 }.GetSyncInterval());
            Assert.Throws<Exception>(() => new SyncSettings { SyncInterval = 11 }.GetSyncInterval());
        }

        [Fact]
        public void ActivityRangesGoBackAndForward()
        {
            var settings = new ActivitySyncSettings { PastActivities = 1, FutureActivities = 3 };
            Assert.Equal(DateTime.Now.AddDays(-7).Date, settings.GetPastActivityDate().Date);
            Assert.Equal(DateTime.Now.AddMonths(1).Date, settings.GetFutureActivityDate().Date);
            settings.PastActivities = 7;
            Assert.Throws<Exception>(() => settings.GetPastActivityDate());
        }
    }

    public class HelpersTests
    {
        [Fact]
        public void MakeValidFileNameStripsInvalidCharactersAndLimitsLength()
        {
            Assert.Equal("Re quote", Helpers.MakeValidFileName("Re quote\0/"));
            Assert.Equal(63, Helpers.MakeValidFileName(new string('a', 80)).Length);
            Assert.True(Guid.TryParse(Helpers.MakeValidFileName(""), out _));
        }
    }

    public class LoggerTests
    {
        public LoggerTests() { TestEnv.Init(); }

        [Fact]
        public void AddinLoggerWritesItsLine()
        {
            string marker = "addin-" + Guid.NewGuid();
            var logger = MelriVia.Log.Logger.GetInstance;
            logger.Log(marker, MelriVia.Log.LogLevel.Error);
            string file = TestEnv.FindLogContaining(logger.GetLogsFolder(), marker);
            Assert.NotNull(file);
            Assert.Matches("\\[(ERROR|Error)\\]" + marker, File.ReadAllText(file));
        }

        [Fact]
        public void MailMergeLoggerWritesItsLine()
        {
            string marker = "merge-" + Guid.NewGuid();
            var logger = Mailmerge4Act.Plugin.Logger.GetInstance;
            logger.Log(marker, Mailmerge4Act.Plugin.LogLevel.Warning);
            string file = TestEnv.FindLogContaining(logger.GetLogFolderPath(), marker);
            Assert.NotNull(file);
            Assert.Contains("LanraTro", Path.GetFileName(file));
            Assert.Matches("\\[-(WARNING|Warning)-\\]: " + marker, File.ReadAllText(file));
        }
    }

    public class ResourceTests
    {
        [Fact]
        public void BothResourceClassesReturnText()
        {
            Assert.Equal("LanraTro", Strings.CAPTION_LanraTro);
            Assert.Equal("Merge to Email", Strings.ActPlugin_OnActLogon_Merge_to_Email);
            Assert.Equal("Act! to Outlook", LangStrings.SyncSettingsForm_LoadCombos_Act__to_Outlook);
            Assert.Contains("{0}", LangStrings.Ribbon1_OnSyncContactsNowClicked_Do_you_really_wish_to_sync_Contacts_from__0__);
        }
    }
}
