using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Act4Outlook.Shared;
using AWAI.Framework;
using AWAI.Framework.Classes;
using MelriVia.Config;
using MelriVia.OutlookAddin.Classes;
using MelriVia.Shared;
using Newtonsoft.Json.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>The add-in's services (ApiHelper, KapiHelper, SyncEngine) on a temp copy of the sample Act! database.</summary>
    public class ServicesTests
    {
        internal static readonly Guid Chris = new Guid("ceaf08fa-1d2b-4033-897a-87f794d832ba"), Betty = new Guid("233d8b8f-201a-4a17-bee3-1b92e91c7654");
        readonly string db;
        ApiHelper Api => ApiHelper.Instance;

        public ServicesTests()
        {
            TestEnv.Init();
            db = TestEnv.CopyOfSampleDatabase();
            Api.Initialize("chris", "Secret123", "ActDemo", db);
            Assert.True(Api.LogIn("chris", "Secret123", "ActDemo"));
        }

        JObject Db => JObject.Parse(File.ReadAllText(db));

        [Fact]
        public void LogInChecksPassword()
        {
            Api.Initialize("chris", "wrong", "ActDemo", db);
            Assert.False(Api.LogIn("chris", "wrong", "ActDemo"));
            Assert.False(Api.IsLoggedIn);
            var kapi = KapiHelper.Instance;
            kapi.Initialize("allison", "Mikola2024", "ActDemo", db);
            Assert.True(kapi.LogIn("allison", "Mikola2024", "ActDemo"));
            Assert.True(kapi.IsLoggedIn);
            Assert.Contains(kapi.ContactFields, f => f.DisplayName == "Newsletter E-mail");
            Assert.False(kapi.LogIn("allison", "Secret123", "ActDemo"));
        }

        [Fact]
        public void LooksUpContactsByEmail()
        {
            Assert.Single(Api.LookupContactListByEmails(new List<string> { "MELISSA.pearce@newsletter.example" }, false, "", ""));
            Assert.Equal(2, Api.LookupContactListByEmails(new List<string> { "b.browning@mail.example", "ernst@brewers.example" }, false, "", "").Count);
            Assert.Single(Api.LookupContactListByEmails(new List<string> { "b.browning@mail.example", "ernst@brewers.example" }, false, "Department", "Production"));
            Assert.Throws<Exception>(() => Api.LookupContactListByEmails(new List<string> { "ernst@brewers.example" }, false, "Shoe Size", "4"));
            Assert.Empty(Api.LookupContactListByEmails(new List<string> { "chris@actdemo.example" }, false, "", ""));
            Assert.Empty(Api.LookupContactListByEmails(new List<string> { "" }, false, "Department", "Production"));
            var kapi = KapiHelper.Instance;
            kapi.Initialize("chris", "Secret123", "ActDemo", db);
            kapi.LogIn("chris", "Secret123", "ActDemo");
            Assert.Equal("Chris Huffman", kapi.LookupContactListObjectByEmails(new List<string> { "chris@actdemo.example" }, true, "", "").Single().ToString());
            Assert.Equal(new List<Guid> { Betty }, kapi.GetContactsWithFilter("EmailAddress='betty.browning@brewers.example' AND Department='Purchasing'"));
        }

        [Fact]
        public void AttachesEmailAsHistory()
        {
            var mail = Path.Combine(TestEnv.Root, "mail.msg");
            File.WriteAllText(mail, "MIME");
            var config = new ConfigurationItem();
            string Attach(HistoryRecordType type, bool hasAttachment, bool incoming, string historyType = "")
            {
                config.historyType = historyType;
                new ConfigManager().SaveConfig(config);
                Api.AttachEmailToAct(mail, "Order", "Body text", DateTimeOffset.Now, new List<Guid> { Betty }, null, null, null, type, hasAttachment, incoming, false, false, false);
                var h = Db["Histories"].Last;
                var hasFile = Db["Attachments"].Any(a => (string)a["HistoryID"] == (string)h["ID"]);
                return (string)h["Details"] + "|" + hasFile + "|" + Db["HistoryTypes"].First(t => (string)t["ID"] == (string)h["HistoryTypeID"])["Name"];
            }
            Assert.Equal("|True|E-mail Sent", Attach(HistoryRecordType.DetailsAndAttachment, true, false));
            Assert.Equal("Body text|False|E-mail Sent", Attach(HistoryRecordType.DetailsAndAttachment, false, false));
            Assert.Equal("Body text|True|E-mail Received", Attach(HistoryRecordType.DetailsAndAttachmentIndividually, true, true));
            Assert.Equal("|True|Newsletter", Attach(HistoryRecordType.AttachmentOnly, true, true, "Newsletter"));
            Assert.Equal("Body text|False|E-mail Sent", Attach(HistoryRecordType.DetailsOnly, true, false, "Newsletter"));
            Assert.Equal("Subject: Order|False|E-mail Sent", Attach(HistoryRecordType.SubjectOnly, true, false));
        }

        [Fact]
        public void CreatesActivityForUser()
        {
            var kapi = KapiHelper.Instance;
            kapi.Initialize("chris", "Secret123", "ActDemo", db);
            kapi.LogIn("chris", "Secret123", "ActDemo");
            var start = new DateTimeOffset(2031, 5, 1, 9, 0, 0, TimeSpan.Zero);
            var created = kapi.CreateActivity(new ActivityApiObject { StartTime = start, EndTime = start.AddHours(1), Regarding = "Demo", ActivityType = "Meeting", ScheduleFor = "Allison Mikola", ContactList = { Betty } });
            var allison = new AWAIFramework(db, "ActDemo", "allison", "Mikola2024");
            allison.LogIn();
            var act = allison.GetActivitiesScheduledForUserFirstUncleared(allison.CurrentUserID, start.DateTime).Single();
            Assert.Equal(created.ID, act.ID);
            Assert.Equal(new[] { Betty }, act.Contacts.Select(c => c.ID));
            Assert.Equal(2, act.ActivityTypeId);
        }

        [Fact]
        public void LooksUpEntities()
        {
            int Count(LookupCommand command, string filter) => ((System.Collections.ICollection)Api.LookupEntities(new EntityLookupObject { FilterText = filter }, command)).Count;
            Assert.Equal(6, Count(LookupCommand.Contacts, ""));
            Assert.Equal(2, Count(LookupCommand.Contacts, "ER"));
            Assert.Equal(1, Count(LookupCommand.Companies, "brew"));
            Assert.Equal(2, Count(LookupCommand.Groups, ""));
            Assert.Equal(0, Count(LookupCommand.Opportunities, "washer x"));
        }

        internal static Outlook.Application Mailbox(string json)
        {
            var path = Path.Combine(TestEnv.Root, Guid.NewGuid() + ".json");
            File.WriteAllText(path, "{ 'accounts': [ { 'smtpAddress': 'chris@actdemo.example' } ], 'folders': { " + json + " } }");
            var app = Outlook.Application.LoadMailbox(path);
            SyncEngine.Instance.Initialize(app);
            return app;
        }

        internal static List<T> Items<T>(Outlook.Application app, Outlook.OlDefaultFolders folder) => app.Session.GetDefaultFolder(folder).Items.OfType<T>().ToList();

        [Fact]
        public void SyncsActivitiesOutlookToAct()
        {
            var app = Mailbox("'Calendar': [ { 'Subject': 'Plan', 'Start': '2031-02-01T10:00:00', 'End': '2031-02-01T11:00:00', 'Body': 'Agenda' },"
                + " { 'Subject': 'Tour', 'Start': '2031-02-02T10:00:00', 'End': '2031-02-02T11:00:00', 'Recipients': [ 'b.browning@mail.example' ] } ]");
            SyncEngine.Instance.ActivitySyncOutlookToAct(new DateTime(2031, 1, 1), new DateTime(2031, 3, 1), "Meeting", false, CancellationToken.None, null);
            var act = Db["Activities"].Single(a => (string)a["Subject"] == "Plan");
            Assert.Equal("Agenda", (string)act["Details"]);
            var plan = Items<Outlook.AppointmentItem>(app, Outlook.OlDefaultFolders.olFolderCalendar)[0];
            Assert.Equal((string)act["ID"], plan.UserProperties.Find("AWAI_SYNC_ID").Value);

            // a second run updates the same activities, the one without attendees too
            plan.Body = "New agenda";
            SyncEngine.Instance.ActivitySyncOutlookToAct(new DateTime(2031, 1, 1), new DateTime(2031, 3, 1), "Meeting", false, CancellationToken.None, null);
            Assert.Equal("New agenda", (string)Db["Activities"].Single(a => (string)a["Subject"] == "Plan")["Details"]);
            Assert.Single(Db["Activities"].Where(a => (string)a["Subject"] == "Tour"));
        }

        [Fact]
        public void SyncsAppointmentsLinkedByActIdOrWithoutAttendeeAddress()
        {
            // "Review contract" of the sample database, linked by the appointment's Act property; an attendee typed as a name only
            var app = Mailbox("'Calendar': [ { 'Subject': 'Contract review (moved)', 'Start': '2031-02-01T10:00:00', 'End': '2031-02-01T11:30:00', 'UserProperties': { 'ActActivityID': '57a7d3c8-0803-4441-8833-dc1940c76cb4' } },"
                + " { 'Subject': 'Room check', 'Start': '2031-02-02T10:00:00', 'End': '2031-02-02T11:00:00', 'Recipients': [ { 'name': 'Room 4' } ] } ]");
            SyncEngine.Instance.ActivitySyncOutlookToAct(new DateTime(2031, 1, 1), new DateTime(2031, 3, 1), "Meeting", false, CancellationToken.None, null);
            Assert.Equal("Contract review (moved)", (string)Db["Activities"].Single(a => (string)a["ID"] == "57a7d3c8-0803-4441-8833-dc1940c76cb4")["Subject"]);
            Assert.Single(Db["Activities"].Where(a => ((string)a["Subject"]).StartsWith("Contract review")));
            var room = Db["Activities"].Single(a => (string)a["Subject"] == "Room check");
            Assert.Equal(Chris.ToString(), (string)room["Contacts"].Single()["ID"]);
        }

        [Fact]
        public void SyncsActivityWhenMyContactIsNamedOtherThanMyUser()
        {
            var me = Api.GetContactByID(Chris);
            me.FullName = "Chris J. Huffman";
            Api.UpdateContact(me);
            var app = Mailbox("'Calendar': [ { 'Subject': 'Plan', 'Start': '2031-02-01T10:00:00', 'End': '2031-02-01T11:00:00' } ]");
            SyncEngine.Instance.ActivitySyncOutlookToAct(new DateTime(2031, 1, 1), new DateTime(2031, 3, 1), "Meeting", false, CancellationToken.None, null);
            var act = Db["Activities"].Single(a => (string)a["Subject"] == "Plan");
            Assert.Equal((string)act["ID"], Items<Outlook.AppointmentItem>(app, Outlook.OlDefaultFolders.olFolderCalendar)[0].UserProperties.Find("AWAI_SYNC_ID").Value);
        }

        [Fact]
        public void SyncsActivitiesActToOutlook()
        {
            var start = new DateTimeOffset(2031, 5, 1, 9, 0, 0, TimeSpan.Zero);
            Api.CreateActivity(new ActivityApiObject { StartTime = start, EndTime = start.AddHours(1), Regarding = "Tasting", Details = "<html><body><b>Bring</b> hops &amp; malt</body></html>", ActivityType = "Meeting", ScheduleFor = "Chris Huffman", ContactList = { Betty } });
            var app = Mailbox("'Calendar': []");
            SyncEngine.Instance.ActivitySyncActToOutlook(new DateTime(2031, 1, 1), new DateTime(2031, 12, 1), "Meeting", false, CancellationToken.None, null);
            var item = Items<Outlook.AppointmentItem>(app, Outlook.OlDefaultFolders.olFolderCalendar).Single();
            Assert.Equal("Tasting", item.Subject);
            Assert.Equal(start.AddHours(1).LocalDateTime, item.End);
            Assert.Equal("betty.browning@brewers.example", item.Recipients.Cast<Outlook.Recipient>().Single().Address);
            var rtf = System.Text.Encoding.ASCII.GetString(item.RTFBody);
            Assert.StartsWith("{\\rtf", rtf);
            Assert.Matches(@"\\b\s*Bring\s*\\b0\s*hops & malt", rtf);
        }

        [Fact]
        public void SyncsActivityWithoutDetailsActToOutlook()
        {
            var start = new DateTimeOffset(2031, 5, 2, 9, 0, 0, TimeSpan.Zero);
            Api.CreateActivity(new ActivityApiObject { StartTime = start, EndTime = start.AddMinutes(15), Regarding = "Call back", ActivityType = "Call", ScheduleFor = "Chris Huffman", ContactList = { Betty } });
            var app = Mailbox("'Calendar': []");
            SyncEngine.Instance.ActivitySyncActToOutlook(new DateTime(2031, 1, 1), new DateTime(2031, 12, 1), "Call", false, CancellationToken.None, null);
            Assert.Equal("Call back", Items<Outlook.AppointmentItem>(app, Outlook.OlDefaultFolders.olFolderCalendar).Single().Subject);
        }

        internal static ContactFieldMap Map() => new ContactFieldMap { Email1 = "E-mail", JobTitle = "Title", MobilePhone = "Mobile Phone" };

        [Fact]
        public void SyncsContactsOutlookToAct()
        {
            var app = Mailbox("'Contacts': [ { 'FullName': 'Ann Lee', 'Email1Address': 'ann@example.org', 'JobTitle': 'Buyer' },"
                + " { 'FullName': 'Betty Browning', 'Email1Address': 'betty.browning@brewers.example', 'JobTitle': 'Chief', 'MobileTelephoneNumber': '555 0101' } ]");
            SyncEngine.Instance.ContactSyncOutlookToAct(DateTime.MinValue, false, Map(), new HashSet<string> { "E-mail" }, ContactFieldData.OVERWRITE_ACT_IF_BLANK, CancellationToken.None, null);
            var ann = Api.LookupContactListObjectByEmails(new List<string> { "ann@example.org" }, false, "", "").Single();
            Assert.Equal("Buyer|Ann|Lee", Api.GetActContactFieldValue(ann, "Title") + "|" + ann.FirstName + "|" + ann.LastName);
            var betty = Api.GetContactByID(Betty);
            Assert.Equal("Purchasing Manager", Api.GetActContactFieldValue(betty, "Title"));
            Assert.Equal("555 0101", Api.GetActContactFieldValue(betty, "Mobile Phone"));
            Assert.Equal(ann.ID.ToString(), Items<Outlook.ContactItem>(app, Outlook.OlDefaultFolders.olFolderContacts)[0].UserProperties.Find("AWAI_SYNC_ID").Value);
        }

        [Fact]
        public void ContactSyncGoesOnPastAContactThatFails()
        {
            Mailbox("'Contacts': [ { 'FullName': 'Jonathan Sommers', 'Email1Address': 'jsommers@sommers.example', 'UserProperties': { 'AWAI_SYNC_ID': 'jonathan-1' } },"
                + " { 'FullName': 'Ann Lee', 'Email1Address': 'ann@example.org' } ]");
            SyncEngine.Instance.ContactSyncOutlookToAct(DateTime.MinValue, false, Map(), new HashSet<string> { "E-mail" }, ContactFieldData.OVERWRITE_ACT_IF_BLANK, CancellationToken.None, null);
            Assert.Single(Api.LookupContactListObjectByEmails(new List<string> { "ann@example.org" }, false, "", ""));
        }

        [Fact]
        public void SyncsContactsActToOutlook()
        {
            var app = Mailbox("'Contacts': []");
            SyncEngine.Instance.ContactSyncActToOutlook(DateTime.MinValue, "Customers", false, Map(), new HashSet<string>(), ContactFieldData.OVERWRITE_ACT, CancellationToken.None, null);
            var items = Items<Outlook.ContactItem>(app, Outlook.OlDefaultFolders.olFolderContacts);
            Assert.Equal(new[] { "Betty Browning", "Ernst Anderson" }, items.Select(c => c.FullName));
            Assert.Equal("betty.browning@brewers.example|Purchasing Manager", items[0].Email1Address + "|" + items[0].JobTitle);
            Assert.Equal(Betty.ToString(), items[0].UserProperties.Find("AWAI_SYNC_ID").Value);
        }
    }
}
