/*
 * Loads the activity and contact synchronization settings into this form and fetches the list of
 * group names. On load, LoadCombos fills each choice list with localized entries. LoadConfig then
 * selects entries by stored position, so the order in which LoadCombos adds items defines what
 * each stored number means. Group names are fetched on a background task, and a continuation on
 * the UI thread hides the progress indicators, fills the group list and selects the saved group.
 * The Outlook application reference is only stored here, supplied either through the constructor
 * or through SetSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Microsoft.Office.Interop.Outlook;
using MelriVia.OutlookAddin.Classes;
using Microsoft.Office.Tools.Outlook;
using MelriVia.Log;
using LanraTro.Lang;
using Outlook = Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;

namespace Act4Outlook.OutlookAddin.Forms
{
    public partial class SyncSettingsForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// For keeping reference of the current outlook application
        /// </summary>
        public Microsoft.Office.Interop.Outlook.Application OutlookApp { get; set; }

        /// <summary>
        /// Record count that every timer tick appends to the progress panel description.
        /// </summary>
        private int loadingTot;
        /// <summary>
        /// Created in SyncSettingsForm_Load with a 1000 ms interval, so TimerOnTick refreshes the
        /// description about once per second while the timer runs.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private CancellationTokenSource cancelLoad;

        /// <summary>
        /// Set at the end of SyncSettingsForm_Load even when a load step threw, because the
        /// assignment sits outside the try block.
        /// </summary>
        private bool LoadComplete { get; set; }

        /// <summary>
        /// Passed to the group-load continuation; cancelling it before the fetch finishes keeps
        /// GroupLoadComplete from running.
        /// </summary>
        private CancellationTokenSource cancelGroup;
        /// <summary>
        /// Written by LoadGroupsOnStartup on a pool thread and read only in GroupLoadComplete after
        /// that task has ended; it stays null if the fetch faulted before assigning it.
        /// </summary>
        private List<string> Groups;

        /// <summary>
        /// Filled by LoadConfig and read again in GroupLoadComplete to find the saved group name.
        /// </summary>
        private MelriVia.Config.ConfigurationItem configItem;

        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.SimpleButton simpleButton4;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButton5;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.SimpleButton simpleButton6;
        private DevExpress.XtraEditors.SimpleButton simpleButton7;
        private DevExpress.XtraEditors.SimpleButton simpleButton8;

        /// <summary>
        /// Each access reads LangStrings again. The configuration stores an item's position in
        /// LoadCombos, not this text.
        /// </summary>
        private static string SyncModeItem1 => LangStrings.SyncSettingsForm_LoadCombos_Outlook_to_Act_;
        private static string SyncModeItem2 => LangStrings.SyncSettingsForm_LoadCombos_Act__to_Outlook;
        private static string SyncModeItem3 => LangStrings.SyncSettingsForm_LoadCombos__2_way_sync;
        private static string IntervalItem1 => LangStrings.SyncSettingsForm_LoadCombos__5_minutes;
        private static string IntervalItem2 => LangStrings.SyncSettingsForm_LoadCombos__10_minutes;
        private static string IntervalItem3 => LangStrings.SyncSettingsForm_LoadCombos__30_minutes;
        private static string IntervalItem4 => LangStrings.SyncSettingsForm_LoadCombos__1_hours;
        private static string IntervalItem5 => LangStrings.SyncSettingsForm_LoadCombos__2_hours;
        private static string IntervalItem6 => LangStrings.SyncSettingsForm_LoadCombos__4_hours;
        private static string IntervalItem7 => LangStrings.SyncSettingsForm_LoadCombos__6_hours;
        private static string IntervalItem8 => LangStrings.SyncSettingsForm_LoadCombos__8_hours;
        private static string IntervalItem9 => LangStrings.SyncSettingsForm_LoadCombos__10_hours;
        private static string IntervalItem10 => LangStrings.SyncSettingsForm_LoadCombos__12_hours;
        private static string IntervalItem11 => LangStrings.SyncSettingsForm_LoadCombos__24_hours;
        private static string RangeItem1 => LangStrings.SyncSettingsForm_LoadCombos__1_day;
        private static string RangeItem2 => LangStrings.SyncSettingsForm_LoadCombos__7_days;
        private static string RangeItem3 => LangStrings.SyncSettingsForm_LoadCombos__14_days;
        private static string RangeItem4 => LangStrings.SyncSettingsForm_LoadCombos__1_months;
        private static string RangeItem5 => LangStrings.SyncSettingsForm_LoadCombos__2_months;
        private static string RangeItem6 => LangStrings.SyncSettingsForm_LoadCombos__6_months;
        private static string RangeItem7 => LangStrings.SyncSettingsForm_LoadCombos__1_year;

        /// <summary>
        /// Chains to the parameterless constructor, so InitializeComponent runs before the
        /// application reference is stored.
        /// </summary>
        public SyncSettingsForm(Microsoft.Office.Interop.Outlook.Application app) : this() {
            OutlookApp = app;
        }

        /// <summary>
        /// Replaces the Outlook reference after the form has been constructed.
        /// </summary>
        public void SetSettings(Microsoft.Office.Interop.Outlook.Application app) {
            OutlookApp = app;
        }

        public SyncSettingsForm() {
            InitializeComponent();
        }

        private void SyncSettingsForm_Load(object sender, EventArgs e) {
            try {
                LoadStrings();

                timer1 = new System.Windows.Forms.Timer();
                timer1.Tick += TimerOnTick;
                timer1.Interval = 1000;
                
                cancelLoad = new CancellationTokenSource();
                cancelGroup = new CancellationTokenSource();
                this.tbcSyncStatus.ShowTabHeader = DefaultBoolean.False;
                pbBar.BringToFront();

                // LoadCombos must run before LoadConfig, because LoadConfig selects entries by
                // index and needs the items to exist first.
                LoadCombos();
                LoadConfig();

                // The task is created unstarted so the continuation can be attached before any
                // work begins. It is started only after LoadConfig has assigned configItem, so
                // GroupLoadComplete can read it; if an earlier step throws, no fetch is started.
                Task t = new Task(LoadGroupsOnStartup);
                // TaskContinuationOptions.None runs the continuation whether the fetch succeeds or
                // faults. The synchronization-context scheduler makes it touch the controls on the
                // UI thread.
                t.ContinueWith(GroupLoadComplete, cancelGroup.Token, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
                t.Start();
            }
            catch (Exception Ex) {
                // The full exception text goes to the log, while the user sees only the message.
                MelriVia.Log.Logger.GetInstance.Log(Ex.ToString(), MelriVia.Log.LogLevel.Error);
                XtraMessageBox.Show(Ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            LoadComplete = true;
        }

        private void LoadStrings() {
        }

        private void TimerOnTick(object sender, EventArgs e) {
            try {
                // Any exception is swallowed, so a failed update never escapes the tick handler.
                progressPanel1.Description = LangStrings.SyncSettingsForm_TimerOnTick_Processed_records__ + loadingTot;
            }
            catch (Exception) {
            }
        }

        private void GroupLoadComplete(Task obj) {
            // A faulted task carries an AggregateException; its InnerException holds the first
            // wrapped error, whose message is shown to the user.
            if (obj.IsFaulted) {
                MelriVia.Log.Logger.GetInstance.Log(obj.Exception.ToString(), MelriVia.Log.LogLevel.Error);
                XtraMessageBox.Show(obj.Exception.InnerException.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // The progress indicators are hidden and the group list is shown on every outcome,
            // including a failed fetch.
            pbSyncProgress.Visible = false;
            cbSyncQueue.Visible = true;
            pbBar.Visible = false;

            // A null or empty result leaves the group list without items and without a selection.
            if (Groups != null && Groups.Count > 0) {
                this.cbSyncQueue.Properties.Items.AddRange(Groups.ToArray());
                cbSyncQueue.SelectedIndex = 0;
            }

            // The saved group name replaces the default selection of the first entry made just
            // above.
            if (!string.IsNullOrEmpty(configItem.ContactSyncSettings.GroupName)) {
                cbSyncQueue.SelectedItem = configItem.ContactSyncSettings.GroupName;
            }

        }

        private void LoadGroupsOnStartup() {
            // Runs on a thread-pool thread; the result is handed over only through the Groups
            // field.
            Groups = ApiHelper.Instance.GetAllGroupNames();
        }
        
        /// <summary>
        /// lettura config
        /// </summary>
        private void LoadConfig() {
            MelriVia.Config.ConfigManager cnn = new MelriVia.Config.ConfigManager();

            // When no stored configuration is returned, a new ConfigurationItem supplies the
            // values.
            configItem = cnn.LoadConfig() ??  new MelriVia.Config.ConfigurationItem();

            cbSyncCalendarToOutlook.Checked = configItem.ActivitySyncSettings.Enabled;
            // Stored values are list positions. SyncDirection ranges over 0 to 2 and SyncInterval
            // over 0 to 10, so a SyncInterval of 3 selects IntervalItem4, the fourth entry.
            // PastActivities and FutureActivities range over 0 to 6 across the RangeItem entries.
            cbSyncDirection.SelectedIndex = configItem.ActivitySyncSettings.SyncDirection;
            cbSyncOnTimerTriggered.SelectedIndex = configItem.ActivitySyncSettings.SyncInterval;
            cbFolderActivity.SelectedIndex = configItem.ActivitySyncSettings.PastActivities;
            cbCbDateFolder.SelectedIndex = configItem.ActivitySyncSettings.FutureActivities;
            cbCalendarOnCardIsNotCompulsory.Checked = configItem.ActivitySyncSettings.SyncNewRecordsOnly;

            // Contact settings use the same direction and interval positions as activity settings,
            // but have no date-range lists.
            cbSyncContactsToOutlook.Checked = configItem.ContactSyncSettings.Enabled;
            cbSyncDirectionContacts.SelectedIndex = configItem.ContactSyncSettings.SyncDirection;
            cbSyncOnTimerTriggeredContacts.SelectedIndex = configItem.ContactSyncSettings.SyncInterval;
            cbContactOnCardIsNotCompulsory.Checked = configItem.ContactSyncSettings.SyncNewRecordsOnly;
        }

        /// <summary>
        /// caricamento combo box
        /// </summary>
        private void LoadCombos() {
            this.cbSyncDirection.Properties.Items.Add(SyncModeItem1);
            this.cbSyncDirection.Properties.Items.Add(SyncModeItem2);
            this.cbSyncDirection.Properties.Items.Add(SyncModeItem3);
            // This default holds only until LoadConfig overwrites it with the stored index.
            cbSyncDirection.SelectedIndex = 0;

            this.cbSyncDirectionContacts.Properties.Items.Add(SyncModeItem1);
            this.cbSyncDirectionContacts.Properties.Items.Add(SyncModeItem2);
            this.cbSyncDirectionContacts.Properties.Items.Add(SyncModeItem3);
            cbSyncDirectionContacts.SelectedIndex = 0;

            this.cbSyncOnTimerTriggered.Properties.Items.Add(IntervalItem1);
            this.cbSyncOnTimerTriggered.Properties.Items.Add(IntervalItem2);
            this.cbSyncOnTimerTriggered.Properties.Items.Add(IntervalItem3);
            this.cbSyncOnTimerTriggered.Properties.Items.Add(IntervalItem4);
            this.cbSyncOnTimerTriggered.Properties.Items.Add(IntervalItem5);
            this.cbSyncOnTimerTriggered.Properties.Items.Add(IntervalItem6);
            this.cbSyncOnTimerTriggered.Properties.Items.Add(IntervalItem7);
            this.cbSyncOnTimerTriggered.Properties.Items.Add(IntervalItem8);
            this.cbSyncOnTimerTriggered.Properties.Items.Add(IntervalItem9);
            this.cbSyncOnTimerTriggered.Properties.Items.Add(IntervalItem10);
            this.cbSyncOnTimerTriggered.Properties.Items.Add(IntervalItem11);
            // Index 1 selects IntervalItem2, the second entry, until LoadConfig applies the stored
            // interval.
            cbSyncOnTimerTriggered.SelectedIndex = 1;

            this.cbSyncOnTimerTriggeredContacts.Properties.Items.Add(IntervalItem1);
            this.cbSyncOnTimerTriggeredContacts.Properties.Items.Add(IntervalItem2);
            this.cbSyncOnTimerTriggeredContacts.Properties.Items.Add(IntervalItem3);
            this.cbSyncOnTimerTriggeredContacts.Properties.Items.Add(IntervalItem4);
            this.cbSyncOnTimerTriggeredContacts.Properties.Items.Add(IntervalItem5);
            this.cbSyncOnTimerTriggeredContacts.Properties.Items.Add(IntervalItem6);
            this.cbSyncOnTimerTriggeredContacts.Properties.Items.Add(IntervalItem7);
            this.cbSyncOnTimerTriggeredContacts.Properties.Items.Add(IntervalItem8);
            this.cbSyncOnTimerTriggeredContacts.Properties.Items.Add(IntervalItem9);
            this.cbSyncOnTimerTriggeredContacts.Properties.Items.Add(IntervalItem10);
            this.cbSyncOnTimerTriggeredContacts.Properties.Items.Add(IntervalItem11);
            cbSyncOnTimerTriggeredContacts.SelectedIndex = 1;

            this.cbFolderActivity.Properties.Items.Add(RangeItem1);
            this.cbFolderActivity.Properties.Items.Add(RangeItem2);
            this.cbFolderActivity.Properties.Items.Add(RangeItem3);
            this.cbFolderActivity.Properties.Items.Add(RangeItem4);
            this.cbFolderActivity.Properties.Items.Add(RangeItem5);
            this.cbFolderActivity.Properties.Items.Add(RangeItem6);
            this.cbFolderActivity.Properties.Items.Add(RangeItem7);
            // Index 1 selects RangeItem2 as the initial range; the future-range list below uses
            // the same default.
            cbFolderActivity.SelectedIndex = 1;

            this.cbCbDateFolder.Properties.Items.Add(RangeItem1);
            this.cbCbDateFolder.Properties.Items.Add(RangeItem2);
            this.cbCbDateFolder.Properties.Items.Add(RangeItem3);
            this.cbCbDateFolder.Properties.Items.Add(RangeItem4);
            this.cbCbDateFolder.Properties.Items.Add(RangeItem5);
            this.cbCbDateFolder.Properties.Items.Add(RangeItem6);
            this.cbCbDateFolder.Properties.Items.Add(RangeItem7);
            cbCbDateFolder.SelectedIndex = 1;
        }
    }
}
