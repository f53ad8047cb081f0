/*
 * Finds Act! contacts that match Outlook data and links the mails being sent to them. When the
 * form loads for mail, ContactImportForm_Load shows the record-type controls, calls
 * FindAndLinkContact and preselects the record type from config. FindAndLinkContact gathers either
 * every recipient (send-and-link) or each sender's SMTP address, looks them up through _api or
 * _kapi depending on config.APIType, and refreshes the linked-record list. The two duplicate
 * finders turn a field map plus contact values into an AND-joined equality filter: a text
 * condition for _kapi and a FilterCriteria list for _api. Log and ShowControls move their work
 * onto the UI thread with Invoke.
 */
using KAPI.Classes.Fields;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;


namespace Act4Outlook.OutlookPlugin
{
    public partial class SendToActForm : System.Windows.Forms.Form
    {
        #region Private Helper methods
        /// <summary>
        /// Copies fieldValue into the contact field, but skips a null field or an empty value. When
        /// _updateType is OverwriteIfBlank, the current value is read first through _api and the
        /// write happens only if that value is null or empty. Any other update type overwrites
        /// without checking. Example: the existing value is "Sales" and the new one is "Support";
        /// OverwriteIfBlank keeps "Sales", while other modes write "Support".
        /// </summary>
        private void WriteValueToContact(AWAI.Framework.Classes.Contact contact, string fieldValue, AWAI.Framework.Classes.Field f)
        {
            if (f != null && !string.IsNullOrEmpty(fieldValue) && (_updateType != MelriVia.Shared.UpdateType.OverwriteIfBlank || string.IsNullOrEmpty(_api.GetActContactFieldValue(contact, f.DisplayName))))
            {
                // The write uses f.Name while the read above uses f.DisplayName, so both must
                // identify the same field for the blank check to be meaningful.
                contact.SetField(f.Name, fieldValue);
            }
        }

        /// <summary>
        /// Gives a null-safe string form for the duplicate finders, so an unmapped entry in the
        /// field map compares as "" instead of throwing on ToString or ToLower.
        /// </summary>
        private string GetValue(object o)
        {
            if (o != null)
                return o.ToString();
            else
                return "";
        }

        /// <summary>
        /// Builds one text filter for the _kapi back end from the fields chosen for duplicate
        /// checking, and returns the ids of matching contacts. A null or empty check set returns an
        /// empty list, while a check set that yields no usable value returns null, so callers must
        /// handle both. Each condition reads Alias='value' and conditions are joined with AND, so a
        /// contact must match every mapped, non-empty field to be returned.
        /// </summary>
        public List<Guid> FindDuplicateContactK(Shared.ContactFieldMap map, HashSet<string> fieldsToDupeCheck, Shared.ContactFieldObject contactData)
        {
            // Checked before any field is scanned, so no query is run when duplicate checking is
            // off.
            if (fieldsToDupeCheck == null || fieldsToDupeCheck.Count == 0)
                return new List<Guid>();

            // Grows across both loops and stays empty until the first value is found, which is how
            // the AND separator is left out before the first condition.
            string criteria = "";
            foreach (DBField f in _kapiFields)
            {
                foreach (string toCheck in fieldsToDupeCheck)
                {
                    // Names are compared case-insensitively by lowering both sides, so a check
                    // entry "e-mail" matches a field displayed as "E-mail".
                    if (f.DisplayName.ToLower() == toCheck.ToLower())
                    {
                        object val = null;
                        // The map holds, for each Outlook property, the name of the Act! field it
                        // feeds. This chain finds which property maps to the field being checked
                        // and takes that property's value from contactData. The first matching
                        // branch wins, so if two properties map to the same name, only the earlier
                        // one in this order is used. A name that no property maps to leaves val
                        // null and adds no condition.
                        if (GetValue(map.FullName).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.FullName;
                        }
                        else
                        if (GetValue(map.Birthday).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Birthday;
                        }
                        else
                        if (GetValue(map.IMAddress).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.IMAddress;
                        }
                        else
                        if (GetValue(map.Department).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Department;
                        }
                        else
                        if (GetValue(map.Website).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Website;
                        }
                        else
                        if (GetValue(map.Company).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Company;
                        }
                        else
                        if (GetValue(map.Email1).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Email1;
                        }
                        else
                        if (GetValue(map.Email2).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Email2;
                        }
                        else
                        if (GetValue(map.Email3).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Email3;
                        }
                        else
                        if (GetValue(map.BusAddress).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.BusAddress;
                        }
                        else
                        if (GetValue(map.HomeAddress).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.HomeAddress;
                        }
                        else
                        if (GetValue(map.MailingAddress).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.MailingAddress;
                        }
                        else
                        if (GetValue(map.OtherAddress).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.OtherAddress;
                        }
                        else
                        if (GetValue(map.BusCity).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.BusCity;
                        }
                        else
                        if (GetValue(map.HomeCity).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.HomeCity;
                        }
                        else
                        if (GetValue(map.MailingCity).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.MailingCity;
                        }
                        else
                        if (GetValue(map.OtherCity).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.OtherCity;
                        }
                        else
                        if (GetValue(map.BusProvince).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.BusProvince;
                        }
                        else
                        if (GetValue(map.HomeProvince).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.HomeProvince;
                        }
                        else
                        if (GetValue(map.MailingProvince).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.MailingProvince;
                        }
                        else
                        if (GetValue(map.OtherProvince).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.OtherProvince;
                        }
                        else
                        if (GetValue(map.BusPostalCode).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.BusPostalCode;
                        }
                        else
                        if (GetValue(map.HomePostalCode).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.HomePostalCode;
                        }
                        else
                        if (GetValue(map.MailingPostalCode).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.MailingPostalCode;
                        }
                        else
                        if (GetValue(map.OtherPostalCode).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.OtherPostalCode;
                        }
                        else
                        if (GetValue(map.BusCountry).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.BusCountry;
                        }
                        else
                        if (GetValue(map.HomeCountry).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.HomeCountry;
                        }
                        else
                        if (GetValue(map.MailingCountry).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.MailingCountry;
                        }
                        else
                        if (GetValue(map.OtherCountry).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.OtherCountry;
                        }
                        else
                        if (GetValue(map.PrimaryPhone).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.PrimaryPhone;
                        }
                        else
                        if (GetValue(map.HomePhone).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.HomePhone;
                        }
                        else
                        if (GetValue(map.MobilePhone).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.MobilePhone;
                        }
                        else
                        if (GetValue(map.FaxPhone).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.FaxPhone;
                        }
                        else
                        if (GetValue(map.OtherPhone).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.OtherPhone;
                        }
                        else
                        if (GetValue(map.JobTitle).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.JobTitle;
                        }

                        // Empty values are skipped so a blank Outlook property never becomes a
                        // match on empty text. In that case the loop moves on to the next check
                        // entry.
                        if (val != null && val.ToString() != "")
                        {
                            if (!string.IsNullOrEmpty(criteria))
                            {
                                criteria += " AND ";
                            }

                            // Single quotes are doubled so the value stays inside the quoted
                            // literal. For example, alias Company with value A'B gives
                            // Company='A''B', and a second matched field then appends " AND " plus
                            // its own condition.
                            criteria += string.Format("{0}='{1}'", f.Alias, val.ToString().Replace("'", "''"));
                            // Stops scanning the check set once this field has a condition, so
                            // each Act! field contributes at most one term.
                            break;
                        }
                    }
                }
            }

            // When no usable value was found, no query is run and null is returned rather than an
            // empty list.
            return string.IsNullOrEmpty(criteria) ? null : _kapi.GetContactsWithFilter(criteria);
        }

        /// <summary>
        /// Uses the same matching as FindDuplicateContactK, but for the _api back end. It iterates
        /// ContactFields, keys each condition by f.Name instead of an alias, and returns full
        /// contact objects. The empty-check-set and no-criteria cases return an empty list and null
        /// respectively, as in the other finder.
        /// </summary>
        public List<AWAI.Framework.Classes.Contact> FindDuplicateContact(Shared.ContactFieldMap map, HashSet<string> fieldsToDupeCheck, Shared.ContactFieldObject contactData)
        {
            if (fieldsToDupeCheck == null || fieldsToDupeCheck.Count == 0)
                return new List<AWAI.Framework.Classes.Contact>();
            List<AWAI.Framework.Classes.Contact> lc = new List<AWAI.Framework.Classes.Contact>();

            // Holds one FilterCriteria per matched field, each joined with And, so a returned
            // contact must equal every collected value.
            List<AWAI.Framework.Filtering.FilterCriteria> crit = new List<AWAI.Framework.Filtering.FilterCriteria>();
            foreach (AWAI.Framework.Classes.Field f in ContactFields)
            {
                foreach (string toCheck in fieldsToDupeCheck) {
                    if (f.DisplayName.ToLower() == toCheck.ToLower())
                    {
                        object val = null;
                        // Uses the same branch order and first-match rule as
                        // FindDuplicateContactK; keep both chains in step when a property is added
                        // to the map.
                        if (GetValue(map.FullName).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.FullName;
                        } else
                        if (GetValue(map.Birthday).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Birthday;
                        } else
                        if (GetValue(map.IMAddress).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.IMAddress;
                        } else
                        if (GetValue(map.Department).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Department;
                        }else
                        if (GetValue(map.Website).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Website;
                        }else
                        if (GetValue(map.Company).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Company;
                        }else
                        if (GetValue(map.Email1).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Email1;
                        }else
                        if (GetValue(map.Email2).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Email2;
                        }else
                        if (GetValue(map.Email3).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.Email3;
                        }else
                        if (GetValue(map.BusAddress).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.BusAddress;
                        }else
                        if (GetValue(map.HomeAddress).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.HomeAddress;
                        }else
                        if (GetValue(map.MailingAddress).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.MailingAddress;
                        }else
                        if (GetValue(map.OtherAddress).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.OtherAddress;
                        }else
                        if (GetValue(map.BusCity).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.BusCity;
                        }else
                        if (GetValue(map.HomeCity).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.HomeCity;
                        }else
                        if (GetValue(map.MailingCity).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.MailingCity;
                        }else
                        if (GetValue(map.OtherCity).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.OtherCity;
                        }else
                        if (GetValue(map.BusProvince).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.BusProvince;
                        }else
                        if (GetValue(map.HomeProvince).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.HomeProvince;
                        }else
                        if (GetValue(map.MailingProvince).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.MailingProvince;
                        }else
                        if (GetValue(map.OtherProvince).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.OtherProvince;
                        }else
                        if (GetValue(map.BusPostalCode).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.BusPostalCode;
                        }else
                        if (GetValue(map.HomePostalCode).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.HomePostalCode;
                        }else
                        if (GetValue(map.MailingPostalCode).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.MailingPostalCode;
                        }else
                        if (GetValue(map.OtherPostalCode).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.OtherPostalCode;
                        }else
                        if (GetValue(map.BusCountry).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.BusCountry;
                        }else
                        if (GetValue(map.HomeCountry).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.HomeCountry;
                        }else
                        if (GetValue(map.MailingCountry).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.MailingCountry;
                        }else
                        if (GetValue(map.OtherCountry).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.OtherCountry;
                        }else
                        if (GetValue(map.PrimaryPhone).ToLower()== toCheck.ToLower())
                        {
                            val = contactData.PrimaryPhone;
                        }else
                        if (GetValue(map.HomePhone).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.HomePhone;
                        }else
                        if (GetValue(map.MobilePhone).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.MobilePhone;
                        }else
                        if (GetValue(map.FaxPhone).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.FaxPhone;
                        }else
                        if (GetValue(map.OtherPhone).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.OtherPhone;
                        }else
                        if (GetValue(map.JobTitle).ToLower() == toCheck.ToLower())
                        {
                            val = contactData.JobTitle;
                        }
                        if (val != null && val.ToString() != "")
                        {
                            // The value is sent wrapped in double quotes and compared with Equals.
                            // For example, a company value A B is sent as "A B".
                            crit.Add(new AWAI.Framework.Filtering.FilterCriteria()
                            {
                                FieldName = f.Name,
                                Operator = AWAI.Framework.Filtering.Operator.Equals,
                                Value ="\"" + (val != null ? val.ToString() : null) + "\"",
                                AndOr = AWAI.Framework.Filtering.AndOr.And
                            });
                            
                            // As in the other finder, each Act! field yields at most one
                            // criterion.
                            break;
                        }
                    }
                }
            }

            // Returns null when nothing was collected, so no unfiltered lookup is issued.
            return (crit.Count == 0) ? null : _api.GetContactsWithFilter(crit);
        }
                
     
        /// <summary>
        /// Runs EnableControls on the UI thread. Invoke blocks the calling thread until the
        /// delegate finishes, so this can be called from the background worker.
        /// </summary>
        private void ShowControls()
        {
            this.Invoke(new MethodInvoker(delegate ()
            {
                EnableControls();
            }));
        }

        private void HideControls()
        {
            this.Invoke(new MethodInvoker(delegate ()
            {
            }));
        }
        #endregion

        /// <summary>
        /// The designer registers this Load handler after FillRecordTypes, so the record-type list
        /// already holds its items when SelectedIndex is set below. For anything other than mail,
        /// it only logs and returns, leaving the history controls hidden.
        /// </summary>
        private void ContactImportForm_Load(object sender, EventArgs e)
        {
            Log("ContactImportForm_Load: RecordType " + config.RecordType.ToString());
            if (!IsImportingMail)
                return;

            // These three controls start hidden in the designer and are shown only for mail
            // imports.
            lblHistoryType.Visible = true;
            btnContacts.Visible = true;
            cboHistoryType.Visible = true;

            Log("FindAndLinkContact: Called from ContactImportForm_Load");
            // The contact lookup runs synchronously on the UI thread during Load, so the form does
            // not appear until the lookup returns.
            FindAndLinkContact();
            Log("FindAndLinkContact: Finished in ContactImportForm_Load");
            Log("ContactImportForm_Load: Selecting record type");

            // Indexes 0 to 4 must follow the order in which FillRecordTypes adds its items. A
            // record type outside these five leaves the current selection unchanged.
            if (config.RecordType == Shared.HistoryRecordType.Contact)
            {
                cboHistoryType.SelectedIndex = 0;
            }
            else if (config.RecordType == Shared.HistoryRecordType.Master)
            {
                cboHistoryType.SelectedIndex = 1;
            }
            else if (config.RecordType == Shared.HistoryRecordType.Folder)
            {
                cboHistoryType.SelectedIndex = 2;
            }
            else if (config.RecordType == Shared.HistoryRecordType.Billing)
            {
                cboHistoryType.SelectedIndex = 3;
            }
            else if (config.RecordType == Shared.HistoryRecordType.Email)
            {
                cboHistoryType.SelectedIndex = 4;
            }
        }

        /// <summary>
        /// Resolves each recipient to an SMTP address through OutlookHelper, in recipient order,
        /// keeping duplicates.
        /// </summary>
        private List<string> GetRecipients(Outlook.MailItem mail)
        {
            List<string> recipients = new List<string>();
            foreach (Microsoft.Office.Interop.Outlook.Recipient r in mail.Recipients)
            {
                recipients.Add(Act4Outlook.OutlookAddin.OutlookHelper.GetSMTPAddressFromRecipient(r));
            }
            return recipients;
        }

        /// <summary>
        /// Decides which addresses identify the contacts for the selected mails, and loads the
        /// matching Act! contacts into _selectedContacts or _kapiContacts. Any exception is logged
        /// and swallowed, so on failure the earlier selection is kept and the form still opens.
        /// </summary>
        private void FindAndLinkContact()
        {
            List<string> emails = new List<string>();
            try
            {
                // In send-and-link mode, every recipient of every mail is collected. Otherwise
                // only the sender is collected, and only when CanAddContact returns false for that
                // address.
                foreach (Outlook.MailItem mi in SelectedRecords)
                {
                    if (IsSendAndLink)
                    {
                        foreach (string item in GetRecipients(mi))
                        {
                            // lstRecipients is a field and is not cleared here, so addresses from
                            // an earlier call stay in the list.
                            lstRecipients.Add(item);
                        }
                    }
                    else
                    {
                        string emailAddress = GetSMTPAddress(mi);
                        if (!CanAddContact(emailAddress))
                        {
                            emails.Add(emailAddress);
                        }
                    }
                }

                // APIType 0 uses _api and 1 uses _kapi; any other value skips the lookup.
                // Recipients take precedence: sender addresses are looked up only when no
                // recipients were collected, and nothing is looked up when both lists are empty.
                if (config.APIType == 0)
                {
                    if (lstRecipients == null || lstRecipients.Count == 0)
                    {
                        if (emails.Count > 0)
                        {
                            // The database and display name come from config keys.
                            // ReloadSelectedRecords must follow so the form shows the new
                            // selection.
                            _selectedContacts = _api.LookupContactListObjectByEmails(emails, true, config["Database"], config["DisplayName"]);
                            ReloadSelectedRecords();
                        }
                    }
                    else
                    {
                        _selectedContacts = _api.LookupContactListObjectByEmails(lstRecipients, true, config["Database"], config["DisplayName"]);
                        ReloadSelectedRecords();
                    }
                }
                else if (config.APIType == 1)
                {
                    
                    if (lstRecipients == null || lstRecipients.Count == 0)
                    {
                        if (emails.Count > 0)
                        {
                            // Follows the same path for the _kapi back end, with its own result
                            // field and its own reload method.
                            _kapiContacts = _kapi.LookupContactListObjectByEmails(emails, true, config["Database"], config["DisplayName"]);
                            ReloadSelectedRecordsKapi();
                        }
                    }
                    else
                    {
                        _kapiContacts = _kapi.LookupContactListObjectByEmails(lstRecipients, true, config["Database"], config["DisplayName"]);
                        ReloadSelectedRecordsKapi();
                    }
                }
            }
            catch (Exception ex)
            {
                MelriVia.Log.Logger.LogError(ex.ToString());
            }
        }

        /// <summary>
        /// Returns the sender's SMTP address, or an empty string if any step fails. The caller
        /// passes that result to CanAddContact as it is.
        /// </summary>
        private string GetSMTPAddress(Outlook.MailItem mi)
        {
            try
            {
                string ret = "";

                Outlook.NameSpace nameSpace = OutlookApp.GetNamespace("MAPI");
                // Trace of the nullable test: type "EX" makes Equals true, the negation false, and
                // false == false is true, so the Exchange branch runs. Any other type negates to
                // true, and a null type gives a null bool?; both compare unequal to false, so the
                // plain sender address is used. The match is case-sensitive.
                if ((!mi.SenderEmailType?.Equals("EX")) == false)
                {
                    // Exchange senders carry an Exchange address rather than SMTP, so the sender
                    // name is resolved in the MAPI namespace to its Exchange user to read the
                    // primary SMTP address. A null anywhere in this chain throws and ends in the
                    // empty result.
                    ret = nameSpace.CreateRecipient(mi.SenderName).AddressEntry.GetExchangeUser().PrimarySmtpAddress;
                }
                else
                {
                    ret = mi.SenderEmailAddress;
                }

                return ret;
            }
            catch { }
                 
            return "";
        }

        #region Background Thread Events

        /// <summary>
        /// Writes through the logger on the UI thread. Invoke needs the form's window handle, which
        /// exists by Load, and when called on the UI thread it runs the delegate directly.
        /// </summary>
        private void Log(string msg)
        {
            this.Invoke(new MethodInvoker(delegate () {
                MelriVia.Log.Logger.LogInfo(msg);
            }));
        }

        #endregion

        /// <summary>
        /// Only requests cancellation; the worker stops when it checks CancellationPending.
        /// CancelAsync throws if the worker does not have WorkerSupportsCancellation set.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            _backgroundWorker.CancelAsync();
        }

        private void ContactImportForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }
    }
}
