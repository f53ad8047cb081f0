/*
 * Lets the user turn the mail items selected in Outlook into history records, either as new
 * history with attachments or linked to a contact, company, group or opportunity picked in
 * EntityLinkForm. Loading starts two background workers. LoadPreviewBackgroundWorker fills the
 * preview grid and makes the form visible. S_SaveEmailAttachmentsBackgroundWorker reloads
 * SelectedRecords and then shows either the send controls or the link form. The send button runs
 * BackgroundWorker1, which saves each mail through MailRecordEx; on success StoreSelectedItems
 * creates history for each item through OAImportMessages, opens CompletForm and closes this form.
 * E_Lbl.Text carries the linked entity key from the link step to the save step.
 */
using Act4Outlook.Shared;
using MelriVia.Config;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.Companies;
using AWAI.Framework.Classes.Groups;
using AWAI.Framework.Classes.History;
using AWAI.Framework.Classes.KAPI;
using AWAI.Framework.Utility;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Act4Outlook.OutlookPlugin
{
    public partial class SendToActForm : Form
    {
        #region AutoStart

        /// <summary>
        /// Запуск в автоматическом режиме?
        /// </summary>
        public bool AutoStart { get; set; }

        /// <summary>
        /// Имя выбранного типа записи истории в автоматическом режиме
        /// </summary>
        public string AutoStartRecordName { get; set; }

        #endregion AutoStart

        #region G_Labels

        /// <summary>
        /// Localized texts filled once by InitializeLanguage from the constructor. The load handler
        /// uses ULLbl100, ULLbl105 and ULLbl106 as option captions and ULLbl106Info and ULLbl102 as
        /// tooltips.
        /// </summary>
        private string ULLbl100;
        private string ULLbl104;
        private string ULLbl105;
        private string ULLbl106;
        private string ULLbl102;
        private string ULLbl100Info;
        private string ULLbl104Info;
        private string ULLbl105Info;
        private string ULLbl106Info;
        private string SendToACTeezerCaption;
        private string msgConfigError;
        private string msgActUserNofFound;
        private string msgFilterNotChanged;
        private string msgFromEmail;
        private string msgWithSubject;
        private string msgHasReciptients;
        private string msgHasAttachments;
        private string msgBodyIs;
        private string msgStart;
        private string LoadPreview;
        private string msgRelateToExisting;

        /// <summary>
        /// Текст на историята: от кого, тема, получатели
        /// </summary>
        private string msgHistSummary;

        private string msgHasOurRecepients;

        #endregion G_Labels

        /// <summary>
        /// The thread culture is replaced before InitializeComponent so controls are built under
        /// it. InitializeLanguage runs after it so the label fields exist before the Load event
        /// reads them.
        /// </summary>
        public SendToActForm()
        {
            // CurrentCulture is cloned so that its calendar can be changed; the thread then uses
            // the Gregorian calendar when it formats dates such as SentOn in the HTML summaries.
            System.Globalization.CultureInfo customCulture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
            customCulture.DateTimeFormat.Calendar = new System.Globalization.GregorianCalendar();
            System.Threading.Thread.CurrentThread.CurrentCulture = customCulture;
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            InitializeComponent();
            InitializeLanguage();
            // Clears any items left by the designer, so the list stays empty until
            // LoadHistoryTypeSelector binds its DataSource.
            cbxHistoryTypeSelector.Items.Clear();
        }

        /// <summary>
        /// Поставя етикетите на формата
        /// </summary>
        private void InitializeLanguage()
        {
            #region ULLbl100

            // The label contains a %FIELD% placeholder, which is filled from the first
            // configuration item. With no configuration items the placeholder text stays as it is.
            ULLbl100 = A4MLang.GetLabel("SendToACTFormRadioV2");

            if (Configuration.Items != null && Configuration.Items.Count > 0)
            {
                ULLbl100 = ULLbl100.Replace("%FIELD%", Configuration.Items[0].ActExclusionValue);
            }

            #endregion ULLbl100

            ULLbl104 = A4MLang.GetLabel("SendToACTFormRadio3");
            ULLbl105 = A4MLang.GetLabel("SendToACTFormRadio4");
            ULLbl106 = A4MLang.GetLabel("SendToACTFormRadio5");

            ULLbl100Info = A4MLang.GetLabel("SendToACTFormInfoV2");

            if (Configuration.Items != null && Configuration.Items.Count > 0)
            {
                // Unlike ULLbl100, the info text takes the ActExclusionField of the first item,
                // not its ActExclusionValue.
                ULLbl100Info = ULLbl100Info.Replace("%FIELD%", Configuration.Items[0].ActExclusionField);
            }

            ULLbl104Info = A4MLang.GetLabel("SendToACTFormRadio3Info");
            ULLbl105Info = A4MLang.GetLabel("SendToACTFormRadio4Info");
            ULLbl106Info = A4MLang.GetLabel("SendToACTFormRadio5Info");

            ULLbl102 = A4MLang.GetLabel("SendToACTFormSelHistType");

            SendToACTeezerCaption = A4MLang.GetLabel("SendToACTeezerCaption");
            msgConfigError = A4MLang.GetLabel("OA.Configuration.Error"); ;
            msgActUserNofFound = A4MLang.GetLabel("MessageORN");
            msgFilterNotChanged = A4MLang.GetLabel("SendToACTFormMsgFilterNotChanged");
            msgFromEmail = A4MLang.GetLabel("SendToACTFormMsgFromEmail");
            msgWithSubject = A4MLang.GetLabel("SendToACTFormMsgWithSubject");
            msgHasReciptients = A4MLang.GetLabel("SendToACTFormMsgHasReciptients");
            msgHasAttachments = A4MLang.GetLabel("SendToACTFormMsgHasAttachments");
            msgBodyIs = A4MLang.GetLabel("SendToACTFormMsgBodyIs");
            msgStart = A4MLang.GetLabel("SendToACTFormMsgStart");

            LoadPreview = A4MLang.GetLabel("Send2Act.LoadPreview");

            msgRelateToExisting = A4MLang.GetLabel("SendToACTForm.RelateToExisting");

            // Format string with three slots: sender, subject and recipients, in that order.
            msgHistSummary = "Изпращане на e-mail от {0} с тема '{1}', получатели {2}";

            msgHasOurRecepients = A4MLang.GetLabel("SendToACTForm.msgHasOurRecepients");
        }

        #region History

        /// <summary>
        /// Попълване на падащия списък с възможните типове събития, които могат да бъдат създадени
        /// </summary>
        private void LoadHistoryTypeSelector()
        {
            List<HistoryType> lnHistoryTypes;

            // A null AllowedHistoryTypes list means no restriction, so every type is offered. A
            // non-null list keeps only the types whose ID appears in it; an empty list therefore
            // leaves nothing.
            if (User.Current.AllowedHistoryTypes != null)
            {
                lnHistoryTypes = HistoryType.AllTypes.FindAll(x => User.Current.AllowedHistoryTypes.Exists(xt => xt.ID == x.ID));
            }
            else
            {
                lnHistoryTypes = HistoryType.AllTypes;
            }

            // Only types that are History entities, are not group history, are included in the
            // wizard and are not deleted stay selectable.
            lnHistoryTypes = lnHistoryTypes.FindAll(x => x.Entity == EntityType.History && x.IsGroupHistory == false && x.IncludeInHistWizard && x.IsDeleted == false);
            cbxHistoryTypeSelector.DataSource = lnHistoryTypes;
            cbxHistoryTypeSelector.DisplayMember = "Name";

            cbxHistoryTypeSelector.ValueMember = "Name";

            if (AutoStart)
            {
                // FindStringExact returns -1 when no item matches, and SelectedIndex -1 leaves the
                // box with no selection. The send button then does nothing, because it needs a
                // SelectedItem. Changing the index also raises
                // cbxHistoryTypeSelector_SelectedIndexChanged.
                cbxHistoryTypeSelector.SelectedIndex = cbxHistoryTypeSelector.FindStringExact(AutoStartRecordName);
            }
            else
            {
                cbxHistoryTypeSelector.SelectedIndex = cbxHistoryTypeSelector.FindStringExact("Преписка");
            }
        }

        #endregion History

        /// <summary>
        /// Записва избраните елементи с Type = History в A4
        /// </summary>
        private void StoreSelectedItems()
        {
            // Refresh repaints the label at once, because this method runs on the UI thread from
            // BackgroundWorker1_RunWorkerCompleted and would otherwise block painting until it
            // ends.
            lblProcess.Text = $"{A4MLang.GetLabel("Loading")}...";
            lblProcess.Refresh();

            HistoryRecordType lnhrType;

            bool lIsOneAtach = false;
            // The checkbox value counts only while the checkbox is enabled; a disabled checkbox
            // means false.
            if (chbOneAtachIfMultipleRecords.Enabled == true)
            {
                lIsOneAtach = chbOneAtachIfMultipleRecords.Checked;
            }

            // radioOption4 maps to Rejected and radioOption5 to ClosedWithMails. Any other choice,
            // radioOption1 included, imports as HasAttach.
            if (radioOption4.Checked)
            {
                lnhrType = HistoryRecordType.Rejected;
            }
            else if (radioOption5.Checked)
            {
                lnhrType = HistoryRecordType.ClosedWithMails;
            }
            else //radioOption3
            {
                // По КДУК или трудов контекст, изходящ имейл с прикачени файлове + подчинени имейли + по тема
                lnhrType = HistoryRecordType.HasAttach;
            }

            pbImport.Maximum = SelectedRecords.Count;
            pbImport.Value = 0;

            // Each mail gets its own OAImportMessages instance. The progress bar advances by one
            // per item, up to the Maximum set to the item count.
            foreach (MailItem item in SelectedRecords)
            {
                var opAreaRecordsStorage = new OAImportMessages(lnhrType);
                opAreaRecordsStorage.CreateHistory(item, (HistoryType)cbxHistoryTypeSelector.SelectedItem, lIsOneAtach);
                pbImport.Value = pbImport.Value + 1;
            }

            HideControls();

            // The type is worked out a second time for CompletForm, and here radioOption1 maps to
            // Undefined instead of HasAttach.
            if (radioOption4.Checked)
            {
                lnhrType = HistoryRecordType.Rejected;
            }
            else if (radioOption5.Checked)
            {
                lnhrType = HistoryRecordType.ClosedWithMails;
            }
            else if (radioOption1.Checked)
            {
                lnhrType = HistoryRecordType.Undefined;
            }
            else
            {
                lnhrType = HistoryRecordType.HasAttach;
            }

            CompletForm frm = new CompletForm(0, pbImport.Maximum, lnhrType);
            frm.Show();
            // The completion form is shown without an owner before this form closes, so it stays
            // open after Close.
            Close();
        }

        #region Helpers

        /// <summary>
        /// Обработката на имейла за целта на изпращане в A4 към избран запис
        /// </summary>
        internal string GetMailSummaryForEntityRelation(MailItem lMail)
        {
            string lsBody = null;

            // The sender name and address go into a mailto link. Angle brackets are removed from
            // To and escaped in Subject. The original HTMLBody follows the separator unchanged. A
            // null To or Subject renders as empty text because of the ?. operator.
            lsBody = $"<HTML>" +
                $"<head>" +
                  $"<title>HTML TAG</title>" +
                  $"<style type=\"text/css\">" +
                  $"body, table, td " +
                     $"{{font-family:Verdana;font-size:10pt;font-style:normal;}}" +
                   $"</style>" +
                $"</head>" +
                $"<body>" +
                $"От: <a href='mailto:{lMail.SenderEmailAddress}'>{lMail.SenderName}</a></b><br>" +
                $"Кому: {lMail.To?.Replace("<", "").Replace(">", "")}<br/>" +
                $"Изпратено: {lMail.SentOn}<br/>" +
                $"Относно: {lMail.Subject?.Replace("<", "&lt;").Replace(">", "&gt;")}<br/>" +
                $"<hr/>" +
                $"<br/>{lMail.HTMLBody}" +
                $"</body>" +
                $"</HTML>";

            return lsBody;
        }

        /// <summary>
        /// Обработката на имейла за целта на изпращане в A4 като нова история
        /// </summary>
        internal string GetMailSummary(MailItem lMail)
        {
            string lsBody = null;

            // Builds the same HTML as GetMailSummaryForEntityRelation; this one is used when
            // saving as new history.
            lsBody = $"<HTML>" +
                  $"<head>" +
                  $"<title>HTML TAG</title>" +
                  $"<style type=\"text/css\">" +
                  $"body, table, td " +
                     $"{{font-family:Verdana;font-size:10pt;font-style:normal;}}" +
                 $"</style>" +
                 $"</head>" +
                 $"<body>" +
                $"От: <a href='mailto:{lMail.SenderEmailAddress}'>{lMail.SenderName}</a></b><br>" +
                $"Кому: {lMail.To?.Replace("<", "").Replace(">", "")}<br/>" +
                $"Изпратено: {lMail.SentOn}<br/>" +
                $"Относно: {lMail.Subject?.Replace("<", "&lt;").Replace(">", "&gt;")}<br/>" +
                $"<hr/>" +
                $"<br/>{lMail.HTMLBody}" +
                $"</body>" +
                $"</HTML>";

            return lsBody;
        }

        /// <summary>
        /// Записване на Изходящ имейл+приложения в ACT!
        /// </summary>
        private void SaveEmailAttachmentsAsActHistory()
        {
            // This runs on the BackgroundWorker1 thread, and the checkbox has the same
            // enabled-only rule as in StoreSelectedItems.
            bool lIsOneAtach = false;
            if (chbOneAtachIfMultipleRecords.Enabled == true)
            {
                lIsOneAtach = chbOneAtachIfMultipleRecords.Checked;
            }

            // E_Lbl.Text holds the key that ProcessEntityLinkFormResult wrote for the linked
            // record, and it is passed on as the save parameters.
            string lsParams = E_Lbl.Text;

            // The progress value is a count of processed mails, not a percentage: 0 first, then
            // the index plus one after each mail. Three mails report 0, 1, 2 and 3.
            BackgroundWorker1.ReportProgress(0);

            for (int xlItem = 0; xlItem < SelectedRecords.Count; xlItem++)
            {
                string lsBody = GetMailSummary(SelectedRecords[xlItem]);

                string lsSubject = SelectedRecords[xlItem].Subject;
                string lsServerMessageID = SelectedRecords[xlItem].EntryID;
                string lsInConversationID = SelectedRecords[xlItem].ConversationID;

                // The Outlook EntryID and ConversationID travel with each saved mail; no
                // related-record argument is passed (null).
                MailRecordEx.SaveEmailAttachmentsAsActHistory(lsParams, lsBody, lsSubject, lIsOneAtach, null, lsServerMessageID, lsInConversationID);

                BackgroundWorker1.ReportProgress(xlItem + 1);
            }
        }

        /// <summary>
        ///  Записване на Изходящ имейл+приложения в ACT! като свързани записи
        /// </summary>
        private void SaveEmailToEntityHistory()
        {
            string lsParams = E_Lbl.Text;

            BackgroundWorker1.ReportProgress(0);

            for (int xlItem = 0; xlItem < SelectedRecords.Count; xlItem++)
            {
                string lsBody = GetMailSummaryForEntityRelation(SelectedRecords[xlItem]);

                // No subject is sent for linked history; only the HTML summary and the entity key
                // in lsParams are used.
                string lsSubject = null;

                MailRecordEx.SaveEmailToEntityHistory(lsParams, lsBody, lsSubject);

                BackgroundWorker1.ReportProgress(xlItem + 1);
            }
        }

        /// <summary>
        /// показване-скриване на контроли
        /// </summary>
        private void HideControls()
        {
            // Hides the option and send controls so the user can't change choices while saving
            // runs or after it ends. The progress bar stays visible.
            radioOption1.Hide();
            radioOption2.Hide();
            radioOption3.Hide();
            radioOption4.Hide();
            radioOption5.Hide();
            chbOneAtachIfMultipleRecords.Hide();
            G_ConfirmPanel.Hide();
            cbxHistoryTypeSelector.Hide();
            lblProcess.Hide();
            btnSendToACT.Hide();
        }

        /// <summary>
        /// Обработка на връщането от линк-формата с избрания за линк запис
        /// </summary>
        private bool ProcessEntityLinkFormResult(int aResult)
        {
            // Each known code reads the key of the matching session selection (contact, company,
            // group or opportunity) into E_Lbl. It then starts
            // S_SaveEmailAttachmentsBackgroundWorker again and returns true. Any other code
            // returns false, so the caller offers the next lookup type.
            if (aResult == 100001)
            {
                E_Lbl.Text = A4MOutlookSession.SelectedContact.Key.ToString();
                S_SaveEmailAttachmentsBackgroundWorker.RunWorkerAsync();
                return true;
            }
            else if (aResult == 100002)
            {
                E_Lbl.Text = A4MOutlookSession.SelectedCompany.Key.ToString();
                S_SaveEmailAttachmentsBackgroundWorker.RunWorkerAsync();
                return true;
            }
            else if (aResult == 100003)
            {
                E_Lbl.Text = A4MOutlookSession.SelectedGroup.Key.ToString();
                S_SaveEmailAttachmentsBackgroundWorker.RunWorkerAsync();
                return true;
            }
            else if (aResult == 100004)
            {
                E_Lbl.Text = A4MOutlookSession.SelectedOpp.Key.ToString();
                S_SaveEmailAttachmentsBackgroundWorker.RunWorkerAsync();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Проследяване на линк-формата с избрания за линк запис
        /// </summary>
        private void ShowEntityLinkForm()
        {
            // One EntityLinkForm instance is shown up to four times: contact, then company, group
            // and opportunity. The sequence stops at the first answer that
            // ProcessEntityLinkFormResult accepts.
            EntityLinkForm lForm = new EntityLinkForm();

            lForm.LookupType = EntityType.Contact;
            if (EmailAddressFilter.Count > 0)
            {
                // The contact lookup starts from the whole first filter address.
                lForm.InitialFilter = EmailAddressFilter[0];
            }

            DialogResult res = lForm.ShowDialog();

            // The dialog result is turned into an int through GetHashCode and compared against the
            // 10000x codes in ProcessEntityLinkFormResult.
            bool lProcess = ProcessEntityLinkFormResult(lForm.DialogResult.GetHashCode());

            if (lProcess == true)
            {
                ShowWaitingControls();
                return;
            }

            lForm.LookupType = EntityType.Company;
            if (EmailAddressFilter.Count > 0)
            {
                // The filter becomes % followed by the text after the first @. For an address
                // whose domain part is d, the filter is %d. If there is no @, IndexOf gives -1, so
                // the start is 0 and the whole address is kept.
                lForm.InitialFilter = $"%{EmailAddressFilter[0].Substring(EmailAddressFilter[0].IndexOf("@", StringComparison.Ordinal) + 1, EmailAddressFilter[0].Length - (EmailAddressFilter[0].IndexOf("@", StringComparison.Ordinal) + 1))}";
            }

            res = lForm.ShowDialog();
            lProcess = ProcessEntityLinkFormResult(lForm.DialogResult.GetHashCode());

            if (lProcess == true)
            {
                ShowWaitingControls();
                return;
            }

            lForm.LookupType = EntityType.Group;
            if (EmailAddressFilter.Count > 0)
            {
                lForm.InitialFilter = $"%{EmailAddressFilter[0].Substring(EmailAddressFilter[0].IndexOf("@", StringComparison.Ordinal) + 1, EmailAddressFilter[0].Length - (EmailAddressFilter[0].IndexOf("@", StringComparison.Ordinal) + 1))}";
            }

            res = lForm.ShowDialog();
            lProcess = ProcessEntityLinkFormResult(lForm.DialogResult.GetHashCode());

            if (lProcess == true)
            {
                ShowWaitingControls();
                return;
            }

            lForm.LookupType = EntityType.Opportunity;
            if (EmailAddressFilter.Count > 0)
            {
                lForm.InitialFilter = $"%{EmailAddressFilter[0].Substring(EmailAddressFilter[0].IndexOf("@", StringComparison.Ordinal) + 1, EmailAddressFilter[0].Length - (EmailAddressFilter[0].IndexOf("@", StringComparison.Ordinal) + 1))}";
            }

            res = lForm.ShowDialog();
            lProcess = ProcessEntityLinkFormResult(lForm.DialogResult.GetHashCode());

            if (lProcess == true)
            {
                ShowWaitingControls();
                return;
            }
            else
            {
                // If all four lookups are declined, E_Lbl holds this message instead of a key and
                // no save worker is started.
                E_Lbl.Text = "Значението на връщаната форма от линк-формата е нулево";
            }
        }

        /// <summary>
        /// показване на контролите за изпращане към A4
        /// </summary>
        private void ShowWaitingControls()
        {
            // Shows only the send button and progress bar; HideControls can have hidden the other
            // controls earlier.
            btnSendToACT.Show();
            pbImport.Show();
        }

        #endregion Helpers

        #region Events

        /// <summary>
        /// строим контролите от етикетите и новите подробности, които са налични
        /// </summary>
        private void SendToActForm_Load(object sender, EventArgs e)
        {
            // SelectedRecords must already hold items before the form is shown; an empty selection
            // closes the form at once.
            if (SelectedRecords.Count == 0)
            {
                Close();
                return;
            }

            // The preview worker reads radioOption states on its own thread, so it sees their
            // designer defaults because the captions set below don't change Checked.
            LoadPreviewBackgroundWorker.RunWorkerAsync();

            #region confFill

            radioOption1.Text = ULLbl100;
            radioOption3.Text = ULLbl105;
            radioOption4.Text = ULLbl106;
            radioOption5.Text = A4MLang.GetLabel("SendToACTForm.RO.RelateToExisting");

            #endregion confFill

            #region InfoHintsFill

            InfoHint.SetToolTip(radioOption1, A4MLang.GetLabel("SendToACTFormRadio2Info1"));
            InfoHint.SetToolTip(radioOption3, A4MLang.GetLabel("SendToACTFormRadio2Info"));
            InfoHint.SetToolTip(radioOption4, ULLbl106Info);
            InfoHint.SetToolTip(picHist, ULLbl102);

            #endregion InfoHintsFill

            A4MOutlookSession.msgSelectedRecordIsNotValid = A4MLang.GetLabel("SendToACTFormMsgRecordIsNotValid");

            if (A4MOutlookSession.Current != null)
            {
                // The form stays hidden until LoadPreviewBackgroundWorker_RunWorkerCompleted sets
                // Visible to true.
                Visible = false;
                LoadHistoryTypeSelector();
                S_SaveEmailAttachmentsBackgroundWorker.RunWorkerAsync();
            }
            else
            {
                // When no session is current, the form stays loaded. The save worker is not
                // started, but the preview worker is already running.
                Log.Instanse.Add("Current metadata is null", "SendToActForm.SendToActForm_Load", A4MConfigContainer.LogName, System.Diagnostics.TraceEventType.Critical);
            }
        }

        /// <summary>
        /// обработка на отказ или изпращане в ACT!
        /// </summary>
        private void bCancel_Click(object sender, EventArgs e)
        {
            // A null sender marks a call from code, which closes the form with OK. A real click
            // closes it with Cancel.
            if (sender == null)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                DialogResult = DialogResult.Cancel;

                Close();
            }
        }

        /// <summary>
        /// Архивиране и пренасочене към функциите по завеждане и събиране на имейлите
        /// </summary>
        private void bSend2ACT_Click(object sender, EventArgs e)
        {
            // Runs only when no save is in progress and a history type is selected; otherwise a
            // click has no effect.
            if (BackgroundWorker1.IsBusy == false && cbxHistoryTypeSelector.SelectedItem != null)
            {
                lblProcess.Show();
                HideControls();

                // The shared attachments dictionary is emptied before each run, so entries from an
                // earlier send are not reused.
                A4MOutlookSession.lAttsDictionary.Clear();
                string lsSelectedRecordType = cbxHistoryTypeSelector.SelectedItem.ToString();
                // The string form of the selected item is the worker argument;
                // BackgroundWorker1_DoWork compares it with the ClosedWithMails key.
                BackgroundWorker1.RunWorkerAsync(lsSelectedRecordType);
            }
        }

        /// <summary>
        /// Подготовка на datasource с данните за история
        /// </summary>
        private void LoadPreviewBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            #region Прекратяване на нишки на логическо ниво без загуба на данни

            // Cancellation is checked only here and inside the preview loop below. A request made
            // during GetPreview takes effect only after that call returns.
            if (LoadPreviewBackgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            #endregion Прекратяване на нишки на логическо ниво без загуба на данни

            // Invoke runs the change on the UI thread and waits for it, because this handler runs
            // on a worker thread.
            Invoke(new MethodInvoker(() => lblProcess.Text = LoadPreview));

            object lHistoryDataSource;

            // radioOption1 sets A, radioOption3 sets B, and every other state sets C. Only A uses
            // GetPreview; B and C share the other branch.
            if (radioOption1.Checked == true)
            {
                IMProcessTypes = IMProcessTypes.A;
            }
            else if (radioOption3.Checked)
            {
                IMProcessTypes = IMProcessTypes.B;
            }
            else
            {
                IMProcessTypes = IMProcessTypes.C;
            }

            var loInsMssgs = new OAImportMessages(HistoryRecordType.HasAttach);

            if (IMProcessTypes == IMProcessTypes.A)
            {
                // GetPreview returns the count shown in lblTotalItems and supplies the grid data
                // through its out parameter.
                string lsTotalItems = loInsMssgs.GetPreview(SelectedRecords, out lHistoryDataSource).ToString();
                Invoke(new MethodInvoker(() => lblTotalItems.Text = lsTotalItems));
            }
            else
            {
                MsgCount = SelectedRecords.Count;
                Invoke(new MethodInvoker(() => lblTotalItems.Text = MsgCount.ToString()));

                // The database time is refreshed before the preview data source is built.
                A4MOutlookSession.Current.DatabaseTime = A4MDBHelper.GetDBTime();
                lHistoryDataSource = MessageEmail.GetHistoryPreviewDataSource(true);

                foreach (dynamic lMsg in (System.Collections.IEnumerable)lHistoryDataSource)
                {
                    // FindString matches by prefix and gives -1 when nothing matches. Each entry
                    // overwrites the selection, so the last entry wins until
                    // LoadHistoryTypeSelector runs on completion.
                    Invoke(new MethodInvoker(() => cbxHistoryTypeSelector.SelectedIndex = cbxHistoryTypeSelector.FindString(lMsg.HistoryType)));

                    //Прекратяване на нишки на логическо ниво без загуба на данни
                    if (LoadPreviewBackgroundWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }

            e.Result = lHistoryDataSource;
        }

        /// <summary>
        /// Показване на grid с предварителния pre-view на събитията
        /// </summary>
        private void LoadPreviewBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                if (e.Result is System.Collections.Generic.List<dynamic> lstTemp)
                {
                    // Rows whose ID is the string "0" are dropped from a List<dynamic> result.
                    // Other result types are bound as they are.
                    lstTemp = lstTemp.FindAll(x => x.ID != "0");
                    dgvHistPreview.DataSource = lstTemp;
                }
                else
                {
                    dgvHistPreview.DataSource = e.Result;
                }
                // The bound data must expose an ID column, because Columns["ID"] is used directly.
                dgvHistPreview.Columns["ID"].Visible = false;

                Visible = true;
                lblProcess.Text = "";
            }

            // The selector is rebuilt even after cancellation. Its explicit selection replaces the
            // one made for each preview entry in DoWork.
            LoadHistoryTypeSelector();
        }

        /// <summary>
        /// Извършва асинхронно прихващането на всички приложения за имейла и записването им като история в A4, както и създаване на история за множество записи
        /// </summary>
        private void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            #region Прекратяване на нишки на логическо ниво без загуба на данни

            if (BackgroundWorker1.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            #endregion Прекратяване на нишки на логическо ниво без загуба на данни

            // The trimmed argument equal to the ClosedWithMails key routes to linked history;
            // every other value saves as new history with attachments.
            if (((string)e.Argument).Trim() == HistoryRecordType.ClosedWithMails.Key())
            {
                SaveEmailToEntityHistory();
            }
            else
            {
                SaveEmailAttachmentsAsActHistory();
            }
        }

        /// <summary>
        /// Показване на информационен window след изпращане на писмото
        /// </summary>
        private void BackgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // On an error the message is shown and the form stays open with its controls hidden;
            // StoreSelectedItems runs only after a run with no error.
            if (e.Error != null)
            {
                ThisAddIn.ShowMessage(e.Error.Message, "ERROR", MessageBoxButtons.OK);
                return;
            }

            StoreSelectedItems();
        }

        /// <summary>
        /// Runs at load and again after each accepted link-form choice. Each run reloads
        /// SelectedRecords from Outlook, and its result is the first item when there is one.
        /// </summary>
        private void S_SaveEmailAttachmentsBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            #region Прекратяване на нишки на логическо ниво без загуба на данни

            if (S_SaveEmailAttachmentsBackgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            #endregion Прекратяване на нишки на логическо ниво без загуба на данни

            S_SaveEmailAttachmentsBackgroundWorker.ReportProgress(0);
            SelectedRecords = MailRecordEx.GetSelectedOutlookItems();

            if (SelectedRecords.Count > 0)
            {
                MailItem lnMi = SelectedRecords[0];
                e.Result = lnMi;
            }
        }

        private void S_SaveEmailAttachmentsBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Only 0 is reported here, which resets the progress bar at the start of each run.
            pbImport.Value = e.ProgressPercentage;
        }

        private void S_SaveEmailAttachmentsBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            cbxHistoryTypeSelector.Show();
            lblProcess.Hide();

            // Only a MessageEmail result continues. No attachments and no filter addresses leads
            // to the link form. A null AttachmentsDictionary makes the comparison false, so the
            // send controls are shown instead.
            if (e.Result is MessageEmail lMessageEmail)
            {
                if ((lMessageEmail.AttachmentsDictionary?.hasAttachments == 0) && (lMessageEmail.EmailAddressFilter.Count == 0))
                {
                    ShowEntityLinkForm();
                }
                else
                {
                    ShowWaitingControls();
                }
            }
        }

        /// <summary>
        /// Event-handler overload that runs the parameterless link sequence.
        /// </summary>
        private void ShowEntityLinkForm(object Sender, EventArgs e)
        {
            ShowEntityLinkForm();
        }

        private void chbOneAtachIfMultipleRecords_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void SendToActForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // CancelAsync only sets CancellationPending. Each DoWork checks it at fixed points, so
            // a save loop that has already started runs to its end.
            if (LoadPreviewBackgroundWorker.IsBusy)
            {
                LoadPreviewBackgroundWorker.CancelAsync();
            }

            if (BackgroundWorker1.IsBusy)
            {
                BackgroundWorker1.CancelAsync();
            }

            if (S_SaveEmailAttachmentsBackgroundWorker.IsBusy)
            {
                S_SaveEmailAttachmentsBackgroundWorker.CancelAsync();
            }
        }

        /// <summary>
        /// разделне на отзоваването от история с уточнение и без
        /// </summary>
        private void cbxHistoryTypeSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            HistoryType lhtSelRecElement = (HistoryType)cbxHistoryTypeSelector.SelectedItem;

            // The selected type's key is compared with one fixed key, and a null selection takes
            // the else branch. Since this fires on programmatic index changes too, the question
            // can appear while LoadHistoryTypeSelector runs.
            if (lhtSelRecElement?.Key() == "C3168511-E25C-4A43-B8E7-D8380F4DFE3A")
            {
                rtbDescriptionSubject.ReadOnly = false;
                tbDescriptionSubject.Visible = false;

                // When IsDescriptionSubject is already true, the rich text box is made editable
                // with no question, and its visibility is left as it is.
                if (!IsDescriptionSubject)
                {
                    if (ThisAddIn.ShowMessage(A4MLang.GetLabel("WithdrawnQuestion"), "INFO", MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
                    {
                        rtbDescriptionSubject.Text = A4MLang.GetLabel("WRequestA");

                        rtbDescriptionSubject.ReadOnly = false;
                        tbDescriptionSubject.Visible = false;
                        rtbDescriptionSubject.Visible = true;
                    }
                    else
                    {
                        // Declining reverts to the read-only state, the same as the else branch,
                        // so the plain text box is shown.
                        rtbDescriptionSubject.ReadOnly = true;
                        tbDescriptionSubject.Visible = true;
                        rtbDescriptionSubject.Visible = false;
                    }
                }
            }
            else
            {
                rtbDescriptionSubject.ReadOnly = true;
                tbDescriptionSubject.Visible = true;
                rtbDescriptionSubject.Visible = false;
            }
        }

        /// <summary>
        /// Switches straight to the editable rich text box with the WRequestA text, without the
        /// confirmation asked in cbxHistoryTypeSelector_SelectedIndexChanged.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            rtbDescriptionSubject.ReadOnly = false;
            tbDescriptionSubject.Visible = false;
            rtbDescriptionSubject.Text = A4MLang.GetLabel("WRequestA");

            rtbDescriptionSubject.ReadOnly = false;
            tbDescriptionSubject.Visible = false;
            rtbDescriptionSubject.Visible = true;
        }

        #endregion Events
    }
}
