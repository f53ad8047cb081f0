/*
 * A Windows Forms dialog that gathers the details of a CRM activity and the records it links to,
 * creates the activity through one of two singleton helpers, and can then open a matching Outlook
 * meeting. `_config.APIType` chooses the backend: 0 uses `ApiHelper` and the typed Selected lists,
 * and 1 uses `KapiHelper` and the `MutableEntityExtended` lists ending in K. On load the form
 * fills its combo boxes from the chosen backend and lists the linked records in a text box. Each
 * link button opens an `EntityLinkForm` on a JSON-made copy of one list and takes the edited list
 * back only when the user confirms with OK. `btnCreate_Click` builds an `ActivityApiObject` from
 * the controls and the selected IDs, sends it to the backend, and then hands it to
 * `AddAppointment` for the optional Outlook meeting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Newtonsoft.Json;
using MelriVia.Config;
using MelriVia.OutlookAddin.Classes;
using MelriVia.Shared;
using MelriVia.Log;

namespace Act4Outlook.OutlookPlugin
{
    public partial class CreateActivityForm : Form
    {
        #region Constants
        private readonly ConfigurationItem _config;
        /// <summary>
        /// Backend used when `APIType` is 0; both helpers are taken from their `Instance`
        /// singletons in the constructor.
        /// </summary>
        ApiHelper _ApiHelper;
        /// <summary>
        /// Backend used when `APIType` is 1.
        /// </summary>
        KapiHelper _KapiHelper;
        /// <summary>
        /// Text placed in the regarding combo each time `LoadRegarding` refills it.
        /// </summary>
        string _InitialRegarding;
        /// <summary>
        /// When true, `Load` keeps the start and end date pickers as they are instead of setting
        /// them to the current time.
        /// </summary>
        bool _IsLoading = false;
        bool _isCreated;

        #endregion

        #region Fields
        /// <summary>
        /// Linked records for `APIType` 0; their IDs go into the activity and their e-mail
        /// addresses can become meeting recipients.
        /// </summary>
        public List<AWAI.Framework.Classes.Contact> SelectedContacts;
        public List<AWAI.Framework.Classes.Companies.Company> SelectedCompany;
        public List<AWAI.Framework.Classes.Groups.Group> SelectedGroups;
        public List<AWAI.Framework.Classes.Opportunity> SelectedOpportunities;
        /// <summary>
        /// Linked records for `APIType` 1, mirroring the typed lists above; labels and e-mail come
        /// from named fields via `GetFieldValue`.
        /// </summary>
        public List<AWAI.Framework.Classes.KAPI.MutableEntityExtended> SelectedContactsK;
        public List<AWAI.Framework.Classes.KAPI.MutableEntityExtended> SelectedCompanyK;
        public List<AWAI.Framework.Classes.KAPI.MutableEntityExtended> SelectedGroupsK;
        public List<AWAI.Framework.Classes.KAPI.MutableEntityExtended> SelectedOpportunitiesK;
        /// <summary>
        /// Extra meeting attendees, added to the Outlook appointment ahead of the contact addresses
        /// unless they already appear among those addresses.
        /// </summary>
        public List<string> lstReceipiants;
        public string subjectstr;
        public Microsoft.Office.Interop.Outlook.Application OutlookApp { get; set; }
        #endregion

        #region Controls
        /// <summary>
        /// Holds designer-created components so that `Dispose` can release them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Button btnCreate;
        private Button btnCancel;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private GroupBox groupBox1;
        private Button btnLinkToContacts;
        private TextBox txtRelatedRecords;
        private Label label1;
        private Button button1;
        private Button button2;
        private Button button3;
        private GroupBox groupBox2;
        private ComboBox cbActivityUsers;
        private Label label2;
        private ComboBox cbPriorityType;
        private Label label3;
        private ComboBox cbActivityType;
        private Label label4;
        private Label label5;
        private GroupBox groupBox3;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private TabPage tabPage2;
        private Label label10;
        internal TextBox txtDetails;
        private ComboBox cbRegardingType;
        internal CheckBox chbxIsAlarmed;
        internal NumericUpDown nudAlarmDuration;
        internal CheckBox chbxIsTimeless;
        internal DateTimePicker dtpEndTime;
        internal DateTimePicker dtpStartTime;
        internal DateTimePicker dtpEndDate;
        internal DateTimePicker dtpStartDate;
        internal CheckBox chbxIsPrivate;
        private CheckBox chbx_scheduleMeeting;
        private Label label11;
        private TextBox cbLocation;
        private Button btnLinkToMyContact;
        #endregion

        #region Properties
        public string InitialRegarding
        {
            get
            {
                return _InitialRegarding;
            }
            set
            {
                _InitialRegarding = value;
            }
        }

        public bool IsLoading
        {
            get { return _IsLoading; }
            // The setter is internal, so only code in the same assembly can ask `Load` to keep the
            // given dates.
            internal set { _IsLoading = value; }
        }

        public bool isCreated
        {
            get { return _isCreated; }
            set { _isCreated = value; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Every selection list is created empty before `InitializeComponent`, so callers can fill
        /// them after construction and `Load` can enumerate them without null checks.
        /// </summary>
        public CreateActivityForm(ConfigurationItem config)
        {
            _ApiHelper = ApiHelper.Instance;
            _KapiHelper = KapiHelper.Instance;

            SelectedContacts = new List<AWAI.Framework.Classes.Contact>();
            SelectedCompany = new List<AWAI.Framework.Classes.Companies.Company>();
            SelectedGroups = new List<AWAI.Framework.Classes.Groups.Group>();
            SelectedOpportunities = new List<AWAI.Framework.Classes.Opportunity>();

            SelectedContactsK = new List<AWAI.Framework.Classes.KAPI.MutableEntityExtended>();
            SelectedCompanyK = new List<AWAI.Framework.Classes.KAPI.MutableEntityExtended>();
            SelectedGroupsK = new List<AWAI.Framework.Classes.KAPI.MutableEntityExtended>();
            SelectedOpportunitiesK = new List<AWAI.Framework.Classes.KAPI.MutableEntityExtended>();
            lstReceipiants = new List<string>();

            subjectstr = "";

            _config = config;

            InitializeComponent();
        }

        #endregion

        #region Events

        /// <summary>
        /// The order matters: records are listed first, then choosing the first activity type can
        /// load the regarding types, then priorities and users are filled. Any exception is shown
        /// in a "Load Error" box and the form stays open.
        /// </summary>
        private void CreateActivityForm_Load(object sender, EventArgs e)
        {
            try
            {
                ReloadSelectedRecords();
                LoadActivityTypes();
                LoadPriorityTypes();
                LoadUsers();

                // Assigning these pickers raises their `ValueChanged` handlers, so the end date
                // follows the start date here as well.
                if (!IsLoading)
                {
                    dtpStartDate.Value = DateTime.Now;
                    dtpEndDate.Value = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Asks the active backend for the regarding types of the activity type currently shown,
        /// then refills the combo and restores `InitialRegarding` as its text, even when that text
        /// is not one of the items.
        /// </summary>
        private void LoadRegarding()
        {
            List<string> regardingTypes = null;

            if (_config.APIType == 0)
            {
                // Passes the combo's text, not an index, so the backend receives the name of the
                // type.
                regardingTypes = _ApiHelper.GetActivityRegardingTypes(cbActivityType.Text);
            }
            else if (_config.APIType == 1)
            {
                regardingTypes = _KapiHelper.GetActivityRegardingTypes(cbActivityType.Text);
            }

            cbRegardingType.Items.Clear();
            cbRegardingType.Items.AddRange(regardingTypes.ToArray());
            cbRegardingType.Text = InitialRegarding;
        }

        private void LoadUsers()
        {
            List<string> activityUsers = null;

            // Both branches fill the user list and then set the combo text to the current user's
            // contact name, which becomes the activity's `ScheduleFor`.
            if (_config.APIType == 0)
            {
                activityUsers = _ApiHelper.GetUsers();
                cbActivityUsers.Items.Clear();
                cbActivityUsers.Items.AddRange(activityUsers.ToArray());
                cbActivityUsers.Text = _ApiHelper.GetonCurrentUserContactName();
            }
            else if (_config.APIType == 1)
            {
                activityUsers = _KapiHelper.GetUsers();
                cbActivityUsers.Items.Clear();
                cbActivityUsers.Items.AddRange(activityUsers.ToArray());
                cbActivityUsers.Text = _KapiHelper.GetonCurrentUserContactName();
            }
        }

        private void LoadPriorityTypes()
        {
            // The list order fixes the indexes: 0 is High, 1 is Normal, 2 is Low.
            List<string> priorityTypes = new List<string>() { "High", "Normal", "Low" };

            cbPriorityType.Items.Clear();
            cbPriorityType.Items.AddRange(priorityTypes.ToArray());
            try
            {
                // Index 1 makes Normal the default priority.
                cbPriorityType.SelectedIndex = 1;
            }
            catch { }
        }

        private void LoadActivityTypes()
        {
            List<string> activityTypes = null;

            // The activity types come from whichever backend `APIType` selects.
            if (_config.APIType == 0)
            {
                activityTypes = _ApiHelper.GetActivityTypes();
            }
            else if (_config.APIType == 1)
            {
                activityTypes = _KapiHelper.GetActivityTypes();
            }

            cbActivityType.Items.Clear();
            cbActivityType.Items.AddRange(activityTypes.ToArray());
            // Choosing index 0 picks the first activity type; an empty list makes this assignment
            // throw `ArgumentOutOfRangeException`, which `Load` reports as a Load Error.
            cbActivityType.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies the control values into an `ActivityApiObject`, adds the IDs of the linked
        /// records for the active backend, and creates the activity. After confirming success it
        /// closes the form and passes the same object to `AddAppointment`. Any exception is logged
        /// and prompted through `Logger`.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                ActivityApiObject activityObject = new ActivityApiObject();

                DateTime StartTime = dtpStartDate.Value;
                DateTime StartClock = dtpStartTime.Value;
                DateTime EndTime = dtpEndDate.Value;
                DateTime EndClock = dtpEndTime.Value;
                string sLocation = "";
                string sSubject = "";

                activityObject.ScheduleFor = cbActivityUsers.Text;

                // The date comes from one picker and the clock from another; for example, a start
                // date picker on day D and a start time picker showing 14:30:00 give day D at
                // 14:30:00. Milliseconds are dropped.
                activityObject.StartTime = new DateTime(StartTime.Year, StartTime.Month, StartTime.Day, StartClock.Hour, StartClock.Minute, StartClock.Second);
                activityObject.EndTime = new DateTime(EndTime.Year, EndTime.Month, EndTime.Day, EndClock.Hour, EndClock.Minute, EndClock.Second);

                activityObject.Regarding = cbRegardingType.Text;

                activityObject.IsTimeless = chbxIsTimeless.Checked;
                activityObject.IsAlarmed = chbxIsAlarmed.Checked;
                // Casting a decimal to int truncates, so a value of 15.7 would be sent as 15.
                activityObject.AlarmDuration = (int)nudAlarmDuration.Value;

                // The details sent to the backend get the location appended after a line break,
                // while the Outlook body later uses only `txtDetails.Text`.
                activityObject.Details = txtDetails.Text + "\r\nMeeting location:-  " + cbLocation.Text;
                activityObject.ActivityType = cbActivityType.Text;

                if (_config.APIType == 0)
                {
                    // IDs are added in list order; with no linked records the ID lists stay as
                    // `ActivityApiObject` created them.
                    SelectedContacts.ForEach(x => activityObject.ContactList.Add(x.ID));

                    SelectedCompany.ForEach(x => activityObject.CompanyList.Add(x.ID));

                    SelectedGroups.ForEach(x => activityObject.GroupList.Add(x.ID));

                    SelectedOpportunities.ForEach(x => activityObject.OpportunityList.Add(x.ID));
                }
                else if (_config.APIType == 1)
                {
                    SelectedContactsK.ForEach(x => activityObject.ContactList.Add(x.ID));

                    SelectedCompanyK.ForEach(x => activityObject.CompanyList.Add(x.ID));

                    SelectedGroupsK.ForEach(x => activityObject.GroupList.Add(x.ID));

                    SelectedOpportunitiesK.ForEach(x => activityObject.OpportunityList.Add(x.ID));
                }

                activityObject.IsPrivate = chbxIsPrivate.Checked;
                activityObject.Priority = cbPriorityType.Text;
                activityObject.Location = cbLocation.Text;

                sLocation = cbLocation.Text;
                // The regarding text serves as the subject of the Outlook meeting.
                sSubject = cbRegardingType.Text;

                if (_config.APIType == 0)
                {
                    _ApiHelper.CreateActivity(activityObject);
                }
                else if (_config.APIType == 1)
                {
                    _KapiHelper.CreateActivity(activityObject);
                }

                MessageBox.Show("Activity created", "", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // `AddAppointment` runs after `Close` has been called; when the schedule box is
                // unchecked it does nothing more.
                this.Close();

                AddAppointment(StartTime, EndTime, activityObject, sSubject, sLocation);
            }
            catch (Exception ex)
            {
                // A failure in the backend call lands here before `Close`, so the user can change
                // the input and try again.
                Logger.GetInstance.LogAndPrompt(ex.ToString(), LogLevel.Error);
            }

        }

        /// <summary>
        /// Only acts when the schedule-meeting box is checked. It marks the meeting as all-day when
        /// the span is eight hours or more and collects contact e-mails as recipients, then passes
        /// the object's combined start and end times to Outlook. The `startDate` and `endDate`
        /// arguments are used only for the span.
        /// </summary>
        public void AddAppointment(DateTime startDate, DateTime endDate, ActivityApiObject activityObject, string sSubject, String sLocation)
        {
            bool isAllDay = false;

            if (chbx_scheduleMeeting.Checked)
            {
                List<string> recipients = new List<string>();

                // The arguments are the raw date-picker values, so this span reflects the pickers'
                // own date and time values rather than the combined start and end times sent to
                // Outlook.
                TimeSpan TotalTimeSpan = endDate - startDate;

                // For example, pickers holding 09:00 and 17:00 on one day give exactly 8 hours, so
                // the meeting becomes all-day; 09:00 to 16:59 does not.
                if (TotalTimeSpan.TotalHours >= 8)
                    isAllDay = true;

                // E-mails are collected only when the activity has at least one contact ID. Both
                // the typed and the K contact lists are read, and the one not used by the active
                // backend adds nothing unless it was filled.
                if (activityObject.ContactList.Count > 0)
                {
                    foreach (AWAI.Framework.Classes.Contact c in SelectedContacts)
                    {
                        recipients.Add(c.EmailAddress);
                    }
                    // `GetFieldValue` may return null, and the `?.` then adds a null entry rather
                    // than throwing.
                    SelectedContactsK.ForEach(x => recipients.Add(x.GetFieldValue("emailaddress")?.ToString()));
                }

                AddAppointmentToOutlook(activityObject.StartTime, activityObject.EndTime, sLocation, txtDetails.Text, isAllDay, sSubject, recipients);
            }
        }

        /// <summary>
        /// Builds an Outlook appointment, marks it as a meeting, adds the recipients, saves it, and
        /// shows it non-modally in an inspector. Any COM or other error is shown in a message box
        /// rather than passed on.
        /// </summary>
        private void AddAppointmentToOutlook(DateTimeOffset startTime, DateTimeOffset endTime, string  location, string appBody, bool isAllDay, string subject, List<string> Recipients)
        {
            try
            {

                // Uses the `OutlookApp` property, which the caller must set before this runs; the
                // form itself never assigns it.
                Microsoft.Office.Interop.Outlook.Application outlookApp = OutlookApp;

                Microsoft.Office.Interop.Outlook.AppointmentItem oAppointment = (Microsoft.Office.Interop.Outlook.AppointmentItem)outlookApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olAppointmentItem);
                outlookApp.ActiveInspector();
                outlookApp.ActiveExplorer();

                // `DateTimeOffset.DateTime` returns the clock value without the offset, so Outlook
                // receives the same local time the user picked.
                oAppointment.Start = startTime.DateTime;
                oAppointment.End = endTime.DateTime;
                oAppointment.Location = location; //Set the Location.
                oAppointment.Body = appBody;
                oAppointment.AllDayEvent = isAllDay;
                oAppointment.Subject = subject; //Set the Subject.
                // Setting `olMeeting` turns the appointment into a meeting request, so the
                // recipients added below are invited.
                oAppointment.MeetingStatus = Microsoft.Office.Interop.Outlook.OlMeetingStatus.olMeeting;

                // Extra attendees come first, and any already present in `Recipients` are skipped.
                // For example, extras {a, b} and contacts {b, c} add a, b and c once each;
                // duplicates inside either list itself are not removed.
                foreach (string other in lstReceipiants)
                {
                    if (!Recipients.Contains(other))
                    {
                        oAppointment.Recipients.Add(other).Type = (int)Microsoft.Office.Interop.Outlook.OlMeetingRecipientType.olRequired;
                    }
                }

                foreach (string receiver in Recipients)
                {
                    oAppointment.Recipients.Add(receiver).Type = (int)Microsoft.Office.Interop.Outlook.OlMeetingRecipientType.olRequired;
                }

                oAppointment.Importance = Microsoft.Office.Interop.Outlook.OlImportance.olImportanceHigh;
                oAppointment.BusyStatus = Microsoft.Office.Interop.Outlook.OlBusyStatus.olBusy;
                // `ResolveAll` matches each recipient string against the address books; the item
                // is saved whether or not every name resolves.
                oAppointment.Recipients.ResolveAll();
                // The item is saved before it is displayed, so it exists in Outlook even if the
                // user closes the inspector without sending.
                oAppointment.Save();

                // Open the Appointment
               ((Microsoft.Office.Interop.Outlook._AppointmentItem)oAppointment).Display(false);

                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Ocuured in Opening Ourtlook in Add Appointment Method \n" + ex.Message);
            }

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the related-records text box from the lists of the active backend. Each record
        /// takes one line, and a blank line follows each non-empty group, in the order contacts,
        /// companies, groups, opportunities. For example, contacts A and B with company C give A,
        /// B, a blank line, C and a blank line.
        /// </summary>
        private void ReloadSelectedRecords()
        {
            var sLabel = "";

            if (_config.APIType == 0)
            {
                #region Show Selected Contacts
                if (SelectedContacts != null && SelectedContacts.Count > 0)
                {
                    sLabel += "";
                    // Concatenation uses each entity's `ToString` as its label.
                    SelectedContacts.ForEach(x => sLabel += x + "\r\n");
                    sLabel += Environment.NewLine;
                }
                #endregion

                #region Show Selected Companies
                if (SelectedCompany != null && SelectedCompany.Count > 0)
                {
                    sLabel += "";
                    SelectedCompany.ForEach(x => sLabel += x + "\r\n");
                    sLabel += Environment.NewLine;
                }
                #endregion

                #region Show Selected Groups
                if (SelectedGroups != null && SelectedGroups.Count > 0)
                {
                    sLabel += "";
                    SelectedGroups.ForEach(x => sLabel += x + "\r\n");
                    sLabel += Environment.NewLine;
                }
                #endregion

                #region Show Selected Opportunities
                if (SelectedOpportunities != null && SelectedOpportunities.Count > 0)
                {
                    sLabel += "";
                    SelectedOpportunities.ForEach(x => sLabel += x + "\r\n");
                    sLabel += Environment.NewLine;
                }
                #endregion
            }
            else if (_config.APIType == 1)
            {
                #region Show Selected Contacts
                if (SelectedContactsK != null && SelectedContactsK.Count > 0)
                {
                    sLabel += "";
                    // K entities have no shared label, so each kind reads its own field:
                    // contactname, accountname, or name for groups and opportunities.
                    SelectedContactsK.ForEach(x => sLabel += x.GetFieldValue("contactname") + "\r\n");
                    sLabel += Environment.NewLine;
                }
                #endregion

                #region Show Selected Companies
                if (SelectedCompanyK != null && SelectedCompanyK.Count > 0)
                {
                    sLabel += "";
                    SelectedCompanyK.ForEach(x => sLabel += x.GetFieldValue("accountname") + "\r\n");
                    sLabel += Environment.NewLine;
                }
                #endregion

                #region Show Selected Groups
                if (SelectedGroupsK != null && SelectedGroupsK.Count > 0)
                {
                    sLabel += "";
                    SelectedGroupsK.ForEach(x => sLabel += x.GetFieldValue("name") + "\r\n");
                    sLabel += Environment.NewLine;
                }
                #endregion

                #region Show Selected Opportunities
                if (SelectedOpportunitiesK != null && SelectedOpportunitiesK.Count > 0)
                {
                    sLabel += "";
                    SelectedOpportunitiesK.ForEach(x => sLabel += x.GetFieldValue("name") + "\r\n");
                    sLabel += Environment.NewLine;
                }
                #endregion
            }

            if (string.IsNullOrEmpty(sLabel))
            {
                txtRelatedRecords.Text = "";
            }
            else
            {
                txtRelatedRecords.Text = sLabel;
            }
        }

        private void btnLinkToContacts_Click(object sender, EventArgs e)
        {

        }

        private void button2_Click(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {

        }

        private void button3_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Makes an independent copy of each item by a JSON round trip, so edits in the link form
        /// cannot change the live list until they are accepted. A null list gives an empty list,
        /// and items are stored as object because `EntityLinkForm` works with `List&lt;object&gt;`.
        /// </summary>
        private List<object> CreateCopyOfList<T>(List<T> listRecords)
        {
            if (listRecords == null) return new List<object>();

            var newList = new List<object>();

            foreach (T item in listRecords)
            {
                var serilized = JsonConvert.SerializeObject(item);
                // Deserializing back to `T` keeps the runtime type, so
                // `GetEntityListFromObject<T>` can later cast each item back.
                newList.Add(JsonConvert.DeserializeObject<T>(serilized));
            }

            return newList;
        }

        /// <summary>
        /// Links contacts. The link form gets the live list as its original and a copy as its
        /// working selection. OK replaces the live list with the edited copy and refreshes the text
        /// box; any other result reassigns the list from the form's `OriginalSelectedRecords`.
        /// </summary>
        private void btnLinkToContacts_Click_1(object sender, EventArgs e)
        {
            var form = new EntityLinkForm(_config);
            form.LookupType = Act4Outlook.Shared.EntityType.Contact;

            if (_config.APIType == 0)
            {
                form.OriginalSelectedRecords = SelectedContacts;
                form.SelectedRecords = this.CreateCopyOfList<AWAI.Framework.Classes.Contact>(SelectedContacts);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    SelectedContacts = this.GetEntityListFromObject<AWAI.Framework.Classes.Contact>(form.SelectedRecords);
                    ReloadSelectedRecords();
                }
                else
                {
                    // An `as` cast yields null if `OriginalSelectedRecords` is not a list of this
                    // exact type.
                    SelectedContacts = form.OriginalSelectedRecords as List<AWAI.Framework.Classes.Contact>;
                }
            }
            else if (_config.APIType == 1)
            {
                form.OriginalSelectedRecords = SelectedContactsK;
                form.SelectedRecords = this.CreateCopyOfList<AWAI.Framework.Classes.KAPI.MutableEntityExtended>(SelectedContactsK);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    SelectedContactsK = this.GetEntityListFromObject<AWAI.Framework.Classes.KAPI.MutableEntityExtended>(form.SelectedRecords);
                    ReloadSelectedRecords();
                }
                else
                {
                    SelectedContactsK = form.OriginalSelectedRecords as List<AWAI.Framework.Classes.KAPI.MutableEntityExtended>;
                }
            }
        }

        /// <summary>
        /// Casts each item back to `T`; a null input gives an empty list, and an item of another
        /// type throws `InvalidCastException`.
        /// </summary>
        private List<T> GetEntityListFromObject<T>(List<object> lstObj)
        {
            var listRecords = new List<T>();
            if (lstObj!=null)
                foreach (var item in lstObj)
                {
                    listRecords.Add((T)item);
                }

            return listRecords;
        }

        /// <summary>
        /// Links companies in the same way as contacts, but first tries to pre-filter the lookup by
        /// the company of the first linked contact. The form's `OriginalSelectedRecords` is not
        /// assigned here before it is read on cancel.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            var form = new EntityLinkForm(_config);
            form.LookupType = Act4Outlook.Shared.EntityType.Account;

            if (_config.APIType == 0)
            {
                form.SelectedRecords = this.CreateCopyOfList<AWAI.Framework.Classes.Companies.Company>(SelectedCompany);

                try
                {
                    // With no linked contacts the index throws, the empty catch swallows it, and
                    // the lookup opens without a filter.
                    var firstItem = SelectedContacts[0];

                    form.InitialFilter = firstItem.Company;
                }
                catch (Exception)
                {

                }

                if (form.ShowDialog() == DialogResult.OK)
                {
                    SelectedCompany = this.GetEntityListFromObject<AWAI.Framework.Classes.Companies.Company>(form.SelectedRecords);
                    ReloadSelectedRecords();
                }
                else
                {
                    SelectedCompany = form.OriginalSelectedRecords as List<AWAI.Framework.Classes.Companies.Company>;
                }
            }
            else if (_config.APIType == 1)
            {
                form.SelectedRecords = this.CreateCopyOfList<AWAI.Framework.Classes.KAPI.MutableEntityExtended>(SelectedCompanyK);

                try
                {
                    var firstItem = SelectedContactsK[0];

                    // For `APIType` 1 the filter is the accountname field of the first K contact,
                    // which becomes null when that field is missing.
                    form.InitialFilter = firstItem.GetFieldValue("accountname")?.ToString();
                }
                catch (Exception)
                {

                }

                if (form.ShowDialog() == DialogResult.OK)
                {
                    SelectedCompanyK = this.GetEntityListFromObject<AWAI.Framework.Classes.KAPI.MutableEntityExtended>(form.SelectedRecords);
                    ReloadSelectedRecords();
                }
                else
                {
                    SelectedCompanyK = form.OriginalSelectedRecords as List<AWAI.Framework.Classes.KAPI.MutableEntityExtended>;
                }
            }
        }

        /// <summary>
        /// Links groups in the same way, without an initial filter.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            var form = new EntityLinkForm(_config);
            form.LookupType = Act4Outlook.Shared.EntityType.Group;

            if (_config.APIType == 0)
            {
                form.SelectedRecords = this.CreateCopyOfList<AWAI.Framework.Classes.Groups.Group>(SelectedGroups);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    SelectedGroups = this.GetEntityListFromObject<AWAI.Framework.Classes.Groups.Group>(form.SelectedRecords);
                    ReloadSelectedRecords();
                }
                else
                {
                    SelectedGroups = form.OriginalSelectedRecords as List<AWAI.Framework.Classes.Groups.Group>;
                }
            }
            else if (_config.APIType == 1)
            {
                form.SelectedRecords = this.CreateCopyOfList<AWAI.Framework.Classes.KAPI.MutableEntityExtended>(SelectedGroupsK);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    SelectedGroupsK = this.GetEntityListFromObject<AWAI.Framework.Classes.KAPI.MutableEntityExtended>(form.SelectedRecords);
                    ReloadSelectedRecords();
                }
                else
                {
                    SelectedGroupsK = form.OriginalSelectedRecords as List<AWAI.Framework.Classes.KAPI.MutableEntityExtended>;
                }
            }
        }

        /// <summary>
        /// Links opportunities in the same way as groups.
        /// </summary>
        private void button3_Click_1(object sender, EventArgs e)
        {
            var form = new EntityLinkForm(_config);
            form.LookupType = Act4Outlook.Shared.EntityType.Opportunity;

            if (_config.APIType == 0)
            {
                form.SelectedRecords = this.CreateCopyOfList<AWAI.Framework.Classes.Opportunity>(SelectedOpportunities);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    SelectedOpportunities = this.GetEntityListFromObject<AWAI.Framework.Classes.Opportunity>(form.SelectedRecords);
                    ReloadSelectedRecords();
                }
                else
                {
                    SelectedOpportunities = form.OriginalSelectedRecords as List<AWAI.Framework.Classes.Opportunity>;
                }
            }
            else if (_config.APIType == 1)
            {
                form.SelectedRecords = this.CreateCopyOfList<AWAI.Framework.Classes.KAPI.MutableEntityExtended>(SelectedOpportunitiesK);

                if (form.ShowDialog() == DialogResult.OK)
                {
                    SelectedOpportunitiesK = this.GetEntityListFromObject<AWAI.Framework.Classes.KAPI.MutableEntityExtended>(form.SelectedRecords);
                    ReloadSelectedRecords();
                }
                else
                {
                    SelectedOpportunitiesK = form.OriginalSelectedRecords as List<AWAI.Framework.Classes.KAPI.MutableEntityExtended>;
                }
            }
        }

        /// <summary>
        /// Changing the start date moves the end date to the same value, so after any edit to the
        /// start the end date has to be set again if it should differ.
        /// </summary>
        private void dtpStartDate_ValueChanged(object sender, EventArgs e)
        {
            dtpEndDate.Value = dtpStartDate.Value;
        }

        private void dtpStartTime_ValueChanged(object sender, EventArgs e)
        {
            // The end time follows the start time by 30 minutes; for example, a start of 10:00
            // makes the end 10:30.
            dtpEndTime.Value = dtpStartTime.Value.Add(TimeSpan.FromMinutes(30));
        }

        /// <summary>
        /// Reloading on every type change keeps the regarding choices tied to the chosen activity
        /// type and puts `InitialRegarding` back in the box each time.
        /// </summary>
        private void cbActivityType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.LoadRegarding();
        }

        private void chbx_scheduleMeeting_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Appends the current user's own contact to the active list on each click, so two clicks
        /// add it twice, then refreshes the text box.
        /// </summary>
        private void btnLinkToMyContact_Click(object sender, EventArgs e)
        {
            if (_config.APIType == 0)
            {
                SelectedContacts.Add(_ApiHelper.GetMyContact());
            }
            else if (_config.APIType == 1)
            {
                SelectedContactsK.Add(_KapiHelper.GetMyContact());
            }

            ReloadSelectedRecords();
        }

        #endregion

        /// <summary>
        /// Releases the designer components before the base form's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
