/*
 * Ribbon callbacks that take Outlook mail, contacts and tasks into an external activity and
 * contact store through apiHelper or kapiHelper and the add-in's forms. Each public handler first
 * calls PerformInitializeAndLoginCheck and stops when it returns false; it then reads the item or
 * selection from the ribbon control's Context, fills a form and shows it modeless. Exceptions are
 * caught inside each handler and shown in a message box titled with this.Title. SendTaskItemToAct
 * links a task to its remote activity by keeping the activity Id in a text user property named
 * Constants.Att4OutlookGuid, so a later send of the same task finds that link.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Office.Core;

using MelriVia.Shared;
using MelriVia.Config;

namespace MelriVia.OutlookAddin
{
    public partial class Ribbon1 : Microsoft.Office.Core.IRibbonExtensibility
    {
        /// <summary>
        /// Builds an ActivityApiObject from the task and passes it to apiHelper.CreateActivity.
        /// Whether the task already has the link property decides whether the stored Guid goes in
        /// as Id first. On both paths the returned activity's Id is written back into the property.
        /// </summary>
        private void SendTaskItemToAct(Microsoft.Office.Interop.Outlook.TaskItem activity)
        {
            MelriVia.Shared.ActivityApiObject l_objAct = new MelriVia.Shared.ActivityApiObject();
            Microsoft.Office.Interop.Outlook.UserProperties l_Properties = activity.UserProperties;
            System.Guid l_guidActivityGuid = System.Guid.Empty;

            // Start is now and end is five minutes later, both converted to UTC. For example,
            // 14:00 local gives a 14:00 to 14:05 span expressed in UTC. Timeless is set as well.
            l_objAct.StartTime = DateTime.Now.ToUniversalTime();
            l_objAct.EndTime = DateTime.Now.Add(TimeSpan.FromMinutes(5d)).ToUniversalTime();
            l_objAct.Subject = activity.Subject;
            l_objAct.Timeless = true;
            l_objAct.Alarm = false;
            l_objAct.ActivityType = "To-do";
            l_objAct.ScheduleFor = this.apiHelper.GetonCurrentUserContactName();
            l_objAct.Body = activity.Body;

            // Only Private and Confidential set the flag; Normal and Personal leave Private at its
            // default.
            if (activity.Sensitivity == Microsoft.Office.Interop.Outlook.OlSensitivity.olPrivate || activity.Sensitivity == Microsoft.Office.Interop.Outlook.OlSensitivity.olConfidential)
            {
                l_objAct.Private = true;
            }

            // Recipient addresses are copied as Outlook reports them, without lookup or
            // de-duplication.
            if (activity.Recipients != null)
            {
                foreach (Microsoft.Office.Interop.Outlook.Recipient rcp in activity.Recipients)
                {
                    l_objAct.Recipients.Add(rcp.Address);
                }
            }

            // Stops at the first property with the link name. Its value is parsed by the Guid
            // constructor, so it must hold a Guid-formatted string.
            foreach (Microsoft.Office.Interop.Outlook.UserProperty l_Property in l_Properties)
            {
                if (l_Property.Name == Constants.Att4OutlookGuid)
                {
                    l_guidActivityGuid = new System.Guid((string)l_Property.Value);
                    break;
                }
            }

            // The task has no link yet. A new activity is created, its Id is stored as a text
            // property, and the method returns.
            if (l_guidActivityGuid == System.Guid.Empty)
            {
                AWAI.Framework.Classes.Activity newAct = this.apiHelper.CreateActivity(l_objAct);
                activity.UserProperties.Add(Constants.Att4OutlookGuid, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText).Value = newAct.Id.ToString();
                return;
            }

            // The task is already linked. The stored Guid is passed as Id, and the Id of the
            // activity that comes back is kept.
            l_objAct.Id = l_guidActivityGuid;
            System.Guid l_guidNewActivity = this.apiHelper.CreateActivity(l_objAct).Id;
            int l_idxFound = 0;
            // Outlook collections are 1-based, so the index runs from 1 to Count inclusive. It
            // finds the slot of the link property so that it can be removed.
            for (int l_idxId = 1; l_idxId <= activity.UserProperties.Count; l_idxId++)
            {
                if (activity.UserProperties[l_idxId].Name == Constants.Att4OutlookGuid)
                {
                    l_idxFound = l_idxId;
                    break;
                }
            }

            // The old property is removed before the new one is added, so the task keeps a single
            // link property holding the latest Id.
            activity.UserProperties.Remove(l_idxFound);
            activity.UserProperties.Add(Constants.Att4OutlookGuid, Microsoft.Office.Interop.Outlook.OlUserPropertyType.olText).Value = l_guidNewActivity.ToString();
        }

        /// <summary>
        /// Opens CreateActivityForm prefilled from one mail item: the subject goes in as regarding
        /// and the body as details. The contacts are those found for the sender and recipient
        /// addresses.
        /// </summary>
        public void CreateActivityInAct(IRibbonControl control)
        {
            try
            {
                if (!this.PerformInitializeAndLoginCheck())
                {
                    return;
                }

                // The "as" cast yields null when Context is not an Inspector, as with an explorer
                // button.
                Microsoft.Office.Interop.Outlook.Inspector myInspector = control.Context as Microsoft.Office.Interop.Outlook.Inspector;

                Act4Outlook.OutlookPlugin.CreateActivityForm actFormCA = new Act4Outlook.OutlookPlugin.CreateActivityForm(this._oConfigurationItem);
                actFormCA.OutlookApp = Globals.ThisAddIn.Application;

                Microsoft.Office.Interop.Outlook.MailItem l_mailItem = null;
                // The button Id picks the source: the inspector's current item, or the first
                // selected item in the explorer, since Selection is 1-based. A non-mail item casts
                // to null.
                if (control.Id == "btnCreateActivityInspector")
                {
                    l_mailItem = myInspector.CurrentItem as Microsoft.Office.Interop.Outlook.MailItem;
                }
                else if (control.Id == "btnCreateActivityExplorer")
                {
                    l_mailItem = Globals.ThisAddIn.Application.ActiveExplorer().Selection[1] as Microsoft.Office.Interop.Outlook.MailItem;
                }

                actFormCA.InitialRegarding = l_mailItem.Subject;

                // The sender comes first if it is non-empty, followed by every recipient address;
                // duplicates stay in the list.
                List<string> lstEmailaddresses = new List<string>();

                string Sender = l_mailItem.SenderEmailAddress;
                if (!string.IsNullOrEmpty(Sender))
                {
                    lstEmailaddresses.Add(Sender);
                }

                foreach (Microsoft.Office.Interop.Outlook.Recipient Recipient in l_mailItem.Recipients)
                {
                    lstEmailaddresses.Add(Recipient.Address);
                }

                // An APIType of 0 uses apiHelper and fills SelectedContacts, and 1 uses kapiHelper
                // and fills SelectedContactsK. Any other value shows no form. Both calls pass
                // false along with the exclusion field and value from the configuration.
                if (this._oConfigurationItem.APIType == 0)
                {
                    List<AWAI.Framework.Classes.Contact> l_lstCont = this.apiHelper.LookupContactObjectsByEmails(lstEmailaddresses, false, this._oConfigurationItem.ActExclusionField, this._oConfigurationItem.ActExclusionValue);
                    actFormCA.SelectedContacts = l_lstCont;

                    actFormCA.txtDetails.Text = l_mailItem.Body;

                    if (!actFormCA.IsDisposed)
                    {
                        actFormCA.Show();
                    }
                }
                else if (this._oConfigurationItem.APIType == 1)
                {
                    List<AWAI.Framework.Classes.KAPI.MutableEntityExtended> l_lstCont = this.kapiHelper.LookupContactObjectsByEmails(lstEmailaddresses, false, this._oConfigurationItem.ActExclusionField, this._oConfigurationItem.ActExclusionValue);
                    actFormCA.SelectedContactsK = l_lstCont;

                    actFormCA.txtDetails.Text = l_mailItem.Body;

                    if (!actFormCA.IsDisposed)
                    {
                        actFormCA.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the login check onward ends up here, shown with its message
                // and the Hand icon.
                MessageBox.Show("An error occurred: " + ex.Message, this.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    
        /// <summary>
        /// Hands the whole current selection to SendToActForm in mail-import mode, with a fixed
        /// list of history types.
        /// </summary>
        public void SendEmailToAct(IRibbonControl control)
        {
            try
            {
                if (!this.PerformInitializeAndLoginCheck())
                {
                    return;
                }

                Microsoft.Office.Interop.Outlook.Selection l_currentSeletion = control.Context as Microsoft.Office.Interop.Outlook.Selection;
                Act4Outlook.OutlookPlugin.SendToActForm _frmSendToAct = new Act4Outlook.OutlookPlugin.SendToActForm();

                _frmSendToAct.config = this._oConfigurationItem;
                _frmSendToAct.CustomBottomMargin = true;
                _frmSendToAct.IsImportingMail = true;
                _frmSendToAct.OutlookApp = Globals.ThisAddIn.Application;
                // The history types are added in this fixed order: Call, Meeting, To-do, Personal
                // activity, E-mail.
                _frmSendToAct.cboHistoryType.Items.Add("Call");
                _frmSendToAct.cboHistoryType.Items.Add("Meeting");
                _frmSendToAct.cboHistoryType.Items.Add("To-do");
                _frmSendToAct.cboHistoryType.Items.Add("Personal activity");
                _frmSendToAct.cboHistoryType.Items.Add("E-mail");
                List<object> l_lstObjects = new List<object>();

                // Selection items are copied into a plain object list for the form's
                // SelectedRecords.
                foreach (object MailItem in l_currentSeletion)
                {
                    l_lstObjects.Add(MailItem);
                }

                _frmSendToAct.SelectedRecords = l_lstObjects;

                _frmSendToAct.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An error occurred: " + ex.Message, this.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Sends the mail open in the inspector directly. The static flag is set before Send so
        /// that code reading it during the send sees true; nothing here resets it.
        /// </summary>
        public void SendEmailWithoutAttaching(IRibbonControl control)
        {
            try
            {
                if (!this.PerformInitializeAndLoginCheck())
                {
                    return;
                }

                Microsoft.Office.Interop.Outlook.MailItem itemExchange = (control.Context as Microsoft.Office.Interop.Outlook.Inspector).CurrentItem as Microsoft.Office.Interop.Outlook.MailItem;

                ThisAddIn.bSendingManually = true;
                itemExchange.Send();
            }
            catch (Exception ex)
            {
                // A cancelled send is recognised by its exact message text and ends quietly,
                // without a message box.
                if (ex.Message == "The operation was cancelled.")
                {
                    return;
                }

                MessageBox.Show("An error occurred: " + ex.Message, this.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Before opening the form, asks whether to check the contact field mapping if that has not
        /// been done yet.
        /// </summary>
        public void SendContactToAct(IRibbonControl control)
        {
            try
            {
                if (!this.PerformInitializeAndLoginCheck())
                {
                    return;
                }

                // Answering Yes marks the mapping as checked and saves the configuration before
                // the mapping opens, so the prompt does not come back. Answering No leaves the
                // flag unset, so the next call asks again. The form opens after either answer.
                if (!this._oConfigurationItem.ContactMappingChecked)
                {
                    if (MessageBox.Show("The contact field mapping has not been checked yet. Do you want to open the mapping now?", this.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        this._oConfigurationItem.ContactMappingChecked = true;
                        this._oConfigManager.Save(this._oConfigurationItem);
                        this.OnMappingClicked(control);
                    }
                }

                Microsoft.Office.Interop.Outlook.Selection l_currentSeletion = control.Context as Microsoft.Office.Interop.Outlook.Selection;

                Act4Outlook.OutlookPlugin.SendToActForm _frmSendToAct = new Act4Outlook.OutlookPlugin.SendToActForm();
                // CreateObjectFromSelection also accepts a Context that is not a Selection, and
                // wraps it as a single record.
                _frmSendToAct.SelectedRecords = this.CreateObjectFromSelection(l_currentSeletion);
                _frmSendToAct.config = this._oConfigurationItem;

                _frmSendToAct.Show();
            }
            catch (Exception ex)
            {
                if (ex.Message == "The operation was cancelled.")
                {
                    return;
                }

                MessageBox.Show("An error occurred: " + ex.Message, this.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        #region Helpers

        /// <summary>
        /// Returns the items of a Selection, or a one-element list holding any other object,
        /// including null. An exception during enumeration is swallowed, and the items gathered up
        /// to that point are returned.
        /// </summary>
        private List<object> CreateObjectFromSelection(object s)
        {
            List<object> l_lstSelectedObjects = new List<object>();
            try
            {
                Microsoft.Office.Interop.Outlook.Selection l_enumSelection = s as Microsoft.Office.Interop.Outlook.Selection;
                if (l_enumSelection != null)
                {
                    foreach (object MailItem in l_enumSelection)
                    {
                        l_lstSelectedObjects.Add(MailItem);
                    }
                }
                else
                {
                    l_lstSelectedObjects.Add(s);
                }
            }
            catch
            {
            }
            return l_lstSelectedObjects;
        }
        #endregion

    }
}
