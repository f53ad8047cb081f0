using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Act4Outlook.OutlookPlugin;
using MelriVia.Config;
using MelriVia.OutlookAddin.Classes;
using MelriVia.OutlookAddin.Forms;
using Newtonsoft.Json.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>CreateActivityForm, CreateOppForm, ContactFieldMapperForm, HistoryListForm and EULAForm, driven as their
    /// callers drive them, on temp copies of the sample Act! database and mailbox.</summary>
    public class AddinForms2Tests
    {
        static readonly Guid Betty = new Guid("233d8b8f-201a-4a17-bee3-1b92e91c7654");
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        readonly string db;
        readonly Outlook.Application app;
        ApiHelper Api => ApiHelper.Instance;
        KapiHelper Kapi => KapiHelper.Instance;

        public AddinForms2Tests()
        {
            TestEnv.Init();
            db = TestEnv.CopyOfSampleDatabase();
            Kapi.Initialize("chris", "Secret123", "ActDemo", db);
            Assert.True(Kapi.LogIn("chris", "Secret123", "ActDemo"));
            var mailbox = Path.Combine(TestEnv.Root, Guid.NewGuid() + ".json");
            File.Copy(TestEnv.RepoFile("stubs/OutlookHost/sample-mailbox.json"), mailbox);
            app = Outlook.Application.LoadMailbox(mailbox);
        }

        JObject Db => JObject.Parse(File.ReadAllText(db));
        Outlook.MailItem Mail => (Outlook.MailItem)app.ActiveExplorer().Selection[1];
        static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();
        static void Click(Control form, string name) => Find<Button>(form, name).PerformClick();
        static object New(string type, params object[] args) => Activator.CreateInstance(typeof(ApiHelper).Assembly.GetType(type), All, null, args, null);
        static object Get(object o, string name) => o.GetType().GetProperty(name, All)?.GetValue(o) ?? o.GetType().GetField(name, All).GetValue(o);
        static void Set(object o, params (string name, object value)[] values)
        {
            foreach (var (name, value) in values)
                if (o.GetType().GetProperty(name, All) is PropertyInfo p) p.SetValue(o, value); else o.GetType().GetField(name, All).SetValue(o, value);
        }

        [Fact]
        public void CreatesActivityWithLinksAndMeeting()
        {
            // as Ribbon.CreateActivityInAct: regarding from the mail, its people's contacts, the host's Outlook
            var form = new CreateActivityForm(new ConfigurationItem()) { InitialRegarding = Mail.Subject, OutlookApp = app };
            form.SelectedContacts = Api.LookupContactObjectsByEmails(new List<string> { Mail.SenderEmailAddress }, false, "", "");
            form.Show();
            Click(form, "btnLinkToMyContact");
            var seen = Dialogs.Answer(f =>
            {
                if (!(f is EntityLinkForm link)) return DialogResult.OK;
                Find<ListView>(link, "lvResults").Items[0].Selected = true;
                link.AddPicked();
                return DialogResult.OK;
            }, () => Click(form, "button1"));
            Assert.Equal(new[] { "Link to Companies: " }, seen);
            Assert.Equal(new[] { "Betty Browning", "Chris Huffman", "Brewers Supply" },
                Find<TextBox>(form, "txtRelatedRecords").Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            Find<CheckBox>(form, "chbx_scheduleMeeting").Checked = true;
            Find<DateTimePicker>(form, "dtpStartDate").Value = new DateTime(2031, 5, 6);
            Find<DateTimePicker>(form, "dtpStartTime").Value = new DateTime(2031, 5, 6, 9, 0, 0);
            Assert.Equal(new DateTime(2031, 5, 6, 9, 30, 0), Find<DateTimePicker>(form, "dtpEndTime").Value);
            Assert.Equal("Order for the spring season", Find<ComboBox>(form, "cbRegardingType").Text);

            seen = Dialogs.Answer(DialogResult.OK, () => Click(form, "btnCreate"));

            Assert.Equal(new[] { ": Activity created" }, seen);
            var activity = Db["Activities"].Last;
            Assert.Equal("Order for the spring season", (string)activity["Subject"]);
            Assert.Equal(2, activity["Contacts"].Count());
            Assert.Equal("9ddc7aba-5b5b-4de1-93cb-1a3306a2c6e3", (string)activity["Companies"][0]["ID"]);
            var meeting = app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar).Items.Cast<Outlook.AppointmentItem>().Last();
            Assert.Equal("Order for the spring season", meeting.Subject);
            Assert.Equal(new DateTime(2031, 5, 6, 9, 30, 0), meeting.End);
            Assert.Equal(2, meeting.Recipients.Count);
        }

        [Fact]
        public void CreatesKapiActivityInvitingItsContacts()
        {
            // as Ribbon.CreateActivityInAct with KAPI: the mail's people as KAPI records
            var form = new CreateActivityForm(new ConfigurationItem { APIType = 1 }) { InitialRegarding = Mail.Subject, OutlookApp = app };
            form.SelectedContactsK = Kapi.LookupContactObjectsByEmails(new List<string> { Mail.SenderEmailAddress }, false, "", "");
            form.Show();
            Click(form, "btnLinkToMyContact");
            Find<CheckBox>(form, "chbx_scheduleMeeting").Checked = true;

            Assert.Equal(new[] { ": Activity created" }, Dialogs.Answer(DialogResult.OK, () => Click(form, "btnCreate")));

            Assert.Equal(2, Db["Activities"].Last["Contacts"].Count());
            var meeting = app.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar).Items.Cast<Outlook.AppointmentItem>().Last();
            Assert.Equal(new[] { "betty.browning@brewers.example", "chris@actdemo.example" }, meeting.Recipients.Cast<Outlook.Recipient>().Select(r => r.Address));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void CreatesOpportunityAndAttachesMail(int apiType)
        {
            // as Ribbon1.CreateOppInAct (QOutlookAddin.cs:68)
            var config = new ConfigurationItem { APIType = apiType, OppProduct = "Keg Washer", OppQuantity = 2, HistoryRecordType = Act4Outlook.Shared.HistoryRecordType.DetailsAndAttachmentIndividually };
            new ConfigManager().SaveConfig(config);
            var form = (Form)New("MelriVia.OutlookAddin.Forms.CreateOppForm");
            Set(form, ("Act", Api), ("Kapi", Kapi), ("ApiType", apiType), ("SelectedContacts", new List<Guid> { Betty }),
                ("Config", config), ("Subject", Mail.Subject), ("MailItem", Mail));
            form.Show();
            Assert.Equal("Betty Browning", Find<TextBox>(form, "txtEmail").Text);
            Assert.Equal(2400m, Find<NumericUpDown>(form, "nupdOppTotal").Value);
            Assert.Equal(new[] { ": You must select an opportunity process" }, Dialogs.Answer(DialogResult.OK, () => Click(form, "btnCreate")));
            Find<ComboBox>(form, "cbProcess").SelectedIndex = 0;
            Find<ComboBox>(form, "cbOppStage").SelectedItem = "Proposal";

            Assert.Equal(new[] { ": Opportunity created" }, Dialogs.Answer(DialogResult.OK, () => Click(form, "btnCreate")));

            var opp = Db["Opportunities"].Last;
            Assert.Equal(new[] { "Order for the spring season", "Proposal", Betty.ToString() },
                new[] { (string)opp["Name"], (string)opp["Stage"]["Name"], (string)opp["Contacts"][0]["ID"] });
            Assert.Equal(2400m, (decimal)Db["OpportunityProducts"].Last["Product"]["Total"]);
            var history = Db["Histories"].Last;
            Assert.Equal(Betty.ToString(), (string)history["Contacts"][0]["ID"]);
            Assert.Contains(Db["Attachments"], a => (string)a["HistoryID"] == (string)history["ID"]);
        }

        [Fact]
        public void CreatesOpportunityFilingMailWithAttachmentAsAttachment()
        {
            // a mail with a visible attachment: "details and attachment" files the mail itself
            var mail = ServicesTests.Items<Outlook.MailItem>(app, Outlook.OlDefaultFolders.olFolderInbox)[1];
            foreach (Outlook.Attachment attachment in mail.Attachments) attachment.PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x7FFE000B", false);
            var config = new ConfigurationItem { OppProduct = "Keg Washer", OppQuantity = 1, HistoryRecordType = Act4Outlook.Shared.HistoryRecordType.DetailsAndAttachment };
            new ConfigManager().SaveConfig(config);
            var form = (Form)New("MelriVia.OutlookAddin.Forms.CreateOppForm");
            Set(form, ("Act", Api), ("Kapi", Kapi), ("ApiType", 0), ("SelectedContacts", new List<Guid> { Betty }),
                ("Config", config), ("Subject", mail.Subject), ("MailItem", mail));
            form.Show();
            Find<ComboBox>(form, "cbProcess").SelectedIndex = 0;
            Find<ComboBox>(form, "cbOppStage").SelectedItem = "Proposal";

            Assert.Equal(new[] { ": Opportunity created" }, Dialogs.Answer(DialogResult.OK, () => Click(form, "btnCreate")));

            var history = Db["Histories"].Last;
            Assert.Equal("Consulting proposal", (string)history["Regarding"]);
            Assert.Contains(Db["Attachments"], a => (string)a["HistoryID"] == (string)history["ID"]);
        }

        [Fact]
        public void OpportunityFromRemoteMailSetsItsIcon()
        {
            var mail = ServicesTests.Items<Outlook.MailItem>(ServicesTests.Mailbox("'Inbox': [ { 'MessageClass': 'Remote.Note', 'Subject': 'Keg prices', 'Sender': 'Betty Browning <betty.browning@brewers.example>' } ]"), Outlook.OlDefaultFolders.olFolderInbox)[0];
            var config = new ConfigurationItem { OppProduct = "Keg Washer", OppQuantity = 2 };
            new ConfigManager().SaveConfig(config);
            var form = (Form)New("MelriVia.OutlookAddin.Forms.CreateOppForm");
            Set(form, ("Act", Api), ("Kapi", Kapi), ("ApiType", 0), ("SelectedContacts", new List<Guid> { Betty }), ("Config", config), ("Subject", mail.Subject), ("MailItem", mail));
            form.Show();
            Find<ComboBox>(form, "cbProcess").SelectedIndex = 0;
            Find<ComboBox>(form, "cbOppStage").SelectedItem = "Proposal";
            Assert.Equal(new[] { ": Opportunity created" }, Dialogs.Answer(DialogResult.OK, () => Click(form, "btnCreate")));
            Assert.Equal((object)264, (object)mail.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x10800003"));
        }

        [Fact]
        public void SavesFieldMapping()
        {
            // as Ribbon1.OnMappingClicked: fill from the configuration and Act!, show, write back on OK, save
            var config = new ConfigurationItem { OppProcess = "Standard Sales Process", OppStage = "Qualification", historyType = "Note" };
            config.ContactMap.Email1 = "E-mail";
            var form = (Form)New("Act4Outlook.OutlookPlugin.ContactFieldMapperForm");
            Set(form, ("Act", Api), ("Kapi", Kapi), ("ApiType", config.APIType), ("ActFields", Api.GetContactFields().Select(k => k.DisplayName).ToList()),
                ("Products", Api.GetProducts()), ("Processes", Api.GetProcesses()), ("ActivityTypes", Api.GetActivityTypes()),
                ("HistoryTypes", Api.GetHistoryTypes().Select(h => h.Name).ToList()));
            form.GetType().GetMethod("GetActivityTypes", All).Invoke(form, null);
            form.GetType().GetMethod("GetHistoryTypes", All).Invoke(form, null);
            Set(form, ("Map", config.ContactMap), ("OverwriteAction", config.OverwriteAction), ("Process", config.OppProcess),
                ("Stage", config.OppStage), ("FieldToDupeCheck", config.FieldsToDupeCheck));
            Find<ComboBox>(form, "cbHistoryType").SelectedItem = config.historyType;

            var seen = Dialogs.Answer(f =>
            {
                var row = Find<DataGridView>(f, "dgv").Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells[0].Value == "JobTitle");
                row.Cells[1].Value = "Title";
                row.Cells[2].Value = true;
                Find<ComboBox>(f, "cbExisting").SelectedItem = "Overwrite";
                Find<ComboBox>(f, "cbType").SelectedItem = "Meeting";
                Find<ComboBox>(f, "cbStage").SelectedItem = "Proposal";
                Click(f, "btnOK");
                return f.DialogResult;
            }, () => Assert.Equal(DialogResult.OK, form.ShowDialog()));

            Assert.Equal(new[] { "Contact Field Mapper: " }, seen);
            config.ContactMap = (Act4Outlook.Shared.ContactFieldMap)Get(form, "Map");
            config.OverwriteAction = (string)Get(form, "OverwriteAction");
            config.ActivityType = (string)Find<ComboBox>(form, "cbType").SelectedItem;
            config.historyType = (string)Find<ComboBox>(form, "cbHistoryType").SelectedItem;
            config.OppStage = Find<ComboBox>(form, "cbStage").Text;
            config.FieldsToDupeCheck = (HashSet<string>)Get(form, "FieldToDupeCheck");
            new ConfigManager().SaveConfig(config);
            var saved = new ConfigManager().LoadConfig();
            Assert.Equal(new[] { "E-mail", "Title", "Overwrite", "Meeting", "Note", "Proposal" },
                new[] { saved.ContactMap.Email1, saved.ContactMap.JobTitle, saved.OverwriteAction, saved.ActivityType, saved.historyType, saved.OppStage });
            Assert.Equal(new[] { "Title" }, saved.FieldsToDupeCheck);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void ListsContactHistories(int apiType)
        {
            // as Ribbon1.ViewHistory
            List<string> rows = null;
            using (var form = new HistoryListForm(new ConfigurationItem { APIType = apiType }))
            {
                form.SetContactUid(Betty);
                Dialogs.Answer(f =>
                {
                    rows = Find<ListView>(f, "lvHistory").Items.Cast<ListViewItem>()
                        .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text))).ToList();
                    return DialogResult.Cancel;
                }, () => form.ShowDialog());
            }
            Assert.Equal(new[] { "Price list 2024|Sent the 2024 price list.|Chris Huffman" }, rows);
        }

        [Fact]
        public void EulaShowsLicenceText()
        {
            string text = null;
            Dialogs.Answer(f => { text = Find<TextBox>(f, "txtEula").Text; return DialogResult.OK; }, () => new Act4Outlook.OutlookAddin.EULAForm().ShowDialog());
            Assert.StartsWith("End User License Agreement", text);
        }
    }
}
