/*
 * Sends the Outlook items selected in the form to Act as the body of a background job. Each mail
 * item is saved to a temporary file and attached as email history to the contacts, companies,
 * groups and opportunities chosen in the form. Each contact item is copied into a field object,
 * checked for duplicates, and then either created or merged into the matching records. The client
 * used depends on config.APIType: 0 uses _api with the _selected* lists, and 1 uses _kapi with the
 * _kapi* lists. Progress updates go through Invoke, and _sendFailed records whether any item
 * failed during the run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using AWAI.Framework.Classes;
using Act4Outlook.Shared;
using MelriVia.Log;
using MelriVia.Shared;
using MelriVia.Config;
using MelriVia.OutlookAddin.Classes;
using AWAI.Framework.Classes.Companies;
using AWAI.Framework.Classes.KAPI;
using AWAI.Framework.Classes.Groups;
using Newtonsoft.Json;

namespace Act4Outlook.OutlookPlugin
{
    public partial class SendToActForm : Form
    {
        /// <summary>
        /// Handles one run over SelectedRecords, item by item. A failure on one item is logged and
        /// sets _sendFailed, but it does not stop the loop. When the loop ends, _sendFailed is true
        /// if at least one item threw since the start of this run.
        /// </summary>
        private void Bg_DoWork(object sender, DoWorkEventArgs e)
        {
            // Every mail in the run is recorded with the same history type.
            HistoryRecordType historyType = HistoryRecordType.EMAIL;
            // Invoke runs PrepareProgress on the thread that owns the form's controls and blocks
            // until it returns, so the progress bar is set up before the first item is counted.
            this.Invoke(new MethodInvoker(this.PrepareProgress));
            // The flag is cleared at the start of each run, so a failure in an earlier run is not
            // reported again.
            this._sendFailed = false;
            foreach (object obj in this.SelectedRecords)
            {
                // The bar advances before the cancellation check, so an item that ends the loop is
                // still counted.
                this.Invoke(new MethodInvoker(this.AdvanceProgress));
                // Stopping needs two things: a pending cancellation and a Yes from the user. If
                // the user answers No, CancellationPending stays set and the same question comes
                // back for the next item.
                bool cancelConfirmed = _backgroundWorker.CancellationPending && MessageBox.Show(LanraTro.Lang.Res.getstr(23218), LanraTro.Lang.Res.getstr(1344), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                if (cancelConfirmed)
                {
                    break;
                }
                // This catch covers the contact branch, including a failed cast, and anything
                // outside the mail branch's own try.
                try
                {
                    if (this.IsImportingMail)
                    {
                        try
                        {
                            // Objects that are not mail items are skipped without a log entry or a
                            // failure flag. Their progress step has already been taken.
                            MailItem mailItem = obj as MailItem;
                            if (mailItem == null)
                            {
                                continue;
                            }
                            this.Log(LanraTro.Lang.Res.getstr(23318) + mailItem.Subject);

                            // The file name is the temp folder, a resource prefix, the subject
                            // made safe for file names, and a resource suffix, all joined into one
                            // string. Path.Combine with a single argument returns that string
                            // unchanged.
                            string tempPath = Path.GetTempPath();
                            string path = Path.Combine(tempPath + LanraTro.Lang.Res.getstr(23380) + MakeValidFileName(mailItem.Subject) + LanraTro.Lang.Res.getstr(23386));
                            // Two mails with the same subject map to the same path, so any earlier
                            // file is deleted before SaveAs writes this one.
                            bool fileExists = File.Exists(path);
                            if (fileExists)
                            {
                                File.Delete(path);
                            }
                            // Passing Type.Missing leaves the save format to Outlook's default.
                            mailItem.SaveAs(path, Type.Missing);

                            // Only the presence of attachments is passed to the send call. The
                            // attachments themselves are not read here.
                            bool hasAttachments = false;
                            bool attachmentsFound = mailItem.Attachments != null && mailItem.Attachments.Count > 0;
                            if (attachmentsFound)
                            {
                                this.Log(LanraTro.Lang.Res.getstr(23398));
                                hasAttachments = true;
                            }

                            // The ID lists are created fresh for each mail, so IDs do not pile up
                            // across items. Every mail still gets the same set of links taken from
                            // the form's selections.
                            List<Guid> contactIDList = new List<Guid>();
                            List<Guid> companyIDList = new List<Guid>();
                            List<Guid> groupIDList = new List<Guid>();
                            List<Guid> oppIDList = new List<Guid>();

                            // With any APIType other than 0 or 1, the mail is saved to the temp
                            // file but neither client is called. The release and the success log
                            // below still run.
                            bool manageByApi = this.config.APIType == 0;
                            if (manageByApi)
                            {
                                // Each selection list may be null, and a null list simply
                                // contributes no IDs.
                                if (this._selectedContacts != null)
                                {
                                    this._selectedContacts.ForEach(delegate (Contact x)
                                    {
                                        contactIDList.Add(x.KAPI_ID);
                                    });
                                }
                                if (this._selectedCompanies != null)
                                {
                                    this._selectedCompanies.ForEach(delegate (Company x)
                                    {
                                        companyIDList.Add(x.KAPI_ID);
                                    });
                                }
                                if (this._selectedGroups != null)
                                {
                                    this._selectedGroups.ForEach(delegate (Group x)
                                    {
                                        groupIDList.Add(x.KAPI_ID);
                                    });
                                }
                                if (this._selectedOpportunities != null)
                                {
                                    this._selectedOpportunities.ForEach(delegate (Opportunity x)
                                    {
                                        // Opportunities from the _api side contribute their Guid,
                                        // while the other three lists use KAPI_ID.
                                        oppIDList.Add(x.Guid);
                                    });
                                }
                                // The saved file path, subject, plain body and mapped body format
                                // are sent together with the four ID lists. The arguments are in
                                // the same order as the _kapi call below.
                                this._api.AttachEmailToAct(path, mailItem.Subject, mailItem.Body, this.GetCorrectBodyFormat(mailItem.BodyFormat), contactIDList, companyIDList, groupIDList, oppIDList, historyType, hasAttachments, false, this.config.MakeHistoryPrivate, false, false);
                            }
                            else
                            {
                                bool manageByKapi = this.config.APIType == 1;
                                if (manageByKapi)
                                {
                                    // The KAPI branch reads its IDs from the _kapi* lists, which
                                    // hold MutableEntityExtended objects, and takes KAPI_ID from
                                    // all four.
                                    if (this._kapiContacts != null)
                                    {
                                        this._kapiContacts.ForEach(delegate (MutableEntityExtended x)
                                        {
                                            contactIDList.Add(x.KAPI_ID);
                                        });
                                    }
                                    if (this._kapiCompanies != null)
                                    {
                                        this._kapiCompanies.ForEach(delegate (MutableEntityExtended x)
                                        {
                                            companyIDList.Add(x.KAPI_ID);
                                        });
                                    }
                                    if (this._kapiGroups != null)
                                    {
                                        this._kapiGroups.ForEach(delegate (MutableEntityExtended x)
                                        {
                                            groupIDList.Add(x.KAPI_ID);
                                        });
                                    }
                                    if (this._kapiOpportunities != null)
                                    {
                                        this._kapiOpportunities.ForEach(delegate (MutableEntityExtended x)
                                        {
                                            oppIDList.Add(x.KAPI_ID);
                                        });
                                    }
                                    this.Log(LanraTro.Lang.Res.getstr(23442));
                                    this._kapi.AttachEmailToAct(path, mailItem.Subject, mailItem.Body, this.GetCorrectBodyFormat(mailItem.BodyFormat), contactIDList, companyIDList, groupIDList, oppIDList, historyType, hasAttachments, false, this.config.MakeHistoryPrivate, false, false);
                                }
                            }
                            // The COM reference to the mail is released once it has been sent.
                            // This line is reached only if nothing above it in the try threw.
                            Marshal.ReleaseComObject(mailItem);
                            this.Log(LanraTro.Lang.Res.getstr(23490));
                        }
                        catch (System.Exception ex)
                        {
                            this.Log(LanraTro.Lang.Res.getstr(23526) + ex.Message);
                            this._sendFailed = true;
                        }
                    }
                    else
                    {
                        // The contact field list is re-read from _kapi for every contact item,
                        // whatever the APIType.
                        this._kapiFields = this._kapi.ContactFields;
                        // This is a direct cast, so an object that is not a ContactItem throws
                        // InvalidCastException. The outer catch logs it and sets _sendFailed.
                        ContactItem contactItem = (ContactItem)obj;
                        ContactFieldObject contactFieldObject = new ContactFieldObject();
                        this.Log(LanraTro.Lang.Res.getstr(23546) + contactItem.FullName);
                        contactFieldObject.fullname = contactItem.FullName;
                        // The web page goes through FormatUrl, and the birthday comes from
                        // TryGetExtraField rather than straight from the Outlook item.
                        contactFieldObject.websiteaddress = this.FormatUrl(contactItem.WebPage);
                        contactFieldObject.IMAddress = contactItem.IMAddress;
                        contactFieldObject.department = contactItem.Department;
                        contactFieldObject.Birthday = this.TryGetExtraField(contactItem);
                        contactFieldObject.addresscompany = contactItem.CompanyName;
                        // Outlook's first, second and third email addresses map to work, home and
                        // other, in that order.
                        contactFieldObject.emailaddresswork = contactItem.Email1Address;
                        contactFieldObject.emailaddresshome = contactItem.Email2Address;
                        contactFieldObject.emailaddressother = contactItem.Email3Address;
                        contactFieldObject.addressstwork = contactItem.BusinessAddressStreet;
                        contactFieldObject.addressshome = contactItem.HomeAddressStreet;
                        contactFieldObject.addresssmailing = contactItem.MailingAddressStreet;
                        contactFieldObject.addresssother = contactItem.OtherAddressStreet;
                        contactFieldObject.addresscitywork = contactItem.BusinessAddressCity;
                        contactFieldObject.addresscityhome = contactItem.HomeAddressCity;
                        contactFieldObject.addresscitymailing = contactItem.MailingAddressCity;
                        contactFieldObject.addresscityother = contactItem.OtherAddressCity;
                        contactFieldObject.addressstatework = contactItem.BusinessAddressState;
                        contactFieldObject.addressstatehome = contactItem.HomeAddressState;
                        contactFieldObject.addressstatemailing = contactItem.MailingAddressState;
                        contactFieldObject.addressstateother = contactItem.OtherAddressState;
                        contactFieldObject.addresszipwork = contactItem.BusinessAddressPostalCode;
                        contactFieldObject.addressziphome = contactItem.HomeAddressPostalCode;
                        contactFieldObject.addresszipmailing = contactItem.MailingAddressPostalCode;
                        contactFieldObject.addresszipother = contactItem.OtherAddressPostalCode;
                        contactFieldObject.addresscountrywork = contactItem.BusinessAddressCountry;
                        contactFieldObject.addresscountryhome = contactItem.HomeAddressCountry;
                        contactFieldObject.addresscountrymailing = contactItem.MailingAddressCountry;
                        contactFieldObject.addresscountryother = contactItem.OtherAddressCountry;
                        contactFieldObject.phonework = contactItem.BusinessTelephoneNumber;
                        contactFieldObject.phonehome = contactItem.HomeTelephoneNumber;
                        contactFieldObject.phonemobile = contactItem.MobileTelephoneNumber;
                        contactFieldObject.FaxPhone = contactItem.BusinessFaxNumber;
                        contactFieldObject.phoneother = contactItem.OtherTelephoneNumber;
                        contactFieldObject.title = contactItem.JobTitle;
                        this.Log(LanraTro.Lang.Res.getstr(23590));
                        this.Log(LanraTro.Lang.Res.getstr(23634));
                        bool manageByApi = this.config.APIType == 0;
                        if (manageByApi)
                        {
                            // The duplicate search matches the filled field object against
                            // existing contacts, using the configured field map and the fields
                            // listed in FieldsToDupeCheck.
                            List<Contact> list = this.FindDuplicateContact(this.config.FieldMap, this.config.FieldsToDupeCheck, contactFieldObject);
                            // A null result and an empty list are both treated as "no match", and
                            // either one leads to creating a contact.
                            bool noDuplicates = list == null || list.Count == 0;
                            if (noDuplicates)
                            {
                                this.Log(LanraTro.Lang.Res.getstr(23686));
                                list = new List<Contact>();
                                // The new contact starts with only first and last names, split out
                                // of the full name. UpdateContact then fills the remaining mapped
                                // fields with Overwrite, since the record is still blank.
                                Contact contact = new Contact();
                                contact.FirstName = this.ParseName(contactFieldObject.fullname);
                                contact.LastName = this.ParseLastName(contactFieldObject.fullname);
                                // The created contact is linked to the form's selected companies,
                                // groups and opportunities through the UpdateContact call.
                                Contact item = this._api.CreateContact(contact);
                                list.Add(item);
                                this.UpdateContact(list, this.config.FieldMap, contactFieldObject, UpdateType.Overwrite, this._selectedCompanies, this._selectedGroups, this._selectedOpportunities);
                                this.Log(LanraTro.Lang.Res.getstr(23772) + contactFieldObject.fullname);
                            }
                            else
                            {
                                // Each matching contact is updated, not just the first one. For
                                // example, two matches means both are written with the same
                                // values.
                                this.Log(LanraTro.Lang.Res.getstr(23810) + list.Count + LanraTro.Lang.Res.getstr(23826) + this.config.UpdateType);
                                string updateType = this.config.UpdateType;
                                // The mode is chosen by comparing the configured string with two
                                // resource strings: the first gives OverwriteIfBlank and the
                                // second gives Overwrite.
                                bool overwriteBlanks = updateType == LanraTro.Lang.Res.getstr(10164);
                                if (overwriteBlanks)
                                {
                                    this.UpdateContact(list, this.config.FieldMap, contactFieldObject, UpdateType.OverwriteIfBlank, this._selectedCompanies, this._selectedGroups, this._selectedOpportunities);
                                    this.Log(LanraTro.Lang.Res.getstr(23894));
                                }
                                else
                                {
                                    bool overwriteAll = updateType == LanraTro.Lang.Res.getstr(10230);
                                    if (overwriteAll)
                                    {
                                        this.UpdateContact(list, this.config.FieldMap, contactFieldObject, UpdateType.Overwrite, this._selectedCompanies, this._selectedGroups, this._selectedOpportunities);
                                        this.Log(LanraTro.Lang.Res.getstr(23894));
                                    }
                                    else
                                    {
                                        // Any other UpdateType value leaves the duplicates
                                        // unchanged and only logs a message.
                                        this.Log(LanraTro.Lang.Res.getstr(23944));
                                    }
                                }
                            }
                        }
                        else
                        {
                            bool manageByKapi = this.config.APIType == 1;
                            if (manageByKapi)
                            {
                                // The KAPI search returns the matching contacts' Guids rather than
                                // contact objects, and UpdateContactK works with those Guids.
                                List<Guid> list2 = this.FindDuplicateContactK(this.config.FieldMap, this.config.FieldsToDupeCheck, contactFieldObject);
                                bool noDuplicates = list2 == null || list2.Count == 0;
                                if (noDuplicates)
                                {
                                    this.Log(LanraTro.Lang.Res.getstr(23686));
                                    list2 = new List<Guid>();
                                    MutableEntityExtended mutableEntityExtended = new MutableEntityExtended();
                                    // The new entity is seeded with the full name under two
                                    // resource-string field keys before it is created.
                                    mutableEntityExtended.Fields = new Dictionary<string, object>
                                    {
                                        {
                                            LanraTro.Lang.Res.getstr(23992),
                                            contactFieldObject.fullname
                                        },
                                        {
                                            LanraTro.Lang.Res.getstr(15096),
                                            contactFieldObject.fullname
                                        }
                                    };
                                    // CreateContact returns the new record's Guid, which becomes
                                    // the only entry in the update list.
                                    Guid item2 = this._kapi.CreateContact(mutableEntityExtended);
                                    list2.Add(item2);
                                    // As in the _api branch, the new record is then overwritten
                                    // with every mapped field and linked to the _kapi* selections.
                                    this.UpdateContactK(list2, this.config.FieldMap, contactFieldObject, UpdateType.Overwrite, this._kapiCompanies, this._kapiGroups, this._kapiOpportunities);
                                    this.Log(LanraTro.Lang.Res.getstr(23772) + contactFieldObject.fullname);
                                }
                                else
                                {
                                    // The match count and configured mode are logged before the
                                    // same three-way choice as the _api branch is made.
                                    this.Log(LanraTro.Lang.Res.getstr(23810) + list2.Count + LanraTro.Lang.Res.getstr(23826) + this.config.UpdateType);
                                    string updateType = this.config.UpdateType;
                                    bool overwriteBlanks = updateType == LanraTro.Lang.Res.getstr(10164);
                                    if (overwriteBlanks)
                                    {
                                        this.UpdateContactK(list2, this.config.FieldMap, contactFieldObject, UpdateType.OverwriteIfBlank, this._kapiCompanies, this._kapiGroups, this._kapiOpportunities);
                                        this.Log(LanraTro.Lang.Res.getstr(23894));
                                    }
                                    else
                                    {
                                        bool overwriteAll = updateType == LanraTro.Lang.Res.getstr(10230);
                                        if (overwriteAll)
                                        {
                                            this.UpdateContactK(list2, this.config.FieldMap, contactFieldObject, UpdateType.Overwrite, this._kapiCompanies, this._kapiGroups, this._kapiOpportunities);
                                            this.Log(LanraTro.Lang.Res.getstr(23894));
                                        }
                                        else
                                        {
                                            // With an unrecognised mode, the KAPI duplicates also
                                            // stay as they are.
                                            this.Log(LanraTro.Lang.Res.getstr(23944));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Any exception from the current item is logged with its message and marks the
                    // run as failed. The loop then continues with the next selected object.
                    this.Log(LanraTro.Lang.Res.getstr(23526) + ex.Message);
                    this._sendFailed = true;
                }
            }
        }
    }
}
