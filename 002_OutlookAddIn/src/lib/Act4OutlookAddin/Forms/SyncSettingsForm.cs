using MelriVia.Config;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Act4Outlook.OutlookAddin.Forms
{
    public partial class SyncSettingsForm : DevExpress.XtraEditors.XtraForm
    {
        private void btnClearLastSyncContact_Click(object sender, EventArgs e)
        {
            try
            {
                Act4Outlook.Config.ContactSyncConfigManager contactManager = new Act4Outlook.Config.ContactSyncConfigManager();

                if (File.Exists(contactManager.sConfigPath)) {

                    File.Delete(contactManager.sConfigPath);

                    MessageBox.Show(Globals.ThisAddIn.GetResxSyncUiText("SynSetttingsClearLastSyncBatchComplete"), Globals.ThisAddIn.GetResxSyncUiText("SynSetttingsClearLastSyncCaption"),
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), Globals.ThisAddIn.GetResxSyncUiText("SynSetttingsClearLastSyncCaption"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void btnRunFullSyncContacts_Click(object sender, EventArgs e)
        {
            SyncNowForm syncwindow = null;
            
            SyncType selectedType = SyncType.ACTToO365;

            if (D3hNZIGjLU.SelectedIndex != 0) selectedType = SyncType.O365ToACT;

            syncwindow = new SyncNowForm(selectedType, avNX5qVYI.SyncSchedule.IsEnabled);

            //Copy data from selected config.
            try {
                syncwindow.SyncConfigData(avNX5qVYI.Clone());
                syncwindow.SyncCountryCodeHint = avNX5qVYI.SyncCountryCodeHint;
                syncwindow.FieldsToDupeCheck = avNX5qVYI.FieldsToDupeCheck;
                syncwindow.FieldsToCompare = avNX5qVYI.FieldsToCompare.ToList();

                syncwindow.ShowDialog();
            }
            finally
            {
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
            
            SyncType selectedType = SyncType.ACTActivityToO365;

            if (HhB1YIkj2.SelectedIndex != 0) selectedType = SyncType.O365ToACTActivity;

            syncwindow = new SyncNowForm(selectedType, avNX5qVYI.SyncSchedule.IsEnabled);

            ActivitySyncFromIfAny = avNX5qVYI.SyncSchedule.SyncStartDate;
            ActivitySyncToIfAny = avNX5qVYI.SyncSchedule.SyncEndDate;

            //Copy data from selected config.
            try
            {
                syncwindow.DateSyncActivityFrom = ActivitySyncFromIfAny;
                syncwindow.DateSyncActivityTo = ActivitySyncToIfAny;
                syncwindow.ActivityTypesToSync = avNX5qVYI.ActivityTypesToSync;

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
            if (HhB1YIkj2.SelectedIndex == 2 && LoadComplete)
            {
                XtraMessageBox.Show(Globals.ThisAddIn.GetResxUIText("SynSettingsActivityChange"), Globals.ThisAddIn.GetResxUIText("SettingsFormTitle"),
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void cbSyncDirectionContacts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (D3hNZIGjLU.SelectedIndex == 2) //Two way
            {
                if (LoadComplete)
                {
                    XtraMessageBox.Show(Globals.ThisAddIn.GetResxUIText("SynSettingsContactChange"), Globals.ThisAddIn.GetResxUIText("SettingsFormTitle"),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }

            if (D3hNZIGjLU.SelectedIndex == 1 || D3hNZIGjLU.SelectedIndex == 2)
            {
                lbUNro1gIo.SelectedTabPageIndex = 1;
            }
            else
            {
                lbUNro1gIo.SelectedTabPageIndex = 2;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (fybPfTAUB != null))
            {
                fybPfTAUB.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
