/*
 * Event handlers for the sync settings form: they start manual contact or activity syncs, clear
 * the stored contact sync file and react to changes of sync direction. Each sync button picks a
 * SyncType from its direction combo, builds a SyncNowForm with an "on card is not compulsory"
 * checkbox value and copies settings from the shared configItem field. It then shows the window
 * modally and disposes it afterwards. The direction handlers warn about duplicates only once
 * LoadComplete is set.
 */
using MelriVia.Config;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LanraTro.Lang;

namespace Act4Outlook.OutlookAddin.Forms
{
    public partial class SyncSettingsForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Deletes the file at the contact config manager's sConfigPath. The confirmation appears
        /// only when the file existed, so clicking again does nothing visible, and any exception is
        /// shown as its full text.
        /// </summary>
        private void btnClearLastSyncContact_Click(object sender, EventArgs e)
        {
            try
            {
                Act4Outlook.Config.ContactSyncConfigManager contactManager = new Act4Outlook.Config.ContactSyncConfigManager();

                if (File.Exists(contactManager.sConfigPath)) {

                    File.Delete(contactManager.sConfigPath);

                    MessageBox.Show(LangStrings.SyncSettingsForm_btnClearLastSyncContact_Click_Last_sync_date_has_been_cleared__Your_next_sync_will_sync_all_available_records_, LangStrings.SyncSettingsForm_LoadStrings_Clear_Last_Sync_Date,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), LangStrings.SyncSettingsForm_LoadStrings_Clear_Last_Sync_Date, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void btnRunFullSyncContacts_Click(object sender, EventArgs e)
        {
            SyncNowForm syncwindow = null;
            
            // Any index other than 0 keeps this default, so index 1, index 2 and -1 (nothing
            // selected) all give ACTToO365.
            SyncType selectedType = SyncType.ACTToO365;

            if (cbSyncDirectionContacts.SelectedIndex == 0) selectedType = SyncType.O365ToACT;

            syncwindow = new SyncNowForm(selectedType, cbContactOnCardIsNotCompulsory.Checked);

            //Copy data from selected config.
            try {
                // configItem has to be loaded before this button is clicked, or this line throws;
                // the finally block still disposes the window.
                syncwindow.SyncConfigData(configItem);
                syncwindow.FieldsToDupeCheck = configItem.FieldsToDupeCheck;

                syncwindow.ShowDialog();
            }
            finally
            {
                // Forms shown with ShowDialog are not disposed when they close, so the window is
                // disposed here explicitly.
                if (syncwindow != null) {
                    syncwindow.Dispose();
                }
            }
        }


        private void btnSyncNowActivity_Click(object sender, EventArgs e)
        {
            DateTime ActivitySyncFromIfAny;
            DateTime ActivitySyncToIfAny;

            SyncNowForm syncwindow = null;
            
            // As with contacts, only index 0 gives O365ToACTActivity; every other index keeps this
            // default.
            SyncType selectedType = SyncType.ACTActivityToO365;

            if (cbSyncDirection.SelectedIndex == 0) selectedType = SyncType.O365ToACTActivity;

            syncwindow = new SyncNowForm(selectedType, cbCalendarOnCardIsNotCompulsory.Checked);

            // The past and future bounds from the activity settings become the sync window's
            // FromDate and ToDate range.
            ActivitySyncFromIfAny = configItem.ActivitySyncSettings.GetPastActivityDate();
            ActivitySyncToIfAny = configItem.ActivitySyncSettings.GetFutureActivityDate();

            //Copy data from selected config.
            try
            {
                syncwindow.FromDate = ActivitySyncFromIfAny;
                syncwindow.ToDate = ActivitySyncToIfAny;
                syncwindow.ActivityType = configItem.ActivityType;

                syncwindow.ShowDialog();
            }
            finally
            {
                if (syncwindow != null) {
                    syncwindow.Dispose();
                }
            }
        }

        private void cbSyncDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Requiring LoadComplete means the warning is not shown when the combo is set while
            // the form is still loading. Index 2 is the two-way option.
            if (cbSyncDirection.SelectedIndex == 2 && LoadComplete)
            {
                XtraMessageBox.Show(LangStrings.SyncSettingsForm_cbSyncDirection_SelectedIndexChanged_You_have_selected_2_way_sync__To_ensure_Act4Outlook_does_not_create_duplicates__please_ensure_either_Act__or_Outlook_Calendar_is_cleared_prior_to_the_first_sync_, LangStrings.SyncSettingsForm_LoadStrings_Act4Outlook_Sync_Settings,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void cbSyncDirectionContacts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbSyncDirectionContacts.SelectedIndex == 2) //Two way
            {
                if (LoadComplete)
                {
                    XtraMessageBox.Show(LangStrings.SyncSettingsForm_cbSyncDirection_SelectedIndexChanged_You_have_selected_2_way_sync__To_ensure_Act4Outlook_does_not_create_duplicates__please_ensure_either_Act__or_Outlook_Contacts_list_is_cleared_prior_to_the_first_sync_, LangStrings.SyncSettingsForm_LoadStrings_Act4Outlook_Sync_Settings,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            // Unlike the warning, this runs even before LoadComplete. Indexes 1 and 2 show tab
            // page 1, and index 0 or -1 shows tab page 2.
            if (cbSyncDirectionContacts.SelectedIndex == 1 || cbSyncDirectionContacts.SelectedIndex == 2)
            {
                tbcSyncStatus.SelectedTabPageIndex = 1;
            }
            else
            {
                tbcSyncStatus.SelectedTabPageIndex = 2;
            }
        }
    }

}
