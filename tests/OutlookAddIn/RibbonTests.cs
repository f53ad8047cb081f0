using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MelriVia.Config;
using MelriVia.OutlookAddin;
using MelriVia.OutlookAddin.Classes;
using Microsoft.Office.Core;
using Newtonsoft.Json.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>The add-in as Outlook loads it (ThisAddIn through the VSTO stand-in, ribbon, onLoad), then each ribbon
    /// command called as Outlook calls it, behind the licence check (the test sets IsProgramInitialized itself).</summary>
    public partial class RibbonTests
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static readonly Outlook.Application App;
        static readonly ThisAddIn AddIn;
        static readonly Ribbon1 Ribbon;
        static readonly List<string> StartDialogs;
        static readonly string Mailbox = Path.Combine(TestEnv.Root, "ribbon-mailbox.json");
        readonly string db;

        sealed class Host : IServiceProvider, IRibbonUI
        {
            public object GetService(Type t) => t.IsInstanceOfType(App) ? App : null;
            public void InvalidateControl(string id) { }
        }

        sealed class Control : IRibbonControl
        {
            public Control(string id, object context) { Id = id; Context = context; }
            public string Id { get; }
            public object Context { get; }
        }

        static RibbonTests()
        {
            TestEnv.Init();
            Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), "MelriVia"));
            var cfg = new ConfigurationItem { Act4OutlookAPIURL = TestEnv.CopyOfSampleDatabase(), DatabaseName = "ActDemo", Username = "chris",
                Password = new SimpleAES().EncryptToString("Secret123"), AttachIncomingEmails = true, AttachToUsers = true };
            new ConfigManager().SaveConfig(cfg);
            File.Copy(TestEnv.RepoFile("stubs/OutlookHost/sample-mailbox.json"), Mailbox);
            App = Outlook.Application.LoadMailbox(Mailbox);
            AddIn = new ThisAddIn(new Microsoft.Office.Tools.Outlook.Factory(), new Host());
            AddIn.RunInitialize();
            Ribbon = (Ribbon1)AddIn.RequestRibbon();
            AddIn.RunStartup();
            StartDialogs = Dialogs.Answer(DialogResult.OK, () =>
            {
                Ribbon.OnLoad(new Host());
                var worker = (System.ComponentModel.BackgroundWorker)Get(Ribbon, "backgroundWorker");
                while (worker.IsBusy) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            });
        }

        public RibbonTests()
        {
            TestEnv.Init();
            db = TestEnv.CopyOfSampleDatabase();
            Cfg.Act4OutlookAPIURL = db;
            ApiHelper.Instance.Initialize("chris", "Secret123", "ActDemo", db);
            Assert.True(ApiHelper.Instance.LogIn("chris", "Secret123", "ActDemo"));
            Set(Ribbon, "IsProgramInitialized", true);
        }

        static object Get(object o, string name) => o.GetType().GetProperty(name, All)?.GetValue(o) ?? o.GetType().GetField(name, All).GetValue(o);
        static void Set(object o, string name, object value)
        {
            if (o.GetType().GetProperty(name, All) is PropertyInfo p) p.SetValue(o, value); else o.GetType().GetField(name, All).SetValue(o, value);
        }
        static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, All).Invoke(o, args);

        static ConfigurationItem Cfg => (ConfigurationItem)Get(Ribbon, "_oConfigurationItem");
        JObject Db => JObject.Parse(File.ReadAllText(db));
        static object Item(Outlook.OlDefaultFolders folder, int n) => App.Session.GetDefaultFolder(folder).Items[n];
        static Outlook.MailItem Mail(int n) => (Outlook.MailItem)Item(Outlook.OlDefaultFolders.olFolderInbox, n);
        static IRibbonControl Selected(string id, params object[] items)
        {
            App.ActiveExplorer().SetSelection(items);
            return new Control(id, App.ActiveExplorer().Selection);
        }
        static IRibbonControl Opened(string id, Outlook.MailItem mail)
        {
            mail.Display();
            return new Control(id, App.ActiveInspector());
        }
        static T OpenForm<T>() where T : Form
        {
            var form = Application.OpenForms.OfType<T>().Single();
            form.Close();
            return form;
        }

        [Fact]
        public void StartShowsLicenceRefusalAndCommandsRefuse()
        {
            Assert.Contains("Act4Outlook: Check licence ERROR-0001: license is invalid", StartDialogs);
            Set(Ribbon, "IsProgramInitialized", false);
            var seen = Dialogs.Answer(DialogResult.OK, () => Ribbon.SendEmailToAct(Selected("btnSendEmailToAct", Mail(1))));
            Assert.Single(seen);
            Assert.StartsWith("Information: Act4Outlook is not ready yet", seen[0]);
            Assert.Empty(Application.OpenForms.OfType<Act4Outlook.OutlookPlugin.SendToActForm>());
        }

        [Fact]
        public void StartWithUnreadableConfigurationStaysNotReady()
        {
            string path = new ConfigManager().sConfigPath, saved = File.ReadAllText(path);
            File.WriteAllText(path, "{ \"Username\": ");
            try
            {
                var ribbon = new Ribbon1();
                var seen = Dialogs.Answer(DialogResult.OK, () =>
                {
                    ribbon.OnLoad(new Host());
                    Dialogs.PumpUntil(() => !((System.ComponentModel.BackgroundWorker)Get(ribbon, "backgroundWorker")).IsBusy, 30);
                });
                Assert.Contains(seen, s => s.Contains("ERROR-0004"));
                Assert.False(ribbon.GetIsInitializedRibbon(new Control("btnSettings", null)));
            }
            finally { File.WriteAllText(path, saved); }
        }

        [Fact]
        public void VisibilityFollowsSelection()
        {
            Assert.True(Ribbon.OnSendEmailVisible(Selected("b", Mail(1))));
            Assert.False(Ribbon.OnSendContactVisible(Selected("b", Mail(1))));
            Assert.True(Ribbon.OnSendContactVisible(Selected("b", Item(Outlook.OlDefaultFolders.olFolderContacts, 1))));
            Assert.True(Ribbon.OnSendActivityVisible(Selected("b", Item(Outlook.OlDefaultFolders.olFolderTasks, 1))));
            Assert.True(Ribbon.OnSendActivityVisible(Selected("b", Item(Outlook.OlDefaultFolders.olFolderCalendar, 1))));
            Assert.False(Ribbon.OnSendActivityVisible(Selected("b", Mail(1))));
            Assert.True(Ribbon.OnReadMessageButtonVisible(Opened("b", Mail(1))));
            Assert.False(Ribbon.OnReadMessageButtonVisible(Selected("b", Mail(1))));
        }

        [Fact]
        public void SendEmailToActOpensSendFormWithSelection()
        {
            Ribbon.SendEmailToAct(Selected("btnSendEmailToAct", Mail(1), Mail(2)));
            var form = OpenForm<Act4Outlook.OutlookPlugin.SendToActForm>();
            Assert.Equal(new object[] { Mail(1), Mail(2) }, form.SelectedRecords);
            Assert.Equal(5, form.cboHistoryType.Items.Count);
        }

        [Fact]
        public void SendAndLinkSendsTheMailOnOk()
        {
            var seen = Dialogs.Answer(DialogResult.OK, () => Ribbon.SendAndLinkEmailToAct(Opened("btnSendAndLink", Mail(4))));
            Assert.Single(seen);
            Assert.Contains(App.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail).Items.Cast<object>(),
                i => ((Outlook.MailItem)i).Subject.StartsWith("Quote for Brewers Supply"));
            Assert.NotEmpty((List<string>)Get(AddIn, "manuallySentMailIDs"));
        }

        [Fact]
        public void SendWithoutAttachingSendsManually()
        {
            var mail = (Outlook.MailItem)App.CreateItem(Outlook.OlItemType.olMailItem);
            mail.Subject = "Manual " + Guid.NewGuid();
            mail.Recipients.Add("betty.browning@brewers.example");
            Ribbon.SendEmailWithoutAttaching(Opened("btnSendWithoutAttaching", mail));
            Assert.False(ThisAddIn.bSendingManually);
            Assert.Contains((List<string>)Get(AddIn, "manuallySentMailIDs"), id => id.StartsWith(mail.Subject));
        }

        [Fact]
        public void QuickAttachFilesKnownSenderAndSkipsUnknown()
        {
            int before = Db["Histories"].Count();
            var known = Mail(1);
            // the progress window on its own thread is the add-in's to close
            var seen = Dialogs.Answer(f => f is QuickAttachProgress ? DialogResult.None : DialogResult.OK, () => Ribbon.QuickAttach(Selected("btnQuickAttach", known)));
            Assert.Contains(seen, s => s.Contains("1 mail(s) attached to Act!"));
            Assert.Equal(before + 1, Db["Histories"].Count());
            Assert.DoesNotContain(known, App.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Items.Cast<object>());

            var unknown = App.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Items.Cast<Outlook.MailItem>().First(m => m.SenderEmailAddress == "dana@newcomer.example");
            seen = Dialogs.Answer(f => f is QuickAttachProgress ? DialogResult.None : f is Act4Outlook.OutlookAddin.ContactCheckSkipForm ? DialogResult.Abort : DialogResult.OK,
                () => Ribbon.QuickAttach(Selected("btnQuickAttach", unknown)));
            Assert.Contains(seen, s => s.Contains("0 mail(s) attached to Act!"));
            Assert.Equal(before + 1, Db["Histories"].Count());
        }

        [Fact]
        public void SendContactToActOffersMappingThenFindsTheContactThroughIt()
        {
            Cfg.ContactMappingChecked = false;
            var betty = (Outlook.ContactItem)App.CreateItem(Outlook.OlItemType.olContactItem);
            betty.FullName = "Betty Browning";
            betty.Email1Address = "betty.browning@brewers.example";
            betty.JobTitle = "Head of purchasing";
            int contacts = Db["Contacts"].Count();
            var offered = new List<object>();
            // the mapping the ribbon offers: map e-mail (dupe check) and title to the Act! fields it lists
            var seen = Dialogs.Answer(f =>
            {
                if (f.GetType().Name != "ContactFieldMapperForm") return DialogResult.Yes;
                var grid = AddinForms1Tests.Find<DataGridView>(f, "dgv");
                offered.AddRange(((DataGridViewComboBoxColumn)grid.Columns[1]).Items.Cast<object>());
                foreach (var map in new[] { new[] { "Email1", "E-mail" }, new[] { "JobTitle", "Title" } })
                {
                    var row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == map[0]);
                    row.Cells[1].Value = map[1];
                    row.Cells[2].Value = map[0] == "Email1";
                }
                AddinForms1Tests.Find<ComboBox>(f, "cbExisting").SelectedItem = "Overwrite";
                AddinForms1Tests.Find<Button>(f, "btnOK").PerformClick();
                return f.DialogResult;
            }, () => Ribbon.SendContactToAct(Selected("btnSendContactToAct", betty)));
            Assert.Equal(2, seen.Count);
            Assert.Contains("E-mail", offered);
            var form = Application.OpenForms.OfType<Act4Outlook.OutlookPlugin.SendToActForm>().Single();
            seen = AddinForms1Tests.Send(form);
            form.Close();
            Assert.Equal(new[] { "Send to Act!: The items were sent to Act!." }, seen);
            Assert.Equal(contacts, Db["Contacts"].Count());
            var found = ApiHelper.Instance.GetContactByID(AddinForms1Tests.Betty);
            Assert.Equal("Head of purchasing", ApiHelper.Instance.GetActContactFieldValue(found, "Title"));
        }

        [Fact]
        public void CreateContactAndActivityFormsOpenFromMail()
        {
            var unknown = App.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Items.Cast<Outlook.MailItem>().First(m => m.SenderEmailAddress == "dana@newcomer.example");
            Ribbon.CreateContactInAct(Opened("AddContact", unknown));
            var contact = OpenForm<Act4Outlook.OutlookPlugin.CreateContactForm>();
            Assert.Equal("dana@newcomer.example", contact.ContactEmailAddress);

            Ribbon.CreateActivityInAct(Selected("btnCreateActivityExplorer", Mail(1)));
            var activity = OpenForm<Act4Outlook.OutlookPlugin.CreateActivityForm>();
            Assert.Equal(Mail(1).Subject, activity.InitialRegarding);
            Assert.Single(activity.SelectedContacts);
        }

        [Fact]
        public void SendActivityAndTaskCreateActivities()
        {
            Cfg.ActivityType = "Meeting";
            var appointment = (Outlook.AppointmentItem)Item(Outlook.OlDefaultFolders.olFolderCalendar, 1);
            var task = (Outlook.TaskItem)Item(Outlook.OlDefaultFolders.olFolderTasks, 1);
            var seen = Dialogs.Answer(DialogResult.OK, () => Ribbon.SendActivityToAct(Selected("btnSendActivityToAct", appointment, task)));
            Assert.Equal(new[] { "Act4Outlook: ActivitySavedSuccessful" }, seen);
            var activities = Db["Activities"].Select(a => (string)a["Subject"]).ToList();
            Assert.Contains(appointment.Subject, activities);
            Assert.Contains(task.Subject, activities);
            Assert.NotNull(task.UserProperties.Find("a4a_id"));
            // the task sent again updates its activity
            Dialogs.Answer(DialogResult.OK, () => Ribbon.SendActivityToAct(Selected("btnSendActivityToAct", task)));
            Assert.Single(Db["Activities"], a => (string)a["Subject"] == task.Subject);
            // the first send links the appointment's attendee, Betty
            var review = Db["Activities"].Single(a => (string)a["Subject"] == appointment.Subject);
            Assert.Contains(AddinForms1Tests.Betty.ToString(), review["Contacts"].Select(c => (string)c["ID"]));

            // an appointment without attendees, sent twice: the second send updates the activity, still linked to the user
            var lone = (Outlook.AppointmentItem)App.CreateItem(Outlook.OlItemType.olAppointmentItem);
            lone.Subject = "Lone planning";
            lone.Start = new DateTime(2031, 4, 1, 9, 0, 0);
            lone.End = lone.Start.AddHours(1);
            lone.Save();
            Dialogs.Answer(DialogResult.OK, () => Ribbon.SendActivityToAct(Selected("btnSendActivityToAct", lone)));
            lone.Body = "Second thoughts";
            Assert.Equal(new[] { "Act4Outlook: ActivitySavedSuccessful" }, Dialogs.Answer(DialogResult.OK, () => Ribbon.SendActivityToAct(Selected("btnSendActivityToAct", lone))));
            var planning = Db["Activities"].Single(a => (string)a["Subject"] == "Lone planning");
            Assert.Equal("Second thoughts", (string)planning["Details"]);
            Assert.Equal(new[] { ServicesTests.Chris.ToString() }, planning["Contacts"].Select(c => (string)c["ID"]));
        }

        [Fact]
        public void OppHistoryAndMappingOpenTheirDialogs()
        {
            var seen = Dialogs.Answer(DialogResult.Cancel, () =>
            {
                Ribbon.CreateOppInAct(Selected("btnCreateOppInAct", Mail(1)));
                Ribbon.ViewHistory(Opened("btnViewHistory", Mail(1)));
                Ribbon.OnMappingClicked(Selected("btnMapping"));
            });
            Assert.Equal(3, seen.Count);
        }

        [Fact]
        public void MappingWithKapiListsTheActFieldsThroughTheAddinsKapiHelper()
        {
            // with KAPI the add-in logs in KapiHelper.Instance, which the ribbon's commands go through as well
            KapiHelper.Instance.Initialize("chris", "Secret123", "ActDemo", db);
            Assert.True(KapiHelper.Instance.LogIn("chris", "Secret123", "ActDemo"));
            Cfg.APIType = 1;
            try
            {
                var fields = new List<string>();
                var seen = Dialogs.Answer(f => { fields.AddRange((List<string>)Get(f, "ActFields")); return DialogResult.Cancel; },
                    () => Ribbon.OnMappingClicked(Selected("btnMapping")));
                Assert.Single(seen);
                Assert.Contains("E-mail", fields);
            }
            finally { Cfg.APIType = 0; }
        }

        [Fact]
        public void GoToContactOpensActContactPage()
        {
            Cfg.ActUrl = "act.example.invalid/APFW";
            var seen = Dialogs.Answer(DialogResult.OK, () =>
            {
                Ribbon.GoToContact(Selected("btnGoToContact", Mail(1)));
                Ribbon.GoToContactFromEmail(Opened("OpenContactOnEmailMenu", Mail(2)));
            });
            // found in Act!, the page address is built from ActUrl; no browser here, so Process.Start fails into the code's error box
            Assert.Equal(2, seen.Count(x => x.StartsWith("Act4Outlook: ERROR: \nSystem.ComponentModel.Win32Exception")));
            Assert.Equal("http://act.example.invalid/APFW/", Cfg.ActUrl);
        }

        [Fact]
        public void AutomaticFilingQueuesOnceAndIsGatedByLicence()
        {
            var queue = (Queue<object>)Get(AddIn, "itemsPendingHandling");
            queue.Clear();
            var incoming = App.Incoming.First();
            App.Receive(incoming);
            Call(AddIn, "OnIncomingEmail", incoming);
            Assert.Single(queue);
            Set(AddIn, "lastItemID", null);
            Call(AddIn, "OnIncomingEmail", incoming);
            Assert.Single(queue);

            int before = Db["Histories"].Count();
            Call(AddIn, "_incomingTimer_Elapsed", null, null);
            Assert.Empty(queue);
            var mail = (Outlook.MailItem)App.CreateItem(Outlook.OlItemType.olMailItem);
            mail.Subject = "Automatic";
            mail.Recipients.Add("betty.browning@brewers.example");
            var seen = Dialogs.Answer(DialogResult.OK, () =>
            {
                mail.Send();
                Call(AddIn, "OnMeetingCreated", Item(Outlook.OlDefaultFolders.olFolderCalendar, 1));
            });
            Assert.Empty(seen);
            Assert.Empty((List<string>)Get(AddIn, "sentMailIDsToAttach"));
            Assert.Equal(before, Db["Histories"].Count());
        }
    }
}
