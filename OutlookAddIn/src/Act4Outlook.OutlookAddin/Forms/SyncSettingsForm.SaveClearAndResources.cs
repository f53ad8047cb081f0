/*
 * Saves activity and contact sync options to the configuration store, and lets the user delete
 * every item in Outlook's default calendar or contacts folder on a background task. Each clear
 * button asks for confirmation, puts a fresh CancellationTokenSource in the shared cancelLoad
 * field and starts a Task. A continuation on the UI thread reports the outcome and restores the
 * controls. The cancel-sync button and form closing signal that source, and the worker checks it
 * before each deletion. A nested Resources class supplies the localized message texts.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MelriVia.Shared;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;
using Folders = Microsoft.Office.Interop.Outlook.Folders;

namespace Act4Outlook.OutlookAddin.Forms
{
    public partial class SyncSettingsForm : XtraForm
    {
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {

                // The group name is required only while the second tab is selected; saving from
                // another tab stores an empty group unchecked.
                if ((tbcSyncStatus.SelectedTabPageIndex == 1) && string.IsNullOrEmpty(cbSyncQueue.Text))
                {
                    XtraMessageBox.Show(Resources.Resources.RestrictionInformation, Resources.Resources.MessageBox,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                //première page = général/reset

                var manager = new MelriVia.Config.ConfigManager();
                // A new ConfigurationItem is used when LoadConfig returns null, so saving also
                // works when no configuration exists yet.
                var config = manager.LoadConfig() ?? new MelriVia.Config.ConfigurationItem();

                config.ActivitySyncSettings.Enabled = cbSyncCalendarToOutlook.Checked;
                // Combo positions are stored as raw SelectedIndex values, so the item order in
                // each combo defines what the saved numbers mean, and -1 is stored if nothing is
                // selected.
                config.ActivitySyncSettings.SyncDirection = cbSyncDirection.SelectedIndex;
                config.ActivitySyncSettings.SyncInterval = cbSyncOnTimerTriggered.SelectedIndex;
                config.ActivitySyncSettings.PastActivities = cbFolderActivity.SelectedIndex;
                config.ActivitySyncSettings.FutureActivities = cbCbDateFolder.SelectedIndex;
                config.ActivitySyncSettings.SyncNewRecordsOnly = cbCalendarOnCardIsNotCompulsory.Checked;
                //deuxième page = lotus
                config.ContactSyncSettings.Enabled = cbSyncContactsToOutlook.Checked;
                config.ContactSyncSettings.SyncDirection = cbSyncDirectionContacts.SelectedIndex;
                config.ContactSyncSettings.SyncInterval = cbSyncOnTimerTriggeredContacts.SelectedIndex;
                config.ContactSyncSettings.SyncNewRecordsOnly = cbContactOnCardIsNotCompulsory.Checked;
                config.ContactSyncSettings.GroupName = cbSyncQueue.Text;

                manager.SaveConfig(config);

                XtraMessageBox.Show(Resources.Resources.DifferedInformation, Resources.Resources.MessageBox,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Reached only after SaveConfig returns; setting DialogResult closes the form when
                // it was shown modally.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Any load or save failure is logged with its stack trace and shown, and
                // DialogResult stays unset so the dialog remains open.
                MelriVia.Log.Logger.GetInstance.Log(ex.ToString(), MelriVia.Log.LogLevel.Error);
                XtraMessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnClearCalendar_Click(object sender, EventArgs e)
        {
            if (XtraMessageBox.Show(Resources.Resources.ConfirmCalendarClear, Resources.Resources.MessageBox,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // A new source is created for each confirmed run, so a cancel from an earlier run
                // does not affect this one.
                cancelLoad = new CancellationTokenSource();
            }
            else
            {
                return;
            }

            // Passing the token makes the task end as Canceled, not Faulted, when the worker
            // throws OperationCanceledException carrying that same token.
            var task = new Task(ClearCalendarAsync, cancelLoad.Token);

            // The continuation runs on the UI synchronization context captured here in the click
            // handler, so ClearCalendarFinish can update controls and show message boxes.
            task.ContinueWith(ClearCalendarFinish, TaskScheduler.FromCurrentSynchronizationContext());
            ShowProgressControls();
            task.Start();
        }

        private void ShowProgressControls()
        {
            progressPanel1.Visible = true;
            panelClear.Visible = false;
            btnCancelSync.Visible = true;
            // timer1 is paused while a clear runs and restarted by HideProgressControls.
            timer1.Stop();
        }

        private void HideProgressControls()
        {
            progressPanel1.Visible = false;
            panelClear.Visible = true;
            btnCancelSync.Visible = false;
            timer1.Start();
        }

        private void ClearCalendarFinish(Task obj)
        {
            Exception ex;
            // Canceled, faulted and successful outcomes are mutually exclusive, so checking cancel
            // first gives the same result as the faulted-first order in ClearContactsFinish.
            if (obj.IsCanceled)
            {
                XtraMessageBox.Show(Resources.Resources.CancelDone, Resources.Resources.MessageBox,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (obj.IsFaulted)
            {
                // The first inner exception, such as an error thrown by Delete, is shown instead
                // of the AggregateException wrapper text; the null-conditional handles an empty
                // list.
                if (obj.Exception.InnerExceptions != null)
                {
                    ex = obj.Exception.InnerExceptions.FirstOrDefault();
                }
                else
                {
                    ex = obj.Exception;
                }
                XtraMessageBox.Show(Resources.Resources.ErrorPrefix + ex?.Message, Resources.Resources.MessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                XtraMessageBox.Show(Resources.Resources.ActionDone, Resources.Resources.MessageBox,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            // Runs for every outcome, so the clear panel and timer always come back.
            HideProgressControls();
        }

        /// <summary>
        /// Runs on a thread-pool thread and reaches Outlook through COM objects obtained from
        /// OutlookApp.
        /// </summary>
        private void ClearCalendarAsync()
        {
            NameSpace nameSpace = null;
            MAPIFolder calendarFolder = null;
            Items items = null;
            try
            {
                nameSpace = this.OutlookApp.GetNamespace("MAPI");
                calendarFolder = nameSpace.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);

                items = calendarFolder.Items;
                if (items == null)
                {
                    return;
                }

                // loadingTot counts the deletions made in the current run and is reset at its
                // start.
                loadingTot = 0;
                int itemsCount = items.Count;
                // Items is 1-based and shrinks on each Delete, so the loop works from the last
                // index downward and stops on the live Count, not on i. For example, with 3 items
                // it deletes items[3], then items[2], then items[1], and stops when Count reaches
                // 0.
                for (int i = itemsCount; items.Count > 0; i--)
                {
                    // The token is read before each deletion, so a cancel stops at the next item,
                    // and items already deleted stay deleted.
                    var token = cancelLoad.Token;
                    if (token.IsCancellationRequested)
                    {
                        // Using the task's own token makes the task finish as Canceled, which
                        // ClearCalendarFinish reports as a cancelled clear.
                        throw new OperationCanceledException(token);
                    }

                    loadingTot++;
                    var item = items[i];
                    item.Delete();
                    // Each item's COM wrapper is released immediately, so a large folder does not
                    // pile up references until garbage collection.
                    Marshal.ReleaseComObject(item);
                }
            }
            finally
            {
                // Releases happen in reverse order of acquisition, and also on cancel or error.
                if (items != null)
                    Marshal.ReleaseComObject(items);
                if (calendarFolder != null) Marshal.ReleaseComObject(calendarFolder);
                if (nameSpace != null) Marshal.ReleaseComObject(nameSpace);
            }
        }
        /// <summary>
        /// The button is visible only while a clear runs, after cancelLoad has been set.
        /// </summary>
        private void btnCancelSync_Click(object sender, EventArgs e)
        {
            cancelLoad.Cancel();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Both sources are signalled only if they were created, so a running clear stops when the
        /// form closes.
        /// </summary>
        private void SyncSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            cancelLoad?.Cancel();
            cancelGroup?.Cancel();
        }

        private void btnClearContacts_Click(object sender, EventArgs e)
        {
            if (XtraMessageBox.Show(Resources.Resources.ConfirmContactClear, Resources.Resources.MessageBox,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                cancelLoad = new CancellationTokenSource();
            }
            else
            {
                return;
            }

            // Same flow as the calendar clear, except that RunContinuationsAsynchronously keeps
            // the continuation from running inline on the thread that completes the task.
            var task = new Task(ClearContactAsync, cancelLoad.Token, TaskCreationOptions.RunContinuationsAsynchronously);

            task.ContinueWith(ClearContactsFinish, TaskScheduler.FromCurrentSynchronizationContext());
            ShowProgressControls();
            task.Start();
        }

        private void ClearContactsFinish(Task obj)
        {
            Exception ex;
            // A task cannot be both faulted and canceled, so checking faulted first here gives the
            // same result as the calendar version.
            if (obj.IsFaulted)
            {
                if (obj.Exception.InnerExceptions != null)
                {
                    ex = obj.Exception.InnerExceptions.FirstOrDefault();
                }
                else
                {
                    ex = obj.Exception;
                }
                XtraMessageBox.Show(Resources.Resources.ErrorPrefix + ex?.Message, Resources.Resources.MessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (obj.IsCanceled)
            {
                XtraMessageBox.Show(Resources.Resources.CancelDone, Resources.Resources.MessageBox,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                XtraMessageBox.Show(Resources.Resources.ActionDone, Resources.Resources.MessageBox,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            HideProgressControls();
        }

        /// <summary>
        /// Same as ClearCalendarAsync but for the default contacts folder, with the same backward
        /// delete loop, per-item cancel check and COM release.
        /// </summary>
        private void ClearContactAsync()
        {
            NameSpace nameSpace = null;
            MAPIFolder contactFolder = null;
            Items items = null;

            try
            {
                nameSpace = OutlookApp.GetNamespace("MAPI");
                contactFolder = nameSpace.GetDefaultFolder(OlDefaultFolders.olFolderContacts);

                items = contactFolder.Items;
                if (items == null)
                {
                    return;
                }

                loadingTot = 0;
                int itemsCount = items.Count;
                for (int i = itemsCount; items.Count > 0; i--)
                {
                    var token = cancelLoad.Token;
                    if (token.IsCancellationRequested)
                    {
                        throw new OperationCanceledException(token);
                    }

                    loadingTot++;
                    var item = items[i];
                    item.Delete();
                    Marshal.ReleaseComObject(item);
                }
            }
            finally
            {
                if (items != null)
                    Marshal.ReleaseComObject(items);
                if (contactFolder != null) Marshal.ReleaseComObject(contactFolder);
                if (nameSpace != null) Marshal.ReleaseComObject(nameSpace);
            }
        }
    }
}

namespace Act4Outlook.OutlookAddin.Forms.Resources
{
    using LanraTro.Lang;

    /// <summary>
    /// Maps the short names used by the form onto LangStrings entries; each property re-reads
    /// LangStrings on every access, and ErrorPrefix reuses a key belonging to SyncNowForm.
    /// </summary>
    internal static class Resources
    {
        internal static string MessageBox => LangStrings.SyncSettingsForm_LoadStrings_Act4Outlook_Sync_Settings;
        internal static string RestrictionInformation => LangStrings.SyncSettingsForm_btnSave_Click_Please_select_a_valid_Act__Group_before_saving_;
        internal static string DifferedInformation => LangStrings.SyncSettingsForm_btnSave_Click_Settings_saved_successfully__Please_restart_Outlook_to_apply_the_changes_;
        internal static string ConfirmCalendarClear => LangStrings.SyncSettingsForm_btnClearCalendar_Click_Do_you_really_wish_to_delete_all_Calendar_entries_in_Outlook_;
        internal static string ConfirmContactClear => LangStrings.SyncSettingsForm_btnClearContacts_Click_Do_you_really_wish_to_delete_all_Contact_entries_in_Outlook_;
        internal static string CancelDone => LangStrings.SyncSettingsForm_ClearCalendarFinish_Clearing_of_data_has_been_cancelled_;
        internal static string ErrorPrefix => LangStrings.SyncNowForm_OnSyncComplete_Error_;
        internal static string ActionDone => LangStrings.SyncSettingsForm_ClearContactsFinish_Data_cleared_successfully_;
    }
}
