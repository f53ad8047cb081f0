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
                    A2PbWKdAoX.Text = "Select the contacts whose addresses should be checked.";
                    ftUbO50a0x.Text = "Address check";
                }

                if (Merge2Word)
                {
                    bG1pDBugc6.Visible = false;
                    qa5pIw3pET.Visible = false;
                    cw2phP3nId.Visible = true;
                    PoCpZ46a1H.Properties.ReadOnly = true;
                    mxap3U0PAM.Visible = false;
                    ns0pCvyIxM.Visible = false;
                    attpP8UERg.Visible = false;
                }

                A1Zfy0kDPX.Log("Loading fields");

                if (eWpfUK4VAd.ApiType == ApiType.AWAI)
                {
                    xmNfqlw92D = ORafTjoPyG.GetFields(RecordType.Contact);
                    ORafTjoPyG.RecordsPerPage = Constants.RecordsPerPage;
                    ORafTjoPyG.ContactFieldsToSelect = new List<AWAI.Framework.Filtering.FieldSelection>()
                    {
                        new AWAI.Framework.Filtering.FieldSelection(UFields.RecordId),
                        new AWAI.Framework.Filtering.FieldSelection(UFields.FirstName),
                        new AWAI.Framework.Filtering.FieldSelection(UFields.LastName),
                        new AWAI.Framework.Filtering.FieldSelection(UFields.EmailAddress)
                    };
                }
                else
                {
                    Lr9f8WwSvr.FieldsToSelect = null;
                    JbTfJOLoiQ = Lr9f8WwSvr.GetFields(RecordType.Contact);
                    Lr9f8WwSvr.RecordsPerPage = Constants.RecordsPerPage;
                    zPUf2YF4Cu = Lr9f8WwSvr.GetHistoryTypes();
                    Lr9f8WwSvr.FieldsToSelect = new List<string>() { UFields.RecordId, UFields.FirstName, UFields.LastName, UFields.EmailAddress };
                }

                A1Zfy0kDPX.Log("Fields loaded");

                RefreshSourceDgv();
                RefreshSslectedDgv();
                LoadGridColumns(dcVbo7sZae);
                RefreshConfirmDgv();

                A1Zfy0kDPX.Log(DictionaryNew.LoadedSuccess);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        private void wizardControl1_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            if (e.Page == axDbtc58Kh && e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                if (p1HblWO2xn.Checked)
                {
                    if (HuabXwQLYI.Text == "")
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
                if (e.Page == jSUbxisOCV && e.Direction == DevExpress.XtraWizard.Direction.Forward)
                {
                    if (!shGfXVx8ST)
                    {
                        LoadGridColumns(mxrbFscjBl);
                        LoadGridColumns(ep1b5yu5fV);
                        shGfXVx8ST = true;
                    }

                    LoadRecords();
                }
                else if (e.Page == lyDb2CaBLh && e.Direction == DevExpress.XtraWizard.Direction.Forward)
                {
                    NtBbNBf5PO.Visible = true;
                    ftUbO50a0x.Text = DictionaryNew.CaptionConfirm;

                    if (b4WbaNn1P7.Checked)
                    {
                        NtBbNBf5PO.Visible = false;
                        ftUbO50a0x.Text = DictionaryNew.CaptionByAddress;
                        U6Af60H5xf = new List<Contact>();
                    }
                    else if (p1HblWO2xn.Checked)
                    {
                        NtBbNBf5PO.Visible = false;
                        ftUbO50a0x.Text = string.Format(DictionaryNew.CaptionByTarget, HuabXwQLYI.Text);
                        U6Af60H5xf = new List<Contact>();
                    }

                    LoadConfirmRecords();
                }
                else if (e.Page == nKmbcPkUHc && e.Direction == DevExpress.XtraWizard.Direction.Forward)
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
                A1Zfy0kDPX.LogAdded -= Logger_LogAdded;
                A1Zfy0kDPX.LogAdded += Logger_LogAdded;
                beDf4YLarC = new BackgroundWorker();
                beDf4YLarC.WorkerSupportsCancellation = true;
                beDf4YLarC.DoWork += _bg_DoWork;
                beDf4YLarC.RunWorkerCompleted += _bg_RunWorkerCompleted;
                beDf4YLarC.WorkerReportsProgress = true;
                beDf4YLarC.ProgressChanged += _bg_ProgressChanged;

                if (ckSendLater.Checked) // send later: the worker starts at the chosen date and time
                {
                    timer = new System.Timers.Timer(Math.Max(1, (dateEdit.Value.Date + timeEdit.Value.TimeOfDay - DateTime.Now).TotalMilliseconds)) { AutoReset = false, SynchronizingObject = this };
                    timer.Elapsed += (s, a) => beDf4YLarC.RunWorkerAsync();
                    components.Add(timer);
                    timer.Start();
                    return;
                }
                beDf4YLarC.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, DictionaryNew.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Error);
                dfabm2yUEU.SelectedPageIndex--;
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
                dfabm2yUEU.SelectedPageIndex--;
                return;
            }

            if (e.Result != null)
            {
                MessageBox.Show(e.Result.ToString(), DictionaryNew.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Error);
                dfabm2yUEU.SelectedPageIndex--;
            }
            else
            {
                dfabm2yUEU.SelectedPageIndex++;
            }
        }

        #endregion Private Methods
    }
}
