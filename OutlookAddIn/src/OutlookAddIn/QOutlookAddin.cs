using DevExpress.XtraRichEdit;
using System;
using System.Windows.Forms;
using AppMan = MelriVia.OutlookAddin.ThisAddIn;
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
        public void CreateOppInAct(Office.IRibbonControl control)
        {
            Outlook.Selection selection = null;
            Outlook.MailItem msg = null;

            if (!IsProgramInitialized)
            {
                MessageBox.Show("Please Login First!", scg9c6RwS3, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                
                return;
            }

            try
            {
                if (!PerformInitializeAndLoginCheck()) return;

                selection = AppMan.outlookInstance.ActiveExplorer().Selection;
                msg = selection[1] as Outlook.MailItem;

                string temp = msg.Subject;
                var contactEmail = GetContactEmail(msg);

                List<Guid> oppIdList = null;
                if (f7H9EslQd3.AppMode == 0)
                    oppIdList = nKf9FVdka7.LookupContactListByEmails(new List<string>() { contactEmail }, f7H9EslQd3.UseCompanyNameMatch, f7H9EslQd3.ApiPrivateKey, f7H9EslQd3.KeyID);
                else if (f7H9EslQd3.AppMode == 1)
                    oppIdList = sPF9R6Xtfd.LookupContactListByEmails(new List<string>() { contactEmail }, f7H9EslQd3.UseCompanyNameMatch, f7H9EslQd3.ApiPrivateKey, f7H9EslQd3.KeyID);

                if (oppIdList == null || oppIdList.Count == 0)
                {
                    MessageBox.Show("不存在该邮箱相应的姓名在ACT!\n该邮箱:" + contactEmail, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                    return;
                }

                using (MelriVia.OutlookAddin.Forms.CreateOppForm newOpp = new MelriVia.OutlookAddin.Forms.CreateOppForm()
                {
                    _api = nKf9FVdka7,
                    _kapi = sPF9R6Xtfd,
                    AppMode = f7H9EslQd3.AppMode,
                    SelectedContacts = oppIdList,
                    conf_item = f7H9EslQd3,
                    EmailSubject = temp,
                    MailItem = msg
                })
                {
                    newOpp.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance.Log(ex.ToString(), LogLevel.Error);

                MessageBox.Show(ex.ToString(), scg9c6RwS3, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                if (msg != null) Marshal.ReleaseComObject(msg);
                if (selection != null) Marshal.ReleaseComObject(selection);
            }
        }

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
                if (control.Id == "AddContact")
                    msg = inspector.CurrentItem as Outlook.MailItem;
                else if (control.Id == "OpenContactOnEmail")
                    msg = AppMan.outlookInstance.ActiveExplorer().Selection[1] as Outlook.MailItem;
                contactEmail = GetContactEmail(msg);

                if (f7H9EslQd3.AppMode == 0)
                    result = nKf9FVdka7.LookupContactListByEmails(new List<string>() { contactEmail }, true, f7H9EslQd3.ApiPrivateKey, f7H9EslQd3.KeyID);
                else if (f7H9EslQd3.AppMode == 1)
                    result = sPF9R6Xtfd.LookupContactListByEmails(new List<string>() { contactEmail }, true, f7H9EslQd3.ApiPrivateKey, f7H9EslQd3.KeyID);

                if (result?.Count > 0)
                {
                    UVT94jfT6q.Log($"打开联系人 被本地{contactEmail}");
                    if (MessageBox.Show($"存在 {contactEmail} 的联系人_是否打开()", scg9c6RwS3, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
                        return;
                }

                UVT94jfT6q.Log("创建联系人");

                Act4Outlook.OutlookPlugin.CreateContactForm ct = new Act4Outlook.OutlookPlugin.CreateContactForm(f7H9EslQd3);
                ct.conf_Item = f7H9EslQd3;
                ct.ContactEmailAddress = contactEmail;
                ct.ContactName = msg.SenderName;
                ct.Show();
            }
            catch (Exception ex)
            {

                MessageBox.Show($"ERROR: \n{ex.ToString()}", scg9c6RwS3, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            return;
        }

        public void GoToContact(Office.IRibbonControl control)
        {
            try
            {
                if (!PerformInitializeAndLoginCheck()) return;

                var sel = AppMan.outlookInstance.ActiveExplorer().Selection;
                //Retrieves sender Email from email selected in preview pane
                string contactEmail = String.Empty;

                if (sel.Count <= 0) return;
                var xx = sel[1];

                if (!(xx is Outlook.MailItem)) return;

                contactEmail = GetContactEmail(xx as Outlook.MailItem);
                int cnt = f7H9EslQd3.AppMode == 1 ? sPF9R6Xtfd.LookupContactListByEmails(new List<string>() { contactEmail }, true, f7H9EslQd3.ApiPrivateKey, f7H9EslQd3.KeyID)?.Count ?? 0
                    : nKf9FVdka7.LookupContactsByEmail(contactEmail, true, f7H9EslQd3.ApiPrivateKey, f7H9EslQd3.KeyID);

                if (cnt == 0)
                {
                    MessageBox.Show($"查找联系人失败  \n没有找到邮箱对应的联系人: {contactEmail} ", vCa9xD8FCN, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!f7H9EslQd3.ActUrl.ToLower().StartsWith("http://") && !f7H9EslQd3.ActUrl.ToLower().StartsWith("https://"))
                    f7H9EslQd3.ActUrl = "http://" + f7H9EslQd3.ActUrl;
                if (!f7H9EslQd3.ActUrl.EndsWith("/"))
                    f7H9EslQd3.ActUrl = f7H9EslQd3.ActUrl + "/";

                Process.Start(f7H9EslQd3.ActUrl + "Contact/Detail?email=" + HttpUtility.UrlEncode(contactEmail));
            }
            catch (Exception ex)
            {
                MessageBox.Show($"ERROR: \n{ex}", scg9c6RwS3, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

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
                if (control.Id == "AddContact")
                    msg = inspector.CurrentItem as Outlook.MailItem;

                if (control.Id == "OpenContactOnEmailMenu")
                {
                    msg = inspector.CurrentItem as Outlook.MailItem;
                }
                else if (control.Id == "OpenContactOnEmail")
                {
                    msg = AppMan.outlookInstance.ActiveExplorer().Selection[1] as Outlook.MailItem;
                }
                contactEmail = (string)GetContactEmail(msg);

                if ((f7H9EslQd3.AppMode == 1 ? sPF9R6Xtfd.LookupContactListByEmails(new List<string>() { contactEmail }, true, f7H9EslQd3.ApiPrivateKey, f7H9EslQd3.KeyID)?.Count ?? 0
                    : nKf9FVdka7.LookupContactsByEmail(contactEmail, true, f7H9EslQd3.ApiPrivateKey, f7H9EslQd3.KeyID)) == 0)
                {
                    MessageBox.Show($"查找联系人失败  \n没有找到邮箱对应的联系人: {contactEmail} ", vCa9xD8FCN, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!f7H9EslQd3.ActUrl.ToLower().StartsWith("http://") && !f7H9EslQd3.ActUrl.ToLower().StartsWith("https://"))
                    f7H9EslQd3.ActUrl = "http://" + f7H9EslQd3.ActUrl;
                if (!f7H9EslQd3.ActUrl.EndsWith("/"))
                    f7H9EslQd3.ActUrl = f7H9EslQd3.ActUrl + "/";

                Process.Start(f7H9EslQd3.ActUrl + "Contact/Detail?email=" + HttpUtility.UrlEncode(contactEmail));
            }
            catch (Exception ex)
            {
                MessageBox.Show($"ERROR: \n{ex}", scg9c6RwS3, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }
        #endregion

        #region User Controls

        private void CloseLoaderForm()
        {
            this.NbZ9Ci6RJJ.Close();
            this.NbZ9Ci6RJJ.Dispose();
        }

        private void RunLoaderForm()
        {
            this.NbZ9Ci6RJJ = new LoaderForm();
            this.NbZ9Ci6RJJ.Shown += (s, e) => this.loaderShown = true;
            this.NbZ9Ci6RJJ.ShowDialog();
        }

        private void CloseQuickAttachProgress()
        {
            this.z9H9tY0DDp.Close();
            this.z9H9tY0DDp.Dispose();
        }

        private void TaskLoop()
        {
            this.z9H9tY0DDp = new QuickAttachProgress();
            this.z9H9tY0DDp.Shown += (s, e) => this.progressShown = true;
            this.z9H9tY0DDp.ShowDialog();
        }

        #endregion
    }
}
