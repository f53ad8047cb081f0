using System;
using System.Drawing;
using LanraTro.Lang;

namespace OptinManagerWeb.Lang
{
    /// <summary>The wizard's grid captions (LanraTro.Lang Strings).</summary>
    public static class SendEmailWizard
    {
        public static string FullName => Strings.ResourceManager.GetString("SendEmailWizard_FullName");
        public static string Company => Strings.ResourceManager.GetString("SendEmailWizard_Company");
        public static string Email => Strings.ResourceManager.GetString("SendEmailWizard_Email");
    }
}

namespace OptinManagerWeb
{
    /// <summary>The wizard's captions and messages (LanraTro.Lang Strings).</summary>
    public static class DictionaryNew
    {
        public static string AddressValidation => Strings.ResourceManager.GetString("DictionaryNew_AddressValidation");
        public static string LoadedSuccess => Strings.ResourceManager.GetString("DictionaryNew_LoadedSuccess");
        public static string InvalidInput => Strings.ResourceManager.GetString("DictionaryNew_InvalidInput");
        public static string PleaseSelectTarget => Strings.SendEmailWizard_wizardControl1_SelectedPageChanging_Please_select_a_valid_group_before_proceeding_;
        public static string CaptionByAddress => Strings.SendEmailWizard_wizardControl1_SelectedPageChanged_The_emails_will_be_sent_out_to_all__0__Contacts_in_the_database_;
        public static string CaptionByTarget => Strings.SendEmailWizard_wizardControl1_SelectedPageChanged_The_emails_will_be_sent_out_to_the_Contacts_in_the___0___group_;
        public static string CaptionConfirm => Strings.SendEmailWizard_wizardControl1_SelectedPageChanged_The_emails_will_be_sent_out_to_the_following_Contacts__;
    }

    /// <summary>Texts by the product's numeric string ids (LanraTro.Lang Strings, key Language_id).</summary>
    public class Language
    {
        public static Language Current { get; } = new Language();
        public string GetString(int id) => Strings.ResourceManager.GetString("Language_" + id);
    }
}

namespace Mailmerge4Act.Plugin
{
    /// <summary>The merge's log messages (LanraTro.Lang Strings) and the logo (a blank placeholder image).</summary>
    public static class Resource
    {
        public static string ProcessCancelled => Strings.ResourceManager.GetString("Resource_ProcessCancelled");
        public static string Done => Strings.ResourceManager.GetString("Resource_Done");
        public static string EntityFieldNameNotFound => Strings.ResourceManager.GetString("Resource_EntityFieldNameNotFound");
        public static string SkippedContactAsNotMatched => Strings.ResourceManager.GetString("Resource_SkippedContactAsNotMatched");
        public static string NoEmailAddressProvided => Strings.ResourceManager.GetString("Resource_NoEmailAddressProvided");
        public static string LogEmailNotPresent => Strings.ResourceManager.GetString("Resource_LogEmailNotPresent");
        public static Image mm4alogo => new Bitmap(1, 1);
    }
}

namespace OptinManager.Shared.Classes
{
    public static class MiscFunctions
    {
        /// <summary>The time in the user's time zone.</summary>
        public static DateTime CurZone(DateTime time) => time.Kind == DateTimeKind.Utc ? time.ToLocalTime() : time;
    }
}

namespace OptinManagerWeb.Classes
{
    /// <summary>Act!'s history type numbers, as the KAPI send compares them.</summary>
    public enum HistoryTypeEnum
    {
        EmailSent = 2,
        Note = 16
    }
}
