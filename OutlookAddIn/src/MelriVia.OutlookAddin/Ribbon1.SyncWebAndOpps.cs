/*
 * Ribbon callbacks for this partial Ribbon1 class: they open the sync settings dialog, launch the
 * web sync page in the browser, let the user create an opportunity from the selected mail, create
 * prefilled mails, and supply localized labels and images. Most handlers go through
 * PerformInitializeAndLoginCheck and ApiHelper.Instance.IsLoggedIn before acting, and all reach
 * Outlook through Globals.ThisAddIn. The opportunity handler builds its own KapiHelper and
 * ApiHelper from the add-in configuration, shows a centered modal form, and on OK raises a
 * new-opportunity notification whose click opens the configured APFW URL. The cpmNestedCall field
 * is the only state kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

using LanraTro.Lang;
using DevExpress.XtraBars;
using Act4Outlook.Shared;
using Act4Outlook.OutlookAddin;
using MelriVia.Config;
using MelriVia.OutlookAddin.Forms;
using MelriVia.OutlookAddin.Classes;
using Microsoft.Office.Tools.Ribbon;
using Newtonsoft.Json;
using System.Web;

namespace MelriVia.OutlookAddin
{
    public partial class Ribbon1 : Microsoft.Office.Core.IRibbonExtensibility
    {
        #region Sync Settings
        public void OnShowSyncSettings_Clicked(Microsoft.Office.Core.IRibbonControl control)
        {
            ShowSyncSettings(control, false);
        }
        private void ShowSyncSettings(Microsoft.Office.Core.IRibbonControl control, bool doFromOpen)
        {
            // Returns early when initialization or login fails; the IsLoggedIn test below is
            // checked again after that.
            if (!PerformInitializeAndLoginCheck()) return;
            if (ApiHelper.Instance.IsLoggedIn)
            {
                Form syncSettingsForm = new Act4Outlook.OutlookAddin.Forms.SyncSettingsForm(((Microsoft.Office.Interop.Outlook.Application)(Globals.ThisAddIn.Application)))
                {
                    OutlookApp = (Microsoft.Office.Interop.Outlook.Application)(Globals.ThisAddIn.Application)
                };
                syncSettingsForm.ShowDialog();
                // Only an OK result migrates full names and shows the reminder; cancelling the
                // dialog leaves everything unchanged.
                if (syncSettingsForm.DialogResult == DialogResult.OK)
                {
                    Globals.ThisAddIn.migrateFullNames();
                    MessageBox.Show(LangStrings.Ribbon1_OnShowSyncSettings_Clicked_Please_remember_to_sync_your_settings_to_the_server_for_the_sync_to_work_in_other_devices_and_on_the_web, Commons.MM4ACT_PRODUCT_LIC_MANAGER_RIBBON, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        #endregion

        #region Sync From Web
        public void OnShowSyncFromWeb_Clicked(Microsoft.Office.Core.IRibbonControl control)
        {
            string args = "";
            // The account name is URL-encoded so spaces or '&' in it cannot break the query
            // string; with no account name the URL still ends in a bare '?'.
            if (!String.IsNullOrEmpty(Globals.ThisAddIn.Configuration.AccountName))
                args = "account=" + HttpUtility.UrlEncode(Globals.ThisAddIn.Configuration.AccountName);

            // Any failure to launch the browser is swallowed, so the user gets no feedback.
            try
            {
                Process.Start(Commons.MaWeb_SyncFromUrl + "?" + args);
            }
            catch
            {

            }
        }
        #endregion

        /// <summary>
        /// Walks the folder tree depth-first, handling every child folder before the folder itself,
        /// and appends each address it finds to the caller's list.
        /// </summary>
        private void GetEmailAddresses(Microsoft.Office.Interop.Outlook.MAPIFolder f, List<string> pEmailAdrList)
        {
            foreach (Microsoft.Office.Interop.Outlook.MAPIFolder child in f.Folders)
            {
                GetEmailAddresses(child, pEmailAdrList);
            }

            if (Act4Outlook.OutlookAddin.OutlookHelper.isEmailFolder(f) == true)
            {
                PropertyAccessor accessor;
                // Items that are not MailItem objects, such as meeting requests or reports, are
                // skipped.
                foreach (object item in f.Items)
                {
                    MailItem mailItem = item as MailItem;
                    if (mailItem == null)
                        continue;
                    accessor = mailItem.PropertyAccessor;
                    try
                    {
                        // Reads a string MAPI property through its proptag URL. If the property is
                        // missing or is not a string, the null value makes ToLower throw, and the
                        // empty catch skips that item.
                        string emailAddress = accessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x39FE001E") as string;
                        // Lower-casing makes the Contains check case-insensitive, so addresses
                        // that differ only in case are stored once.
                        emailAddress = emailAddress.ToLower();
                        if (pEmailAdrList.Contains(emailAddress) == false)
                            pEmailAdrList.Add(emailAddress);
                    }
                    catch { }
                }
            }
        }

        #region Create Opportunity From Mail
        public void OnCreateOppFromMail_Clicked(Microsoft.Office.Core.IRibbonControl control)
        {
            if (!PerformInitializeAndLoginCheck()) return;
            if (MessageBox.Show("Act!'ten bu emaille ilişkili opportunity'ler import edilecek. Onaylıyor musunuz?",
                Commons.MM4ACT_PRODUCT_LIC_MANAGER_RIBBON, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            if ((ApiHelper.Instance.IsLoggedIn) && Globals.ThisAddIn.Configuration != null)
            {
                // Both credentials must be non-empty before any API helper is created.
                if (string.IsNullOrEmpty(MelriVia.Config.Commons.APFW_USERNAME) ||
                    string.IsNullOrEmpty(MelriVia.Config.Commons.APFW_PASSWORD))
                {
                    MessageBox.Show("Please fill Database Name, Username and Password");
                }
                else
                {
                    try
                    {
                        ApiHelper ActApi = Globals.ThisAddIn.updateMMInstances(Globals.ThisAddIn.Configuration);
                        KapiHelper KapiInstance = new KapiHelper(Globals.ThisAddIn.Configuration, Globals.ThisAddIn.Configuration.AttachToUsers);
                        if (KapiInstance.Login())
                        {
                            // Outlook collections are 1-based, so [1] is the first selected item.
                            // If that item is not a MailItem, the CreationTime access below
                            // throws, and the catch shows the message box.
                            MailItem mailItem = (control.Context as Selection)[1] as MailItem;
                            Form createOppFrm = new Forms.CreateOppForm
                                (
                                    KapiInstance,
                                    ActApi,
                                    Globals.ThisAddIn.Configuration,
                                    mailItem,
                                    mailItem.CreationTime.ToString("yyyy-MM-ddTHH:mm:ss") + ": " + mailItem.Subject,
                                    1
                                );
                            System.Drawing.Point location = Cursor.Position;
                            Screen currentscreen = Screen.FromPoint(location);
                            // The form is centered on the screen under the cursor. Example: a
                            // screen at Left 1920 and Width 1920 with an 800-wide form gives 1920
                            // + floor(1120 / 2) = 2480. Because the division is done in decimal
                            // and then floored, a negative difference rounds down, for example -1
                            // / 2 gives -1 rather than 0.
                            int left = currentscreen.Bounds.Left + (int)Math.Floor(((decimal)(currentscreen.Bounds.Width - createOppFrm.Size.Width) / 2));
                            int top = currentscreen.Bounds.Top + (int)Math.Floor((decimal)(currentscreen.Bounds.Height - createOppFrm.Size.Height) / 2);
                            createOppFrm.Left = left;
                            createOppFrm.Top = top;
                            createOppFrm.TopMost = true;
                            createOppFrm.ShowDialog();
                            if (createOppFrm.DialogResult == DialogResult.OK)
                            {
                                // Only a confirmed form raises the notification; its click handler
                                // opens the APFW URL.
                                OutlookHelper.NotifyNewOpp(
                                    (Microsoft.Office.Interop.Outlook.Application)Globals.ThisAddIn.Application,
                                    newOppsNotifier_Click
                                );

                            }
                        }
                        // These releases run only when nothing above threw; on an exception the
                        // catch is reached without them.
                        OutlookHelper.ReleaseComObject(KapiInstance);
                        OutlookHelper.ReleaseComObject(ActApi);
                    }
                    catch (System.Exception ex)
                    {
                        Commons.DoMbox(ex.Message + ", Where: Ribbon1-OnCreateOppFromMail_Clicked");
                    }
                }
            }
        }

        private void newOppsNotifier_Click(object sender, EventArgs e)
        {
            Process.Start(Globals.ThisAddIn.Configuration.APFWURL);
        }
        #endregion
        #region Create Prefilled Mail

        /// <summary>
        /// Selects which CreatePrefilledMail overload onPrefill_click uses, and keeps its value
        /// between clicks.
        /// </summary>
        int cpmNestedCall = 0;
        public void onPrefill_click(Microsoft.Office.Core.IRibbonControl contextmenu)
        {
            if ((ApiHelper.Instance.IsLoggedIn))
            {
                // Value 0 passes false, value 1 passes false and true, value 2 uses the overload's
                // defaults, and any other value does nothing.
                switch (cpmNestedCall)
                {
                    case 0:
                        Commons.CreatePrefilledMail((MMContext)contextmenu.Context, false);
                        break;
                    case 1:
                        Commons.CreatePrefilledMail((MMContext)contextmenu.Context, false, true);
                        break;
                    case 2:
                        Commons.CreatePrefilledMail((MMContext)contextmenu.Context);
                        break;
                    default:
                        break;
                }

            }
            // Once the counter reaches 3 or more it goes back to 0, so the next click takes the
            // first branch.
            if (cpmNestedCall >= 3)
                cpmNestedCall = 0;
        }
        #endregion

        #region L10n
        /// <summary>
        /// Ribbon label callbacks that return localized text from the Strings resources.
        /// </summary>
        public string GetContactLabel() { return Strings.Contact; }
        public string GetCompanyLabel() { return Strings.Company; }
        public string GetOppLabel() { return Strings.Opp; }

        public string GetCreatePrefilledEmailLabel() { return Strings.CreatePrefilledEmail; }
        #endregion

        #region Image
        /// <summary>
        /// Loads a named image from the add-in's resource manager. When the lookup or the cast to
        /// Image throws, a fixed clipboard icon is returned instead; a name that is not found gives
        /// null rather than the fallback.
        /// </summary>
        private System.Drawing.Image GenerateImage(string ImageName)
        {
            try
            {
                return (System.Drawing.Image)Resource.ResourceManager.GetObject(ImageName);
            }
            catch
            {
                return LanraTro.Properties.Resources.ic_fluent_clipboard_task_add_20_regular;
            }
        }

        public System.Drawing.Image ImageName_AddressBook()
        {
            return GenerateImage("ic_fluent_form_new_24_regular");
        }

        public System.Drawing.Image ImageName_Sync()
        {
            return GenerateImage("ic_fluent_arrow_sync_24_regular");
        }

        public System.Drawing.Image ImageName_SyncNow()
        {
            return GenerateImage("ic_fluent_arrow_sync_regular");
        }

        /// <summary>
        /// Returns a strongly typed resource directly instead of looking it up by name through
        /// GenerateImage.
        /// </summary>
        public System.Drawing.Image ImageName_CreatePrefilled()
        {
            return LanraTro.Resources.FluentEmailIcons.ic_fluent_mail_template_24_regular;
        }

        public System.Drawing.Image ImageName_SyncSettings()
        {
            return GenerateImage("ic_fluent_settings_24_regular");
        }

        /// <summary>
        /// The calendar and contact sync icons use 64-pixel resources, while the other buttons use
        /// Fluent icon names.
        /// </summary>
        public System.Drawing.Image ImageName_CreateCalendarSync()
        {
            return GenerateImage("calendarsync_64");
        }

        public System.Drawing.Image ImageName_CreateContactSync()
        {
            return GenerateImage("contactsync_64");
        }
        #endregion

        #region SharedDB
        public void OnShowSharedDB_Clicked(Microsoft.Office.Core.IRibbonControl control)
        {
            Forms.frmSharedActDBDialog dlg = new Forms.frmSharedActDBDialog();
            // Only an OK result shows the restart notice; this method itself takes no further
            // action.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                MessageBox.Show("Act! will restart now. After Act! restarts you can access synchronized contacts from the Outlook Web Application");
            }
        }
        #endregion
    }
}
