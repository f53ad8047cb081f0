/*
 * Supplies the Outlook ribbon's callbacks: GetCustomUI picks ribbon XML from embedded resources by
 * ribbon id, the image callbacks return fixed bitmaps, and the visibility callbacks inspect the
 * current selection or inspector to decide which buttons show. The action callbacks (ViewHistory,
 * SendActivityToAct) first pass PerformInitializeAndLoginCheck, then work on the selected Outlook
 * items through apiHelper or kapiHelper, chosen by the configuration's APIType. A timer handler
 * checks trial licenses, stores the license's user and entity ids in two fields, and uses them for
 * reminder and upgrade links. ShowLoader and CloseLoader run a progress form on its own thread and
 * cross to it with Invoke.
 */
using MelriVia.Lic;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace MelriVia.OutlookAddin
{
    public partial class Ribbon1 : Microsoft.Office.Core.IRibbonExtensibility
    {
        /// <summary>
        /// Runs on each tick and acts only for trial licenses. Any exception, including one from
        /// the license lookup, is swallowed so a tick never surfaces an error.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            try
            {
                LICENSEINFO licenseInfo = LicenseManager.GetLicenseInfo(LicenseManager.GetLicenseType());
                if (licenseInfo.Type == LicenseInfoType.TRIAL)
                {
                    this.lMJfkxEE03 = licenseInfo.UserId;
                    this.qOFfpULwHD = licenseInfo.EntityId;
                    DateTime generated = licenseInfo.Generated;
                    DateTime date = DateTime.Now.Date;
                    // The test passes whenever Generated falls before today plus 31 days. For
                    // example, Generated five days after today gives 5 < 31, so the reminder shows
                    // with Days = 5.
                    if (generated.Date < date.AddDays(31.0))
                    {
                        int Days = (generated.Date - date).Days;
                        Forms.LicenseReminderForm licenseReminderForm = new Forms.LicenseReminderForm();
                        licenseReminderForm.SetText("RibbonAlertLine1", string.Format("AddinLicenseExpiresIn {0} days", (object)Days), string.Concat("https://licensing.example/licensing3/upgrade/?eid=", this.qOFfpULwHD, "&uid=", this.lMJfkxEE03));
                        // Manual start position is needed, or WinForms ignores the Location set
                        // next.
                        licenseReminderForm.StartPosition = FormStartPosition.Manual;
                        // Places the form flush against the bottom-right corner of the primary
                        // screen's full bounds.
                        licenseReminderForm.Location = new Point(Screen.PrimaryScreen.Bounds.Width - licenseReminderForm.Width, Screen.PrimaryScreen.Bounds.Height - licenseReminderForm.Height);
                        licenseReminderForm.ShowDialog();
                    }
                    // Both branches can run in one tick. When Generated is today, the first test
                    // passes with Days = 0 and the reminder shows, then this branch shows the
                    // renewal message.
                    if (generated.Date == date)
                    {
                        MessageBox.Show(string.Concat("PleaseRenewYourLicense ", this.lMJfkxEE03, "\nlicensing.example"), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.QLicenseManager_LicenseDeleted(sender, e);
                        this._alertForm_Click(sender, e);
                        // Stopping the timer keeps the renewal message from repeating on later
                        // ticks. A caller that passes a non-Timer sender leaves any timer running.
                        Timer timer = sender as Timer;
                        if (sender is Timer)
                            timer.Stop();
                    }
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Opens the same upgrade address the reminder form gets, built from the two fields that
        /// _timer_Tick fills from the license.
        /// </summary>
        private void _alertForm_Click(object sender, EventArgs e) => System.Diagnostics.Process.Start(string.Concat("https://licensing.example/licensing3/upgrade/?eid=", this.qOFfpULwHD, "&uid=", this.lMJfkxEE03));

        /// <summary>
        /// Re-reads the license info and discards the result.
        /// </summary>
        private void QLicenseManager_LicenseDeleted(object sender, EventArgs e) => LicenseManager.GetLicenseInfo(LicenseManager.GetLicenseType());

        /// <summary>
        /// Reads the version from the assembly file at its disk location.
        /// </summary>
        private string GetVersion() => AssemblyName.GetAssemblyName(Assembly.GetExecutingAssembly().Location).Version.ToString();

        /// <summary>
        /// Stores the ribbon first, then initializes the add-in's components and subscribes to
        /// activateReadingMessage.
        /// </summary>
        public void OnLoad(Microsoft.Office.Core.IRibbonUI ribbonUI)
        {
            this.ribbon = ribbonUI;
            this.InitializeAddinComponents();
            Globals.ThisAddIn.activateReadingMessage += new EventHandler(this.Globals_ThisAddIn_activateReadingMessage);
        }

        /// <summary>
        /// Only keeps the ribbon reference. It does no initialization and adds no event
        /// subscription.
        /// </summary>
        public void Ribbon_Load(Microsoft.Office.Core.IRibbonUI ribbonUI) => this.ribbon = ribbonUI;

        /// <summary>
        /// The progress form lives on the thread started by ShowLoader, so closing it must be
        /// marshalled there with Invoke. A null form means nothing to close, and Invoke failures
        /// are ignored.
        /// </summary>
        private void CloseLoader()
        {
            try
            {
                if (this.frmProgress == null)
                    return;
                this.frmProgress.Invoke(new MethodInvoker(CloseLoaderForm));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Blocks the caller by polling every 10 ms. The wait ends only when loaderShown becomes
        /// true.
        /// </summary>
        private void ShowLoader()
        {
            this.CloseLoader();
            // Resetting the flag before starting the thread keeps a true left over from an earlier
            // show from ending the wait at once.
            this.loaderShown = false;
            try
            {
                new System.Threading.Thread(new System.Threading.ThreadStart(RunLoaderForm)).Start();
            }
            catch
            {
            }
            while (!this.loaderShown) System.Threading.Thread.Sleep(10);
        }

        /// <summary>
        /// Does a linear, case-insensitive search over the manifest resource names and reads the
        /// first match fully as text. Returns null when no name matches.
        /// </summary>
        private static string GetResourceText(string resourceName)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            string[] manifestResourceNames = executingAssembly.GetManifestResourceNames();
            for (int index = 0; index < manifestResourceNames.Length; ++index)
            {
                if (string.Compare(resourceName, manifestResourceNames[index], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader streamReader = new StreamReader(executingAssembly.GetManifestResourceStream(manifestResourceNames[index])))
                        return streamReader.ReadToEnd();
                }
            }
            return null;
        }

        /// <summary>
        /// Office calls this once per ribbon id. Ids other than these three get an empty string, so
        /// those windows get no custom ribbon.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            // nameof yields the plain text "OutlookAddin", so only a resource with exactly that
            // name, ignoring case, is found. Otherwise the result is null.
            if (ribbonID == "Microsoft.Outlook.Contact")
                return GetResourceText(nameof(OutlookAddin));
            if (ribbonID == "Microsoft.Outlook.Explorer")
                return GetResourceText("OutlookAddin.Resources.ProjectObjectsRibbon.xml");
            return ribbonID == "Microsoft.Outlook.Mail.Read" ? GetResourceText("OutlookAddin.Resources.ReadEmailRibbon.xml") : "";
        }

        /// <summary>
        /// Each image callback returns a fixed resource bitmap whatever the control.
        /// </summary>
        public Bitmap GetDBIcon(IRibbonControl control) => OutlookAddin.Properties.Resources.ACT64;

        public Bitmap GetNewContactIcon(IRibbonControl control) => OutlookAddin.Properties.Resources.AddUser64;

        public Bitmap GetHistoryImage(IRibbonControl control) => OutlookAddin.Properties.Resources.Timeline64;

        public Bitmap GetContactImage(IRibbonControl control) => OutlookAddin.Properties.Resources.ViewUser64;

        public Bitmap GetSendMailIcon(IRibbonControl control) => OutlookAddin.Properties.Resources.Email64;

        public Bitmap GetNewActivityIcon(IRibbonControl control) => OutlookAddin.Properties.Resources.To_do_List32;

        public Bitmap QuickAttachToActImage(IRibbonControl control) => OutlookAddin.Properties.Resources.QuickAttachToAct;

        public Bitmap GetArrowImage(IRibbonControl control) => OutlookAddin.Properties.Resources.DownArrow;

        public Bitmap GetMappingIcon(IRibbonControl control) => OutlookAddin.Properties.Resources.WrenchScrewdriver;

        /// <summary>
        /// Only the first selected item is examined, because the loop breaks after one pass. An
        /// empty selection returns false. A context that is not a Selection makes the foreach
        /// throw, which is caught and also gives false.
        /// </summary>
        public bool OnSendActivityVisible(IRibbonControl control)
        {
            try
            {
                foreach (object obj in control.Context as Selection)
                {
                    switch (obj)
                    {
                        case global::Microsoft.Office.Interop.Outlook.TaskItem _:
                        case AppointmentItem _:
                        case TaskRequestItem _:
                            return true;
                    }
                    break;
                }
            }
            catch (System.Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Same first-item pattern: true only when the first selected item is a contact.
        /// </summary>
        public bool OnSendContactVisible(IRibbonControl control)
        {
            try
            {
                foreach (object obj in control.Context as Selection)
                {
                    if (obj is ContactItem)
                        return true;
                    break;
                }
            }
            catch (System.Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// True only for an inspector window whose open item is a mail item.
        /// </summary>
        public bool OnReadMessageButtonVisible(IRibbonControl control)
        {
            try
            {
                if (control.Context is global::Microsoft.Office.Interop.Outlook.Inspector)
                {
                    if (((global::Microsoft.Office.Interop.Outlook.Inspector)control.Context).CurrentItem is MailItem)
                        return true;
                }
            }
            catch (System.Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Covers both an open mail item as context and an explorer selection whose first item is
        /// mail. Any other context ends in the caught exception and false.
        /// </summary>
        public bool OnSendEmailVisible(IRibbonControl control)
        {
            try
            {
                if (control.Context is MailItem)
                    return true;
                foreach (object obj in control.Context as Selection)
                {
                    if (obj is MailItem)
                        return true;
                    break;
                }
            }
            catch (System.Exception ex)
            {
            }
            return false;
        }

        public void ViewHistory(IRibbonControl control)
        {
            try
            {
                // Stops quietly when initialization or login fails.
                if (!this.PerformInitializeAndLoginCheck())
                    return;
                // Expects an inspector context holding a mail item. Anything else throws, and the
                // outer catch reports it as an error.
                string mailAddressFromMail = Act4Outlook.OutlookAddin.OutlookHelper.GetSMTPAddress((control.Context as global::Microsoft.Office.Interop.Outlook.Inspector).CurrentItem as MailItem);
                System.Collections.Generic.List<Guid> source = null;
                // APIType 0 uses apiHelper and 1 uses kapiHelper. Any other value leaves source
                // null, which leads to the not-found message.
                if (this._oConfigurationItem.APIType == 0)
                    source = this.apiHelper.LookupContactListByEmails(new System.Collections.Generic.List<string>()
                    {
                    mailAddressFromMail
                    }, true, this._oConfigurationItem.ActExclusionField, this._oConfigurationItem.ActExclusionValue);
                else if (this._oConfigurationItem.APIType == 1)
                    source = this.kapiHelper.LookupContactListByEmails(new System.Collections.Generic.List<string>()
                    {
                    mailAddressFromMail
                    }, true, this._oConfigurationItem.ActExclusionField, this._oConfigurationItem.ActExclusionValue);
                if (source != null && source.Count<Guid>() > 0)
                {
                    // When several contacts share the address, only the first one returned is
                    // used.
                    Guid guid = source[0];
                    // The using block disposes the history form once its dialog closes.
                    using (Forms.HistoryListForm frmHsitoryList = new Forms.HistoryListForm(this._oConfigurationItem))
                    {
                        frmHsitoryList.SetContactUid(guid);
                        frmHsitoryList.ShowDialog();
                    }
                }
                else
                    MessageBox.Show(string.Concat("mail ", mailAddressFromMail, " notFoundInAct"), "ViewHistory", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(string.Concat("genericErrorUseTelnet: ", ex.Message), this.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        public void SendActivityToAct(IRibbonControl control)
        {
            try
            {
                if (!this.PerformInitializeAndLoginCheck())
                    return;
                // Every selected item is processed. Appointments and tasks go to their own send
                // methods, and other item types are skipped.
                foreach (object selectedOutlookItem in control.Context as Selection)
                {
                    switch (selectedOutlookItem)
                    {
                        case AppointmentItem _:
                            this.SendActivityItemToAct(selectedOutlookItem as global::Microsoft.Office.Interop.Outlook.AppointmentItem);
                            continue;
                        case global::Microsoft.Office.Interop.Outlook.TaskItem _:
                            this.SendTaskItemToAct(selectedOutlookItem as global::Microsoft.Office.Interop.Outlook.TaskItem);
                            continue;
                        default:
                            continue;
                    }
                }
                // Shown once after the loop, even when no selected item was an appointment or
                // task.
                MessageBox.Show("ActivitySavedSuccessful", this.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (System.Exception ex)
            {
                // An exception from one item ends the loop, so items earlier in the selection stay
                // sent and the rest are not processed.
                MessageBox.Show(string.Concat("genericErrorUseTelnet: ", ex.Message), this.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
