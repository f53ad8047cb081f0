using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.ComponentModel;

using AWAI.Framework;
using AWAI.Framework.Classes;
using AWAI.Framework.Filtering;

using LanraTro.Lang;
using Mailmerge4Act.Merge;
using LanraTro.Config;
using Mailmerge4Act.Plugin;

namespace OptinManagerWeb.Forms
{
    public partial class SendEmailWizard : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Private Methods

        private void SendEmailWizard_Load(object sender, EventArgs e)
        {
            try
            {
                if (IsBriteVerifyForm)
                {
                    this.Text = DictionaryNew.AddressValidation;
                    lblSourceCaption.Text = "Select the contacts whose addresses should be checked.";
                    lblConfirmCaption.Text = "Address check";
                }

                if (Merge2Word)
                {
                    groupControl2.Visible = false;
                    simpleButton9.Visible = false;
                    panel2.Visible = true;
                    txtFilePath.Properties.ReadOnly = true;
                    groupControl3.Visible = false;
                    ckbSendInBatches.Visible = false;
                    ckAttachDoc.Visible = false;
                }

                logger.Log("Loading fields");

                if (configuration.ApiType == ApiType.AWAI)
                {
                    fields = awaiFramework.GetFields(RecordType.Contact);
                    awaiFramework.RecordsPerPage = Constants.RecordsPerPage;
                    awaiFramework.ContactFieldsToSelect = new List<AWAI.Framework.Filtering.FieldSelection>()
                    {
                        new AWAI.Framework.Filtering.FieldSelection(UFields.RecordId),
                        new AWAI.Framework.Filtering.FieldSelection(UFields.FirstName),
                        new AWAI.Framework.Filtering.FieldSelection(UFields.LastName),
                        new AWAI.Framework.Filtering.FieldSelection(UFields.EmailAddress)
                    };
                }
                else
                {
                    kapiFramework.FieldsToSelect = null;
                    dbFields = kapiFramework.GetFields(RecordType.Contact);
                    kapiFramework.RecordsPerPage = Constants.RecordsPerPage;
                    historyTypes = kapiFramework.GetHistoryTypes();
                    kapiFramework.FieldsToSelect = new List<string>() { UFields.RecordId, UFields.FirstName, UFields.LastName, UFields.EmailAddress };
                }

                logger.Log("Fields loaded");

                RefreshSourceDgv();
                RefreshSslectedDgv();
                LoadGridColumns(gridView3);
                RefreshConfirmDgv();

                logger.Log(DictionaryNew.LoadedSuccess);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        private void wizardControl1_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            if (e.Page == wizardPageListSelection && e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                if (radioButton3.Checked)
                {
                    if (comboBoxEdit1.Text == "")
                    {
                        MessageBox.Show(DictionaryNew.PleaseSelectTarget, DictionaryNew.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        private void wizardControl1_SelectedPageChanged(object sender, DevExpress.XtraWizard.WizardPageChangedEventArgs e)
        {
            try
            {
                if (e.Page == wizardPageListSelection && e.Direction == DevExpress.XtraWizard.Direction.Forward)
                {
                    if (!isLoaded)
                    {
                        LoadGridColumns(gridView2);
                        LoadGridColumns(gridView1);
                        isLoaded = true;
                    }

                    LoadRecords();
                }
                else if (e.Page == wizardPage3 && e.Direction == DevExpress.XtraWizard.Direction.Forward)
                {
                    gridControl3.Visible = true;
                    lblConfirmCaption.Text = DictionaryNew.CaptionConfirm;

                    if (radioButton1.Checked)
                    {
                        gridControl3.Visible = false;
                        lblConfirmCaption.Text = DictionaryNew.CaptionByAddress;
                        selectedContacts = new List<Contact>();
                    }
                    else if (radioButton3.Checked)
                    {
                        gridControl3.Visible = false;
                        lblConfirmCaption.Text = string.Format(DictionaryNew.CaptionByTarget, comboBoxEdit1.Text);
                        selectedContacts = new List<Contact>();
                    }

                    LoadConfirmRecords();
                }
                else if (e.Page == wizardPage4 && e.Direction == DevExpress.XtraWizard.Direction.Forward)
                {
                    SendEmails();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SendEmails()
        {
            try
            {
                logger.LogAdded -= Logger_LogAdded;
                logger.LogAdded += Logger_LogAdded;
                backgroundWorker = new BackgroundWorker();
                backgroundWorker.WorkerSupportsCancellation = true;
                backgroundWorker.DoWork += _bg_DoWork;
                backgroundWorker.RunWorkerCompleted += _bg_RunWorkerCompleted;
                backgroundWorker.WorkerReportsProgress = true;
                backgroundWorker.ProgressChanged += _bg_ProgressChanged;

                if (ckSendLater.Checked) // send later: the worker starts at the chosen date and time
                {
                    timer = new System.Timers.Timer(Math.Max(1, (dateEdit.Value.Date + timeEdit.Value.TimeOfDay - DateTime.Now).TotalMilliseconds)) { AutoReset = false, SynchronizingObject = this };
                    timer.Elapsed += (s, a) => backgroundWorker.RunWorkerAsync();
                    components.Add(timer);
                    timer.Start();
                    return;
                }
                backgroundWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, DictionaryNew.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Error);
                wizardControl.SelectedPageIndex--;
            }
        }


        private void _bg_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            AddToLog(e.ProgressPercentage.ToString());
        }

        private void _bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            object obj = e.Result;

            string objStatus = null;
            if (obj != null)
            {
                objStatus = obj.ToString();
            }

            if (objStatus == Constants.STATUS)
            {
                wizardControl.SelectedPageIndex--;
                return;
            }

            if (e.Result != null)
            {
                MessageBox.Show(e.Result.ToString(), DictionaryNew.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Error);
                wizardControl.SelectedPageIndex--;
            }
            else
            {
                wizardControl.SelectedPageIndex++;
            }
        }

        #endregion Private Methods
    }
}
