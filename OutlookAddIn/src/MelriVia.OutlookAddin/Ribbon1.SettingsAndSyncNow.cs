using Act4Outlook.OutlookAddin.Forms;
using Act4Outlook.OutlookPlugin;
using Act4Outlook.Shared;
using MelriVia.Config;
using MelriVia.OutlookAddin.Classes;
using DevExpress.XtraEditors;
using Microsoft.Office.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MelriVia.OutlookAddin
{
    public partial class Ribbon1 : IRibbonExtensibility
    {
        public void OnSettingsClicked(IRibbonControl control)
        {
            try
            {
                if (IsProgramInitialized == false)
                {
                    MelriVia.Lang.LangManager.ShowMsgBox("Config.LoadError", GlobalStrings.RADT_ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                SettingsForm settingsForm = new SettingsForm();

                Microsoft.Office.Interop.Outlook.Accounts accounts = Globals.ThisAddIn.Application.Session.Accounts;
                {
                    if (accounts != null)
                        foreach (Microsoft.Office.Interop.Outlook.Account account in accounts)
                        {
                            var name = account.DisplayName;

                            if (String.IsNullOrWhiteSpace(name))
                                continue;

                            settingsForm.cklbAccounts.Items.Add(name);
                        }
                    accounts = null;
                }
                if (f7H9EslQd3 != null)
                {
                    for (int i = 0; i < settingsForm.cklbAccounts.Items.Count; i++)
                    {
                        string val = settingsForm.cklbAccounts.Items[i].ToString();
                        if (f7H9EslQd3.AccountsToIgnore.Contains(val))
                            settingsForm.cklbAccounts.SetItemChecked(i, true);
                    }
                    if (f7H9EslQd3.AccountSelection == 0)
                    {
                        settingsForm.cbSelectAll.Checked = true;
                    }
                    settingsForm.txtDefaultAct4Url.Text = f7H9EslQd3.SubscriptionUrl;
                    settingsForm.Act4ServiceUrl.Text = f7H9EslQd3.Act4ServiceUrl;
                    settingsForm.Act4Uid.Text = f7H9EslQd3.Act4Uid;
                    settingsForm.Act4Pwd.Text = new SimpleAES().DecryptString(f7H9EslQd3.Password);
                    settingsForm.chkStoreEmail.Checked = f7H9EslQd3.StoreEmail;
                    settingsForm.ckbAttachIncoming.Checked = f7H9EslQd3.AlwaysAttachIncoming;
                    settingsForm.ckbSaveHtml.Checked = f7H9EslQd3.StoreHTML;
                    settingsForm.ckbStoreAttachments.Checked = f7H9EslQd3.StoreAttachments;
                    settingsForm.ckbAttachAllSent.Checked = f7H9EslQd3.AlwaysAttachSent;
                    settingsForm.ckbLinkHistoryToCompany.Checked = f7H9EslQd3.LinkHistoryToCompany;
                    settingsForm.ckbLinkHistoryToOpp.Checked = f7H9EslQd3.LinkHistoryToOpp;
                    settingsForm.cbHistoryType.Items.Add("Activity");
                    settingsForm.cbHistoryType.Items.Add("OutlookActivity");
                    settingsForm.cbHistoryType.Items.Add("SalesActivity");
                    settingsForm.cbHistoryType.Items.Add("Standard");
                    settingsForm.cbHistoryType.Items.Add("TimedActivity");
                    if (f7H9EslQd3.HistoryType == HistoryRecordType.Activity)
                        settingsForm.cbHistoryType.SelectedIndex = (int)HistoryRecordType.Activity;
                    else if (f7H9EslQd3.HistoryType == HistoryRecordType.OutlookActivity)
                        settingsForm.cbHistoryType.SelectedIndex = (int)HistoryRecordType.OutlookActivity;
                    else if (f7H9EslQd3.HistoryType == HistoryRecordType.SalesActivity)
                        settingsForm.cbHistoryType.SelectedIndex = (int)HistoryRecordType.SalesActivity;
                    else if (f7H9EslQd3.HistoryType == HistoryRecordType.Standard)
                        settingsForm.cbHistoryType.SelectedIndex = (int)HistoryRecordType.Standard;
                    else if (f7H9EslQd3.HistoryType == HistoryRecordType.TimedActivity)
                        settingsForm.cbHistoryType.SelectedIndex = (int)HistoryRecordType.TimedActivity;
                    foreach (var item in f7H9EslQd3.DomainsToIgnore)
                    {
                        settingsForm.lbIgnoreList.Items.Add(item.ToString());
                    }
                }

                if (settingsForm.ShowDialog() == DialogResult.OK)
                {
                    f7H9EslQd3.SubscriptionUrl = settingsForm.txtDefaultAct4Url.Text;
                    f7H9EslQd3.Act4Uid = settingsForm.Act4Uid.Text;
                    f7H9EslQd3.Password = new SimpleAES().EncryptString(settingsForm.Act4Pwd.Text);
                    f7H9EslQd3.StoreEmail = settingsForm.chkStoreEmail.Checked;
                    f7H9EslQd3.DomainsToIgnore = new List<string>();
                    f7H9EslQd3.AlwaysAttachIncoming = settingsForm.ckbAttachIncoming.Checked;
                    f7H9EslQd3.StoreHTML = settingsForm.ckbSaveHtml.Checked;
                    f7H9EslQd3.StoreAttachments = settingsForm.ckbStoreAttachments.Checked;
                    f7H9EslQd3.AlwaysAttachSent = settingsForm.ckbAttachAllSent.Checked;
                    f7H9EslQd3.LinkHistoryToCompany = settingsForm.ckbLinkHistoryToCompany.Checked;
                    f7H9EslQd3.LinkHistoryToOpp = settingsForm.ckbLinkHistoryToOpp.Checked;
                    f7H9EslQd3.Act4ServiceUrl = settingsForm.Act4ServiceUrl.Text;
                    if (settingsForm.cbSelectAll.Checked)
                        f7H9EslQd3.AccountSelection = 0;
                    else
                        f7H9EslQd3.AccountSelection = 1;
                    {
                        foreach (var item in settingsForm.lbIgnoreList.Items)
                        {
                            f7H9EslQd3.DomainsToIgnore.Add(item.ToString());
                        }
                        if (settingsForm.cbHistoryType.SelectedIndex == (int)HistoryRecordType.Activity)
                            f7H9EslQd3.HistoryType = HistoryRecordType.Activity;
                        else if (settingsForm.cbHistoryType.SelectedIndex == (int)HistoryRecordType.OutlookActivity)
                            f7H9EslQd3.HistoryType = HistoryRecordType.OutlookActivity;
                        else if (settingsForm.cbHistoryType.SelectedIndex == (int)HistoryRecordType.SalesActivity)
                            f7H9EslQd3.HistoryType = HistoryRecordType.SalesActivity;
                        else if (settingsForm.cbHistoryType.SelectedIndex == (int)HistoryRecordType.Standard)
                            f7H9EslQd3.HistoryType = HistoryRecordType.Standard;
                        else if (settingsForm.cbHistoryType.SelectedIndex == (int)HistoryRecordType.TimedActivity)
                            f7H9EslQd3.HistoryType = HistoryRecordType.TimedActivity;
                        f7H9EslQd3.AccountsToIgnore = new HashSet<string>();
                        {
                            for (int i = 0; i < settingsForm.cklbAccounts.Items.Count; i++)
                            {
                                string val = settingsForm.cklbAccounts.Items[i].ToString();
                                if (settingsForm.cklbAccounts.GetItemCheckState(i) == CheckState.Checked)
                                    f7H9EslQd3.AccountsToIgnore.Add(val);
                            }
                        }
                    }
                    xY09lDxPcT.Save(f7H9EslQd3);
                    f7H9EslQd3 = xY09lDxPcT.GetConfigurationItem();
                    Program.InitializeProgram(settingsForm);
                    nKf9FVdka7.SetLicenseKey(f7H9EslQd3.Act4Uid, new SimpleAES().DecryptString(f7H9EslQd3.Password), f7H9EslQd3.SubscriptionUrl, f7H9EslQd3.Act4ServiceUrl);

                }
            }
            catch (Exception ex)
            {
                MelriVia.Lang.LangManager.ShowMsgBox(String.Format("Config.SaveError", ex.ToString()), scg9c6RwS3, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void OnSyncCalendarNowClicked(IRibbonControl control)
        {
            if (!PerformInitializeAndLoginCheck())
                return;
            string title = "";
            SyncType syncType;
            switch (f7H9EslQd3.CalendarSync.Direction)
            {
                case 2:
                    syncType = SyncType.CalendarDownload;
                    title = Properties.Resources.SyncDirectionDownload;
                    break;

                case 1:
                    syncType = SyncType.CalendarUpload;
                    title = Properties.Resources.SyncDirectionUpload;
                    break;

                case 0:
                    syncType = SyncType.CalendarSync;
                    title = Properties.Resources.SyncDirectionBoth;
                    break;

                default:
                    syncType = SyncType.ContactsSync;
                    break;
            }
            if (MelriVia.Lang.LangManager.ShowMsgBox(String.Format(Properties.Resources.SyncCalendarNowQuestion, title), GlobalStrings.RADT_ErrorCaption
                , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                DateTime start = f7H9EslQd3.CalendarSync.StartDate;
                DateTime end = f7H9EslQd3.CalendarSync.EndDate;

                SyncNowForm syncForm = new SyncNowForm(syncType, f7H9EslQd3.CalendarSync.Folder);

                syncForm.StartPosition = FormStartPosition.Manual;
                Rectangle bounds = Screen.FromPoint(Cursor.Position).WorkingArea;
                syncForm.Left = bounds.Left + bounds.Width - syncForm.Width;
                syncForm.Top = bounds.Top + bounds.Height - syncForm.Height;
                syncForm.TopMost = true;

                syncForm.StartDate = start;
                syncForm.EndDate = end;
                syncForm.CalendarCategory = f7H9EslQd3.CalendarCategory;

                syncForm.Show();
            }
        }

        public void OnSyncContactsNowClicked(IRibbonControl control)
        {
            if (!PerformInitializeAndLoginCheck())
                return;
            string title = "";
            SyncType syncType;
            switch (f7H9EslQd3.ContactSync.Direction)
            {
                case 2:
                    syncType = SyncType.ContactsDownload;
                    title = Properties.Resources.SyncDirectionDownload;
                    break;

                case 1:
                    syncType = SyncType.ContactsUpload;
                    title = Properties.Resources.SyncDirectionUpload;
                    break;

                case 0:
                    syncType = SyncType.ContactsSync;
                    title = Properties.Resources.SyncDirectionBoth;
                    break;

                default:
                    syncType = SyncType.ContactsSync;
                    break;
            }
            if (MelriVia.Lang.LangManager.ShowMsgBox(String.Format(Properties.Resources.SyncContactsNowQuestion, title), GlobalStrings.RADT_ErrorCaption
                , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                SyncNowForm syncForm = new SyncNowForm(syncType, f7H9EslQd3.ContactSync.Folder);

                syncForm.StartPosition = FormStartPosition.Manual;
                Rectangle bounds = Screen.FromPoint(Cursor.Position).WorkingArea;
                syncForm.Left = bounds.Left + bounds.Width - syncForm.Width;
                syncForm.Top = bounds.Top + bounds.Height - syncForm.Height;
                syncForm.TopMost = true;

                syncForm.SyncConfigData(f7H9EslQd3);
                syncForm.CreateMissingContacts = f7H9EslQd3.CreateMissingContacts;
                syncForm.UpdateExistingContacts = f7H9EslQd3.UpdateExistingContacts;
                syncForm.FieldsToDupeCheck = f7H9EslQd3.FieldsToDupeCheck;
                syncForm.ContactGroup = f7H9EslQd3.ContactSync.Group;

                syncForm.Show();
            }
        }

        public Bitmap GetSyncIcon(IRibbonControl control)
        {
            return MelriVia.OutlookAddin.Properties.Resources.RalleNix_Sync_Icon_32;
        }

        public Bitmap GetSyncNowIcon(IRibbonControl control)
        {
            return MelriVia.OutlookAddin.Properties.Resources.A4M_DownloadData_32;
        }

        public Bitmap GetCalendarSyncIcon(IRibbonControl control)
        {
            return MelriVia.OutlookAddin.Properties.Resources.A4M_CalendarData_32;
        }

        public Bitmap GetContactSyncIcon(IRibbonControl control)
        {
            return MelriVia.OutlookAddin.Properties.Resources.A4M_ContactData_32;
        }

        public bool GetIsInitializedRibbon(IRibbonControl control)
        {
            return IsProgramInitialized;
        }

        public void OnSyncClicked(IRibbonControl control)
        {
            if (!PerformInitializeAndLoginCheck())
                return;
            SyncSettingsForm form = new SyncSettingsForm();
            try
            {
                form.SetSettings(Globals.ThisAddIn.Application);
                form.ShowDialog();
            }
            finally
            {
                if (form != null)
                    form.Dispose();
            }
        }
    }
}
