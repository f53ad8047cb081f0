using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LanraTro.Config;
using LanraTro.Lang;
using Mailmerge4Act.Plugin;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>The plug-in's "LanraTro Settings" command (Mailmerge4Act.Plugin.SettingsForm) on the Act! stand-in and a local SMTP server.</summary>
    public class SettingsFormTests : IClassFixture<SmtpServer>
    {
        readonly SmtpServer smtp;
        readonly string db = TestEnv.CopyOfSampleDatabase();
        readonly string configFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\MailManagerForAct", Resources.ConfigurationFilename);

        public SettingsFormTests(SmtpServer smtp)
        {
            TestEnv.Init();
            this.smtp = smtp;
            var config = new ConfigurationItem { HistoryTypeName = "E-mail Sent", FieldName = "Opt-in Status", FieldValue = "Denied" };
            TestEnv.ConnectToSampleDatabase(config, db);
            config.EmailSettings.EmailAddress = "chris@example.com";
            config.EmailSettings.SMTPSettings.ServerAddress = "127.0.0.1";
            config.EmailSettings.SMTPSettings.Port = smtp.Port;
            new ConfigurationManager().SaveConfig(config);
        }

        static T Ctl<T>(Form form, string name) => (T)typeof(SettingsForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        static void Click(Form form, string button) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Ctl<Control>(form, button), new object[] { EventArgs.Empty });

        /// <summary>The settings form as the plug-in's command creates it, shown (Load has run).</summary>
        static SettingsForm Open()
        {
            var plugin = new OptinManager.ActPlugin.ActPlugin();
            plugin.OnActLogon();
            var form = new SettingsForm(plugin.Api, plugin.Kapi, plugin.Config);
            form.Show();
            return form;
        }

        [Fact]
        public void SettingsCommandOpensTheFormWithTheConfigurationAndTheActConnection()
        {
            var plugin = new OptinManager.ActPlugin.ActPlugin();
            plugin.OnActLogon();
            string history = null, host = null, fields = null;
            Dialogs.Answer(f =>
            {
                history = Ctl<ComboBoxEdit>(f, "historyTypeComboBox").Text;
                host = Ctl<TextEdit>(f, "smtpHostTextEdit").Text;
                fields = string.Join(",", Ctl<ComboBoxEdit>(f, "fieldTypeComboBox").Properties.Items.Cast<object>());
                return DialogResult.Cancel;
            }, () => plugin.Commands["LanraTro Settings"]());
            Assert.Equal("E-mail Sent", history);
            Assert.Equal("127.0.0.1", host);
            Assert.Contains("Opt-in Status", fields);
        }

        [Fact]
        public void SavedSettingsComeBackWhenTheFormIsReopened()
        {
            var form = Open();
            Ctl<ComboBoxEdit>(form, "historyTypeComboBox").Text = "Newsletter";
            Ctl<TextBox>(form, "pathTextBox").Text = "/tmp/templates";
            Ctl<TextEdit>(form, "senderNameTextEdit").Text = "Chris Huffman";
            Ctl<TextEdit>(form, "smtpUserTextEdit").Text = "u";
            Ctl<TextEdit>(form, "smtpPasswordTextEdit").Text = "pw";
            Ctl<CheckEdit>(form, "smtpSecurityCheckEdit2").Checked = true;
            Ctl<TextEdit>(form, "imapHostTextEdit").Text = "imap.local";
            Ctl<SpinEdit>(form, "imapPortSpinEdit").Value = 143;
            Ctl<RadioButton>(form, "officeRadioButton").Checked = true;
            Click(form, "saveButton");
            Assert.False(form.Visible);

            var saved = JObject.Parse(File.ReadAllText(configFile))["EmailSettings"];
            Assert.Equal("127.0.0.1", (string)saved["SMTPSettings"]["ServerAddress"]);
            Assert.Equal("imap.local", (string)saved["IMAPSettings"]["ServerAddress"]);

            form = Open();
            Assert.Equal("Newsletter", Ctl<ComboBoxEdit>(form, "historyTypeComboBox").Text);
            Assert.Equal("/tmp/templates", Ctl<TextBox>(form, "pathTextBox").Text);
            Assert.Equal("Chris Huffman", Ctl<TextEdit>(form, "senderNameTextEdit").Text);
            Assert.Equal("pw", Ctl<TextEdit>(form, "smtpPasswordTextEdit").Text);
            Assert.True(Ctl<CheckEdit>(form, "smtpSecurityCheckEdit2").Checked);
            Assert.Equal(143, Ctl<SpinEdit>(form, "imapPortSpinEdit").Value);
            Assert.True(Ctl<RadioButton>(form, "officeRadioButton").Checked);
            Assert.Equal("Opt-in Status", Ctl<ComboBoxEdit>(form, "fieldTypeComboBox").Text);
            form.Close();
        }

        [Theory]
        [InlineData("historyTypeComboBox", "history type")]
        [InlineData("fieldTypeComboBox", "permission field")]
        public void SaveIsRefusedWithoutHistoryTypeOrPermissionField(string emptied, string message)
        {
            var before = File.ReadAllText(configFile);
            var form = Open();
            Ctl<ComboBoxEdit>(form, emptied).SelectedIndex = -1;
            var seen = Dialogs.Answer(DialogResult.OK, () => Click(form, "saveButton"));
            Assert.Contains(message, Assert.Single(seen));
            Assert.True(form.Visible);
            Assert.Equal(before, File.ReadAllText(configFile));
            form.Close();
        }

        [Fact]
        public void NewPresetIsAddedBesideTheChosenOne()
        {
            var form = Open();
            Ctl<TextEdit>(form, "smtpHostTextEdit").Text = "smtp.a.local";
            Dialogs.Answer(DialogResult.Yes, () => Click(form, "saveSmtpButton"));
            Assert.Equal("smtp.a.local", Ctl<ComboBoxEdit>(form, "presetComboBox").Text);

            Dialogs.Answer(DialogResult.Yes, () => Click(form, "addPresetButton"));
            Ctl<TextEdit>(form, "smtpHostTextEdit").Text = "smtp.b.local";
            Dialogs.Answer(DialogResult.Yes, () => Click(form, "saveSmtpButton"));

            Assert.Equal(new[] { "", "smtp.a.local", "smtp.b.local" }, Ctl<ComboBoxEdit>(form, "presetComboBox").Properties.Items.Cast<string>());
            form.Close();
        }

        [Theory]
        [InlineData("pw", "Test successful")]
        [InlineData("wrong", "Unable to log in to SMTP server")]
        public void SmtpTestAgainstTheLocalServer(string password, string message)
        {
            var form = Open();
            Ctl<CheckEdit>(form, "smtpSecurityCheckEdit3").Checked = true;
            Ctl<TextEdit>(form, "smtpUserTextEdit").Text = "u";
            Ctl<TextEdit>(form, "smtpPasswordTextEdit").Text = password;
            var seen = Dialogs.Answer(DialogResult.OK, () => Click(form, "testSmtpButton"));
            Assert.Contains(message, Assert.Single(seen));
            form.Close();
        }

        [Fact]
        public void CreatingThePermissionFieldAddsItInTheActDatabaseAndCommandsStillWork()
        {
            var plugin = new OptinManager.ActPlugin.ActPlugin();
            plugin.OnActLogon();
            var form = new SettingsForm(plugin.Api, plugin.Kapi, plugin.Config);
            form.Show();
            var seen = Dialogs.Answer(DialogResult.Yes, () => Click(form, "createFieldButton"));
            Assert.Contains("field CDTAG_M4A sucessfully added!", seen.Last());
            Assert.Equal("CDTAG_M4A", Ctl<ComboBoxEdit>(form, "fieldTypeComboBox").Text);
            Assert.Contains(JObject.Parse(File.ReadAllText(db))["Fields"], f => (string)f["Name"] == "CDTAG_M4A" && (string)f["RecordType"] == "Contact");
            form.Close();

            string fields = null;
            Dialogs.Answer(f => { if (f is SettingsForm) fields = string.Join(",", Ctl<ComboBoxEdit>(f, "fieldTypeComboBox").Properties.Items.Cast<object>()); return DialogResult.Cancel; },
                () => plugin.Commands["LanraTro Settings"]());
            Assert.Contains("CDTAG_M4A", fields);
        }
    }
}
