using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AWAI.Framework;
using AWAI.Framework.Classes;
using DevExpress.XtraRichEdit;
using DevExpress.XtraWizard;
using LanraTro.Config;
using Mailmerge4Act.Merge;
using Mailmerge4Act.Plugin.Classes;
using Mailmerge4Act.Plugin.Classes.ScheduleSend;
using MimeKit;
using Newtonsoft.Json.Linq;
using OptinManagerWeb.Forms;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>The plug-in's Merge to Email / Merge to Word / Email From Stationery commands (SendEmailWizard) against a temp
    /// copy of the sample Act! database and a local SMTP server.</summary>
    public class SendEmailWizardTests : IClassFixture<SmtpServer>
    {
        readonly SmtpServer smtp;
        readonly string db = TestEnv.CopyOfSampleDatabase();
        readonly string template = Path.Combine(TestEnv.Root, Guid.NewGuid() + ".html");
        readonly OptinManager.ActPlugin.ActPlugin plugin = new OptinManager.ActPlugin.ActPlugin();

        public SendEmailWizardTests(SmtpServer smtp)
        {
            TestEnv.Init();
            this.smtp = smtp;
            var api = new AWAIFramework(db, "ActDemo", "chris", "Secret123");
            api.LogIn();
            var jonathan = api.GetContacts(0).First(c => c.FirstName == "Jonathan");
            api.AddField(new Field { Name = "cust_optin", DisplayName = "Opt-in" }, RecordType.Contact);
            jonathan.SetField("cust_optin", "Unsubscribed");
            api.UpdateContact(jonathan.ID, jonathan);
            File.WriteAllText(template, "<html><body><p>Dear «Contact.First Name» of «Contact.Company»</p></body></html>");
            var config = new ConfigurationItem { FieldName = "cust_optin", FieldValue = "Unsubscribed", GreetingText = "Dear <Contact:FirstName>,", ClosingTextStationery = "Regards" };
            TestEnv.ConnectToSampleDatabase(config, db);
            config.EmailSettings = new EmailSettings
            {
                EmailAddress = "chris@actdemo.example", DisplayName = "Chris Huffman", EmailType = EmailType.SMTP,
                SMTPSettings = new EmailServerSettings { ServerAddress = "127.0.0.1", Port = smtp.Port, Username = "u", Password = new AESHelper().Encrypt("pw") },
            };
            new ConfigurationManager().SaveConfig(config);
            plugin.OnActLogon();
        }

        static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>Runs the command (of this test's plug-in, or of another one), picking the template in its file dialog, and returns the wizard it shows.</summary>
        SendEmailWizard Open(string caption, OptinManager.ActPlugin.ActPlugin host = null)
        {
            Dialogs.Answer(f =>
            {
                All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = template;
                All(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
                return DialogResult.OK;
            }, () => (host ?? plugin).Commands[caption]());
            return Application.OpenForms.OfType<SendEmailWizard>().Last();
        }

        /// <summary>Moves the wizard to the page, and to the send page and on until the worker is done; returns the messages shown.</summary>
        static List<string> Send(SendEmailWizard wizard, string subject, Action<WizardControl> before = null)
        {
            var wc = F<WizardControl>(wizard, "wizardControl");
            F<DevExpress.XtraEditors.TextEdit>(wizard, "txtSubject").Text = subject;
            return Dialogs.Answer(DialogResult.OK, () =>
            {
                before?.Invoke(wc);
                int send = wc.Pages.IndexOf(F<WizardPage>(wizard, "wizardPage4"));
                wc.SelectedPageIndex = send;
                Dialogs.PumpUntil(() => wc.SelectedPageIndex != send, 60);
                wizard.Close();
            });
        }

        string[] Received(string tag) => Directory.GetFiles(Path.Combine(smtp.Maildir, "new")).Select(f => MimeMessage.Load(f))
            .Where(m => m.Subject.StartsWith(tag + " ")).Select(m => m.Subject.Substring(tag.Length + 1) + ": " + m.HtmlBody).ToArray();

        string[] Histories(string tag) => JObject.Parse(File.ReadAllText(db))["Histories"].Select(h => (string)h["Regarding"]).Where(r => r.StartsWith(tag + " ")).ToArray();

        [Fact]
        public void MergeToEmailForAllContactsSendsMergedMailSkipsOptedOutAndRecordsHistory()
        {
            var seen = Send(Open("Merge to Email"), "All <Contact:FirstName>");

            var mails = Received("All");
            Assert.Empty(seen);
            Assert.Contains(mails, m => m.StartsWith("Betty: ") && m.Contains("Dear Betty of Brewers"));
            Assert.Equal(new[] { "Allison", "Betty", "Chris", "Ernst" }, mails.Select(m => m.Split(':')[0]).OrderBy(n => n));
            Assert.Equal(new[] { "All Allison", "All Betty", "All Chris", "All Ernst" }, Histories("All").OrderBy(n => n));
        }

        [Fact]
        public void MergeToEmailOverKapiSkipsTheContactWithoutAnAddressAndGoesOn()
        {
            var config = new ConfigurationManager().LoadConfig();
            config.WebAPISettings.ApiType = ApiType.Kapi;
            config.FieldName = "Opt-in"; // KAPI finds the permission field by its display name
            new ConfigurationManager().SaveConfig(config);
            var kapi = new OptinManager.ActPlugin.ActPlugin();
            kapi.OnActLogon();

            Assert.Empty(Send(Open("Merge to Email", kapi), "Kapi <Contact:FirstName>"));
            Assert.Equal(new[] { "Allison", "Betty", "Chris", "Ernst" }, Received("Kapi").Select(m => m.Split(':')[0]).OrderBy(n => n));
        }

        [Fact]
        public void SendInBatchesStartsEachBatchOnANewConnection()
        {
            var wizard = Open("Merge to Email");
            F<DevExpress.XtraEditors.CheckEdit>(wizard, "ckbSendInBatches").Checked = true;
            F<DevExpress.XtraEditors.SpinEdit>(wizard, "spinEdit1").Value = 2;
            F<DevExpress.XtraEditors.SpinEdit>(wizard, "spinEdit2").Value = 0;
            Send(wizard, "Batch <Contact:FirstName>");

            var peers = Directory.GetFiles(Path.Combine(smtp.Maildir, "new")).Select(f => MimeMessage.Load(f))
                .Where(m => m.Subject.StartsWith("Batch ")).Select(m => m.Headers["X-Peer"]).ToList();
            Assert.Equal(4, peers.Count);
            Assert.Equal(2, peers.Distinct().Count());
        }

        [Fact]
        public void MergeToEmailSkipsTheOptedOutContactAfterASaveInSettings()
        {
            var api = new AWAIFramework(db, "ActDemo", "chris", "Secret123");
            api.LogIn();
            var betty = api.GetContacts(0).First(c => c.FirstName == "Betty");
            betty.SetField("OptInStatus", "Unsubscribed");
            api.UpdateContact(betty.ID, betty);
            var settings = new Mailmerge4Act.Plugin.SettingsForm(plugin.Api, plugin.Kapi, plugin.Config);
            settings.Show();
            F<DevExpress.XtraEditors.ComboBoxEdit>(settings, "historyTypeComboBox").Text = "E-mail Sent";
            F<DevExpress.XtraEditors.ComboBoxEdit>(settings, "fieldTypeComboBox").Text = "Opt-in Status";
            Assert.Empty(Dialogs.Answer(DialogResult.OK, () => F<Button>(settings, "saveButton").PerformClick()));

            Assert.Empty(Send(Open("Merge to Email"), "Saved <Contact:FirstName>"));
            Assert.Equal(new[] { "Allison", "Chris", "Ernst", "Jonathan" }, Received("Saved").Select(m => m.Split(':')[0]).OrderBy(n => n));
        }

        [Fact]
        public void SendLaterStartsAtTheChosenTimeAndEachMailCarriesTheReplyTo()
        {
            var wizard = Open("Merge to Email");
            var at = DateTime.Now.AddSeconds(3);
            F<DevExpress.XtraEditors.CheckEdit>(wizard, "ckSendLater").Checked = true;
            F<DevExpress.XtraEditors.DateEdit>(wizard, "dateEdit").Value = at;
            F<DevExpress.XtraEditors.TimeEdit>(wizard, "timeEdit").Value = at;
            F<DevExpress.XtraEditors.CheckEdit>(wizard, "ckReplyTo").Checked = true;
            F<DevExpress.XtraEditors.TextEdit>(wizard, "txtReplyTo").Text = "replies@actdemo.example";
            Send(wizard, "Later <Contact:FirstName>");

            var mails = Directory.GetFiles(Path.Combine(smtp.Maildir, "new")).Select(f => MimeMessage.Load(f)).Where(m => m.Subject.StartsWith("Later ")).ToList();
            Assert.Equal(4, mails.Count);
            Assert.All(mails, m => Assert.True(m.Date >= at.AddSeconds(-1), "sent at " + m.Date + ", before " + at));
            Assert.All(mails, m => Assert.Equal("replies@actdemo.example", m.ReplyTo.Mailboxes.Single().Address));
        }

        [Fact]
        public void MergeToEmailForAGroupRequiresTheGroupAndSendsToItsMembers()
        {
            var wizard = Open("Merge to Email");
            F<RadioButton>(wizard, "radioButton3").Checked = true;
            var wc = F<WizardControl>(wizard, "wizardControl");
            wc.SelectedPageIndex = 1;
            var refused = Dialogs.Answer(DialogResult.OK, () => wc.SelectedPageIndex = 2);
            Assert.Equal(1, wc.SelectedPageIndex);
            Assert.Contains("Please select a valid group", refused.Single());

            F<DevExpress.XtraEditors.ComboBoxEdit>(wizard, "comboBoxEdit1").SelectedIndex = 1;
            Send(wizard, "Group <Contact:FirstName>", w => w.SelectedPageIndex = 2);

            Assert.Equal(new[] { "Betty", "Ernst" }, Received("Group").Select(m => m.Split(':')[0]).OrderBy(n => n));
        }

        [Fact]
        public void MergeToEmailForASelectionSendsToTheChosenContactsOfEachPage()
        {
            var api = new AWAIFramework(db, "ActDemo", "chris", "Secret123");
            api.LogIn();
            for (int i = 1; i <= 30; i++)
                api.CreateContact(new Contact { FirstName = "Page" + i.ToString("00"), LastName = "Reader", EmailAddress = $"page{i}@actdemo.example" });
            var wizard = Open("Merge to Email");
            F<RadioButton>(wizard, "radioButton2").Checked = true;
            var grid = F<DevExpress.XtraGrid.GridControl>(wizard, "gridControl2");
            Func<IEnumerable<string>> shown = () => grid.Rows.Cast<DataGridViewRow>().Select(r => ((Contact)r.DataBoundItem).FirstName);
            Action<string> add = name =>
            {
                grid.ClearSelection();
                grid.Rows.Cast<DataGridViewRow>().First(r => ((Contact)r.DataBoundItem).FirstName == name).Selected = true;
                F<Button>(wizard, "simpleButton2").PerformClick();
            };
            Send(wizard, "Chosen <Contact:FirstName>", wc =>
            {
                wc.SelectedPageIndex = 2;
                F<Button>(wizard, "simpleButton4").PerformClick();
                F<Button>(wizard, "simpleButton5").PerformClick();
                add("Allison");
                F<Button>(wizard, "simpleButton7").PerformClick();
                Assert.Equal(Enumerable.Range(20, 11).Select(i => "Page" + i), shown());
                add("Page30");
                F<Button>(wizard, "simpleButton6").PerformClick();
                Assert.Equal(25, shown().Count());
                Assert.Contains("Allison", shown());
                wc.SelectedPageIndex = 3;
            });

            Assert.Equal(new[] { "Allison", "Page30" }, Received("Chosen").Select(m => m.Split(':')[0]).OrderBy(n => n));
            Assert.Contains("Chosen Page30", Histories("Chosen"));
        }

        [Fact]
        public void MergeToWordWritesOneDocumentWithEveryContact()
        {
            var wizard = Open("Merge to Word");
            var file = Path.Combine(TestEnv.Root, Guid.NewGuid() + ".doc");
            F<DevExpress.XtraEditors.TextEdit>(wizard, "txtFilePath").Text = file;
            Send(wizard, "Word");

            var text = File.ReadAllText(file);
            Assert.All(new[] { "Chris", "Allison", "Betty", "Jonathan", "Melissa", "Ernst" }, n => Assert.Contains("Dear " + n + " of", text));
            Assert.Empty(Received("Word"));
        }

        [Fact]
        public void EmailFromStationeryCarriesGreetingBodyAndClosing()
        {
            plugin.Commands["Email From Stationery"]();
            var wizard = Application.OpenForms.OfType<SendEmailWizard>().Last();
            F<RichEditControl>(wizard, "richEditControl").HtmlText = "<p>Our spring news</p>";
            Send(wizard, "Stationery <Contact:FirstName>");

            var betty = Received("Stationery").Single(m => m.StartsWith("Betty: "));
            Assert.Contains("Dear Betty,", betty);
            Assert.Contains("Our spring news", betty);
            Assert.Contains("Regards", betty);
        }

        [Fact]
        public void CancelStopsTheRun()
        {
            var api = new AWAIFramework(db, "ActDemo", "chris", "Secret123");
            api.LogIn();
            for (int i = 0; i < 30; i++) api.CreateContact(new Contact { FirstName = "Extra" + i, EmailAddress = $"extra{i}@example.org" });
            var wizard = Open("Merge to Email");
            var wc = F<WizardControl>(wizard, "wizardControl");
            Send(wizard, "Cancel <Contact:FirstName>", w => w.SelectedPageChanged += (s, e) =>
            {
                if (e.Page == F<WizardPage>(wizard, "wizardPage4")) All(w).OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
            });

            Assert.InRange(Received("Cancel").Length, 0, 25);
            Assert.Equal(wc.Pages.IndexOf(F<WizardPage>(wizard, "wizardPage5")), wc.SelectedPageIndex);
        }

        [Fact]
        public void CancelStopsTheRunForChosenContacts()
        {
            var wizard = Open("Merge to Email");
            F<RadioButton>(wizard, "radioButton2").Checked = true;
            Send(wizard, "Stopped <Contact:FirstName>", wc =>
            {
                wc.SelectedPageIndex = 2;
                F<Button>(wizard, "simpleButton4").PerformClick();
                wc.SelectedPageIndex = 3;
                wc.SelectedPageChanged += (s, e) =>
                {
                    if (e.Page == F<WizardPage>(wizard, "wizardPage4")) All(wc).OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
                };
            });

            Assert.InRange(Received("Stopped").Length, 0, 1);
        }

        [Fact]
        public void ScheduledSendSettingsSaveAndLoadBack()
        {
            var type = typeof(SendEmailWizard).Assembly.GetType("Mailmerge4Act.Plugin.Classes.ScheduleSend.SSConfigurationManager");
            var manager = Activator.CreateInstance(type, "ActDemo", "chris");
            var item = new ScheduleConfigItem { Subject = "Spring news", GroupName = "Newsletter", ContactsToInclude = ContactsToInclude.Group };
            type.GetMethod("SaveConfig").Invoke(manager, new object[] { item });

            var loaded = (ScheduleConfigItem)type.GetMethod("LoadConfig").Invoke(Activator.CreateInstance(type, "ActDemo", "chris"), null);
            Assert.Equal((item.ID, "Spring news", "Newsletter", ContactsToInclude.Group, ScheduleHistoryType.Message_Only),
                (loaded.ID, loaded.Subject, loaded.GroupName, loaded.ContactsToInclude, loaded.ScheduleHistoryType));

            Assert.Empty((HashSet<Guid>)type.GetMethod("LoadContactIds").Invoke(manager, new object[] { "never-saved" }));
            type.GetMethod("SaveContactIds").Invoke(manager, new object[] { "emptied", new HashSet<Guid>() });
            Assert.Empty((HashSet<Guid>)type.GetMethod("LoadContactIds").Invoke(manager, new object[] { "emptied" }));
        }
    }
}
