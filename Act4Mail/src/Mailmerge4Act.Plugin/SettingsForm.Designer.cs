namespace Mailmerge4Act.Plugin

{
    public partial class SettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.formAssistant = new DevExpress.XtraBars.FormAssistant();
            this.ribbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.fieldGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.createFieldButton = new DevExpress.XtraEditors.SimpleButton();
            this.fieldNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.fieldDescriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.fieldNameLabel = new DevExpress.XtraEditors.LabelControl();
            this.fieldTypeLabel = new DevExpress.XtraEditors.LabelControl();
            this.fieldTypeComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.saveButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.fieldsTabPage = new System.Windows.Forms.TabPage();
            this.pathGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.browseButton = new DevExpress.XtraEditors.SimpleButton();
            this.pathTextBox = new System.Windows.Forms.TextBox();
            this.pathLabel = new System.Windows.Forms.Label();
            this.accountTabPage = new System.Windows.Forms.TabPage();
            this.accountHintLabel = new System.Windows.Forms.Label();
            this.providerTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.smtpTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.serverTabControl = new DevExpress.XtraTab.XtraTabControl();
            this.smtpServerTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.addPresetButton = new DevExpress.XtraEditors.SimpleButton();
            this.smtpHelpLink = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.testSmtpButton = new DevExpress.XtraEditors.SimpleButton();
            this.smtpPortLabel = new DevExpress.XtraEditors.LabelControl();
            this.smtpSecurityCheckEdit3 = new DevExpress.XtraEditors.CheckEdit();
            this.smtpSecurityCheckEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.smtpSecurityCheckEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.smtpTimeoutSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.smtpPortSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.smtpPasswordTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.smtpTimeoutLabel = new DevExpress.XtraEditors.LabelControl();
            this.smtpSecurityLabel = new DevExpress.XtraEditors.LabelControl();
            this.smtpPasswordLabel = new DevExpress.XtraEditors.LabelControl();
            this.smtpUserTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.smtpUserLabel = new DevExpress.XtraEditors.LabelControl();
            this.smtpHostTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.smtpHostLabel = new DevExpress.XtraEditors.LabelControl();
            this.imapServerTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.testImapButton = new DevExpress.XtraEditors.SimpleButton();
            this.imapInfoLabel = new DevExpress.XtraEditors.LabelControl();
            this.imapSecurityCheckEdit3 = new DevExpress.XtraEditors.CheckEdit();
            this.imapSecurityCheckEdit2 = new DevExpress.XtraEditors.CheckEdit();
            this.imapSecurityCheckEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.imapPortSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.imapPasswordTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.imapSecurityLabel = new DevExpress.XtraEditors.LabelControl();
            this.imapPortLabel = new DevExpress.XtraEditors.LabelControl();
            this.imapPasswordLabel = new DevExpress.XtraEditors.LabelControl();
            this.imapUserTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.imapUserLabel = new DevExpress.XtraEditors.LabelControl();
            this.imapHostTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.imapHostLabel = new DevExpress.XtraEditors.LabelControl();
            this.presetComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.presetLabel = new DevExpress.XtraEditors.LabelControl();
            this.smtpOptionCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.saveSmtpButton = new DevExpress.XtraEditors.SimpleButton();
            this.deletePresetButton = new DevExpress.XtraEditors.SimpleButton();
            this.smtpInfoLink = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.officeTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.testOfficeButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelOfficeAuthButton = new System.Windows.Forms.Button();
            this.authOfficeButton = new DevExpress.XtraEditors.SimpleButton();
            this.officeProgressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.googleTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.testGoogleButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelGoogleAuthButton = new System.Windows.Forms.Button();
            this.authGoogleButton = new DevExpress.XtraEditors.SimpleButton();
            this.googleProgressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.accountInfoLabel = new System.Windows.Forms.Label();
            this.googleRadioButton = new System.Windows.Forms.RadioButton();
            this.officeRadioButton = new System.Windows.Forms.RadioButton();
            this.smtpRadioButton = new System.Windows.Forms.RadioButton();
            this.senderNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.senderNameLabel = new DevExpress.XtraEditors.LabelControl();
            this.senderAddressTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.senderAddressLabel = new DevExpress.XtraEditors.LabelControl();
            this.historyTabPage = new System.Windows.Forms.TabPage();
            this.createHistoryTypeButton = new DevExpress.XtraEditors.SimpleButton();
            this.historyTypeComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.historyTypeLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldGroupControl)).BeginInit();
            this.fieldGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldTypeComboBox.Properties)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.fieldsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pathGroupControl)).BeginInit();
            this.pathGroupControl.SuspendLayout();
            this.accountTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.providerTabControl)).BeginInit();
            this.providerTabControl.SuspendLayout();
            this.smtpTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serverTabControl)).BeginInit();
            this.serverTabControl.SuspendLayout();
            this.smtpServerTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smtpSecurityCheckEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpSecurityCheckEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpSecurityCheckEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpTimeoutSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpPortSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpPasswordTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpUserTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpHostTextEdit.Properties)).BeginInit();
            this.imapServerTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imapSecurityCheckEdit3.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imapSecurityCheckEdit2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imapSecurityCheckEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imapPortSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imapPasswordTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imapUserTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imapHostTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.presetComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpOptionCheckEdit.Properties)).BeginInit();
            this.officeTabPage.SuspendLayout();
            this.googleTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.senderNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.senderAddressTextEdit.Properties)).BeginInit();
            this.historyTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.historyTypeComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonPage
            // 
            this.ribbonPage.Name = "ribbonPage";
            this.ribbonPage.Text = "ribbonPage";
            // 
            // ribbonControl
            // 
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.ribbonControl.SearchEditItem});
            this.ribbonControl.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl.MaxItemId = 1;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.OptionsPageCategories.ShowCaptions = false;
            this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.MacOffice;
            this.ribbonControl.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Hide;
            this.ribbonControl.ShowQatLocationSelector = false;
            this.ribbonControl.ShowToolbarCustomizeItem = false;
            this.ribbonControl.Size = new System.Drawing.Size(696, 32);
            this.ribbonControl.Toolbar.ShowCustomizeItem = false;
            // 
            // fieldGroupControl
            // 
            this.fieldGroupControl.Controls.Add(this.createFieldButton);
            this.fieldGroupControl.Controls.Add(this.fieldNameTextEdit);
            this.fieldGroupControl.Controls.Add(this.fieldDescriptionLabel);
            this.fieldGroupControl.Controls.Add(this.fieldNameLabel);
            this.fieldGroupControl.Controls.Add(this.fieldTypeLabel);
            this.fieldGroupControl.Controls.Add(this.fieldTypeComboBox);
            this.fieldGroupControl.Location = new System.Drawing.Point(8, 79);
            this.fieldGroupControl.Name = "fieldGroupControl";
            this.fieldGroupControl.Size = new System.Drawing.Size(650, 182);
            this.fieldGroupControl.TabIndex = 1;
            // 
            // createFieldButton
            // 
            this.createFieldButton.Location = new System.Drawing.Point(268, 97);
            this.createFieldButton.Name = "createFieldButton";
            this.createFieldButton.Size = new System.Drawing.Size(151, 23);
            this.createFieldButton.TabIndex = 11;
            this.createFieldButton.Click += new System.EventHandler(this.btnCreateField_Click);
            // 
            // fieldNameTextEdit
            // 
            this.fieldNameTextEdit.Location = new System.Drawing.Point(8, 149);
            this.fieldNameTextEdit.MenuManager = this.ribbonControl;
            this.fieldNameTextEdit.Name = "fieldNameTextEdit";
            this.fieldNameTextEdit.Size = new System.Drawing.Size(254, 20);
            this.fieldNameTextEdit.TabIndex = 10;
            // 
            // fieldDescriptionLabel
            // 
            this.fieldDescriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.fieldDescriptionLabel.Location = new System.Drawing.Point(8, 32);
            this.fieldDescriptionLabel.Name = "fieldDescriptionLabel";
            this.fieldDescriptionLabel.Size = new System.Drawing.Size(637, 39);
            this.fieldDescriptionLabel.TabIndex = 9;
            this.fieldDescriptionLabel.Text = resources.GetString("fieldDescriptionLabel.Text");
            // 
            // fieldNameLabel
            // 
            this.fieldNameLabel.Location = new System.Drawing.Point(8, 130);
            this.fieldNameLabel.Name = "fieldNameLabel";
            this.fieldNameLabel.Size = new System.Drawing.Size(26, 13);
            this.fieldNameLabel.TabIndex = 7;
            this.fieldNameLabel.Text = "Scopes";
            // 
            // fieldTypeLabel
            // 
            this.fieldTypeLabel.Location = new System.Drawing.Point(8, 82);
            this.fieldTypeLabel.Name = "fieldTypeLabel";
            this.fieldTypeLabel.Size = new System.Drawing.Size(52, 13);
            this.fieldTypeLabel.TabIndex = 8;
            this.fieldTypeLabel.Text = "Advanced";
            // 
            // fieldTypeComboBox
            // 
            this.fieldTypeComboBox.Location = new System.Drawing.Point(8, 99);
            this.fieldTypeComboBox.MenuManager = this.ribbonControl;
            this.fieldTypeComboBox.Name = "fieldTypeComboBox";
            this.fieldTypeComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.fieldTypeComboBox.Properties.Sorted = true;
            this.fieldTypeComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.fieldTypeComboBox.Size = new System.Drawing.Size(254, 20);
            this.fieldTypeComboBox.TabIndex = 6;
            // 
            // saveButton
            // 
            this.saveButton.Location = new System.Drawing.Point(528, 599);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(75, 23);
            this.saveButton.TabIndex = 9;
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(609, 599);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 10;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.fieldsTabPage);
            this.mainTabControl.Controls.Add(this.accountTabPage);
            this.mainTabControl.Controls.Add(this.historyTabPage);
            this.mainTabControl.Location = new System.Drawing.Point(12, 33);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Size = new System.Drawing.Size(670, 560);
            this.mainTabControl.TabIndex = 5;
            // 
            // fieldsTabPage
            // 
            this.fieldsTabPage.AutoScroll = true;
            this.fieldsTabPage.BackColor = System.Drawing.SystemColors.Window;
            this.fieldsTabPage.Controls.Add(this.pathGroupControl);
            this.fieldsTabPage.Controls.Add(this.fieldGroupControl);
            this.fieldsTabPage.Location = new System.Drawing.Point(4, 22);
            this.fieldsTabPage.Name = "fieldsTabPage";
            this.fieldsTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.fieldsTabPage.Size = new System.Drawing.Size(662, 534);
            this.fieldsTabPage.TabIndex = 0;
            this.fieldsTabPage.Text = "Diagnostics & Tracking";
            // 
            // pathGroupControl
            // 
            this.pathGroupControl.Controls.Add(this.browseButton);
            this.pathGroupControl.Controls.Add(this.pathTextBox);
            this.pathGroupControl.Controls.Add(this.pathLabel);
            this.pathGroupControl.Location = new System.Drawing.Point(9, 3);
            this.pathGroupControl.Name = "pathGroupControl";
            this.pathGroupControl.Size = new System.Drawing.Size(650, 70);
            this.pathGroupControl.TabIndex = 2;
            // 
            // browseButton
            // 
            this.browseButton.Location = new System.Drawing.Point(465, 31);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new System.Drawing.Size(39, 23);
            this.browseButton.TabIndex = 2;
            this.browseButton.Text = "...";
            this.browseButton.Click += new System.EventHandler(this.BtnBrowse_Click);
            // 
            // pathTextBox
            // 
            this.pathTextBox.Location = new System.Drawing.Point(134, 33);
            this.pathTextBox.Name = "pathTextBox";
            this.pathTextBox.Size = new System.Drawing.Size(325, 21);
            this.pathTextBox.TabIndex = 1;
            // 
            // pathLabel
            // 
            this.pathLabel.AutoSize = true;
            this.pathLabel.Location = new System.Drawing.Point(10, 36);
            this.pathLabel.Name = "pathLabel";
            this.pathLabel.Size = new System.Drawing.Size(118, 13);
            this.pathLabel.TabIndex = 0;
            this.pathLabel.Text = "O365 Messages Synced:";
            // 
            // accountTabPage
            // 
            this.accountTabPage.BackColor = System.Drawing.SystemColors.Window;
            this.accountTabPage.Controls.Add(this.accountHintLabel);
            this.accountTabPage.Controls.Add(this.providerTabControl);
            this.accountTabPage.Controls.Add(this.accountInfoLabel);
            this.accountTabPage.Controls.Add(this.googleRadioButton);
            this.accountTabPage.Controls.Add(this.officeRadioButton);
            this.accountTabPage.Controls.Add(this.smtpRadioButton);
            this.accountTabPage.Controls.Add(this.senderNameTextEdit);
            this.accountTabPage.Controls.Add(this.senderNameLabel);
            this.accountTabPage.Controls.Add(this.senderAddressTextEdit);
            this.accountTabPage.Controls.Add(this.senderAddressLabel);
            this.accountTabPage.Location = new System.Drawing.Point(4, 22);
            this.accountTabPage.Name = "accountTabPage";
            this.accountTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.accountTabPage.Size = new System.Drawing.Size(662, 534);
            this.accountTabPage.TabIndex = 2;
            this.accountTabPage.Text = "Backup on Microsoft Cloud";
            // 
            // accountHintLabel
            // 
            this.accountHintLabel.AutoSize = true;
            this.accountHintLabel.Location = new System.Drawing.Point(23, 75);
            this.accountHintLabel.Name = "accountHintLabel";
            this.accountHintLabel.Size = new System.Drawing.Size(227, 13);
            this.accountHintLabel.TabIndex = 244;
            this.accountHintLabel.Text = "Content replacements for variables are possible.";
            // 
            // providerTabControl
            // 
            this.providerTabControl.Appearance.BackColor = System.Drawing.SystemColors.Window;
            this.providerTabControl.Appearance.Options.UseBackColor = true;
            this.providerTabControl.Location = new System.Drawing.Point(15, 117);
            this.providerTabControl.Name = "providerTabControl";
            this.providerTabControl.SelectedTabPage = this.smtpTabPage;
            this.providerTabControl.Size = new System.Drawing.Size(620, 414);
            this.providerTabControl.TabIndex = 246;
            this.providerTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.smtpTabPage,
            this.officeTabPage,
            this.googleTabPage});
            // 
            // smtpTabPage
            // 
            this.smtpTabPage.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Window;
            this.smtpTabPage.Appearance.PageClient.Options.UseBackColor = true;
            this.smtpTabPage.Controls.Add(this.serverTabControl);
            this.smtpTabPage.Controls.Add(this.presetComboBox);
            this.smtpTabPage.Controls.Add(this.presetLabel);
            this.smtpTabPage.Controls.Add(this.smtpOptionCheckEdit);
            this.smtpTabPage.Controls.Add(this.saveSmtpButton);
            this.smtpTabPage.Controls.Add(this.deletePresetButton);
            this.smtpTabPage.Controls.Add(this.smtpInfoLink);
            this.smtpTabPage.Name = "smtpTabPage";
            this.smtpTabPage.Size = new System.Drawing.Size(618, 389);
            this.smtpTabPage.Text = "O365 Connector";
            // 
            // serverTabControl
            // 
            this.serverTabControl.Location = new System.Drawing.Point(23, 74);
            this.serverTabControl.Name = "serverTabControl";
            this.serverTabControl.SelectedTabPage = this.smtpServerTabPage;
            this.serverTabControl.Size = new System.Drawing.Size(538, 276);
            this.serverTabControl.TabIndex = 0;
            this.serverTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.smtpServerTabPage,
            this.imapServerTabPage});
            // 
            // smtpServerTabPage
            // 
            this.smtpServerTabPage.Appearance.PageClient.BackColor = System.Drawing.Color.White;
            this.smtpServerTabPage.Appearance.PageClient.Options.UseBackColor = true;
            this.smtpServerTabPage.Controls.Add(this.addPresetButton);
            this.smtpServerTabPage.Controls.Add(this.smtpHelpLink);
            this.smtpServerTabPage.Controls.Add(this.testSmtpButton);
            this.smtpServerTabPage.Controls.Add(this.smtpPortLabel);
            this.smtpServerTabPage.Controls.Add(this.smtpSecurityCheckEdit3);
            this.smtpServerTabPage.Controls.Add(this.smtpSecurityCheckEdit2);
            this.smtpServerTabPage.Controls.Add(this.smtpSecurityCheckEdit1);
            this.smtpServerTabPage.Controls.Add(this.smtpTimeoutSpinEdit);
            this.smtpServerTabPage.Controls.Add(this.smtpPortSpinEdit);
            this.smtpServerTabPage.Controls.Add(this.smtpPasswordTextEdit);
            this.smtpServerTabPage.Controls.Add(this.smtpTimeoutLabel);
            this.smtpServerTabPage.Controls.Add(this.smtpSecurityLabel);
            this.smtpServerTabPage.Controls.Add(this.smtpPasswordLabel);
            this.smtpServerTabPage.Controls.Add(this.smtpUserTextEdit);
            this.smtpServerTabPage.Controls.Add(this.smtpUserLabel);
            this.smtpServerTabPage.Controls.Add(this.smtpHostTextEdit);
            this.smtpServerTabPage.Controls.Add(this.smtpHostLabel);
            this.smtpServerTabPage.Name = "smtpServerTabPage";
            this.smtpServerTabPage.Size = new System.Drawing.Size(536, 251);
            this.smtpServerTabPage.Text = "O365 Connector";
            // 
            // addPresetButton
            // 
            this.addPresetButton.Location = new System.Drawing.Point(376, 41);
            this.addPresetButton.Name = "addPresetButton";
            this.addPresetButton.Size = new System.Drawing.Size(152, 23);
            this.addPresetButton.TabIndex = 18;
            this.addPresetButton.Click += new System.EventHandler(this.btnAddNewPreset_Click);
            // 
            // smtpHelpLink
            // 
            this.smtpHelpLink.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;
            this.smtpHelpLink.Location = new System.Drawing.Point(243, 202);
            this.smtpHelpLink.Name = "smtpHelpLink";
            this.smtpHelpLink.Size = new System.Drawing.Size(5, 13);
            this.smtpHelpLink.TabIndex = 17;
            this.smtpHelpLink.Text = "?";
            this.smtpHelpLink.ToolTip = resources.GetString("smtpHelpLink.ToolTip");
            this.smtpHelpLink.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Hand;
            // 
            // testSmtpButton
            // 
            this.testSmtpButton.Location = new System.Drawing.Point(376, 13);
            this.testSmtpButton.Name = "testSmtpButton";
            this.testSmtpButton.Size = new System.Drawing.Size(153, 23);
            this.testSmtpButton.TabIndex = 16;
            this.testSmtpButton.Text = "Test address";
            this.testSmtpButton.Click += new System.EventHandler(this.btnTestSMTPSettings_Click);
            // 
            // smtpPortLabel
            // 
            this.smtpPortLabel.Location = new System.Drawing.Point(19, 96);
            this.smtpPortLabel.Name = "smtpPortLabel";
            this.smtpPortLabel.Size = new System.Drawing.Size(20, 13);
            this.smtpPortLabel.TabIndex = 15;
            this.smtpPortLabel.Text = "UID:";
            // 
            // smtpSecurityCheckEdit3
            // 
            this.smtpSecurityCheckEdit3.Location = new System.Drawing.Point(137, 169);
            this.smtpSecurityCheckEdit3.Name = "smtpSecurityCheckEdit3";
            this.smtpSecurityCheckEdit3.Properties.Caption = "S/MIME";
            this.smtpSecurityCheckEdit3.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.smtpSecurityCheckEdit3.Properties.RadioGroupIndex = 1;
            this.smtpSecurityCheckEdit3.Size = new System.Drawing.Size(75, 20);
            this.smtpSecurityCheckEdit3.TabIndex = 8;
            this.smtpSecurityCheckEdit3.TabStop = false;
            // 
            // smtpSecurityCheckEdit2
            // 
            this.smtpSecurityCheckEdit2.Location = new System.Drawing.Point(137, 144);
            this.smtpSecurityCheckEdit2.Name = "smtpSecurityCheckEdit2";
            this.smtpSecurityCheckEdit2.Properties.Caption = "IMAP Headers";
            this.smtpSecurityCheckEdit2.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.smtpSecurityCheckEdit2.Properties.RadioGroupIndex = 1;
            this.smtpSecurityCheckEdit2.Size = new System.Drawing.Size(75, 20);
            this.smtpSecurityCheckEdit2.TabIndex = 7;
            this.smtpSecurityCheckEdit2.TabStop = false;
            // 
            // smtpSecurityCheckEdit1
            // 
            this.smtpSecurityCheckEdit1.EditValue = true;
            this.smtpSecurityCheckEdit1.Location = new System.Drawing.Point(137, 119);
            this.smtpSecurityCheckEdit1.MenuManager = this.ribbonControl;
            this.smtpSecurityCheckEdit1.Name = "smtpSecurityCheckEdit1";
            this.smtpSecurityCheckEdit1.Properties.Caption = "90 Days";
            this.smtpSecurityCheckEdit1.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.smtpSecurityCheckEdit1.Properties.RadioGroupIndex = 1;
            this.smtpSecurityCheckEdit1.Size = new System.Drawing.Size(54, 20);
            this.smtpSecurityCheckEdit1.TabIndex = 6;
            // 
            // smtpTimeoutSpinEdit
            // 
            this.smtpTimeoutSpinEdit.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.smtpTimeoutSpinEdit.Location = new System.Drawing.Point(137, 199);
            this.smtpTimeoutSpinEdit.Name = "smtpTimeoutSpinEdit";
            this.smtpTimeoutSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.smtpTimeoutSpinEdit.Properties.IsFloatValue = false;
            this.smtpTimeoutSpinEdit.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.smtpTimeoutSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.smtpTimeoutSpinEdit.Size = new System.Drawing.Size(100, 20);
            this.smtpTimeoutSpinEdit.TabIndex = 9;
            // 
            // smtpPortSpinEdit
            // 
            this.smtpPortSpinEdit.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.smtpPortSpinEdit.Location = new System.Drawing.Point(137, 93);
            this.smtpPortSpinEdit.MenuManager = this.ribbonControl;
            this.smtpPortSpinEdit.Name = "smtpPortSpinEdit";
            this.smtpPortSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.smtpPortSpinEdit.Properties.IsFloatValue = false;
            this.smtpPortSpinEdit.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.smtpPortSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.smtpPortSpinEdit.Size = new System.Drawing.Size(100, 20);
            this.smtpPortSpinEdit.TabIndex = 5;
            // 
            // smtpPasswordTextEdit
            // 
            this.smtpPasswordTextEdit.Location = new System.Drawing.Point(137, 67);
            this.smtpPasswordTextEdit.Name = "smtpPasswordTextEdit";
            this.smtpPasswordTextEdit.Properties.UseSystemPasswordChar = true;
            this.smtpPasswordTextEdit.Size = new System.Drawing.Size(233, 20);
            this.smtpPasswordTextEdit.TabIndex = 4;
            // 
            // smtpTimeoutLabel
            // 
            this.smtpTimeoutLabel.Location = new System.Drawing.Point(16, 202);
            this.smtpTimeoutLabel.Name = "smtpTimeoutLabel";
            this.smtpTimeoutLabel.Size = new System.Drawing.Size(83, 13);
            this.smtpTimeoutLabel.TabIndex = 4;
            this.smtpTimeoutLabel.Text = "Backup / Restore";
            // 
            // smtpSecurityLabel
            // 
            this.smtpSecurityLabel.Location = new System.Drawing.Point(19, 122);
            this.smtpSecurityLabel.Name = "smtpSecurityLabel";
            this.smtpSecurityLabel.Size = new System.Drawing.Size(51, 13);
            this.smtpSecurityLabel.TabIndex = 4;
            this.smtpSecurityLabel.Text = "Password";
            // 
            // smtpPasswordLabel
            // 
            this.smtpPasswordLabel.Location = new System.Drawing.Point(19, 70);
            this.smtpPasswordLabel.Name = "smtpPasswordLabel";
            this.smtpPasswordLabel.Size = new System.Drawing.Size(46, 13);
            this.smtpPasswordLabel.TabIndex = 5;
            this.smtpPasswordLabel.Text = "Login name";
            // 
            // smtpUserTextEdit
            // 
            this.smtpUserTextEdit.Location = new System.Drawing.Point(137, 41);
            this.smtpUserTextEdit.Name = "smtpUserTextEdit";
            this.smtpUserTextEdit.Size = new System.Drawing.Size(233, 20);
            this.smtpUserTextEdit.TabIndex = 3;
            // 
            // smtpUserLabel
            // 
            this.smtpUserLabel.Location = new System.Drawing.Point(19, 44);
            this.smtpUserLabel.Name = "smtpUserLabel";
            this.smtpUserLabel.Size = new System.Drawing.Size(48, 13);
            this.smtpUserLabel.TabIndex = 6;
            this.smtpUserLabel.Text = "Recipient";
            // 
            // smtpHostTextEdit
            // 
            this.smtpHostTextEdit.Location = new System.Drawing.Point(137, 15);
            this.smtpHostTextEdit.MenuManager = this.ribbonControl;
            this.smtpHostTextEdit.Name = "smtpHostTextEdit";
            this.smtpHostTextEdit.Size = new System.Drawing.Size(233, 20);
            this.smtpHostTextEdit.TabIndex = 2;
            // 
            // smtpHostLabel
            // 
            this.smtpHostLabel.Location = new System.Drawing.Point(19, 18);
            this.smtpHostLabel.Name = "smtpHostLabel";
            this.smtpHostLabel.Size = new System.Drawing.Size(74, 13);
            this.smtpHostLabel.TabIndex = 7;
            this.smtpHostLabel.Text = "Instance UID: ";
            // 
            // imapServerTabPage
            // 
            this.imapServerTabPage.Controls.Add(this.testImapButton);
            this.imapServerTabPage.Controls.Add(this.imapInfoLabel);
            this.imapServerTabPage.Controls.Add(this.imapSecurityCheckEdit3);
            this.imapServerTabPage.Controls.Add(this.imapSecurityCheckEdit2);
            this.imapServerTabPage.Controls.Add(this.imapSecurityCheckEdit1);
            this.imapServerTabPage.Controls.Add(this.imapPortSpinEdit);
            this.imapServerTabPage.Controls.Add(this.imapPasswordTextEdit);
            this.imapServerTabPage.Controls.Add(this.imapSecurityLabel);
            this.imapServerTabPage.Controls.Add(this.imapPortLabel);
            this.imapServerTabPage.Controls.Add(this.imapPasswordLabel);
            this.imapServerTabPage.Controls.Add(this.imapUserTextEdit);
            this.imapServerTabPage.Controls.Add(this.imapUserLabel);
            this.imapServerTabPage.Controls.Add(this.imapHostTextEdit);
            this.imapServerTabPage.Controls.Add(this.imapHostLabel);
            this.imapServerTabPage.Name = "imapServerTabPage";
            this.imapServerTabPage.Size = new System.Drawing.Size(536, 251);
            this.imapServerTabPage.Text = "Mailmerge4Act Connector";
            // 
            // testImapButton
            // 
            this.testImapButton.Location = new System.Drawing.Point(376, 13);
            this.testImapButton.Name = "testImapButton";
            this.testImapButton.Size = new System.Drawing.Size(153, 23);
            this.testImapButton.TabIndex = 92;
            this.testImapButton.Text = "Test address";
            this.testImapButton.Click += new System.EventHandler(this.btnTestImap_Click);
            // 
            // imapInfoLabel
            // 
            this.imapInfoLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.imapInfoLabel.Location = new System.Drawing.Point(3, 215);
            this.imapInfoLabel.Name = "imapInfoLabel";
            this.imapInfoLabel.Size = new System.Drawing.Size(526, 13);
            this.imapInfoLabel.TabIndex = 4;
            this.imapInfoLabel.Text = "Restore historic data: if you\'ve got a valid Mailmerge4Act contract and you\'ve per" +
                "formed any backups, you may restore these in case of accident.";
            // 
            // imapSecurityCheckEdit3
            // 
            this.imapSecurityCheckEdit3.Location = new System.Drawing.Point(137, 169);
            this.imapSecurityCheckEdit3.Name = "imapSecurityCheckEdit3";
            this.imapSecurityCheckEdit3.Properties.Caption = "S/MIME";
            this.imapSecurityCheckEdit3.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.imapSecurityCheckEdit3.Properties.RadioGroupIndex = 1;
            this.imapSecurityCheckEdit3.Size = new System.Drawing.Size(75, 20);
            this.imapSecurityCheckEdit3.TabIndex = 82;
            this.imapSecurityCheckEdit3.TabStop = false;
            // 
            // imapSecurityCheckEdit2
            // 
            this.imapSecurityCheckEdit2.Location = new System.Drawing.Point(137, 144);
            this.imapSecurityCheckEdit2.Name = "imapSecurityCheckEdit2";
            this.imapSecurityCheckEdit2.Properties.Caption = "IMAP Headers";
            this.imapSecurityCheckEdit2.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.imapSecurityCheckEdit2.Properties.RadioGroupIndex = 1;
            this.imapSecurityCheckEdit2.Size = new System.Drawing.Size(75, 20);
            this.imapSecurityCheckEdit2.TabIndex = 72;
            this.imapSecurityCheckEdit2.TabStop = false;
            // 
            // imapSecurityCheckEdit1
            // 
            this.imapSecurityCheckEdit1.EditValue = true;
            this.imapSecurityCheckEdit1.Location = new System.Drawing.Point(137, 119);
            this.imapSecurityCheckEdit1.MenuManager = this.ribbonControl;
            this.imapSecurityCheckEdit1.Name = "imapSecurityCheckEdit1";
            this.imapSecurityCheckEdit1.Properties.Caption = "90 Days";
            this.imapSecurityCheckEdit1.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.imapSecurityCheckEdit1.Properties.RadioGroupIndex = 1;
            this.imapSecurityCheckEdit1.Size = new System.Drawing.Size(54, 20);
            this.imapSecurityCheckEdit1.TabIndex = 62;
            // 
            // imapPortSpinEdit
            // 
            this.imapPortSpinEdit.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.imapPortSpinEdit.Location = new System.Drawing.Point(137, 93);
            this.imapPortSpinEdit.MenuManager = this.ribbonControl;
            this.imapPortSpinEdit.Name = "imapPortSpinEdit";
            this.imapPortSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.imapPortSpinEdit.Properties.IsFloatValue = false;
            this.imapPortSpinEdit.Properties.MaxValue = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.imapPortSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.imapPortSpinEdit.Size = new System.Drawing.Size(100, 20);
            this.imapPortSpinEdit.TabIndex = 52;
            // 
            // imapPasswordTextEdit
            // 
            this.imapPasswordTextEdit.Location = new System.Drawing.Point(137, 67);
            this.imapPasswordTextEdit.Name = "imapPasswordTextEdit";
            this.imapPasswordTextEdit.Properties.UseSystemPasswordChar = true;
            this.imapPasswordTextEdit.Size = new System.Drawing.Size(233, 20);
            this.imapPasswordTextEdit.TabIndex = 42;
            // 
            // imapSecurityLabel
            // 
            this.imapSecurityLabel.Location = new System.Drawing.Point(19, 122);
            this.imapSecurityLabel.Name = "imapSecurityLabel";
            this.imapSecurityLabel.Size = new System.Drawing.Size(51, 13);
            this.imapSecurityLabel.TabIndex = 0;
            this.imapSecurityLabel.Text = "Password";
            // 
            // imapPortLabel
            // 
            this.imapPortLabel.Location = new System.Drawing.Point(19, 96);
            this.imapPortLabel.Name = "imapPortLabel";
            this.imapPortLabel.Size = new System.Drawing.Size(20, 13);
            this.imapPortLabel.TabIndex = 0;
            this.imapPortLabel.Text = "UID:";
            // 
            // imapPasswordLabel
            // 
            this.imapPasswordLabel.Location = new System.Drawing.Point(19, 70);
            this.imapPasswordLabel.Name = "imapPasswordLabel";
            this.imapPasswordLabel.Size = new System.Drawing.Size(46, 13);
            this.imapPasswordLabel.TabIndex = 0;
            this.imapPasswordLabel.Text = "Login name";
            // 
            // imapUserTextEdit
            // 
            this.imapUserTextEdit.Location = new System.Drawing.Point(137, 41);
            this.imapUserTextEdit.Name = "imapUserTextEdit";
            this.imapUserTextEdit.Size = new System.Drawing.Size(233, 20);
            this.imapUserTextEdit.TabIndex = 32;
            // 
            // imapUserLabel
            // 
            this.imapUserLabel.Location = new System.Drawing.Point(19, 44);
            this.imapUserLabel.Name = "imapUserLabel";
            this.imapUserLabel.Size = new System.Drawing.Size(48, 13);
            this.imapUserLabel.TabIndex = 0;
            this.imapUserLabel.Text = "Recipient";
            // 
            // imapHostTextEdit
            // 
            this.imapHostTextEdit.Location = new System.Drawing.Point(137, 15);
            this.imapHostTextEdit.MenuManager = this.ribbonControl;
            this.imapHostTextEdit.Name = "imapHostTextEdit";
            this.imapHostTextEdit.Size = new System.Drawing.Size(233, 20);
            this.imapHostTextEdit.TabIndex = 22;
            // 
            // imapHostLabel
            // 
            this.imapHostLabel.Location = new System.Drawing.Point(19, 18);
            this.imapHostLabel.Name = "imapHostLabel";
            this.imapHostLabel.Size = new System.Drawing.Size(74, 13);
            this.imapHostLabel.TabIndex = 0;
            this.imapHostLabel.Text = "Instance UID: ";
            // 
            // presetComboBox
            // 
            this.presetComboBox.Location = new System.Drawing.Point(144, 23);
            this.presetComboBox.MenuManager = this.ribbonControl;
            this.presetComboBox.Name = "presetComboBox";
            this.presetComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.presetComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.presetComboBox.Size = new System.Drawing.Size(241, 20);
            this.presetComboBox.TabIndex = 17;
            this.presetComboBox.SelectedIndexChanged += new System.EventHandler(this.cbSMTPPreset_SelectedIndexChanged);
            // 
            // presetLabel
            // 
            this.presetLabel.Location = new System.Drawing.Point(26, 25);
            this.presetLabel.Name = "presetLabel";
            this.presetLabel.Size = new System.Drawing.Size(100, 13);
            this.presetLabel.TabIndex = 7;
            // 
            // smtpOptionCheckEdit
            // 
            this.smtpOptionCheckEdit.Location = new System.Drawing.Point(144, 49);
            this.smtpOptionCheckEdit.MenuManager = this.ribbonControl;
            this.smtpOptionCheckEdit.Name = "smtpOptionCheckEdit";
            this.smtpOptionCheckEdit.Properties.Caption = "Implicit TLS";
            this.smtpOptionCheckEdit.Size = new System.Drawing.Size(392, 20);
            this.smtpOptionCheckEdit.TabIndex = 2;
            this.smtpOptionCheckEdit.CheckedChanged += new System.EventHandler(this.smtpOptionCheckEdit_CheckedChanged);
            // 
            // saveSmtpButton
            // 
            this.saveSmtpButton.Location = new System.Drawing.Point(391, 20);
            this.saveSmtpButton.Name = "saveSmtpButton";
            this.saveSmtpButton.Size = new System.Drawing.Size(75, 23);
            this.saveSmtpButton.TabIndex = 18;
            this.saveSmtpButton.Click += new System.EventHandler(this.btnSaveSMTPSettings_Click);
            // 
            // deletePresetButton
            // 
            this.deletePresetButton.Location = new System.Drawing.Point(469, 20);
            this.deletePresetButton.Name = "deletePresetButton";
            this.deletePresetButton.Size = new System.Drawing.Size(75, 23);
            this.deletePresetButton.TabIndex = 19;
            this.deletePresetButton.Text = "Delete";
            this.deletePresetButton.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // smtpInfoLink
            // 
            this.smtpInfoLink.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;
            this.smtpInfoLink.Location = new System.Drawing.Point(133, 51);
            this.smtpInfoLink.Name = "smtpInfoLink";
            this.smtpInfoLink.Size = new System.Drawing.Size(5, 13);
            this.smtpInfoLink.TabIndex = 17;
            this.smtpInfoLink.Text = "?";
            this.smtpInfoLink.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Hand;
            // 
            // officeTabPage
            // 
            this.officeTabPage.Appearance.PageClient.BackColor = System.Drawing.SystemColors.Window;
            this.officeTabPage.Appearance.PageClient.Options.UseBackColor = true;
            this.officeTabPage.Controls.Add(this.testOfficeButton);
            this.officeTabPage.Controls.Add(this.cancelOfficeAuthButton);
            this.officeTabPage.Controls.Add(this.authOfficeButton);
            this.officeTabPage.Controls.Add(this.officeProgressPanel);
            this.officeTabPage.Name = "officeTabPage";
            this.officeTabPage.Size = new System.Drawing.Size(618, 389);
            this.officeTabPage.Text = "Google Connector";
            // 
            // testOfficeButton
            // 
            this.testOfficeButton.Location = new System.Drawing.Point(49, 46);
            this.testOfficeButton.Name = "testOfficeButton";
            this.testOfficeButton.Size = new System.Drawing.Size(265, 23);
            this.testOfficeButton.TabIndex = 22;
            this.testOfficeButton.Text = "Test address";
            this.testOfficeButton.Click += new System.EventHandler(this.btnTestOffice_Click);
            // 
            // cancelOfficeAuthButton
            // 
            this.cancelOfficeAuthButton.Location = new System.Drawing.Point(138, 105);
            this.cancelOfficeAuthButton.Name = "cancelOfficeAuthButton";
            this.cancelOfficeAuthButton.Size = new System.Drawing.Size(75, 23);
            this.cancelOfficeAuthButton.TabIndex = 21;
            this.cancelOfficeAuthButton.Text = "Cancel";
            this.cancelOfficeAuthButton.UseVisualStyleBackColor = true;
            this.cancelOfficeAuthButton.Visible = false;
            this.cancelOfficeAuthButton.Click += new System.EventHandler(this.btnCancelAuthOffice_Click);
            // 
            // authOfficeButton
            // 
            this.authOfficeButton.Location = new System.Drawing.Point(49, 17);
            this.authOfficeButton.Name = "authOfficeButton";
            this.authOfficeButton.Size = new System.Drawing.Size(265, 23);
            this.authOfficeButton.TabIndex = 17;
            this.authOfficeButton.Text = "authenticate at Microsoft";
            this.authOfficeButton.Click += new System.EventHandler(this.btnAuthO365_Click);
            // 
            // officeProgressPanel
            // 
            this.officeProgressPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.officeProgressPanel.Appearance.Options.UseBackColor = true;
            this.officeProgressPanel.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.officeProgressPanel.Location = new System.Drawing.Point(6, 5);
            this.officeProgressPanel.Name = "officeProgressPanel";
            this.officeProgressPanel.Size = new System.Drawing.Size(465, 94);
            this.officeProgressPanel.TabIndex = 20;
            this.officeProgressPanel.Visible = false;
            this.officeProgressPanel.WaitAnimationType = DevExpress.Utils.Animation.WaitingAnimatorType.Ring;
            // 
            // googleTabPage
            // 
            this.googleTabPage.Controls.Add(this.testGoogleButton);
            this.googleTabPage.Controls.Add(this.cancelGoogleAuthButton);
            this.googleTabPage.Controls.Add(this.authGoogleButton);
            this.googleTabPage.Controls.Add(this.googleProgressPanel);
            this.googleTabPage.Name = "googleTabPage";
            this.googleTabPage.Size = new System.Drawing.Size(618, 389);
            this.googleTabPage.Text = "Backup & Restore";
            // 
            // testGoogleButton
            // 
            this.testGoogleButton.Location = new System.Drawing.Point(50, 47);
            this.testGoogleButton.Name = "testGoogleButton";
            this.testGoogleButton.Size = new System.Drawing.Size(265, 23);
            this.testGoogleButton.TabIndex = 23;
            this.testGoogleButton.Text = "Test address";
            this.testGoogleButton.Click += new System.EventHandler(this.btnTestGoogle_Click);
            // 
            // cancelGoogleAuthButton
            // 
            this.cancelGoogleAuthButton.Location = new System.Drawing.Point(138, 117);
            this.cancelGoogleAuthButton.Name = "cancelGoogleAuthButton";
            this.cancelGoogleAuthButton.Size = new System.Drawing.Size(75, 23);
            this.cancelGoogleAuthButton.TabIndex = 22;
            this.cancelGoogleAuthButton.Text = "Cancel";
            this.cancelGoogleAuthButton.UseVisualStyleBackColor = true;
            this.cancelGoogleAuthButton.Visible = false;
            this.cancelGoogleAuthButton.Click += new System.EventHandler(this.btnCancelAuthGoogle_Click);
            // 
            // authGoogleButton
            // 
            this.authGoogleButton.Location = new System.Drawing.Point(50, 18);
            this.authGoogleButton.Name = "authGoogleButton";
            this.authGoogleButton.Size = new System.Drawing.Size(265, 23);
            this.authGoogleButton.TabIndex = 18;
            this.authGoogleButton.Text = "authenticate at Google";
            this.authGoogleButton.Click += new System.EventHandler(this.btnAuthGoogle_Click);
            // 
            // googleProgressPanel
            // 
            this.googleProgressPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.googleProgressPanel.Appearance.Options.UseBackColor = true;
            this.googleProgressPanel.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.googleProgressPanel.Location = new System.Drawing.Point(5, 3);
            this.googleProgressPanel.Name = "googleProgressPanel";
            this.googleProgressPanel.Size = new System.Drawing.Size(465, 108);
            this.googleProgressPanel.TabIndex = 21;
            this.googleProgressPanel.Visible = false;
            this.googleProgressPanel.WaitAnimationType = DevExpress.Utils.Animation.WaitingAnimatorType.Ring;
            // 
            // accountInfoLabel
            // 
            this.accountInfoLabel.AutoSize = true;
            this.accountInfoLabel.Location = new System.Drawing.Point(23, 75);
            this.accountInfoLabel.Name = "accountInfoLabel";
            this.accountInfoLabel.Size = new System.Drawing.Size(227, 13);
            this.accountInfoLabel.TabIndex = 245;
            this.accountInfoLabel.Text = "Content replacements for variables are possible.";
            // 
            // googleRadioButton
            // 
            this.googleRadioButton.AutoSize = true;
            this.googleRadioButton.Location = new System.Drawing.Point(160, 94);
            this.googleRadioButton.Name = "googleRadioButton";
            this.googleRadioButton.Size = new System.Drawing.Size(58, 17);
            this.googleRadioButton.TabIndex = 243;
            this.googleRadioButton.Text = "Backup & Restore";
            this.googleRadioButton.UseVisualStyleBackColor = true;
            this.googleRadioButton.CheckedChanged += new System.EventHandler(this.rbSMTP_CheckedChanged);
            // 
            // officeRadioButton
            // 
            this.officeRadioButton.AutoSize = true;
            this.officeRadioButton.Location = new System.Drawing.Point(82, 94);
            this.officeRadioButton.Name = "officeRadioButton";
            this.officeRadioButton.Size = new System.Drawing.Size(69, 17);
            this.officeRadioButton.TabIndex = 242;
            this.officeRadioButton.Text = "Google Connector";
            this.officeRadioButton.UseVisualStyleBackColor = true;
            this.officeRadioButton.CheckedChanged += new System.EventHandler(this.rbSMTP_CheckedChanged);
            // 
            // smtpRadioButton
            // 
            this.smtpRadioButton.AutoSize = true;
            this.smtpRadioButton.Checked = true;
            this.smtpRadioButton.Location = new System.Drawing.Point(23, 94);
            this.smtpRadioButton.Name = "smtpRadioButton";
            this.smtpRadioButton.Size = new System.Drawing.Size(51, 17);
            this.smtpRadioButton.TabIndex = 241;
            this.smtpRadioButton.TabStop = true;
            this.smtpRadioButton.Text = "O365 Connector";
            this.smtpRadioButton.UseVisualStyleBackColor = true;
            this.smtpRadioButton.CheckedChanged += new System.EventHandler(this.rbSMTP_CheckedChanged);
            // 
            // senderNameTextEdit
            // 
            this.senderNameTextEdit.Location = new System.Drawing.Point(144, 11);
            this.senderNameTextEdit.Name = "senderNameTextEdit";
            this.senderNameTextEdit.Size = new System.Drawing.Size(233, 20);
            this.senderNameTextEdit.TabIndex = 0;
            // 
            // senderNameLabel
            // 
            this.senderNameLabel.Location = new System.Drawing.Point(26, 14);
            this.senderNameLabel.Name = "senderNameLabel";
            this.senderNameLabel.Size = new System.Drawing.Size(64, 13);
            this.senderNameLabel.TabIndex = 0;
            // 
            // senderAddressTextEdit
            // 
            this.senderAddressTextEdit.Location = new System.Drawing.Point(144, 36);
            this.senderAddressTextEdit.Name = "senderAddressTextEdit";
            this.senderAddressTextEdit.Size = new System.Drawing.Size(233, 20);
            this.senderAddressTextEdit.TabIndex = 1;
            // 
            // senderAddressLabel
            // 
            this.senderAddressLabel.Location = new System.Drawing.Point(26, 39);
            this.senderAddressLabel.Name = "senderAddressLabel";
            this.senderAddressLabel.Size = new System.Drawing.Size(66, 13);
            this.senderAddressLabel.TabIndex = 0;
            this.senderAddressLabel.Text = "Node UID: <>";
            // 
            // historyTabPage
            // 
            this.historyTabPage.BackColor = System.Drawing.SystemColors.Window;
            this.historyTabPage.Controls.Add(this.createHistoryTypeButton);
            this.historyTabPage.Controls.Add(this.historyTypeComboBox);
            this.historyTabPage.Controls.Add(this.historyTypeLabel);
            this.historyTabPage.Location = new System.Drawing.Point(4, 22);
            this.historyTabPage.Name = "historyTabPage";
            this.historyTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.historyTabPage.Size = new System.Drawing.Size(662, 534);
            this.historyTabPage.TabIndex = 4;
            this.historyTabPage.Text = "Create history items";
            // 
            // createHistoryTypeButton
            // 
            this.createHistoryTypeButton.Location = new System.Drawing.Point(408, 6);
            this.createHistoryTypeButton.Name = "createHistoryTypeButton";
            this.createHistoryTypeButton.Size = new System.Drawing.Size(150, 23);
            this.createHistoryTypeButton.TabIndex = 2;
            this.createHistoryTypeButton.Text = "Delete";
            this.createHistoryTypeButton.Visible = false;
            this.createHistoryTypeButton.Click += new System.EventHandler(this.btnCreateHistoryType_Click);
            // 
            // historyTypeComboBox
            // 
            this.historyTypeComboBox.Location = new System.Drawing.Point(112, 8);
            this.historyTypeComboBox.MenuManager = this.ribbonControl;
            this.historyTypeComboBox.Name = "historyTypeComboBox";
            this.historyTypeComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.historyTypeComboBox.Properties.Sorted = true;
            this.historyTypeComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.historyTypeComboBox.Size = new System.Drawing.Size(290, 20);
            this.historyTypeComboBox.TabIndex = 1;
            // 
            // historyTypeLabel
            // 
            this.historyTypeLabel.Location = new System.Drawing.Point(7, 11);
            this.historyTypeLabel.Name = "historyTypeLabel";
            this.historyTypeLabel.Size = new System.Drawing.Size(61, 13);
            this.historyTypeLabel.TabIndex = 0;
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(696, 634);
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.ribbonControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.Ribbon = this.ribbonControl;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldGroupControl)).EndInit();
            this.fieldGroupControl.ResumeLayout(false);
            this.fieldGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldTypeComboBox.Properties)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.fieldsTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pathGroupControl)).EndInit();
            this.pathGroupControl.ResumeLayout(false);
            this.pathGroupControl.PerformLayout();
            this.accountTabPage.ResumeLayout(false);
            this.accountTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.providerTabControl)).EndInit();
            this.providerTabControl.ResumeLayout(false);
            this.smtpTabPage.ResumeLayout(false);
            this.smtpTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serverTabControl)).EndInit();
            this.serverTabControl.ResumeLayout(false);
            this.smtpServerTabPage.ResumeLayout(false);
            this.smtpServerTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.smtpSecurityCheckEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpSecurityCheckEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpSecurityCheckEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpTimeoutSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpPortSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpPasswordTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpUserTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpHostTextEdit.Properties)).EndInit();
            this.imapServerTabPage.ResumeLayout(false);
            this.imapServerTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imapSecurityCheckEdit3.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imapSecurityCheckEdit2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imapSecurityCheckEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imapPortSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imapPasswordTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imapUserTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imapHostTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.presetComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smtpOptionCheckEdit.Properties)).EndInit();
            this.officeTabPage.ResumeLayout(false);
            this.googleTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.senderNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.senderAddressTextEdit.Properties)).EndInit();
            this.historyTabPage.ResumeLayout(false);
            this.historyTabPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.historyTypeComboBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.FormAssistant formAssistant;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage;
        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraEditors.GroupControl fieldGroupControl;
        private DevExpress.XtraEditors.SimpleButton createFieldButton;
        private DevExpress.XtraEditors.TextEdit fieldNameTextEdit;
        private DevExpress.XtraEditors.LabelControl fieldDescriptionLabel;
        private DevExpress.XtraEditors.LabelControl fieldNameLabel;
        private DevExpress.XtraEditors.LabelControl fieldTypeLabel;
        private DevExpress.XtraEditors.ComboBoxEdit fieldTypeComboBox;
        private DevExpress.XtraEditors.SimpleButton saveButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private System.Windows.Forms.TabControl mainTabControl;
        private System.Windows.Forms.TabPage fieldsTabPage;
        private DevExpress.XtraEditors.GroupControl pathGroupControl;
        private DevExpress.XtraEditors.SimpleButton browseButton;
        private System.Windows.Forms.TextBox pathTextBox;
        private System.Windows.Forms.Label pathLabel;
        private System.Windows.Forms.TabPage accountTabPage;
        private System.Windows.Forms.Label accountHintLabel;
        private DevExpress.XtraTab.XtraTabControl providerTabControl;
        private DevExpress.XtraTab.XtraTabPage smtpTabPage;
        private DevExpress.XtraTab.XtraTabControl serverTabControl;
        private DevExpress.XtraTab.XtraTabPage smtpServerTabPage;
        private DevExpress.XtraEditors.SimpleButton addPresetButton;
        private DevExpress.XtraEditors.HyperlinkLabelControl smtpHelpLink;
        private DevExpress.XtraEditors.SimpleButton testSmtpButton;
        private DevExpress.XtraEditors.LabelControl smtpPortLabel;
        private DevExpress.XtraEditors.CheckEdit smtpSecurityCheckEdit3;
        private DevExpress.XtraEditors.CheckEdit smtpSecurityCheckEdit2;
        private DevExpress.XtraEditors.CheckEdit smtpSecurityCheckEdit1;
        private DevExpress.XtraEditors.SpinEdit smtpTimeoutSpinEdit;
        private DevExpress.XtraEditors.SpinEdit smtpPortSpinEdit;
        private DevExpress.XtraEditors.TextEdit smtpPasswordTextEdit;
        private DevExpress.XtraEditors.LabelControl smtpTimeoutLabel;
        private DevExpress.XtraEditors.LabelControl smtpSecurityLabel;
        private DevExpress.XtraEditors.LabelControl smtpPasswordLabel;
        private DevExpress.XtraEditors.TextEdit smtpUserTextEdit;
        private DevExpress.XtraEditors.LabelControl smtpUserLabel;
        private DevExpress.XtraEditors.TextEdit smtpHostTextEdit;
        private DevExpress.XtraEditors.LabelControl smtpHostLabel;
        private DevExpress.XtraTab.XtraTabPage imapServerTabPage;
        private DevExpress.XtraEditors.SimpleButton testImapButton;
        private DevExpress.XtraEditors.LabelControl imapInfoLabel;
        private DevExpress.XtraEditors.CheckEdit imapSecurityCheckEdit3;
        private DevExpress.XtraEditors.CheckEdit imapSecurityCheckEdit2;
        private DevExpress.XtraEditors.CheckEdit imapSecurityCheckEdit1;
        private DevExpress.XtraEditors.SpinEdit imapPortSpinEdit;
        private DevExpress.XtraEditors.TextEdit imapPasswordTextEdit;
        private DevExpress.XtraEditors.LabelControl imapSecurityLabel;
        private DevExpress.XtraEditors.LabelControl imapPortLabel;
        private DevExpress.XtraEditors.LabelControl imapPasswordLabel;
        private DevExpress.XtraEditors.TextEdit imapUserTextEdit;
        private DevExpress.XtraEditors.LabelControl imapUserLabel;
        private DevExpress.XtraEditors.TextEdit imapHostTextEdit;
        private DevExpress.XtraEditors.LabelControl imapHostLabel;
        private DevExpress.XtraEditors.ComboBoxEdit presetComboBox;
        private DevExpress.XtraEditors.LabelControl presetLabel;
        private DevExpress.XtraEditors.CheckEdit smtpOptionCheckEdit;
        private DevExpress.XtraEditors.SimpleButton saveSmtpButton;
        private DevExpress.XtraEditors.SimpleButton deletePresetButton;
        private DevExpress.XtraEditors.HyperlinkLabelControl smtpInfoLink;
        private DevExpress.XtraTab.XtraTabPage officeTabPage;
        private DevExpress.XtraEditors.SimpleButton testOfficeButton;
        private System.Windows.Forms.Button cancelOfficeAuthButton;
        private DevExpress.XtraEditors.SimpleButton authOfficeButton;
        private DevExpress.XtraWaitForm.ProgressPanel officeProgressPanel;
        private DevExpress.XtraTab.XtraTabPage googleTabPage;
        private DevExpress.XtraEditors.SimpleButton testGoogleButton;
        private System.Windows.Forms.Button cancelGoogleAuthButton;
        private DevExpress.XtraEditors.SimpleButton authGoogleButton;
        private DevExpress.XtraWaitForm.ProgressPanel googleProgressPanel;
        private System.Windows.Forms.Label accountInfoLabel;
        private System.Windows.Forms.RadioButton googleRadioButton;
        private System.Windows.Forms.RadioButton officeRadioButton;
        private System.Windows.Forms.RadioButton smtpRadioButton;
        private DevExpress.XtraEditors.TextEdit senderNameTextEdit;
        private DevExpress.XtraEditors.LabelControl senderNameLabel;
        private DevExpress.XtraEditors.TextEdit senderAddressTextEdit;
        private DevExpress.XtraEditors.LabelControl senderAddressLabel;
        private System.Windows.Forms.TabPage historyTabPage;
        private DevExpress.XtraEditors.SimpleButton createHistoryTypeButton;
        private DevExpress.XtraEditors.ComboBoxEdit historyTypeComboBox;
        private DevExpress.XtraEditors.LabelControl historyTypeLabel;
    }
}
