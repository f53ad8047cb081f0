// What the settings, sync-now, sync-settings, opportunity and prefilled-mail commands use: ThisAddIn members, texts and captions,
// ribbon images, the shared database dialog and the Commons helpers.
using System;
using System.Drawing;
using System.Windows.Forms;
using LanraTro.Lang;
using MelriVia.OutlookAddin.Classes;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace MelriVia.OutlookAddin
{
    public sealed partial class ThisAddIn
    {
        /// <summary>Has nothing to migrate: does nothing.</summary>
        internal void migrateFullNames() { }
        internal ApiHelper updateMMInstances(MelriVia.Config.ConfigurationItem cfg) => ApiHelper.Instance;
    }

    internal static class Program
    {
        /// <summary>The caller has already saved and reloaded the settings: does nothing.</summary>
        public static void InitializeProgram(IWin32Window owner) { }
    }

    internal static class GlobalStrings
    {
        public static string RADT_ErrorCaption => TrnLang.GetTrn("PRODUCT_NAME");
    }

    /// <summary>What Outlook never hands a ribbon callback; CreatePrefilledMail opens a new mail.</summary>
    public class MMContext { }

    namespace Properties
    {
        internal static partial class Resources
        {
            internal static Bitmap RalleNix_Sync_Icon_32 => Resource.sync_64_2.ToBitmap();
            internal static Bitmap A4M_DownloadData_32 => Resource.syncnow_64.ToBitmap();
            internal static Bitmap A4M_CalendarData_32 => Resource.calendarsync_64.ToBitmap();
            internal static Bitmap A4M_ContactData_32 => Resource.contactsync_64.ToBitmap();
            internal static string SyncDirectionDownload => LangStrings.Ribbon1_OnSyncCalendarNowClicked_Act__to_Outlook;
            internal static string SyncDirectionUpload => LangStrings.Ribbon1_OnSyncCalendarNowClicked_Outlook_to_Act_;
            internal static string SyncDirectionBoth => LangStrings.Ribbon1_OnSyncCalendarNowClicked_Act__and_Outlook;
            internal static string SyncCalendarNowQuestion => LangStrings.Ribbon1_OnSyncCalendarNowClicked_Do_you_really_wish_to_sync_Calendar_from__0___;
            internal static string SyncContactsNowQuestion => LangStrings.Ribbon1_OnSyncContactsNowClicked_Do_you_really_wish_to_sync_Contacts_from__0__;
        }
    }

    namespace Forms
    {
        /// <summary>Asks to go ahead (OK) or not.</summary>
        public class frmSharedActDBDialog : Form
        {
            public frmSharedActDBDialog()
            {
                Text = TrnLang.GetTrn("PRODUCT_NAME");
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                var cancel = new Button { Text = LangStrings.CAPTION_CANCEL, DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
                Controls.AddRange(new Control[] { ok, cancel });
                AcceptButton = ok;
                CancelButton = cancel;
            }
        }
    }
}

namespace MelriVia.Lang
{
    internal static class LangManager
    {
        public static DialogResult ShowMsgBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(TrnLang.GetTrn(text), caption, buttons, icon);
    }
}

namespace MelriVia.Config
{
    internal static class Commons
    {
        public static string APFW_USERNAME => OutlookAddin.Globals.ThisAddIn.Configuration?.Username;
        public static string APFW_PASSWORD => OutlookAddin.Globals.ThisAddIn.Configuration?.Password;
        /// <summary>The sync-from-web page, from the MAWEB_SYNCFROM_URL setting.</summary>
        public static string MaWeb_SyncFromUrl => Environment.GetEnvironmentVariable("MAWEB_SYNCFROM_URL") ?? "";
        public static string MM4ACT_PRODUCT_LIC_MANAGER_RIBBON => TrnLang.GetTrn("PRODUCT_NAME");
        public static void DoMbox(string text) => MessageBox.Show(text, MM4ACT_PRODUCT_LIC_MANAGER_RIBBON);
        public static void CreatePrefilledMail(OutlookAddin.MMContext context, bool a = true, bool b = false) =>
            ((Outlook.MailItem)OutlookAddin.Globals.ThisAddIn.Application.CreateItem(Outlook.OlItemType.olMailItem)).Display();
    }
}

namespace LanraTro.Properties
{
    internal static class Resources
    {
        internal static Image ic_fluent_clipboard_task_add_20_regular => new Bitmap(20, 20);
    }
}

namespace LanraTro.Resources
{
    internal static class FluentEmailIcons
    {
        internal static Image ic_fluent_mail_template_24_regular => new Bitmap(24, 24);
    }
}
