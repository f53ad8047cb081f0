using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Act4Outlook.OutlookAddin.Forms;
using Act4Outlook.Shared;
using MelriVia.Config;
using MelriVia.OutlookAddin.Classes;
using MelriVia.Shared;
using DevExpress.XtraEditors;
using Newtonsoft.Json.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>SyncSettingsForm and SyncNowForm, driven as the ribbon opens them, on temp copies of the sample mailbox and database.</summary>
    public class SyncScreensTests
    {
        readonly string db;

        public SyncScreensTests()
        {
            TestEnv.Init();
            db = TestEnv.CopyOfSampleDatabase();
            ApiHelper.Instance.Initialize("chris", "Secret123", "ActDemo", db);
            Assert.True(ApiHelper.Instance.LogIn("chris", "Secret123", "ActDemo"));
            var config = new ConfigurationItem { ContactMap = ServicesTests.Map(), OverwriteAction = ContactFieldData.OVERWRITE_ACT_IF_BLANK, ActivityType = "Meeting" };
            config.FieldsToDupeCheck.Add("E-mail");
            new ConfigManager().SaveConfig(config);
        }

        static T C<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true).Single();

        static void Click(Control c) => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

        static void Pump(Func<bool> done) => Assert.True(Dialogs.PumpUntil(done, 20), "timed out");

        /// <summary>Opens the form as OutlookAddinOpp's ribbon does, and waits for the Act! groups.</summary>
        static SyncSettingsForm Open(Outlook.Application app)
        {
            SyncSettingsForm form = null;
            Assert.Empty(Dialogs.Answer(DialogResult.OK, () => { form = new SyncSettingsForm(app); form.Show(); Pump(() => C<ComboBoxEdit>(form, "cbSyncQueue").Items.Count > 0); }));
            return form;
        }

        /// <summary>Answers the message boxes; SyncNowForm itself stays open until its sync ends.</summary>
        static List<string> Boxes(Action action) => Dialogs.Answer(f => f is SyncNowForm ? DialogResult.None : DialogResult.OK, action);

        [Fact]
        public void SavesAndLoadsSettings()
        {
            var app = ServicesTests.Mailbox("'Calendar': []");
            var form = new SyncSettingsForm();
            form.SetSettings(app);
            Assert.Empty(Dialogs.Answer(DialogResult.OK, () => { form.Show(); Pump(() => C<ComboBoxEdit>(form, "cbSyncQueue").Items.Count > 0); }));
            Assert.Equal(new[] { "Outlook to Act!", "Act! to Outlook", "2 way sync" }, C<ComboBoxEdit>(form, "cbSyncDirection").Items.Cast<string>());
            C<CheckEdit>(form, "cbSyncCalendarToOutlook").Checked = false;
            C<ComboBoxEdit>(form, "cbSyncOnTimerTriggered").SelectedIndex = 3;
            C<ComboBoxEdit>(form, "cbFolderActivity").SelectedIndex = 5;
            C<ComboBoxEdit>(form, "cbCbDateFolder").SelectedIndex = 0;
            C<CheckEdit>(form, "cbContactOnCardIsNotCompulsory").Checked = true;
            C<ComboBoxEdit>(form, "cbSyncDirectionContacts").SelectedIndex = 1;
            C<ComboBoxEdit>(form, "cbSyncQueue").SelectedIndex = -1;
            var boxes = Dialogs.Answer(DialogResult.OK, () => Click(C<SimpleButton>(form, "btnSave")));
            Assert.Contains("Please select a valid Act! Group", Assert.Single(boxes));
            Assert.Equal(0, new ConfigManager().LoadConfig().ContactSyncSettings.SyncDirection);

            C<ComboBoxEdit>(form, "cbSyncQueue").SelectedItem = "Customers";
            Assert.Contains("Settings saved successfully", Assert.Single(Dialogs.Answer(DialogResult.OK, () => Click(C<SimpleButton>(form, "btnSave")))));
            Assert.Equal(DialogResult.OK, form.DialogResult);
            var saved = new ConfigManager().LoadConfig();
            Assert.Equal("False 0 3 5 0 False", $"{saved.ActivitySyncSettings.Enabled} {saved.ActivitySyncSettings.SyncDirection} {saved.ActivitySyncSettings.SyncInterval} {saved.ActivitySyncSettings.PastActivities} {saved.ActivitySyncSettings.FutureActivities} {saved.ActivitySyncSettings.SyncNewRecordsOnly}");
            Assert.Equal("True 1 0 True Customers", $"{saved.ContactSyncSettings.Enabled} {saved.ContactSyncSettings.SyncDirection} {saved.ContactSyncSettings.SyncInterval} {saved.ContactSyncSettings.SyncNewRecordsOnly} {saved.ContactSyncSettings.GroupName}");
            Assert.Equal("Meeting", saved.ActivityType);

            var again = Open(app);
            Assert.False(C<CheckEdit>(again, "cbSyncCalendarToOutlook").Checked);
            Assert.Equal("1 hours|6 months|1 day|Act! to Outlook|Customers", string.Join("|", new[] { "cbSyncOnTimerTriggered", "cbFolderActivity", "cbCbDateFolder", "cbSyncDirectionContacts", "cbSyncQueue" }.Select(n => C<ComboBoxEdit>(again, n).Text)));
            Assert.True(C<CheckEdit>(again, "cbContactOnCardIsNotCompulsory").Checked);
        }

        [Fact]
        public void WarnsOfTwoWaySync()
        {
            var form = Open(ServicesTests.Mailbox("'Calendar': []"));
            var boxes = Dialogs.Answer(DialogResult.OK, () =>
            {
                C<ComboBoxEdit>(form, "cbSyncDirection").SelectedIndex = 1;
                C<ComboBoxEdit>(form, "cbSyncDirection").SelectedIndex = 2;
                C<ComboBoxEdit>(form, "cbSyncDirectionContacts").SelectedIndex = 2;
            });
            Assert.Equal(2, boxes.Count);
            Assert.Contains("Outlook Calendar is cleared", boxes[0]);
            Assert.Contains("Outlook Contacts list is cleared", boxes[1]);
        }

        [Fact]
        public void ClearsCalendarAndContacts()
        {
            var app = ServicesTests.Mailbox("'Calendar': [ { 'Subject': 'A', 'Start': '2031-02-01T10:00:00', 'End': '2031-02-01T11:00:00' }, { 'Subject': 'B', 'Start': '2031-02-02T10:00:00', 'End': '2031-02-02T11:00:00' } ],"
                + " 'Contacts': [ { 'FullName': 'Ann Lee', 'Email1Address': 'ann@example.org' } ]");
            var form = Open(app);
            C<DevExpress.XtraTab.XtraTabControl>(form, "tbcSettings").SelectedTabPageIndex = 2;
            var cancel = C<SimpleButton>(form, "btnCancelSync");
            Assert.Contains("delete all Calendar entries", Assert.Single(Dialogs.Answer(DialogResult.No, () => Click(C<SimpleButton>(form, "btnClearCalendar")))));
            Assert.Equal(2, ServicesTests.Items<Outlook.AppointmentItem>(app, Outlook.OlDefaultFolders.olFolderCalendar).Count);

            var boxes = Dialogs.Answer(DialogResult.Yes, () => { Click(C<SimpleButton>(form, "btnClearCalendar")); Pump(() => !cancel.Visible); });
            Assert.Contains("Data cleared successfully", boxes.Last());
            Assert.Empty(ServicesTests.Items<Outlook.AppointmentItem>(app, Outlook.OlDefaultFolders.olFolderCalendar));

            boxes = Dialogs.Answer(DialogResult.Yes, () => { Click(C<SimpleButton>(form, "btnClearContacts")); Pump(() => !cancel.Visible); });
            Assert.Contains("delete all Contact entries", boxes[0]);
            Assert.Empty(ServicesTests.Items<Outlook.ContactItem>(app, Outlook.OlDefaultFolders.olFolderContacts));
        }

        [Fact]
        public void ClearsLastContactSync()
        {
            var manager = new Act4Outlook.Config.ContactSyncConfigManager();
            manager.SaveConfig(new Act4Outlook.Config.SyncConfigItem());
            var form = Open(ServicesTests.Mailbox("'Calendar': []"));
            Assert.Contains("Last sync date has been cleared", Assert.Single(Dialogs.Answer(DialogResult.OK, () => Click(C<SimpleButton>(form, "btnClearLastSyncContact")))));
            Assert.False(File.Exists(manager.sConfigPath));
        }

        JObject Db => JObject.Parse(File.ReadAllText(db));

        [Fact]
        public void SyncsContactsNowInChosenDirection()
        {
            var app = ServicesTests.Mailbox("'Contacts': [ { 'FullName': 'Ann Lee', 'Email1Address': 'ann@example.org', 'JobTitle': 'Buyer' } ]");
            var form = Open(app);
            Assert.Contains("Synced data successfully", Assert.Single(Boxes(() => Click(C<SimpleButton>(form, "btnRunFullSyncContacts")))));
            Assert.Contains(Db["Contacts"], c => c.ToString().Contains("ann@example.org"));

            var config = new ConfigManager().LoadConfig();
            config.ContactSyncSettings.GroupName = "Customers";
            new ConfigManager().SaveConfig(config);
            form = Open(app);
            C<ComboBoxEdit>(form, "cbSyncDirectionContacts").SelectedIndex = 1;
            Boxes(() => Click(C<SimpleButton>(form, "btnRunFullSyncContacts")));
            Assert.Equal(new[] { "Ann Lee", "Betty Browning", "Ernst Anderson" }, ServicesTests.Items<Outlook.ContactItem>(app, Outlook.OlDefaultFolders.olFolderContacts).Select(c => c.FullName));
        }

        [Fact]
        public void SyncsActivitiesNowInChosenDirection()
        {
            var soon = DateTime.Today.AddDays(3).AddHours(10);
            var app = ServicesTests.Mailbox($"'Calendar': [ {{ 'Subject': 'Plan', 'Start': '{soon:s}', 'End': '{soon.AddHours(1):s}' }} ]");
            var form = Open(app);
            Assert.Contains("Synced data successfully", Assert.Single(Boxes(() => Click(C<SimpleButton>(form, "btnSyncNowActivity")))));
            Assert.Contains(Db["Activities"], a => (string)a["Subject"] == "Plan");

            var start = new DateTimeOffset(soon.AddDays(1));
            ApiHelper.Instance.CreateActivity(new ActivityApiObject { StartTime = start, EndTime = start.AddHours(1), Regarding = "Tasting", Details = "Hops", ActivityType = "Meeting", ScheduleFor = "Chris Huffman" });
            C<ComboBoxEdit>(form, "cbSyncDirection").SelectedIndex = 1;
            Boxes(() => Click(C<SimpleButton>(form, "btnSyncNowActivity")));
            Assert.Contains(ServicesTests.Items<Outlook.AppointmentItem>(app, Outlook.OlDefaultFolders.olFolderCalendar), i => i.Subject == "Tasting");
        }
    }
}
