/*
 * Handles the add-in's ribbon callbacks: the settings dialog, the on-demand calendar and contact
 * sync, the sync settings dialog, and the icon and state getters. The settings handler fills a
 * SettingsForm from the shared _oConfigurationItem and shows it modally. On OK it copies the
 * values back, saves them through _oConfigManager, reloads the item, reinitializes the program and
 * passes the credentials to apiHelper. The sync-now handlers first pass
 * PerformInitializeAndLoginCheck and map the configured direction to a SyncType. After the user
 * confirms, they show a non-modal SyncNowForm in the corner of the screen.
 */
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
        /// <summary>
        /// Runs in a fixed order: populate the form, show it modally, write the values back, save,
        /// reload, then reinitialize. Later steps read the reloaded configuration, not the form.
        /// </summary>
        public void OnSettingsClicked(IRibbonControl control)
        {
            try
            {
                // If the program has not initialized, the form is never opened; the user only sees
                // the message for the "Config.LoadError" key.
                if (IsProgramInitialized == false)
                {
                    MelriVia.Lang.LangManager.ShowMsgBox("Config.LoadError", GlobalStrings.RADT_ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                SettingsForm settingsForm = new SettingsForm();

                // Only accounts whose display name is not blank are listed. These display names
                // are the exact strings that get stored in and compared against AccountsToIgnore.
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
                // If no configuration is loaded, the form keeps its own defaults and the history
                // type list gets no entries.
                if (_oConfigurationItem != null)
                {
                    // A checked account means an ignored account. Each listed name is checked when
                    // AccountsToIgnore contains that exact string.
                    for (int i = 0; i < settingsForm.cklbAccounts.Items.Count; i++)
                    {
                        string val = settingsForm.cklbAccounts.Items[i].ToString();
                        if (_oConfigurationItem.AccountsToIgnore.Contains(val))
                            settingsForm.cklbAccounts.SetItemChecked(i, true);
                    }
                    // AccountSelection 0 checks the select-all box; any other value leaves it
                    // unchecked. On save only 0 or 1 is written back.
                    if (_oConfigurationItem.AccountSelection == 0)
                    {
                        settingsForm.cbSelectAll.Checked = true;
                    }
                    settingsForm.txtDefaultAct4Url.Text = _oConfigurationItem.SubscriptionUrl;
                    settingsForm.Act4ServiceUrl.Text = _oConfigurationItem.Act4ServiceUrl;
                    settingsForm.Act4Uid.Text = _oConfigurationItem.Act4Uid;
                    // The password is kept encrypted in the configuration. It is decrypted with
                    // SimpleAES only to show it in the field and is encrypted again on save.
                    settingsForm.Act4Pwd.Text = new SimpleAES().DecryptString(_oConfigurationItem.Password);
                    settingsForm.chkStoreEmail.Checked = _oConfigurationItem.StoreEmail;
                    settingsForm.ckbAttachIncoming.Checked = _oConfigurationItem.AlwaysAttachIncoming;
                    settingsForm.ckbSaveHtml.Checked = _oConfigurationItem.StoreHTML;
                    settingsForm.ckbStoreAttachments.Checked = _oConfigurationItem.StoreAttachments;
                    settingsForm.ckbAttachAllSent.Checked = _oConfigurationItem.AlwaysAttachSent;
                    settingsForm.ckbLinkHistoryToCompany.Checked = _oConfigurationItem.LinkHistoryToCompany;
                    settingsForm.ckbLinkHistoryToOpp.Checked = _oConfigurationItem.LinkHistoryToOpp;
                    // These entries are matched by position. SelectedIndex is set from the enum
                    // value cast to int and read back the same way, so this order must line up
                    // with HistoryRecordType's numeric values.
                    settingsForm.cbHistoryType.Items.Add("Activity");
                    settingsForm.cbHistoryType.Items.Add("OutlookActivity");
                    settingsForm.cbHistoryType.Items.Add("SalesActivity");
                    settingsForm.cbHistoryType.Items.Add("Standard");
                    settingsForm.cbHistoryType.Items.Add("TimedActivity");
                    // A HistoryType that matches none of the five branches sets no selection, so
                    // the combo box shows nothing.
                    if (_oConfigurationItem.HistoryType == HistoryRecordType.Activity)
                        settingsForm.cbHistoryType.SelectedIndex = (int)HistoryRecordType.Activity;
                    else if (_oConfigurationItem.HistoryType == HistoryRecordType.OutlookActivity)
                        settingsForm.cbHistoryType.SelectedIndex = (int)HistoryRecordType.OutlookActivity;
                    else if (_oConfigurationItem.HistoryType == HistoryRecordType.SalesActivity)
                        settingsForm.cbHistoryType.SelectedIndex = (int)HistoryRecordType.SalesActivity;
                    else if (_oConfigurationItem.HistoryType == HistoryRecordType.Standard)
                        settingsForm.cbHistoryType.SelectedIndex = (int)HistoryRecordType.Standard;
                    else if (_oConfigurationItem.HistoryType == HistoryRecordType.TimedActivity)
                        settingsForm.cbHistoryType.SelectedIndex = (int)HistoryRecordType.TimedActivity;
                    foreach (var item in _oConfigurationItem.DomainsToIgnore)
                    {
                        settingsForm.lbIgnoreList.Items.Add(item.ToString());
                    }
                }

                // Only OK commits anything; any other result leaves the configuration and saved
                // settings untouched.
                if (settingsForm.ShowDialog() == DialogResult.OK)
                {
                    _oConfigurationItem.SubscriptionUrl = settingsForm.txtDefaultAct4Url.Text;
                    _oConfigurationItem.Act4Uid = settingsForm.Act4Uid.Text;
                    _oConfigurationItem.Password = new SimpleAES().EncryptString(settingsForm.Act4Pwd.Text);
                    _oConfigurationItem.StoreEmail = settingsForm.chkStoreEmail.Checked;
                    // The domain list is replaced with an empty list and then refilled from the
                    // list box below. Domains the user removed in the dialog are therefore
                    // dropped.
                    _oConfigurationItem.DomainsToIgnore = new List<string>();
                    _oConfigurationItem.AlwaysAttachIncoming = settingsForm.ckbAttachIncoming.Checked;
                    _oConfigurationItem.StoreHTML = settingsForm.ckbSaveHtml.Checked;
                    _oConfigurationItem.StoreAttachments = settingsForm.ckbStoreAttachments.Checked;
                    _oConfigurationItem.AlwaysAttachSent = settingsForm.ckbAttachAllSent.Checked;
                    _oConfigurationItem.LinkHistoryToCompany = settingsForm.ckbLinkHistoryToCompany.Checked;
                    _oConfigurationItem.LinkHistoryToOpp = settingsForm.ckbLinkHistoryToOpp.Checked;
                    _oConfigurationItem.Act4ServiceUrl = settingsForm.Act4ServiceUrl.Text;
                    if (settingsForm.cbSelectAll.Checked)
                        _oConfigurationItem.AccountSelection = 0;
                    else
                        _oConfigurationItem.AccountSelection = 1;
                    {
                        foreach (var item in settingsForm.lbIgnoreList.Items)
                        {
                            _oConfigurationItem.DomainsToIgnore.Add(item.ToString());
                        }
                        // If nothing is selected (SelectedIndex -1) or the index matches no
                        // branch, HistoryType keeps its earlier value.
                        if (settingsForm.cbHistoryType.SelectedIndex == (int)HistoryRecordType.Activity)
                            _oConfigurationItem.HistoryType = HistoryRecordType.Activity;
                        else if (settingsForm.cbHistoryType.SelectedIndex == (int)HistoryRecordType.OutlookActivity)
                            _oConfigurationItem.HistoryType = HistoryRecordType.OutlookActivity;
                        else if (settingsForm.cbHistoryType.SelectedIndex == (int)HistoryRecordType.SalesActivity)
                            _oConfigurationItem.HistoryType = HistoryRecordType.SalesActivity;
                        else if (settingsForm.cbHistoryType.SelectedIndex == (int)HistoryRecordType.Standard)
                            _oConfigurationItem.HistoryType = HistoryRecordType.Standard;
                        else if (settingsForm.cbHistoryType.SelectedIndex == (int)HistoryRecordType.TimedActivity)
                            _oConfigurationItem.HistoryType = HistoryRecordType.TimedActivity;
                        // The ignore set is rebuilt from the check boxes alone. An account that
                        // was ignored before but is not in the current Outlook session had no list
                        // entry, so it is lost here.
                        _oConfigurationItem.AccountsToIgnore = new HashSet<string>();
                        {
                            for (int i = 0; i < settingsForm.cklbAccounts.Items.Count; i++)
                            {
                                string val = settingsForm.cklbAccounts.Items[i].ToString();
                                // Only the Checked state counts; an Indeterminate item is not
                                // added to the ignore set.
                                if (settingsForm.cklbAccounts.GetItemCheckState(i) == CheckState.Checked)
                                    _oConfigurationItem.AccountsToIgnore.Add(val);
                            }
                        }
                    }
                    // The configuration is saved first and then reloaded, so the fields, the
                    // program reinitialization and the license call all use what the manager
                    // returns. The license call gets the decrypted password and both URLs.
                    _oConfigManager.Save(_oConfigurationItem);
                    _oConfigurationItem = _oConfigManager.GetConfigurationItem();
                    Program.InitializeProgram(settingsForm);
                    apiHelper.SetLicenseKey(_oConfigurationItem.Act4Uid, new SimpleAES().DecryptString(_oConfigurationItem.Password), _oConfigurationItem.SubscriptionUrl, _oConfigurationItem.Act4ServiceUrl);

                }
            }
            catch (Exception ex)
            {
                // Any exception in loading, showing or saving ends up here. Properties assigned
                // before the failure stay changed in memory even though Save may not have run.
                MelriVia.Lang.LangManager.ShowMsgBox(String.Format("Config.SaveError", ex.ToString()), Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Direction 2 maps to download, 1 to upload and 0 to both. For any other value the title
        /// stays empty.
        /// </summary>
        public void OnSyncCalendarNowClicked(IRibbonControl control)
        {
            if (!PerformInitializeAndLoginCheck())
                return;
            string title = "";
            SyncType syncType;
            switch (_oConfigurationItem.CalendarSync.Direction)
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
            // The chosen direction text is substituted into the confirmation question; the dialog
            // opens only if the user answers Yes.
            if (MelriVia.Lang.LangManager.ShowMsgBox(String.Format(Properties.Resources.SyncCalendarNowQuestion, title), GlobalStrings.RADT_ErrorCaption
                , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The sync window is limited to the start and end dates from the calendar sync
                // settings.
                DateTime start = _oConfigurationItem.CalendarSync.StartDate;
                DateTime end = _oConfigurationItem.CalendarSync.EndDate;

                SyncNowForm syncForm = new SyncNowForm(syncType, _oConfigurationItem.CalendarSync.SyncNewRecordsOnly);

                // Places the form at the bottom-right of the working area of the screen under the
                // cursor. For example, with Left 0 and Width 1920 and a form 400 wide, Left
                // becomes 1520.
                syncForm.StartPosition = FormStartPosition.Manual;
                Rectangle bounds = Screen.FromPoint(Cursor.Position).WorkingArea;
                syncForm.Left = bounds.Left + bounds.Width - syncForm.Width;
                syncForm.Top = bounds.Top + bounds.Height - syncForm.Height;
                syncForm.TopMost = true;

                syncForm.FromDate = start;
                syncForm.ToDate = end;
                syncForm.ActivityType = _oConfigurationItem.CalendarCategory;

                // The form is shown non-modally, so this handler returns at once while the sync
                // form stays open on its own.
                syncForm.Show();
            }
        }

        /// <summary>
        /// Works like the calendar handler but reads ContactSync. Direction 0 and any unknown value
        /// both give ContactsSync, but only 0 sets a title.
        /// </summary>
        public void OnSyncContactsNowClicked(IRibbonControl control)
        {
            if (!PerformInitializeAndLoginCheck())
                return;
            string title = "";
            SyncType syncType;
            switch (_oConfigurationItem.ContactSync.Direction)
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
                // SyncNewRecordsOnly comes from the contact sync settings, not the calendar ones.
                SyncNowForm syncForm = new SyncNowForm(syncType, _oConfigurationItem.ContactSync.SyncNewRecordsOnly);

                syncForm.StartPosition = FormStartPosition.Manual;
                Rectangle bounds = Screen.FromPoint(Cursor.Position).WorkingArea;
                syncForm.Left = bounds.Left + bounds.Width - syncForm.Width;
                syncForm.Top = bounds.Top + bounds.Height - syncForm.Height;
                syncForm.TopMost = true;

                // The form gets the whole configuration plus the contact options it uses
                // separately: whether to create or update contacts, the fields for the duplicate
                // check, and the group name.
                syncForm.SyncConfigData(_oConfigurationItem);
                syncForm.CreateMissingContacts = _oConfigurationItem.CreateMissingContacts;
                syncForm.UpdateExistingContacts = _oConfigurationItem.UpdateExistingContacts;
                syncForm.FieldsToDupeCheck = _oConfigurationItem.FieldsToDupeCheck;
                syncForm.GroupName = _oConfigurationItem.ContactSync.Group;

                syncForm.Show();
            }
        }

        /// <summary>
        /// Each icon getter returns a fixed embedded bitmap and ignores which control asked for it.
        /// </summary>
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

        /// <summary>
        /// Returns the same initialization flag for every control, so ribbon items bound to this
        /// callback follow the program's initialization state.
        /// </summary>
        public bool GetIsInitializedRibbon(IRibbonControl control)
        {
            return IsProgramInitialized;
        }

        /// <summary>
        /// The sync settings form is disposed in the finally block even if SetSettings or
        /// ShowDialog throws.
        /// </summary>
        public void OnSyncClicked(IRibbonControl control)
        {
            if (!PerformInitializeAndLoginCheck())
                return;
            SyncSettingsForm form = new SyncSettingsForm();
            try
            {
                // The form is handed the running Outlook Application before it is shown.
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
