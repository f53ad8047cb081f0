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

        int cSent = 0;

        #endregion vars

        #region Events

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _bg_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                int resultCount = 0;
                var fieldsToRemove = xmNfqlw92D?.Where(x => x.FieldType != FieldType.Picture);

                MailMergeHelper docServer = new MailMergeHelper(eWpfUK4VAd.ApiType, ORafTjoPyG, Lr9f8WwSvr);

                int success = 0;

                jKMbfy8kCJ = new List<string>();

                //add for contact processing.
                KC9bb7c7GN = new List<Guid>();

                //skipped contact ids
                dHZbpcu3TG = new Queue<Guid>();

                if (Merge2Word)
                {
                    SetupEmail2Word(docServer);
                }

                if (eWpfUK4VAd.ApiType == ApiType.AWAIFramework)
                {
                    if ((b4WbaNn1P7.Checked) || (p1HblWO2xn.Checked))
                    {
                        int Skip = 0;
                        ORafTjoPyG.PagingSize = Constants.RecordsPerPage;
                        ORafTjoPyG.ContactFieldsToSelect = null;

                        while (true)
                        {
                            if (beDf4YLarC.CancellationPending)
                            {
                                e.Result = Resource.ProcessCancelled;
                                break;
                            }
                            var contacts = new List<Contact>();
                            if (b4WbaNn1P7.Checked)
                            {
                                contacts = ORafTjoPyG.GetContacts(Skip);
                            }
                            else if (p1HblWO2xn.Checked)
                            {
                                var selectedGroup = HuabXwQLYI.SelectedItem as Group;
                                contacts = ORafTjoPyG.GetContactsForGroup(selectedGroup.ID, Skip);
                            }

                            if (contacts == null || contacts.Count == 0)
                            {
                                break;
                            }

                            Skip += Constants.RecordsPerPage;

                            foreach (var contact in contacts)
                            {
                                beDf4YLarC.ReportProgress(0, $"{Resource.Done}: {resultCount}-{contact.FirstName}");

                                success++;
                                resultCount++;

                                ProcessContact(contact, fieldsToRemove, docServer, success);
                            }
                        }
                    }
                    else if (C3DbABHYao.Checked)
                    {
                        foreach (var contact in U6Af60H5xf)
                        {
                            if (beDf4YLarC.CancellationPending)
                            {
                                e.Result = Resource.ProcessCancelled;
                                break;
                            }
                            beDf4YLarC.ReportProgress(0, $"{Resource.Done}: {resultCount}-{contact.FirstName}");

                            success++;

                            resultCount++;

                            ProcessContact(contact, fieldsToRemove, docServer, success);
                        }
                    }
                }
                else
                {
                    if ((b4WbaNn1P7.Checked) || (p1HblWO2xn.Checked))
                    {
                        int Skip = 0;
                        Lr9f8WwSvr.PagingSize = Constants.RecordsPerPage;
                        Lr9f8WwSvr.FieldsToSelect = null;

                        while (true)
                        {
                            if (beDf4YLarC.CancellationPending)
                            {
                                e.Result = Resource.ProcessCancelled;
                                break;
                            }
                            var contacts = new List<MutableEntityExtended>();
                            if (b4WbaNn1P7.Checked)
                            {
                                Lr9f8WwSvr.RequestHeadersToSend = new Dictionary<string, string>
                                {
                                    {
                                        Constants.PageSizeHeader, Lr9f8WwSvr.PagingSize.ToString()
                                    },
                                    {
                                        Constants.PageIndexHeader, Skip.ToString()
                                    }
                                };

                                contacts = Lr9f8WwSvr.GetContacts();
                            }
                            else
                            {
                                contacts = Lr9f8WwSvr.GetContactsForGroup(HuabXwQLYI.Text, Skip);
                            }

                            if (contacts == null || contacts.Count == 0)
                            {
                                break;
                            }

                            Skip += Constants.RecordsPerPage;
                            foreach (var contact in contacts)
                            {
                                beDf4YLarC.ReportProgress(0,
                                $"{Resource.Done}: {resultCount}-{contact.GetFieldValue(KAPICommon.ENTITY_FIELD_NAME)}");

                                success++;
                                resultCount++;

                                ProcessContactKapi(contact, fieldsToRemove, docServer, success);
                            }
                        }
                    }
                    else if (C3DbABHYao.Checked)
                    {
                        foreach (var c in U6Af60H5xf)
                        {
                            if (beDf4YLarC.CancellationPending)
                            {
                                e.Result = Resource.ProcessCancelled;
                                break;
                            }
                            beDf4YLarC.ReportProgress(0,
                           $"{Resource.Done}: {resultCount}-{c.FirstName}");

                            success++;

                            resultCount++;

                            Lr9f8WwSvr.FieldsToSelect = null;
                            Lr9f8WwSvr.RequestHeadersToSend = null;
                            var contact = (Lr9f8WwSvr.GetContactById(c.ID)) as MutableEntityExtended;

                            ProcessContactKapi(contact, fieldsToRemove, docServer, success);
                        }
                    }
                }

                if (Merge2Word)
                {
                    docServer.ProcessWord(PoCpZ46a1H.Text);
                    docServer.DeleteAndCopyIfDone();
                    KillLingeringWordProcess();
                    MailMergeHelper.CleanUpTempFiles(PoCpZ46a1H.Text);
                }
            }
            catch (Exception ex)
            {
                e.Result = ex.Message;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ProcessContactKapi(MutableEntityExtended contactMin, IEnumerable<Field> fieldsToRemove,
            MailMergeHelper docServer, int iCounter)
        {
            var toemails = i1XpWBxnOE.Text.Split(new char[] { ',', ';' }).ToList();
            var ccemails = K9KpL78a5d.Text.Split(new char[] { ',', ';' }).ToList();
            EmailEngine email = null;
            var subject = "";
            var historyBody = "";
            var txtHistDescr = "";

            MutableEntityExtended fixedEntity = null;

            //Refresh Contact Data with Relations
            var contact = Lr9f8WwSvr.GetContactById(contactMin.ID);
            fixedEntity = contact;

            var sender = Lr9f8WwSvr.GetContactById(Lr9f8WwSvr.CurrentUserID);

            A1Zfy0kDPX.Log($"Fixed Name: {contact.GetFieldValue(KAPICommon.ENTITY_FIELD_NAME)}");

            if (Merge2Word)
            {
                subject = Path.GetFileNameWithoutExtension(TemplateFile);

                using (var dataSource = docServer.CreateMergeTableKapi(sender, fixedEntity, null, new Dictionary<string, string>()))
                {
                    // finalize the document
                    string wordFile = docServer.PerformMailMergeWithFormat(TemplateFile, dataSource,
                    DocumentFormat.Doc,
                    Constants.TemplateFileName,
                     Path.GetTempPath());

                    if (ExAQ6JhtpZ.SelectedIndex == 2 || ExAQ6JhtpZ.SelectedIndex == 3)
                    {
                        historyBody = docServer.GetPlainTextBodyForHistory(wordFile);
                    }

                    // create history if need be
                    if (Q1DQ2Tydto.Checked)
                    {

                        if (ExAQ6JhtpZ.SelectedIndex == 0)
                        {
                            historyBody = "";
                        }
                        else if (ExAQ6JhtpZ.SelectedIndex == 1)
                        {
                            historyBody = tmjQXlo8kJ.Text;
                        }

                        var hisType = zPUf2YF4Cu.FirstOrDefault(x => (HistoryTypeEnum)x.HistoryTypeId == (HistoryTypeEnum)eWpfUK4VAd.HistoryOption);

                        if (hisType == null)
                        {
                            hisType = Lr9f8WwSvr.GetHistoryTypeById(16);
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

                        Lr9f8WwSvr.CreateHistory(history);
                        hisType = null;
                    }

                    docServer.AppendDocumentForMerge2Word(wordFile, iCounter);
                    dataSource.Dispose();
                    return true;
                }
            }
            else
            {
                if (string.IsNullOrEmpty((contact.GetFieldValue(KAPICommon.ENTITY_EMAIL_NAME))?.ToString()))
                {
                    A1Zfy0kDPX.Log(Mailmerge4Act.Plugin.Resource.LogEmailNotPresent, Mailmerge4Act.Plugin.LogLevel.Error);
                    return false;
                }

                email = new EmailEngine()
                {
                    LogoData = Properties.Resource.mm4alogo,
                    EmailAddress = eWpfUK4VAd.EmailSettings.EmailAddress,
                    EmailFrom = eWpfUK4VAd.EmailSettings.DisplayName,
                    SMTPHost = eWpfUK4VAd.EmailSettings.SMTPSettings.ServerAddress,
                    // SMTP credentials
                    SMTPPassword = new AESHelper().Decrypt(eWpfUK4VAd.EmailSettings.SMTPSettings.Password),
                    SMTPPort = (int)eWpfUK4VAd.EmailSettings.SMTPSettings.Port,
                    SMTPUsername = eWpfUK4VAd.EmailSettings.SMTPSettings.Username,
                    UseSSL = eWpfUK4VAd.EmailSettings.SMTPSettings.UseSSL,
                    UseTLS = eWpfUK4VAd.EmailSettings.SMTPSettings.UseTLS,
                    ReplyTo = ckReplyTo.Checked ? txtReplyTo.Text : null,
                    EmailType = eWpfUK4VAd.EmailSettings.EmailType
                };

                if (email.EmailType != EmailType.Basic)
                {
                    DiBbdXrLUB = new OAuthManager().LoadConfig() ?? new OAuthTokens();
                    email.OAuthAccessToken = DiBbdXrLUB.AccessToken;
                    if (DateTimeOffset.Now > DiBbdXrLUB.ExpiryTime)
                    {
                        DiBbdXrLUB = email.RefreshAndSaveTokens(email.EmailType, DiBbdXrLUB.RefreshToken);
                        if (DiBbdXrLUB == null || string.IsNullOrEmpty(DiBbdXrLUB.AccessToken))
                        {
                            throw new Exception("Failed to refresh access. Consider going to OAuth form and manual resign in.");
                        }

                        email.OAuthAccessToken = DiBbdXrLUB.AccessToken;
                    }
                }

                email.ReloadSMTPSettings();

                if (eWpfUK4VAd.EmailSettings.RecordSentMessages)
                {
                    email.IMAPHost = eWpfUK4VAd.EmailSettings.IMAPSettings.ServerAddress;
                    email.IMAPPassword = new AESHelper().Decrypt(eWpfUK4VAd.EmailSettings.IMAPSettings.Password);
                    email.IMAPPort = (int)eWpfUK4VAd.EmailSettings.IMAPSettings.Port;
                    email.IMAPUsername = eWpfUK4VAd.EmailSettings.IMAPSettings.Username;
                    email.UseSSLIMAP = eWpfUK4VAd.EmailSettings.IMAPSettings.UseSSL;
                    email.UseTLSIMAP = eWpfUK4VAd.EmailSettings.IMAPSettings.UseTLS;
                    email.EmailType = eWpfUK4VAd.EmailSettings.EmailType;

                    if (email.EmailType != EmailType.Basic)
                    {
                        DiBbdXrLUB = new OAuthManager().LoadConfig() ?? new OAuthTokens();
                        email.OAuthAccessToken = DiBbdXrLUB.AccessToken;
                        if (DateTimeOffset.Now > DiBbdXrLUB.ExpiryTime)
                        {
                            DiBbdXrLUB = email.RefreshAndSaveTokens(email.EmailType, DiBbdXrLUB.RefreshToken);
                            if (DiBbdXrLUB == null || string.IsNullOrEmpty(DiBbdXrLUB.AccessToken))
                            {
                                throw new Exception("Failed to refresh access. Consider going to OAuth form and manual resign in.");
                            }

                            email.OAuthAccessToken = DiBbdXrLUB.AccessToken;
                        }
                    }

                    email.ReloadIMAPSettings();
                }

                Mailmerge4Act.Plugin.Logger.GetInstance.Log($"Fixed Name: {((MutableEntityExtended)fixedEntity).ToString()}");

                subject = CreateSubjectFromCode(AgepHXkqiC.Text, fixedEntity);

                var cf = JbTfJOLoiQ.FirstOrDefault(x => x.Entity.Equals(eWpfUK4VAd.FieldName));

                if (cf == null)
                {
                    throw new Exception($"{Resource.EntityFieldNameNotFound}{eWpfUK4VAd.FieldName}");
                }

                var cft = fixedEntity.GetFieldValue(cf.Alias)?.ToString() ?? "";

                if (cft.Contains(eWpfUK4VAd.FieldValue))
                {
                    Mailmerge4Act.Plugin.Logger.GetInstance.Log(Resource.SkippedContactAsNotMatched, Mailmerge4Act.Plugin.LogLevel.Error);
                    return false;
                }

                // Create Merge Table for Docserver
                using (var dataSource = docServer.CreateMergeTableKapi(sender, fixedEntity, null, new Dictionary<string, string>()))
                {
                    string msgFile = "";

                    if (!FromStationery)
                    {
                        if (IsHTMLMerge)
                        {
                            // get a random file from the tmp directory to copy originalHTMLFile to
                            string tempFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".htm");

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
                        var subjectasf = CreateSubjectFromCode(eWpfUK4VAd.GreetingText, fixedEntity);


                        var logAl = ParagraphAlignment.Left;

                        if (eWpfUK4VAd.StationeryLogoAlign == DocumentAlign.Left)
                        {
                            logAl = ParagraphAlignment.Left;
                        }
                        else if (eWpfUK4VAd.StationeryLogoAlign == DocumentAlign.Right)
                        {
                            logAl = ParagraphAlignment.Right;
                        }
                        else if (eWpfUK4VAd.StationeryLogoAlign == DocumentAlign.Center)
                        {
                            logAl = ParagraphAlignment.Center;
                        }

                        TemplateFile = docServer.SaveDocumentFromStationerySettings(subjectasf,
                             CNppTsNsYb.Document.HtmlText, eWpfUK4VAd.ClosingTextStationery, newFile, eWpfUK4VAd.AutoCenterStationeryEmail,
                             eWpfUK4VAd.StationeryEmailWidth, ImageHelper.Base64ToImage(eWpfUK4VAd.StationeryLogo), logAl);

                        // we have the file
                        msgFile = TemplateFile;
                    }

                    List<string> to = new List<string>();

                    if (VMipalUuCM.Checked && YWgbsIOydC)
                    {
                        // reset the BCC emails to blank to allow it to populate with new TO/BCC for multiple
                        ccemails = new List<string>();
                    }

                    if (OydplX0pTt.Checked && YWgbsIOydC)
                    {
                        // reset the BCC emails to blank to allow it to populate with new TO/BCC for multiple
                        toemails = new List<string>();
                    }

                    YWgbsIOydC = true;

                    if (eWpfUK4VAd.UseAllEmailFields)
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

                    email.CreateEML(Path.GetFileNameWithoutExtension(TemplateFile), to, toemails, ccemails, subject, msgFile, SKxpn7Tkq5.Checked, Pu5pYlpYB2.Text, ref historyBody, eWpfUK4VAd.EmailSettings.RecordSentMessages, jKMbfy8kCJ, txtHistDescr, eWpfUK4VAd.FooterSettings, IsHTMLMerge);

                    // delete the msg file since we don't need it anymore
                    File.Delete(msgFile);

                    if (string.IsNullOrEmpty(historyBody))
                    {
                        KC9bb7c7GN.Add(fixedEntity.ID);
                        return false;
                    }

                    // create history if need be
                    if (Q1DQ2Tydto.Checked)
                    {
                        if (ExAQ6JhtpZ.SelectedIndex == 0)
                        {
                            historyBody = "";
                        }
                        else if (ExAQ6JhtpZ.SelectedIndex == 1)
                        {
                            // get text from txtHistoryText
                            historyBody = tmjQXlo8kJ.Text;
                        }

                        //Need to get the history type Id
                        var hisType = zPUf2YF4Cu.FirstOrDefault(x => (HistoryTypeEnum)x.HistoryTypeId == (HistoryTypeEnum)eWpfUK4VAd.HistoryOption);

                        //just in case, revert to note if not found.
                        if (hisType == null)
                        {
                            hisType = zPUf2YF4Cu.FirstOrDefault(x => x.HistoryTypeId == 16);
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

                        Lr9f8WwSvr.CreateHistory(history);
                        hisType = null;
                    }

                    cSent++;

                    if (lyPprPi7kv.Checked && cSent >= VRIp0m4EqJ.Value)
                    {
                        cSent = 0;
                        email.DisconnectSMTP();
                        //since we're using a connected SMTP client now, we need this to sleep to prevent it from closing the connection to the SMTP client too quick.
                        Thread.Sleep((int)(FEgpFWQZEY.Value * 1000));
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
