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
        private ConfigurationItem _config;
        private List<AWAI.Framework.Classes.Field> _fields;
        private List<DBField> _dbFields;
        private EmailEngine _emailEngine;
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
        private TextEdit txtImapUserName => imapUserTextEdit;
        private LabelControl labelControl1;
        private TextEdit txtImapPassword => imapPasswordTextEdit;
        private LabelControl labelControl2;
        private TextEdit txtImapHost => imapHostTextEdit;
        private LabelControl labelControl3;
        private TextEdit txtSenderAddress => senderAddressTextEdit;
        private LabelControl labelControl4;
        private TextEdit txtSenderName => senderNameTextEdit;
        private LabelControl labelControl5;
        private SpinEdit spinImapPort => imapPortSpinEdit;
        private CheckEdit chkImapAuthentication => imapSecurityCheckEdit2;
        private CheckEdit chkImapSsl => imapSecurityCheckEdit1;
        private CheckEdit checkEdit1;
        private LabelControl labelControl6;
        private LabelControl labelControl7;
        private LabelControl labelControl8;
        private CheckEdit chkSmtpAuthentication => smtpSecurityCheckEdit2;
        private CheckEdit chkSmtpSsl => smtpSecurityCheckEdit1;
        private CheckEdit checkEdit2;
        private SpinEdit spinSmtpPort => smtpPortSpinEdit;
        private TextEdit txtSmtpPassword => smtpPasswordTextEdit;
        private LabelControl labelControl9;
        private LabelControl labelControl10;
        private TextEdit txtSmtpHost => smtpHostTextEdit;
        private LabelControl labelControl11;
        private TextEdit txtSmtpUserName => smtpUserTextEdit;
        private LabelControl labelControl12;
        private LabelControl labelControl13;
        private CheckEdit chkSaveToSentItems => smtpOptionCheckEdit;
        private SimpleButton simpleButton1;
        private SimpleButton simpleButton2;
        private SimpleButton simpleButton3;
        private ComboBoxEdit comboBoxEdit1;
        private LabelControl labelControl14;
        private SimpleButton simpleButton4;
        private HyperlinkLabelControl hyperlinkLabelControl1;
        private SpinEdit spinSmtpTimeout => smtpTimeoutSpinEdit;
        private LabelControl labelControl15;
        private HyperlinkLabelControl hyperlinkLabelControl2;
        private TabPage tabPage3;
        private SimpleButton simpleButton5;
        private ComboBoxEdit cboHistoryType => historyTypeComboBox;
        private LabelControl labelControl16;
        private SimpleButton simpleButton6;
        private TextEdit txtTestRecipient;
        private LabelControl labelControl17;
        private LabelControl labelControl18;
        private LabelControl labelControl19;
        private DevExpress.XtraEditors.ComboBoxEdit cboMailPreset => presetComboBox;
        private SimpleButton simpleButton7;
        private GroupControl groupControl2;
        private SimpleButton simpleButton8;
        private TextBox txtSignature => pathTextBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2 => providerTabControl;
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
        private System.Windows.Forms.RadioButton rbSmtp => smtpRadioButton;
        private System.Windows.Forms.RadioButton rbEws => googleRadioButton;
        private System.Windows.Forms.RadioButton rbOutlook => officeRadioButton;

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

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            xtraTabControl2.ShowTabHeader = DefaultBoolean.True;
            _oauthTokens = (OAuthTokens)(new OAuthManager().LoadTokens() ?? new OAuthTokens());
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
            cboHistoryType.Properties.Items.Clear();
            if (_config.Connection.ApiType == ApiType.Independent)
            {
                cboHistoryType.Properties.Items.AddRange(_kapi.GetHistoryTypes().ToArray());
            }
            else
            {
                cboHistoryType.Properties.Items.AddRange(_api.GetHistoryTypes().ToArray());
            }
        }

        private void LoadConfig()
        {
            try
            {
                _config.Load();
                ReloadMailSettingsFromPreset();
                txtSignature.Text = _config.DefaultTemplateFolder;
                cboMailPreset.Text = _config.MailPreset;
                txtSenderAddress.Text = _config.Email.SenderAddress;
                txtSenderName.Text = _config.Email.SenderName;
                chkSaveToSentItems.Checked = _config.Email.SaveToSentItems;
                spinSmtpTimeout.Value = _config.Email.Smtp.NumberOfConnections;
                SelectHistoryTypeFromGuid();
                mmBkU0Fpwi.Text = _config.FieldName;
                CfQkgMHaxJ.Text = _config.FieldValue;
                txtImapUserName.Text = _config.Email.Imap.UserName;
                txtImapHost.Text = _config.Email.Imap.Host;
                txtImapPassword.Text = new AESHelper().Decrypt(_config.Email.Imap.Password);
                spinImapPort.Value = _config.Email.Imap.Port;
                chkImapSsl.Checked = _config.Email.Imap.UseSsl;
                chkImapAuthentication.Checked = _config.Email.Imap.UseTLS;
                txtSmtpUserName.Text = _config.Email.Smtp.UserName;
                txtSmtpHost.Text = _config.Email.Smtp.Host;
                txtSmtpPassword.Text = new AESHelper().Decrypt(_config.Email.Smtp.Password);
                spinSmtpPort.Value = _config.Email.Smtp.Port;
                chkSmtpSsl.Checked = _config.Email.Smtp.UseSsl;
                chkSmtpAuthentication.Checked = _config.Email.Smtp.UseTLS;
                spinSmtpTimeout.Value = _config.Email.Smtp.NumberOfConnections;
                rbOutlook.Checked = _config.Email.EmailType == EmailTypeEnum.Outlook;
                rbEws.Checked = _config.Email.EmailType == EmailTypeEnum.EWS;
                rbSmtp.Checked = _config.Email.EmailType == EmailTypeEnum.Smtp;
            }
            catch (Exception x)
            {
                MessageBox.Show(x.ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void SelectHistoryTypeFromGuid()
        {
            if (_config.Connection.ApiType == ApiType.Independent)
            {
                foreach (KAPI.Classes.Histories.HistoryType entry in cboHistoryType.Properties.Items)
                {
                    if (entry.Name != _config.HistoryTypeName)
                    {
                        continue;
                    }
                    cboHistoryType.SelectedItem = entry;
                    return;
                }
            }
            else
            {
                foreach (AWAI.Framework.Classes.HistoryType.HistoryType entry in cboHistoryType.Properties.Items)
                {
                    if (entry.Name != _config.HistoryTypeName)
                    {
                        continue;
                    }
                    cboHistoryType.SelectedItem = entry;
                    return;
                }
            }
        }
    }
}
