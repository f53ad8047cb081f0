using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System.IO;
using Act4Outlook.OutlookAddin;
using System.Windows.Forms;
using MelriVia.OutlookAddin.Classes;
using Act4Outlook.Shared;
using Act4Outlook.OutlookPlugin;
using Act4Outlook.Lang;
using MelriVia.Config;
using MelriVia.Lic;
using MelriVia.Log;
using System.Threading;

namespace MelriVia.OutlookAddin
{
    [StartupObject(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.Outlook.OutlookAddInBase
    {
      
        private bool PerformInitializeAndLoginCheck()
        {
            if (Configuration.APIType == 0)
            {
                if (!_apiHelper.IsLoggedIn)
                {
                    ShowLoader();
                    try
                    {
                        _apiHelper.Initialize(Configuration.Username, new SimpleAES().DecryptString(Configuration.Password), Configuration.DatabaseName, Configuration.Act4OutlookAPIURL);
                        bool result = _apiHelper.LogIn(Configuration.Username, new SimpleAES().DecryptString(Configuration.Password), Configuration.DatabaseName);

                        if (!result)
                        {
                            throw new Exception("Login failed, please check the login credentials in settings and retry.");
                        }
                    }
                    catch (Exception ex)
                    {
                        CloseLoader();
                        MessageBox.Show(ex.Message, ErrorWindowSring, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    CloseLoader();
                }
            }
            else if (Configuration.APIType == 1)
            {
                if (!_kapiHelper.IsLoggedIn)
                {
                    ShowLoader();
                    try
                    {
                        Logger.GetInstance.Log("Login started.");
                        Logger.GetInstance.Log(Configuration.Username);
                        Logger.GetInstance.Log(Configuration.Act4OutlookAPIURL);

                        _kapiHelper.Initialize(Configuration.Username, new SimpleAES().DecryptString(Configuration.Password), Configuration.DatabaseName, Configuration.Act4OutlookAPIURL);
                        bool result = _kapiHelper.LogIn(Configuration.Username, new SimpleAES().DecryptString(Configuration.Password), Configuration.DatabaseName);

                        if (!result)
                        {
                            throw new Exception("Login failed, please check the login credentials in settings and retry.");
                        }
                    }
                    catch (Exception ex)
                    {
                        CloseLoader();
                        MessageBox.Show(ex.Message, ErrorWindowSring, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    CloseLoader();
                }
            }

            return true;
        }

        private void OnSentEmail(object item)
        {
            _logger.Log("OnSentEmail()");

            try
            {
                if (!QLicenseManager.GetInstance.IsLicenseActivated())
                {
                    _logger.Log("License not activated, exiting.", LogLevel.Warning);
                    return;
                }
                if (item == null)
                {
                    return;
                }
                if (!(item is Outlook.MailItem))
                {
                    _logger.Log("Event fired but item is not an email!", LogLevel.Warning);
                    return;
                }

                // Getting email item.
                Outlook.MailItem mail = (Outlook.MailItem)item;
                string uid = GetMailUniqueID(mail);
                if (AttachedToAct.Contains(uid))
                {
                    _logger.Log("Mail sent externally or from another PC with Act4Outlook Installed. Aborting current operations", LogLevel.Warning);
                    AttachedToAct.Remove(uid);
                    return;
                }

                if (!Configuration.AttachAllSentItems)
                {
                    bool reported = false;
                    _logger.Log("Checking sent item with uid " + uid);

                    if (ReportedViaLongTemplate.Contains(uid))
                    {
                        reported = true;
                        ReportedViaLongTemplate.Remove(uid);
                        _logger.Log("Sent item is marked for attaching.");
                    }

                    if (!reported)
                    {
                        _logger.Log("Not all sent items are attached, exiting");
                        return;
                    }
                }

                if (!PerformInitializeAndLoginCheck())
                {
                    return;
                }

                // Getting all reciepients from the email.
                List<string> recipients = GetRecipients(mail);
                _logger.Log("Attaching email for " + mail.Subject);

                string tempFolder = Path.GetTempPath();
                string path = Path.Combine(tempFolder + "--" + Helpers.MakeValidFileName(mail.Subject) + ".msg");

                bool anyAttachments = false;

                if (mail.Attachments != null && mail.Attachments.Count > 0)
                {
                    anyAttachments = true;
                }

                // If file exists, delete the file.
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                /*
                 * Saves the mail item into the defined file path.
                 */
                mail.SaveAs(path);

                /*
                 * Extracting all relevant contacts for the recipients and converting
                 * it into a list of contact IDs.
                 */
                List<Guid> contacts = null;

                if (Configuration.APIType == 0)
                {
                    contacts = _apiHelper.LookupContactListByEmails(
                            recipients,
                            Configuration.AttachToUsers,
                            Configuration.ActExclusionField,
                            Configuration.ActExclusionValue
                        );
                }
                else if (Configuration.APIType == 1)
                {
                    contacts = _kapiHelper.LookupContactListByEmails(
                            recipients,
                            Configuration.AttachToUsers,
                            Configuration.ActExclusionField,
                            Configuration.ActExclusionValue
                        );
                }

                /*
                 * If relevant contact list is null or equals 0.
                 */
                if (contacts == null || contacts.Count == 0)
                {
                    _logger.Log("Importing email as lead is not yet implemented in this version.");
                    return;
                }

                /*
                 * Posts the attached mail item with relevant contact list to Act.
                 */
                if (Configuration.APIType == 0)
                {
                    _apiHelper.AttachEmailToAct(
                        path, mail.Subject, mail.Body, mail.SentOn, contacts, new List<Guid>(), new List<Guid>(),
                        new List<Guid>(), Configuration.HistoryRecordType, anyAttachments, false, Configuration.MakeHistoryPrivate,
                        Configuration.LinkEmailsToCompanies, Configuration.LinkEmailsToOpps);
                }
                else if (Configuration.APIType == 1)
                {
                    _kapiHelper.AttachEmailToAct(
                        path, mail.Subject, mail.Body, mail.SentOn, contacts, new List<Guid>(), new List<Guid>(),
                        new List<Guid>(), Configuration.HistoryRecordType, anyAttachments, false, Configuration.MakeHistoryPrivate,
                        Configuration.LinkEmailsToCompanies, Configuration.LinkEmailsToOpps);
                }

                OutlookHelper.ChangeMailIcon(mail);
                _logger.Log("Posted successfully.");

                /*
                 * Finally deletes the attached mail item.
                 */
                File.Delete(path);
            }
            catch (UnauthorizedAccessException ex)
            {
                _kapiHelper?.SetLastLoginTime(DateTime.MinValue);
                _apiHelper?.SetLastLoginTime(DateTime.MinValue);

                _logger.Log(ex.ToString(), LogLevel.Error);
                MessageBox.Show(ex.Message, "Mail on sent error.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                _logger.Log(ex.ToString(), LogLevel.Error);
                MessageBox.Show(ex.Message, "Mail on sent error.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {

        }

        private void InitializeAddinComponents()
        {
            // Setting up global configuration.
            try
            {
                _configManager = new ConfigManager();
                ModifiedSignature = new List<object>();

                Configuration = (ConfigurationItem)_configManager.LoadConfig();

                if (Configuration == null)
                {
                    Configuration = new ConfigurationItem();
                    Configuration.SeedContactMap();
                }

                if (Configuration.ContactMap == null)
                {
                    Configuration.ContactMap = new ContactFieldMap();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Initializing configuration:" + ex.Message, ErrorWindowSring, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            try
            {
                if (!string.IsNullOrEmpty(Configuration.Act4OutlookAPIURL))
                {
                    _apiHelper.Initialize(Configuration.Username, new SimpleAES().DecryptString(Configuration.Password), Configuration.DatabaseName, Configuration.Act4OutlookAPIURL);
                }
            }
            catch (Exception ex)
            {
                _logger.Log("Failed to initialize Act4 API with DC API. " + ex.Message, LogLevel.Error);
            }
        }


        private void ProcessIncomingEmail(object o)
        {
            /*
             * Converts the dequeued item into a MailItem.
             */
            try
            {
                Outlook.MailItem mail = o as Outlook.MailItem;

                if (mail == null)
                {
                    return;
                }

                _logger.Log("Mail Processing Started for " + mail.Subject);

                QLicenseManager licenseManager = QLicenseManager.GetInstance;

                if (QLicenseManager.GetInstance.IsInitialized && !licenseManager.IsLicenseActivated())
                {
                    _logger.Log("License not active, exiting...", LogLevel.Warning);
                    return;
                }

                if (!PerformInitializeAndLoginCheck())
                {
                    return;
                }

                string addr = OutlookHelper.GetSMTPAddress(mail);
                _logger.Log("Processing email from or to " + addr);

                foreach (string domainfilter in Configuration.DomainsToIgnore)
                {
                    if (addr.ToLower().EndsWith(domainfilter.ToLower()))
                    {
                        _logger.Log("Email domain in ignore list, exiting.");
                        return;
                    }
                }

                /*
                 * Setting up the recipients list.
                 */
                List<string> recipients = new List<string> { addr };

                _logger.Log("Attaching email for " + mail.Subject);

                // Setting up variables for writing the MSG file down the location.
                string tempFolder = Path.GetTempPath();
                string path = Path.Combine(tempFolder + "--" + Helpers.MakeValidFileName(mail.Subject) + ".msg");
                bool anyAttachments = false;

                //check if email has any attachment

                if (mail.Attachments != null && mail.Attachments.Count > 0)
                {
                    anyAttachments = true;
                }

                /*
                 * If the MSG file exists, it's deleted.
                 */
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                /*
                 * Saves the email item.
                 */
                mail.SaveAs(path);

                if (Configuration.APIType == 0)
                {

                    /*
                     * Getting all the relevant contacts from the recipient list.
                     */
                    List<Guid> results = _apiHelper.LookupContactListByEmails(
                            recipients,
                            Configuration.AttachToUsers,
                            Configuration.ActExclusionField,
                            Configuration.ActExclusionValue);

                    if (results == null || results.Count == 0)
                    {
                        _logger.Log("Unknown contact, importing as lead is not supported.");
                        return;
                    }

                    _apiHelper.AttachEmailToAct(
                        path, mail.Subject, mail.Body, mail.SentOn, results, new List<Guid>(), new List<Guid>(),
                        new List<Guid>(), Configuration.HistoryRecordType, anyAttachments, true,
                        Configuration.MakeHistoryPrivate, Configuration.LinkEmailsToCompanies,
                        Configuration.LinkEmailsToOpps);
                }
                else if (Configuration.APIType == 1)
                {

                    /*
                     * Getting all the relevant contacts from the recipient list.
                     */
                    List<Guid> results = _kapiHelper.LookupContactListByEmails(
                            recipients,
                            Configuration.AttachToUsers,
                            Configuration.ActExclusionField,
                            Configuration.ActExclusionValue);

                    if (results == null || results.Count == 0)
                    {
                        _logger.Log("Unknown contact, importing as lead is not supported.");
                        return;
                    }

                    _kapiHelper.AttachEmailToAct(
                        path, mail.Subject, mail.Body, mail.SentOn, results, new List<Guid>(), new List<Guid>(),
                        new List<Guid>(), Configuration.HistoryRecordType, anyAttachments, true, 
                        Configuration.MakeHistoryPrivate, Configuration.LinkEmailsToCompanies,
                        Configuration.LinkEmailsToOpps);
                }

                File.Delete(path);

            }
            catch (Exception ex)
            {
                _logger.Log("Error in Processing email. " + ex.Message, LogLevel.Error);
            }
        }



        void OnMeetingCreated(object Item)
        {
            try
            {
                Outlook.AppointmentItem appItem = Item as Outlook.AppointmentItem;

                if (appItem.MeetingStatus == Outlook.OlMeetingStatus.olMeetingReceived && appItem.ResponseStatus != Outlook.OlResponseStatus.olResponseAccepted)
                    return;

                if (appItem != null)
                    CreateActivityInActFromMeetingItem(appItem);
            }
            catch
            {

            }
        }


        public void CreateActivityInActFromMeetingItem(Outlook.AppointmentItem appointment)
        {
            CreateActivityForm frm = new CreateActivityForm(Configuration);
            try
            {
                if (!QLicenseManager.GetInstance.IsLicenseActivated())
                {
                    _logger.Log("License not active, exiting...", LogLevel.Warning);
                    return;
                }

                if (Configuration.APIType == 1 && !PerformInitializeAndLoginCheck())
                {
                    return;
                }

                if (Configuration.APIType == 0 && !_apiHelper.IsLoggedIn)
                {
                    ShowLoader();
                    try
                    {
                        bool result = _apiHelper.LogIn(Configuration.Username, new SimpleAES().DecryptString(Configuration.Password), Configuration.DatabaseName);

                        if (!result)
                        {
                            throw new Exception("Login failed, please check the login credentials in settings and retry.");
                        }
                    }
                    catch(Exception ex)
                    {
                        CloseLoader();
                        MessageBox.Show(ex.Message, ErrorWindowSring, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    CloseLoader();
                }

                frm.IsLoading = true;

                frm.InitialRegarding=appointment.Subject;

                List<string> recipients = new List<string>();

                if (appointment.Recipients != null)
                {
                    foreach (Outlook.Recipient recipient in appointment.Recipients)
                    {
                        recipients.Add(OutlookHelper.GetSMTPAddressFromRecipient(recipient));
                    }
                }

                if (Configuration.APIType == 1)
                {
                    frm.SelectedContactsK = _kapiHelper.LookupContactListObjectByEmails(recipients, true, Configuration.ActExclusionField, Configuration.ActExclusionValue);
                }
                else
                {
                    List<global::AWAI.Framework.Classes.Contact> cons = _apiHelper.LookupContactListObjectByEmails(recipients, true, Configuration.ActExclusionField, Configuration.ActExclusionValue);
                    frm.SelectedContacts = cons;
                }
                frm.RegardingText.Text = appointment.Body;
                frm.startDatePicker.Value = appointment.StartInStartTimeZone;
                frm.endDatePicker.Value = appointment.EndInEndTimeZone;
                frm.startTimePicker.Value = appointment.StartInStartTimeZone;
                frm.endTimePicker.Value = appointment.EndInEndTimeZone;
                frm.AllDayEvent.Checked=appointment.AllDayEvent;
                if (appointment.Sensitivity == Outlook.OlSensitivity.olPrivate || appointment.Sensitivity == Outlook.OlSensitivity.olConfidential)
                {
                    frm.chkPrivate.Checked=true;
                }
                    
                frm.emailReminder.Checked=appointment.ReminderSet;
                frm.reminderTime.Value=appointment.ReminderMinutesBeforeStart;
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Opening Activity Form: " + ex.Message, ErrorWindowSring, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void _incomingTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            lock (_incomingQueue)
            {
                if (_executing)
                    return;

                _executing = true;
            }

            try
            {
                object eItem;
                lock (_incomingQueue)
                {
                    if (_incomingQueue.Count <= 0)
                        return;

                    eItem = _incomingQueue.Dequeue();
                }
                ProcessIncomingEmail(eItem);
            }
            catch (Exception ex)
            {
                _logger.Log("Inc handler. " + ex.Message, LogLevel.Error);
            }
            finally
            {
                _executing = false;
            }
        }

        private void OnIncomingEmail(object Item)
        {
            string prevUid = null;
            try
            {
                if (Configuration.AttachIncomingEmails == false)
                    return;

                Outlook.MailItem mail = Item as Outlook.MailItem;

                if (mail != null)
                {
                    if (mail.UnRead == false)
                        return;

                    string id = GetMailUniqueID(mail);

                    if (PrevMailId == id)
                        return;

                    string GenUId = GetMailUniqueID(mail);

                    // A mail that is already queued is not queued again.
                    lock (_incomingQueue)
                    {
                        foreach (object o in _incomingQueue)
                        {
                            Outlook.MailItem prevMail = o as Outlook.MailItem;
                            prevUid = GetMailUniqueID(prevMail);
                            if (prevUid == GenUId)
                            {
                                _logger.Log("Item already enqueued with uid" + prevUid);
                                return;
                            }
                        }


                        _incomingQueue.Enqueue(mail);
                    }
                    _logger.Log("Item enqueued to process with uid" + GenUId);
                    PrevMailId = id;
                }
            }
            catch (Exception ex)
            {
                _logger.Log("Error in handler2 " + ex.ToString(), LogLevel.Error);
            }
        }

        private void _outlookApplication_ItemSend(object Item, ref bool Cancel)
        {
            if(bSendingManually)
            {
                bSendingManually = false;
                Outlook.MailItem sentMail = (Outlook.MailItem)Item;
                string sentUid = GetMailUniqueID(sentMail);
                AttachedToAct.Add(sentUid);
                return;
            }

            try
            {
                if (Item is Outlook.MailItem)
                {
                    _logger.Log("Email item is being sent.");
                    if(!QLicenseManager.GetInstance.IsLicenseActivated())
                    {
                        _logger.Log("License not activated, exiting.", LogLevel.Warning);
                        return;
                    }

                    if (!Configuration.AttachAllSentItems)
                    {
                        Outlook.MailItem mail = (Outlook.MailItem)Item;
                        string uid = GetMailUniqueID(mail);
                        _logger.Log("New item sent Externally. UID:" + uid);
                        ReportedViaLongTemplate.Add(uid);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Log(ex.ToString(), LogLevel.Error);
                MessageBox.Show("Mail on sent error. " + ex.Message, ErrorWindowSring, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
     

        private string GetMailUniqueID(Outlook.MailItem mail)
        {
            string id = mail.Body;

            if (string.IsNullOrEmpty(id))
            {
                id = mail.HTMLBody;
            }
            if (string.IsNullOrEmpty(id))
            {
                id = Encoding.ASCII.GetString(mail.RTFBody);
            }
            if (string.IsNullOrEmpty(id))
            {
                id = "";
            }
            return ((mail != null) ? mail.Subject : null) + GetHashString(id);
        }


        public static byte[] GetHash(string inputString)
        {
            return System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(inputString));
        }


        public static string GetHashString(string inputString)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in GetHash(inputString))
                sb.Append(b.ToString("X2"));

            return sb.ToString();
        }

        private static List<string> GetRecipients(Outlook.MailItem mail)
        {
            List<string> recipients = new List<string>();
            foreach (Outlook.Recipient recipient in mail.Recipients)
            {
                recipients.Add(OutlookHelper.GetSMTPAddressFromRecipient(recipient));
            }
            return recipients;
        }

        private void CloseLoader()
        {
            try
            {
                if (_loader != null)
                {
                    _loader.Invoke((MethodInvoker)delegate
                    {
                        _loader.Close();
                        _loader.Dispose();
                    });
                }
            }
            catch
            {

            }
        }

        private void ShowLoader()
        {
            CloseLoader();
            bool shown = false;
            try
            {
                Thread trd = new Thread(() =>
                {
                    _loader = new LoaderForm();
                    _loader.Shown += delegate { shown = true; };
                    _loader.ShowDialog();
                });
                trd.Start();
            }
            catch
            {

            }
            while (!shown) Thread.Sleep(10);
        }

        private double GetApplicationVersion()
        {
            try
            {
                return double.Parse(_outlookApplication.Version.Split('.')[0]);
            }
            catch
            {
            }
            return 0;
        }

        protected override Microsoft.Office.Core.IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return new Ribbon1();
        }

        public object GetFormRegionIcon(string FormRegionName, int LCID, Outlook.OlFormRegionIcon Icon)
        {
            MessageBox.Show("Not Implemented");
            return null;
        }

        private void SetupGui()
        {
            Microsoft.Office.Core.CommandBar commandBar = _outlookApplication.ActiveExplorer().CommandBars["Standard"];
            commandBar.Visible = true;

            commandBarButton = (Microsoft.Office.Core.CommandBarButton)commandBar.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
            commandBarButton.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;

            try
            {
                IDataObject inData = Clipboard.GetDataObject();
                DataObject outData = new DataObject();
                string[] formats = inData.GetFormats(false);
                string format;

                for (int i = 0; i < formats.Length; i++)
                {
                    format = formats[i];
                    outData.SetData(format, inData.GetData(format));
                }

                commandBarButton.PasteFace();
                commandBarButton.Caption = menuCaption;

                Clipboard.SetDataObject((object)outData, true);

                commandBarButton.Caption = menuCaption;
            }
            catch (Exception ex)
            {
                MessageBox.Show((ex.InnerException ?? ex).Message);
            }
        }




        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        protected override void Initialize()
        {
            base.Initialize();
            Application = base.GetHostItem<Outlook.Application>(typeof(Outlook.Application), "Application");
            Globals.ThisAddIn = this;
            global::System.Windows.Forms.Application.EnableVisualStyles();
            InitializeCachedData();
            InitializeControls();
            InitializeComponents();
            InitializeData();
        }

        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        protected override void FinishInitialization()
        {
            InternalStartup();
            OnStartup();
        }
         
        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        protected override void InitializeDataBindings()
        {
            this.BeginInitialization();
            BindToData();
            this.EndInitialization();
        }

        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private void InitializeCachedData()
        {
            if (((DataHost != null) 
                        && DataHost.IsCacheInitialized))
            {
                DataHost.FillCachedData(this);
            }
        }

        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private void InitializeData()
        {
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        private void BindToData()
        {
        }

        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
        private void StartCaching(string MemberName)
        {
            this.DataHost.StartCaching(this, MemberName);
        }

        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
        private void StopCaching(string MemberName)
        {
            this.DataHost.StopCaching(this, MemberName);
        }

        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
        private bool IsCached(string MemberName)
        {
            return this.DataHost.IsCached(this, MemberName);
        }

        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private void BeginInitialization()
        {
            this.BeginInit();
            TaskPanes.BeginInit();
        }

        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private void EndInitialization()
        {
            TaskPanes.EndInit();
            EndInit();
        }

        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private void InitializeControls()
        {
            TaskPanes = Globals.Factory.CreateCustomTaskPaneCollection(null, null, "TaskPanes", "TaskPanes", this);
        }

        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        private void InitializeComponents()
        {
        }

        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Advanced)]
        private bool NeedsFill(string MemberName)
        {
            return this.DataHost.NeedsFill(this, MemberName);
        }

        [DebuggerNonUserCode()]
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "17.0.0.0")]
        protected override void OnShutdown()
        {
            TaskPanes.Dispose();
            base.OnShutdown();
        }

        #endregion
    }
}
