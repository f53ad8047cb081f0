/*
 * Runs a one-off sync of opt-in and opt-out answers from a web service into a contact field, with
 * a small progress window. On load it finds the configured field by display name and starts a
 * background worker. The worker fetches the list of record IDs for the configured account. For
 * each ID it fetches that record's answer, writes the opt-in or opt-out value into the field when
 * it differs, and adds a history entry. The counters and instructionsOnlyMode are shared between
 * the worker and the completion handler, which shows a summary and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AWAI.Framework;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.HistoryType;
using AWAI.Framework.Filtering;
using LanraTro.Config;
using Newtonsoft.Json;
using Mailmerge4Act.Plugin;
using Act4CASL.Shared;
using OptinManagerWeb.Classes;
using System.Net.Http.Headers;
using System.Net.Http;

namespace OptinManager.ActPlugin
{
    public class frmUpdate : Form
    {
        /// <summary>
        /// Supplies field lookup, contact reads and updates, and history creation; used from the
        /// worker thread.
        /// </summary>
        private readonly AWAIFramework api;
        private readonly ConfigurationItem config;
        private Logger Logger = Logger.GetInstance;

        /// <summary>
        /// Set when the ID fetch throws or when there is nothing to update, so the completion
        /// handler skips the summary dialog.
        /// </summary>
        private bool instructionsOnlyMode = false;
        /// <summary>
        /// Counts only contacts that were actually saved. nbyes and nbno count every processed
        /// answer, whether or not the field changed.
        /// </summary>
        private int nbRows = 0;
        private int nbyes = 0;
        private int nbno = 0;
        /// <summary>
        /// Resolved in Load. If no field matches it stays null, and each ProcessRow then fails
        /// inside its own try, so the failure is only logged.
        /// </summary>
        private Field field;
        /// <summary>
        /// True from the start of DoWork until RunWorkerCompleted runs.
        /// </summary>
        public bool InProgress { get; private set; } = false;
        /// <summary>
        /// Suppresses only the error dialogs in GetDataFromWebService. The "No contacts" and
        /// summary dialogs still show.
        /// </summary>
        public bool IsBackground { get; set; } = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;

        #region Construction
        public frmUpdate(AWAIFramework api, ConfigurationItem config)
        {
            this.api = api;
            this.config = config;
            InitializeComponent();
        }
        #endregion

        private void frmUpdate_Load(object sender, EventArgs e)
        {
            // Pins the form to the bottom-right of the primary working area. For a 1920x1040 area
            // and a 300x90 form, the location is (1620, 950).
            Rectangle r = Screen.PrimaryScreen.WorkingArea;
            int x = r.Width - this.Width;
            int y = r.Height - this.Height;
            this.Location = new Point(x, y);

            // Matches the display name case-insensitively and takes the first match, or null.
            field = (from f in api.GetFields() where (f.DisplayName.ToLower() == config.FieldName.ToLower()) select f).FirstOrDefault();

            // RunWorkerAsync throws if the worker is already running, so the call is guarded.
            if (!backgroundWorker1.IsBusy)
            {
                backgroundWorker1.RunWorkerAsync();
            }
        }

        #region Get Data from Web
        /// <summary>
        /// Returns the IDs, or null on a non-success status or an exception. Only the exception
        /// path sets instructionsOnlyMode, so a non-success status leads to the "No contacts to
        /// update" message.
        /// </summary>
        private Guid[] GetDataFromWebService(string companyID)
        {
            HttpResponseMessage response = null;
            Guid[] rtn = null;
            try
            {
                APIResponse result = new APIResponse();
                try
                {
                    using (var client = new HttpClient())
                    {
                        client.BaseAddress = new Uri(Act4CASL.Shared.Config.WebServiceConstants.BaseURL);
                        client.DefaultRequestHeaders.Accept.Clear();
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        // Blocking on Result is done on the worker thread, not the UI thread.
                        response = client.GetAsync("api/Mailer/" + companyID).Result;
                        if (response.IsSuccessStatusCode)
                        {
                            rtn = JsonConvert.DeserializeObject<Wrapper>(response.Content.ReadAsStringAsync().Result).RecordIDs;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The mode flag is set whether or not the dialog is shown, so no summary
                    // follows a failed fetch.
                    if (!IsBackground)
                        MessageBox.Show(ex.Message, "Data Exchange Not Available", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    instructionsOnlyMode = true;
                }
            }
            catch (Exception ex)
            {
                if (!IsBackground)
                    Logger.LogAndPromptError("An error occured during the request to the service : " + ex.ToString());
                instructionsOnlyMode = true;
            }
            return rtn;
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            //Need to get the ids of the contacts that are either OptIn or OptOut
            //Then loop through the contacts
            InProgress = true;
            string companyID = config.AccountID;
            Guid[] lstResults = GetDataFromWebService(companyID);
            int i = 0;
            BackgroundWorker worker = sender as BackgroundWorker;
            // Both null and an empty array fall through to the else branch.
            if (lstResults != null && lstResults.Length > 0)
            {
                // Controls are created on the UI thread, so the bar is set through Invoke. Maximum
                // is the row count, because the progress reported is a row count, not a
                // percentage.
                this.Invoke(new MethodInvoker(delegate
                {
                    progressBar1.Value = 0;
                    progressBar1.Maximum = lstResults.Length;
                }));

                foreach (var row in lstResults)
                {
                    i++;
                    Logger.Log("Updating Optin/Optout.");
                    try
                    {
                        // Cancellation is checked before each row. Returning with e.Cancel set
                        // makes e.Cancelled true, so no summary appears.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;

                            return;
                        }
                        ProcessRow(row, config.AccountID);
                    }
                    catch { }
                    // i counts every row, including skipped ones, so the bar reaches Maximum. For
                    // example, with 5 IDs the values run 1 to 5.
                    worker.ReportProgress(i);
                }
            }
            else if (!instructionsOnlyMode)
            {
                // Invoke is synchronous, so the flag is set before DoWork returns and
                // RunWorkerCompleted reads it.
                this.Invoke(new MethodInvoker(delegate
                {
                    MessageBox.Show("No contacts to update", "Update Completed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    instructionsOnlyMode = true;
                }));

            }
        }
        #endregion

        #region Process Data
        /// <summary>
        /// Fetches one answer, loads the contact, writes the value if needed, then logs history. A
        /// non-success answer returns before any counter changes, and all exceptions are logged
        /// here.
        /// </summary>
        private void ProcessRow(Guid contactID, string companyID)
        {
            HttpResponseMessage response = null;
            try
            {
                Logger.Log("Processing ID : " + contactID);

                APIResponse result = new APIResponse();
                using (var client = new HttpClient())
                {
                    client.BaseAddress = new Uri(Act4CASL.Shared.Config.WebServiceConstants.BaseURL);
                    client.DefaultRequestHeaders.Accept.Clear();
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    response = client.GetAsync("api/Mailer/" + companyID + "/" + contactID.ToString()).Result;
                    if (!response.IsSuccessStatusCode)
                        return;
                    result = JsonConvert.DeserializeObject<APIResponse>(response.Content.ReadAsStringAsync().Result);
                }

                // Limits the contact load to two fields, M4A_MailingID and the target field.
                api.ContactFieldsToSelect = new List<FieldSelection> { new FieldSelection("M4A_MailingID"), new FieldSelection(field.Name) };
                Contact contact = (Contact)api.GetContactByID(contactID);
                if (contact == null)
                {
                    Logger.Log("Contact could not be found : " + contactID.ToString(), LogLevel.Warning);
                    return;
                }

                string dValue = "";
                string cValue = FieldValueHelper.GetContactFieldValue(contact, field);
                contact.RecordManager = null;
                if (result.Accepted)
                {
                    dValue = config.OptinValue;
                    nbyes++;
                }
                else
                {
                    dValue = config.OptOutValue;
                    nbno++;
                }

                // The comparison ignores case. A current "YES" against an Optin value of "yes"
                // saves nothing, while an empty or null current value always writes dValue.
                if (!string.IsNullOrEmpty(cValue))
                {
                    if (cValue.ToLower() != dValue.ToLower())
                    {
                        FieldValueHelper.SetContactFieldValue(contact, field, dValue);
                        api.UpdateContact(contact.ID, contact);
                        nbRows += 1;
                    }
                }
                else
                {
                    FieldValueHelper.SetContactFieldValue(contact, field, dValue);
                    api.UpdateContact(contact.ID, contact);
                    nbRows += 1;
                }

                // Reached for every contact that was found, even when the field was unchanged.
                CreateHistory(contact, result, dValue);
            }
            catch (Exception ce)
            {
                Logger.Log("Update failed : " + ce.Message, LogLevel.Error);
            }
        }

        /// <summary>
        /// Records the answer's guid, the contact's email, the chosen value and the submission date
        /// as text. It uses the Phone_Call system history type, and failures are only logged.
        /// </summary>
        private void CreateHistory(Contact contact, APIResponse row, string sChoice)
        {
            try
            {
                Logger.Log("Adding History to contact");
                HistoryType systemHistoryType = api.GetHistoryTypeById(SystemHistoryType.Phone_Call);
                string strDetails = "";
                strDetails += "Opt-in Update\r\n";
                strDetails += "ID: " + row.guid + "\r\n";
                strDetails += "Email: " + contact.EmailAddress + "\r\n";
                strDetails += "Choice: " + sChoice + "\r\n";
                strDetails += "Date Submitted: " + row.DateSubmitted.ToString() + "\r\n";

                // Start and end are both the current time, so the entry has no duration.
                History history = new History()
                {
                    HistoryTypeID = systemHistoryType.ID,
                    Contacts = new List<ContactLink>()
                {
                    new ContactLink()
                    {
                        ID = contact.ID
                    }
                },
                    StartTime = DateTimeOffset.Now,
                    EndTime = DateTimeOffset.Now,
                    Regarding = "Opt-in Update",
                    Details = strDetails
                };
                api.CreateHistory(history, HistoryFormat.Text);
            }
            catch (Exception e)
            {
                Logger.Log("Failed to create history: " + e.Message);
            }

        }
        #endregion

        #region Events
        /// <summary>
        /// Value is the row count from ReportProgress, and it stays within the Maximum set in
        /// DoWork.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Shows the summary only when data was fetched, there was no cancellation or exception in
        /// DoWork, and the form still exists. The form then closes in every case.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            InProgress = false;

            if (!instructionsOnlyMode && !e.Cancelled && e.Error == null && !IsDisposed)
            {
                this.Invoke(new MethodInvoker(delegate
                {
                    MessageBox.Show(string.Format("{0} contacts updated. You now have a total of {1} Opted-in and {2} Opted-out contacts.", nbRows, nbyes, nbno), "Update Completed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }));
            }

            // The worker is no longer busy here, so FormClosing does not request cancellation
            // again.
            this.Close();
        }

        /// <summary>
        /// Closing is not blocked. The worker only stops at its next per-row check, and any row
        /// already in progress finishes.
        /// </summary>
        private void frmProcessor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (backgroundWorker1.IsBusy)
                backgroundWorker1.CancelAsync();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// WorkerReportsProgress and WorkerSupportsCancellation must be true, because
        /// ReportProgress and CancelAsync throw otherwise.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 16);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(260, 23);
            this.progressBar1.TabIndex = 0;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // frmUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 51);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmUpdate";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Updating ...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmProcessor_FormClosing);
            this.Load += new System.EventHandler(this.frmUpdate_Load);
            this.ResumeLayout(false);

        }
    }
}
