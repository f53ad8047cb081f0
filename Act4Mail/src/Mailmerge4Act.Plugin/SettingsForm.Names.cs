using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using AWAI.Framework;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraWaitForm;
using KAPI.Classes.Fields;
using LanraTro.Config;
using LanraTro.Lang;
using Mailmerge4Act.Merge;

namespace Mailmerge4Act.Plugin
{
    /// <summary>The names the handler pieces use for the designer's controls and the EmailAndSMS piece's fields.</summary>
    public partial class SettingsForm
    {
        private TextEdit MlBCNO5v84 => imapHostTextEdit;
        private SpinEdit FXekkw4ROV => imapPortSpinEdit;
        private CheckEdit Csbkfv4mbl => imapSecurityCheckEdit1;
        private CheckEdit P55kdjJJFD => imapSecurityCheckEdit2;
        private CheckEdit JMvkb81MHd => imapSecurityCheckEdit3;
        private TextEdit BxNke3P1tn => imapUserTextEdit;
        private TextEdit MxDCcY4SwR => imapPasswordTextEdit;
        private TextEdit pP3kxMYuTW => smtpHostTextEdit;
        private SpinEdit SQCktCqnLd => smtpPortSpinEdit;
        private CheckEdit YykkmV3NBX => smtpSecurityCheckEdit1;
        private CheckEdit KBhkDZm9RJ => smtpSecurityCheckEdit2;
        private CheckEdit JfpkSZMdCi => smtpSecurityCheckEdit3;
        private TextEdit jijkWVlU8r => smtpUserTextEdit;
        private TextEdit o60klKSPvy => smtpPasswordTextEdit;
        private SpinEdit kMJk5BAu6p => smtpTimeoutSpinEdit;
        private TextEdit mjykRKqaML => senderAddressTextEdit;
        private TextEdit SZTksJgIU4 => senderNameTextEdit;
        private ComboBoxEdit iBNkjFCdLZ => presetComboBox;
        private CheckEdit iM0kIxShWv => smtpOptionCheckEdit;
        private TextBox ziekK4DHW3 => pathTextBox;
        private ComboBoxEdit mmBkU0Fpwi => fieldTypeComboBox;
        private TextEdit CfQkgMHaxJ => fieldNameTextEdit;
        private ComboBoxEdit vxSkEbA3OK => historyTypeComboBox;
        private TabControl ThCCyF5hsT => mainTabControl;
        private TabPage Ua5krYgKPB => historyTabPage;
        private TabPage tyrCofvMMp => fieldsTabPage;
        private RadioButton OvtdCts0fh => smtpRadioButton;
        private RadioButton faidR9pWjl => officeRadioButton;
        private RadioButton QJvdZuNJ88 => googleRadioButton;
        private XtraTabControl trgkyYjc5A => providerTabControl;
        private XtraTabPage E2ikocvKKh => smtpTabPage;
        private XtraTabPage jdgk4eOaZ8 => officeTabPage;
        private XtraTabPage DdIkupSMCn => googleTabPage;
        private ProgressPanel ISCkNyG3xj => officeProgressPanel;
        private Button fAAkVeAmZK => cancelOfficeAuthButton;
        private ProgressPanel gh2dhV7Oui => googleProgressPanel;
        private Button S8JkzbSeTN => cancelGoogleAuthButton;
        private IContainer wGtCU4GIxX => components;
        private EmailEngine NgGCTk1CmU { get => _emailEngine; set => _emailEngine = value; }
        private OAuthTokens RM8C8gVuxA { get => _oauthTokens; set => _oauthTokens = value; }
        private ConfigurationItem gCqCv1lu0b => _config;
        private AWAIFramework uFdCEk5Wsd => _api;
        private KAPIFramework LERCiReLN5 => _kapi;
        private List<AWAI.Framework.Classes.Field> d4cCgl9J0Z { get => _fields; set => _fields = value; }
        private List<DBField> UttCPMts7g { get => _dbFields; set => _dbFields = value; }
    }

    /// <summary>The settings form's texts by short name: 009's Strings texts.</summary>
    public static class MyRes
    {
        public class Texts
        {
            public string ImapConnectionFailed => Strings.SettingsForm_btnTestImap_Click_Unable_to_connect_to_IMAP_server__Please_check_the_server_address__port__and_encryption_settings_;
            public string ImapAuthenticationFailed => Strings.SettingsForm_btnTestImap_Click_Unable_to_log_in_to_IMAP_server__Please_check_your_username_and_password_;
            public string SmtpConnectionFailed => Strings.SettingsForm_btnTestSMTPSettings_Click_Unable_to_connect_to_SMTP_server__Please_check_the_server_address__port__and_encryption_settings_;
            public string SmtpAuthenticationFailed => Strings.SettingsForm_btnTestSMTPSettings_Click_Unable_to_log_in_to_SMTP_server__Please_check_your_username_and_password_;
            public string ConnectionEstablished => Strings.SettingsForm_btnTestSMTPSettings_Click_Test_successful_;
            public string ErrorWhileTestingEmailSettings => "Error while testing the e-mail settings: {0}";
            public string InformationSavedSuccessfully => "Information saved successfully.";
            public string DoYouWishToSaveSMTPPreset => Strings.SettingsForm_btnSaveSMTPSettings_Click_Do_you_wish_to_save_your_current_SMTP_and_IMAP_settings_as_a_preset_;
            public string DoYouWishToCreateNewSMTPPreset => Strings.SettingsForm_btnAddNewPreset_Click_Do_you_wish_to_clear_your_current_SMTP_settings_fields_in_order_to_enter_new_server_information_;
        }

        public class With
        {
            internal object[] Args = new object[0];
            public With Parameter(params object[] args) { Args = args; return this; }
        }

        public static string Get(Func<Texts, string> text, Func<With, With> with = null) => string.Format(text(new Texts()), (with?.Invoke(new With()) ?? new With()).Args);
    }

    public static class Global
    {
        public static string AssemblyTitle => Strings.CAPTION_LanraTro;
    }

    public static class Util
    {
        public static string GetMainFormTitle() => Strings.CAPTION_LanraTro;
        public static string GetHistoryTypeName(AWAI.Framework.Classes.HistoryType.HistoryType type) => type?.Name;
        public static string GetHistoryTypeName(KAPI.Classes.Histories.HistoryType type) => type?.Name;
    }

    public static class ClassAPI
    {
        public static void Open(string url) => System.Diagnostics.Process.Start(url);
    }
}

namespace Act4Mail.Properties
{
    /// <summary>The prerequisite messages (009 Strings).</summary>
    public static class Resource
    {
        public static string ValidationCaptionHistoryType => Strings.SettingsForm_PreReqPassed_Please_select_or_create_a_valid_history_type_before_saving_;
        public static string ValidationCaptionSpecifyField => Strings.SettingsForm_PreReqPassed_Please_select_or_create_a_valid_permission_field_before_saving_;
        public static string ValidationCaptionTagField => Strings.SettingsForm_PreReqPassed_Please_enter_a_value_in_the_Contact_Exclusion_section_which_will_be_used_to_exlude_Contacts_in_your_email_merges_;
    }
}

namespace Act4CASL.Shared.Config
{
    /// <summary>Pages of the opt-in site, below WebServiceConstants.BaseURL (the sources keep no values).</summary>
    public static class WebServiceURLConstants
    {
        public const string GetGoogleSenderURL = "GoogleSender", AcoountType = "AccountType";
    }
}
