/*
 * Handles the buttons of the send form. Send checks that at least one record is linked when
 * importing mail, then runs the work on a BackgroundWorker and reports the outcome when it
 * finishes. Each link button opens an EntityLinkForm on a JSON deep copy of one selection list, so
 * the dialog's edits reach the form's list only on OK, after which ReloadSelectedRecords refreshes
 * the display. config.APIType picks which lists are used: the _selected lists for 0 and the _kapi
 * lists for 1.
 */
using Act4Outlook.Shared;
using Act4Outlook.Shared.Utils;
using MelriVia.Log;
using MelriVia.Config;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.Companies;
using AWAI.Framework.Classes.Groups;
using AWAI.Framework.Classes.KAPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Act4Outlook.OutlookPlugin
{
    public partial class SendToActForm : Form
    {
        /// <summary>
        /// The selection check runs only when IsImportingMail is set; otherwise the send starts
        /// with no check.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
        {
            if (IsImportingMail)
            {
                // APIType 0 checks the _selected lists and 1 checks the _kapi lists; any other
                // value skips the check. One non-empty list out of the four is enough to go on.
                if (config.APIType == 0)
                {
                    if (_selectedContacts.Count == 0 && _selectedGroups.Count == 0 && _selectedCompanies.Count == 0 && _selectedOpportunities.Count == 0)
                    {
                        CommonFrameworkUtils.ShowSimpleMessage(ResourceText.msg_noRecordSelected, ResourceText.error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else if (config.APIType == 1)
                {
                    if (_kapiContacts.Count == 0 && _kapiGroups.Count == 0 && _kapiCompanies.Count == 0 && _kapiOpportunities.Count == 0)
                    {
                        CommonFrameworkUtils.ShowSimpleMessage(ResourceText.msg_noRecordSelected, ResourceText.error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }

            // Controls are switched before the worker starts, which hides the send button so a
            // second run cannot be started while this one is busy.
            DisableControls();
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.WorkerSupportsCancellation = true;
            //  Kick off the Async Operation.
            _backgroundWorker.DoWork += new DoWorkEventHandler(Bg_DoWork);
            _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Bg_RunWorkerCompleted);
            // Bg_DoWork runs off the UI thread, and Bg_RunWorkerCompleted is raised back on the UI
            // thread, so it may touch controls.
            _backgroundWorker.RunWorkerAsync();
        }

        private void Bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // When _sendFailed is false, setting DialogResult to OK closes the modally shown form
            // after the message; when it is true the form stays open.
            if (!_sendFailed)
            {
                CommonFrameworkUtils.ShowSimpleMessage(ResourceText.msg_fullSync_relatedCanNotSuccess, ResourceText.error, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
            }
            else
            {
                CommonFrameworkUtils.ShowSimpleMessage(ResourceText.msg_fullSync_sendEmailCanNotSuccess, ResourceText.error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            ShowControls();
        }


        /// <summary>
        /// Leaves only the Close button visible.
        /// </summary>
        private void EnableControls()
        {
            btnSend.Visible = false;
            grpProgress.Visible = false;
            btnCancel.Visible = false;
            btnClose.Visible = true;
        }


        private void DisableControls()
        {
            btnSend.Visible = false;
            grpProgress.Visible = true;
            btnCancel.Visible = true;
        }

        /// <summary>
        /// Opportunity picker. The dialog gets a deep copy of _selectedOpportunities, so nothing
        /// changes here unless OK is pressed.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            EntityLinkForm entityLinkForm;
            entityLinkForm = new EntityLinkForm(config);
            entityLinkForm.SetEntitySelectPanel(EntityType.Opportunity);
            entityLinkForm.SelectedRecords = this.CreateCopyOfList<Opportunity>(_selectedOpportunities);

            var result = entityLinkForm.ShowDialog();

            // For any result but OK, the field is taken from OriginalSelectedRecords with an as
            // cast, which yields null for any other type, and ReloadSelectedRecords is skipped.
            if (result != DialogResult.OK)
            {
                _selectedOpportunities = entityLinkForm.OriginalSelectedRecords as List<Opportunity>;

                return;
            }
            else
            {
                // On OK the dialog's untyped list is copied into a new typed list before the
                // display is refreshed.
                _selectedOpportunities = this.CreateCopyOfList<Opportunity>(entityLinkForm.SelectedRecords);
            }

            ReloadSelectedRecords();
        }

        /// <summary>
        /// Same flow as the opportunity picker, for groups.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            EntityLinkForm entityLinkForm;
            entityLinkForm = new EntityLinkForm(config);
            entityLinkForm.SetEntitySelectPanel(EntityType.Group);
            entityLinkForm.SelectedRecords = this.CreateCopyOfList<Group>(_selectedGroups);

            var result = entityLinkForm.ShowDialog();

            if (result != DialogResult.OK)
            {
                _selectedGroups = entityLinkForm.OriginalSelectedRecords as List<Group>;

                return;
            }
            else
            {
                _selectedGroups = this.CreateCopyOfList<Group>(entityLinkForm.SelectedRecords);
            }

            ReloadSelectedRecords();
        }

        /// <summary>
        /// Same flow for companies, with the dialog's company box prefilled from the first selected
        /// Outlook item.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            EntityLinkForm entityLinkForm;
            entityLinkForm = new EntityLinkForm(config);
            entityLinkForm.SetEntitySelectPanel(EntityType.Company);
            entityLinkForm.SelectedRecords = this.CreateCopyOfList<Company>(_selectedCompanies);
            try
            {
                // An empty SelectedRecords, or a first item that is not a ContactItem (the as cast
                // gives null), throws here. The catch ignores it, so the dialog opens without a
                // prefilled company.
                var myContactItem = SelectedRecords[0] as Microsoft.Office.Interop.Outlook.ContactItem;
                entityLinkForm.SetCompanyTextboxInput(myContactItem.CompanyName);
            }
            catch (Exception exx)
            {

            }

            var result = entityLinkForm.ShowDialog();

            if (result != DialogResult.OK)
            {
                _selectedCompanies = entityLinkForm.OriginalSelectedRecords as List<Company>;

                return;
            }
            else
            {
                _selectedCompanies = this.CreateCopyOfList<Company>(entityLinkForm.SelectedRecords);
            }

            ReloadSelectedRecords();
        }

        /// <summary>
        /// Contact picker. APIType 0 works on Contact records and 1 on MutableEntityExtended
        /// records; any other value does nothing.
        /// </summary>
        private void btnLinkToContacts_Click(object sender, EventArgs e)
        {
            EntityLinkForm entityLinkForm;
            if (config.APIType == 0)
            {
                entityLinkForm = new EntityLinkForm(config);
                entityLinkForm.SetEntitySelectPanel(EntityType.Contact);
                // Unlike the other pickers, OriginalSelectedRecords is set to the live field, so a
                // cancel puts that same list back.
                entityLinkForm.OriginalSelectedRecords = _selectedContacts;
                entityLinkForm.SelectedRecords = this.CreateCopyOfList<Contact>(_selectedContacts);
                var result = entityLinkForm.ShowDialog();

                if (result != DialogResult.OK)
                {
                    _selectedContacts = entityLinkForm.OriginalSelectedRecords as List<Contact>;

                    return;
                }
                else
                {
                    _selectedContacts = this.CreateCopyOfList<Contact>(entityLinkForm.SelectedRecords);
                }

                ReloadSelectedRecords();
            }
            else if (config.APIType == 1)
            {
                EntityLinkForm entityLinkForm1 = new EntityLinkForm(config);
                entityLinkForm1.SetEntitySelectPanel(EntityType.Contact);
                entityLinkForm1.OriginalSelectedRecords = _kapiContacts;
                entityLinkForm1.SelectedRecords = this.CreateCopyOfList<MutableEntityExtended>(_kapiContacts);
                var result1 = entityLinkForm1.ShowDialog();

                if (result1 != DialogResult.OK)
                {
                    _kapiContacts = entityLinkForm1.OriginalSelectedRecords as List<MutableEntityExtended>;

                    return;
                }
                else
                {
                    _kapiContacts = this.CreateCopyOfList<MutableEntityExtended>(entityLinkForm1.SelectedRecords);
                }

                ReloadSelectedRecords();
            }
        }

        /// <summary>
        /// Deep-copies each item by serializing it to JSON and reading it back as T, returning
        /// untyped objects for the dialog. Example: two contacts in give two new objects out, not
        /// the same references. Only members that Json.NET serializes carry over, and an empty list
        /// gives an empty list.
        /// </summary>
        private List<object> CreateCopyOfList<T>(List<T> listRecords)
        {
            List<object> listSecond = new List<object>();

            foreach (var item in listRecords)
            {
                var jsonString = JsonConvert.SerializeObject(item);
                listSecond.Add(JsonConvert.DeserializeObject<T>(jsonString));
            }
            return listSecond;
        }

        /// <summary>
        /// Reverse direction: maps each object of the dialog's list back into T by JSON property
        /// names, so the result is a new List&lt;T&gt; independent of the dialog's items.
        /// </summary>
        private List<T> CreateCopyOfList<T>(List<object> selectedRecords)
        {

            List<T> listSecond = new List<T>();

            foreach (var item in selectedRecords)
            {
                var jsonString = JsonConvert.SerializeObject(item);
                listSecond.Add(JsonConvert.DeserializeObject<T>(jsonString));
            }
            return listSecond;
        }

        /// <summary>
        /// Sets OK, which closes the modally shown form.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Releases the designer's components container before the base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
