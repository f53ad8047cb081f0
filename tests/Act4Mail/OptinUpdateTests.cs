using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AWAI.Framework;
using AWAI.Framework.Classes;
using LanraTro.Config;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>The plug-in's "Update Contact Permissions" command (frmUpdate) against the opt-in service stand-in.</summary>
    public class OptinUpdateTests : IDisposable
    {
        const string Betty = "233d8b8f-201a-4a17-bee3-1b92e91c7654", Jonathan = "764993fe-6fcb-472c-b280-896742236045";
        readonly string db = TestEnv.CopyOfSampleDatabase();
        readonly Process service;

        public OptinUpdateTests()
        {
            TestEnv.Init();
            string data = Path.Combine(TestEnv.Root, Guid.NewGuid() + ".json");
            File.WriteAllText(data, "{'ACC-1': {'" + Betty + "': {'Accepted': true, 'guid': 'g1', 'DateSubmitted': '2026-11-02T10:15:00'}, '"
                + Jonathan + "': {'Accepted': false, 'guid': 'g2', 'DateSubmitted': '2026-11-03T16:40:00'}}}");
            service = Process.Start(new ProcessStartInfo("mono", $"\"{TestEnv.RepoFile("stubs/OptinService/bin/Debug/OptinService.exe")}\" \"{data}\" {TestEnv.OptinPort}")
                { UseShellExecute = false, RedirectStandardOutput = true });
            service.StandardOutput.ReadLine();
            var api = new AWAIFramework(db, "ActDemo", "chris", "Secret123");
            api.LogIn();
            api.AddField(new Field { Name = "cust_permission", DisplayName = "Email Permission" }, RecordType.Contact);
        }

        public void Dispose() => service.Kill();

        ActDb RunUpdate(string account)
        {
            var config = new ConfigurationItem { AccountID = account, FieldName = "Email Permission" };
            TestEnv.ConnectToSampleDatabase(config, db);
            new ConfigurationManager().SaveConfig(config);
            var plugin = new OptinManager.ActPlugin.ActPlugin();
            plugin.OnActLogon();
            var seen = Dialogs.Answer(DialogResult.OK, () =>
            {
                plugin.Commands["Update Contact Permissions"]();
                Dialogs.PumpUntil(() => !Application.OpenForms.OfType<OptinManager.ActPlugin.frmUpdate>().Any(), 30);
            });
            return new ActDb(db, seen.LastOrDefault());
        }

        class ActDb
        {
            readonly JObject json;
            public readonly string Message;
            public ActDb(string path, string message) { json = JObject.Parse(File.ReadAllText(path)); Message = message; }
            public string Permission(string id) => (string)json["Contacts"].First(c => (string)c["ID"] == id)["CustomFields"]?["cust_permission"];
            public string[] Histories(string id) => json["Histories"].Where(h => h["Contacts"].ToString().Contains(id) && ((string)h["Regarding"]) == "Opt-in Update").Select(h => (string)h["Details"]).ToArray();
        }

        [Fact]
        public void AcceptingAndDenyingContactsGetTheirValueAndAHistory()
        {
            var result = RunUpdate("ACC-1");
            Assert.Equal("Accepted", result.Permission(Betty));
            Assert.Equal("Denied", result.Permission(Jonathan));
            Assert.Contains(result.Histories(Betty), d => d.Contains("Choice: Accepted"));
            Assert.Contains(result.Histories(Jonathan), d => d.Contains("Choice: Denied"));
            Assert.Contains("2 contacts updated. You now have a total of 1 Opted-in and 1 Opted-out contacts.", result.Message);
        }

        [Fact]
        public void UnknownAccountChangesNoContact()
        {
            var result = RunUpdate("NO-SUCH-ACCOUNT");
            Assert.Null(result.Permission(Betty));
            Assert.Empty(result.Histories(Betty));
            Assert.Contains("No contacts to update", result.Message);
        }
    }
}
