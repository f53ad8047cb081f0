namespace Act4Outlook.OutlookAddin.Forms {
  partial class SyncSettingsForm {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncSettingsForm));
      this.formAssistant1 = new DevExpress.XtraBars.FormAssistant();
      this.label15 = new DevExpress.XtraEditors.LabelControl();
      this.tbcSettings = new DevExpress.XtraTab.XtraTabControl();
      this.xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
      this.groupActivity = new DevExpress.XtraEditors.GroupControl();
      this.lblMailSyncActivity = new DevExpress.XtraEditors.LabelControl();
      this.btnSyncNowActivity = new DevExpress.XtraEditors.SimpleButton();
      this.cbCalendarOnCardIsNotCompulsory = new DevExpress.XtraEditors.CheckEdit();
      this.cbSyncCalendarToOutlook = new DevExpress.XtraEditors.CheckEdit();
      this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
      this.cbSyncOnTimerTriggered = new DevExpress.XtraEditors.ComboBoxEdit();
      this.cbSyncDirection = new DevExpress.XtraEditors.ComboBoxEdit();
      this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
      this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
      this.cbCbDateFolder = new DevExpress.XtraEditors.ComboBoxEdit();
      this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
      this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
      this.cbFolderActivity = new DevExpress.XtraEditors.ComboBoxEdit();
      this.xtraTabPage4 = new DevExpress.XtraTab.XtraTabPage();
      this.tbcSyncStatus = new DevExpress.XtraTab.XtraTabControl();
      this.xtraTabPage2 = new DevExpress.XtraTab.XtraTabPage();
      this.xtraTabPage3 = new DevExpress.XtraTab.XtraTabPage();
      this.gpSyncProgress = new DevExpress.XtraEditors.GroupControl();
      this.pbSyncProgress = new DevExpress.XtraEditors.MarqueeProgressBarControl();
      this.lblNextActivitySyncDate = new DevExpress.XtraEditors.LabelControl();
      this.btnClearLastSyncContact = new DevExpress.XtraEditors.SimpleButton();
      this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
      this.cbSyncQueue = new DevExpress.XtraEditors.ComboBoxEdit();
      this.groupContacts = new DevExpress.XtraEditors.GroupControl();
      this.btnRunFullSyncContacts = new DevExpress.XtraEditors.SimpleButton();
      this.cbContactOnCardIsNotCompulsory = new DevExpress.XtraEditors.CheckEdit();
      this.cbSyncContactsToOutlook = new DevExpress.XtraEditors.CheckEdit();
      this.label19 = new DevExpress.XtraEditors.LabelControl();
      this.cbSyncOnTimerTriggeredContacts = new DevExpress.XtraEditors.ComboBoxEdit();
      this.cbSyncDirectionContacts = new DevExpress.XtraEditors.ComboBoxEdit();
      this.label20 = new DevExpress.XtraEditors.LabelControl();
      this.xtraTabPage5 = new DevExpress.XtraTab.XtraTabPage();
      this.btnCancelSync = new DevExpress.XtraEditors.SimpleButton();
      this.panelClear = new DevExpress.XtraEditors.PanelControl();
      this.groupCalendar = new DevExpress.XtraEditors.GroupControl();
      this.btnClearCalendar = new DevExpress.XtraEditors.SimpleButton();
      this.groupClearContacts = new DevExpress.XtraEditors.GroupControl();
      this.btnClearContacts = new DevExpress.XtraEditors.SimpleButton();
      this.progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
      this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
      this.btnSave = new DevExpress.XtraEditors.SimpleButton();
      this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
      this.pbBar = new DevExpress.XtraEditors.MarqueeProgressBarControl();
      ((System.ComponentModel.ISupportInitialize)(this.tbcSettings)).BeginInit();
      this.tbcSettings.SuspendLayout();
      this.xtraTabPage1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.groupActivity)).BeginInit();
      this.groupActivity.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbCalendarOnCardIsNotCompulsory.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncCalendarToOutlook.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncOnTimerTriggered.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncDirection.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
      this.groupControl1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbCbDateFolder.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbFolderActivity.Properties)).BeginInit();
      this.xtraTabPage4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tbcSyncStatus)).BeginInit();
      this.tbcSyncStatus.SuspendLayout();
      this.xtraTabPage3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gpSyncProgress)).BeginInit();
      this.gpSyncProgress.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbSyncProgress.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncQueue.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupContacts)).BeginInit();
      this.groupContacts.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbContactOnCardIsNotCompulsory.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncContactsToOutlook.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncOnTimerTriggeredContacts.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncDirectionContacts.Properties)).BeginInit();
      this.xtraTabPage5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.panelClear)).BeginInit();
      this.panelClear.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.groupCalendar)).BeginInit();
      this.groupCalendar.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.groupClearContacts)).BeginInit();
      this.groupClearContacts.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbBar.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // label15
      // 
      this.label15.AllowHtmlString = true;
      this.label15.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.label15.Location = new System.Drawing.Point(16, 12);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(514, 13);
      this.label15.TabIndex = 21;
      this.label15.Text = "(The mail queues are automatically cleared when the user workspace is opened.)";
      // 
      // tbcSettings
      // 
      this.tbcSettings.Location = new System.Drawing.Point(12, 40);
      this.tbcSettings.Name = "tbcSettings";
      this.tbcSettings.SelectedTabPage = this.xtraTabPage1;
      this.tbcSettings.Size = new System.Drawing.Size(522, 535);
      this.tbcSettings.TabIndex = 22;
      this.tbcSettings.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
      this.xtraTabPage1,
      this.xtraTabPage4,
      this.xtraTabPage5});
      // 
      // xtraTabPage1
      // 
      this.xtraTabPage1.Appearance.Header.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.xtraTabPage1.Appearance.Header.Options.UseFont = true;
      this.xtraTabPage1.Controls.Add(this.groupActivity);
      this.xtraTabPage1.Controls.Add(this.groupControl1);
      this.xtraTabPage1.Name = "xtraTabPage1";
      this.xtraTabPage1.Size = new System.Drawing.Size(520, 510);
      this.xtraTabPage1.Text = "Email settings";
      // 
      // groupActivity
      // 
      this.groupActivity.Controls.Add(this.lblMailSyncActivity);
      this.groupActivity.Controls.Add(this.btnSyncNowActivity);
      this.groupActivity.Controls.Add(this.cbCalendarOnCardIsNotCompulsory);
      this.groupActivity.Controls.Add(this.cbSyncCalendarToOutlook);
      this.groupActivity.Controls.Add(this.labelControl3);
      this.groupActivity.Controls.Add(this.cbSyncOnTimerTriggered);
      this.groupActivity.Controls.Add(this.cbSyncDirection);
      this.groupActivity.Controls.Add(this.labelControl13);
      this.groupActivity.Location = new System.Drawing.Point(3, 11);
      this.groupActivity.Name = "groupActivity";
      this.groupActivity.Size = new System.Drawing.Size(514, 206);
      this.groupActivity.TabIndex = 4;
      this.groupActivity.Text = "Synchronization";
      // 
      // lblMailSyncActivity
      // 
      this.lblMailSyncActivity.AllowHtmlString = true;
      this.lblMailSyncActivity.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.lblMailSyncActivity.Location = new System.Drawing.Point(9, 174);
      this.lblMailSyncActivity.Name = "lblMailSyncActivity";
      this.lblMailSyncActivity.Size = new System.Drawing.Size(493, 13);
      this.lblMailSyncActivity.TabIndex = 22;
      this.lblMailSyncActivity.Text = "Activity mail queued To Act: ";
      // 
      // btnSyncNowActivity
      // 
      this.btnSyncNowActivity.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnSyncNowActivity.ImageOptions.Image")));
      this.btnSyncNowActivity.Location = new System.Drawing.Point(393, 29);
      this.btnSyncNowActivity.Name = "btnSyncNowActivity";
      this.btnSyncNowActivity.Size = new System.Drawing.Size(109, 23);
      this.btnSyncNowActivity.TabIndex = 5;
      this.btnSyncNowActivity.Text = "Start";
      this.btnSyncNowActivity.Click += new System.EventHandler(this.btnSyncNowActivity_Click);
      // 
      // cbCalendarOnCardIsNotCompulsory
      // 
      this.cbCalendarOnCardIsNotCompulsory.Location = new System.Drawing.Point(5, 52);
      this.cbCalendarOnCardIsNotCompulsory.Name = "cbCalendarOnCardIsNotCompulsory";
      this.cbCalendarOnCardIsNotCompulsory.Properties.Caption = "The activity does not need a contact in the data";
      this.cbCalendarOnCardIsNotCompulsory.Size = new System.Drawing.Size(449, 20);
      this.cbCalendarOnCardIsNotCompulsory.TabIndex = 3;
      // 
      // cbSyncCalendarToOutlook
      // 
      this.cbSyncCalendarToOutlook.Location = new System.Drawing.Point(5, 26);
      this.cbSyncCalendarToOutlook.Name = "cbSyncCalendarToOutlook";
      this.cbSyncCalendarToOutlook.Properties.Caption = "Synchronization calendar tick";
      this.cbSyncCalendarToOutlook.Size = new System.Drawing.Size(195, 20);
      this.cbSyncCalendarToOutlook.TabIndex = 0;
      // 
      // labelControl3
      // 
      this.labelControl3.Location = new System.Drawing.Point(7, 81);
      this.labelControl3.Name = "labelControl3";
      this.labelControl3.Size = new System.Drawing.Size(68, 13);
      this.labelControl3.TabIndex = 1;
      this.labelControl3.Text = "Direction:";
      // 
      // cbSyncOnTimerTriggered
      // 
      this.cbSyncOnTimerTriggered.Location = new System.Drawing.Point(9, 145);
      this.cbSyncOnTimerTriggered.Name = "cbSyncOnTimerTriggered";
      this.cbSyncOnTimerTriggered.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbSyncOnTimerTriggered.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbSyncOnTimerTriggered.Size = new System.Drawing.Size(214, 20);
      this.cbSyncOnTimerTriggered.TabIndex = 2;
      // 
      // cbSyncDirection
      // 
      this.cbSyncDirection.Location = new System.Drawing.Point(7, 100);
      this.cbSyncDirection.Name = "cbSyncDirection";
      this.cbSyncDirection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbSyncDirection.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbSyncDirection.Size = new System.Drawing.Size(214, 20);
      this.cbSyncDirection.TabIndex = 2;
      this.cbSyncDirection.SelectedIndexChanged += new System.EventHandler(this.cbSyncDirection_SelectedIndexChanged);
      // 
      // labelControl13
      // 
      this.labelControl13.Location = new System.Drawing.Point(7, 126);
      this.labelControl13.Name = "labelControl13";
      this.labelControl13.Size = new System.Drawing.Size(38, 13);
      this.labelControl13.TabIndex = 1;
      this.labelControl13.Text = "Mode:";
      // 
      // groupControl1
      // 
      this.groupControl1.Controls.Add(this.cbCbDateFolder);
      this.groupControl1.Controls.Add(this.labelControl4);
      this.groupControl1.Controls.Add(this.labelControl11);
      this.groupControl1.Controls.Add(this.labelControl12);
      this.groupControl1.Controls.Add(this.cbFolderActivity);
      this.groupControl1.Location = new System.Drawing.Point(3, 223);
      this.groupControl1.Name = "groupControl1";
      this.groupControl1.Size = new System.Drawing.Size(514, 115);
      this.groupControl1.TabIndex = 3;
      this.groupControl1.Text = "Email folders";
      // 
      // cbCbDateFolder
      // 
      this.cbCbDateFolder.Location = new System.Drawing.Point(109, 81);
      this.cbCbDateFolder.Name = "cbCbDateFolder";
      this.cbCbDateFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbCbDateFolder.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbCbDateFolder.Size = new System.Drawing.Size(214, 20);
      this.cbCbDateFolder.TabIndex = 5;
      // 
      // labelControl4
      // 
      this.labelControl4.Location = new System.Drawing.Point(7, 84);
      this.labelControl4.Name = "labelControl4";
      this.labelControl4.Size = new System.Drawing.Size(78, 13);
      this.labelControl4.TabIndex = 4;
      this.labelControl4.Text = "Activity synchronization start";
      // 
      // labelControl11
      // 
      this.labelControl11.Location = new System.Drawing.Point(7, 58);
      this.labelControl11.Name = "labelControl11";
      this.labelControl11.Size = new System.Drawing.Size(67, 13);
      this.labelControl11.TabIndex = 3;
      this.labelControl11.Text = "Reverse to Outlook to Act for a folder list Date";
      // 
      // labelControl12
      // 
      this.labelControl12.Location = new System.Drawing.Point(7, 32);
      this.labelControl12.Name = "labelControl12";
      this.labelControl12.Size = new System.Drawing.Size(158, 13);
      this.labelControl12.TabIndex = 2;
      this.labelControl12.Text = "Select the folder for activities";
      // 
      // cbFolderActivity
      // 
      this.cbFolderActivity.Location = new System.Drawing.Point(109, 55);
      this.cbFolderActivity.Name = "cbFolderActivity";
      this.cbFolderActivity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbFolderActivity.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbFolderActivity.Size = new System.Drawing.Size(214, 20);
      this.cbFolderActivity.TabIndex = 0;
      // 
      // xtraTabPage4
      // 
      this.xtraTabPage4.Controls.Add(this.tbcSyncStatus);
      this.xtraTabPage4.Controls.Add(this.groupContacts);
      this.xtraTabPage4.Name = "xtraTabPage4";
      this.xtraTabPage4.Size = new System.Drawing.Size(520, 510);
      this.xtraTabPage4.Text = "Contact Settings";
      // 
      // tbcSyncStatus
      // 
      this.tbcSyncStatus.Location = new System.Drawing.Point(3, 191);
      this.tbcSyncStatus.Name = "tbcSyncStatus";
      this.tbcSyncStatus.SelectedTabPage = this.xtraTabPage2;
      this.tbcSyncStatus.Size = new System.Drawing.Size(513, 316);
      this.tbcSyncStatus.TabIndex = 6;
      this.tbcSyncStatus.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
      this.xtraTabPage2,
      this.xtraTabPage3});
      // 
      // xtraTabPage2
      // 
      this.xtraTabPage2.Name = "xtraTabPage2";
      this.xtraTabPage2.Size = new System.Drawing.Size(511, 291);
      this.xtraTabPage2.Text = "Calendar";
      // 
      // xtraTabPage3
      // 
      this.xtraTabPage3.Controls.Add(this.gpSyncProgress);
      this.xtraTabPage3.Name = "xtraTabPage3";
      this.xtraTabPage3.Size = new System.Drawing.Size(511, 291);
      this.xtraTabPage3.Text = "Task";
      // 
      // gpSyncProgress
      // 
      this.gpSyncProgress.Controls.Add(this.pbSyncProgress);
      this.gpSyncProgress.Controls.Add(this.lblNextActivitySyncDate);
      this.gpSyncProgress.Controls.Add(this.btnClearLastSyncContact);
      this.gpSyncProgress.Controls.Add(this.labelControl7);
      this.gpSyncProgress.Controls.Add(this.cbSyncQueue);
      this.gpSyncProgress.Location = new System.Drawing.Point(3, 3);
      this.gpSyncProgress.Name = "gpSyncProgress";
      this.gpSyncProgress.Size = new System.Drawing.Size(508, 306);
      this.gpSyncProgress.TabIndex = 2;
      this.gpSyncProgress.Text = "Activity";
      // 
      // pbSyncProgress
      // 
      this.pbSyncProgress.EditValue = 0;
      this.pbSyncProgress.Location = new System.Drawing.Point(85, 51);
      this.pbSyncProgress.Name = "pbSyncProgress";
      this.pbSyncProgress.Size = new System.Drawing.Size(352, 10);
      this.pbSyncProgress.TabIndex = 5;
      // 
      // lblNextActivitySyncDate
      // 
      this.lblNextActivitySyncDate.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.lblNextActivitySyncDate.Location = new System.Drawing.Point(12, 118);
      this.lblNextActivitySyncDate.Name = "lblNextActivitySyncDate";
      this.lblNextActivitySyncDate.Size = new System.Drawing.Size(486, 39);
      this.lblNextActivitySyncDate.TabIndex = 3;
      this.lblNextActivitySyncDate.Text = resources.GetString("lblNextActivitySyncDate.Text");
      // 
      // btnClearLastSyncContact
      // 
      this.btnClearLastSyncContact.Location = new System.Drawing.Point(12, 169);
      this.btnClearLastSyncContact.Name = "btnClearLastSyncContact";
      this.btnClearLastSyncContact.Size = new System.Drawing.Size(236, 23);
      this.btnClearLastSyncContact.TabIndex = 2;
      this.btnClearLastSyncContact.Text = "Clear the last synchronization date";
      this.btnClearLastSyncContact.Click += new System.EventHandler(this.btnClearLastSyncContact_Click);
      // 
      // labelControl7
      // 
      this.labelControl7.Location = new System.Drawing.Point(10, 26);
      this.labelControl7.Name = "labelControl7";
      this.labelControl7.Size = new System.Drawing.Size(288, 13);
      this.labelControl7.TabIndex = 0;
      this.labelControl7.Text = "In progress activity: ";
      // 
      // cbSyncQueue
      // 
      this.cbSyncQueue.Enabled = false;
      this.cbSyncQueue.Location = new System.Drawing.Point(10, 45);
      this.cbSyncQueue.Name = "cbSyncQueue";
      this.cbSyncQueue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbSyncQueue.Properties.ReadOnly = true;
      this.cbSyncQueue.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbSyncQueue.Size = new System.Drawing.Size(488, 20);
      this.cbSyncQueue.TabIndex = 1;
      // 
      // groupContacts
      // 
      this.groupContacts.Controls.Add(this.btnRunFullSyncContacts);
      this.groupContacts.Controls.Add(this.cbContactOnCardIsNotCompulsory);
      this.groupContacts.Controls.Add(this.cbSyncContactsToOutlook);
      this.groupContacts.Controls.Add(this.label19);
      this.groupContacts.Controls.Add(this.cbSyncOnTimerTriggeredContacts);
      this.groupContacts.Controls.Add(this.cbSyncDirectionContacts);
      this.groupContacts.Controls.Add(this.label20);
      this.groupContacts.Location = new System.Drawing.Point(2, 11);
      this.groupContacts.Name = "groupContacts";
      this.groupContacts.Size = new System.Drawing.Size(514, 174);
      this.groupContacts.TabIndex = 5;
      this.groupContacts.Text = "Synchronization";
      // 
      // btnRunFullSyncContacts
      // 
      this.btnRunFullSyncContacts.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnRunFullSyncContacts.ImageOptions.Image")));
      this.btnRunFullSyncContacts.Location = new System.Drawing.Point(394, 29);
      this.btnRunFullSyncContacts.Name = "btnRunFullSyncContacts";
      this.btnRunFullSyncContacts.Size = new System.Drawing.Size(109, 23);
      this.btnRunFullSyncContacts.TabIndex = 4;
      this.btnRunFullSyncContacts.Text = "Start";
      this.btnRunFullSyncContacts.Click += new System.EventHandler(this.btnRunFullSyncContacts_Click);
      // 
      // cbContactOnCardIsNotCompulsory
      // 
      this.cbContactOnCardIsNotCompulsory.Location = new System.Drawing.Point(5, 52);
      this.cbContactOnCardIsNotCompulsory.Name = "cbContactOnCardIsNotCompulsory";
      this.cbContactOnCardIsNotCompulsory.Properties.Caption = "The contact does not need an activity in the data";
      this.cbContactOnCardIsNotCompulsory.Size = new System.Drawing.Size(449, 20);
      this.cbContactOnCardIsNotCompulsory.TabIndex = 3;
      // 
      // cbSyncContactsToOutlook
      // 
      this.cbSyncContactsToOutlook.Location = new System.Drawing.Point(5, 26);
      this.cbSyncContactsToOutlook.Name = "cbSyncContactsToOutlook";
      this.cbSyncContactsToOutlook.Properties.Caption = "To synchronize if the checkbox is chosen";
      this.cbSyncContactsToOutlook.Size = new System.Drawing.Size(195, 20);
      this.cbSyncContactsToOutlook.TabIndex = 0;
      // 
      // label19
      // 
      this.label19.Location = new System.Drawing.Point(5, 78);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(68, 13);
      this.label19.TabIndex = 1;
      this.label19.Text = "Direction:";
      // 
      // cbSyncOnTimerTriggeredContacts
      // 
      this.cbSyncOnTimerTriggeredContacts.Location = new System.Drawing.Point(5, 142);
      this.cbSyncOnTimerTriggeredContacts.Name = "cbSyncOnTimerTriggeredContacts";
      this.cbSyncOnTimerTriggeredContacts.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbSyncOnTimerTriggeredContacts.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbSyncOnTimerTriggeredContacts.Size = new System.Drawing.Size(214, 20);
      this.cbSyncOnTimerTriggeredContacts.TabIndex = 2;
      // 
      // cbSyncDirectionContacts
      // 
      this.cbSyncDirectionContacts.Location = new System.Drawing.Point(5, 97);
      this.cbSyncDirectionContacts.Name = "cbSyncDirectionContacts";
      this.cbSyncDirectionContacts.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
      new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.cbSyncDirectionContacts.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.cbSyncDirectionContacts.Size = new System.Drawing.Size(214, 20);
      this.cbSyncDirectionContacts.TabIndex = 2;
      this.cbSyncDirectionContacts.SelectedIndexChanged += new System.EventHandler(this.cbSyncDirectionContacts_SelectedIndexChanged);
      // 
      // label20
      // 
      this.label20.Location = new System.Drawing.Point(5, 123);
      this.label20.Name = "label20";
      this.label20.Size = new System.Drawing.Size(38, 13);
      this.label20.TabIndex = 1;
      this.label20.Text = "Mode:";
      // 
      // xtraTabPage5
      // 
      this.xtraTabPage5.Controls.Add(this.btnCancelSync);
      this.xtraTabPage5.Controls.Add(this.panelClear);
      this.xtraTabPage5.Controls.Add(this.progressPanel1);
      this.xtraTabPage5.Controls.Add(this.labelControl1);
      this.xtraTabPage5.Name = "xtraTabPage5";
      this.xtraTabPage5.Size = new System.Drawing.Size(520, 510);
      this.xtraTabPage5.Text = "Realtime - Contact only";
      // 
      // btnCancelSync
      // 
      this.btnCancelSync.Location = new System.Drawing.Point(201, 277);
      this.btnCancelSync.Name = "btnCancelSync";
      this.btnCancelSync.Size = new System.Drawing.Size(75, 23);
      this.btnCancelSync.TabIndex = 5;
      this.btnCancelSync.Text = "Cancel";
      this.btnCancelSync.Visible = false;
      this.btnCancelSync.Click += new System.EventHandler(this.btnCancelSync_Click);
      // 
      // panelClear
      // 
      this.panelClear.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.panelClear.Controls.Add(this.groupCalendar);
      this.panelClear.Controls.Add(this.groupClearContacts);
      this.panelClear.Location = new System.Drawing.Point(70, 73);
      this.panelClear.Name = "panelClear";
      this.panelClear.Size = new System.Drawing.Size(369, 115);
      this.panelClear.TabIndex = 4;
      // 
      // groupCalendar
      // 
      this.groupCalendar.Controls.Add(this.btnClearCalendar);
      this.groupCalendar.Location = new System.Drawing.Point(10, 5);
      this.groupCalendar.Name = "groupCalendar";
      this.groupCalendar.Size = new System.Drawing.Size(170, 100);
      this.groupCalendar.TabIndex = 0;
      this.groupCalendar.Text = "Calendar";
      // 
      // btnClearCalendar
      // 
      this.btnClearCalendar.Location = new System.Drawing.Point(5, 44);
      this.btnClearCalendar.Name = "btnClearCalendar";
      this.btnClearCalendar.Size = new System.Drawing.Size(160, 23);
      this.btnClearCalendar.TabIndex = 0;
      this.btnClearCalendar.Text = "Clear the last synchronization date";
      this.btnClearCalendar.Click += new System.EventHandler(this.btnClearCalendar_Click);
      // 
      // groupClearContacts
      // 
      this.groupClearContacts.Controls.Add(this.btnClearContacts);
      this.groupClearContacts.Location = new System.Drawing.Point(186, 5);
      this.groupClearContacts.Name = "groupClearContacts";
      this.groupClearContacts.Size = new System.Drawing.Size(172, 100);
      this.groupClearContacts.TabIndex = 2;
      this.groupClearContacts.Text = "Contacts";
      // 
      // btnClearContacts
      // 
      this.btnClearContacts.Location = new System.Drawing.Point(5, 44);
      this.btnClearContacts.Name = "btnClearContacts";
      this.btnClearContacts.Size = new System.Drawing.Size(162, 23);
      this.btnClearContacts.TabIndex = 0;
      this.btnClearContacts.Text = "Stop && Run queue ?";
      this.btnClearContacts.Click += new System.EventHandler(this.btnClearContacts_Click);
      // 
      // progressPanel1
      // 
      this.progressPanel1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.progressPanel1.Appearance.Options.UseFont = true;
      this.progressPanel1.Caption = "Please Wait";
      this.progressPanel1.Description = "Loading ...";
      this.progressPanel1.Location = new System.Drawing.Point(147, 205);
      this.progressPanel1.Name = "progressPanel1";
      this.progressPanel1.Size = new System.Drawing.Size(246, 66);
      this.progressPanel1.TabIndex = 3;
      this.progressPanel1.Text = "progressPanel1";
      this.progressPanel1.Visible = false;
      // 
      // labelControl1
      // 
      this.labelControl1.AllowHtmlString = true;
      this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
      this.labelControl1.Location = new System.Drawing.Point(3, 16);
      this.labelControl1.Name = "labelControl1";
      this.labelControl1.Size = new System.Drawing.Size(514, 26);
      this.labelControl1.TabIndex = 1;
      this.labelControl1.Text = "Label synchronization data";
      // 
      // btnSave
      // 
      this.btnSave.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
      this.btnSave.Appearance.Options.UseFont = true;
      this.btnSave.Location = new System.Drawing.Point(377, 581);
      this.btnSave.Name = "btnSave";
      this.btnSave.Size = new System.Drawing.Size(75, 23);
      this.btnSave.TabIndex = 23;
      this.btnSave.Text = "&Save";
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Location = new System.Drawing.Point(458, 581);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 24;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // pbBar
      // 
      this.pbBar.EditValue = 0;
      this.pbBar.Location = new System.Drawing.Point(13, 580);
      this.pbBar.Name = "pbBar";
      this.pbBar.Size = new System.Drawing.Size(514, 24);
      this.pbBar.TabIndex = 6;
      // 
      // SyncSettingsForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(548, 616);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnSave);
      this.Controls.Add(this.tbcSettings);
      this.Controls.Add(this.label15);
      this.Controls.Add(this.pbBar);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SyncSettingsForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Settings";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SyncSettingsForm_FormClosing);
      this.Load += new System.EventHandler(this.SyncSettingsForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.tbcSettings)).EndInit();
      this.tbcSettings.ResumeLayout(false);
      this.xtraTabPage1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.groupActivity)).EndInit();
      this.groupActivity.ResumeLayout(false);
      this.groupActivity.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbCalendarOnCardIsNotCompulsory.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncCalendarToOutlook.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncOnTimerTriggered.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncDirection.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
      this.groupControl1.ResumeLayout(false);
      this.groupControl1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbCbDateFolder.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbFolderActivity.Properties)).EndInit();
      this.xtraTabPage4.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.tbcSyncStatus)).EndInit();
      this.tbcSyncStatus.ResumeLayout(false);
      this.xtraTabPage3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gpSyncProgress)).EndInit();
      this.gpSyncProgress.ResumeLayout(false);
      this.gpSyncProgress.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbSyncProgress.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncQueue.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.groupContacts)).EndInit();
      this.groupContacts.ResumeLayout(false);
      this.groupContacts.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cbContactOnCardIsNotCompulsory.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncContactsToOutlook.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncOnTimerTriggeredContacts.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.cbSyncDirectionContacts.Properties)).EndInit();
      this.xtraTabPage5.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.panelClear)).EndInit();
      this.panelClear.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.groupCalendar)).EndInit();
      this.groupCalendar.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.groupClearContacts)).EndInit();
      this.groupClearContacts.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pbBar.Properties)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion
    protected DevExpress.XtraEditors.SimpleButton btnCancel;
    private DevExpress.XtraBars.FormAssistant formAssistant1;
    private DevExpress.XtraEditors.GroupControl groupControl1;
    private DevExpress.XtraEditors.LabelControl labelControl12;
    private DevExpress.XtraEditors.LabelControl labelControl13;
    private DevExpress.XtraEditors.LabelControl labelControl11;
    private DevExpress.XtraEditors.LabelControl labelControl3;
    private DevExpress.XtraEditors.LabelControl labelControl4;
    private DevExpress.XtraEditors.LabelControl lblNextActivitySyncDate;
    private DevExpress.XtraEditors.LabelControl label15;
    private DevExpress.XtraEditors.ComboBoxEdit cbSyncDirection;
    private DevExpress.XtraEditors.ComboBoxEdit cbCbDateFolder;
    private DevExpress.XtraEditors.CheckEdit cbSyncCalendarToOutlook;
    private DevExpress.XtraEditors.LabelControl lblMailSyncActivity;
    private DevExpress.XtraEditors.SimpleButton btnRunFullSyncContacts;
    private DevExpress.XtraEditors.SimpleButton btnClearContacts;
    private DevExpress.XtraEditors.SimpleButton btnClearCalendar;
    private DevExpress.XtraEditors.SimpleButton btnClearLastSyncContact;
    private DevExpress.XtraEditors.GroupControl groupContacts;
    private DevExpress.XtraEditors.LabelControl label19;
    private DevExpress.XtraEditors.ComboBoxEdit cbSyncOnTimerTriggeredContacts;
    private DevExpress.XtraEditors.LabelControl label20;
    private DevExpress.XtraTab.XtraTabControl tbcSettings;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
    private DevExpress.XtraEditors.SimpleButton btnSyncNowActivity;
    private DevExpress.XtraEditors.ComboBoxEdit cbSyncOnTimerTriggered;
    private DevExpress.XtraEditors.LabelControl labelControl7;
    private DevExpress.XtraEditors.ComboBoxEdit cbFolderActivity;
    private DevExpress.XtraEditors.ComboBoxEdit cbSyncDirectionContacts;
    private DevExpress.XtraEditors.SimpleButton btnSave;
    private DevExpress.XtraEditors.CheckEdit cbContactOnCardIsNotCompulsory;
    private DevExpress.XtraEditors.CheckEdit cbCalendarOnCardIsNotCompulsory;
    private DevExpress.XtraEditors.CheckEdit cbSyncContactsToOutlook;
    private DevExpress.XtraEditors.LabelControl labelControl1;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage4;
    private DevExpress.XtraEditors.GroupControl gpSyncProgress;
    private DevExpress.XtraEditors.SimpleButton btnCancelSync;
    private DevExpress.XtraTab.XtraTabPage xtraTabPage5;
    private DevExpress.XtraEditors.MarqueeProgressBarControl pbBar;
    private DevExpress.XtraEditors.GroupControl groupActivity;
    private DevExpress.XtraTab.XtraTabControl tbcSyncStatus;
    private DevExpress.XtraEditors.MarqueeProgressBarControl pbSyncProgress;
    private DevExpress.XtraEditors.ComboBoxEdit cbSyncQueue;
    private DevExpress.XtraEditors.PanelControl panelClear;
    private DevExpress.XtraEditors.GroupControl groupCalendar;
    private DevExpress.XtraEditors.GroupControl groupClearContacts;
    private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
  }
}
