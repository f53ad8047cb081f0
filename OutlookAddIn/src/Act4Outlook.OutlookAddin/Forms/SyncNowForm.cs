/*
 * Runs one contact or activity sync between Outlook and Act as a background task while a small
 * borderless dialog shows progress, and closes itself once the task ends. Callers set the public
 * properties or call SyncConfigData before the form loads, because the sync methods read them only
 * when the task runs. The engine reports counts through ProgressCallback on the worker thread, and
 * a 500 ms UI timer copies the latest count into the progress panel. Closing the form cancels the
 * shared token, and the task's continuation reports a cancelled, failed or successful result on
 * the UI thread before closing the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MelriVia.Config;
using MelriVia.Log;
using MelriVia.OutlookAddin;
using MelriVia.OutlookAddin.Classes;
using Act4Outlook.Shared;
using DevExpress.Utils.Animation;
using DevExpress.XtraBars;
using DevExpress.XtraWaitForm;
using LanraTro.Lang;
using DevExpress.XtraEditors;

namespace Act4Outlook.OutlookAddin.Forms
{
    public class SyncNowForm : XtraForm
    {
        /// <summary>
        /// Passed to every engine call; true limits the sync to new records.
        /// </summary>
        private bool _newRecordsOnly;
        private readonly SyncType _syncType;
        private CancellationTokenSource _cts;
        private int _progress;
        private System.Windows.Forms.Timer _timer;
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string ActivityType { get; set; }
        public ContactFieldMap ContactFieldMap { get; set; }
        public string OverwriteAction { get; set; }
        public HashSet<string> FieldsToDupeCheck { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// Write-only inverse of _newRecordsOnly: setting true stores false, so existing contacts
        /// are updated too.
        /// </summary>
        public bool UpdateExistingContacts { set => _newRecordsOnly = !value; }
        public bool CreateMissingContacts { get; set; }

        /// <summary>
        /// Copies only the contact map, overwrite action, duplicate-check fields and group name;
        /// activity settings come from the other properties.
        /// </summary>
        public void SyncConfigData(ConfigurationItem config)
        {
            ContactFieldMap = config.ContactMap;
            OverwriteAction = config.OverwriteAction;
            FieldsToDupeCheck = config.FieldsToDupeCheck;
            GroupName = config.ContactSyncSettings.GroupName;
        }

        /// <summary>
        /// The timer starts here, before Load, so the panel text refreshes from construction until
        /// OnSyncComplete stops it.
        /// </summary>
        public SyncNowForm(SyncType syncType, bool newRecordsOnly)
        {
            InitializeComponent();

            _newRecordsOnly = newRecordsOnly;

            _cts = new CancellationTokenSource();
            _timer = new System.Windows.Forms.Timer();

            _timer.Interval = 500;
            _timer.Tick += TimerOnTick;
            _timer.Start();

            _syncType = syncType;
        }

        /// <summary>
        /// Shows the last count the engine reported, so the label can lag the real count by up to
        /// one 500 ms interval.
        /// </summary>
        private void TimerOnTick(object sender, EventArgs e)
        {
            progressPanel1.Description = string.Format(LangStrings.SyncNowForm_TimerOnTick_Synced__0__records___, _progress);
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// An unknown sync type throws in StartSync; the catch shows that message and closes the
        /// form without starting a task.
        /// </summary>
        private void SyncNowForm_Load(object sender, EventArgs e)
        {
            try
            {
                LoadStrings();
                StartSync();
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, LangStrings.CAPTION_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }

        private void LoadStrings()
        {
            simpleButton1.Text = LangStrings.CAPTION_CANCEL;
        }

        /// <summary>
        /// Must run on the UI thread, because the continuation is scheduled on the synchronization
        /// context that is current here.
        /// </summary>
        private void StartSync()
        {
            Task t;
            _progress = 0;
            switch (_syncType)
            {
                case SyncType.OutlookToAct:
                    t = new Task(ContactSyncOutlookToAct);
                    break;
                case SyncType.ActToOutlook:
                    t = new Task(ContactSyncActToOutlook);
                    break;
                case SyncType.ActivitiesOutlookToAct:
                    t = new Task(ActivitySyncOutlookToAct);
                    break;
                case SyncType.ActivitiesActToOutlook:
                    t = new Task(ActivitySyncActToOutlook);
                    break;
                case SyncType.Contacts:
                    t = new Task(TwoWayContactSync);
                    break;
                case SyncType.Activities:
                    t = new Task(TwoWayActivitySync);
                    break;
                default:
                    t = null;
                    break;
            }

            if(t == null)
                throw new Exception(@"Sync is not configured in General Settings");

            // Runs OnSyncComplete on the UI thread whatever way the task ends, so message boxes
            // and Close happen there.
            t.ContinueWith(OnSyncComplete, TaskScheduler.FromCurrentSynchronizationContext());

            t.Start();
        }

        private void TwoWayActivitySync()
        {
            ActivitySyncActToOutlook();
            ActivitySyncOutlookToAct();
        }

        /// <summary>
        /// Act to Outlook runs first; if it throws, the Outlook to Act pass is skipped and the task
        /// ends faulted.
        /// </summary>
        private void TwoWayContactSync()
        {
            ContactSyncActToOutlook();

            ContactSyncOutlookToAct();
        }

        private void ContactSyncActToOutlook()
        {
            // Contact syncs pass DateTime.MinValue as the start date rather than FromDate.
            SyncEngine.Instance.ContactSyncActToOutlook(DateTime.MinValue, GroupName, _newRecordsOnly, ContactFieldMap, FieldsToDupeCheck, OverwriteAction, _cts.Token, ProgressCallback);
        }

        private void ContactSyncOutlookToAct()
        {
            SyncEngine.Instance.ContactSyncOutlookToAct(DateTime.MinValue, _newRecordsOnly, ContactFieldMap, FieldsToDupeCheck, OverwriteAction, _cts.Token, ProgressCallback);
        }

        private void ActivitySyncActToOutlook()
        {
            SyncEngine.Instance.ActivitySyncActToOutlook(FromDate, ToDate, ActivityType, _newRecordsOnly, _cts.Token, ProgressCallback);
        }

        private void OnSyncComplete(Task obj)
        {
            _timer.Stop();

            // A requested cancellation is reported as cancelled even if the task finished without
            // error, so this check must come before Close, which cancels the token again.
            if(obj.IsCanceled || _cts.IsCancellationRequested)
                XtraMessageBox.Show(LangStrings.SyncNowForm_OnSyncComplete_Sync_process_has_been_cancelled_, LangStrings.CAPTION_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            else if (obj.IsFaulted)
            {
                // For a faulted task the first inner exception replaces the aggregate, so the user
                // sees the engine's own message.
                Exception ex = obj.Exception;
                if (obj.Exception?.InnerExceptions != null)
                    ex = obj.Exception.InnerException;

                XtraMessageBox.Show(LangStrings.SyncNowForm_OnSyncComplete_Error_ + ex?.Message, LangStrings.CAPTION_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.GetInstance.Log(ex?.ToString(), LogLevel.Error);
            }
            else
                XtraMessageBox.Show(LangStrings.SyncNowForm_OnSyncComplete_Synced_data_successfully_, LangStrings.CAPTION_WARNING, MessageBoxButtons.OK, MessageBoxIcon.Information);

            Close();
        }

        private void ActivitySyncOutlookToAct()
        {
            SyncEngine.Instance.ActivitySyncOutlookToAct(FromDate, ToDate, ActivityType, _newRecordsOnly, _cts.Token, ProgressCallback);
        }

        /// <summary>
        /// Called from the worker thread; the int is only stored here and read later by
        /// TimerOnTick.
        /// </summary>
        private void ProgressCallback(int obj)
        {
            _progress = obj;
        }

        /// <summary>
        /// Both the cancel button and the Close in OnSyncComplete reach this, so cancellation also
        /// follows a finished sync.
        /// </summary>
        private void SyncNowForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            _cts?.Cancel();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a 262 by 120 borderless dialog with the progress panel above the cancel button
        /// and wires the Load and FormClosing handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
            this.SuspendLayout();
            // 
            // simpleButton1
            // 
            this.simpleButton1.Location = new System.Drawing.Point(91, 84);
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Size = new System.Drawing.Size(75, 23);
            this.simpleButton1.TabIndex = 0;
            this.simpleButton1.Text = "simpleButton1";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // progressPanel1
            // 
            this.progressPanel1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanel1.Appearance.Options.UseBackColor = true;
            this.progressPanel1.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.progressPanel1.Location = new System.Drawing.Point(12, 12);
            this.progressPanel1.Name = "progressPanel1";
            this.progressPanel1.Size = new System.Drawing.Size(231, 66);
            this.progressPanel1.TabIndex = 1;
            this.progressPanel1.Text = "progressPanel1";
            this.progressPanel1.WaitAnimationType = DevExpress.Utils.Animation.WaitingAnimatorType.Line;
            // 
            // SyncNowForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(262, 120);
            this.Controls.Add(this.progressPanel1);
            this.Controls.Add(this.simpleButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncNowForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SyncNowForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SyncNowForm_FormClosing);
            this.Load += new System.EventHandler(this.SyncNowForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components;

        private FormAssistant formAssistant1;
        private SimpleButton simpleButton1;
        private ProgressPanel progressPanel1;
    }
}
