using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraRichEdit;
using DevExpress.XtraWizard;
using Mailmerge4Act.Merge;

namespace OptinManagerWeb.Forms
{
    /// <summary>The wizard's layout, the controls and state SendEmailWizard.cs does not declare, and the helpers the send uses.</summary>
    public partial class SendEmailWizard
    {
        // state and controls of the send and the pages that SendEmailWizard.cs does not declare
        bool isAfterFirstEmail;
        List<string> emlFiles;
        List<Guid> failedToSendIDs;
        TextEdit txtSendTo, txtCcSendTo, txtAttachment;
        CheckEdit chkMultiSendTo, chkCcMultiSendTo, ckAttachDoc;
        LabelControl lblLoadingRecords, lblLoadingConfirm, lblRecordCount, lblConfirmCaption, lblSourceCaption;

        static Mailmerge4Act.Plugin.Logger CreateLogger() => Mailmerge4Act.Plugin.Logger.GetInstance;

        void RegenConnectionType()
        {
            if (awaiFramework != null && !awaiFramework.IsLoggedIn) awaiFramework.LogIn();
        }

        void SetupEmail2Word(MailMergeHelper docServer) => docServer.DeleteAndCopyIfDone();

        void KillLingeringWordProcess()
        {
            foreach (var word in Process.GetProcessesByName("WINWORD"))
                if (word.MainWindowHandle == IntPtr.Zero) word.Kill();
        }

        static void Lay(Control page, params Control[] controls)
        {
            var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            flow.Controls.AddRange(controls);
            page.Controls.Add(flow);
        }

        static T Sized<T>(T control, int width, int height = 0) where T : Control
        {
            control.Width = width;
            if (height > 0) control.Height = height;
            return control;
        }

        void InitializeComponent()
        {
            components = new Container();
            wizardControl = new WizardControl();
            welcomeWizardPage = new WelcomeWizardPage { Text = "Merge to e-mail" };
            completionWizardPage = new CompletionWizardPage { Text = "Done" };
            wizardPage1 = new WizardPage(); wizardPage2 = wizardPageListSelection = new WizardPage(); wizardPage3 = new WizardPage();
            wizardPage4 = new WizardPage(); wizardPage5 = new WizardPage(); wizardPage6 = new WizardPage(); wizardPage7 = new WizardPage();
            wizardPage8 = new WizardPage(); wizardPage9 = new WizardPage(); wizardPage10 = new WizardPage();

            // source
            lblSourceCaption = new LabelControl { Text = "Send the e-mail to:", AutoSize = true };
            radioButton1 = new RadioButton { Text = "All contacts", Checked = true, AutoSize = true };
            radioButton2 = new RadioButton { Text = "Contacts chosen from a list", AutoSize = true };
            radioButton3 = new RadioButton { Text = "A group", AutoSize = true };
            comboBoxEdit1 = Sized(new ComboBoxEdit(), 300);
            labelControl1 = new LabelControl { Text = "Loading groups...", Enabled = false, AutoSize = true };
            Lay(wizardPage1, lblSourceCaption, radioButton1, radioButton2, radioButton3, comboBoxEdit1, labelControl1);

            // list
            textEdit1 = Sized(new TextEdit(), 300);
            simpleButton1 = new SimpleButton { Text = "Search" };
            lblLoadingRecords = new LabelControl { Text = "Loading...", Visible = false, AutoSize = true };
            gridControl2 = Sized(new GridControl { MainView = gridView2 = new GridView() }, 560, 140);
            simpleButton2 = new SimpleButton { Text = "Add" }; simpleButton3 = new SimpleButton { Text = "Remove" };
            simpleButton4 = new SimpleButton { Text = "Add all" }; simpleButton5 = new SimpleButton { Text = "Remove all" };
            simpleButton6 = new SimpleButton { Text = "< Previous" }; simpleButton7 = new SimpleButton { Text = "Next >" };
            gridControl1 = Sized(new GridControl { MainView = gridView1 = new GridView() }, 560, 140);
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { simpleButton2, simpleButton3, simpleButton4, simpleButton5, simpleButton6, simpleButton7 });
            Lay(wizardPage2, textEdit1, simpleButton1, lblLoadingRecords, gridControl2, buttons, gridControl1);

            // confirm
            lblConfirmCaption = new LabelControl { AutoSize = true };
            lblLoadingConfirm = new LabelControl { Text = "Loading...", Visible = false, AutoSize = true };
            gridControl3 = Sized(new GridControl { MainView = gridView3 = new GridView() }, 560, 200);
            lblRecordCount = new LabelControl { AutoSize = true };
            Lay(wizardPage3, lblConfirmCaption, lblLoadingConfirm, gridControl3, lblRecordCount);

            // message: to, cc, subject
            groupControl2 = Sized(new GroupControl { Text = "Also send to" }, 560, 110);
            txtSendTo = Sized(new TextEdit(), 300); txtCcSendTo = Sized(new TextEdit(), 300);
            chkMultiSendTo = new CheckEdit { Text = "To: only with the first e-mail", AutoSize = true };
            chkCcMultiSendTo = new CheckEdit { Text = "Cc: only with the first e-mail", AutoSize = true };
            Lay(groupControl2, txtSendTo, chkMultiSendTo, txtCcSendTo, chkCcMultiSendTo);
            txtSubject = textEdit3 = Sized(new TextEdit(), 400);
            simpleButton9 = new SimpleButton { Text = "Insert field", AutoSize = true };
            Lay(wizardPage6, groupControl2, new LabelControl { Text = "Subject:" }, txtSubject, simpleButton9);

            // reply-to and batches
            ckReplyTo = checkEdit5 = new CheckEdit { Text = "Reply to another address", AutoSize = true };
            txtReplyTo = textEdit6 = Sized(new TextEdit { Enabled = false }, 300);
            ckbSendInBatches = checkEdit6 = new CheckEdit { Text = "Send in batches", AutoSize = true };
            groupSendInBatches = groupControl3 = Sized(new GroupControl { Text = "Batches", Enabled = false }, 400, 110);
            spinEdit1 = new SpinEdit { Minimum = 1, Maximum = 10000, Value = 50 };
            spinEdit2 = new SpinEdit { Maximum = 3600, Value = 60 };
            Lay(groupControl3, new LabelControl { Text = "E-mails per batch:" }, spinEdit1, new LabelControl { Text = "Seconds between batches:" }, spinEdit2);
            Lay(wizardPage7, ckReplyTo, txtReplyTo, ckbSendInBatches, groupControl3);

            // attachments
            ckAttachDoc = new CheckEdit { Text = "Attach the merged document", AutoSize = true };
            txtAttachment = Sized(new TextEdit(), 400);
            listBoxControl = new ListBoxControl();
            Lay(wizardPage8, ckAttachDoc, new LabelControl { Text = "Attachment:" }, txtAttachment);

            // stationery body
            richEditControl = new RichEditControl { Dock = DockStyle.Fill };
            wizardPage9.Controls.Add(richEditControl);

            // history
            checkEdit7 = new CheckEdit { Text = "Record a history for each contact", Checked = true, AutoSize = true };
            comboBoxEdit2 = Sized(new ComboBoxEdit { DropDownStyle = ComboBoxStyle.DropDownList }, 300);
            comboBoxEdit2.Properties.Items.AddRange(new object[] { "Regarding only", "Regarding and the text below", "Regarding and message", "Regarding, message and attachments" });
            comboBoxEdit2.SelectedIndex = 2;
            memoEdit2 = Sized(new MemoEdit(), 400, 100);
            Lay(wizardPage10, checkEdit7, comboBoxEdit2, memoEdit2);

            // send later, output file
            ckSendLater = checkEdit1 = new CheckEdit { Text = "Send later", AutoSize = true };
            panelSendLater = panel3 = new Panel { Enabled = false, Height = 30 };
            dateEdit = new DateEdit(); timeEdit = new TimeEdit { Left = 210 };
            panel3.Controls.AddRange(new Control[] { dateEdit, timeEdit });
            panel2 = new Panel { Height = 30, Width = 560 };
            txtFilePath = textEdit2 = Sized(new TextEdit(), 400);
            simpleButton8 = new SimpleButton { Text = "Browse...", Left = 410 };
            panel2.Controls.AddRange(new Control[] { textEdit2, simpleButton8 });
            panel2.Visible = false;
            Lay(wizardPage5, ckSendLater, panelSendLater, panel2);

            // send and log
            marqueeProgressBarControl = Sized(new MarqueeProgressBarControl(), 560);
            memoEdit1 = Sized(new MemoEdit { ReadOnly = true }, 560, 260);
            Lay(wizardPage4, marqueeProgressBarControl, memoEdit1);

            wizardControl.Pages.AddRange(new WizardPage[] { welcomeWizardPage, wizardPage1, wizardPage2, wizardPage3, wizardPage6, wizardPage7,
                wizardPage8, wizardPage9, wizardPage10, wizardPage5, wizardPage4, completionWizardPage });
            wizardControl.SelectedPageChanging += wizardControl1_SelectedPageChanging;
            wizardControl.SelectedPageChanged += wizardControl1_SelectedPageChanged;
            wizardControl.CancelClick += wizardControl1_CancelClick;
            wizardPage1.Click += wizardPage1_Click;
            radioButton1.CheckedChanged += ContactSelection_CheckedChanged;
            radioButton2.CheckedChanged += ContactSelection_CheckedChanged;
            radioButton3.CheckedChanged += radioButton3_CheckedChanged;
            simpleButton1.Click += SearchButton_Click;
            textEdit1.KeyPress += tbFilter_KeyPress;
            simpleButton2.Click += btnAdd_Click;
            simpleButton3.Click += btnRemove_Click;
            simpleButton4.Click += BtnAddAll_Click;
            simpleButton5.Click += BtnRemoveAll_Click;
            simpleButton6.Click += btnPrevPageSource_Click;
            simpleButton7.Click += btnNextPageSource_Click;
            simpleButton8.Click += BtnBrowse_Click;
            simpleButton9.Click += BtnInsertFieldToSubject_Click;
            ckSendLater.CheckedChanged += RbSendLater_CheckedChanged;
            ckReplyTo.CheckedChanged += CkReplyTo_CheckedChanged;
            ckbSendInBatches.CheckedChanged += CkbSendInBatches_CheckedChanged;

            Text = "Merge to e-mail";
            ClientSize = new Size(600, 480);
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(wizardControl);
            Load += SendEmailWizard_Load;
            FormClosing += SendEmailWizard_FormClosing;
        }
    }
}
