/*
 * Shows a settings dialog for the mail-merge plugin, fills its controls from the stored
 * configuration and leaves all editing to the form's controls. The constructor only stores the two
 * API objects and the configuration item. The Load handler then prepares the OAuth tokens and
 * email engine, loads fields, fills the history-type list and finally copies configuration values
 * into the controls. The history-type list is filled from one of two APIs depending on the
 * configured connection type, and the same choice later decides how its items are cast when the
 * saved selection is restored.
 */
using AWAI.Framework;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using KAPI.Classes.Fields;
using LanraTro.Config;
using Mailmerge4Act.Merge;
using Mailmerge4Act.Plugin.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Mailmerge4Act.Plugin
{
    public partial class SettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        private readonly AWAIFramework _api;
        private readonly KAPIFramework _kapi;
        /// <summary>
        /// Shared configuration object that LoadConfig reloads and reads from, and that the
        /// history-type methods consult for the connection API type.
        /// </summary>
        private ConfigurationItem _config;
        private List<AWAI.Framework.Classes.Field> _fields;
        private List<DBField> _dbFields;
        private EmailEngine _emailEngine;
        /// <summary>
        /// Set in SettingsForm_Load; because a null result from the OAuth manager is replaced with
        /// a new empty instance, this field is not null once the form has loaded.
        /// </summary>
        private OAuthTokens _oauthTokens;
        private IContainer components;
        private DevExpress.XtraBars.FormAssistant formAssistant1;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private TabControl tabControl1;
        private TabPage tabPageEmail;
        private TabPage tabPageHistory;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageImap;
        private DevExpress.XtraTab.XtraTabPage xtraTabPageSmtp;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private LabelControl labelControl5;
        private CheckEdit checkEdit1;
        private LabelControl labelControl6;
        private LabelControl labelControl7;
        private LabelControl labelControl8;
        private CheckEdit checkEdit2;
        private LabelControl labelControl9;
        private LabelControl labelControl10;
        private LabelControl labelControl11;
        private LabelControl labelControl12;
        private LabelControl labelControl13;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButton2;
        private SimpleButton simpleButton3;
        private ComboBoxEdit comboBoxEdit1;
        private LabelControl labelControl14;
        private SimpleButton simpleButton4;
        private HyperlinkLabelControl hyperlinkLabelControl1;
        private LabelControl labelControl15;
        private HyperlinkLabelControl hyperlinkLabelControl2;
        private TabPage tabPage3;
        private SimpleButton simpleButton5;
        private LabelControl labelControl16;
        private SimpleButton simpleButton6;
        private TextEdit txtTestRecipient;
        private LabelControl labelControl17;
        private LabelControl labelControl18;
        private LabelControl labelControl19;
        private SimpleButton simpleButton7;
        private GroupControl groupControl2;
        private SimpleButton simpleButton8;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private SimpleButton simpleButton9;
        private System.Windows.Forms.Button button1;
        private SimpleButton simpleButton10;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private SimpleButton simpleButton11;
        private System.Windows.Forms.Button button2;
        private SimpleButton simpleButton12;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel2;
        private System.Windows.Forms.Label label3;

        /// <summary>
        /// The dependencies are stored before InitializeComponent, so they are already assigned by
        /// the time any designer-wired handler such as Load runs.
        /// </summary>
        public SettingsForm(AWAIFramework api, KAPIFramework kapi, ConfigurationItem config)
        {
            _api = api;
            _kapi = kapi;
            _config = config;
            InitializeComponent();
        }

        private void groupControl2_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// The order matters: LoadComboBoxes must run before LoadConfig, because
        /// SelectHistoryTypeFromGuid searches the combo box items and would find nothing to select
        /// in an empty list.
        /// </summary>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            providerTabControl.ShowTabHeader = DefaultBoolean.True;
            _oauthTokens = new OAuthManager().LoadConfig() ?? new OAuthTokens();
            _emailEngine = new EmailEngine();
            LoadFields();
            LoadComboBoxes();
            LoadConfig();
        }

        private void LoadComboBoxes()
        {
            LoadHistoryTypes();
        }

        private void LoadHistoryTypes()
        {
            // Clearing first means a repeated call replaces the list instead of appending a second
            // copy of every history type.
            historyTypeComboBox.Properties.Items.Clear();
            // The Independent connection type takes its history types from the KAPI framework;
            // every other type uses the AWAI framework. SelectHistoryTypeFromGuid makes the same
            // test, so the items it casts are the type added here.
            if (_config.Connection.ApiType == ApiType.Independent)
            {
                historyTypeComboBox.Properties.Items.AddRange(_kapi.GetHistoryTypes().ToArray());
            }
            else
            {
                historyTypeComboBox.Properties.Items.AddRange(_api.GetHistoryTypes().ToArray());
            }
        }

        private void LoadConfig()
        {
            try
            {
                // Reloads the configuration from its store before any control is filled, so the
                // dialog shows the saved values rather than whatever the in-memory object held.
                _config.Load();
                ReloadMailSettingsFromPreset();
                pathTextBox.Text = _config.DefaultTemplateFolder;
                presetComboBox.Text = _config.MailPreset;
                senderAddressTextEdit.Text = _config.Email.SenderAddress;
                senderNameTextEdit.Text = _config.Email.SenderName;
                smtpOptionCheckEdit.Checked = _config.Email.SaveToSentItems;
                smtpTimeoutSpinEdit.Value = _config.Email.Smtp.NumberOfConnections;
                SelectHistoryTypeFromGuid();
                fieldTypeComboBox.Text = _config.FieldName;
                fieldNameTextEdit.Text = _config.FieldValue;
                imapUserTextEdit.Text = _config.Email.Imap.UserName;
                imapHostTextEdit.Text = _config.Email.Imap.Host;
                // The IMAP and SMTP passwords are held encrypted in the configuration and
                // decrypted with AESHelper only to show them in the password editors.
                imapPasswordTextEdit.Text = new AESHelper().Decrypt(_config.Email.Imap.Password);
                imapPortSpinEdit.Value = _config.Email.Imap.Port;
                imapSecurityCheckEdit1.Checked = _config.Email.Imap.UseSsl;
                imapSecurityCheckEdit2.Checked = _config.Email.Imap.UseTLS;
                smtpUserTextEdit.Text = _config.Email.Smtp.UserName;
                smtpHostTextEdit.Text = _config.Email.Smtp.Host;
                smtpPasswordTextEdit.Text = new AESHelper().Decrypt(_config.Email.Smtp.Password);
                smtpPortSpinEdit.Value = _config.Email.Smtp.Port;
                smtpSecurityCheckEdit1.Checked = _config.Email.Smtp.UseSsl;
                smtpSecurityCheckEdit2.Checked = _config.Email.Smtp.UseTLS;
                smtpTimeoutSpinEdit.Value = _config.Email.Smtp.NumberOfConnections;
                // Each radio button compares against one enum value, so at most one of the three
                // ends up checked; any other EmailType value leaves all three unchecked.
                officeRadioButton.Checked = _config.Email.EmailType == EmailTypeEnum.Outlook;
                googleRadioButton.Checked = _config.Email.EmailType == EmailTypeEnum.EWS;
                smtpRadioButton.Checked = _config.Email.EmailType == EmailTypeEnum.Smtp;
            }
            catch (Exception x)
            {
                MessageBox.Show(x.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Despite the name, the match is made on the history type's Name against the configured
        /// HistoryTypeName. The first item with that name is selected, and if none matches, the
        /// current selection is left as it is.
        /// </summary>
        private void SelectHistoryTypeFromGuid()
        {
            if (_config.Connection.ApiType == ApiType.Independent)
            {
                // The foreach cast works only because LoadHistoryTypes filled the list from the
                // KAPI framework under the same Independent test; a list filled under a different
                // connection type would throw an invalid cast here.
                foreach (KAPI.Classes.Histories.HistoryType entry in historyTypeComboBox.Properties.Items)
                {
                    if (entry.Name != _config.HistoryTypeName)
                    {
                        continue;
                    }
                    historyTypeComboBox.SelectedItem = entry;
                    return;
                }
            }
            else
            {
                // Same search for the AWAI history type; returning right after the assignment
                // means that when several entries share a name, the earliest one in the list wins.
                foreach (AWAI.Framework.Classes.HistoryType.HistoryType entry in historyTypeComboBox.Properties.Items)
                {
                    if (entry.Name != _config.HistoryTypeName)
                    {
                        continue;
                    }
                    historyTypeComboBox.SelectedItem = entry;
                    return;
                }
            }
        }
    }
}
