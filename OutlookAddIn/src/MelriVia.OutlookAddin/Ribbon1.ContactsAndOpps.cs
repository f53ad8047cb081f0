/*
 * Ribbon button handlers that turn the sender of a mail into a contact action, plus helpers that
 * open and close modal progress forms. Each handler first passes PerformInitializeAndLoginCheck,
 * takes a mail item from the explorer selection or the open inspector, and resolves the sender's
 * SMTP address with OutlookHelper. It then searches for matching contacts through apiHelper or
 * kapiHelper, picked by the shared _oConfigurationItem.APIType. Depending on the result it shows
 * an opportunity or contact form, or opens the contact page in the browser. The two browser
 * handlers also rewrite the shared ActUrl setting in place.
 */
using DevExpress.XtraRichEdit;
using System;
using System.Windows.Forms;
using MelriVia.Config;
using MelriVia.Shared;
using MelriVia.Log;
using System.Linq;
using System.Collections.Generic;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using Act4Outlook.OutlookAddin;
using Newtonsoft.Json;
using System.Resources;
using MelriVia.Lic;
using Microsoft.Office.Tools;
using Microsoft.Office.Core;
using MelriVia.OutlookAddin.Forms;
using MelriVia.OutlookAddin.Classes;
using Act4Outlook.Shared;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Web;

namespace MelriVia.OutlookAddin
{
    public partial class Ribbon1 : Office.IRibbonExtensibility
    {
        #region Ribbon Initialize
        /// <summary>
        /// Creates an opportunity from the first selected mail in the active explorer. The dialog
        /// receives both helpers, the API type, the matched contact ids, the subject and the mail
        /// item itself.
        /// </summary>
        public void CreateOppInAct(Office.IRibbonControl control)
        {
            Outlook.Selection selection = null;
            Outlook.MailItem msg = null;

            // Checked before the try, so an unready add-in only shows a notice and never reaches
            // the COM release in finally.
            if (!IsProgramInitialized)
            {
                MessageBox.Show("Please Login First!", Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                
                return;
            }

            try
            {
                if (!PerformInitializeAndLoginCheck()) return;

                selection = ThisAddIn.outlookInstance.ActiveExplorer().Selection;
                // Outlook collections are 1-based, so index 1 is the first selected item; a
                // non-mail item gives null here.
                msg = selection[1] as Outlook.MailItem;

                string subject = msg.Subject;
                var contactEmail = OutlookHelper.GetSMTPAddress(msg);

                List<Guid> oppIdList = null;
                // APIType 0 uses apiHelper and 1 uses kapiHelper; any other value leaves oppIdList
                // null, which the check below treats as no contact found.
                if (_oConfigurationItem.APIType == 0)
                    oppIdList = apiHelper.LookupContactListByEmails(new List<string>() { contactEmail }, _oConfigurationItem.AttachToUsers, _oConfigurationItem.ActExclusionField, _oConfigurationItem.ActExclusionValue);
                else if (_oConfigurationItem.APIType == 1)
                    oppIdList = kapiHelper.LookupContactListByEmails(new List<string>() { contactEmail }, _oConfigurationItem.AttachToUsers, _oConfigurationItem.ActExclusionField, _oConfigurationItem.ActExclusionValue);

                // A null or empty list stops here, so the form is only opened with at least one
                // matched contact id.
                if (oppIdList == null || oppIdList.Count == 0)
                {
                    MessageBox.Show("不存在该邮箱相应的姓名在ACT!\n该邮箱:" + contactEmail, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                    return;
                }

                using (MelriVia.OutlookAddin.Forms.CreateOppForm newOpp = new MelriVia.OutlookAddin.Forms.CreateOppForm()
                {
                    Act = apiHelper,
                    Kapi = kapiHelper,
                    ApiType = _oConfigurationItem.APIType,
                    SelectedContacts = oppIdList,
                    Config = _oConfigurationItem,
                    Subject = subject,
                    MailItem = msg
                })
                {
                    // ShowDialog blocks until the form closes; the using block then disposes it
                    // before finally releases the COM objects.
                    newOpp.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance.Log(ex.ToString(), LogLevel.Error);

                MessageBox.Show(ex.ToString(), Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // The mail item is released before the selection it came from; both stay null if
                // the method returned before fetching them.
                if (msg != null) Marshal.ReleaseComObject(msg);
                if (selection != null) Marshal.ReleaseComObject(selection);
            }
        }

        /// <summary>
        /// Opens the create-contact form for the sender of either the inspector's current mail or
        /// the first selected mail, depending on which ribbon control fired.
        /// </summary>
        public void CreateContactInAct(Office.IRibbonControl control)
        {
            Outlook.Inspector inspector = null;
            Outlook.MailItem msg = null;
            string contactEmail = string.Empty;
            List<Guid> result = null;

            try
            {
                if (!PerformInitializeAndLoginCheck()) return;

                inspector = control.Context as Outlook.Inspector;
                // The control id decides where the mail comes from: "AddContact" reads the
                // inspector and "OpenContactOnEmail" reads the explorer selection.
                if (control.Id == "AddContact")
                    msg = inspector.CurrentItem as Outlook.MailItem;
                else if (control.Id == "OpenContactOnEmail")
                    msg = ThisAddIn.outlookInstance.ActiveExplorer().Selection[1] as Outlook.MailItem;
                contactEmail = OutlookHelper.GetSMTPAddress(msg);

                // The lookup is called with true where CreateOppInAct passes the configured
                // AttachToUsers value.
                if (_oConfigurationItem.APIType == 0)
                    result = apiHelper.LookupContactListByEmails(new List<string>() { contactEmail }, true, _oConfigurationItem.ActExclusionField, _oConfigurationItem.ActExclusionValue);
                else if (_oConfigurationItem.APIType == 1)
                    result = kapiHelper.LookupContactListByEmails(new List<string>() { contactEmail }, true, _oConfigurationItem.ActExclusionField, _oConfigurationItem.ActExclusionValue);

                // On a null result the lifted comparison is false, so the question is skipped and
                // the form opens directly.
                if (result?.Count > 0)
                {
                    _logger.Log($"打开联系人 被本地{contactEmail}");
                    // Only a Yes answer continues to the form below; any other answer ends the
                    // handler.
                    if (MessageBox.Show($"存在 {contactEmail} 的联系人_是否打开()", Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                        return;
                }

                _logger.Log("创建联系人");

                // The form is shown modeless with Show, so this method returns while the form
                // stays open.
                Act4Outlook.OutlookPlugin.CreateContactForm contactForm = new Act4Outlook.OutlookPlugin.CreateContactForm(_oConfigurationItem);
                contactForm.conf_Item = _oConfigurationItem;
                contactForm.ContactEmailAddress = contactEmail;
                contactForm.ContactName = msg.SenderName;
                contactForm.Show();
            }
            catch (Exception ex)
            {

                MessageBox.Show($"ERROR: \n{ex.ToString()}", Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return;
        }

        /// <summary>
        /// Opens the contact's detail page in the default browser for the first selected mail,
        /// after confirming the address matches at least one contact.
        /// </summary>
        public void GoToContact(Office.IRibbonControl control)
        {
            try
            {
                if (!PerformInitializeAndLoginCheck()) return;

                var sel = ThisAddIn.outlookInstance.ActiveExplorer().Selection;
                //Retrieves sender Email from email selected in preview pane
                string contactEmail = String.Empty;

                // An empty selection or a non-mail item ends the method without any message.
                if (sel.Count <= 0) return;
                var selectedItem = sel[1];

                if (!(selectedItem is Outlook.MailItem)) return;

                contactEmail = OutlookHelper.GetSMTPAddress(selectedItem as Outlook.MailItem);
                // Only APIType 1 goes through kapiHelper, taking the list count, or 0 when the
                // list is null; every other value asks apiHelper for a count directly.
                int cnt = _oConfigurationItem.APIType == 1 ? kapiHelper.LookupContactListByEmails(new List<string>() { contactEmail }, true, _oConfigurationItem.ActExclusionField, _oConfigurationItem.ActExclusionValue)?.Count ?? 0
                    : apiHelper.LookupContactCountBy(contactEmail, true, _oConfigurationItem.ActExclusionField, _oConfigurationItem.ActExclusionValue);

                if (cnt == 0)
                {
                    MessageBox.Show($"查找联系人失败  \n没有找到邮箱对应的联系人: {contactEmail} ", TitleErr, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!_oConfigurationItem.ActUrl.ToLower().StartsWith("http://") && !_oConfigurationItem.ActUrl.ToLower().StartsWith("https://"))
                    _oConfigurationItem.ActUrl = "http://" + _oConfigurationItem.ActUrl;
                if (!_oConfigurationItem.ActUrl.EndsWith("/"))
                    _oConfigurationItem.ActUrl = _oConfigurationItem.ActUrl + "/";

                Process.Start(_oConfigurationItem.ActUrl + "Contact/Detail?email=" + HttpUtility.UrlEncode(contactEmail));
            }
            catch (Exception ex)
            {
                MessageBox.Show($"ERROR: \n{ex}", Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Same contact lookup and browser launch as GoToContact, but the mail can also come from
        /// an open inspector.
        /// </summary>
        public void GoToContactFromEmail(Office.IRibbonControl control)
        {
            Outlook.Inspector inspector = null;
            Outlook.MailItem msg = null;

            //Opens contact in ACT! of current selected email in preview pane
            try
            {
                if (!PerformInitializeAndLoginCheck()) return;
                

                string contactEmail = null;

                inspector = control.Context as Outlook.Inspector;
                // "AddContact" and "OpenContactOnEmailMenu" both read the inspector's current
                // item, and "OpenContactOnEmail" reads the explorer selection; for any other id
                // msg stays null when the address is resolved.
                if (control.Id == "AddContact")
                    msg = inspector.CurrentItem as Outlook.MailItem;

                if (control.Id == "OpenContactOnEmailMenu")
                {
                    msg = inspector.CurrentItem as Outlook.MailItem;
                }
                else if (control.Id == "OpenContactOnEmail")
                {
                    msg = ThisAddIn.outlookInstance.ActiveExplorer().Selection[1] as Outlook.MailItem;
                }
                contactEmail = OutlookHelper.GetSMTPAddress(msg);

                // Same rule as GoToContact: APIType 1 counts kapiHelper's list, with null counting
                // as 0, and any other value uses apiHelper's count.
                if ((_oConfigurationItem.APIType == 1 ? kapiHelper.LookupContactListByEmails(new List<string>() { contactEmail }, true, _oConfigurationItem.ActExclusionField, _oConfigurationItem.ActExclusionValue)?.Count ?? 0
                    : apiHelper.LookupContactCountBy(contactEmail, true, _oConfigurationItem.ActExclusionField, _oConfigurationItem.ActExclusionValue)) == 0)
                {
                    MessageBox.Show($"查找联系人失败  \n没有找到邮箱对应的联系人: {contactEmail} ", TitleErr, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Repeats the in-place ActUrl normalisation so this entry point also builds
                // "base/Contact/Detail?email=...".
                if (!_oConfigurationItem.ActUrl.ToLower().StartsWith("http://") && !_oConfigurationItem.ActUrl.ToLower().StartsWith("https://"))
                    _oConfigurationItem.ActUrl = "http://" + _oConfigurationItem.ActUrl;
                if (!_oConfigurationItem.ActUrl.EndsWith("/"))
                    _oConfigurationItem.ActUrl = _oConfigurationItem.ActUrl + "/";

                Process.Start(_oConfigurationItem.ActUrl + "Contact/Detail?email=" + HttpUtility.UrlEncode(contactEmail));
            }
            catch (Exception ex)
            {
                MessageBox.Show($"ERROR: \n{ex}", Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }
        #endregion

        #region User Controls

        /// <summary>
        /// Closes and disposes the loader created by RunLoaderForm; frmProgress must already hold a
        /// form.
        /// </summary>
        private void CloseLoaderForm()
        {
            this.frmProgress.Close();
            this.frmProgress.Dispose();
        }

        private void RunLoaderForm()
        {
            // A new LoaderForm replaces frmProgress each time, so CloseLoaderForm always acts on
            // the latest one.
            this.frmProgress = new LoaderForm();
            // loaderShown is only set once the form has actually appeared on screen.
            this.frmProgress.Shown += (s, e) => this.loaderShown = true;
            // The calling thread stays inside ShowDialog until the form is closed.
            this.frmProgress.ShowDialog();
        }

        /// <summary>
        /// Counterpart of TaskLoop: closes and disposes the current quick-attach progress form.
        /// </summary>
        private void CloseQuickAttachProgress()
        {
            this._pbarQuickAttach.Close();
            this._pbarQuickAttach.Dispose();
        }

        /// <summary>
        /// Shows a new QuickAttachProgress modally and sets progressShown once it is displayed; the
        /// call returns only after the form closes.
        /// </summary>
        private void TaskLoop()
        {
            this._pbarQuickAttach = new QuickAttachProgress();
            this._pbarQuickAttach.Shown += (s, e) => this.progressShown = true;
            this._pbarQuickAttach.ShowDialog();
        }

        #endregion
    }
}
