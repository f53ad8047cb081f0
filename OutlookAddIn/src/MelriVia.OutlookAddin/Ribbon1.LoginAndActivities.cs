/*
 * Sends Outlook appointments, tasks and emails to a backend through one of two API helpers, chosen
 * by the configured APIType (0 or 1). The public ribbon handlers first call
 * PerformInitializeAndLoginCheck, which stops when setup or the license is missing and logs in
 * only when needed. SendActivityItemToAct maps an appointment onto an ActivityApiObject and stores
 * the returned id in an "a4a_id" user property, so a later send of the same appointment passes
 * that id back. SendAndLinkEmailToAct fills a dialog with the mail's recipients and history
 * choices and sends the mail only if the dialog returns OK.
 */
using Act4Outlook.Shared;
using MelriVia.Config;
using MelriVia.OutlookAddin.Classes;
using MelriVia.Shared;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using static LanraTro.Lang.TrnLang;
using System.Runtime.CompilerServices;
using AWAI.Framework.Classes;

namespace MelriVia.OutlookAddin
{
    public partial class Ribbon1 : IRibbonExtensibility
    {
        /// <summary>
        /// The request is sent with the stored id when the appointment has an "a4a_id" holding a
        /// valid GUID, and with Guid.Empty otherwise. In both cases the id the backend returns is
        /// written back into "a4a_id".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendActivityItemToAct(AppointmentItem activity)
        {
            ActivityApiObject obj = new ActivityApiObject();

            UserProperties props = activity.UserProperties;

            var activityId = Guid.Empty;

            obj.StartDate = activity.Start;
            obj.EndDate = activity.End;
            obj.Subject = activity.Subject;
            obj.AllDayEvent = activity.AllDayEvent;
            obj.Body = activity.Body;
            obj.ActivityType = _oConfigurationItem.ActivityType;

            // An APIType other than 0 or 1 leaves ScheduleFor unset.
            if (_oConfigurationItem.APIType == 0)
                obj.ScheduleFor = apiHelper.GetonCurrentUserContactName();

            if (_oConfigurationItem.APIType == 1)
                obj.ScheduleFor = kapiHelper.GetonCurrentUserContactName();

            // Private and confidential both count as private. Any other sensitivity leaves
            // IsPrivate at its default.
            if (activity.Sensitivity == OlSensitivity.olPrivate || activity.Sensitivity == OlSensitivity.olConfidential)
                obj.IsPrivate = true;

            obj.Location = activity.Location;

            if (activity.Recipients != null)
            {
                foreach (Recipient contact in activity.Recipients)
                {
                    obj.Recipients.Add(contact.Address);
                }
            }

            // Only the first property named "a4a_id" is read, because of the break. A value that
            // does not parse as a GUID is ignored, so activityId stays empty and the appointment
            // is sent as new.
            foreach (UserProperty p in props)
            {
                if (p.Name == "a4a_id")
                {
                    try
                    {
                        activityId = Guid.Parse((string)p.Value);
                    }
                    catch { }

                    break;
                }
            }

            if (activityId != Guid.Empty)
            {
                obj.Id = activityId;

                var newId = Guid.Empty;

                // Only APIType 0 or 1 assigns newId. Any other value leaves Guid.Empty, and that
                // empty GUID is what gets stored below.
                if (_oConfigurationItem.APIType == 0)
                    newId = apiHelper.CreateActivity(obj).Id;

                if (_oConfigurationItem.APIType == 1)
                    newId = kapiHelper.CreateActivityFromEmail(obj);

                int index = 0;
                // Outlook collections are 1-based, hence 1..Count. The index is looked up again
                // because Remove takes a position, not a name.
                for (int i = 1; i <= activity.UserProperties.Count; i++)
                {
                    if (activity.UserProperties[i].Name == "a4a_id")
                    {
                        index = i;
                        break;
                    }
                }

                // Removing and then adding the property replaces the old id with the returned one.
                activity.UserProperties.Remove(index);

                activity.UserProperties.Add("a4a_id", OlUserPropertyType.olText).Value = newId.ToString();
            }
            else
            {
                obj.Id = Guid.Empty;

                // Unlike the update branch, any APIType other than 1 goes to apiHelper here.
                Guid newId = _oConfigurationItem.APIType == 1 ? kapiHelper.CreateActivityFromEmail(obj) : apiHelper.CreateActivity(obj).Id;

                activity.UserProperties.Add("a4a_id", OlUserPropertyType.olText).Value = newId.ToString();
            }
        }

        /// <summary>
        /// The checks run in a fixed order: initialization, then license, then login for the
        /// configured API. The method returns true at once when the helper is already logged in,
        /// and also returns true without logging in when APIType is neither 0 nor 1. The loader is
        /// closed on both the success path and the failure path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool PerformInitializeAndLoginCheck()
        {
            if (!IsProgramInitialized)
            {
                MessageBox.Show(GetTrn("MMOL_REALSFIRSTCONFIG"), GetTrn("MMOLT_INFORMATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            if (!Globals.ThisAddIn.IsLicenseValid())
                return false;

            if (this._oConfigurationItem.APIType == 0)
            {
                if (apiHelper.IsLoggedIn)
                    return true;

                ShowLoader();

                try
                {
                    // The stored password is encrypted and is decrypted with SimpleAES on each
                    // login attempt.
                    apiHelper.Login(this._oConfigurationItem.UserName, new SimpleAES().Decrypt(this._oConfigurationItem.Password), this._oConfigurationItem.WebApiUrl, this._oConfigurationItem.DatabaseName);

                    // A login that returns without throwing but leaves IsLoggedIn false is turned
                    // into an exception, so both kinds of failure reach the same message box.
                    if (!apiHelper.IsLoggedIn)
                        throw new System.Exception(GetTrn("MMOL_LOGINFAILED"));
                }
                catch (System.Exception x)
                {
                    CloseLoader();

                    MessageBox.Show(x.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                CloseLoader();
            }
            else if (this._oConfigurationItem.APIType == 1)
            {
                if (kapiHelper.IsLoggedIn)
                    return true;

                ShowLoader();

                try
                {
                    kapiHelper.Login(this._oConfigurationItem.UserName, new SimpleAES().Decrypt(this._oConfigurationItem.Password), this._oConfigurationItem.WebApiUrl, this._oConfigurationItem.DatabaseName);

                    // Same conversion as the other API branch: a silent login failure becomes an
                    // exception.
                    if (!kapiHelper.IsLoggedIn)
                        throw new System.Exception(GetTrn("MMOL_LOGINFAILED"));
                }
                catch (System.Exception x)
                {
                    CloseLoader();

                    MessageBox.Show(x.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                CloseLoader();
            }

            return true;
        }

        /// <summary>
        /// Only the first selected explorer item is considered. Selection is 1-based, so an empty
        /// selection throws, and the catch below reports it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateActivityFromTaskInAct(IRibbonControl control)
        {
            object task;
            TaskItem taskItem;

            try
            {
                if (!PerformInitializeAndLoginCheck())
                    return;

                task = Globals.ThisAddIn.Application.ActiveExplorer().Selection[1];

                if (task is TaskItem)
                {
                    taskItem = task as TaskItem;

                    SendTaskItemToAct(taskItem);
                }
                else
                {
                    MessageBox.Show(GetTrn("MMOL_PLSSELECTCONTACT"), GetTrn("MMOLT_INFORMATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(GetTrn("MMOL_SOMETHINGWRONG") + " " + e.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendAndLinkEmailToAct(IRibbonControl control)
        {
            MailItem mailItem;

            try
            {

                if (!PerformInitializeAndLoginCheck())
                    return;

                // If the ribbon context is not an Inspector, this dereference throws and the outer
                // catch shows the error.
                mailItem = (control.Context as Inspector).CurrentItem as MailItem;

                Act4Outlook.OutlookPlugin.SendToActForm sendToACTForm = new Act4Outlook.OutlookPlugin.SendToActForm();
                sendToACTForm.TopMost = true;
                sendToACTForm.IsSendAndLink = true;
                sendToACTForm.IsImportingMail = true;
                sendToACTForm.OutlookApp = Globals.ThisAddIn.Application;

                sendToACTForm.lstRecipients = GetRecipients(mailItem);

                // The configuration item travels to the dialog through its Tag.
                sendToACTForm.Tag = _oConfigurationItem;

                // These five entries are added in a fixed order so that HistoryRecordType 0–4
                // selects the matching entry by index. For example, a value of 2 picks the third
                // entry, and a value outside 0–4 leaves nothing selected.
                sendToACTForm.cboHistoryType.Items.Add(GetTrn("ART_ACTIVITYRECORD"));
                sendToACTForm.cboHistoryType.Items.Add(GetTrn("HIS_MANUALLYRECORD"));
                sendToACTForm.cboHistoryType.Items.Add(GetTrn("MMOLL_ONLYSEND"));
                sendToACTForm.cboHistoryType.Items.Add(GetTrn("HIS_RECORDTYPE4"));
                sendToACTForm.cboHistoryType.Items.Add(GetTrn("HIS_RECORDTYPE5"));

                int recordType = (int)this._oConfigurationItem.HistoryRecordType;
                if (recordType >= 0 && recordType <= 4)
                    sendToACTForm.cboHistoryType.SelectedIndex = recordType;

                sendToACTForm.SelectedRecords = new List<object>() { mailItem };

                var dlrRes = sendToACTForm.ShowDialog();

                if (dlrRes == DialogResult.OK)
                {
                    // The static flag is set before Send runs. The cast to _MailItem picks the
                    // Send method, because MailItem exposes both a Send method and a Send event
                    // under the same name.
                    ThisAddIn.bSendingManually = true;
                    ((_MailItem)mailItem).Send();
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(GetTrn("MMOL_SOMETHINGWRONG") + " " + e.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// For an SMTP sender, the sender address is returned as it is. Otherwise the sender name
        /// is resolved through the MAPI namespace to an Exchange user's primary SMTP address. Any
        /// exception, including a null from GetExchangeUser for a non-Exchange entry, gives an
        /// empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetSMTPAddress(MailItem mi)
        {
            try
            {
                string address = "";

                Microsoft.Office.Interop.Outlook.NameSpace nsp = Globals.ThisAddIn.Application.GetNamespace("MAPI");

                if (mi.SenderEmailType == "SMTP")
                {
                    address = mi.SenderEmailAddress;
                }
                else
                {
                    address = nsp.CreateRecipient(mi.SenderName).AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                }

                return address;
            }
            catch { }

            return "";
        }
    }
}
