using System;
using LanraTro.Lang;

namespace Mailmerge4Act.Plugin
{
    /// <summary>The settings form's texts by short name, from LanraTro.Lang's Strings.</summary>
    public static class MyRes
    {
        public class Texts
        {
            public string ImapConnectionFailed => Strings.SettingsForm_btnTestImap_Click_Unable_to_connect_to_IMAP_server__Please_check_the_server_address__port__and_encryption_settings_;
            public string ImapAuthenticationFailed => Strings.SettingsForm_btnTestImap_Click_Unable_to_log_in_to_IMAP_server__Please_check_your_username_and_password_;
            public string SmtpConnectionFailed => Strings.SettingsForm_btnTestSMTPSettings_Click_Unable_to_connect_to_SMTP_server__Please_check_the_server_address__port__and_encryption_settings_;
            public string SmtpAuthenticationFailed => Strings.SettingsForm_btnTestSMTPSettings_Click_Unable_to_log_in_to_SMTP_server__Please_check_your_username_and_password_;
            public string ConnectionEstablished => Strings.SettingsForm_btnTestSMTPSettings_Click_Test_successful_;
            public string ErrorWhileTestingEmailSettings => "Error while testing the e-mail settings: {0}";
            public string InformationSavedSuccessfully => "Information saved successfully.";
            public string DoYouWishToSaveSMTPPreset => Strings.SettingsForm_btnSaveSMTPSettings_Click_Do_you_wish_to_save_your_current_SMTP_and_IMAP_settings_as_a_preset_;
            public string DoYouWishToCreateNewSMTPPreset => Strings.SettingsForm_btnAddNewPreset_Click_Do_you_wish_to_clear_your_current_SMTP_settings_fields_in_order_to_enter_new_server_information_;
        }

        public class With
        {
            internal object[] Args = new object[0];
            public With Parameter(params object[] args) { Args = args; return this; }
        }

        public static string Get(Func<Texts, string> text, Func<With, With> with = null) => string.Format(text(new Texts()), (with?.Invoke(new With()) ?? new With()).Args);
    }

    public static class Global
    {
        public static string AssemblyTitle => Strings.CAPTION_LanraTro;
    }

    public static class Util
    {
        public static string GetMainFormTitle() => Strings.CAPTION_LanraTro;
        public static string GetHistoryTypeName(AWAI.Framework.Classes.HistoryType.HistoryType type) => type?.Name;
        public static string GetHistoryTypeName(KAPI.Classes.Histories.HistoryType type) => type?.Name;
    }

    public static class ClassAPI
    {
        public static void Open(string url) => System.Diagnostics.Process.Start(url);
    }
}

namespace Act4Mail.Properties
{
    /// <summary>The settings form's prerequisite messages, from LanraTro.Lang's Strings.</summary>
    public static class Resource
    {
        public static string ValidationCaptionHistoryType => Strings.SettingsForm_PreReqPassed_Please_select_or_create_a_valid_history_type_before_saving_;
        public static string ValidationCaptionSpecifyField => Strings.SettingsForm_PreReqPassed_Please_select_or_create_a_valid_permission_field_before_saving_;
        public static string ValidationCaptionTagField => Strings.SettingsForm_PreReqPassed_Please_enter_a_value_in_the_Contact_Exclusion_section_which_will_be_used_to_exlude_Contacts_in_your_email_merges_;
    }
}

namespace Act4CASL.Shared.Config
{
    /// <summary>Pages of the opt-in site, below WebServiceConstants.BaseURL; the page names are placeholders.</summary>
    public static class WebServiceURLConstants
    {
        public const string GetGoogleSenderURL = "GoogleSender", AcoountType = "AccountType";
    }
}
