/*
 * Hosts the add-in's Outlook ribbon and, once started, loads configuration, checks the licence and
 * launches the periodic Activity and Contact syncs. InitializeAddinComponents hands
 * InitializeAddin to a BackgroundWorker. That worker loads or creates the configuration, validates
 * the licence, arms a licence timer and initializes the shared SyncEngine. It then starts
 * ActivitySyncAsync and ContactSyncAsync as tasks when their SyncAtStartup flags are set. Each
 * loop compares its last-sync time with its configured interval, saves the new time as ticks, and
 * calls the engine in the configured direction until its cancellation token is signalled.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Web;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Core;

using Act4Outlook;
using Act4Outlook.OutlookAddin;
using Act4Outlook.Config;

using Exception = System.Exception;
using System.Threading.Tasks;
using MelriVia.Config;
using MelriVia.Log;
using MelriVia.Lic;
using MelriVia.OutlookAddin.Classes;
using MelriVia.Shared;
using Newtonsoft.Json;
using System.ComponentModel;
using MelriVia.OutlookAddin;

namespace MelriVia.OutlookAddin
{
    [ComVisible(true)]
    public partial class Ribbon1 : IRibbonExtensibility
    {
        /// <summary>
        /// InitializeAddin calls InvalidateControl on this at the end of a successful start-up, so
        /// it must already be assigned by then.
        /// </summary>
        private IRibbonUI ribbon;
        private QuickAttachProgress _pbarQuickAttach = null;
        public static Microsoft.Office.Interop.Outlook.Application _outlookApplication { get; set; }
        /// <summary>
        /// Reset to false by InitializeAddinComponents; it stays false if anything throws before
        /// the licence has passed.
        /// </summary>
        internal bool IsProgramInitialized { get; set; }
        private Logger _logger;
        private ConfigManager _oConfigManager;
        private ConfigurationItem _oConfigurationItem;

        private LoaderForm frmProgress = null;
        private volatile bool loaderShown, progressShown;
        private string Title;
        private string TitleErr;

        private ApiHelper apiHelper;
        private BackgroundWorker backgroundWorker;
        private System.Windows.Forms.Timer timer;

        private string mailLink4hd = string.Empty;
        /// <summary>
        /// Last-sync moments for the activity loop and the contact loop respectively; each loop
        /// reads and overwrites only its own field.
        /// </summary>
        private DateTime OLSyncStartDate, ACTSyncStartDate;

        private CancellationTokenSource tokenSourceActivity = null; // activity相关异步工作
        private CancellationTokenSource tokenSourceContact = null;  // contact相关异步工作          
        private Task taskActivity = null; // Activity异步任务
        private Task taskContact = null;  // Contact异步任务

        SyncEngine syncEngine = null;
        KapiHelper kapiHelper = null;
        string mappedMailLink4hd = "";
        string actToken4hd = "";
        private string lMJfkxEE03, qOFfpULwHD;
        /// <summary>
        /// Only creates the cancellation sources, timer and worker; configuration and licence work
        /// wait for InitializeAddinComponents.
        /// </summary>
        public Ribbon1()
        {
            tokenSourceActivity = new CancellationTokenSource();

            syncEngine = MelriVia.OutlookAddin.Classes.SyncEngine.Instance;
            actToken4hd = "";

            _logger = Logger.GetInstance;

            Title = Helper.GetTranslation(Helper.T_STR.PRODUCT_NAME);
            TitleErr = Helper.GetTranslation(Helper.T_STR.PRODUCT_NAME);

            timer = new System.Windows.Forms.Timer();

            tokenSourceContact = new CancellationTokenSource();
            backgroundWorker = new BackgroundWorker();
        }

        /// <summary>
        /// Runs InitializeAddin off the UI thread. The handler is added on every call, and
        /// RunWorkerAsync throws while the worker is still busy, so a second call either throws or,
        /// after completion, runs InitializeAddin twice.
        /// </summary>
        private void InitializeAddinComponents()
        {
            IsProgramInitialized = false;

            backgroundWorker.DoWork += InitializeAddin;
            backgroundWorker.RunWorkerAsync();
        }

        private void InitializeAddin(object sender, DoWorkEventArgs e)
        {
            try
            {
                _oConfigManager = new ConfigManager();
                apiHelper = ApiHelper.Instance;
                kapiHelper = KapiHelper.Instance;

                // A missing configuration is replaced by defaults and saved at once, so later
                // reads find one.
                _oConfigurationItem = _oConfigManager.GetConfigurationItem();
                if (_oConfigurationItem == null)
                {
                    _oConfigurationItem = new ConfigurationItem();
                    ConfigManager.UpsertConfig(_oConfigurationItem);
                }

                if (_oConfigurationItem.MapContactInfo == null)
                {
                    _oConfigurationItem.MapContactInfo = new Act4Outlook.Shared.ContactFieldMap(); ;
                }


                try
                {
                    #region 获取产品授权信息
                    var licObj = new QLicenseManager();

                    // A failed check throws into the inner catch, which shows ERROR-0001 and
                    // returns before any sync starts or any button is invalidated.
                    if (licObj.CheckLicensed() == false)
                    {
                        throw new Exception("license is invalid");
                    }

                    // GetErrInfo text is only logged; it does not stop start-up once CheckLicensed
                    // has returned true.
                    if (!string.IsNullOrEmpty(licObj.GetErrInfo()))
                    {
                        _logger.Log("no licObj error");
                        _logger.Log("license is invalid : " + licObj.GetErrInfo());
                    }

                    // The timer from the constructor, or from an earlier run, is stopped and
                    // disposed before a fresh one is armed, so only one ticks.
                    timer?.Stop();
                    timer?.Dispose();
                    timer = new System.Windows.Forms.Timer();
                    timer.Interval = 1 * 82980000;
                    timer.Enabled = true;
                    timer.Tick += new EventHandler(_timer_Tick);
                    timer.Start();

                    // Removing the handler before adding it keeps at most one subscription of it
                    // on licObj.
                    licObj.LicenseDeleted -= new QLicenseManager.LicenseDeletedEventHandler(QLicenseManager_LicenseDeleted);
                    licObj.LicenseDeleted += new QLicenseManager.LicenseDeletedEventHandler(QLicenseManager_LicenseDeleted);
                    #endregion


                    // Runs the tick handler once now instead of waiting a full timer interval.
                    _timer_Tick(sender, e);

                    // The engine must receive the Outlook Application before either sync task
                    // below calls into it.
                    syncEngine.Initialize(Globals.ThisAddIn.Application);
                    IsProgramInitialized = true; // the licence has passed: the start-up syncs below log in


                    #region Activity Sync
                    if (_oConfigurationItem.ActivitySyncSettings.SyncAtStartup)
                    {
                        PerformInitializeAndLoginCheck();

                        ActivitySyncConfigManager oActivitySyncConfigManager = new ActivitySyncConfigManager();
                        Act4Outlook.Config.SyncConfigItem actConfig = oActivitySyncConfigManager.GetSyncConfigItem();
                        if (actConfig == null)
                        {
                            actConfig = new Act4Outlook.Config.SyncConfigItem();
                        }

                        // The saved ticks seed OLSyncStartDate, so the first pass of
                        // ActivitySyncAsync waits out whatever remains of the interval since the
                        // previous run.
                        OLSyncStartDate = new DateTime(actConfig.OLLastSyncTime);

                        // The token only prevents the task from starting if it is already
                        // cancelled; after that, the loop checks IsCancellationRequested itself.
                        taskActivity = Task.Run(ActivitySyncAsync, tokenSourceActivity.Token);
                    }
                    #endregion 


                    #region Contact Sync
                    if (_oConfigurationItem.ContactSyncSettings.SyncAtStartup)
                    {
                        PerformInitializeAndLoginCheck();

                        ContactSyncConfigManager oContactSyncConfigManager = new ContactSyncConfigManager();
                        Act4Outlook.Config.SyncConfigItem contactConfig = oContactSyncConfigManager.GetSyncConfigItem();
                        if (contactConfig == null)
                        {
                            contactConfig = new Act4Outlook.Config.SyncConfigItem();
                        }
                        ACTSyncStartDate = new DateTime(contactConfig.OLLastSyncTime);

                        taskContact = Task.Run(ContactSyncAsync, tokenSourceContact.Token);
                    }
                    #endregion
                }
                catch (Exception exp)
                {
                    // Every exception in the inner block lands here and is reported under the
                    // licence message, not only licence failures.
                    MessageBox.Show(Helper.GetTranslation(Helper.T_STR.CHECK_LICENSE) + " ERROR-0001: " + exp.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }


            }
            catch (Exception exp)
            {
                // Failures from ConfigManager or the helper singletons are reported as ERROR-0004.
                // Returning skips the invalidation below, so the buttons keep their earlier state.
                MessageBox.Show(Helper.GetTranslation(Helper.T_STR.INIT_OUTLOOK_ADDIN) + " ERROR-0004: " + exp.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            _logger.Log("InitializeAddin Start");

            IsProgramInitialized = true;
            // Invalidating makes Office re-query these controls' callbacks now that
            // IsProgramInitialized is true; this runs on the worker thread.
            ribbon.InvalidateControl("btnShowReminders");
            ribbon.InvalidateControl("btnPerformFullSync");
            ribbon.InvalidateControl("btnSyncThisFolder");
            ribbon.InvalidateControl("btnActivitySync");
            ribbon.InvalidateControl("btnContactsSync");
        }

        /// <summary>
        /// Polls until the configured interval has passed since OLSyncStartDate, then syncs once
        /// and repeats. Any exception is caught outside the loop, so it ends the task and no
        /// further activity syncs run from it.
        /// </summary>
        private void ActivitySyncAsync()
        {
            try
            {
                do
                {
                    var hourSpan = _oConfigurationItem.ActivitySyncSettings.GetSyncInterval();

                    // Example: with a 2 h interval, a last sync at 10:00 and the time now 11:30,
                    // 12:00 is later, so the loop sleeps five minutes. In a do-while, continue
                    // jumps to the while test, so cancellation is checked after every sleep.
                    if (OLSyncStartDate.Add(hourSpan) > DateTime.Now)
                    {
                        Thread.Sleep(5 * 60 * 1000);
                        continue;
                    }

                    _logger.Log(":::::::::::::::::::::::" + DateTime.Now.ToString());
                    _logger.Log("||" + DateTime.Now.Add(hourSpan));

                    Act4Outlook.Config.ActivitySyncConfigManager oActivitySyncConfigManager = new Act4Outlook.Config.ActivitySyncConfigManager();
                    var activityConfigItem = oActivitySyncConfigManager.GetSyncConfigItem() ?? new Act4Outlook.Config.SyncConfigItem();
                    // The new time is saved before syncing, so after a sync that throws, the next
                    // start-up still measures its interval from this moment.
                    activityConfigItem.OLLastSyncTime = DateTime.Now.Ticks;
                    oActivitySyncConfigManager.UpsertConfig(activityConfigItem);

                    OLSyncStartDate = DateTime.Now;

                    var olStartDate = _oConfigurationItem.ActivitySyncSettings.OutlookSyncFromDate;
                    var actStartDate = _oConfigurationItem.ActivitySyncSettings.GetFutureActivityDate();

                    // A SyncDirection matching none of the three values syncs nothing, yet the
                    // time above has already advanced.
                    if (_oConfigurationItem.ActivitySyncSettings.SyncDirection == (int)Helper.SYNC_DIRECTION.OUTLOOK_TO_ACT)
                    {
                        syncEngine.ActivitySyncOutlookToAct(olStartDate, actStartDate, _oConfigurationItem.ActivityType,
                            _oConfigurationItem.ActivitySyncSettings.SyncNewRecordsOnly, token: tokenSourceActivity.Token);
                    }
                    else if (_oConfigurationItem.ActivitySyncSettings.SyncDirection == (int)Helper.SYNC_DIRECTION.ACT_TO_OUTLOOK)
                    {
                        syncEngine.ActivitySyncActToOutlook(olStartDate, actStartDate, _oConfigurationItem.ActivityType,
                            _oConfigurationItem.ActivitySyncSettings.SyncNewRecordsOnly, token: tokenSourceActivity.Token);
                    }
                    else if (_oConfigurationItem.ActivitySyncSettings.SyncDirection == (int)Helper.SYNC_DIRECTION.BOTH) // 两者都进行同步
                    {
                        // For BOTH, Act to Outlook runs first, then Outlook to Act with the same
                        // dates and token.
                        syncEngine.ActivitySyncActToOutlook(olStartDate, actStartDate, _oConfigurationItem.ActivityType,
                            _oConfigurationItem.ActivitySyncSettings.SyncNewRecordsOnly, token: tokenSourceActivity.Token);
                        syncEngine.ActivitySyncOutlookToAct(olStartDate, actStartDate, _oConfigurationItem.ActivityType,
                            _oConfigurationItem.ActivitySyncSettings.SyncNewRecordsOnly, token: tokenSourceActivity.Token);
                    }

                    _logger.Log("Activity Sync to ACT and Outlook completed...");
                }
                while (!tokenSourceActivity.IsCancellationRequested);
            }
            catch (Exception exp)
            {
                _logger.Log("Ribbon1.cs -> Activity Sync error, Error Message: " + exp.ToString(), LogLevel.Error);
            }

            _logger.Log("OutlookAddin exited...");
        }


        /// <summary>
        /// Uses the same polling scheme as ActivitySyncAsync, driven by ContactSyncSettings,
        /// ACTSyncStartDate and tokenSourceContact.
        /// </summary>
        private void ContactSyncAsync()
        {
            try
            {
                do
                {
                    var hourSpan = _oConfigurationItem.ContactSyncSettings.GetSyncInterval();
                    if (ACTSyncStartDate.Add(hourSpan) > DateTime.Now)
                    {
                        Thread.Sleep(5 * 60000);
                        continue;
                    }

                    _logger.Log(":::::::::::::::::::::::" + DateTime.Now.ToString());
                    _logger.Log("||" + DateTime.Now.Add(hourSpan));

                    // Captures the previous sync time before it is overwritten; the engine
                    // receives this earlier value as its start date.
                    var syncStartDate = ACTSyncStartDate;

                    Act4Outlook.Config.ContactSyncConfigManager oContactSyncConfigManager = new Act4Outlook.Config.ContactSyncConfigManager();
                    var contactConfigItem = oContactSyncConfigManager.GetSyncConfigItem() ?? new Act4Outlook.Config.SyncConfigItem();
                    contactConfigItem.OLLastSyncTime = DateTime.Now.Ticks;
                    oContactSyncConfigManager.UpsertConfig(contactConfigItem);

                    ACTSyncStartDate = DateTime.Now;

                    // Only OUTLOOK_TO_ACT syncs toward Act. Every other value, BOTH included, runs
                    // only the Act-to-Outlook direction into the configured FolderName.
                    if (_oConfigurationItem.ContactSyncSettings.SyncDirection == (int)Helper.SYNC_DIRECTION.OUTLOOK_TO_ACT)
                    {
                        syncEngine.ContactSyncOutlookToAct(syncStartDate, _oConfigurationItem.ContactSyncSettings.SyncNewRecordsOnly,
                            _oConfigurationItem.MapContactInfo, _oConfigurationItem.FieldsToDupeCheck,
                            _oConfigurationItem.DupeCheckAction, token: tokenSourceContact.Token);
                    }
                    else
                    {
                        syncEngine.ContactSyncActToOutlook(syncStartDate, _oConfigurationItem.ContactSyncSettings.FolderName,
                            _oConfigurationItem.ContactSyncSettings.SyncNewRecordsOnly, _oConfigurationItem.MapContactInfo,
                            _oConfigurationItem.FieldsToDupeCheck, _oConfigurationItem.DupeCheckAction, token: tokenSourceContact.Token);
                    }

                    _logger.Log("End of SyncContactFromOutlookToACT...");
                }
                while (!tokenSourceContact.IsCancellationRequested);
            }
            catch (Exception exp)
            {
                _logger.Log("Ribbon1.cs-> Contact Sync err, Error Message: " + exp.ToString(), LogLevel.Error);
            }

            _logger.Log("SyncContactThreadFunc exited...");
        }

    }
}
