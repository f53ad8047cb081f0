/*
 * Saves Outlook emails as history records through one of two API helpers, chosen by the configured
 * APIType, and opens an activity form from meeting items. At send time, ItemSend records a
 * subject-plus-body-hash key in one of two lists, and OnSentEmail later reads that key to decide
 * whether to save or skip the sent copy. Incoming unread mail is put in a locked queue by
 * OnIncomingEmail and drained one item per timer tick by _incomingTimer_Elapsed, which calls
 * ProcessIncomingEmail. Every save path runs PerformInitializeAndLoginCheck first, writes the mail
 * to a temporary .msg file, looks up contacts by SMTP address and then attaches the file. A loader
 * form runs on its own thread while a login is in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using Office = Microsoft.Office.Core;
using System.Web;
using AWAI.Framework.Classes;
using MelriVia.OutlookAddin.Classes;
using System.IO;
using MelriVia.Log;
using Logger = MelriVia.Log.Logger;
using Microsoft.VisualBasic;
using System.Data;
using MelriVia.Lic;
using Act4Outlook.OutlookPlugin;
using Act4Outlook.OutlookAddin;
using System.Windows.Forms;
using Act4Outlook.Shared;
using MelriVia.Config;
using Microsoft.Office.Tools;
using Act4Outlook.Lang;
using System.Threading;
using System.Timers;
using System.Text;
using System.Security.Cryptography;
using Exception = System.Exception;

namespace MelriVia.OutlookAddin
{
    public partial class ThisAddIn
    {
        #region Extraordinary Variables

        #region Account Sync Variables
        /// <summary>
        /// Caption given to the command bar button that SetupGui adds; it is assigned both before
        /// and after the clipboard contents are restored.
        /// </summary>
        static string ButtonCaption = "Attach to History";
        #endregion

        /// <summary>
        /// One-shot flag: when set, the next ItemSend call clears it and records the mail as
        /// manually attached instead of marking it for saving.
        /// </summary>
        static bool bSendingManually = false;

        static string AppName = "Outlook Add-in";
        static string MessageBoxTitle = "Outlook Add-in";
        /// <summary>
        /// Reset to an empty list by InitializeAddinComponents each time the configuration is
        /// loaded.
        /// </summary>
        static List<object> _scheduledItems = new List<object>();
        /// <summary>
        /// Static Outlook application reference used by GetApplicationVersion and SetupGui; neither
        /// method checks it for null.
        /// </summary>
        static Microsoft.Office.Interop.Outlook.Application _outlookApplication = null;

        private ConfigManager _configManager;
        private ConfigurationItem _config;
        private ApiHelper _apiHelper;
        private KapiHelper _kapiHelper;
        private Logger _logger;
        /// <summary>
        /// Holds incoming MailItems waiting to be saved; the queue object is also the lock that
        /// guards itself and the _isProcessingIncoming check-and-set.
        /// </summary>
        private Queue<object> _incomingQueue;
        /// <summary>
        /// Set while one timer tick is processing an item, so overlapping Elapsed events return at
        /// once instead of processing at the same time.
        /// </summary>
        private bool _isProcessingIncoming;
        /// <summary>
        /// Unique ID of the last queued incoming mail, so that a repeat event for the same message
        /// is dropped before the queue is scanned.
        /// </summary>
        private string _lastIncomingMailId;
        /// <summary>
        /// Keys added at send time when AttachAllSentItems is off; OnSentEmail saves a sent mail
        /// only if its key is here, and removes the key once it is used.
        /// </summary>
        private List<string> _sentItemsToSave;
        /// <summary>
        /// Keys of mails sent while bSendingManually was set; OnSentEmail skips such a mail once
        /// and removes its key.
        /// </summary>
        private List<string> _manuallyAttachedItems;
        private LoaderForm _loaderForm;
        private Office.CommandBarButton _commandBarButton;

        #endregion

        /// <summary>
        /// Returns true when the helper for the configured APIType is already logged in, or after a
        /// fresh Initialize plus LogIn succeeds; any other APIType value returns true without any
        /// login.
        /// </summary>
        private bool PerformInitializeAndLoginCheck()
        {
            if (_config.APIType == 0)
            {
                if (_apiHelper.IsLoggedIn) return true;

                // The loader runs on its own thread, so it must be closed on both the failure path
                // and the success path below; otherwise the dialog stays open.
                ShowLoader();

                try
                {
                    // The stored password is encrypted, so it is decrypted again for each of the
                    // Initialize and LogIn calls.
                    _apiHelper.Initialize(
                        _config.Username,
                        new SimpleAES().DecryptString(_config.Password),
                        _config.DatabaseName,
                        _config.Act4OutlookAPIURL);

                    if (!_apiHelper.LogIn(
                        _config.Username,
                        new SimpleAES().DecryptString(_config.Password),
                        _config.DatabaseName))
                    {
                        // A false LogIn result is turned into an exception so that it shares the
                        // catch path: close the loader, show the message and return false.
                        throw new Exception("Login failed. Please check username, password and url credentials/");
                    }
                }
                catch (Exception ex)
                {
                    CloseLoader();
                    MessageBox.Show(ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                CloseLoader();
            }
            else if (_config.APIType == 1)
            {
                if (_kapiHelper.IsLoggedIn) return true;

                ShowLoader();

                try
                {
                    // This branch logs the username and URL before connecting; the decrypted
                    // password is not written to the log.
                    Logger.GetInstance.Log("Initializing API connection");
                    Logger.GetInstance.Log(_config.Username);
                    Logger.GetInstance.Log(_config.Act4OutlookAPIURL);

                    _kapiHelper.Initialize(
                        _config.Username,
                        new SimpleAES().DecryptString(_config.Password),
                        _config.DatabaseName,
                        _config.Act4OutlookAPIURL);

                    if (!_kapiHelper.LogIn(
                        _config.Username,
                        new SimpleAES().DecryptString(_config.Password),
                        _config.DatabaseName))
                    {
                        throw new Exception("Login failed. Please check username, password and url credentials/");
                    }
                }
                catch (Exception ex)
                {
                    CloseLoader();
                    MessageBox.Show(ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                CloseLoader();
            }

            return true;
        }

        /// <summary>
        /// Loads the configuration and initializes the api connection
        /// </summary>
        private void InitializeAddinComponents()
        {
            try
            {
                _configManager = new ConfigManager();
                _scheduledItems = new List<object>();
                // LoadConfig returns object, so the result is cast; a null result means there is
                // no stored configuration and defaults are built below.
                _config = (ConfigurationItem)_configManager.LoadConfig();

                if (_config == null)
                {
                    _config = new ConfigurationItem();
                    // A new configuration gets a seeded contact map, while a loaded one that has
                    // no map gets an empty ContactFieldMap instead.
                    _config.SeedContactMap();
                }

                if (_config.ContactMap == null)
                {
                    _config.ContactMap = new ContactFieldMap();
                }
            }
            catch (Exception ex)
            {
                // A load failure is only reported to the user, and the method continues to the API
                // initialization block below.
                MessageBox.Show("Error while loading the configuration: " + ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            try
            {
                // Only _apiHelper is initialized here, and only when an API URL is configured;
                // _kapiHelper is initialized later inside PerformInitializeAndLoginCheck.
                if (!String.IsNullOrEmpty(_config.Act4OutlookAPIURL))
                {
                    _apiHelper.Initialize(
                        _config.Username,
                        new SimpleAES().DecryptString(_config.Password),
                        _config.DatabaseName,
                        _config.Act4OutlookAPIURL);
                }
            }
            catch (Exception ex)
            {
                // Initialization errors are logged, not shown, so the add-in still loads; the
                // login check retries Initialize when the next save runs.
                _logger.Log("Error while initializing the api connection: " + ex.Message, LogLevel.Error);
            }
        }

        #region Event Handlers

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Event handler when an email item has been sent
        /// </summary>
        /// <param name="item"></param>
        private void OnSentEmail(object item)
        {
            _logger.Log("OnSentEmail");

            try
            {
                // Sent mail is saved only when the license is activated; this check does not look
                // at IsInitialized, unlike ProcessIncomingEmail.
                if (!QLicenseManager.GetInstance.IsLicenseActivated())
                {
                    _logger.Log("License is not activated. Sent email is not saved.", LogLevel.Warning);
                    return;
                }

                if (item == null) return;

                if (!(item is MailItem))
                {
                    _logger.Log("Sent item is not an email.", LogLevel.Warning);
                    return;
                }

                var mailItem = (MailItem)item;
                // The same key is computed in ItemSend, so the list lookups below find a match
                // only if the subject and body still hash to the same value after sending.
                var mailUniqueId = GetMailUniqueID(mailItem);

                // skip items that were attached manually
                if (_manuallyAttachedItems.Contains(mailUniqueId))
                {
                    _logger.Log("Sent email was attached manually. Skipping.", LogLevel.Warning);
                    // The key is removed so that the skip happens only once per recorded send.
                    _manuallyAttachedItems.Remove(mailUniqueId);
                    return;
                }

                // With AttachAllSentItems on, every sent mail is saved; otherwise it is saved only
                // when ItemSend put its key in _sentItemsToSave.
                if (!_config.AttachAllSentItems)
                {
                    var saveItem = false;
                    _logger.Log("OnSentEmail checking: " + mailUniqueId);

                    if (_sentItemsToSave.Contains(mailUniqueId))
                    {
                        saveItem = true;
                        _sentItemsToSave.Remove(mailUniqueId);
                        _logger.Log("Sent email is marked to be saved.");
                    }

                    if (!saveItem)
                    {
                        _logger.Log("Sent email is not marked to be saved. Skipping.");
                        return;
                    }
                }

                if (!PerformInitializeAndLoginCheck()) return;

                // Every recipient is used for the lookup, while the incoming path uses only the
                // sender address.
                var emailAddresses = GetRecipients(mailItem);
                _logger.Log("Saving email: " + mailItem.Subject);

                string path = Path.GetTempPath();
                // GetTempPath already ends with a directory separator, so the concatenated string
                // is a full path and Combine has only one argument; a subject such as "Q3 report"
                // gives "HistoryRecords-Q3 report.msg" in the temp folder, after
                // MakeValidFileName.
                var fileName = Path.Combine(path + "HistoryRecords-" + Act4Outlook.Shared.Helpers.MakeValidFileName(mailItem.Subject) + ".msg");

                var hasAttachments = false;
                if (mailItem.Attachments != null && mailItem.Attachments.Count > 0)
                {
                    hasAttachments = true;
                }

                // Two mails with the same subject map to the same file, so a file left over from
                // an earlier save is deleted before SaveAs writes the new one.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                mailItem.SaveAs(fileName, Type.Missing);

                List<Guid> contacts = null;

                // lookup contacts using email
                if (_config.APIType == 0)
                {
                    contacts = _apiHelper.LookupContactListByEmails(emailAddresses,
                        _config.AttachToUsers, _config.ActExclusionField, _config.ActExclusionValue);
                }
                else if (_config.APIType == 1)
                {
                    contacts = _kapiHelper.LookupContactListByEmails(emailAddresses,
                        _config.AttachToUsers, _config.ActExclusionField, _config.ActExclusionValue);
                }

                // With no matching contacts, nothing is attached and the method returns before the
                // icon change and the temp file delete.
                if (contacts == null || contacts.Count == 0)
                {
                    _logger.Log("No contacts found for the email addresses.");
                    return;
                }

                if (_config.APIType == 0)
                {
                    // The three empty Guid lists and the false flag are passed for sent mail;
                    // ProcessIncomingEmail passes true in that position.
                    _apiHelper.AttachEmailToAct(
                        fileName,
                        mailItem.Subject,
                        mailItem.Body,
                        mailItem.SentOn,
                        contacts,
                        new List<Guid>(),
                        new List<Guid>(),
                        new List<Guid>(),
                        _config.HistoryRecordType,
                        hasAttachments,
                        false,
                        _config.MakeHistoryPrivate,
                        _config.LinkEmailsToCompanies,
                        _config.LinkEmailsToOpps);
                }
                else if (_config.APIType == 1)
                {
                    _kapiHelper.AttachEmailToAct(
                        fileName,
                        mailItem.Subject,
                        mailItem.Body,
                        mailItem.SentOn,
                        contacts,
                        new List<Guid>(),
                        new List<Guid>(),
                        new List<Guid>(),
                        _config.HistoryRecordType,
                        hasAttachments,
                        false,
                        _config.MakeHistoryPrivate,
                        _config.LinkEmailsToCompanies,
                        _config.LinkEmailsToOpps);
                }

                // The mail icon is changed only after the attach call returns without throwing.
                OutlookHelper.ChangeMailIcon(mailItem);
                _logger.Log("Sent email saved.");

                File.Delete(fileName);
            }
            catch (Exception exc)
            {
                // On UnauthorizedAccessException, both helpers have their last login time reset to
                // DateTime.MinValue before the error is logged and shown.
                if (exc is UnauthorizedAccessException)
                {
                    _kapiHelper?.SetLastLoginTime(DateTime.MinValue);
                    _apiHelper?.SetLastLoginTime(DateTime.MinValue);
                }

                _logger.Log(exc.ToString(), LogLevel.Error);
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves a queued incoming email to the contact of its sender
        /// </summary>
        /// <param name="message"></param>
        private void ProcessIncomingEmail(object message)
        {
            try
            {
                // Queue items are objects, so anything that is not a MailItem is dropped without
                // logging.
                var mailItem = message as MailItem;
                if (mailItem == null) return;

                _logger.Log("ProcessIncomingEmail: " + mailItem.Subject);

                var licenseManager = QLicenseManager.GetInstance;
                // The license blocks saving only when the manager is initialized and reports no
                // activation; an uninitialized manager lets processing go on.
                if (licenseManager.IsInitialized && !licenseManager.IsLicenseActivated())
                {
                    _logger.Log("License is not activated.", LogLevel.Warning);
                    return;
                }

                if (!PerformInitializeAndLoginCheck()) return;

                string senderAddress = OutlookHelper.GetSMTPAddress(mailItem);
                _logger.Log("Sender: " + senderAddress);

                foreach (string domain in _config.DomainsToIgnore)
                {
                    if (senderAddress.ToLower().EndsWith(domain.ToLower()))
                    {
                        _logger.Log("Sender domain is ignored. Skipping.");
                        return;
                    }
                }

                var emailAddresses = new List<string>() { senderAddress };
                _logger.Log("Saving email: " + mailItem.Subject);

                string path = Path.GetTempPath();
                var fileName = Path.Combine(path + "HistoryRecords-" + Act4Outlook.Shared.Helpers.MakeValidFileName(mailItem.Subject) + ".msg");

                var hasAttachments = false;
                if (mailItem.Attachments != null && mailItem.Attachments.Count > 0)
                {
                    hasAttachments = true;
                }

                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                mailItem.SaveAs(fileName, Type.Missing);

                if (_config.APIType == 0)
                {
                    // lookup contacts using email
                    var contacts = _apiHelper.LookupContactListByEmails(emailAddresses,
                        _config.AttachToUsers, _config.ActExclusionField, _config.ActExclusionValue);

                    if (contacts == null || contacts.Count == 0)
                    {
                        _logger.Log("No contacts found for the email addresses.");
                        return;
                    }

                    // The true flag here marks the call as coming from the incoming path; the sent
                    // path passes false.
                    _apiHelper.AttachEmailToAct(
                        fileName,
                        mailItem.Subject,
                        mailItem.Body,
                        mailItem.SentOn,
                        contacts,
                        new List<Guid>(),
                        new List<Guid>(),
                        new List<Guid>(),
                        _config.HistoryRecordType,
                        hasAttachments,
                        true,
                        _config.MakeHistoryPrivate,
                        _config.LinkEmailsToCompanies,
                        _config.LinkEmailsToOpps);
                }
                else if (_config.APIType == 1)
                {
                    // lookup contacts using email
                    var contacts = _kapiHelper.LookupContactListByEmails(emailAddresses,
                        _config.AttachToUsers, _config.ActExclusionField, _config.ActExclusionValue);

                    if (contacts == null || contacts.Count == 0)
                    {
                        _logger.Log("No contacts found for the email addresses.");
                        return;
                    }

                    _kapiHelper.AttachEmailToAct(
                        fileName,
                        mailItem.Subject,
                        mailItem.Body,
                        mailItem.SentOn,
                        contacts,
                        new List<Guid>(),
                        new List<Guid>(),
                        new List<Guid>(),
                        _config.HistoryRecordType,
                        hasAttachments,
                        true,
                        _config.MakeHistoryPrivate,
                        _config.LinkEmailsToCompanies,
                        _config.LinkEmailsToOpps);
                }

                File.Delete(fileName);
            }
            catch (Exception ex)
            {
                // Errors are only logged, with no message box, since this runs from the timer
                // handler rather than from a user action.
                _logger.Log("ProcessIncomingEmail Exception: " + ex.Message, LogLevel.Error);
            }
        }

        /// <summary>
        /// Event handler when a meeting item is created
        /// </summary>
        /// <param name="Item"></param>
        private void OnMeetingCreated(object Item)
        {
            try
            {
                var appointment = Item as AppointmentItem;

                // A meeting request received but not accepted is ignored; meetings the user
                // organizes and accepted requests go on to the activity form.
                if (appointment.MeetingStatus == OlMeetingStatus.olMeetingReceived
                    && appointment.ResponseStatus != OlResponseStatus.olResponseAccepted)
                {
                    return;
                }

                if (appointment != null)
                {
                    CreateActivityInActFromMeetingItem(appointment);
                }
            }
            catch { }
        }

        /// <summary>
        /// Opens the activity form filled with the details of the meeting
        /// </summary>
        /// <param name="appointment"></param>
        public void CreateActivityInActFromMeetingItem(AppointmentItem appointment)
        {
            // The form is built before the license check, so a failed check returns without ever
            // showing it.
            var form = new CreateActivityForm(_config);

            try
            {
                if (!QLicenseManager.GetInstance.IsLicenseActivated())
                {
                    _logger.Log("License is not activated.", LogLevel.Warning);
                    return;
                }

                // APIType 1 goes through the full initialize-and-login check; APIType 0 only logs
                // in below and relies on the Initialize call done when the configuration loaded.
                if (_config.APIType == 1 && !PerformInitializeAndLoginCheck())
                {
                    return;
                }

                if (_config.APIType == 0 && !_apiHelper.IsLoggedIn)
                {
                    ShowLoader();

                    try
                    {
                        if (!_apiHelper.LogIn(
                            _config.Username,
                            new SimpleAES().DecryptString(_config.Password),
                            _config.DatabaseName))
                        {
                            throw new Exception("Login failed. Please check username, password and url credentials/");
                        }
                    }
                    catch (Exception ex)
                    {
                        CloseLoader();
                        MessageBox.Show(ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    CloseLoader();
                }

                // IsLoading is set before the fields and contacts are filled in, ahead of Show.
                form.IsLoading = true;
                form.InitialRegarding = appointment.Subject;

                var emailAddresses = new List<string>();
                if (appointment.Recipients != null)
                {
                    foreach (Recipient recipient in appointment.Recipients)
                    {
                        // Each recipient becomes one SMTP address, in the order Outlook lists
                        // them.
                        emailAddresses.Add(OutlookHelper.GetSMTPAddressFromRecipient(recipient));
                    }
                }

                // Only APIType 1 fills SelectedContactsK; every other value, not just 0, uses
                // _apiHelper and SelectedContacts.
                if (_config.APIType == 1)
                {
                    form.SelectedContactsK = _kapiHelper.LookupContactListObjectByEmails(emailAddresses, true,
                        _config.ActExclusionField, _config.ActExclusionValue);
                }
                else
                {
                    var contacts = _apiHelper.LookupContactListObjectByEmails(emailAddresses, true,
                        _config.ActExclusionField, _config.ActExclusionValue);

                    form.SelectedContacts = contacts;
                }
                form.txtDetails.Text = appointment.Body;
                // The date and time pickers of each end are filled from the same value, in the
                // appointment's own start and end time zones.
                form.dtpStartDate.Value = appointment.StartInStartTimeZone;
                form.dtpEndDate.Value = appointment.EndInEndTimeZone;
                form.dtpStartTime.Value = appointment.StartInStartTimeZone;
                form.dtpEndTime.Value = appointment.EndInEndTimeZone;
                form.chbxIsTimeless.Checked = appointment.AllDayEvent;

                if (appointment.Sensitivity == OlSensitivity.olPrivate || appointment.Sensitivity == OlSensitivity.olConfidential)
                {
                    form.chkPrivate.Checked = true;
                }

                form.chkReminder.Checked = appointment.ReminderSet;
                // A reminder value outside the numeric control's range throws, and that exception
                // ends up in the catch below as an error box.
                form.numReminderMinutes.Value = appointment.ReminderMinutesBeforeStart;
                form.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while creating the activity: " + ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        void _incomingTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Checking and setting the flag inside the queue lock lets only one Elapsed call at a
            // time pass this point.
            lock (_incomingQueue)
            {
                if (_isProcessingIncoming) return;

                _isProcessingIncoming = true;
            }

            try
            {
                object message;
                lock (_incomingQueue)
                {
                    // This return is inside the try, so the finally still clears
                    // _isProcessingIncoming; each tick handles at most one mail, so three queued
                    // mails need three ticks.
                    if (_incomingQueue.Count <= 0) return;

                    // get from queue
                    message = _incomingQueue.Dequeue();
                }

                ProcessIncomingEmail(message);
            }
            catch (Exception ex)
            {
                _logger.Log("Error :" + ex.Message, LogLevel.Error);
            }
            finally
            {
                // Cleared whether processing succeeded, threw or found the queue empty, so the
                // next tick can start.
                _isProcessingIncoming = false;
            }
        }

        /// <summary>
        /// Event handler when an email item is received
        /// </summary>
        /// <param name="Item"></param>
        private void OnIncomingEmail(object Item)
        {
            try
            {
                // Incoming mail is queued only when AttachIncomingEmails is on and the item is
                // still unread.
                if (!_config.AttachIncomingEmails) return;

                var mailItem = Item as MailItem;
                if (mailItem != null)
                {
                    if (!mailItem.UnRead) return;

                    // check for duplicates
                    var mailUniqueId = GetMailUniqueID(mailItem);
                    // Dropping a repeat of the last queued key avoids the queue scan for the
                    // common case of the same event firing twice.
                    if (_lastIncomingMailId == mailUniqueId) return;

                    var mailSig = GetMailUniqueID(mailItem);
                    lock (_incomingQueue)
                    {
                        // The full queue is scanned under the lock, and a mail whose key matches a
                        // queued one is not enqueued again.
                        foreach (var obj in _incomingQueue)
                        {
                            var mailProcessing = obj as MailItem;
                            string emailSig;

                            emailSig = GetMailUniqueID(mailProcessing);

                            // skip if its alredy on the list
                            if (emailSig == mailSig)
                            {
                                _logger.Log("OnIncomingEmail Already in queue, skipping: " + emailSig);
                                return;
                            }
                        }

                        // queue the incoming email
                        _incomingQueue.Enqueue(mailItem);
                    }

                    // add to recent queue
                    _logger.Log("OnIncomingEmail Added to queue: " + mailSig);
                    // Set only after a successful enqueue, so a mail skipped as a duplicate leaves
                    // the last key unchanged.
                    _lastIncomingMailId = mailUniqueId;
                }
            }
            catch (Exception exc)
            {
                _logger.Log($"OnIncomingEmail Exception:{exc.ToString()}", LogLevel.Error);
            }
        }

        /// <summary>
        /// event handler when an email item is to be sent
        /// </summary>
        /// <param name="Item"></param>
        /// <param name="Cancel"></param>
        private void _outlookApplication_ItemSend(object Item, ref bool Cancel)
        {
            // A manual send is recorded in _manuallyAttachedItems so OnSentEmail will not attach
            // the same mail a second time.
            if (bSendingManually)
            {
                bSendingManually = false;

                // record the item in the manual attachment module (so it doesnt get double attached)
                MailItem item = (MailItem)Item;
                var mailId = GetMailUniqueID(item);
                _manuallyAttachedItems.Add(mailId);

                return;
            }

            try
            {
                // Only MailItems are handled; other items pass through this handler unchanged, and
                // Cancel is never set.
                if (Item is MailItem)
                {
                    _logger.Log("MailItem");

                    var licenseManager = QLicenseManager.GetInstance;
                    if (!licenseManager.IsLicenseActivated())
                    {
                        _logger.Log("License manager not initialized..", LogLevel.Warning);
                        return;
                    }

                    // check if we are tosave all items
                    if (_config.AttachAllSentItems)
                    {
                        // no need to manually save if we are going to save them in the event handler below
                        return;
                    }

                    var mailItem = (MailItem)Item;
                    var mailUniqueId = GetMailUniqueID(mailItem);
                    _logger.Log("ItemSend " + mailUniqueId);

                    // The key is consumed later by OnSentEmail, which saves the sent copy only if
                    // it finds this key.
                    _sentItemsToSave.Add(mailUniqueId);
                }
            }
            catch (Exception exc)
            {
                _logger.Log(exc.ToString(), LogLevel.Error);
                MessageBox.Show($"ItemSend a eu un probleme  :{Environment.NewLine} {exc.Message}", MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Gets the unique id of the email
        /// built from its subject and a hash of its body
        /// </summary>
        private string GetMailUniqueID(MailItem mail)
        {
            // The key text falls back from Body to HTMLBody to RTFBody decoded as ASCII, so a mail
            // with only an HTML or RTF body still gets a body-dependent key.
            string body = mail.Body;

            if (String.IsNullOrEmpty(body))
            {
                body = mail.HTMLBody;
            }

            if (String.IsNullOrEmpty(body))
            {
                body = Encoding.ASCII.GetString(mail.RTFBody);
            }

            if (String.IsNullOrEmpty(body))
            {
                body = "";
            }

            // The key is the subject followed by 32 hex characters; two mails with the same
            // subject and the same body get the same key.
            return mail?.Subject + GetHashString(body);
        }

        #endregion Event Handlers

        public static byte[] GetHash(string inputString)
        {
            // MD5 over the UTF-8 bytes of the input always returns 16 bytes.
            return (MD5.Create()).ComputeHash((Encoding.UTF8).GetBytes(inputString));
        }

        public static string GetHashString(string inputString)
        {
            var sb = new StringBuilder();
            // Each byte becomes two uppercase hex digits, so byte 10 gives "0A" and the 16-byte
            // hash gives 32 characters.
            foreach (var b in GetHash(inputString))
                sb.Append(b.ToString("X2"));

            return sb.ToString();
        }

        /// <summary>
        /// Get the list of email address of the recipients
        /// </summary>
        /// <param name="mail"></param>
        /// <returns></returns>
        private static List<string> GetRecipients(MailItem mail)
        {
            // One address per recipient, resolved to SMTP form, which GetRecipients returns in
            // Outlook's order.
            var tos = new List<string>();
            foreach (Recipient recipient in mail.Recipients)
            {
                tos.Add(OutlookHelper.GetSMTPAddressFromRecipient(recipient));
            }
            return tos;
        }

        #region Loader Form

        /// <summary>
        /// Closes the loader form
        /// </summary>
        private void CloseLoader()
        {
            try
            {
                // The form lives on the thread that ShowLoader started, so Close and Dispose are
                // marshalled there with Invoke; closing it ends ShowDialog and lets that thread
                // finish.
                if (_loaderForm != null) _loaderForm.Invoke(new MethodInvoker(() =>
                {
                    _loaderForm.Close();
                    _loaderForm.Dispose();
                }));
            }
            catch { }
        }

        /// <summary>
        /// Displays a loading box
        /// </summary>
        private void ShowLoader()
        {
            try
            {
                // close whatever that exists first
                CloseLoader();

                bool shown = false;
                // The form runs its own modal message loop on a new thread, so the calling thread
                // stays free to perform the login while the form is shown.
                var thread = new Thread((ThreadStart)(() =>
                {
                    _loaderForm = new LoaderForm();
                    _loaderForm.Shown += delegate { shown = true; };
                    _loaderForm.ShowDialog();
                }));

                thread.Start();

                // ensure form is shown
                while (!shown) Thread.Sleep(10);
            }
            catch { }
        }

        #endregion Loader Form

        #region Application Event Handlers
        private double GetApplicationVersion()
        {
            try
            {
                return double.Parse((string)((string)_outlookApplication.Version).Split(new char[] { '.' })[0]);
            }
            catch { }
            // Any failure while reading or parsing the version gives 0.
            return 0;
        }
        #endregion

        #region VSTO generated code
        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            // Office calls this override to get the ribbon, so the add-in's ribbon UI is a Ribbon1
            // instance.
            return new Ribbon1();
        }

        public object GetFormRegionIcon(string FormRegionName, int LCID, OlFormRegionIcon Icon)
        {
            // Shows a plain message box and returns null, so no custom icon is supplied.
            System.Windows.Forms.MessageBox.Show("GetFormRegionIcon: ");
            return null;
        }

        private void SetupGui()
        {
            Office.CommandBar _commandBar;
            //Will return the CommandBar you are looking for or throw an exception should the command bar not be available
            _commandBar = (Office.CommandBar)_outlookApplication.ActiveExplorer().CommandBars["Standard"];

            // The bar is made visible so that the button added below can be seen.
            _commandBar.Visible = true;

            //Using the newly acquired CommandBar we can add one of our controls to it.
            _commandBarButton = (Office.CommandBarButton)_commandBar.Controls.Add(
                Office.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);

            //This sets the style of the control to picture and text
            _commandBarButton.Style = Office.MsoButtonStyle.msoButtonIconAndCaption;

            try
            {
                // Every format on the clipboard is copied into a new DataObject before PasteFace,
                // which takes the button image from the clipboard.
                IDataObject dataObject = Clipboard.GetDataObject();
                DataObject dataObj = new DataObject();

                string[] formatArr = dataObject.GetFormats(false);

                foreach (var format in formatArr)
                {
                    dataObj.SetData(format, dataObject.GetData(format));
                }

                _commandBarButton.PasteFace();
                _commandBarButton.Caption = ButtonCaption;

                // persist the content of the clipboard on appdomain unload
                Clipboard.SetDataObject(dataObj, true);
                _commandBarButton.Caption = ButtonCaption;
            }
            catch (Exception ex)
            {
                // The inner exception's message is shown when there is one, since COM calls often
                // wrap the useful error.
                MessageBox.Show((ex.InnerException ?? ex).Message);
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            // Called from FinishInitialization before OnStartup, so both handlers are in place
            // before startup runs.
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion VSTO generated code
    }
}
