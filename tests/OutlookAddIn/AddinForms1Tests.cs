using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Act4Outlook.OutlookAddin;
using Act4Outlook.OutlookPlugin;
using Act4Outlook.Shared;
using AWAI.Framework.Classes;
using MelriVia.Config;
using MelriVia.OutlookAddin.Classes;
using Newtonsoft.Json.Linq;
using Outlook = Microsoft.Office.Interop.Outlook;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>SendToActForm, EntityLinkForm, ContactCheckSkipForm, CreateContactForm and ContactFieldSelectForm, driven as
    /// the ribbon commands drive them, on temp copies of the sample Act! database and mailbox.</summary>
    public class AddinForms1Tests
    {
        internal static readonly Guid Betty = new Guid("233d8b8f-201a-4a17-bee3-1b92e91c7654");
        readonly string db;
        ApiHelper Api => ApiHelper.Instance;

        public AddinForms1Tests()
        {
            TestEnv.Init();
            db = TestEnv.CopyOfSampleDatabase();
            Api.Initialize("chris", "Secret123", "ActDemo", db);
            Assert.True(Api.LogIn("chris", "Secret123", "ActDemo"));
        }

        JObject Db => JObject.Parse(File.ReadAllText(db));
        internal static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();
        static void Click(Control form, string name) => Find<Button>(form, name).PerformClick();

        static void WaitFor(Func<bool> done) => Assert.True(Dialogs.PumpUntil(done, 30), "timed out");

        /// <summary>Picks the EntityLinkForm's search results whose first column starts with the text, and accepts.</summary>
        static DialogResult Pick(Form form, string text)
        {
            var lv = Find<ListView>(form, "lvResults");
            foreach (ListViewItem item in lv.Items) item.Selected = item.Text.StartsWith(text);
            ((EntityLinkForm)form).AddPicked();
            return DialogResult.OK;
        }

        /// <summary>Presses Send and waits until the worker's result message has been answered and the form is idle again.</summary>
        internal static List<string> Send(SendToActForm form)
        {
            bool answered = false;
            var seen = Dialogs.Answer(f => { answered = true; return DialogResult.OK; }, () =>
            {
                Click(form, "btnSend");
                WaitFor(() => answered && !Find<GroupBox>(form, "grpProgress").Visible);
            });
            return seen;
        }

        [Fact]
        public void SendsMailAsHistoryWithAttachmentAndLinks()
        {
            new ConfigManager().SaveConfig(new ConfigurationItem());
            var mailbox = Path.Combine(TestEnv.Root, Guid.NewGuid() + ".json");
            File.Copy(TestEnv.RepoFile("stubs/OutlookHost/sample-mailbox.json"), mailbox);
            var app = Outlook.Application.LoadMailbox(mailbox);
            var mail = ServicesTests.Items<Outlook.MailItem>(app, Outlook.OlDefaultFolders.olFolderInbox).First(m => m.Subject == "Order for the spring season");

            // as Ribbon.SendEmailToAct, which also has to set IsImportingMail
            var form = new SendToActForm();
            form.config = new ConfigurationItem();
            form.CustomBottomMargin = true;
            form.OutlookApp = app;
            foreach (var activity in new[] { "Call", "Meeting", "To-do", "Personal activity", "E-mail" }) form.cboHistoryType.Items.Add(activity);
            form.SelectedRecords = new List<object> { mail };
            form.IsImportingMail = true;
            form.Show();
            try
            {
                // Load linked the sender's contact
                Assert.Contains("Browning Betty", Find<TextBox>(form, "txtSelectedRecords").Text);
                Assert.True(Find<ComboBox>(form, "cboHistoryType").Visible);

                var seen = Dialogs.Answer(f => f is EntityLinkForm ? Pick(f, "Brewers") : DialogResult.OK, () => Click(form, "btnCompanies"));
                Assert.Equal(new[] { "Link to Companies: " }, seen);
                Dialogs.Answer(f => Pick(f, "Customers"), () => Click(form, "btnGroups"));
                Dialogs.Answer(f => Pick(f, "Brewers Supply - Keg"), () => Click(form, "btnOpportunities"));
                // a cancelled link dialog keeps what was linked
                Dialogs.Answer(f => { Pick(f, "Ernst"); return DialogResult.Cancel; }, () => Click(form, "btnContacts"));
                var text = Find<TextBox>(form, "txtSelectedRecords").Text;
                Assert.Contains("Brewers Supply\r\n", text);
                Assert.Contains("Groupe: Customers", text);
                Assert.Contains("Opportunité: Brewers Supply - Keg Washers", text);
                Assert.DoesNotContain("Anderson", text);

                Assert.Equal(new[] { "Send to Act!: The items were sent to Act!." }, Send(form));
            }
            finally { form.Dispose(); }

            var history = Db["Histories"].Last;
            Assert.Equal("Order for the spring season", (string)history["Regarding"]);
            Assert.Equal(new[] { Betty.ToString() }, history["Contacts"].Select(c => (string)c["ID"]));
            Assert.Equal(new[] { "9ddc7aba-5b5b-4de1-93cb-1a3306a2c6e3" }, history["Companies"].Select(c => (string)c["ID"]));
            Assert.Equal(new[] { "93d5db37-dc83-4c4b-8ed0-76094e5cb63e" }, history["Groups"].Select(c => (string)c["ID"]));
            Assert.Equal(new[] { "95dd59cf-b2e6-418d-96fc-15d37d81bc1e" }, history["Opportunities"].Select(c => (string)c["ID"]));
            var attachment = Db["Attachments"].Single(a => (string)a["HistoryID"] == (string)history["ID"]);
            Assert.Equal("HistoryRecords-Order for the spring season.msg", (string)attachment["FileName"]);
        }

        [Fact]
        public void SendsMailAsHistoryWithKapi()
        {
            new ConfigManager().SaveConfig(new ConfigurationItem { APIType = 1 });
            var kapi = KapiHelper.Instance;
            kapi.Initialize("chris", "Secret123", "ActDemo", db);
            Assert.True(kapi.LogIn("chris", "Secret123", "ActDemo"));
            var app = ServicesTests.Mailbox("'Inbox': [ { 'Subject': 'Keg order', 'Body': 'Two kegs, please.', 'Sender': 'Ernst Anderson <ernst@brewers.example>', 'Recipients': [ 'Chris Huffman <chris@actdemo.example>' ] } ]");
            var mail = ServicesTests.Items<Outlook.MailItem>(app, Outlook.OlDefaultFolders.olFolderInbox).Single();

            // as MelriVia's Ribbon1.SendAndLinkEmailToAct, which also has to set IsImportingMail
            var form = new SendToActForm { TopMost = true, IsSendAndLink = true, OutlookApp = app, lstRecipients = new List<string>(), Tag = new ConfigurationItem { APIType = 1 } };
            foreach (var entry in new[] { "Activity", "Manually", "Only send", "Type 4", "Type 5" }) form.cboHistoryType.Items.Add(entry);
            form.cboHistoryType.SelectedIndex = 1;
            form.SelectedRecords = new List<object> { mail };
            form.IsImportingMail = true;
            form.Show();
            try
            {
                // send-and-link links the mail's recipients: Chris, an Act! user and contact
                Assert.Equal("Contacts:\r\nChris Huffman\r\n\r\n", Find<TextBox>(form, "txtSelectedRecords").Text);
                Assert.Equal(5, form.cboHistoryType.Items.Count);
                Assert.Equal(new[] { "Send to Act!: The items were sent to Act!." }, Send(form));
            }
            finally { form.Dispose(); }

            var history = Db["Histories"].Last;
            Assert.Equal("Keg order", (string)history["Regarding"]);
            Assert.Equal(new[] { "ceaf08fa-1d2b-4033-897a-87f794d832ba" }, history["Contacts"].Select(c => (string)c["ID"]));
            Assert.Single(Db["Attachments"].Where(a => (string)a["HistoryID"] == (string)history["ID"]));
        }

        [Fact]
        public void SendsContactCreatingThenUpdatingActContact()
        {
            var app = ServicesTests.Mailbox("'Contacts': [ { 'FullName': 'Ann Lee', 'Email1Address': 'ann@example.org', 'JobTitle': 'Buyer', 'CompanyName': 'Brewers Supply' } ]");
            var contact = ServicesTests.Items<Outlook.ContactItem>(app, Outlook.OlDefaultFolders.olFolderContacts).Single();
            var config = new ConfigurationItem { ContactMap = ServicesTests.Map(), FieldsToDupeCheck = new HashSet<string> { "E-mail" }, OverwriteAction = "Overwrite" };
            config.ContactMap.Company = "Company";
            new ConfigManager().SaveConfig(config);
            int contacts = Db["Contacts"].Count();

            void SendContact(bool linkCompany = false)
            {
                // as Ribbon.SendContactToAct
                var form = new SendToActForm();
                form.SelectedRecords = new List<object> { contact };
                form.config = config;
                form.Show();
                try
                {
                    Assert.False(Find<Button>(form, "btnContacts").Visible);
                    if (linkCompany)
                    {
                        // the company search starts from the Outlook contact's company
                        string filter = null;
                        Dialogs.Answer(f => { filter = Find<TextBox>(f, "txtFilter").Text; return Pick(f, "Brewers"); }, () => Click(form, "btnCompanies"));
                        Assert.Equal("Brewers Supply", filter);
                    }
                    Assert.Equal(new[] { "Send to Act!: The items were sent to Act!." }, Send(form));
                }
                finally { form.Dispose(); }
            }

            SendContact(linkCompany: true);
            var ann = Api.LookupContactListObjectByEmails(new List<string> { "ann@example.org" }, false, "", "").Single();
            Assert.Equal("Ann|Lee|Ann Lee|Brewers Supply|Buyer", ann.FirstName + "|" + ann.LastName + "|" + ann.FullName + "|" + ann.Company + "|" + Api.GetActContactFieldValue(ann, "Title"));
            Assert.Equal("9ddc7aba-5b5b-4de1-93cb-1a3306a2c6e3", ann.CompanyID);
            Assert.Equal(contacts + 1, Db["Contacts"].Count());

            // the dupe check finds Ann by her e-mail: updated, not created again
            contact.JobTitle = "Head buyer";
            SendContact();
            Assert.Equal(contacts + 1, Db["Contacts"].Count());
            Assert.Equal("Head buyer", Api.GetActContactFieldValue(Api.GetContactByID(ann.ID), "Title"));

            // "Keep" fills only blank fields
            config.OverwriteAction = "Keep";
            contact.JobTitle = "Owner";
            contact.MobileTelephoneNumber = "555 0199";
            SendContact();
            var kept = Api.GetContactByID(ann.ID);
            Assert.Equal("Head buyer|555 0199", Api.GetActContactFieldValue(kept, "Title") + "|" + Api.GetActContactFieldValue(kept, "Mobile Phone"));
        }

        [Fact]
        public void SendsContactToActWithKapi()
        {
            var app = ServicesTests.Mailbox("'Contacts': [ { 'FullName': 'Ann Lee', 'Email1Address': 'ann@example.org', 'JobTitle': 'Buyer' } ]");
            var contact = ServicesTests.Items<Outlook.ContactItem>(app, Outlook.OlDefaultFolders.olFolderContacts).Single();
            var config = new ConfigurationItem { APIType = 1, ContactMap = ServicesTests.Map(), FieldsToDupeCheck = new HashSet<string> { "E-mail" }, OverwriteAction = "Overwrite" };
            new ConfigManager().SaveConfig(config);
            var kapi = KapiHelper.Instance;
            kapi.Initialize("chris", "Secret123", "ActDemo", db);
            Assert.True(kapi.LogIn("chris", "Secret123", "ActDemo"));

            void SendContact()
            {
                // as Ribbon.SendContactToAct
                var form = new SendToActForm();
                form.SelectedRecords = new List<object> { contact };
                form.config = config;
                form.Show();
                try { Assert.Equal(new[] { "Send to Act!: The items were sent to Act!." }, Send(form)); }
                finally { form.Dispose(); }
            }

            SendContact();
            var ann = Api.LookupContactListObjectByEmails(new List<string> { "ann@example.org" }, false, "", "").Single();
            Assert.Equal("Ann Lee|Buyer", ann.CustomFields["SalesPerson.1.FullName"] + "|" + Api.GetActContactFieldValue(ann, "Title"));

            // "Keep" fills only blank fields
            config.OverwriteAction = "Keep";
            contact.JobTitle = "Owner";
            contact.MobileTelephoneNumber = "555 0199";
            SendContact();
            var kept = Api.GetContactByID(ann.ID);
            Assert.Equal("Buyer", Api.GetActContactFieldValue(kept, "Title"));
            Assert.Contains("555 0199", Api.GetActContactFieldValue(kept, "Mobile Phone"));
        }

        [Theory]
        [InlineData("btnCreate", DialogResult.OK)]
        [InlineData("btnSkip", DialogResult.Cancel)]
        [InlineData("btnSkipAll", DialogResult.Abort)]
        public void ContactCheckSkipFormAnswers(string button, DialogResult expected)
        {
            // as Ribbon.QuickAttach
            var form = new ContactCheckSkipForm();
            form.lblPrompt.Text = "The sender is not an Act! contact. Create one? (dana@newcomer.example)";
            DialogResult result = DialogResult.None;
            var seen = Dialogs.Answer(f => { Click(f, button); return f.DialogResult == DialogResult.None ? DialogResult.Cancel : f.DialogResult; }, () => result = form.ShowDialog());
            Assert.Equal(expected, result);
            Assert.Equal(new[] { "Contact not found in Act!: " }, seen);
            Assert.Equal(new[] { "Create", "Skip", "Skip all" }, new[] { "btnCreate", "btnSkip", "btnSkipAll" }.Select(b => Find<Button>(form, b).Text));
            Assert.NotNull(form.Icon);
        }

        [Fact]
        public void CreateContactFormCreatesContactWithCompany()
        {
            var config = new ConfigurationItem();
            new ConfigManager().SaveConfig(config);
            // as Ribbon.QuickAttach after ContactCheckSkipForm's Create
            var form = new CreateContactForm(config);
            form.conf_Item = config;
            form.ContactEmailAddress = "dana@newcomer.example";
            form.ContactName = "Dana Newman";
            form.lblNoContacts.Text = "";
            form.Show();
            try
            {
                var grid = Find<DataGridView>(form, "dgv");
                DataGridViewRow Row(string field) => grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[0].Value.ToString() == field);
                Assert.Equal("dana@newcomer.example", Row("E-mail").Cells[1].Value);
                Assert.Equal("Dana Newman", Row("Contact").Cells[1].Value);
                Row("Company").Cells[1].Value = "Newcomer Ltd";
                Row("Title").Cells[1].Value = "Brewer";
                Find<CheckBox>(form, "cb_SelectContactCompany").Checked = true;
                var seen = Dialogs.Answer(DialogResult.OK, () => Click(form, "btnCreate"));
                Assert.Equal(new[] { "Create Contact: The contact has been created." }, seen);
            }
            finally { form.Dispose(); }

            var dana = Api.LookupContactListObjectByEmails(new List<string> { "dana@newcomer.example" }, false, "", "").Single();
            Assert.Equal("Dana|Newman|Newcomer Ltd|Brewer", dana.FirstName + "|" + dana.LastName + "|" + dana.Company + "|" + Api.GetActContactFieldValue(dana, "Title"));
            var company = Db["Companies"].Single(c => (string)c["Name"] == "Newcomer Ltd");
            Assert.Equal((string)company["ID"], dana.CompanyID);
        }

        [Fact]
        public void CreateContactFormGivesPhonesTheUsersCountryCode()
        {
            new ConfigManager().SaveConfig(new ConfigurationItem());
            // a user in Germany: the region is read from the culture again
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            culture.ClearCachedData();
            var form = new CreateContactForm(new ConfigurationItem()) { ContactEmailAddress = "dana@newcomer.example", ContactName = "Dana Newman" };
            form.Show();
            try { Assert.Equal(new[] { "Create Contact: The contact has been created." }, Dialogs.Answer(DialogResult.OK, () => Click(form, "btnCreate"))); }
            finally
            {
                form.Dispose();
                Thread.CurrentThread.CurrentCulture = culture;
                culture.ClearCachedData();
            }
            var dana = Api.LookupContactListObjectByEmails(new List<string> { "dana@newcomer.example" }, false, "", "").Single();
            Assert.Equal(new int?[] { 49, 49, 49, 49 }, new[] { dana.BusinessCountryCode, dana.HomeCountryCode, dana.AlternateCountryCode, dana.MobileCountryCode });
        }

        [Fact]
        public void ContactFieldSelectFormChoosesTheGridFields()
        {
            new ConfigManager().SaveConfig(new ConfigurationItem());
            var form = new CreateContactForm(new ConfigurationItem()) { ContactEmailAddress = "dana@newcomer.example" };
            form.Show();
            try
            {
                // "Select fields": add Title, then E-mail, move E-mail up, OK
                List<string> afterUp = null, afterDown = null;
                var seen = Dialogs.Answer(f =>
                {
                    var all = Find<ListBox>(f, "lstContactFields");
                    foreach (var name in new[] { "Title", "E-mail" })
                    {
                        all.ClearSelected();
                        all.SelectedItem = name;
                        Click(f, "btn_add1");
                    }
                    var chosen = Find<ListBox>(f, "lstSelectContactFields");
                    chosen.ClearSelected();
                    chosen.SelectedItem = "E-mail";
                    Click(f, "buttonUp");
                    // up or down with nothing selected keeps the chosen fields
                    chosen.ClearSelected();
                    Click(f, "buttonUp");
                    afterUp = new ConfigManager().LoadConfig().SelectedContactField;
                    Click(f, "btn_Down");
                    afterDown = new ConfigManager().LoadConfig().SelectedContactField;
                    Click(f, "btn_accept");
                    return DialogResult.OK;
                }, () => Click(form, "btn_Setting"));
                Assert.Single(seen);
                Assert.Equal(new List<string> { "E-mail", "Title" }, afterUp);
                Assert.Equal(new List<string> { "E-mail", "Title" }, afterDown);
                Assert.Equal(new List<string> { "E-mail", "Title" }, new ConfigManager().LoadConfig().SelectedContactField);
                var grid = Find<DataGridView>(form, "dgv");
                Assert.Equal(new[] { "Title", "E-mail" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()));
                Assert.Equal("dana@newcomer.example", grid.Rows[1].Cells[1].Value);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void EntityLinkFormShowsSavedColumnsAndKapiRecords()
        {
            new ColumnConfigManager().SaveConfig(new ColumnConfigItem { ContactColumns = new List<string> { "Contact", "Title" } });
            try
            {
                var kapi = KapiHelper.Instance;
                kapi.Initialize("chris", "Secret123", "ActDemo", db);
                Assert.True(kapi.LogIn("chris", "Secret123", "ActDemo"));
                // as CreateActivityForm's contact link with KAPI
                var form = new EntityLinkForm(new ConfigurationItem { APIType = 1 }) { LookupType = EntityType.Contact, InitialFilter = "brown" };
                form.OriginalSelectedRecords = new List<AWAI.Framework.Classes.KAPI.MutableEntityExtended>();
                form.SelectedRecords = new List<object>();
                List<string> columns = null, rows = null;
                var result = Dialogs.Answer(f =>
                {
                    var lv = Find<ListView>(f, "lvResults");
                    columns = lv.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToList();
                    rows = lv.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToList();
                    return Pick(f, "Betty");
                }, () => form.ShowDialog());
                Assert.Equal(new[] { "Contact", "Title" }, columns);
                Assert.Equal(new[] { "Betty Browning|Purchasing Manager" }, rows);
                var picked = Assert.IsType<AWAI.Framework.Classes.KAPI.MutableEntityExtended>(form.SelectedRecords.Single());
                Assert.Equal(Betty, picked.ID);

                // a company link (CreateActivityForm's Account) that is cancelled hands back the typed original list
                var companies = new EntityLinkForm(new ConfigurationItem()) { LookupType = EntityType.Account };
                companies.SelectedRecords = new List<object>();
                Dialogs.Answer(DialogResult.Cancel, () => Assert.Equal(DialogResult.Cancel, companies.ShowDialog()));
                Assert.IsType<List<AWAI.Framework.Classes.Companies.Company>>(companies.OriginalSelectedRecords);
            }
            finally { File.Delete(new ColumnConfigManager().sConfigPath); }
        }
    }
}
