/*
 * Event handlers for the email-sending wizard. They move contacts between a source grid
 * (gridView2) and the selected list (selectedContacts, shown in gridView1). They page the source
 * grid by shifting currentRecordIndex and calling LoadRecords. They also fill the group combo
 * once, through either the SOAP or the KAPI framework, and toggle option panels from their
 * checkboxes. Every change to selectedContacts is followed by RefreshSslectedDgv so the selected
 * grid reflects the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using AWAI.Framework;
using AWAI.Framework.Classes.KAPI;
using LanraTro.Config;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.Groups;
using Group = AWAI.Framework.Classes.Groups.Group;
using Newtonsoft.Json;
using System.Security.AccessControl;
using LanraTro.Lang;
using DevExpress.XtraGrid.Views.Grid;

namespace OptinManagerWeb.Forms
{
    public partial class SendEmailWizard : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Offset of the first record on the current source-grid page; the paging buttons change it
        /// and LoadRecords reads it.
        /// </summary>
        private int currentRecordIndex;
        /// <summary>
        /// Kept so that an open merge-field picker can be closed before a new one is shown.
        /// </summary>
        private Mailmerge4Act.Plugin.InsertMergeFieldForm _mailmerge4ActForm;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private DevExpress.XtraWizard.WizardPage wizardPageListSelection;

        private DevExpress.XtraEditors.TextEdit txtFilePath;
        private System.Windows.Forms.Panel panelSendLater;
        private DevExpress.XtraEditors.CheckEdit ckSendLater;
        private DevExpress.XtraEditors.TextEdit txtSubject;
        private DevExpress.XtraEditors.TextEdit txtReplyTo;
        private DevExpress.XtraEditors.CheckEdit ckReplyTo;
        private DevExpress.XtraEditors.GroupControl groupSendInBatches;

        private DevExpress.XtraEditors.CheckEdit ckbSendInBatches;

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (gridView2.RowCount > 0)
            {
                // GetSelectedRows returns grid row handles, and each one is turned back into its
                // Contact.
                var selectedIndices = gridView2.GetSelectedRows();
                for (int i = 0; i < selectedIndices.Length; i++)
                {
                    Contact contact = (Contact)gridView2.GetRow(selectedIndices[i]);
                    // The Contains check keeps duplicates out, so adding rows that are already
                    // selected changes nothing.
                    if (!selectedContacts.Contains(contact))
                        selectedContacts.Add(contact);
                }
                RefreshSslectedDgv();
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (gridView1.RowCount > 0)
            {
                // Removing in reverse order keeps the remaining indices valid. With rows 1 and 3
                // selected, 3 goes first, then 1; going forward would remove 1 and then the item
                // that was at 4. This relies on gridView1 row handles matching positions in
                // selectedContacts.
                foreach (var index in Enumerable.Reverse(gridView1.GetSelectedRows()))
                {
                    selectedContacts.RemoveAt(index);
                }
                RefreshSslectedDgv();
            }
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            // Groups are fetched only while the combo is empty, so the remote call happens once
            // per form.
            if (comboBoxEdit1.Properties.Items.Count == 0)
            {
                // labelControl1 acts as a busy indicator, and DoEvents lets it repaint before the
                // blocking fetch; finally turns it off again even when the fetch fails.
                labelControl1.Enabled = true;
                Application.DoEvents();
                try
                {
                    // With SOAP the combo holds Group objects; otherwise it holds group name
                    // strings read from the KAPI results.
                    if (configuration.Config.ApiType == ApiType.SOAP)
                    {
                        List<Group> groups = awaiFramework.GetGroups();
                        comboBoxEdit1.Properties.Items.AddRange(groups.ToArray());
                    }
                    else
                    {
                        // Sets which fields KAPI returns for the group query.
                        kapiFramework.FieldsToSelect = new List<string> { "guid" };
                        var groups = kapiFramework.GetGroups();
                        var groupNames = groups?.Select(x => x.GetFieldValue("name"));
                        comboBoxEdit1.Properties.Items.AddRange(groupNames.ToArray());
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    labelControl1.Enabled = false;
                }
            }
            // Runs after loading so the wizard's Next button reflects the new radio choice.
            ContactSelection_CheckedChanged(sender, e);
        }

        private void BtnRemoveAll_Click(object sender, EventArgs e)
        {
            selectedContacts.Clear();
            RefreshSslectedDgv();
        }

        private void BtnAddAll_Click(object sender, EventArgs e)
        {
            foreach (var contact in contacts)
            {
                if (!selectedContacts.Contains(contact))
                {
                    selectedContacts.Add(contact);
                }
            }
            RefreshSslectedDgv();
        }

        //Source Grid's Previous button clicked
        private void btnPrevPageSource_Click(object sender, EventArgs e)
        {
            // Steps back one page and clamps at zero; with 50 per page, an index of 30 becomes -20
            // and then 0.
            currentRecordIndex -= Constants.RecordsPerPage;

            if (currentRecordIndex >= 0)
            {
                LoadRecords();
            }
            else
            {
                currentRecordIndex = 0;
                LoadRecords();
            }
        }

        //Source Grid's Next button clicked
        private void btnNextPageSource_Click(object sender, EventArgs e)
        {
            // No upper bound is checked here.
            currentRecordIndex += Constants.RecordsPerPage;
            LoadRecords();
        }

        private void ContactSelection_CheckedChanged(object sender, EventArgs e)
        {
            wizardPageListSelection.AllowNext = true;
            // Next stays disabled while radioButton1 or radioButton3 is checked.
            if (radioButton1.Checked || radioButton3.Checked)
                wizardPageListSelection.AllowNext = false;
        }

        //Source Grid's Cancel button clicked
        private void wizardControl1_CancelClick(object sender, CancelEventArgs e)
        {
            // While the worker runs, the cancel is turned into a cancellation request and e.Cancel
            // keeps the wizard open. The worker has to watch CancellationPending for this to stop
            // it.
            if (backgroundWorker != null && backgroundWorker.IsBusy)
            {
                backgroundWorker.CancelAsync();
                e.Cancel=true;
            }
        }

        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            // Only picks a target path for the CSV; nothing is written here.
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = "CSV file (*.csv) | *.csv";
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                txtFilePath.Text = saveFileDialog.FileName;
            }
        }

        private void RbSendLater_CheckedChanged(object sender, EventArgs e)
        {
            // The schedule panel is usable only while "send later" is checked.
            panelSendLater.Enabled = ckSendLater.Checked;
        }

        private void BtnInsertFieldToSubject_Click(object sender, EventArgs e)
        {
            // Closing the previous picker means at most one is open at a time.
            if (_mailmerge4ActForm != null)
                _mailmerge4ActForm.Close();
            _mailmerge4ActForm = new Mailmerge4Act.Plugin.InsertMergeFieldForm();
            _mailmerge4ActForm.TopMost = true;
            // The picker is handed the subject box so that the chosen merge field can be placed
            // into it.
            _mailmerge4ActForm.FormTitle = txtSubject;
            var tablesAndFields = new Dictionary<string, List<string>>();
            // A single table, keyed by a localized caption, lists the name of every field in
            // fields.
            tablesAndFields.Add(Language.Current.GetString(27842) , fields.Select(f => f.FieldName).ToList());
            _mailmerge4ActForm.TablesAndFields = tablesAndFields;
            _mailmerge4ActForm.Show();
        }

        private void CkReplyTo_CheckedChanged(object sender, EventArgs e)
        {
            // The reply-to address can be edited only while its checkbox is checked.
            if (ckReplyTo.Checked)
            {
                txtReplyTo.Enabled = true;
            }
            else
            {
                txtReplyTo.Enabled = false;
            }
        }

        private void CkbSendInBatches_CheckedChanged(object sender, EventArgs e)
        {
            // The batch settings can be edited only while batching is checked.
            if (ckbSendInBatches.Checked)
            {
                groupSendInBatches.Enabled = true;
            }
            else
            {
                groupSendInBatches.Enabled = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Follows the standard designer pattern: managed components are disposed only on an
            // explicit Dispose, never from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
