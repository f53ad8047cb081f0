/*
 * Files the mails selected in Outlook against matching contacts, through one of two API helpers
 * chosen by the configured API type. For each mail, the sender is compared with the user's own
 * addresses to decide the direction and which addresses to search. The user is offered to create
 * any contact that is missing. The mail is then saved as a temporary .msg file, handed to the
 * helper with the configured history settings, and moved to the stored folder. The progress window
 * lives in the shared field _pbarQuickAttach and is closed through CloseProgress after the loop
 * and again in finally. ShowProgress starts a background thread and waits on the progressShown
 * flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Act4Outlook.OutlookPlugin;
using Act4Outlook.OutlookAddin;
using MelriVia.Log;
using MelriVia.Common;
using MelriVia.Shared;
using LanraTro.Lang;

namespace MelriVia.OutlookAddin
{
    public partial class Ribbon1 : IRibbonExtensibility
    {
        /// <summary>
        /// Only mails that were attached and moved are counted. Non-mail items and mails with no
        /// owner stay where they are and add nothing to the final total. Any exception ends the
        /// whole batch, so mails after the failing one are not processed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void QuickAttach(IRibbonControl control)
        {
            List<Guid> contact_ids = null;
            try
            {
                // The plugin must be initialized before
                if (!PerformInitializeAndLoginCheck()) return;
                Selection selected_mails = control.Context as Selection;
                int StoredMailsCount = 0;
                int counter = 0;
                // This is set once the user picks Abort in the skip dialog. It spans every mail in
                // this run, so no further missing-contact prompts appear until the next click.
                bool bPendingContacts = false;

                // Any earlier progress window is closed before a new one is made, so each run
                // starts with a fresh counter.
                if (_pbarQuickAttach != null)
                {
                    CloseProgress(_pbarQuickAttach);
                    _pbarQuickAttach = new QuickAttachProgress();
                    ShowProgress(_pbarQuickAttach);
                }
                else
                {
                    _pbarQuickAttach = new QuickAttachProgress();
                    ShowProgress(_pbarQuickAttach);
                }
                // The total is the whole selection, non-mail items included, so the counter also
                // advances for items that are skipped.
                SetCount(_pbarQuickAttach, selected_mails.Count);
                SetCounter(_pbarQuickAttach, 0);
                foreach (var selected_Item in selected_mails)
                {
                    counter++;
                    SetCounter(_pbarQuickAttach, counter);
                    MailItem selected_mail = selected_Item as MailItem;
                    if (selected_mail == null)
                    {
                        _logger.Log("Selection does not represent a mail item.", LogLevel.ERROR);
                        continue;
                    }

                    SetSubject(_pbarQuickAttach, selected_mail.Subject);

                    string SenderSMTPAddress = OutlookHelper.GetSMTPAddress(selected_mail);

                    List<string> my_addresses = new List<string>();
                    // With an APIType other than 0 or 1 the list stays empty, so every sender
                    // counts as external and the mail is treated as incoming.
                    if (_oConfigurationItem.APIType == 0)
                    {
                        my_addresses = apiHelper.GetMyEmailAddresses();
                    }
                    else if (_oConfigurationItem.APIType == 1)
                    {
                        my_addresses = kapiHelper.GetMyEmailAddresses();
                    }

                    List<string> contacts_to_search = new List<string>();
                    bool is_incoming = false;
                    // Only the sender is trimmed and lowercased before the check. For example, an
                    // outside sender gives an incoming mail and only the sender is searched; a
                    // sender matching one of the user's addresses gives an outgoing mail and every
                    // recipient is searched.
                    if (!my_addresses.Contains(TrimToLower(SenderSMTPAddress)))
                    {
                        contacts_to_search.Add(SenderSMTPAddress);
                        is_incoming = true;
                    }
                    else
                    {
                        is_incoming = false;
                        foreach (string recipient_email in GetRecipients(selected_mail))
                        {
                            contacts_to_search.Add(recipient_email);
                        }
                    }

                    // Each address is looked up alone so the prompt can name the missing one.
                    // Addresses that already resolve to contacts are skipped without a prompt.
                    foreach (string addr in contacts_to_search)
                    {
                        contact_ids = new List<Guid>();

                        if (_oConfigurationItem.APIType == 0)
                        {
                            contact_ids = apiHelper.LookupContactListByEmails(new List<string>() { addr }, true, _oConfigurationItem.ActExclusionField, _oConfigurationItem.ActExclusionValue);
                        }
                        else if (_oConfigurationItem.APIType == 1)
                        {
                            contact_ids = kapiHelper.LookupContactListByEmails(new List<string>() { addr }, true, _oConfigurationItem.ActExclusionField, _oConfigurationItem.ActExclusionValue);
                        }

                        if (contact_ids != null && contact_ids.Count != 0)
                        {
                            continue;
                        }

                        if (bPendingContacts)
                        {
                            continue;
                        }

                        DialogResult dlgres = DialogResult.OK;

                        ContactCheckSkipForm checkSkipForm = new ContactCheckSkipForm();

                        checkSkipForm.lblPrompt.Text = $"{Language.strContactNotFoundInADSQuestion} ({addr})";

                        // Abort silences later prompts, and OK opens the create-contact form
                        // prefilled with the address. Any other result just moves on to the next
                        // address.
                        dlgres = checkSkipForm.ShowDialog();

                        if (dlgres == DialogResult.Abort)
                        {
                            bPendingContacts = true;
                        }
                        else if (dlgres == DialogResult.OK)
                        {
                            var contact = new CreateContactForm(_oConfigurationItem);
                            contact.conf_Item = _oConfigurationItem;
                            contact.ContactEmailAddress = addr;
                            contact.lblNoContacts.Text = "";
                            contact.ShowDialog();
                        }
                    }

                    _logger.Log(string.Format(Language.strStoreMailinAct, selected_mail.Subject));

                    string temp_path = Path.GetTempPath();
                    // Path.Combine receives one already joined string, so the file lands directly
                    // in the temp folder with a leading underscore. For example, a subject that
                    // StripIllegalCharacters leaves as Report gives <temp>\_Report.msg. Mails with
                    // the same stripped subject reuse that name, hence the delete before saving.
                    string new_location = Path.Combine(temp_path + "_" + StripIllegalCharacters(selected_mail.Subject) + ".msg");
                    if (File.Exists(new_location))
                    {
                        File.Delete(new_location);
                    }

                    selected_mail.SaveAs(new_location);

                    List<Guid> owners = null;

                    // Owners are looked up again for all addresses together, now passing
                    // AttachToUsers, so contacts created in the dialogs above can be found.
                    if (_oConfigurationItem.APIType == 0)
                    {
                        owners = apiHelper.LookupContactListByEmails(contacts_to_search, _oConfigurationItem.AttachToUsers, _oConfigurationItem.ActExclusionField, _oConfigurationItem.ActExclusionValue);
                    }
                    else if (_oConfigurationItem.APIType == 1)
                    {
                        owners = kapiHelper.LookupContactListByEmails(contacts_to_search, _oConfigurationItem.AttachToUsers, _oConfigurationItem.ActExclusionField, _oConfigurationItem.ActExclusionValue);
                    }

                    // Without owners, the mail is neither attached nor moved and is left out of
                    // StoredMailsCount.
                    if (owners == null || owners.Count == 0)
                    {
                        _logger.Log(Language.strErrorMailHasNoContact);
                    }
                    else
                    {
                        bool hasAttach = false;
                        if (selected_mail.Attachments != null)
                        {
                            foreach (Attachment attach in selected_mail.Attachments)
                            {
                                try
                                {
                                    // An attachment whose attach-method property is 4, or that is
                                    // an OLE object, does not count. The first attachment that
                                    // passes sets hasAttach and ends the scan.
                                    if ((int)attach.PropertyAccessor.GetProperty(PropertyResolver.PrAttachMethod) == 4)
                                        continue;
                                    if (attach.Type == OlAttachmentType.olOLE)
                                        continue;
                                    hasAttach = true;
                                    break;
                                }
                                catch
                                {
                                    //Some attachments are embedded OLE objects that can't be fetched without throwing and error
                                }
                            }
                        }

                        if (_oConfigurationItem.APIType == 0)
                        {
                            apiHelper.AttachEmailToAct(new_location, selected_mail.Subject, selected_mail.Body, selected_mail.SentOn, owners, null, null, null, _oConfigurationItem.HistoryRecordType, hasAttach, is_incoming, _oConfigurationItem.MakeHistoryPrivate, _oConfigurationItem.LinkEmailsToCompanies, _oConfigurationItem.LinkEmailsToOpps);
                        }
                        else if (_oConfigurationItem.APIType == 1)
                        {
                            kapiHelper.AttachEmailToAct(new_location, selected_mail.Subject, selected_mail.Body, selected_mail.SentOn, owners, null, null, null, _oConfigurationItem.HistoryRecordType, hasAttach, is_incoming, _oConfigurationItem.MakeHistoryPrivate, _oConfigurationItem.LinkEmailsToCompanies, _oConfigurationItem.LinkEmailsToOpps);
                        }
                        // The move happens only after the helper call returns. If that call
                        // throws, the mail stays in its folder and the outer catch ends the run.
                        selected_mail.Move(Common.XPFindFolder.GetStoredFolder());
                        StoredMailsCount++;

                        try
                        {
                            // Deleting is best effort. A file left behind is removed by the
                            // File.Exists check when a later mail saves under the same name.
                            File.Delete(new_location);
                        }
                        catch { }
                    }
                }
                // The window is closed before the summary box is shown. The finally block calls
                // this again, which also covers the error path.
                CloseProgress();
                if (StoredMailsCount > 0)
                {
                    ShowMessageBox($"{StoredMailsCount.ToString()} {Language.strAttached}", Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    ShowMessageBox($"{StoredMailsCount.ToString()} {Language.strAttached}", Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception ex)
            {
                // The full exception goes to the log at FATAL, while the user sees only its
                // message after the localized prefix.
                _logger.Log(ex.ToString(), LogLevel.FATAL);
                ShowMessageBox(Language.strErrorOccured + ex.Message, Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgress();
            }
        }

        /// <summary>
        /// Asks the progress window to close through BeginInvokeCrossThread, so the close is routed
        /// to the window's own thread. The field is not cleared, and every exception is swallowed,
        /// so calling this from a finally block never raises.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseProgress()
        {
            try
            {
                if (_pbarQuickAttach != null)
                {
                    BeginInvokeCrossThread(_pbarQuickAttach, new MethodInvoker(_pbarQuickAttach.Close));
                }
            }
            catch { }
        }

        /// <summary>
        /// Closes any existing window, resets progressShown, then starts TaskLoop on a new thread.
        /// It blocks the caller in 10 ms sleeps until progressShown turns true. This method never
        /// sets the flag itself, so the wait ends only when the other thread does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowProgress()
        {
            // Background Task
            Thread task = null;

            CloseProgress();
            progressShown = false;

            try
            {
                task = new Thread(TaskLoop);

                task.Start();
            }
            catch { }

            while (!progressShown) Thread.Sleep(10);
        }

        /// <summary>
        /// Converts every entry of the mail's Recipients collection to an SMTP address, in
        /// collection order. Outlook keeps To, Cc and Bcc entries in that collection, so all of
        /// them become search addresses for an outgoing mail.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> GetRecipients(MailItem mail)
        {
            List<string> recip = new List<string>();
            foreach (Recipient r in mail.Recipients)
            {
                recip.Add(OutlookHelper.GetSMTPAddressFromRecipient(r));
            }
            return recip;
        }
    }
}
