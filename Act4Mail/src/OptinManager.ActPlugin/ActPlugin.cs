using System;
using System.Collections.Generic;
using AWAI.Framework;
using LanraTro.Config;
using LanraTro.Lang;

namespace OptinManager.ActPlugin
{
    /// <summary>The plug-in class that Act! creates: on log-on it loads the configuration, connects to Act! and offers
    /// one menu command (caption → action) per screen.</summary>
    public class ActPlugin
    {
        public Dictionary<string, Action> Commands { get; } = new Dictionary<string, Action>();
        public ConfigurationItem Config { get; private set; }
        public AWAIFramework Api { get; private set; }
        public KAPIFramework Kapi { get; private set; }

        public void OnActLogon()
        {
            Config = new ConfigurationManager().LoadConfig() ?? new ConfigurationItem();
            WebAPISettings web = Config.WebAPISettings;
            if (web.ApiType == ApiType.Kapi)
            {
                Kapi = new KAPIFramework(web.APIURL, web.Database, web.Username, web.Password);
                Kapi.Login();
            }
            else
            {
                Api = new AWAIFramework(web.APIURL, web.Database, web.Username, web.Password);
                Api.LogIn();
            }
            Commands[Strings.ActPlugin_OnActLogon_Create_Edit_Templates] = () => new LanraTroWeb.Forms.TemplateEditorForm(Config.DefaultTemplateFolder) { Open = true, TablesAndFields = new Dictionary<string, List<string>> { ["Contact"] = Api?.GetFields(AWAI.Framework.Classes.RecordType.Contact).ConvertAll(f => f.DisplayName) ?? Kapi.GetFields(AWAI.Framework.Classes.RecordType.Contact).ConvertAll(f => f.DisplayName) } }.Show();
            Commands[Strings.ActPlugin_OnActLogon_Merge_to_Email] = () => { var d = new System.Windows.Forms.OpenFileDialog { InitialDirectory = Config.DefaultTemplateFolder }; if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK) new OptinManagerWeb.Forms.SendEmailWizard(Api, Kapi, Config) { TemplateFile = d.FileName }.Show(); };
            Commands[Strings.ActPlugin_OnActLogon_Merge_to_Word] = () => { var d = new System.Windows.Forms.OpenFileDialog { InitialDirectory = Config.DefaultTemplateFolder }; if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK) new OptinManagerWeb.Forms.SendEmailWizard(Api, Kapi, Config) { TemplateFile = d.FileName, Merge2Word = true }.Show(); };
            Commands[Strings.MM4APlugin_OnActLogon_Email_From_Stationery] = () => new OptinManagerWeb.Forms.SendEmailWizard(Api, Kapi, Config) { FromStationery = true }.Show();
            Commands[Strings.OptinManPlugin_OnActLogon_Update_Contact_Permissions] = () => new frmUpdate(Api, Config).Show();
            Commands[Strings.ActPlugin_OnActLogon_LanraTro_Settings] = () => new Mailmerge4Act.Plugin.SettingsForm(Api, Kapi, Config).ShowDialog();
            foreach (var caption in new List<string>(Commands.Keys)) // a screen may close the connection (Settings' "create field"): log in again
            {
                Action command = Commands[caption];
                Commands[caption] = () => { if (Api?.IsLoggedIn == false) Api.LogIn(); if (Kapi?.IsLoggedIn == false) Kapi.Login(); command(); };
            }
        }
    }
}
