/*
 * Settings dialog for two syncs, contacts and activities, each with an enabled flag, a direction
 * and an interval; activities also have past and future date ranges and three numeric values.
 * LoadCombos fills the combo boxes and turns the stored minute intervals into list positions, and
 * btnSave_Click turns the positions back into minutes and days before saving the config. Both
 * clear buttons follow one pattern: confirm, create a new token source, capture the UI scheduler,
 * start a clearer's query, then run the clearing on pool tasks. Those flows share the tokenSource,
 * connector and tasks fields. A timer refreshes the last-sync label of the visible tab.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MelriVia.Config;
using MelriVia.Log;
using MelriVia.OutlookAddin.Classes;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTab;
using DevExpress.XtraWaitForm;
using LanraTro.Lang;

namespace Act4Outlook.OutlookAddin.Forms
{
    public partial class SyncSettingsForm : XtraForm
    {
        /// <summary>
        /// Puts the localized caption and description on LoadingScreen for loading possible contact
        /// relations.
        /// </summary>
        private void LoadWaitingTexts()
        {
            LoadingScreen.Caption = LangStrings.SyncSettingsForm_LoadWaitingTexts_Loading__;
            LoadingScreen.Description = LangStrings.SyncSettingsForm_LoadWaitingTexts_Please_wait_while_loading_possible_contact_relations_;
        }

        /// <summary>
        /// Loads the combo boxes for contact & activity sync.
        /// </summary>
        private void LoadCombos()
        {
            // The loading screen stays up while the combos are filled and is hidden before the
            // numeric editors are set.
            SetLoadingScreenVisibility(true, LangStrings.SyncSettingsForm_LoadCombos_Loading_sync_settings___);

            // Contact sync direction
            cbContactSyncDirection.Properties.Items.AddRange(new List<string>
            {
                LangStrings.SyncSettingsForm_LoadCombos_Outlook_to_Act_, LangStrings.SyncSettingsForm_LoadCombos_Act__to_Outlook, LangStrings.SyncSettingsForm_LoadCombos__2_way_sync
            }.ToArray());
            #region Sync Interval
            // Reused: it holds the contact interval first, then the activity interval.
            int iInterval;
            // Contact sync interval
            cbContactSyncInterval.Properties.Items.AddRange(new List<string>
            {
                LangStrings.SyncSettingsForm_LoadCombos__5_minutes,
                LangStrings.SyncSettingsForm_LoadCombos__10_minutes,
                LangStrings.SyncSettingsForm_LoadCombos__30_minutes,
                LangStrings.SyncSettingsForm_LoadCombos__1_hours,
                LangStrings.SyncSettingsForm_LoadCombos__2_hours,
                LangStrings.SyncSettingsForm_LoadCombos__4_hours,
                LangStrings.SyncSettingsForm_LoadCombos__6_hours,
                LangStrings.SyncSettingsForm_LoadCombos__8_hours,
                LangStrings.SyncSettingsForm_LoadCombos__10_hours,
                LangStrings.SyncSettingsForm_LoadCombos__12_hours,
                LangStrings.SyncSettingsForm_LoadCombos__24_hours
            }.ToArray());

            // The interval is stored in minutes.
            iInterval = Common.CurrentConfig.ContactSyncSettings.SyncInterval;
            // Minutes map to a list position, e.g. 240 gives index 5 (4 hours). Any value outside
            // the table, such as 45, gives -1, which selects nothing; saving with nothing selected
            // then writes 30.
            cbContactSyncInterval.SelectedIndex = (iInterval == 5 ? 0 : // 5 min
            iInterval == 10 ? 1 : // 10 min
            iInterval == 30 ? 2 : // 30 min
            iInterval == 60 ? 3 : // 1 hr
            iInterval == 120 ? 4 : // 2 hrs
            iInterval == 240 ? 5 : // 4 hrs
            iInterval == 360 ? 6 : // 6 hrs
            iInterval == 480 ? 7 : // 8 hrs
            iInterval == 600 ? 8 : // 10 hrs
            iInterval == 720 ? 9 : // 12 hrs
            iInterval == 1440 ? 10 : // 24 hrs
            -1);

            // Same three directions and order as the contact combo, saved the same way by index.
            cbActivitySyncDirection.Properties.Items.AddRange(new List<string> { LangStrings.SyncSettingsForm_LoadCombos_Outlook_to_Act_, LangStrings.SyncSettingsForm_LoadCombos_Act__to_Outlook, LangStrings.SyncSettingsForm_LoadCombos__2_way_sync }.ToArray());

            // Same eleven entries as the contact interval, so the same minute table applies.
            cbActivitySyncInterval.Properties.Items.AddRange(new List<string>
            {
                LangStrings.SyncSettingsForm_LoadCombos__5_minutes,
                LangStrings.SyncSettingsForm_LoadCombos__10_minutes,
                LangStrings.SyncSettingsForm_LoadCombos__30_minutes,
                LangStrings.SyncSettingsForm_LoadCombos__1_hours,
                LangStrings.SyncSettingsForm_LoadCombos__2_hours,
                LangStrings.SyncSettingsForm_LoadCombos__4_hours,
                LangStrings.SyncSettingsForm_LoadCombos__6_hours,
                LangStrings.SyncSettingsForm_LoadCombos__8_hours,
                LangStrings.SyncSettingsForm_LoadCombos__10_hours,
                LangStrings.SyncSettingsForm_LoadCombos__12_hours,
                LangStrings.SyncSettingsForm_LoadCombos__24_hours
            }.ToArray());

            // Same mapping as for contacts; 1440 gives index 10, and an unlisted value gives -1.
            iInterval = Common.CurrentConfig.ActivitySyncSettings.SyncInterval;
            cbActivitySyncInterval.SelectedIndex = (iInterval == 5 ? 0 : // 5 min
                                                    iInterval == 10 ? 1 : // 10 min
                                                    iInterval == 30 ? 2 : // 30 min
                                                    iInterval == 60 ? 3 : // 1 hr
                                                    iInterval == 120 ? 4 : // 2 hrs
                                                    iInterval == 240 ? 5 : // 4 hrs
                                                    iInterval == 360 ? 6 : // 6 hrs
                                                    iInterval == 480 ? 7 : // 8 hrs
                                                    iInterval == 600 ? 8 : // 10 hrs
                                                    iInterval == 720 ? 9 : // 12 hrs
                                                    iInterval == 1440 ? 10 : // 24 hrs
                                                    -1);
            #endregion
            #region Date Filters

            // Seven entries whose order matches the day table in btnSave_Click (1, 7, 14, 30, 60,
            // 180, 365).
            cbPastActivities.Properties.Items.AddRange(new List<string>()
            {
                LangStrings.SyncSettingsForm_LoadCombos__1_day,
                LangStrings.SyncSettingsForm_LoadCombos__7_days,
                LangStrings.SyncSettingsForm_LoadCombos__14_days,
                LangStrings.SyncSettingsForm_LoadCombos__1_months,
                LangStrings.SyncSettingsForm_LoadCombos__2_months,
                LangStrings.SyncSettingsForm_LoadCombos__6_months,
                LangStrings.SyncSettingsForm_LoadCombos__1_year
            }.ToArray());

            // Same list and day table as the past-activities combo.
            cbFutureActivities.Properties.Items.AddRange(new List<string>()
            {
                LangStrings.SyncSettingsForm_LoadCombos__1_day,
                LangStrings.SyncSettingsForm_LoadCombos__7_days,
                LangStrings.SyncSettingsForm_LoadCombos__14_days,
                LangStrings.SyncSettingsForm_LoadCombos__1_months,
                LangStrings.SyncSettingsForm_LoadCombos__2_months,
                LangStrings.SyncSettingsForm_LoadCombos__6_months,
                LangStrings.SyncSettingsForm_LoadCombos__1_year
            }.ToArray());

            #endregion

            SetLoadingScreenVisibility(false);

            // The editors take the stored integers; on save their decimal values are cast back to
            // int, which drops any fraction.
            nudActDbOli.Value = Common.CurrentConfig.ActivitySyncSettings.ActDbOli;
            nudSubusrOli.Value = Common.CurrentConfig.ActivitySyncSettings.SubusrOli;
            nudUsrOli.Value = Common.CurrentConfig.ActivitySyncSettings.UsrOli;

            // Update controls according to settings (if sync is enabled etc.)
            SwitchControlsForSync();
        }

        private void xTab_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
        }

        /// <summary>
        /// Saving requires a group name. It loads the config from ConfigManager, not
        /// Common.CurrentConfig, writes both sync sections from the controls, and sets DialogResult
        /// to OK only when SaveConfig returns true.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // This check applies even when contact sync is unchecked.
            if (String.IsNullOrEmpty(txtGroupName.Text))
            {
                MessageBox.Show(LangStrings.SyncSettingsForm_btnSave_Click_Please_select_a_valid_Act__Group_before_saving_);
                return;
            }

            var config = ConfigManager.GetInstance.LoadConfig();
            var newSettings = config.ContactSyncSettings;
            newSettings.Enabled = cbContactSync.Checked;
            // Saved as the raw list position; -1 when nothing is selected.
            newSettings.SyncDirection = cbContactSyncDirection.SelectedIndex;
            // Reverse of the table in LoadCombos, e.g. index 5 gives 240 minutes; -1 or any other
            // index falls back to 30.
            newSettings.SyncInterval =
                (cbContactSyncInterval.SelectedIndex == 0 ? 5 : // 5 min
                cbContactSyncInterval.SelectedIndex == 1 ? 10 : // 10 min
                cbContactSyncInterval.SelectedIndex == 2 ? 30 : // 30 min
                cbContactSyncInterval.SelectedIndex == 3 ? 60 : // 1 hr
                cbContactSyncInterval.SelectedIndex == 4 ? 120 : // 2 hrs
                cbContactSyncInterval.SelectedIndex == 5 ? 240 : // 4 hrs
                cbContactSyncInterval.SelectedIndex == 6 ? 360 : // 6 hrs
                cbContactSyncInterval.SelectedIndex == 7 ? 480 : // 8 hrs
                cbContactSyncInterval.SelectedIndex == 8 ? 600 : // 10 hrs
                cbContactSyncInterval.SelectedIndex == 9 ? 720 : // 12 hrs
                cbContactSyncInterval.SelectedIndex == 10 ? 1440 : // 24 hrs
                30);

            var activitySettings = config.ActivitySyncSettings;
            activitySettings.Enabled = cbActivitySync.Checked;
            activitySettings.SyncDirection = cbActivitySyncDirection.SelectedIndex;
            // Same table as for contacts, with the same fallback of 30 minutes.
            activitySettings.SyncInterval =
                (cbActivitySyncInterval.SelectedIndex == 0 ? 5 : // 5 min
                cbActivitySyncInterval.SelectedIndex == 1 ? 10 : // 10 min
                cbActivitySyncInterval.SelectedIndex == 2 ? 30 : // 30 min
                cbActivitySyncInterval.SelectedIndex == 3 ? 60 : // 1 hr
                cbActivitySyncInterval.SelectedIndex == 4 ? 120 : // 2 hrs
                cbActivitySyncInterval.SelectedIndex == 5 ? 240 : // 4 hrs
                cbActivitySyncInterval.SelectedIndex == 6 ? 360 : // 6 hrs
                cbActivitySyncInterval.SelectedIndex == 7 ? 480 : // 8 hrs
                cbActivitySyncInterval.SelectedIndex == 8 ? 600 : // 10 hrs
                cbActivitySyncInterval.SelectedIndex == 9 ? 720 : // 12 hrs
                cbActivitySyncInterval.SelectedIndex == 10 ? 1440 : // 24 hrs
                30);

            // The cast to int truncates, so 2.9 becomes 2.
            activitySettings.ActDbOli = (int)nudActDbOli.Value;
            activitySettings.SubusrOli = (int)nudSubusrOli.Value;
            activitySettings.UsrOli = (int)nudUsrOli.Value;

            // Index to days, e.g. 3 gives 30; with nothing selected the value is 14.
            activitySettings.FutureActivities =
                (cbFutureActivities.SelectedIndex == 0 ? 1 : // 1 day
                cbFutureActivities.SelectedIndex == 1 ? 7 : // 7 days
                cbFutureActivities.SelectedIndex == 2 ? 14 : // 14 days
                cbFutureActivities.SelectedIndex == 3 ? 30 : // 1 month
                cbFutureActivities.SelectedIndex == 4 ? 60 : // 2 months
                cbFutureActivities.SelectedIndex == 5 ? 180 : // 6 months
                cbFutureActivities.SelectedIndex == 6 ? 365 : // 1 year
                14);

            // Same day table as above, also defaulting to 14.
            activitySettings.PastActivities =
                (cbPastActivities.SelectedIndex == 0 ? 1 : // 1 day
                cbPastActivities.SelectedIndex == 1 ? 7 : // 7 days
                cbPastActivities.SelectedIndex == 2 ? 14 : // 14 days
                cbPastActivities.SelectedIndex == 3 ? 30 : // 1 month
                cbPastActivities.SelectedIndex == 4 ? 60 : // 2 months
                cbPastActivities.SelectedIndex == 5 ? 180 : // 6 months
                cbPastActivities.SelectedIndex == 6 ? 365 : // 1 year
                14);

            // The new-records flag and the group name belong to the contact settings.
            newSettings.SyncNewRecordsOnly = ckbNewRecordsOnly.Checked;
            newSettings.GroupName = txtGroupName.Text;

            // When SaveConfig returns false, no message is shown and the dialog stays open.
            if (ConfigManager.GetInstance.SaveConfig(config))
            {
                MessageBox.Show(LangStrings.SyncSettingsForm_btnSave_Click_Settings_saved_successfully__Please_restart_Outlook_to_apply_the_changes_);
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Calendar clearing runs only after an explicit Yes, with No as the default button.
        /// </summary>
        private void btnClearCalendar_Click(object sender, EventArgs e)
        {
            if (
                XtraMessageBox.Show(LangStrings.SyncSettingsForm_btnClearCalendar_Click_Do_you_really_wish_to_delete_all_Calendar_entries_in_Outlook_,
                    LangStrings.SyncSettingsForm_LoadWaitingTexts_Clear_calendar, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) ==
                DialogResult.Yes)
            {

                // Each run replaces the field, and ClearCalendarFinish reads this instance to
                // choose its message.
                tokenSource = new CancellationTokenSource();
                var token = tokenSource.Token;
                // Must be captured here on the UI thread; it throws when no synchronization
                // context is current. It lets the finish step run back on the UI thread.
                var ui = TaskScheduler.FromCurrentSynchronizationContext();
                // The description is a fixed English literal, unlike the localized waiting text.
                SetLoadingScreenVisibility(true, waitingText: LangStrings.SyncSettingsForm_LoadCombos_Counting_calendar_items___, description: "Please wait while desired items are removed. " + "This can take a long period of time" + " depending on the amount of contacts");
                XCalendarClearer connector = new XCalendarClearer(this);
                connector.StartQuery();
                // If the token is already cancelled before the task starts, the lambda never runs.
                Task t = Task.Factory.StartNew(() => { ClearingTestStart(token, connector, ui); }, token);

            }

        }

        /// <summary>
        /// Runs on a pool thread. When cancelled it posts ClearCalendarFinish to the UI scheduler
        /// with CancellationToken.None so that the finish still runs. Otherwise it starts
        /// ClearCalendar and relies on the Subscribers.ClearCalendar event to call
        /// ClearCalendarFinish.
        /// </summary>
        private void ClearingTestStart(CancellationToken token, XCalendarClearer connector, TaskScheduler ui)
        {
            Logger.GetInstance.Log("Started calendar cleaning process");

            if (token.IsCancellationRequested == true)
            {
                Task.Factory.StartNew(() => ClearCalendarFinish(), CancellationToken.None, TaskCreationOptions.None, ui);
                return;
            }
            Task.Factory.StartNew(() => ClearCalendar(connector, token), token);
            Subscribers.ClearCalendar += new CalendarHandler(
                ClearCalendarFinish);


        }

        /// <summary>
        /// Only the selected tab's label is refreshed; indexes other than 0 and 1 are ignored.
        /// </summary>
        private void timerSyncProgress_Tick(object sender, EventArgs e)
        {
            switch (xrTabControl.SelectedTabPageIndex)
            {
                case 0: // Contact sync
                    lbLastSyncContact.Text = Common.CurrentConfig.ContactMap.GetLastSyncFormatted();
                    break;
                case 1: // Activity sync
                    lbLastSyncActivity.Text = Common.CurrentConfig.ActivityMap.GetLastSyncFormatted();
                    break;
            }
        }
        /// <summary>
        /// Both outcomes end by closing the form without saving settings. On success, tasks must
        /// already be assigned, because reading Length on a null array throws.
        /// </summary>
        private void ClearCalendarFinish()
        {
            if (tokenSource.IsCancellationRequested)
            {
                MessageBox.Show(LangStrings.SyncSettingsForm_ClearCalendarFinish_Clearing_of_data_has_been_cancelled_);
            }
            else
            {
                MessageBox.Show(LangStrings.SyncSettingsForm_ClearCalendarFinish_Calendar_cleared_successfully_);
                if (tasks.Length != 0)
                    Task.Factory.StartNew(() =>
                    {
                        foreach (var task in tasks)
                        {
                            // Logs the inner exception of each faulted task's AggregateException
                            // from a background task, so the UI thread is not held up.
                            if (task.IsFaulted) { Logger.GetInstance.Log("Clearer exception " + task.Exception.InnerException, LogLevel.Error); }
                        }
                    });
            }
            this.Close();
        }
        /// <summary>
        /// Set by btnClearContacts_Click and read by the lambda there through this, so the lambda
        /// sees the field's value when it runs.
        /// </summary>
        XContactClearer connector;
        /// <summary>
        /// Shared by both clearing flows; each confirmed clear replaces it.
        /// </summary>
        CancellationTokenSource tokenSource;
        Task[] tasks;
        Microsoft.Office.Interop.Outlook._Items itemsOl;
        /// <summary>
        /// Mirrors the calendar flow but stores the clearer in a field rather than a local.
        /// </summary>
        private void btnClearContacts_Click(object sender, EventArgs e)
        {
            if (
                XtraMessageBox.Show(LangStrings.SyncSettingsForm_btnClearContacts_Click_Do_you_really_wish_to_delete_all_Contact_entries_in_Outlook_,
                    LangStrings.SyncSettingsForm_LoadWaitingTexts_Clear_calendar, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) ==
                DialogResult.Yes)
            {

                tokenSource = new CancellationTokenSource();
                var token = tokenSource.Token;
                var ui = TaskScheduler.FromCurrentSynchronizationContext();
                SetLoadingScreenVisibility(true, waitingText: LangStrings.SyncSettingsForm_LoadCombos_Counting_contacts___, description: "Please wait while desired items are removed. " + "This can take a long period of time" + " depending on the amount of contacts");
                // StartQuery is called on the UI thread before the background work begins.
                connector = new XContactClearer(this);
                connector.StartQuery();
                Task t = Task.Factory.StartNew(() => { ClearingContactStart(token, connector, ui); }, token);

            }
        }
        /// <summary>
        /// Unlike the calendar flow, completion is handled by a continuation that only logs faults
        /// and cancellations; no finish method runs when clearing succeeds.
        /// </summary>
        private void ClearingContactStart(CancellationToken token, XContactClearer connector, TaskScheduler ui)
        {
            Logger.GetInstance.Log("Started contact cleaning process");

            if (token.IsCancellationRequested == true)
            {
                Task.Factory.StartNew(() => ClearContactsFinish(), CancellationToken.None, TaskCreationOptions.None, ui);
                return;
            }
            Task task = Task.Factory.StartNew(() => ClearContacts(connector, token), token);
            // The continuation runs whatever the outcome, on the default scheduler, not the UI
            // scheduler.
            task.ContinueWith(t =>
            {
                if (task.IsFaulted)
                    Logger.GetInstance.Log("Contact clearing task fault " + task.Exception.InnerException, LogLevel.Error);
                // A cancelled task without a fault has a null Exception, so the null-conditional
                // keeps this line from throwing and logs an empty suffix.
                if (task.IsCanceled)
                    Logger.GetInstance.Log("Contact clearing cancelled " + task.Exception?.InnerException, LogLevel.Warning);

            });

        }

        /// <summary>
        /// Shows the loading screen, gets this.con from LoadGroups through the out parameter,
        /// subscribes to its updates, then calls UpdateGroup once right away.
        /// </summary>
        private void tsmiUpdateGroup_Click(object sender, EventArgs e)
        {
            SetLoadingScreenVisibility(true, LangStrings.SyncSettingsForm_LoadCombos_Looking_for_new_groups___);
            ApiHelper.Instance.LoadGroups(out this.con);
            this.con.ControlGotUpdated += con_ControlGotUpdated;

            this.UpdateGroup();
        }
        /// <summary>
        /// Only updates marked CreateNew cause another UpdateGroup call; other updates are ignored.
        /// </summary>
        void con_ControlGotUpdated(ControlUpdateActionArgs e)
        {
            if (e.CreateNew)
            {
                this.UpdateGroup();
            }
        }

        /// <summary>
        /// Switches controls according to synchronization (enabled/disabled).
        /// </summary>
        private void SwitchControlsForSync()
        {
            // Only the selected tab's controls follow their sync checkbox; the other tab's
            // controls are left as they were.
            switch (xrTabControl.SelectedTabPageIndex)
            {
                case 0: // Contact
                    // Sync direction
                    cbContactSyncDirection.Enabled = cbContactSync.Checked;
                    // Sync interval
                    cbContactSyncInterval.Enabled = cbContactSync.Checked;
                    // Group stuff
                    txtGroupName.Enabled = cbContactSync.Checked;
                    // The group toolbar buttons are enabled only while contact sync is checked.
                    tsbClearGroup.Enabled = cbContactSync.Checked;
                    tsbChooseGroup.Enabled = cbContactSync.Checked;
                    // Update Group
                    tsmiUpdateGroup.Enabled = cbContactSync.Checked;
                    // Clear log
                    btnClearLastSyncContact.Enabled = cbContactSync.Checked;
                    break;
                case 1: // Activity
                            // Sync direction
                    cbActivitySyncDirection.Enabled = cbActivitySync.Checked;
                    // Sync interval
                    cbActivitySyncInterval.Enabled = cbActivitySync.Checked;
                    break;
            }

            // Runs after the controls are toggled, whichever tab is selected.
            this.BringToFront();
        }
    }
}
