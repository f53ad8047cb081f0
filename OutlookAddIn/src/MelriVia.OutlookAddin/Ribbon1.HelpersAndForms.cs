// Ribbon1's helpers (the QuickAttach progress window, text helpers), the SyncEngine calls of the start-up syncs, and the small types
// the ribbon commands use: texts, the loader and progress windows, the licence reminder, ribbon images, the Stored-in-Act! folder.
using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Act4Outlook.Shared;
using LanraTro.Lang;
using MelriVia.OutlookAddin.Classes;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace MelriVia.OutlookAddin
{
    public partial class Ribbon1
    {
        private void CloseProgress(QuickAttachProgress progress) => CloseProgress();
        private void ShowProgress(QuickAttachProgress progress) => ShowProgress();
        private void SetCount(QuickAttachProgress progress, int count) => BeginInvokeCrossThread(progress, () => progress.progressBar.Maximum = Math.Max(count, 1));
        private void SetCounter(QuickAttachProgress progress, int counter) => BeginInvokeCrossThread(progress, () => progress.progressBar.Value = Math.Min(counter, progress.progressBar.Maximum));
        private void SetSubject(QuickAttachProgress progress, string subject) => BeginInvokeCrossThread(progress, () => progress.lblSubject.Text = subject);

        private static void BeginInvokeCrossThread(Control control, MethodInvoker method)
        {
            if (control.IsHandleCreated && !control.IsDisposed) control.BeginInvoke(method);
        }

        private static string TrimToLower(string text) => (text ?? "").Trim().ToLower();
        private static string StripIllegalCharacters(string text) => Helpers.MakeValidFileName(text ?? "");
        private void Globals_ThisAddIn_activateReadingMessage(object sender, EventArgs e) => ribbon?.InvalidateControl("OpenContactOnEmailMenu");
    }

    internal static class Ribbon1Extensions
    {
        public static void ActivitySyncOutlookToAct(this SyncEngine engine, DateTime from, DateTime to, string activityType, bool newOnly, CancellationToken token) =>
            engine.ActivitySyncOutlookToAct(from, to, activityType, newOnly, token, null);
        public static void ActivitySyncActToOutlook(this SyncEngine engine, DateTime from, DateTime to, string activityType, bool newOnly, CancellationToken token) =>
            engine.ActivitySyncActToOutlook(from, to, activityType, newOnly, token, null);
        public static void ContactSyncOutlookToAct(this SyncEngine engine, DateTime lastSync, bool newOnly, ContactFieldMap map, System.Collections.Generic.HashSet<string> dupeFields, string overwrite, CancellationToken token) =>
            engine.ContactSyncOutlookToAct(lastSync, newOnly, map, dupeFields, overwrite, token, null);
        public static void ContactSyncActToOutlook(this SyncEngine engine, DateTime lastSync, string group, bool newOnly, ContactFieldMap map, System.Collections.Generic.HashSet<string> dupeFields, string overwrite, CancellationToken token) =>
            engine.ContactSyncActToOutlook(lastSync, group, newOnly, map, dupeFields, overwrite, token, null);
    }

    internal static class Helper
    {
        public enum T_STR { PRODUCT_NAME, CHECK_LICENSE, INIT_OUTLOOK_ADDIN }
        public enum SYNC_DIRECTION { OUTLOOK_TO_ACT, ACT_TO_OUTLOOK, BOTH }
        public static string GetTranslation(T_STR key) => TrnLang.GetTrn(key.ToString());
    }

    internal static class Constants
    {
        public const string Att4OutlookGuid = "a4a_id";
    }

    internal static class Language
    {
        public static string strContactNotFoundInADSQuestion => LangStrings.Ribbon1_QuickAttach_A_Contact_with_email_address__b__0___b__was_not_found_in_the_database__Would_you_like_Act4Outlook_to_create_a_new_Contact_;
        public static string strStoreMailinAct => TrnLang.GetTrn("strStoreMailinAct");
        public static string strErrorMailHasNoContact => TrnLang.GetTrn("strErrorMailHasNoContact");
        public static string strAttached => TrnLang.GetTrn("strAttached");
        public static string strErrorOccured => TrnLang.GetTrn("strErrorOccured");
    }

    /// <summary>"Please wait" while the add-in logs in; shown on its own thread.</summary>
    public class LoaderForm : Form
    {
        public LoaderForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            Size = new Size(220, 60);
            Controls.Add(new Label { Text = TrnLang.GetTrn("LoaderForm_Please_wait"), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Image = Resource.loading, ImageAlign = ContentAlignment.MiddleLeft });
        }
    }

    /// <summary>Progress of QuickAttach: the mail being attached and how many of the selection are done.</summary>
    public class QuickAttachProgress : Form
    {
        internal readonly Label lblSubject = new Label { Dock = DockStyle.Top, Height = 30 };
        internal readonly ProgressBar progressBar = new ProgressBar { Dock = DockStyle.Top };

        public QuickAttachProgress()
        {
            Text = LangStrings.QuickAttachProgress_LoadStrings_Attaching_Messages;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            Size = new Size(360, 110);
            Controls.Add(progressBar);
            Controls.Add(lblSubject);
        }
    }

    namespace Forms
    {
        /// <summary>Trial licence reminder: a message and the upgrade link.</summary>
        public class LicenseReminderForm : Form
        {
            private readonly Label lblMessage = new Label { Dock = DockStyle.Fill };
            private readonly LinkLabel lnkUpgrade = new LinkLabel { Dock = DockStyle.Bottom };

            public LicenseReminderForm()
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                Size = new Size(320, 120);
                Controls.Add(lblMessage);
                Controls.Add(lnkUpgrade);
                lnkUpgrade.LinkClicked += (s, e) => Process.Start(lnkUpgrade.Text);
            }

            public void SetText(string caption, string message, string url)
            {
                Text = caption;
                lblMessage.Text = message;
                lnkUpgrade.Text = url;
            }
        }
    }

    namespace Properties
    {
        internal static partial class Resources
        {
            internal static Bitmap ACT64 => Resource.iconDatabase1.ToBitmap();
            internal static Bitmap AddUser64 => Resource.iconContactNew1.ToBitmap();
            internal static Bitmap Timeline64 => Resource.iconHistory.ToBitmap();
            internal static Bitmap ViewUser64 => Resource.iconGoToContact1.ToBitmap();
            internal static Bitmap Email64 => Resource.iconSend1.ToBitmap();
            internal static Bitmap To_do_List32 => Resource.iconNewActivity1.ToBitmap();
            internal static Bitmap QuickAttachToAct => Resource.iconLightning1.ToBitmap();
            internal static Bitmap DownArrow => Resource.iconArrow1.ToBitmap();
            internal static Bitmap WrenchScrewdriver => Resource.iconContactFields1.ToBitmap();
        }
    }
}

namespace MelriVia.Common
{
    internal static class PropertyResolver
    {
        public const string PrAttachMethod = "http://schemas.microsoft.com/mapi/proptag/0x37050003";
    }

    /// <summary>The folder QuickAttach moves the mails it stored in Act! to: "Stored in Act!" under the Inbox.</summary>
    internal static class XPFindFolder
    {
        public static Outlook.MAPIFolder GetStoredFolder()
        {
            Outlook.MAPIFolder inbox = MelriVia.OutlookAddin.Globals.ThisAddIn.Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            foreach (Outlook.MAPIFolder folder in inbox.Folders)
                if (folder.Name == LanraTro.Lang.TrnLang.GetTrn("XPFindFolder_Stored_in_Act")) return folder;
            return inbox.Folders.Add(LanraTro.Lang.TrnLang.GetTrn("XPFindFolder_Stored_in_Act"));
        }
    }
}

namespace LanraTro.Lang
{
    internal static class TrnLang
    {
        public static string GetTrn(string key) => LangStrings.ResourceManager.GetString(key) ?? key;
    }
}
