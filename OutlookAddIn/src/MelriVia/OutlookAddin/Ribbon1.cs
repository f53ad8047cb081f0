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
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendActivityItemToAct(AppointmentItem activity)
        {
            ActivityApiObject obj = new ActivityApiObject();

            UserProperties props = activity.UserProperties;

            var an = Guid.Empty;

            obj.StartDate = activity.Start;
            obj.EndDate = activity.End;
            obj.Subject = activity.Subject;
            obj.AllDayEvent = activity.AllDayEvent;
            obj.Body = activity.Body;
            obj.ActivityType = f7H9EslQd3.ActivityType;

            if (f7H9EslQd3.PortalType == 0)
                obj.ScheduleFor = nKf9FVdka7.GetonCurrentUserContactName();

            if (f7H9EslQd3.PortalType == 1)
                obj.ScheduleFor = sPF9R6Xtfd.GetonCurrentUserContactName();

            if (activity.Sensitivity == OlSensitivity.olPrivate || activity.Sensitivity == OlSensitivity.olConfidential)
                obj.IsPrivate = true;

            obj.OfferId = activity.Location;

            if (activity.Recipients != null)
            {
                foreach (Recipient contact in activity.Recipients)
                {
                    obj.Recipients.Add(contact.Address);
                }
            }

            foreach (UserProperty p in props)
            {
                if (p.Name == "a4a_id")
                {
                    try
                    {
                        an = Guid.Parse((string)p.Value);
                    }
                    catch { }

                    break;
                }
            }

            if (an != Guid.Empty)
            {
                obj.Id = an;

                var newId = Guid.Empty;

                if (f7H9EslQd3.PortalType == 0)
                    newId = nKf9FVdka7.AddActivity(obj).Id;

                if (f7H9EslQd3.PortalType == 1)
                    newId = sPF9R6Xtfd.CreateActivityFromEmail(obj);

                int index = 0;
                for (int i = 1; i <= activity.UserProperties.Count; i++)
                {
                    if (activity.UserProperties[i].Name == "a4a_id")
                    {
                        index = i;
                        break;
                    }
                }

                activity.UserProperties.Remove(index);

                activity.UserProperties.Add("a4a_id", OlUserPropertyType.olText).Value = newId.ToString();
            }
            else
            {
                obj.Id = Guid.Empty;

                Guid newId = f7H9EslQd3.PortalType == 1 ? sPF9R6Xtfd.CreateActivityFromEmail(obj) : ((Activity)nKf9FVdka7.AddActivity(obj)).Id;

                activity.UserProperties.Add("a4a_id", OlUserPropertyType.olText).Value = newId.ToString();
            }
        }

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

            if (this.f7H9EslQd3.PortalType == 0)
            {
                if (nKf9FVdka7.IsAuthenticated)
                    return true;

                ShowLoader();

                try
                {
                    nKf9FVdka7.Login(this.f7H9EslQd3.UserName, new SimpleAES().Decrypt(this.f7H9EslQd3.Password), this.f7H9EslQd3.WebApiUrl, this.f7H9EslQd3.OrganizationName);

                    if (!nKf9FVdka7.IsLoggedIn)
                        throw new System.Exception(GetTrn("MMOL_LOGINFAILED"));
                }
                catch (System.Exception x)
                {
                    CloseLoader();

                    MessageBox.Show(x.GetException(), scg9c6RwS3, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                CloseLoader();
            }
            else if (this.f7H9EslQd3.PortalType == 1)
            {
                if (sPF9R6Xtfd.IsAuthenticated)
                    return true;

                ShowLoader();

                try
                {
                    sPF9R6Xtfd.Login(this.f7H9EslQd3.UserName, new SimpleAES().Decrypt(this.f7H9EslQd3.Password), this.f7H9EslQd3.WebApiUrl, this.f7H9EslQd3.OrganizationName);

                    if (!sPF9R6Xtfd.IsLoggedIn)
                        throw new System.Exception(GetTrn("MMOL_LOGINFAILED"));
                }
                catch (System.Exception x)
                {
                    CloseLoader();

                    MessageBox.Show(x.GetException(), scg9c6RwS3, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                CloseLoader();
            }

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateActivityFromTaskInAct(IRibbonControl control)
        {
            object task;
            TaskItem mailItem;

            try
            {
                if (!PerformInitializeAndLoginCheck())
                    return;

                task = Globals.ThisAddIn.Application.ActiveExplorer().Selection[1];

                if (task is TaskItem)
                {
                    mailItem = task as TaskItem;

                    SendTaskItemToAct(mailItem);
                }
                else
                {
                    MessageBox.Show(GetTrn("MMOL_PLSSELECTCONTACT"), GetTrn("MMOLT_INFORMATION"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(GetTrn("MMOL_SOMETHINGWRONG") + " " + e.GetException(), scg9c6RwS3, MessageBoxButtons.OK, MessageBoxIcon.Error);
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

                mailItem = (control.Context as Inspector).CurrentItem as MailItem;

                Act4Outlook.OutlookPlugin.SendToActForm sendToACTForm = new Act4Outlook.OutlookPlugin.SendToActForm();
                sendToACTForm.TopMost = true;
                sendToACTForm.IsSendAndLink = true;
                sendToACTForm.IsImportingMail = true;
                sendToACTForm.OutlookApp = Globals.ThisAddIn.Application;

                sendToACTForm.lstRecipients = GetRecipients(mailItem);

                sendToACTForm.Tag = f7H9EslQd3;

                sendToACTForm.cboHistoryType.Items.Add(GetTrn("ART_ACTIVITYRECORD"));
                sendToACTForm.cboHistoryType.Items.Add(GetTrn("HIS_MANUALLYRECORD"));
                sendToACTForm.cboHistoryType.Items.Add(GetTrn("MMOLL_ONLYSEND"));
                sendToACTForm.cboHistoryType.Items.Add(GetTrn("HIS_RECORDTYPE4"));
                sendToACTForm.cboHistoryType.Items.Add(GetTrn("HIS_RECORDTYPE5"));

                int recordType = (int)this.f7H9EslQd3.ActivityAddition;
                if (recordType >= 0 && recordType <= 4)
                    sendToACTForm.cboHistoryType.SelectedIndex = recordType;

                sendToACTForm.SelectedRecords = new List<object>() { mailItem };

                var dlrRes = sendToACTForm.ShowDialog();

                if (dlrRes == DialogResult.OK)
                {
                    ThisAddIn.bSendingManually = true;
                    ((_MailItem)mailItem).Send();
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(GetTrn("MMOL_SOMETHINGWRONG") + " " + e.GetException(), scg9c6RwS3, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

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
