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
                bool bPendingContacts = false;

                if (z9H9tY0DDp != null)
                {
                    CloseProgress(z9H9tY0DDp);
                    z9H9tY0DDp = new QuickAttachProgress();
                    ShowProgress(z9H9tY0DDp);
                }
                else
                {
                    z9H9tY0DDp = new QuickAttachProgress();
                    ShowProgress(z9H9tY0DDp);
                }
                SetCount(z9H9tY0DDp, selected_mails.Count);
                SetCounter(z9H9tY0DDp, 0);
                foreach (var selected_Item in selected_mails)
                {
                    counter++;
                    SetCounter(z9H9tY0DDp, counter);
                    MailItem selected_mail = selected_Item as MailItem;
                    if (selected_mail == null)
                    {
                        UVT94jfT6q.Log("Selection does not represent a mail item.", LogLevel.ERROR);
                        continue;
                    }

                    SetSubject(z9H9tY0DDp, selected_mail.Subject);

                    string SenderSMTPAddress = selected_mail.GetSenderSMTPAddress();

                    List<string> my_addresses = new List<string>();
                    if (f7H9EslQd3.ActEdition == 0)
                    {
                        my_addresses = nKf9FVdka7.GetMyEmailAddresses();
                    }
                    else if (f7H9EslQd3.ActEdition == 1)
                    {
                        my_addresses = sPF9R6Xtfd.GetMyEmailAddresses();
                    }

                    List<string> contacts_to_search = new List<string>();
                    bool return_value = false;
                    if (!my_addresses.Contains(TrimToLower(SenderSMTPAddress)))
                    {
                        contacts_to_search.Add(SenderSMTPAddress);
                        return_value = true;
                    }
                    else
                    {
                        return_value = false;
                        foreach (string recipient_email in GetRecipients(selected_mail))
                        {
                            contacts_to_search.Add(recipient_email);
                        }
                    }

                    foreach (string addr in contacts_to_search)
                    {
                        contact_ids = new List<Guid>();

                        if (f7H9EslQd3.ActEdition == 0)
                        {
                            contact_ids = nKf9FVdka7.LookupContactListByEmails(new List<string>() { addr }, true, f7H9EslQd3.ADSAppUsername, f7H9EslQd3.ADSAppPassword);
                        }
                        else if (f7H9EslQd3.ActEdition == 1)
                        {
                            contact_ids = sPF9R6Xtfd.LookupContactListByEmails(new List<string>() { addr }, true, f7H9EslQd3.ADSAppUsername, f7H9EslQd3.ADSAppPassword);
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

                        ContactCheckSkipForm cool = new ContactCheckSkipForm();

                        cool.lblPrompt.Text = $"{Language.strContactNotFoundInADSQuestion} ({addr})";

                        dlgres = cool.ShowDialog();

                        if (dlgres == DialogResult.Abort)
                        {
                            bPendingContacts = true;
                        }
                        else if (dlgres == DialogResult.OK)
                        {
                            var contact = new CreateContactForm(f7H9EslQd3);
                            contact.conf_Item = f7H9EslQd3;
                            contact.ContactEmailAddress = addr;
                            contact.lblNoContacts.Text = "";
                            contact.ShowDialog();
                        }
                    }

                    UVT94jfT6q.Log(string.Format(Language.strStoreMailinAct, selected_mail.Subject));

                    string temp_path = Path.GetTempPath();
                    string new_location = Path.Combine(temp_path + "_" + StripIllegalCharacters(selected_mail.Subject) + ".msg");
                    if (File.Exists(new_location))
                    {
                        File.Delete(new_location);
                    }

                    selected_mail.SaveAs(new_location);

                    List<Guid> owners = null;

                    if (f7H9EslQd3.ActEdition == 0)
                    {
                        owners = nKf9FVdka7.LookupContactListByEmails(contacts_to_search, f7H9EslQd3.AutoCreateNewContacts, f7H9EslQd3.ADSAppUsername, f7H9EslQd3.ADSAppPassword);
                    }
                    else if (f7H9EslQd3.ActEdition == 1)
                    {
                        owners = sPF9R6Xtfd.LookupContactListByEmails(contacts_to_search, f7H9EslQd3.AutoCreateNewContacts, f7H9EslQd3.ADSAppUsername, f7H9EslQd3.ADSAppPassword);
                    }

                    if (owners == null || owners.Count == 0)
                    {
                        UVT94jfT6q.Log(Language.strErrorMailHasNoContact);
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

                        if (f7H9EslQd3.ActEdition == 0)
                        {
                            nKf9FVdka7.AttachEmailToAct(new_location, selected_mail.Subject, selected_mail.Body, selected_mail.SentOn, owners, null, null, null, f7H9EslQd3.AddRecipientsToPosting, hasAttach, return_value, f7H9EslQd3.AddHistoryToThread, f7H9EslQd3.AddRelatedToParent, f7H9EslQd3.SendAsNotification);
                        }
                        else if (f7H9EslQd3.ActEdition == 1)
                        {
                            sPF9R6Xtfd.AttachEmailToAct(new_location, selected_mail.Subject, selected_mail.Body, selected_mail.SentOn, owners, null, null, null, f7H9EslQd3.AddRecipientsToPosting, hasAttach, return_value, f7H9EslQd3.AddHistoryToThread, f7H9EslQd3.AddRelatedToParent, f7H9EslQd3.SendAsNotification);
                        }
                        selected_mail.Move(Common.XPFindFolder.GetStoredFolder());
                        StoredMailsCount++;

                        try
                        {
                            File.Delete(new_location);
                        }
                        catch { }
                    }
                }
                CloseProgress();
                if (StoredMailsCount > 0)
                {
                    ShowMessageBox($"{StoredMailsCount.ToString()} {Language.strAttached}", scg9c6RwS3, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    ShowMessageBox($"{StoredMailsCount.ToString()} {Language.strAttached}", scg9c6RwS3, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (System.Exception ex)
            {
                UVT94jfT6q.Log(ex.ToString(), LogLevel.FATAL);
                ShowMessageBox(Language.strErrorOccured + ex.Message, scg9c6RwS3, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                CloseProgress();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseProgress()
        {
            try
            {
                if (z9H9tY0DDp != null)
                {
                    BeginInvokeCrossThread(z9H9tY0DDp, new MethodInvoker(z9H9tY0DDp.Close));
                }
            }
            catch { }
        }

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
