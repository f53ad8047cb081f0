/*
 * Hooks Outlook's send, Sent Items, Inbox and Calendar events and forwards matching mail and
 * meetings to a remote API through ApiHelper (APIType 0) or KapiHelper (APIType 1). Outgoing mail
 * is tagged by an ID in ItemSend and matched again when its copy lands in Sent Items. Incoming
 * unread mail is queued by OnIncomingEmail and drained one item per five-second tick of a UI
 * timer, and new calendar items open a prefilled CreateActivityForm. The upload paths check the
 * licence, log in on demand behind a loader window, save the mail to a temporary .msg file, look
 * up contact IDs by SMTP address and attach the file. Startup loads the configuration before any
 * handler is wired, since the handlers read _config.
 */
namespace MelriVia.OutlookAddin
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Net.Mail;
    using System.Security.Cryptography;
    using System.Text;
    using System.Timers;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.CSharp.RuntimeBinder;
    using Microsoft.Office.Tools.Outlook;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using Act4Outlook.OutlookAddin;
    using Act4Outlook.OutlookPlugin;
    using Act4Outlook.Shared;
    using MelriVia.OutlookAddin.Classes;
    using AWAI.Framework.Classes;
    using MelriVia.Config;
    using MelriVia.Lic;
    using System.IO;
    using Outlook = Microsoft.Office.Interop.Outlook;
    using Office = Microsoft.Office.Core;

    public sealed partial class ThisAddIn
    {
        #region Fields

        /// <summary>
        /// Shared logger instance that the handlers use for progress and error lines.
        /// </summary>
        private Log.Logger logger = Log.Logger.GetInstance;
        /// <summary>
        /// Static copy of the host Application, set in ThisAddIn_Startup and read through
        /// outlookInstance; it stays null until startup has run.
        /// </summary>
        private static Outlook.Application _outlookApplication = null;
        static public string myAddress = "MelriVia";

        /// <summary>
        /// Only cleared in this class; while it is true, the next ItemSend clears it and records
        /// that mail's ID in manuallySentMailIDs, so OnSentEmail skips that mail once.
        /// </summary>
        public static bool bSendingManually = false;
        Config.ConfigurationItem _config;
        Config.ConfigManager _configManager = null;
        static string version = "Act4 OutlookWeb Web v1.1.0";
        static string messageBoxCaption = "MelriVia";
        /// <summary>
        /// Re-entrancy guard for _incomingTimer_Elapsed: a tick that arrives while a previous one
        /// is still processing, for example while a MessageBox pumps messages, returns at once.
        /// </summary>
        public static bool timerIsRunning;
        /// <summary>
        /// Replaced by an empty list each time InitializeAddinComponents runs.
        /// </summary>
        static public List<object> fakEmailsSentToAddIn = new List<object>();
        LoaderForm frmLoad = null;
        /// <summary>
        /// Inbox mails waiting for ProcessIncomingEmail; filled by OnIncomingEmail and drained one
        /// per timer tick in arrival order.
        /// </summary>
        private Queue<object> itemsPendingHandling = new Queue<object>();
        /// <summary>
        /// ID of the last mail queued, so a second ItemAdd for the same mail right after the first
        /// is dropped before the queue is scanned.
        /// </summary>
        private string lastItemID;
        /// <summary>
        /// IDs recorded by ItemSend while bSendingManually was set; OnSentEmail removes an ID on
        /// its first match, so each entry suppresses one Sent Items arrival.
        /// </summary>
        private List<string> manuallySentMailIDs = new List<string>();
        /// <summary>
        /// IDs recorded by ItemSend when AttachAllSentItems is off; OnSentEmail uploads a sent mail
        /// only if its ID is here and removes one entry on use. Duplicates are kept, so two sends
        /// with equal subject and body each have an entry.
        /// </summary>
        private List<string> sentMailIDsToAttach = new List<string>();
        private Office.CommandBarButton toolbarPushButton;
        /// <summary>
        /// Windows Forms timer, so its ticks run on the UI thread through the message loop.
        /// </summary>
        private System.Windows.Forms.Timer _incomingTimer;
        /// <summary>
        /// Kept in fields because the ItemAdd subscriptions live on these Items objects; a
        /// reference held only in a local could be garbage-collected and the events would stop
        /// arriving.
        /// </summary>
        private Outlook.Items _sentItems, _inboxItems, _calendarItems;
        public event EventHandler activateReadingMessage;
        /// <summary>
        /// Read-only view of the loaded configuration for other classes; null before
        /// InitializeAddinComponents has run.
        /// </summary>
        internal Config.ConfigurationItem Configuration => _config;
        /// <summary>
        /// Static access to the Application captured at startup.
        /// </summary>
        internal static Outlook.Application outlookInstance => _outlookApplication;
        #endregion

        /// <summary>
        /// Stores the factory in Globals.Factory before initialization, because InitializeControls
        /// in the designer part uses it to create the custom task pane collection.
        /// </summary>
        public ThisAddIn(Factory factory, IServiceProvider serviceProvider) : base(factory, serviceProvider)
        {
            Globals.Factory = factory;
        }

        /// <summary>The licence passed the ribbon's start-up check (CheckLicensed), which is what IsProgramInitialized records.</summary>
        public bool IsLicenseValid() => ribbon1 != null && ribbon1.IsProgramInitialized;
        /// <summary>
        /// Set by CreateRibbonExtensibilityObject when Office requests the ribbon; IsLicenseValid
        /// reports false while it is null.
        /// </summary>
        private Ribbon1 ribbon1;

        #region Methods
        /// <summary>
        /// Performs common initialization and login checks.
        /// Returns true if initialized and logged in successfully, false otherwise.
        /// </summary>
        private bool PerformInitializeAndLoginCheck()
        {
            // APIType 0 uses ApiHelper and 1 uses KapiHelper; any other value skips both branches
            // and the method returns true without logging in.
            if (_config.APIType == 0)
            {
                // Check if already logged in
                if (!ApiHelper.Instance.IsLoggedIn)
                {
                    // The loader runs on its own thread so it stays visible while this thread
                    // blocks on the Initialize and LogIn calls.
                    ShowLoader();
                    try
                    {
                        // The stored password is encrypted and is decrypted separately for
                        // Initialize and for LogIn.
                        ApiHelper.Instance.Initialize(_config.Username,
                                                     new SimpleAES().DecryptString(_config.Password),
                                                     _config.DatabaseName,
                                                     _config.Act4OutlookAPIURL);

                        if (!ApiHelper.Instance.LogIn(_config.Username,
                                                     new SimpleAES().DecryptString(_config.Password),
                                                     _config.DatabaseName))
                        {
                            // Turns a false login result into the same path as a thrown error:
                            // close the loader, show the message, return false.
                            throw new Exception("Could not login with the Act4!API");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Closed before the MessageBox so the loader window is gone while the
                        // error is shown.
                        CloseLoader();
                        MessageBox.Show(ex.Message, messageBoxCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return false;
                    }
                    // Reached only after Initialize and LogIn both succeeded.
                    CloseLoader();
                }
            }
            else if (_config.APIType == 1)
            {
                // Same sequence as the APIType 0 branch, with the user name and API URL logged
                // before the attempt.
                if (!KapiHelper.Instance.IsLoggedIn)
                {
                    ShowLoader();
                    try
                    {
                        Log.Logger.GetInstance.Log("Trying to re-login to the Act4!API");
                        Log.Logger.GetInstance.Log(_config.Username);
                        Log.Logger.GetInstance.Log(_config.Act4OutlookAPIURL);
                        KapiHelper.Instance.Initialize(_config.Username,
                                                      new SimpleAES().DecryptString(_config.Password),
                                                      _config.DatabaseName,
                                                      _config.Act4OutlookAPIURL);

                        if (!KapiHelper.Instance.LogIn(_config.Username,
                                                      new SimpleAES().DecryptString(_config.Password),
                                                      _config.DatabaseName))
                        {
                            throw new Exception("Could not login with the Act4!API");
                        }
                    }
                    catch (Exception ex)
                    {
                        CloseLoader();
                        MessageBox.Show(ex.Message, messageBoxCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return false;
                    }
                    CloseLoader();
                }
            }

            // Also returned when the helper is already logged in, in which case no loader is
            // shown.
            return true;
        }

        /// <summary>
        /// Handles actions to perform when an email is sent.
        /// https://docs.microsoft.com/en-us/previous-versions/office/office-12/aa210849(v=office.12)?redirectedfrom=MSDN
        /// </summary>
        /// <param name="item">Mail Item</param>
        private void OnSentEmail(object item)
        {
            logger.Log("OnSentEmail");
            try
            {
                List<Guid> selectedActContactIDs = null;
                // Checked before anything else, so without an activated licence no ID is consumed
                // from either list.
                if (!QLicenseManager.GetInstance.IsLicenseActivated())
                {
                    logger.Log("QLicense not activated", Log.LogLevel.WARNING);
                    return;
                }
                if (item == null)
                {
                    return;
                }
                // Anything other than a MailItem is logged and ignored.
                if (!(item is Outlook.MailItem))
                {
                    logger.Log("Item is not a MailItem", Log.LogLevel.WARNING);
                    return;
                }

                Outlook.MailItem mail = (Outlook.MailItem)item;
                // Same ID ItemSend computed from subject and body, so the copy in Sent Items must
                // have the subject and body it had when sent for the lists below to match.
                var mailUniqueID = GetMailUniqueID(mail);

                // A manual send suppresses exactly one Sent Items arrival, because the ID is
                // removed when matched.
                if (manuallySentMailIDs.Contains(mailUniqueID))
                {
                    logger.Log("Email was sent manually, skipping.", Log.LogLevel.WARNING);
                    manuallySentMailIDs.Remove(mailUniqueID);
                    return;
                }

                // With AttachAllSentItems on, every sent mail goes on to upload; otherwise only
                // those ItemSend recorded.
                if (!_config.AttachAllSentItems)
                {
                    bool foundInHashList = false;
                    logger.Log("Checking VersandHashList for " + mailUniqueID);

                    if (sentMailIDsToAttach.Contains(mailUniqueID))
                    {
                        foundInHashList = true;
                        sentMailIDsToAttach.Remove(mailUniqueID);
                        logger.Log("Found this email in HashList");
                    }

                    if (!foundInHashList)
                    {
                        logger.Log("Email not found in HashList");
                        return;
                    }
                }

                // Login comes after the filters, so mails that are skipped never trigger a login
                // or a loader.
                if (!PerformInitializeAndLoginCheck())
                {
                    return;
                }

                string randomFilename;
                string filename;
                List<string> Addresses = GetRecipients(mail);
                logger.Log("Working on item - " + mail.Subject);

                // The .msg path is the temp folder plus the subject passed through
                // MakeValidFileName, e.g. subject Offer 12 gives a file named Offer 12.msg there;
                // mails with the same subject share one path, which is why an existing file is
                // deleted first.
                randomFilename = Path.GetTempPath();
                filename = Path.Combine(randomFilename + "/" + Act4Outlook.Shared.Helpers.MakeValidFileName(mail.Subject) + ".msg");

                bool attachedAll = false;

                // attachedAll only means the mail has at least one attachment; it is passed on to
                // AttachEmailToAct.
                if (mail.Attachments != null && mail.Attachments.Count > 0)
                {
                    attachedAll = true;
                }

                if (File.Exists(filename))
                {
                    File.Delete(filename);
                }

                ((Outlook._MailItem)mail).SaveAs(filename, Type.Missing);

                // Contacts are looked up from every recipient's SMTP address, filtered by
                // AttachToUsers and the exclusion field and value from the configuration.
                if (_config.APIType == 0)
                {
                    selectedActContactIDs = ApiHelper.Instance.LookupContactListByEmails(Addresses, _config.AttachToUsers,
                        _config.ActExclusionField, _config.ActExclusionValue);
                }
                else if (_config.APIType == 1)
                {
                    selectedActContactIDs = KapiHelper.Instance.LookupContactListByEmails(Addresses, _config.AttachToUsers,
                        _config.ActExclusionField, _config.ActExclusionValue);
                }

                // For an APIType other than 0 or 1 neither lookup runs, the list stays null and
                // the method returns here.
                if (selectedActContactIDs == null || selectedActContactIDs.Count == 0)
                {
                    logger.Log("Can't attach: no Contact ID found");
                    return;
                }

                //send to act
                if (_config.APIType == 0)
                {
                    // The three empty lists and the false flag are fixed for sent mail;
                    // ProcessIncomingEmail passes true in that flag position.
                    ApiHelper.Instance.AttachEmailToAct(
                                filename,
                                mail.Subject,
                                mail.Body,
                                mail.SentOn,
                                selectedActContactIDs,
                                new List<Guid>(),
                                new List<Guid>(),
                                new List<Guid>(),
                                _config.HistoryRecordType,
                                attachedAll,
                                false,
                                _config.MakeHistoryPrivate,
                                _config.LinkEmailsToCompanies,
                                _config.LinkEmailsToOpps
                                );
                }
                else if (_config.APIType == 1)
                {
                    KapiHelper.Instance.AttachEmailToAct(
                                filename,
                                mail.Subject,
                                mail.Body,
                                mail.SentOn,
                                selectedActContactIDs,
                                new List<Guid>(),
                                new List<Guid>(),
                                new List<Guid>(),
                                _config.HistoryRecordType,
                                attachedAll,
                                false,
                                _config.MakeHistoryPrivate,
                                _config.LinkEmailsToCompanies,
                                _config.LinkEmailsToOpps
                                );
                }

                // Runs only after the upload call returns without throwing, so the icon change
                // marks mails that reached the API.
                OutlookHelper.ChangeMailIcon(mail);
                logger.Log("Setting Act!Icon");

                // Temporary file removed after the upload.
                File.Delete(filename);
            }
            catch (Exception eO)
            {
                // An UnauthorizedAccessException sets both helpers' last login time to
                // DateTime.MinValue; the null-conditional calls tolerate a helper whose Instance
                // is null.
                if (eO is UnauthorizedAccessException)
                {
                    KapiHelper.Instance?.SetLastLoginTime(DateTime.MinValue);
                    ApiHelper.Instance?.SetLastLoginTime(DateTime.MinValue);
                }
                logger.Log(eO.ToString(), Log.LogLevel.ERROR);
                // Unlike the incoming path, errors here are shown to the user as well as logged.
                MessageBox.Show(eO.Message, "MelriVia - OutlookAttachEmailToAct", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Handles actions to perform when the add-in is shut down.
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">Event Arguments</param>
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            // Application was set by the designer's Initialize before FinishInitialization raised
            // Startup, so it is non-null here.
            _outlookApplication = Application;
            // Loads _config before any event is wired, since the handlers dereference it.
            InitializeAddinComponents();
            // ItemSend fires before the mail leaves, and is where sent mail gets tagged for
            // OnSentEmail.
            _outlookApplication.ItemSend += _outlookApplication_ItemSend;
            // Default Sent Items, Inbox and Calendar folders of the MAPI namespace; each ItemAdd
            // handler receives the added item as object.
            Outlook.NameSpace ns = _outlookApplication.GetNamespace("MAPI");
            (_sentItems = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail).Items).ItemAdd += OnSentEmail;
            (_inboxItems = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox).Items).ItemAdd += OnIncomingEmail;
            (_calendarItems = ns.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar).Items).ItemAdd += OnMeetingCreated;
            // Five-second tick, each processing at most one queued incoming mail, so twelve mails
            // arriving together take about a minute to handle.
            _incomingTimer = new System.Windows.Forms.Timer { Interval = 5000 };
            _incomingTimer.Tick += _incomingTimer_Elapsed;
            _incomingTimer.Start();
            SyncEngine.Instance.Initialize(Application);
            // Major versions below 14 get a toolbar button; a version string that cannot be parsed
            // yields 0 and so also takes this path.
            if (GetApplicationVersion() < 14)
            {
                SetupGui();
            }
        }

        /// <summary>
        /// Sets up the Add-In's GUI
        /// </summary>
        private void SetupGui()
        {
            // Adds a temporary button (last Add argument true) to the Standard command bar of the
            // active explorer and makes the bar visible.
            Office.CommandBar myCommandBar = _outlookApplication.ActiveExplorer().CommandBars["Standard"];
            myCommandBar.Visible = true;
            toolbarPushButton = (Office.CommandBarButton)myCommandBar.Controls.Add(Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            toolbarPushButton.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;

            try
            {
                // Snapshots every format currently on the clipboard into saveData; after
                // PasteFace, which reads the clipboard, the snapshot is written back with copy set
                // to true so it remains after Outlook exits.
                IDataObject dataObj = System.Windows.Forms.Clipboard.GetDataObject();
                System.Windows.Forms.DataObject saveData = new System.Windows.Forms.DataObject();
                string[] formats = dataObj.GetFormats(false);
                string myFormat = "";

                for (int i = 0; i < formats.Length; i++)
                {
                    myFormat = formats[i];

                    saveData.SetData(myFormat, dataObj.GetData(myFormat));
                }
                toolbarPushButton.PasteFace();
                //set Caption
                toolbarPushButton.Caption = version;
                System.Windows.Forms.Clipboard.SetDataObject(saveData, true);
                toolbarPushButton.Caption = version;
            }
            catch (Exception er)
            {
                // Prefers the inner exception's message when there is one.
                MessageBox.Show((er.InnerException ?? er).Message);
            }
        }

        /// <summary>
        /// Called from FinishInitialization in the designer part just before OnStartup, so both
        /// handlers are attached before Startup is raised.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
        #endregion

        #region Utility Methods
        /// <summary>
        /// Computes the MD5 Hash for a given string and returns the result as byte array.
        /// </summary>
        /// <param name="inputString">Input String</param>
        /// <returns>Hash Bytes</returns>
        public static byte[] GetHash(string inputString)
        {
            // MD5 over the UTF-8 bytes of the input, always 16 bytes; a null input throws from
            // GetBytes.
            HashAlgorithm algorithm = MD5.Create();
            return algorithm.ComputeHash(Encoding.UTF8.GetBytes(inputString));
        }


        /// <summary>
        /// Computes the MD5 Hash for a given string and returns the result as string.
        /// </summary>
        /// <param name="inputString">Input String</param>
        /// <returns>Hash string.</returns>
        public static string GetHashString(string inputString)
        {
            StringBuilder sb = new StringBuilder();
            byte[] colBytes = GetHash(inputString);
            // Each byte becomes two lowercase hex digits, e.g. 0x0A becomes 0a, so the result is
            // 32 characters.
            for (int i = 0; i < colBytes.Length; i++)
            {
                byte bytes = colBytes[i];
                sb.Append(bytes.ToString("x2"));
            }

            return sb.ToString();
        }
        #endregion

        #region Mail handling
        #region Helpers ----------------------------------------
        static private List<String> GetRecipients(Outlook.MailItem mail)
        {
            List<String> emailList = new List<String>();

            // One entry per recipient, including CC and BCC, in recipient order, each resolved by
            // OutlookHelper.GetSMTPAddressFromRecipient.
            foreach (Outlook.Recipient recip in mail.Recipients)
            {
                emailList.Add(OutlookHelper.GetSMTPAddressFromRecipient(recip));
            }
            return emailList;
        }

        #endregion
        #region Loader form
        /// <summary>
        /// Closes the loader on its own thread through Invoke, since the form was created there;
        /// every error, including a form already disposed, is swallowed.
        /// </summary>
        private void CloseLoader()
        {
            try
            {
                if (frmLoad != null)
                {
                    frmLoad.Invoke(new MethodInvoker(delegate {
                        frmLoad.Close();
                        frmLoad.Dispose();
                    }));
                }
            }
            catch { }
        }

        /// <summary>
        /// Starts a new thread that creates the LoaderForm and runs it modally, then blocks the
        /// caller in 10 ms sleeps until the form's Shown event sets the flag, so callers continue
        /// only once the loader is on screen.
        /// </summary>
        private void ShowLoader()
        {
            // Any loader still referenced by frmLoad is closed first.
            CloseLoader();
            bool shown = false;
            try
            {
                Thread tr1 = new Thread(delegate ()
                {
                    frmLoad = new LoaderForm();
                    frmLoad.Shown += delegate { shown = true; };
                    frmLoad.ShowDialog();
                });

                tr1.Start();
            }
            catch { }
            while (!shown) System.Threading.Thread.Sleep(10);
        }
        #endregion

        /// <summary>
        /// Returns the version of outlook
        /// </summary>
        /// <returns></returns>
        private double GetApplicationVersion()
        {
            try
            {
                // Takes the major number from Application.Version, e.g. 16.0.0.1234 gives 16.
                var strArray = _outlookApplication.Version.Split('.');
                return double.Parse(strArray[0]);
            }
            catch { }
            // Any failure, such as a missing or non-numeric version, yields 0.
            return 0;
        }

        /// <summary>
        /// Initializes Add In components.
        /// </summary>
        private void InitializeAddinComponents()
        {
            // Load the config. Create it if it does not exist.
            try
            {
                _configManager = new ConfigManager();
                fakEmailsSentToAddIn = new List<object>();

                _config = _configManager.LoadConfig();

                // LoadConfig may return null; then a fresh ConfigurationItem with a seeded contact
                // map is used.
                if (_config == null)
                {
                    _config = new Config.ConfigurationItem();
                    _config.SeedContactMap();
                }

                // A loaded configuration without a contact map gets an empty ContactFieldMap,
                // unlike the seeded one created above.
                if (_config.ContactMap == null)
                {
                    _config.ContactMap = new ContactFieldMap();
                }
            }
            catch (Exception ex)
            {
                // Errors are shown but not rethrown; startup continues with whatever _config
                // holds.
                MessageBox.Show("InitializeAddinComponents\n" + ex.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            try
            {
                // Only ApiHelper is initialized here, and only when an API URL is configured;
                // KapiHelper is first initialized in PerformInitializeAndLoginCheck.
                if (!string.IsNullOrEmpty(_config.Act4OutlookAPIURL))
                {
                    ApiHelper.Instance.Initialize(_config.Username, new SimpleAES().DecryptString(_config.Password), _config.DatabaseName, _config.Act4OutlookAPIURL);
                }
            }
            catch (Exception ex)
            {
                // Failures here are only logged; PerformInitializeAndLoginCheck initializes again
                // when the helper is not logged in.
                logger.Log("InitializeAddinComponents: " + ex.Message, Log.LogLevel.ERROR);
            }
        }

        /// <summary>
        /// Handles actions to perform when an email arrives. This method is responsible to
        /// collect email addresses from the email message, lookup contact IDs based on the
        /// email addresses and invoke AttachEmailToACT method.
        /// </summary>
        /// <param name="o">Arriving EMail</param>
        private void ProcessIncomingEmail(object o)
        {
            try
            {
                // OnIncomingEmail only enqueues MailItems; anything else is dropped here.
                Outlook.MailItem mail = o as Outlook.MailItem;

                if (null == mail)
                {
                    return;
                }

                logger.Log("Working on item - " + mail.Subject);

                // Unlike the sent path, the licence blocks only when the manager reports itself
                // initialized; an uninitialized manager lets the mail through.
                QLicenseManager licManager = (QLicenseManager)QLicenseManager.GetInstance;
                if (licManager.IsInitialized && !licManager.IsLicenseActivated())
                {
                    logger.Log("QLicense not activated", Log.LogLevel.WARNING);
                    return;
                }

                if (!PerformInitializeAndLoginCheck())
                {
                    return;
                }

                // Only the sender's address is used for the lookup, whereas the sent path uses
                // every recipient.
                string senderAddress = OutlookHelper.GetSMTPAddress(mail);

                logger.Log("Address = " + senderAddress);

                // Check if the sender's e-mail address is included in the domain list.
                // If it is => don't attach the e-mail to ACT!.

                foreach (var domain in _config.DomainsToIgnore)
                {
                    if (senderAddress.ToLower().EndsWith(domain.ToLower()))
                    {
                        // The email comes from one of those domains:
                        // Don't do anything, just return.
                        logger.Log("Sender is in Ignored Domains.");
                        return;
                    }
                }

                List<string> Addresses = new List<string>
                {
                    senderAddress
                };

                logger.Log("Working on item - " + mail.Subject);

                // Same temp-path scheme as OnSentEmail, so an existing file with this subject is
                // deleted first.
                string randomFilename = System.IO.Path.GetTempPath();
                string filename = System.IO.Path.Combine(randomFilename + "/" + Act4Outlook.Shared.Helpers.MakeValidFileName(mail.Subject) + ".msg");
                bool attachedAll = false;

                if (mail.Attachments != null && mail.Attachments.Count > 0)
                {
                    attachedAll = true;
                }

                if (System.IO.File.Exists(filename))
                {
                    System.IO.File.Delete(filename);
                }

                ((Outlook._MailItem)mail).SaveAs(filename, System.Reflection.Missing.Value);
                
                // Lookup and the empty-result check are done per branch here; an APIType other
                // than 0 or 1 runs neither and goes straight to deleting the file.
                if (_config.APIType == 0)
                {
                    List<Guid> selectedActContactIDs = ApiHelper.Instance.LookupContactListByEmails(Addresses, _config.AttachToUsers,
                        _config.ActExclusionField, _config.ActExclusionValue);
                    if (selectedActContactIDs == null || selectedActContactIDs.Count == 0)
                    {
                        logger.Log("Can't attach: no Contact ID found");
                        return;
                    }

                    //send to act
                    ApiHelper.Instance.AttachEmailToAct(filename,
                        mail.Subject,
                        mail.Body,
                        mail.SentOn,
                        selectedActContactIDs,
                        new List<Guid>(),
                        new List<Guid>(),
                        new List<Guid>(),
                        _config.HistoryRecordType,
                        attachedAll,
                        true,
                        _config.MakeHistoryPrivate,
                        _config.LinkEmailsToCompanies,
                        _config.LinkEmailsToOpps
                        );
                }
                else if (_config.APIType == 1)
                {
                    // Same steps as the branch above through KapiHelper.
                    List<Guid> selectedActContactIDs = KapiHelper.Instance.LookupContactListByEmails(Addresses, _config.AttachToUsers,
                    _config.ActExclusionField, _config.ActExclusionValue);
                    if (selectedActContactIDs == null || selectedActContactIDs.Count == 0)
                    {
                        logger.Log("Can't attach: no Contact ID found");
                        return;
                    }

                    KapiHelper.Instance.AttachEmailToAct(filename,
                        mail.Subject,
                        mail.Body,
                        mail.SentOn,
                        selectedActContactIDs,
                        new List<Guid>(),
                        new List<Guid>(),
                        new List<Guid>(),
                        _config.HistoryRecordType,
                        attachedAll,
                        true,
                        _config.MakeHistoryPrivate,
                        _config.LinkEmailsToCompanies,
                        _config.LinkEmailsToOpps
                        );
                }

                // Deleted only when present, which also covers the unsupported-APIType case.
                if (System.IO.File.Exists(filename))
                {
                    System.IO.File.Delete(filename); // Delete the temporary .msg file
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, with no MessageBox.
                logger.Log("ProcessIncomingEmail: " + ex.Message, Log.LogLevel.ERROR);
            }
        }

        private void OnMeetingCreated(object Item)
        {
            try
            {
                // Only AppointmentItems are handled; other calendar items are ignored, and any
                // exception is swallowed.
                Outlook.AppointmentItem appointment = Item as Outlook.AppointmentItem;
                if (appointment != null)
                {
                    // A received meeting not yet accepted is skipped; appointments the user
                    // created and accepted invitations both open the activity form.
                    if (appointment.MeetingStatus == Outlook.OlMeetingStatus.olMeetingReceived
                        && appointment.ResponseStatus != Outlook.OlResponseStatus.olResponseAccepted)
                    {
                        return;
                    }

                    // Create activity in Act!
                    CreateActivityInActFromMeetingItem(appointment);
                }
            }
            catch { }
        }

        /// <summary>
        /// Prefills CreateActivityForm from the appointment after licence and login checks and
        /// shows it without waiting (Show, not ShowDialog).
        /// </summary>
        public void CreateActivityInActFromMeetingItem(Outlook.AppointmentItem appointment)
        {
            CreateActivityForm f = new CreateActivityForm(_config);
            f.OutlookApp = Application;

            try
            {
                // Check license
                QLicenseManager licManager = QLicenseManager.GetInstance as QLicenseManager;
                // Here the licence must be activated whether or not the manager is initialized.
                if (!licManager.IsLicenseActivated())
                {
                    logger.Log("QLicense not activated", Log.LogLevel.WARNING);
                    return;
                }

                // APIType 1 uses the shared login check; APIType 0 logs in below without the
                // Initialize call that PerformInitializeAndLoginCheck makes.
                if (_config.APIType == 1 && !PerformInitializeAndLoginCheck())
                {
                    return;
                }

                if (_config.APIType == 0 && !ApiHelper.Instance.IsLoggedIn)
                {
                    ShowLoader();
                    try
                    {
                        if (!ApiHelper.Instance.LogIn(_config.Username, new SimpleAES().DecryptString(_config.Password), _config.DatabaseName))
                        {
                            throw new Exception("Could not login with the Act4!API");
                        }
                    }
                    catch (Exception ex)
                    {
                        CloseLoader();
                        MessageBox.Show(ex.Message, messageBoxCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                    CloseLoader();
                }

                f.IsLoading = true;
                f.InitialRegarding = appointment.Subject;

                List<string> cAddresses = new List<string>();
                // Each recipient's SMTP address feeds the contact lookup, which gets true where
                // the sent and incoming paths pass AttachToUsers.
                if (appointment.Recipients != null)
                {
                    foreach (Outlook.Recipient myRecipient in appointment.Recipients)
                    {
                        cAddresses.Add(OutlookHelper.GetSMTPAddressFromRecipient(myRecipient));
                    }
                }

                // Get the Address 
                if (_config.APIType == 1)
                {
                    // Contacts go to SelectedContactsK for KapiHelper; every other APIType, not
                    // only 0, uses ApiHelper and SelectedContacts.
                    f.SelectedContactsK = KapiHelper.Instance.LookupContactListObjectByEmails(cAddresses,
                        true, _config.ActExclusionField, _config.ActExclusionValue);
                }
                else
                {
                    List<Contact> selectedActContacts = ApiHelper.Instance.LookupContactListObjectByEmails(cAddresses, 
                        true, _config.ActExclusionField, _config.ActExclusionValue);
                    f.SelectedContacts = selectedActContacts;
                }

                // Set email details
                f.txtDetails.Text = appointment.Body;

                // Start and end use the appointment's own start and end time zones, each written
                // to both a date and a time picker.
                f.dtpStartDate.Value = appointment.StartInStartTimeZone;
                f.dtpStartTime.Value = appointment.StartInStartTimeZone;
                f.dtpEndDate.Value = appointment.EndInEndTimeZone;
                f.dtpEndTime.Value = appointment.EndInEndTimeZone;

                // Check "Entire Day"
                f.chbxIsTimeless.Checked = (appointment.AllDayEvent);

                // Check "Private"
                if (appointment.Sensitivity == Microsoft.Office.Interop.Outlook.OlSensitivity.olPrivate
                    || appointment.Sensitivity == Microsoft.Office.Interop.Outlook.OlSensitivity.olConfidential)
                {
                    f.chbxIsPrivate.Checked = true;
                }

                // Set Remind Alarm buzz/minute
                f.chbxIsAlarmed.Checked = (appointment.ReminderSet);
                // ReminderMinutesBeforeStart must lie within the control's Minimum and Maximum or
                // the assignment throws, which the catch below reports.
                f.nudAlarmDuration.Value = appointment.ReminderMinutesBeforeStart;

                // Show
                f.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show("CreateActivityInActFromMeetingItem\n" + ex.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Processes at most one queued mail per tick, oldest first.
        /// </summary>
        private void _incomingTimer_Elapsed(object sender, EventArgs e)
        {
            if (timerIsRunning) return;

            try
            {
                timerIsRunning = true;
                // This return still passes through finally, so the guard is reset.
                if (itemsPendingHandling.Count <= 0) return;

                var newMail = itemsPendingHandling.Dequeue();
                ProcessIncomingEmail(newMail);
            }
            catch (Exception ex)
            {
                logger.Log("وق" + ex.Message, Log.LogLevel.ERROR);
            }
            finally
            {
                timerIsRunning = false;
            }
        }

        /// <summary>
        /// Queues an Inbox arrival for the timer when AttachIncomingEmails is on; mail already
        /// marked read is ignored.
        /// </summary>
        private void OnIncomingEmail(object Item)
        {
            string currentLastItemInQueueID;
            try
            {
                if (!_config.AttachIncomingEmails)
                {
                    return;
                }

                Outlook.MailItem mail = Item as Outlook.MailItem;
                if (mail!=null)
                {
                    if (!mail.UnRead)
                    {
                        return;
                    }

                    // Quick repeat check against the previously queued mail before scanning the
                    // whole queue.
                    if (lastItemID == GetMailUniqueID(mail))
                    {
                        return;
                    }
                    string uniqueID = GetMailUniqueID(mail);

                    // Check, if the new Item is already inside the Queue. 
                    foreach (var tempItem in itemsPendingHandling)
                    {
                        // Each queued item's ID is recomputed from its current subject and body
                        // for the comparison.
                        Outlook.MailItem tempMailI = tempItem as Outlook.MailItem;
                        currentLastItemInQueueID = GetMailUniqueID(tempMailI);

                        if (currentLastItemInQueueID == uniqueID)
                        {
                            logger.Log("Skipping: Mailitem already in Queue (ID " + currentLastItemInQueueID);
                            return;
                        }
                    }
                    // lastItemID is updated only when a mail is actually enqueued.
                    itemsPendingHandling.Enqueue(mail);
                    logger.Log("Added incoming Mail to Queue (ID " + uniqueID);
                    lastItemID = uniqueID;
                }
            }
            catch (Exception e)
            {
                logger.Log("OnIncomingEmail: " + e.ToString(), Log.LogLevel.ERROR);
            }
        }
    
        /// <summary>
        /// Runs before each send. With bSendingManually set it records the mail for skipping and
        /// clears the flag; otherwise, with an activated licence and AttachAllSentItems off, it
        /// records the mail for attaching. Cancel is never assigned, so no send is blocked here.
        /// </summary>
        private void _outlookApplication_ItemSend(object Item, ref bool Cancel)
        {
            if (bSendingManually)
            {
                bSendingManually = false;
                Outlook.MailItem sentMail = (Outlook.MailItem)Item;
                manuallySentMailIDs.Add(GetMailUniqueID(sentMail));
                return;
            }

            try
            {
                if (Item is Outlook.MailItem)
                {
                    logger.Log("ItemSend");
                    if (QLicenseManager.GetInstance.IsLicenseActivated())
                    {
                        // With AttachAllSentItems on nothing is recorded, because OnSentEmail then
                        // attaches every sent mail.
                        if (!_config.AttachAllSentItems)
                        {
                            Outlook.MailItem mail = (Outlook.MailItem)Item;
                            string mailUniqueID = GetMailUniqueID(mail);

                            logger.Log("Email ID in outbox: " + mailUniqueID);
                            sentMailIDsToAttach.Add(mailUniqueID);
                        }
                    }
                    else
                    {
                        logger.Log("QLicense not activated", Log.LogLevel.WARNING);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Log(ex.ToString(), Log.LogLevel.ERROR);
                MessageBox.Show("ItemSend\n" + ex.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Returns a unique ID for a mail item.
        private string GetMailUniqueID(Outlook.MailItem mail)
        {
            // The text hashed falls back from Body to HTMLBody to the RTF bytes read as ASCII,
            // then to an empty string.
            string mailBody = mail.Body;

            if (string.IsNullOrEmpty(mailBody))
            {
                mailBody = mail.HTMLBody;
            }

            if (string.IsNullOrEmpty(mailBody))
            {
                mailBody = Encoding.ASCII.GetString(mail.RTFBody);
            }

            if (string.IsNullOrEmpty(mailBody))
            {
                mailBody = "";
            }

            // The ID is the subject followed by the 32-character hex MD5 of that text, e.g.
            // subject Offer gives Offer plus 32 hex digits; mails with equal subject and body get
            // equal IDs.
            return ((mail != null) ? mail.Subject : null) + GetHashString(mailBody);
        }
        #endregion
        #region Standard designer functions
        /// <summary>
        /// Office calls this for the ribbon; keeping the instance in ribbon1 is what lets
        /// IsLicenseValid read IsProgramInitialized.
        /// </summary>
        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return ribbon1 = new Ribbon1();
        }

        public object GetFormRegionIcon(string FormRegionName, int LCID, Outlook.OlFormRegionIcon Icon)
        {
            System.Windows.Forms.MessageBox.Show("hi");
            return null;
        }

        #endregion
    }
}
