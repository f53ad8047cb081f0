/*
 * Runs the Send Email wizard's background job, which walks the chosen contacts and, for each one,
 * either builds a Word merge document or sends a merged email. _bg_DoWork picks the data source
 * (AWAI Framework or KAPI), pages through all contacts or a group's contacts, or walks the
 * hand-picked list, and reports progress as it goes. For KAPI contacts it hands each one to
 * ProcessContactKapi, which reloads the contact, merges the template, sends through an EmailEngine
 * and can record a history. The fields emlFiles, failedToSendIDs, isAfterFirstEmail, oauthTokens
 * and cSent carry state between contacts, and with Merge2Word the per-contact documents are
 * collected and only written out after the loop.
 */
using AWAI.Framework;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.Groups;
using Group = AWAI.Framework.Classes.Groups.Group;
using AWAI.Framework.Classes.KAPI;
using AWAI.Framework.Filtering;
using Act4CASL.Shared;
using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using KAPI.Classes.Fields;
using KAPI.Classes.Histories;
using Mailmerge4Act.Merge;
using Mailmerge4Act.Plugin;
using LanraTro.Config;
using OptinManagerWeb.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace OptinManagerWeb.Forms
{
    public partial class SendEmailWizard : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region vars

        /// <summary>
        /// Counts messages sent since the last batch pause; ProcessContactKapi raises it after each
        /// send and sets it back to zero when it pauses between batches.
        /// </summary>
        int cSent = 0;

        #endregion vars

        #region Events

        /// <summary>
        /// Entry point for the background worker. The data source comes from configuration.ApiType,
        /// and the contact set from the radio buttons: 1 means all contacts, 3 means the group in
        /// comboBoxEdit1, 2 means selectedContacts. Any exception, including those thrown inside
        /// ProcessContactKapi for a missing email address or a failed OAuth refresh, ends the whole
        /// run, and the message becomes e.Result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _bg_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                int resultCount = 0;
                // Evaluated lazily, so the filter runs each time it is enumerated; it is null when
                // fields is null.
                var fieldsToRemove = fields?.Where(x => x.FieldType != FieldType.Picture);

                MailMergeHelper docServer = new MailMergeHelper(configuration.ApiType, awaiFramework, kapiFramework);

                int success = 0;

                // These lists are rebuilt on every run, so each run starts with no EML files and
                // no failed IDs from an earlier run.
                emlFiles = new List<string>();

                //add for contact processing.
                failedToSendIDs = new List<Guid>();

                //skipped contact ids
                contactIdQueue = new Queue<Guid>();

                // The Word merge output must be prepared before any contact is appended to it in
                // the loops below.
                if (Merge2Word)
                {
                    SetupEmail2Word(docServer);
                }

                if (configuration.ApiType == ApiType.AWAIFramework)
                {
                    // Radio buttons 1 and 3 share one paging loop; they differ only in which fetch
                    // call fills each page.
                    if ((radioButton1.Checked) || (radioButton3.Checked))
                    {
                        int Skip = 0;
                        // Each page holds Constants.RecordsPerPage records, and Skip moves forward
                        // by the same amount, so pages follow one another without overlap.
                        awaiFramework.PagingSize = Constants.RecordsPerPage;
                        awaiFramework.ContactFieldsToSelect = null;

                        while (true)
                        {
                            // Cancellation is checked only between pages, so a page already being
                            // worked on runs to its end before the loop stops.
                            if (backgroundWorker.CancellationPending)
                            {
                                e.Result = Resource.ProcessCancelled;
                                break;
                            }
                            var contacts = new List<Contact>();
                            if (radioButton1.Checked)
                            {
                                contacts = awaiFramework.GetContacts(Skip);
                            }
                            else if (radioButton3.Checked)
                            {
                                // The AWAI path looks the group up by its ID, while the KAPI path
                                // below uses the combo box text.
                                var selectedGroup = comboBoxEdit1.SelectedItem as Group;
                                contacts = awaiFramework.GetContactsForGroup(selectedGroup.ID, Skip);
                            }

                            // An empty or null page is what ends the paging loop; there is no
                            // total count.
                            if (contacts == null || contacts.Count == 0)
                            {
                                break;
                            }

                            Skip += Constants.RecordsPerPage;

                            foreach (var contact in contacts)
                            {
                                // resultCount is reported before it is raised, so the first
                                // contact shows 0.
                                backgroundWorker.ReportProgress(0, $"{Resource.Done}: {resultCount}-{contact.FirstName}");

                                success++;
                                resultCount++;

                                // success has already been raised, so the first contact is passed
                                // 1 as its counter.
                                ProcessContact(contact, fieldsToRemove, docServer, success);
                            }
                        }
                    }
                    else if (radioButton2.Checked)
                    {
                        foreach (var contact in selectedContacts)
                        {
                            // For a hand-picked list the check runs before each contact, so
                            // cancelling takes effect at the next contact.
                            if (backgroundWorker.CancellationPending)
                            {
                                e.Result = Resource.ProcessCancelled;
                                break;
                            }
                            backgroundWorker.ReportProgress(0, $"{Resource.Done}: {resultCount}-{contact.FirstName}");

                            success++;

                            resultCount++;

                            ProcessContact(contact, fieldsToRemove, docServer, success);
                        }
                    }
                }
                else
                {
                    if ((radioButton1.Checked) || (radioButton3.Checked))
                    {
                        int Skip = 0;
                        kapiFramework.PagingSize = Constants.RecordsPerPage;
                        kapiFramework.FieldsToSelect = null;

                        while (true)
                        {
                            if (backgroundWorker.CancellationPending)
                            {
                                e.Result = Resource.ProcessCancelled;
                                break;
                            }
                            var contacts = new List<MutableEntityExtended>();
                            if (radioButton1.Checked)
                            {
                                // Paging for the KAPI contact list travels in request headers:
                                // page size and the current Skip value. With RecordsPerPage of 50,
                                // the second call sends 50 as the index header.
                                kapiFramework.RequestHeadersToSend = new Dictionary<string, string>
                                {
                                    {
                                        Constants.PageSizeHeader, kapiFramework.PagingSize.ToString()
                                    },
                                    {
                                        Constants.PageIndexHeader, Skip.ToString()
                                    }
                                };

                                contacts = kapiFramework.GetContacts();
                            }
                            else
                            {
                                // The group fetch takes the offset directly instead of using
                                // headers.
                                contacts = kapiFramework.GetContactsForGroup(comboBoxEdit1.Text, Skip);
                            }

                            if (contacts == null || contacts.Count == 0)
                            {
                                break;
                            }

                            Skip += Constants.RecordsPerPage;
                            foreach (var contact in contacts)
                            {
                                backgroundWorker.ReportProgress(0,
                                $"{Resource.Done}: {resultCount}-{contact.GetFieldValue(KAPICommon.ENTITY_FIELD_NAME)}");

                                success++;
                                resultCount++;

                                ProcessContactKapi(contact, fieldsToRemove, docServer, success);
                            }
                        }
                    }
                    else if (radioButton2.Checked)
                    {
                        foreach (var c in selectedContacts)
                        {
                            if (backgroundWorker.CancellationPending)
                            {
                                e.Result = Resource.ProcessCancelled;
                                break;
                            }
                            backgroundWorker.ReportProgress(0,
                           $"{Resource.Done}: {resultCount}-{c.FirstName}");

                            success++;

                            resultCount++;

                            // Field selection and paging headers are cleared before the lookup, so
                            // settings left over from the paging path do not shape this
                            // single-contact request.
                            kapiFramework.FieldsToSelect = null;
                            kapiFramework.RequestHeadersToSend = null;
                            var contact = kapiFramework.GetContactById(c.ID);

                            ProcessContactKapi(contact, fieldsToRemove, docServer, success);
                        }
                    }
                }

                if (Merge2Word)
                {
                    // Only after every contact has been appended is the combined Word output
                    // written to the path in txtFilePath, after which temporary files and the Word
                    // process are cleaned up.
                    docServer.ProcessWord(txtFilePath.Text);
                    docServer.DeleteAndCopyIfDone();
                    KillLingeringWordProcess();
                    MailMergeHelper.CleanUpTempFiles(txtFilePath.Text);
                }
            }
            catch (Exception ex)
            {
                // Setting e.Result here replaces any cancellation message set earlier.
                e.Result = ex.Message;
            }
        }

        /// <summary>
        /// Handles one KAPI contact. With Merge2Word it merges the contact into a Word document,
        /// can add a history and appends the document to the combined output. Otherwise it builds
        /// and sends an email and can log a history. It returns false when the contact has no
        /// email, matches the exclusion field, or gets no history body back from CreateEML; other
        /// problems throw. The fieldsToRemove argument is accepted with the rest of the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ProcessContactKapi(MutableEntityExtended contactMin, IEnumerable<Field> fieldsToRemove,
            MailMergeHelper docServer, int iCounter)
        {
            var toemails = txtSendTo.Text.Split(new char[] { ',', ';' }).ToList();
            var ccemails = txtCcSendTo.Text.Split(new char[] { ',', ';' }).ToList();
            EmailEngine email = null;
            var subject = "";
            var historyBody = "";
            var txtHistDescr = "";

            MutableEntityExtended fixedEntity = null;

            //Refresh Contact Data with Relations
            var contact = kapiFramework.GetContactById(contactMin.ID);
            // contact and fixedEntity refer to the same reloaded entity; the reload fetches the
            // contact again with its relations, not the slimmer paged record.
            fixedEntity = contact;

            // The current user's own contact record supplies the sender fields of the merge table.
            var sender = kapiFramework.GetContactById(kapiFramework.CurrentUserID);

            logger.Log($"Fixed Name: {contact.GetFieldValue(KAPICommon.ENTITY_FIELD_NAME)}");

            if (Merge2Word)
            {
                // In Word mode the subject is the template name without extension, so
                // "Letter.docx" becomes "Letter".
                subject = Path.GetFileNameWithoutExtension(TemplateFile);

                using (var dataSource = docServer.CreateMergeTableKapi(sender, fixedEntity, null, new Dictionary<string, string>()))
                {
                    // finalize the document
                    string wordFile = docServer.PerformMailMergeWithFormat(TemplateFile, dataSource,
                    DocumentFormat.Doc,
                    Constants.TemplateFileName,
                     Path.GetTempPath());

                    // Options 2 and 3 take the history text from the merged document itself; for
                    // the other options it is set only when a history is wanted.
                    if (comboBoxEdit2.SelectedIndex == 2 || comboBoxEdit2.SelectedIndex == 3)
                    {
                        historyBody = docServer.GetPlainTextBodyForHistory(wordFile);
                    }

                    // create history if need be
                    if (checkEdit7.Checked)
                    {

                        // Option 0 records a history with an empty body, and option 1 uses the
                        // fixed text in memoEdit2.
                        if (comboBoxEdit2.SelectedIndex == 0)
                        {
                            historyBody = "";
                        }
                        else if (comboBoxEdit2.SelectedIndex == 1)
                        {
                            historyBody = memoEdit2.Text;
                        }

                        var hisType = historyTypes.FirstOrDefault(x => x.HistoryTypeId == configuration.HistoryOption);

                        // When the configured history type is not in the cached list, the Note
                        // type is fetched from the API instead.
                        if (hisType == null)
                        {
                            hisType = kapiFramework.GetHistoryTypeById((int)HistoryTypeEnum.Note);
                        }

                        var history = new History
                        {
                            LinkedEntities = new LinkedEntities()
                            {
                                Contacts = new HashSet<Guid>()
                                {
                                    fixedEntity.ID
                                }
                            },
                            HistoryTypeID = hisType.HistoryTypeId,
                            StartTime = DateTimeOffset.Now,
                            EndTime = DateTimeOffset.Now,
                            Regarding = subject,
                            Details = historyBody
                        };

                        kapiFramework.CreateHistory(history);
                        hisType = null;
                    }

                    // The merged document is added to the combined output under this contact's
                    // position number; nothing is written to disk as final output until _bg_DoWork
                    // finishes.
                    docServer.AppendDocumentForMerge2Word(wordFile, iCounter);
                    dataSource.Dispose();
                    return true;
                }
            }
            else
            {
                // This check always reads the main email field, even when UseAllEmailFields later
                // gathers addresses from every email field.
                if (string.IsNullOrEmpty((contact.GetFieldValue(KAPICommon.ENTITY_EMAIL_NAME))?.ToString()))
                {
                    logger.Log(Mailmerge4Act.Plugin.Resource.LogEmailNotPresent, Mailmerge4Act.Plugin.LogLevel.Error);
                    return false;
                }

                // The SMTP password is stored encrypted in configuration and decrypted here for
                // each contact.
                email = new EmailEngine()
                {
                    LogoData = Resource.mm4alogo,
                    EmailAddress = configuration.EmailSettings.EmailAddress,
                    EmailFrom = configuration.EmailSettings.DisplayName,
                    SMTPHost = configuration.EmailSettings.SMTPSettings.ServerAddress,
                    // SMTP credentials
                    SMTPPassword = new AESHelper().Decrypt(configuration.EmailSettings.SMTPSettings.Password),
                    SMTPPort = (int)configuration.EmailSettings.SMTPSettings.Port,
                    SMTPUsername = configuration.EmailSettings.SMTPSettings.Username,
                    UseSSL = configuration.EmailSettings.SMTPSettings.UseSSL,
                    UseTLS = configuration.EmailSettings.SMTPSettings.UseTLS,
                    ReplyTo = ckReplyTo.Checked ? txtReplyTo.Text : null,
                    EmailType = configuration.EmailSettings.EmailType
                };

                // For OAuth email types the saved tokens are loaded, and if the expiry time has
                // passed they are refreshed and saved; a refresh that yields no access token
                // throws and ends the run.
                if (email.EmailType != EmailType.Basic)
                {
                    oauthTokens = new OAuthManager().LoadConfig() ?? new OAuthTokens();
                    email.OAuthAccessToken = oauthTokens.AccessToken;
                    if (DateTimeOffset.Now > oauthTokens.ExpiryTime)
                    {
                        oauthTokens = email.RefreshAndSaveTokens(email.EmailType, oauthTokens.RefreshToken);
                        if (oauthTokens == null || string.IsNullOrEmpty(oauthTokens.AccessToken))
                        {
                            throw new Exception("Failed to refresh access. Consider going to OAuth form and manual resign in.");
                        }

                        email.OAuthAccessToken = oauthTokens.AccessToken;
                    }
                }

                // Called after any OAuth access token has been placed on the engine.
                email.ReloadSMTPSettings();

                // The IMAP settings are needed only when sent messages are to be recorded, and
                // they go through the same token load and refresh as SMTP.
                if (configuration.EmailSettings.RecordSentMessages)
                {
                    email.IMAPHost = configuration.EmailSettings.IMAPSettings.ServerAddress;
                    email.IMAPPassword = new AESHelper().Decrypt(configuration.EmailSettings.IMAPSettings.Password);
                    email.IMAPPort = (int)configuration.EmailSettings.IMAPSettings.Port;
                    email.IMAPUsername = configuration.EmailSettings.IMAPSettings.Username;
                    email.UseSSLIMAP = configuration.EmailSettings.IMAPSettings.UseSSL;
                    email.UseTLSIMAP = configuration.EmailSettings.IMAPSettings.UseTLS;
                    email.EmailType = configuration.EmailSettings.EmailType;

                    if (email.EmailType != EmailType.Basic)
                    {
                        oauthTokens = new OAuthManager().LoadConfig() ?? new OAuthTokens();
                        email.OAuthAccessToken = oauthTokens.AccessToken;
                        if (DateTimeOffset.Now > oauthTokens.ExpiryTime)
                        {
                            oauthTokens = email.RefreshAndSaveTokens(email.EmailType, oauthTokens.RefreshToken);
                            if (oauthTokens == null || string.IsNullOrEmpty(oauthTokens.AccessToken))
                            {
                                throw new Exception("Failed to refresh access. Consider going to OAuth form and manual resign in.");
                            }

                            email.OAuthAccessToken = oauthTokens.AccessToken;
                        }
                    }

                    email.ReloadIMAPSettings();
                }

                Mailmerge4Act.Plugin.Logger.GetInstance.Log($"Fixed Name: {fixedEntity.ToString()}");

                subject = CreateSubjectFromCode(txtSubject.Text, fixedEntity);

                // The configured field name is matched against dbFields to find the alias under
                // which the contact stores that value; a name with no match throws and stops the
                // run.
                var cf = dbFields.FirstOrDefault(x => x.Entity.Equals(configuration.FieldName));

                if (cf == null)
                {
                    throw new Exception($"{Resource.EntityFieldNameNotFound}{configuration.FieldName}");
                }

                var cft = fixedEntity.GetFieldValue(cf.Alias)?.ToString() ?? "";

                // Contacts whose field text contains the configured value are skipped. For
                // example, with FieldValue "No", a field reading "No email" causes a skip.
                if (cft.Contains(configuration.FieldValue))
                {
                    Mailmerge4Act.Plugin.Logger.GetInstance.Log(Resource.SkippedContactAsNotMatched, Mailmerge4Act.Plugin.LogLevel.Error);
                    return false;
                }

                // Create Merge Table for Docserver
                using (var dataSource = docServer.CreateMergeTableKapi(sender, fixedEntity, null, new Dictionary<string, string>()))
                {
                    string msgFile = "";

                    // There are three ways to produce the message body: a plain copy of an HTML
                    // template, an MHT mail merge of the template, or a document built from the
                    // stationery settings.
                    if (!FromStationery)
                    {
                        if (IsHTMLMerge)
                        {
                            // get a random file from the tmp directory to copy originalHTMLFile to
                            string tempFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".htm");

                            // The HTML template is copied rather than used in place because
                            // msgFile is deleted after the EML is created, which leaves the
                            // template itself untouched.
                            File.Copy(TemplateFile, tempFileName);

                            // set the msgFile to this temp file - WE ARE GETTING AN HTM FILE BACK!!!!
                            msgFile = tempFileName;
                        }
                        else
                        {
                            msgFile = docServer.PerformMailMergeWithFormat(TemplateFile, dataSource,
                                    DocumentFormat.Mht,
                                    Constants.TemplateFileName,
                                     Path.GetTempPath());
                        }
                    }
                    else
                    {
                        // from stationery
                        // call the Merge function to generate the document

                        var newFile = Constants.TemplateMergeName + Guid.NewGuid().ToString() + Constants.TemplateFileName;

                        //get the subject without the CASL
                        var subjectasf = CreateSubjectFromCode(configuration.GreetingText, fixedEntity);


                        // Left is the default, so any alignment value other than Right or Center
                        // stays Left.
                        var logAl = ParagraphAlignment.Left;

                        if (configuration.StationeryLogoAlign == DocumentAlign.Left)
                        {
                            logAl = ParagraphAlignment.Left;
                        }
                        else if (configuration.StationeryLogoAlign == DocumentAlign.Right)
                        {
                            logAl = ParagraphAlignment.Right;
                        }
                        else if (configuration.StationeryLogoAlign == DocumentAlign.Center)
                        {
                            logAl = ParagraphAlignment.Center;
                        }

                        // TemplateFile is replaced with the newly saved stationery document on
                        // every call. The same file becomes msgFile and is deleted after sending.
                        TemplateFile = docServer.SaveDocumentFromStationerySettings(subjectasf,
                             richEditControl.Document.HtmlText, configuration.ClosingTextStationery, newFile, configuration.AutoCenterStationeryEmail,
                             configuration.StationeryEmailWidth, ImageHelper.Base64ToImage(configuration.StationeryLogo), logAl);

                        // we have the file
                        msgFile = TemplateFile;
                    }

                    List<string> to = new List<string>();

                    // isAfterFirstEmail is a field shared across calls, so with the multi-send
                    // boxes checked only the first email carries the typed CC and TO lists, and
                    // later emails get empty lists.
                    if (chkCcMultiSendTo.Checked && isAfterFirstEmail)
                    {
                        // reset the BCC emails to blank to allow it to populate with new TO/BCC for multiple
                        ccemails = new List<string>();
                    }

                    if (chkMultiSendTo.Checked && isAfterFirstEmail)
                    {
                        // reset the BCC emails to blank to allow it to populate with new TO/BCC for multiple
                        toemails = new List<string>();
                    }

                    isAfterFirstEmail = true;

                    // With UseAllEmailFields every email field of the contact becomes a recipient;
                    // an empty result throws, which stops the run rather than skipping the
                    // contact.
                    if (configuration.UseAllEmailFields)
                    {
                        to = GetEmailFields(fixedEntity).ToList();

                        if (to.Count == 0)
                        {
                            throw new Exception(Resource.NoEmailAddressProvided);
                        }
                    }
                    else
                    {
                        // convert the email field to an email to address
                        var str = (fixedEntity.GetFieldValue(KAPICommon.ENTITY_EMAIL_NAME)).ToString();

                        if (string.IsNullOrEmpty(str))
                        {
                            throw new Exception(Resource.NoEmailAddressProvided);
                        }

                        to.Add(str);
                    }

                    // historyBody is passed by reference and filled by CreateEML; each created EML
                    // path is added to the shared emlFiles list.
                    email.CreateEML(Path.GetFileNameWithoutExtension(TemplateFile), to, toemails, ccemails, subject, msgFile, ckAttachDoc.Checked, txtAttachment.Text, ref historyBody, configuration.EmailSettings.RecordSentMessages, emlFiles, txtHistDescr, configuration.FooterSettings, IsHTMLMerge);

                    // delete the msg file since we don't need it anymore
                    File.Delete(msgFile);

                    // An empty history body after sending is treated as a failed send. The contact
                    // ID is recorded, and no history or batch counting happens for it.
                    if (string.IsNullOrEmpty(historyBody))
                    {
                        failedToSendIDs.Add(fixedEntity.ID);
                        return false;
                    }

                    // create history if need be
                    if (checkEdit7.Checked)
                    {
                        if (comboBoxEdit2.SelectedIndex == 0)
                        {
                            historyBody = "";
                        }
                        else if (comboBoxEdit2.SelectedIndex == 1)
                        {
                            // get text from txtHistoryText
                            historyBody = memoEdit2.Text;
                        }

                        //Need to get the history type Id
                        var hisType = historyTypes.FirstOrDefault(x => x.HistoryTypeId == configuration.HistoryOption);

                        //just in case, revert to note if not found.
                        if (hisType == null)
                        {
                            // Unlike the Word path, the Note fallback here is looked up only in
                            // the cached historyTypes list.
                            hisType = historyTypes.FirstOrDefault(x => x.HistoryTypeId == (int)HistoryTypeEnum.Note);
                        }

                        var history = new History
                        {
                            HistoryTypeID = hisType.HistoryTypeId,
                            StartTime = DateTimeOffset.Now,
                            EndTime = DateTimeOffset.Now,
                            Regarding = subject,
                            Details = historyBody,
                            LinkedEntities = new LinkedEntities()
                            {
                                Contacts = new HashSet<Guid>()
                                {
                                    fixedEntity.ID
                                }
                            }
                        };

                        kapiFramework.CreateHistory(history);
                        hisType = null;
                    }

                    cSent++;

                    // Batching example: with spinEdit1 at 50 and spinEdit2 at 3, after every 50th
                    // counted send the counter resets, SMTP disconnects and the thread sleeps 3000
                    // ms.
                    if (ckbSendInBatches.Checked && cSent >= spinEdit1.Value)
                    {
                        cSent = 0;
                        email.DisconnectSMTP();
                        //since we're using a connected SMTP client now, we need this to sleep to prevent it from closing the connection to the SMTP client too quick.
                        Thread.Sleep((int)(spinEdit2.Value * 1000));
                    }

                    dataSource.Dispose();
                    fixedEntity = null;
                }

                return true;
            }
        }

        #endregion Events
    }
}
