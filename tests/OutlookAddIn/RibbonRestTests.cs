using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Act4Outlook.OutlookAddin.Forms;
using MelriVia.Config;
using MelriVia.OutlookAddin;
using MelriVia.OutlookAddin.Classes;
using Newtonsoft.Json.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>The OutlookAddinOpp and RalleNix Ribbon1 commands, on the add-in RibbonTests loads.</summary>
    public partial class RibbonTests
    {
        static T Waited<T>(Func<T> find) where T : class
        {
            Dialogs.PumpUntil(() => find() != null, 10);
            return find();
        }

        [Fact]
        public void SettingsRoundTripThroughSettingsFormToSavedConfig()
        {
            var seen = Dialogs.Answer(f =>
            {
                var s = (SettingsForm)f;
                Assert.Equal("chris", s.Act4Uid.Text);
                Assert.Equal("Secret123", s.Act4Pwd.Text);
                Assert.Equal(new[] { "Activity", "OutlookActivity", "SalesActivity", "Standard", "TimedActivity" }, s.cbHistoryType.Items.Cast<string>());
                s.cbHistoryType.SelectedIndex = 4;
                s.chkStoreEmail.Checked = true;
                s.Act4ServiceUrl.Text = "service.example.invalid";
                s.lbIgnoreList.Items.Add("spam.example");
                s.cbSelectAll.Checked = false;
                return DialogResult.OK;
            }, () => Ribbon.OnSettingsClicked(Selected("btnSettings")));
            Assert.Single(seen);
            var saved = JObject.Parse(File.ReadAllText(new ConfigManager().sConfigPath));
            Assert.Equal(4, (int)saved["HistoryType"]);
            Assert.True((bool)saved["StoreEmail"]);
            Assert.Equal("service.example.invalid", (string)saved["Act4ServiceUrl"]);
            Assert.Contains("spam.example", saved["DomainsToIgnore"].Select(t => (string)t));
            Assert.NotEqual(0, (int)saved["AccountSelection"]);
            Assert.Null(saved["Act4Uid"]);
            Assert.Equal("Secret123", new SimpleAES().DecryptString((string)saved["Password"]));
            Assert.Equal(Act4Outlook.Shared.HistoryRecordType.TimedActivity, Cfg.HistoryType);
        }

        [Fact]
        public void SyncSettingsAndSyncNowOpenWithTheirArguments()
        {
            var apps = new List<object>();
            ApiHelper.Instance.Initialize("chris", "Secret123", "ActDemo", db); // as at start: not logged in yet
            Dialogs.Answer(f => { apps.Add(((SyncSettingsForm)f).OutlookApp); return DialogResult.Cancel; }, () =>
            {
                Ribbon.OnShowSyncSettings_Clicked(Selected("btnShowSyncSettings"));
                Ribbon.OnSyncClicked(Selected("btnSync"));
            });
            Assert.Equal(new object[] { App, App }, apps);

            Cfg.ActivitySyncSettings.SyncDirection = 1;
            Cfg.ContactSyncSettings.SyncDirection = 2;
            Cfg.ContactSyncSettings.GroupName = "Customers";
            var types = new List<object>();
            var seen = Dialogs.Answer(DialogResult.Yes, () =>
            {
                foreach (Action click in new Action[] { () => Ribbon.OnSyncCalendarNowClicked(Selected("btnSyncCalendarNow")), () => Ribbon.OnSyncContactsNowClicked(Selected("btnSyncContactsNow")) })
                {
                    click();
                    types.Add(Get(Application.OpenForms.OfType<SyncNowForm>().Single(), "_syncType"));
                    Dialogs.PumpUntil(() => !Application.OpenForms.OfType<SyncNowForm>().Any(), 30);
                }
            });
            Assert.Equal(new object[] { SyncType.ActivitiesActToOutlook, SyncType.Contacts }, types);
            Assert.Equal(new[] { "Act4Outlook: Do you really wish to sync Calendar from Act! to Outlook?", "Warning: Synced data successfully.",
                "Act4Outlook: Do you really wish to sync Contacts from Act! and Outlook?", "Warning: Synced data successfully." }, seen);
            Assert.Empty(Application.OpenForms.OfType<SyncNowForm>());
        }

        [Fact]
        public void CreateOppFromMailOpensOppFormForTheSender()
        {
            Form opp = null;
            ApiHelper.Instance.Initialize("chris", "Secret123", "ActDemo", db); // as at start: not logged in yet
            var seen = Dialogs.Answer(f => { if (f.GetType().Name == "CreateOppForm") { opp = f; return DialogResult.Cancel; } return DialogResult.Yes; },
                () => Ribbon.OnCreateOppFromMail_Clicked(Selected("btnCreateOppFromMail", Mail(1))));
            Assert.Equal(2, seen.Count);
            Assert.Single((List<Guid>)Get(opp, "SelectedContacts"));
            Assert.EndsWith(": " + Mail(1).Subject, (string)Get(opp, "Subject"));
        }

        [Fact]
        public void SyncFromWebOpensThePageOfItsSetting()
        {
            string page = Path.Combine(TestEnv.Root, "syncfromweb"), opened = page + ".opened";
            File.WriteAllText(page + "?account=chris", "#!/bin/sh\necho \"$0\" > '" + opened + "'\n");
            System.Diagnostics.Process.Start("chmod", "755 '" + page + "?account=chris'").WaitForExit();
            Environment.SetEnvironmentVariable("MAWEB_SYNCFROM_URL", page);
            Ribbon.OnShowSyncFromWeb_Clicked(Selected("btnSyncFromWeb"));
            Assert.Equal(page + "?account=chris", Waited(() => File.Exists(opened) && File.ReadAllText(opened).Trim() != "" ? File.ReadAllText(opened).Trim() : null));
        }
    }
}
