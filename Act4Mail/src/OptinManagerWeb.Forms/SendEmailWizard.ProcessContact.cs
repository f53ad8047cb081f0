/*
 * Sends one merged email to a single contact, or, in Merge2Word mode, appends one merged Word
 * page, and can log the result as an Act history. ProcessContact reloads the contact, builds a
 * merge table through the MailMergeHelper and produces a body file. The body is a Word merge, an
 * HTML copy, an MHT merge or a stationery document. EmailEngine then builds and sends the message
 * from that file. Form fields are shared across calls: isAfterFirstEmail limits extra recipients
 * to the first message, and cSent drives batch pauses. The CreateSubjectFromCode overloads replace
 * <Prefix:FieldName> tags in subject and greeting text with the contact's field values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.KAPI;
using AWAI.Framework.Classes.HistoryType;
using Mailmerge4Act.Merge;
using LanraTro.Config;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using LanraTro.Lang;
using OptinManagerWeb.Classes;
using Mailmerge4Act.Plugin;
using Act4CASL.Shared;
using System.Data;

namespace OptinManagerWeb.Forms
{
    public partial class SendEmailWizard : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Returns true when the contact was merged or emailed and false when it was skipped or
        /// sending failed; configuration, field-lookup or OAuth problems throw instead. iCounter is
        /// only used in Merge2Word mode, as the position passed to AppendDocumentForMerge2Word.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ProcessContact(Contact contactMin, IEnumerable<Field> fieldsToRemove, MailMergeHelper docServer, int iCounter)
        {
            List<string> toAddresses = txtSendTo.Text.Split(',', ';').ToList<string>();
            List<string> ccAddresses = txtCcSendTo.Text.Split(',', ';').ToList<string>();

            EmailEngine engine = null;
            string strRegarding = "";
            string sTempPath = "";
            string strSignature = "";
            Contact contactMerge = null;
            // The incoming contact is only used for its ID; the full record is reloaded so that
            // every field is available to the merge and the subject tags.
            Contact contact = awaiFramework.GetContactByID(contactMin.ID);
            Contact currentUser = awaiFramework.GetContactByID(awaiFramework.CurrentUserID);
            contactMerge = contact;

            logger.Log("Process contact: " + contact);
            fields.FirstOrDefault(x => x.AliasName.ToLower().Equals(configuration.FieldName.ToLower()));

            // Merge2Word ignores email settings entirely: no address check is made and nothing is
            // sent; each contact's merged document is appended to the combined Word output.
            if (Merge2Word)
            {
                strRegarding = Path.GetFileNameWithoutExtension(TemplateFile);
                using (DataTable tableData = docServer.CreateMergeTable(currentUser, contactMerge, null, new Dictionary<string, string>()))
                {
                    var sTempFile = docServer.PerformMailMergeWithFormat(TemplateFile, tableData,
                        DevExpress.XtraRichEdit.DocumentFormat.Doc, "Merged_Email_{0}.doc", Path.GetTempPath());
                    // Selections 2 and 3 use the merged document's plain text as the history
                    // details; 0 and 1 are overridden below when history is recorded.
                    if (comboBoxEdit2.SelectedIndex == 2 || comboBoxEdit2.SelectedIndex == 3)
                    {
                        strSignature = docServer.GetPlainTextBodyForHistory(sTempFile);
                    }

                    // History details depend on the selection: 0 records nothing, 1 records the
                    // memo text, and 2 or 3 record the merged body text.
                    if (checkEdit7.Checked)
                    {
                        if (comboBoxEdit2.SelectedIndex == 0)
                        {
                            strSignature = "";
                        }
                        else if (comboBoxEdit2.SelectedIndex == 1)
                        {
                            strSignature = memoEdit2.Text;
                        }
                        // The configured history type is looked up by exact name, and the system
                        // Email type is used when no type has that name.
                        var historyType = awaiFramework.GetHistoryTypes().FirstOrDefault(x => x.Name == configuration.HistoryTypeName);
                        if (historyType == null)
                        {
                            historyType = awaiFramework.GetHistoryTypeById(SystemHistoryType.Email);
                        }
                        History history = new History
                        {
                            Contacts = new List<ContactLink>
                            {
                                new ContactLink
                                {
                                    ID = contact.ID,
                                },
                            },
                            HistoryTypeID = historyType.ID,
                            StartTime = DateTimeOffset.Now,
                            EndTime = DateTimeOffset.Now,
                            Regarding = strRegarding,
                            Details = strSignature,
                        };
                        awaiFramework.CreateHistory(history, HistoryFormat.Text);
                        historyType = null;
                    }
                    // The temp .doc file path is handed to the helper, which adds it to the
                    // combined Word document at position iCounter.
                    docServer.AppendDocumentForMerge2Word(sTempFile, iCounter);
                    tableData.Dispose();
                    return true;
                }
            }
            // The email path requires a primary email address even when UseAllEmailFields would
            // supply other addresses later.
            if (string.IsNullOrEmpty(contact.EmailAddress))
            {
                logger.Log("Contact has no email address", LogLevel.Warning);
                return false;
            }
            // A new engine is built per contact from the stored settings, and the stored SMTP
            // password is decrypted with AESHelper. Reply-To is set only when the Reply-To box is
            // checked.
            engine = new EmailEngine
            {
                LogoData = Resource.mm4alogo,
                EmailAddress = configuration.EmailSettings.EmailAddress,
                EmailFrom = configuration.EmailSettings.DisplayName,
                SMTPHost = configuration.EmailSettings.SMTPSettings.ServerAddress,
                SMTPPassword = new AESHelper().Decrypt(configuration.EmailSettings.SMTPSettings.Password),
                SMTPPort = (int)configuration.EmailSettings.SMTPSettings.Port,
                SMTPUsername = configuration.EmailSettings.SMTPSettings.Username,
                UseSSL = configuration.EmailSettings.SMTPSettings.UseSSL,
                UseTLS = configuration.EmailSettings.SMTPSettings.UseTLS,
                EmailType = configuration.EmailSettings.EmailType,
                ReplyTo = ckReplyTo.Checked ? txtReplyTo.Text : null,
            };
            engine.ReloadSMTPSettings();
            // IMAP settings are loaded only when sent messages are to be recorded, and that same
            // flag is passed on to CreateEML.
            if (configuration.EmailSettings.RecordSentMessages)
            {
                engine.IMAPHost = configuration.EmailSettings.IMAPSettings.ServerAddress;
                engine.IMAPPassword = new AESHelper().Decrypt(configuration.EmailSettings.IMAPSettings.Password);
                engine.IMAPPort = (int)configuration.EmailSettings.IMAPSettings.Port;
                engine.IMAPUsername = configuration.EmailSettings.IMAPSettings.Username;
                engine.UseSSLIMAP = configuration.EmailSettings.IMAPSettings.UseSSL;
                engine.UseTLSIMAP = configuration.EmailSettings.IMAPSettings.UseTLS;
                engine.ReloadIMAPSettings();
            }
            // Any non-SMTP email type authenticates with OAuth, so stored tokens are loaded, or an
            // empty token set is used when none are stored.
            if (engine.EmailType != EmailType.SMTP)
            {
                oauthTokens = new OAuthManager().LoadConfig() ?? new OAuthTokens();
                engine.OAuthAccessToken = oauthTokens.AccessToken;
                engine.ReloadSMTPSettings();
            }
            if (engine.EmailType != EmailType.SMTP)
            {
                // Once the stored expiry time has passed, the refresh token is exchanged for a new
                // access token. The settings are reloaded with it, and if no access token comes
                // back an exception ends this contact.
                if (oauthTokens == null || DateTimeOffset.Now > oauthTokens.ExpiryTime)
                {
                    oauthTokens = engine.RefreshAndSaveTokens(engine.EmailType, oauthTokens.RefreshToken);
                    if (oauthTokens == null || string.IsNullOrEmpty(oauthTokens.AccessToken))
                    {
                        throw new Exception("Failed to get access token");
                    }
                    engine.OAuthAccessToken = oauthTokens.AccessToken;
                    engine.ReloadSMTPSettings();
                }
            }

            Mailmerge4Act.Plugin.Logger.GetInstance.Log("Process contact: " + contactMerge.ToString());
            // The subject box may contain <Prefix:FieldName> tags; they are replaced with this
            // contact's values before sending.
            strRegarding = CreateSubjectFromCode(txtSubject.Text, contactMerge);

            // The configured field acts as an opt-out check. A contact whose value for that field
            // contains configuration.FieldValue is skipped, for example a value "Unsubscribed"
            // with FieldValue "Unsub".
            var field = fields.FirstOrDefault(x => x.AliasName.ToLower().Equals(configuration.FieldName.ToLower()));
            if (field == null)
            {
                throw new Exception("Missing field " + configuration.FieldName);
            }
            if ((FieldValueHelper.GetContactFieldValue(contactMerge, field)?.ToString() ?? "").Contains(configuration.FieldValue))
            {
                Mailmerge4Act.Plugin.Logger.GetInstance.Log("Email field failed check", LogLevel.Warning);
                return false;
            }

            using (DataTable tableData = docServer.CreateMergeTable(currentUser, contactMerge, null, new Dictionary<string, string>()))
            {
                string sFile = "";
                List<string> sSendToList;

                // The body file comes from one of three sources: a plain copy of an HTML template,
                // an MHT mail merge of a Word template, or stationery built from the editor
                // content.
                if (!FromStationery)
                {
                    // The HTML template is copied unchanged; IsHTMLMerge is passed to CreateEML
                    // with it. The copy gets a unique name so that deleting it after sending never
                    // touches the template.
                    if (IsHTMLMerge)
                    {
                        // make a copy of html file
                        string tmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "_merged.html");
                        File.Copy(TemplateFile, tmp);
                        sFile = tmp;
                    }
                    else
                    {
                        // The MHT format keeps the merged document's formatting and images in the
                        // single file that CreateEML reads as the body.
                        sFile = docServer.PerformMailMergeWithFormat(TemplateFile, tableData,
                        DocumentFormat.Mht, "Merged_Email_{0}.mht", Path.GetTempPath());
                    }
                }
                else // stationary, need to save a temp file
                {
                    // The "{0}" in the name is a placeholder filled in by the helper, and the GUID
                    // keeps each contact's stationery file distinct.
                    string tempFile = "MM4A_EmailWizard_" + Guid.NewGuid() + "Merged_Email_{0}.mht";
                    //remove any mergefields in Subject line
                    string sSubject = CreateSubjectFromCode(configuration.GreetingText, contactMerge);
                    // The configured logo alignment maps one-to-one onto the editor's paragraph
                    // alignment, with Left as the fallback for any other value.
                    ParagraphAlignment paragraphAlignment = ParagraphAlignment.Left;
                    if (configuration.StationeryLogoAlign == DocumentAlign.Left)
                    {
                        paragraphAlignment = ParagraphAlignment.Left;
                    }
                    else if (configuration.StationeryLogoAlign == DocumentAlign.Right)
                    {
                        paragraphAlignment = ParagraphAlignment.Right;
                    }
                    else if (configuration.StationeryLogoAlign == DocumentAlign.Center)
                    {
                        paragraphAlignment = ParagraphAlignment.Center;
                    }

                    // TemplateFile is reassigned to the stationery file. Its name is then what
                    // CreateEML receives, and this same file is deleted after sending.
                    TemplateFile = docServer.SaveDocumentFromStationerySettings(sSubject, richEditControl.Document.HtmlText
                        , configuration.ClosingTextStationery, tempFile, configuration.AutoCenterStationeryEmail, configuration.StationeryEmailWidth
                        , ImageHelper.Base64ToImage(configuration.StationeryLogo), paragraphAlignment);

                    sFile = TemplateFile;
                }
                
                sSendToList = new List<string>();
                // isAfterFirstEmail persists across contacts. When a "send once" box is checked,
                // only the first processed contact's message carries the extra To or CC
                // recipients; with three contacts and an extra To address, only the first message
                // includes it.
                if (chkMultiSendTo.Checked && isAfterFirstEmail)
                {
                    toAddresses = new List<string>();
                }
                if (chkCcMultiSendTo.Checked && isAfterFirstEmail)
                {
                    ccAddresses = new List<string>();
                }
                isAfterFirstEmail = true;
                // With UseAllEmailFields every distinct, lowercased email field of the contact
                // becomes a recipient; otherwise only the primary address is used.
                if (configuration.UseAllEmailFields)
                {
                    sSendToList = GetEmailFields(contactMerge).ToList();
                    if (sSendToList.Count == 0)
                    {
                        throw new Exception("Contact has no email fields");
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(contactMerge.EmailAddress))
                    {
                        throw new Exception("Contact has no email fields");
                    }
                    sSendToList.Add(contactMerge.EmailAddress);
                }
                
                // CreateEML builds and sends the message. On return, strSignature holds what it
                // wrote back through the ref parameter, and an empty value marks a failed send.
                engine.CreateEML(Path.GetFileNameWithoutExtension(TemplateFile)
                    , sSendToList
                    , toAddresses
                    , ccAddresses
                    , strRegarding
                    , sFile
                    , ckAttachDoc.Checked
                    , txtAttachment.Text
                    , ref strSignature
                    , configuration.EmailSettings.RecordSentMessages
                    , emlFiles, sTempPath
                    , configuration.FooterSettings
                    , IsHTMLMerge);
                // The body file is deleted whatever the outcome; in the stationery case this is
                // also the file TemplateFile now points to.
                File.Delete(sFile);
                // Failed contacts are collected in failedToSendIDs, and no history is written for
                // them.
                if (string.IsNullOrEmpty(strSignature))
                {
                    // failed to send don't do anything with
                    failedToSendIDs.Add(contactMerge.ID);
                    return false;
                }
                // Details follow the same rule as in Merge2Word mode, except that selections 2 and
                // 3 keep the text CreateEML returned through strSignature.
                if (checkEdit7.Checked)
                {
                    if (comboBoxEdit2.SelectedIndex == 0)
                    {
                        strSignature = "";
                    }
                    else if (comboBoxEdit2.SelectedIndex == 1)
                    {
                        strSignature = memoEdit2.Text;
                    }
                    var historyType = awaiFramework.GetHistoryTypes().FirstOrDefault(x => x.Name == configuration.HistoryTypeName);
                    if (historyType == null)
                    {
                        historyType = awaiFramework.GetHistoryTypeById(SystemHistoryType.Email);
                    }
                    History history = new History
                    {
                        Contacts = new List<ContactLink>
                        {
                            new ContactLink
                            {
                                ID = contactMerge.ID,
                            },
                        },
                        HistoryTypeID = historyType.ID,
                        StartTime = DateTimeOffset.Now,
                        EndTime = DateTimeOffset.Now,
                        Regarding = strRegarding,
                        Details = strSignature
                    };
                    awaiFramework.CreateHistory(history, HistoryFormat.Text);
                    historyType = null;
                }
                cSent++;
                // cSent counts successful sends across calls. With batches of 50 and a 30 second
                // delay, the 50th send resets the count, disconnects SMTP and sleeps 30000 ms
                // before the method returns.
                if (ckbSendInBatches.Checked && cSent >= spinEdit1.Value)
                {
                    cSent = 0;
                    engine.DisconnectSMTP();
                    Thread.Sleep((int)(spinEdit2.Value * 1000));
                }

                tableData.Dispose();
                contactMerge = null;
            }
            return true;
        }

        // Gets all email addresses of the contact
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private HashSet<string> GetEmailFields(Contact contact)
        {
            HashSet<string> emailFields = new HashSet<string>();
            foreach (var field in fields)
            {
                // Only fields of type Email are read; blank values are left out.
                if (field.Type == FieldType.Email)
                {
                    string email = FieldValueHelper.GetContactFieldValue(contact, field);
                    if (email != "")
                    {
                        emailFields.Add(email.ToLower());
                    }
                }
            }

            return emailFields;
        }

        // Gets all email addresses of the entity
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private HashSet<string> GetEmailFields(AWAI.Framework.Classes.KAPI.MutableEntityExtended contact)
        {
            // Does the same for an entity: values are read by alias name, and a null value is
            // treated as blank.
            HashSet<string> emailFields = new HashSet<string>();
            foreach (var field in fields)
            {
                if (field.Type == FieldType.Email)
                {
                    string email = (contact.GetFieldValue(field.AliasName) ?? "").ToString();
                    if (email != "")
                    {
                        emailFields.Add(email.ToLower());
                    }
                }
            }

            return emailFields;
        }

        // handle <Prefix:FieldName>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string CreateSubjectFromCode(string sData, AWAI.Framework.Classes.KAPI.MutableEntityExtended en)
        {
            // Any exception during the scan is logged, and the text as replaced up to that point
            // is returned, so a bad tag never stops the send.
            try
            {
                // Text without both '<' and '>' is returned unchanged without scanning.
                if (sData.Contains(@"<") && sData.Contains(@">"))
                {
                    int iPlus = 0;
                    // The scan walks the string one character at a time. After a replacement it
                    // continues at the next index of the changed string, so any text the
                    // replacement places there is scanned as well.
                    while (iPlus < sData.Length)
                    {
                        int iStart = iPlus;
                        char c = sData[iStart];
                        string middle = "";
                        if (c == '<')
                        {
                            // The tag ends at the next '>'; if none follows, middle runs to the
                            // end of the string, and the "<middle>" search below finds nothing to
                            // replace.
                            int iEnd = iStart + 1;
                            while (iEnd < sData.Length)
                            {
                                if (sData[iEnd] == '>')
                                {
                                    break;
                                }
                                iEnd++;
                            }
                            middle = sData.Substring(iStart + 1, iEnd - iStart - 1);

                            // Only the part after the first colon names the field, and the prefix
                            // is ignored: "<Contact:firstname>" looks up "firstname", and
                            // "<A:B:C>" looks up "B". A tag without a colon makes the index throw
                            // into the catch below.
                            string[] stringArray = middle.Split(':');
                            string sFieldName = stringArray[1];

                            // Aliases are matched case-sensitively against dbFields.
                            KAPI.Classes.Fields.DBField v = dbFields.FirstOrDefault(x => x.AliasName == sFieldName);
                            if (v == null)
                            {
                                // An unknown alias falls back to the "companyname" field when it
                                // exists, so a tag such as "<Contact:nosuchfield>" is replaced
                                // with the company name.
                                KAPI.Classes.Fields.DBField v2 = dbFields.FirstOrDefault(x => x.AliasName == "companyname");
                                if (v2 != null)
                                {
                                    v = v2;
                                }
                            }

                            if (v != null)
                            {
                                object obj = en.GetFieldValue(v.AliasName);

                                string strReplace;
                                if (obj != null)
                                {
                                    strReplace = obj.ToString();
                                }
                                else
                                {
                                    strReplace = "";
                                }

                                // Replace swaps every occurrence of the exact tag at once, and a
                                // null field value becomes an empty string.
                                string strSearch = @"<" + middle + @">";
                                sData = sData.Replace(strSearch, strReplace);
                            }
                            else
                            {
                                Mailmerge4Act.Plugin.Logger.GetInstance.Log("Field not found: " + middle, LogLevel.Error);
                            }
                        }
                        iPlus++;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text is logged, and processing continues with the partially
                // replaced text.
                Mailmerge4Act.Plugin.Logger.GetInstance.Log("Failed to replace sData" + ex.ToString(), LogLevel.Error);
            }
            return sData;
        }

        // handle <Prefix:FieldName>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string CreateSubjectFromCode(string sData, Contact en)
        {
            // Works the same way as the entity overload, except that it matches aliases in fields
            // and reads values through FieldValueHelper for a Contact.
            try
            {
                if (sData.Contains(@"<") && sData.Contains(@">"))
                {
                    int iPlus = 0;
                    while (iPlus < sData.Length)
                    {
                        int iStart = iPlus;
                        char c = sData[iStart];
                        string middle = "";
                        if (c == '<')
                        {
                            int iEnd = iStart + 1;
                            while (iEnd < sData.Length)
                            {
                                if (sData[iEnd] == '>')
                                {
                                    break;
                                }
                                iEnd++;
                            }
                            middle = sData.Substring(iStart + 1, iEnd - iStart - 1);

                            string[] stringArray = middle.Split(':');
                            string sFieldName = stringArray[1];

                            // Aliases here are matched case-sensitively against fields, with the
                            // same "companyname" fallback for unknown names.
                            var fieldMatch = fields.FirstOrDefault(x => x.AliasName == sFieldName);
                            if (fieldMatch == null)
                            {
                                var name = fields.FirstOrDefault(x => x.AliasName == "companyname");

                                if (name != null)
                                {
                                    fieldMatch = name;
                                }
                            }

                            if (fieldMatch != null)
                            {
                                string obj = FieldValueHelper.GetContactFieldValue(en, fieldMatch);

                                string strReplace;
                                if (obj != null)
                                {
                                    strReplace = obj.ToString();
                                }
                                else
                                {
                                    strReplace = "";
                                }

                                string strSearch = @"<" + middle + @">";
                                // Replace swaps every occurrence of this tag, so a repeated tag is
                                // filled in one pass.
                                sData = sData.Replace(strSearch, strReplace);
                            }
                            else
                            {
                                Mailmerge4Act.Plugin.Logger.GetInstance.Log("Field not found: " + middle, LogLevel.Error);
                            }
                        }
                        iPlus++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logging and returning the partial text keeps a malformed tag from stopping the
                // send.
                Mailmerge4Act.Plugin.Logger.GetInstance.Log("Failed to replace sData" + ex.ToString(), LogLevel.Error);
            }
            return sData;
        }
    }
}
