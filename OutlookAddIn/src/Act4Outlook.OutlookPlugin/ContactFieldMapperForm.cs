/*
 * A modal WinForms dialog that edits how Outlook contact fields map onto Act fields. It also edits
 * which mapped Act fields are used for duplicate checks, what happens to contacts that already
 * exist, and default alert, history and opportunity settings. Before the form loads, the caller
 * must set the public lists, Map, FieldToDupeCheck and the defaults. ContactFieldMapperForm_Load
 * copies these into the controls, and the data grid holds one row per Outlook field. On OK,
 * btnOK_Click rebuilds Map, FieldToDupeCheck and OverwriteAction from the grid and combo boxes.
 * Several controls are left internal so the caller can read the other choices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Act4Outlook.OutlookPlugin
{
    /// <summary>
    /// Holds no state beyond its properties and controls. The grid's three columns are, in order,
    /// the read-only Outlook field name, the chosen Act field, and the duplicate-check flag.
    /// </summary>
    internal class ContactFieldMapperForm : Form
    {
        // This refers to the data to link from Outlook -> Act
        public Act4Outlook.Shared.ContactFieldMap Map { get; set; }
        // ActCRM fields that can accept something
        public List<string> ActFields { get; set; }
        // This data is a list of "activity types" only used for the alerts generated, so no nee to re-look them up
        public List<string> ActivityTypes { get; set; }
        // This data is a list of "history types" for the history tab
        public List<string> HistoryTypes { get; set; }
        // This determines the users defined behaviour for contacts they already have in Act
        // currently accept k,o,a
        public string OverwriteAction { get; set; }

        // List of opportunity processes
        public List<string> Processes { get; set; }

        // List of opporutnity products
        public List<string> Products { get; set; }

        // Act api object
        public MelriVia.OutlookAddin.Classes.ApiHelper Act { get; set; }

        // Kapi object
        public MelriVia.OutlookAddin.Classes.KapiHelper Kapi { get; set; }

        // Integer to track which API to use
        public int ApiType { get; set; }

        // Default process from the config
        public string Process { get; set; }

        // Default stage from the config
        public string Stage { get; set; }

        // This marker is used to track which fields are applied to the duplication checking
        public HashSet<string> FieldToDupeCheck { get; set; }

        /// <summary>
        /// Only builds the controls. The data properties are first read in the Load handler, so
        /// they can be set any time before the form is shown.
        /// </summary>
        public ContactFieldMapperForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order here matters. Setting cbProcess.Text selects a matching process, which fires
        /// cbProcess_SelectedIndexChanged and fills cbStage from the API. Only after that can
        /// cbStage.Text find the configured Stage among the items.
        /// </summary>
        private void LoadComboBoxes()
        {
            LoadOppCombos();
            cbProcess.Text = Process;
            cbStage.Text = Stage;
            // Not sure how to avoid a gui call for this, but it makes
            // total sense if we want to preload a default value loaded
            // from a config file.
        }

        private void LoadOppCombos()
        {
            // Processes and Products must be non-null before Load, because ToArray is called on
            // them directly.
            cbProcess.Items.AddRange(Processes.ToArray());
            cbProduct.Items.AddRange(Products.ToArray());
        }

        private void ContactFieldMapperForm_Load(object sender, EventArgs e)
        {
            LoadComboBoxes();
            cbExisting.Items.Add("Keep");
            cbExisting.Items.Add("Overwrite");
            cbExisting.Items.Add("Ask");
            // The grid is filled before the Existing Contacts choice is set. cbType keeps the
            // designer's placeholder items unless the caller has run GetActivityTypes.
            PopulateDGV();
            if (string.IsNullOrEmpty(OverwriteAction))
            {
                // Index 2 is "Ask", the third item added above, so an unset OverwriteAction
                // defaults to asking.
                cbExisting.SelectedIndex = 2;
            }
            else
            {
                // FindStringExact ignores case but needs the whole item text. A value such as
                // "Overwrite" or "keep" matches, while anything else returns -1 and leaves nothing
                // selected.
                cbExisting.SelectedIndex = cbExisting.FindStringExact(OverwriteAction);
            }
            if (string.IsNullOrEmpty(cbType.Text))
            {
                // Picks the first entry in sorted order. The OK button refuses to continue while
                // this combo box is empty.
                cbType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Replaces the designer's placeholder activity types with ActivityTypes. It is not called
        /// by the form itself, so the caller must run it, with ActivityTypes set, before showing
        /// the form.
        /// </summary>
        internal void GetActivityTypes()
        {
            cbType.Items.Clear();
            cbType.Items.AddRange(this.ActivityTypes.ToArray());
        }

        /// <summary>
        /// Like GetActivityTypes, this must be called by the caller. The form never reads the
        /// selected history type back.
        /// </summary>
        internal void GetHistoryTypes()
        {
            cbHistoryType.Items.Clear();
            cbHistoryType.Items.AddRange(this.HistoryTypes.ToArray());
        }

        /// <summary>
        /// Rebuilds the grid from Map and FieldToDupeCheck, with one row per Outlook field in a
        /// fixed order. Clearing first means a second call does not duplicate rows or Act field
        /// choices.
        /// </summary>
        private void PopulateDGV()
        {
            dgv.Rows.Clear();
            colActField.Items.Clear();
            // The empty first choice lets a row be left unmapped. On OK, it reads back as an empty
            // string.
            colActField.Items.Add("");
            colActField.Items.AddRange(ActFields.ToArray());
            // Each row is wrapped separately. If reading Map or the set throws, for example when
            // either is null, only that row is dropped and the rest still load. A dropped row
            // later reads back as "" in GetRowValue.
            try { dgv.Rows.Add("IMAddress", Map.IMAddress, GetDupeCheckByIndex(Map.IMAddress)); } catch { }
            try { dgv.Rows.Add("Department", Map.Department, GetDupeCheckByIndex(Map.Department)); } catch { }
            try { dgv.Rows.Add("Birthday", Map.Birthday, GetDupeCheckByIndex(Map.Birthday)); } catch { }
            try { dgv.Rows.Add("Website", Map.Website, GetDupeCheckByIndex(Map.Website)); } catch { }
            try { dgv.Rows.Add("PrimaryPhone", Map.PrimaryPhone, GetDupeCheckByIndex(Map.PrimaryPhone)); } catch { }
            try { dgv.Rows.Add("HomePhone", Map.HomePhone, GetDupeCheckByIndex(Map.HomePhone)); } catch { }
            try { dgv.Rows.Add("MobilePhone", Map.MobilePhone, GetDupeCheckByIndex(Map.MobilePhone)); } catch { }
            try { dgv.Rows.Add("FaxPhone", Map.FaxPhone, GetDupeCheckByIndex(Map.FaxPhone)); } catch { }
            try { dgv.Rows.Add("OtherPhone", Map.OtherPhone, GetDupeCheckByIndex(Map.OtherPhone)); } catch { }
            try { dgv.Rows.Add("Email1", Map.Email1, GetDupeCheckByIndex(Map.Email1)); } catch { }
            try { dgv.Rows.Add("Email2", Map.Email2, GetDupeCheckByIndex(Map.Email2)); } catch { }
            try { dgv.Rows.Add("Email3", Map.Email3, GetDupeCheckByIndex(Map.Email3)); } catch { }
            try { dgv.Rows.Add("BusAddress", Map.BusAddress, GetDupeCheckByIndex(Map.BusAddress)); } catch { }
            try { dgv.Rows.Add("BusCity", Map.BusCity, GetDupeCheckByIndex(Map.BusCity)); } catch { }
            try { dgv.Rows.Add("BusProvince", Map.BusProvince, GetDupeCheckByIndex(Map.BusProvince)); } catch { }
            try { dgv.Rows.Add("BusPostalCode", Map.BusPostalCode, GetDupeCheckByIndex(Map.BusPostalCode)); } catch { }
            try { dgv.Rows.Add("BusCountry", Map.BusCountry, GetDupeCheckByIndex(Map.BusCountry)); } catch { }
            try { dgv.Rows.Add("HomeAddress", Map.HomeAddress, GetDupeCheckByIndex(Map.HomeAddress)); } catch { }
            try { dgv.Rows.Add("HomeCity", Map.HomeCity, GetDupeCheckByIndex(Map.HomeCity)); } catch { }
            try { dgv.Rows.Add("HomeProvince", Map.HomeProvince, GetDupeCheckByIndex(Map.HomeProvince)); } catch { }
            try { dgv.Rows.Add("HomePostalCode", Map.HomePostalCode, GetDupeCheckByIndex(Map.HomePostalCode)); } catch { }
            try { dgv.Rows.Add("HomeCountry", Map.HomeCountry, GetDupeCheckByIndex(Map.HomeCountry)); } catch { }
            try { dgv.Rows.Add("MailingAddress", Map.MailingAddress, GetDupeCheckByIndex(Map.MailingAddress)); } catch { }
            try { dgv.Rows.Add("MailingCity", Map.MailingCity, GetDupeCheckByIndex(Map.MailingCity)); } catch { }
            try { dgv.Rows.Add("MailingProvince", Map.MailingProvince, GetDupeCheckByIndex(Map.MailingProvince)); } catch { }
            try { dgv.Rows.Add("MailingPostalCode", Map.MailingPostalCode, GetDupeCheckByIndex(Map.MailingPostalCode)); } catch { }
            try { dgv.Rows.Add("MailingCountry", Map.MailingCountry, GetDupeCheckByIndex(Map.MailingCountry)); } catch { }
            try { dgv.Rows.Add("OtherAddress", Map.OtherAddress, GetDupeCheckByIndex(Map.OtherAddress)); } catch { }
            try { dgv.Rows.Add("OtherCity", Map.OtherCity, GetDupeCheckByIndex(Map.OtherCity)); } catch { }
            try { dgv.Rows.Add("OtherProvince", Map.OtherProvince, GetDupeCheckByIndex(Map.OtherProvince)); } catch { }
            try { dgv.Rows.Add("OtherPostalCode", Map.OtherPostalCode, GetDupeCheckByIndex(Map.OtherPostalCode)); } catch { }
            try { dgv.Rows.Add("OtherCountry", Map.OtherCountry, GetDupeCheckByIndex(Map.OtherCountry)); } catch { }
            try { dgv.Rows.Add("JobTitle", Map.JobTitle, GetDupeCheckByIndex(Map.JobTitle)); } catch { }
        }

        /// <summary>
        /// Turns a grid cell value into text, giving "" for null, so later string handling needs no
        /// null checks.
        /// </summary>
        private string GetValue(object o)
        {
            if (o != null)
            {
                return o.ToString();
            }
            return "";
        }

        /// <summary>
        /// The set is keyed by Act field name, not Outlook field name. For example, if Email1 is
        /// mapped to "E-mail" and "E-mail" is in the set, every row mapped to "E-mail" shows as
        /// ticked. An unmapped row (null or "") is never ticked.
        /// </summary>
        private bool GetDupeCheckByIndex(string field)
        {
            if (String.IsNullOrEmpty(field)) {
                return false;
            }
            if (FieldToDupeCheck.Contains(field))
            {
                return true;
            }
            return false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The alert activity type is required. The user is sent to the Alerts tab and the form
            // stays open.
            if (string.IsNullOrEmpty(cbType.Text))
            {
                MessageBox.Show("Please choose an activity type for alerts.", "Contact Field Mapper", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                tabControl.SelectedTab = tabAlert;
                return;
            }
            // A new map object is built, so the object passed in earlier is not changed. The
            // caller must read Map again after OK.
            Map = new Shared.ContactFieldMap();
            Map.IMAddress = GetRowValue("IMAddress");
            Map.Department = GetRowValue("Department");
            Map.Birthday = GetRowValue("Birthday");
            Map.Website = GetRowValue("Website");
            Map.PrimaryPhone = GetRowValue("PrimaryPhone");
            Map.HomePhone = GetRowValue("HomePhone");
            Map.MobilePhone = GetRowValue("MobilePhone");
            Map.FaxPhone = GetRowValue("FaxPhone");
            Map.OtherPhone = GetRowValue("OtherPhone");
            Map.Email1 = GetRowValue("Email1");
            Map.Email2 = GetRowValue("Email2");
            Map.Email3 = GetRowValue("Email3");
            Map.BusAddress = GetRowValue("BusAddress");
            Map.BusCity = GetRowValue("BusCity");
            Map.BusProvince = GetRowValue("BusProvince");
            Map.BusPostalCode = GetRowValue("BusPostalCode");
            Map.BusCountry = GetRowValue("BusCountry");
            Map.HomeAddress = GetRowValue("HomeAddress");
            Map.HomeCity = GetRowValue("HomeCity");
            Map.HomeProvince = GetRowValue("HomeProvince");
            Map.HomePostalCode = GetRowValue("HomePostalCode");
            Map.HomeCountry = GetRowValue("HomeCountry");
            Map.MailingAddress = GetRowValue("MailingAddress");
            Map.MailingCity = GetRowValue("MailingCity");
            Map.MailingProvince = GetRowValue("MailingProvince");
            Map.MailingPostalCode = GetRowValue("MailingPostalCode");
            Map.MailingCountry = GetRowValue("MailingCountry");
            Map.OtherAddress = GetRowValue("OtherAddress");
            Map.OtherCity = GetRowValue("OtherCity");
            Map.OtherProvince = GetRowValue("OtherProvince");
            Map.OtherPostalCode = GetRowValue("OtherPostalCode");
            Map.OtherCountry = GetRowValue("OtherCountry");
            Map.JobTitle = GetRowValue("JobTitle");
            // The set is rebuilt from scratch, so unticking a row removes its field from the set.
            FieldToDupeCheck = new HashSet<string>();
            for (var i = 0; i < dgv.Rows.Count; i++)
            {
                // PopulateDGV puts a bool in the third cell of every row, so its text is "True" or
                // "False" and parses. A ticked row with no Act field adds an empty string to the
                // set.
                var dupeCheck = bool.Parse(GetValue(this.dgv.Rows[i].Cells[2].Value));
                var actFieldName = GetValue(this.dgv.Rows[i].Cells[1].Value);
                if (dupeCheck)
                {
                    this.FieldToDupeCheck.Add(actFieldName);
                }
            }
            // The stored value is the item text ("Keep", "Overwrite" or "Ask"), or "" if nothing
            // was selected.
            OverwriteAction = this.cbExisting.Text;
            // Setting DialogResult closes a form shown with ShowDialog and reports OK to the
            // caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Does a linear, case-insensitive search on the Outlook field name in the first column.
        /// The first match wins. It returns "" when no row matches or the Act cell is empty.
        /// </summary>
        private string GetRowValue(string outlookField) {
            foreach (DataGridViewRow dr in dgv.Rows)
            {
                if (dr.Cells[0].Value.ToString().ToLower() == outlookField.ToLower())
                {
                    if (dr.Cells[1].Value != null)
                    {
                        return dr.Cells[1].Value.ToString();
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            return "";
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing a modal form this way reports Cancel. Map, FieldToDupeCheck and
            // OverwriteAction keep the values the caller gave.
            this.Close();
        }

        private void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handling DataError at all stops the grid from showing its default error dialog. This
            // happens, for example, when a stored Act field is not among colActField's choices.
            e.Cancel = true;
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {

        }

        private void cbProcess_SelectedIndexChanged(object sender, EventArgs e)
        {
            string selectedProcess = this.cbProcess.Text;
            List<string> newStages;

            // The list is cleared first so stages from the previously chosen process do not
            // remain.
            this.cbStage.Items.Clear();

            // ApiType chooses the helper that supplies stages: 0 uses Act and 1 uses Kapi.
            // Whichever helper is chosen must be set before a process is selected, including the
            // selection made during Load.
            switch (ApiType)
            {
                case 0:
                    // old api
                    newStages = Act.GetStagesForProcess(selectedProcess);
                    break;
                case 1:
                    // new api
                    newStages = Kapi.GetStagesForProcess(selectedProcess);
                    break;
                default:
                    newStages = null;
                    break;
            }

            this.cbStage.Items.AddRange(newStages.ToArray());
        }

        /// <summary>
        /// Disposes the designer's component container when present, then lets the base Form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. colActField and the type combo boxes are sorted, so added items are
        /// shown alphabetically. numQuantity is limited to 1 through 1,000,000, and numCloseDays
        /// starts at 30.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContactFieldMapperForm));
            this.dgv = new System.Windows.Forms.DataGridView();
            this.colOutlookField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActField = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colDupeCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.lblMappingInfo = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpMapping = new System.Windows.Forms.GroupBox();
            this.grpExisting = new System.Windows.Forms.GroupBox();
            this.lblExisting = new System.Windows.Forms.Label();
            this.cbExisting = new System.Windows.Forms.ComboBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabContact = new System.Windows.Forms.TabPage();
            this.tabAlert = new System.Windows.Forms.TabPage();
            this.grpAlert = new System.Windows.Forms.GroupBox();
            this.chkAlert = new System.Windows.Forms.CheckBox();
            this.lblType = new System.Windows.Forms.Label();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.tabHistory = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblHistoryType = new System.Windows.Forms.Label();
            this.cbHistoryType = new System.Windows.Forms.ComboBox();
            this.tabOpportunity = new System.Windows.Forms.TabPage();
            this.lblDays = new System.Windows.Forms.Label();
            this.lblCloseDays = new System.Windows.Forms.Label();
            this.numCloseDays = new System.Windows.Forms.NumericUpDown();
            this.lblQuantity = new System.Windows.Forms.Label();
            this.numQuantity = new System.Windows.Forms.NumericUpDown();
            this.cbProduct = new System.Windows.Forms.ComboBox();
            this.lblProduct = new System.Windows.Forms.Label();
            this.cbStage = new System.Windows.Forms.ComboBox();
            this.lblStage = new System.Windows.Forms.Label();
            this.cbProcess = new System.Windows.Forms.ComboBox();
            this.lblProcess = new System.Windows.Forms.Label();
            this.lblOppInfo = new System.Windows.Forms.Label();
            this.tabExtra = new System.Windows.Forms.TabPage();
            this.grpExtra = new System.Windows.Forms.GroupBox();
            this.txtExtraValue = new System.Windows.Forms.TextBox();
            this.cbExtraField = new System.Windows.Forms.ComboBox();
            this.lblExtraInfo = new System.Windows.Forms.Label();
            this.lblExtraValue = new System.Windows.Forms.Label();
            this.lblExtraField = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).BeginInit();
            this.grpMapping.SuspendLayout();
            this.grpExisting.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabContact.SuspendLayout();
            this.tabAlert.SuspendLayout();
            this.grpAlert.SuspendLayout();
            this.tabHistory.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabOpportunity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCloseDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numQuantity)).BeginInit();
            this.tabExtra.SuspendLayout();
            this.grpExtra.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgv
            // 
            this.dgv.AllowUserToAddRows = false;
            this.dgv.AllowUserToDeleteRows = false;
            this.dgv.AllowUserToOrderColumns = true;
            this.dgv.AllowUserToResizeRows = false;
            this.dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgv.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colOutlookField,
            this.colActField,
            this.colDupeCheck});
            this.dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv.Location = new System.Drawing.Point(6, 42);
            this.dgv.MultiSelect = false;
            this.dgv.Name = "dgv";
            this.dgv.RowHeadersVisible = false;
            this.dgv.Size = new System.Drawing.Size(554, 328);
            this.dgv.TabIndex = 0;
            this.dgv.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgv_DataError);
            // 
            // colOutlookField
            // 
            this.colOutlookField.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colOutlookField.HeaderText = "Outlook Field";
            this.colOutlookField.Name = "colOutlookField";
            this.colOutlookField.ReadOnly = true;
            this.colOutlookField.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colActField
            // 
            this.colActField.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colActField.HeaderText = "Act Field";
            this.colActField.Name = "colActField";
            this.colActField.Sorted = true;
            // 
            // colDupeCheck
            // 
            this.colDupeCheck.HeaderText = "Duplicate Check";
            this.colDupeCheck.Name = "colDupeCheck";
            // 
            // lblMappingInfo
            // 
            this.lblMappingInfo.AutoSize = true;
            this.lblMappingInfo.Location = new System.Drawing.Point(6, 16);
            this.lblMappingInfo.Name = "lblMappingInfo";
            this.lblMappingInfo.Size = new System.Drawing.Size(322, 13);
            this.lblMappingInfo.TabIndex = 1;
            this.lblMappingInfo.Text = "Choose the Act field for each Outlook field:";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(420, 523);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(104, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(527, 523);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // grpMapping
            // 
            this.grpMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpMapping.Controls.Add(this.lblMappingInfo);
            this.grpMapping.Controls.Add(this.dgv);
            this.grpMapping.Location = new System.Drawing.Point(6, 6);
            this.grpMapping.Name = "grpMapping";
            this.grpMapping.Size = new System.Drawing.Size(570, 376);
            this.grpMapping.TabIndex = 4;
            this.grpMapping.TabStop = false;
            this.grpMapping.Text = "Field Mapping";
            // 
            // grpExisting
            // 
            this.grpExisting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpExisting.Controls.Add(this.lblExisting);
            this.grpExisting.Controls.Add(this.cbExisting);
            this.grpExisting.Location = new System.Drawing.Point(6, 388);
            this.grpExisting.Name = "grpExisting";
            this.grpExisting.Size = new System.Drawing.Size(570, 64);
            this.grpExisting.TabIndex = 5;
            this.grpExisting.TabStop = false;
            this.grpExisting.Text = "Existing Contacts";
            // 
            // lblExisting
            // 
            this.lblExisting.AutoSize = true;
            this.lblExisting.Location = new System.Drawing.Point(12, 35);
            this.lblExisting.Name = "lblExisting";
            this.lblExisting.Size = new System.Drawing.Size(137, 13);
            this.lblExisting.TabIndex = 1;
            this.lblExisting.Text = "If the contact already exists:";
            // 
            // cbExisting
            // 
            this.cbExisting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbExisting.FormattingEnabled = true;
            this.cbExisting.Location = new System.Drawing.Point(176, 32);
            this.cbExisting.Name = "cbExisting";
            this.cbExisting.Size = new System.Drawing.Size(326, 21);
            this.cbExisting.TabIndex = 0;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabContact);
            this.tabControl.Controls.Add(this.tabAlert);
            this.tabControl.Controls.Add(this.tabHistory);
            this.tabControl.Controls.Add(this.tabOpportunity);
            this.tabControl.Controls.Add(this.tabExtra);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(590, 487);
            this.tabControl.TabIndex = 2;
            // 
            // tabContact
            // 
            this.tabContact.BackColor = System.Drawing.SystemColors.Control;
            this.tabContact.Controls.Add(this.grpMapping);
            this.tabContact.Controls.Add(this.grpExisting);
            this.tabContact.Location = new System.Drawing.Point(4, 22);
            this.tabContact.Name = "tabContact";
            this.tabContact.Padding = new System.Windows.Forms.Padding(3);
            this.tabContact.Size = new System.Drawing.Size(582, 461);
            this.tabContact.TabIndex = 0;
            this.tabContact.Text = "Contacts";
            // 
            // tabAlert
            // 
            this.tabAlert.BackColor = System.Drawing.SystemColors.Control;
            this.tabAlert.Controls.Add(this.grpAlert);
            this.tabAlert.Location = new System.Drawing.Point(4, 22);
            this.tabAlert.Name = "tabAlert";
            this.tabAlert.Padding = new System.Windows.Forms.Padding(3);
            this.tabAlert.Size = new System.Drawing.Size(582, 461);
            this.tabAlert.TabIndex = 1;
            this.tabAlert.Text = "Alerts";
            // 
            // grpAlert
            // 
            this.grpAlert.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpAlert.Controls.Add(this.chkAlert);
            this.grpAlert.Controls.Add(this.lblType);
            this.grpAlert.Controls.Add(this.cbType);
            this.grpAlert.Location = new System.Drawing.Point(6, 6);
            this.grpAlert.Name = "grpAlert";
            this.grpAlert.Size = new System.Drawing.Size(570, 94);
            this.grpAlert.TabIndex = 17;
            this.grpAlert.TabStop = false;
            this.grpAlert.Text = "Alerts";
            // 
            // chkAlert
            // 
            this.chkAlert.AutoSize = true;
            this.chkAlert.Location = new System.Drawing.Point(9, 61);
            this.chkAlert.Name = "chkAlert";
            this.chkAlert.Size = new System.Drawing.Size(516, 17);
            this.chkAlert.TabIndex = 2;
            this.chkAlert.Text = "Create an activity as an alert";
            this.chkAlert.UseVisualStyleBackColor = true;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(6, 27);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(71, 13);
            this.lblType.TabIndex = 1;
            this.lblType.Text = "Activity type:";
            // 
            // cbType
            // 
            this.cbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbType.FormattingEnabled = true;
            this.cbType.Items.AddRange(new object[] {
            "Activity Type 1",
            "Activity Type 2",
            "Activity Type 3"});
            this.cbType.Location = new System.Drawing.Point(93, 24);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(310, 21);
            this.cbType.Sorted = true;
            this.cbType.TabIndex = 0;
            // 
            // tabHistory
            // 
            this.tabHistory.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tabHistory.Controls.Add(this.groupBox1);
            this.tabHistory.Location = new System.Drawing.Point(4, 22);
            this.tabHistory.Name = "tabHistory";
            this.tabHistory.Size = new System.Drawing.Size(582, 461);
            this.tabHistory.TabIndex = 2;
            this.tabHistory.Text = "History";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lblHistoryType);
            this.groupBox1.Controls.Add(this.cbHistoryType);
            this.groupBox1.Location = new System.Drawing.Point(3, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(570, 66);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "History";
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // lblHistoryType
            // 
            this.lblHistoryType.AutoSize = true;
            this.lblHistoryType.Location = new System.Drawing.Point(6, 30);
            this.lblHistoryType.Name = "lblHistoryType";
            this.lblHistoryType.Size = new System.Drawing.Size(69, 13);
            this.lblHistoryType.TabIndex = 1;
            this.lblHistoryType.Text = "History type:";
            // 
            // cbHistoryType
            // 
            this.cbHistoryType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHistoryType.FormattingEnabled = true;
            this.cbHistoryType.Location = new System.Drawing.Point(106, 27);
            this.cbHistoryType.Name = "cbHistoryType";
            this.cbHistoryType.Size = new System.Drawing.Size(318, 21);
            this.cbHistoryType.Sorted = true;
            this.cbHistoryType.TabIndex = 0;
            // 
            // tabOpportunity
            // 
            this.tabOpportunity.BackColor = System.Drawing.SystemColors.Control;
            this.tabOpportunity.Controls.Add(this.lblDays);
            this.tabOpportunity.Controls.Add(this.lblCloseDays);
            this.tabOpportunity.Controls.Add(this.numCloseDays);
            this.tabOpportunity.Controls.Add(this.lblQuantity);
            this.tabOpportunity.Controls.Add(this.numQuantity);
            this.tabOpportunity.Controls.Add(this.cbProduct);
            this.tabOpportunity.Controls.Add(this.lblProduct);
            this.tabOpportunity.Controls.Add(this.cbStage);
            this.tabOpportunity.Controls.Add(this.lblStage);
            this.tabOpportunity.Controls.Add(this.cbProcess);
            this.tabOpportunity.Controls.Add(this.lblProcess);
            this.tabOpportunity.Controls.Add(this.lblOppInfo);
            this.tabOpportunity.Location = new System.Drawing.Point(4, 22);
            this.tabOpportunity.Name = "tabOpportunity";
            this.tabOpportunity.Padding = new System.Windows.Forms.Padding(3);
            this.tabOpportunity.Size = new System.Drawing.Size(582, 461);
            this.tabOpportunity.TabIndex = 4;
            this.tabOpportunity.Text = "Opportunity";
            // 
            // lblDays
            // 
            this.lblDays.AutoSize = true;
            this.lblDays.Location = new System.Drawing.Point(136, 247);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(70, 13);
            this.lblDays.TabIndex = 11;
            this.lblDays.Text = "days";
            // 
            // lblCloseDays
            // 
            this.lblCloseDays.AutoSize = true;
            this.lblCloseDays.Location = new System.Drawing.Point(7, 229);
            this.lblCloseDays.Name = "lblCloseDays";
            this.lblCloseDays.Size = new System.Drawing.Size(108, 13);
            this.lblCloseDays.TabIndex = 10;
            this.lblCloseDays.Text = "Close date in:";
            // 
            // numCloseDays
            // 
            this.numCloseDays.Location = new System.Drawing.Point(10, 245);
            this.numCloseDays.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numCloseDays.Name = "numCloseDays";
            this.numCloseDays.Size = new System.Drawing.Size(120, 20);
            this.numCloseDays.TabIndex = 9;
            this.numCloseDays.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // lblQuantity
            // 
            this.lblQuantity.AutoSize = true;
            this.lblQuantity.Location = new System.Drawing.Point(7, 180);
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.Size = new System.Drawing.Size(46, 13);
            this.lblQuantity.TabIndex = 8;
            this.lblQuantity.Text = "Quantity:";
            // 
            // numQuantity
            // 
            this.numQuantity.Location = new System.Drawing.Point(10, 196);
            this.numQuantity.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numQuantity.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numQuantity.Name = "numQuantity";
            this.numQuantity.Size = new System.Drawing.Size(120, 20);
            this.numQuantity.TabIndex = 7;
            this.numQuantity.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbProduct
            // 
            this.cbProduct.FormattingEnabled = true;
            this.cbProduct.Location = new System.Drawing.Point(9, 152);
            this.cbProduct.Name = "cbProduct";
            this.cbProduct.Size = new System.Drawing.Size(324, 21);
            this.cbProduct.TabIndex = 6;
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.Location = new System.Drawing.Point(6, 136);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(44, 13);
            this.lblProduct.TabIndex = 5;
            this.lblProduct.Text = "Product:";
            // 
            // cbStage
            // 
            this.cbStage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbStage.FormattingEnabled = true;
            this.cbStage.Location = new System.Drawing.Point(9, 108);
            this.cbStage.Name = "cbStage";
            this.cbStage.Size = new System.Drawing.Size(324, 21);
            this.cbStage.TabIndex = 4;
            // 
            // lblStage
            // 
            this.lblStage.AutoSize = true;
            this.lblStage.Location = new System.Drawing.Point(6, 92);
            this.lblStage.Name = "lblStage";
            this.lblStage.Size = new System.Drawing.Size(35, 13);
            this.lblStage.TabIndex = 3;
            this.lblStage.Text = "Stage:";
            // 
            // cbProcess
            // 
            this.cbProcess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProcess.FormattingEnabled = true;
            this.cbProcess.Location = new System.Drawing.Point(9, 64);
            this.cbProcess.Name = "cbProcess";
            this.cbProcess.Size = new System.Drawing.Size(324, 21);
            this.cbProcess.TabIndex = 2;
            this.cbProcess.SelectedIndexChanged += new System.EventHandler(this.cbProcess_SelectedIndexChanged);
            // 
            // lblProcess
            // 
            this.lblProcess.AutoSize = true;
            this.lblProcess.Location = new System.Drawing.Point(6, 48);
            this.lblProcess.Name = "lblProcess";
            this.lblProcess.Size = new System.Drawing.Size(45, 13);
            this.lblProcess.TabIndex = 1;
            this.lblProcess.Text = "Process:";
            // 
            // lblOppInfo
            // 
            this.lblOppInfo.AutoSize = true;
            this.lblOppInfo.Location = new System.Drawing.Point(6, 18);
            this.lblOppInfo.Name = "lblOppInfo";
            this.lblOppInfo.Size = new System.Drawing.Size(327, 13);
            this.lblOppInfo.TabIndex = 0;
            this.lblOppInfo.Text = "Default values for new opportunities:";
            // 
            // tabExtra
            // 
            this.tabExtra.BackColor = System.Drawing.SystemColors.Control;
            this.tabExtra.Controls.Add(this.grpExtra);
            this.tabExtra.Location = new System.Drawing.Point(4, 22);
            this.tabExtra.Name = "tabExtra";
            this.tabExtra.Padding = new System.Windows.Forms.Padding(3);
            this.tabExtra.Size = new System.Drawing.Size(582, 461);
            this.tabExtra.TabIndex = 3;
            this.tabExtra.Text = "Extra";
            // 
            // grpExtra
            // 
            this.grpExtra.Controls.Add(this.txtExtraValue);
            this.grpExtra.Controls.Add(this.cbExtraField);
            this.grpExtra.Controls.Add(this.lblExtraInfo);
            this.grpExtra.Controls.Add(this.lblExtraValue);
            this.grpExtra.Controls.Add(this.lblExtraField);
            this.grpExtra.Location = new System.Drawing.Point(6, 6);
            this.grpExtra.Name = "grpExtra";
            this.grpExtra.Size = new System.Drawing.Size(550, 94);
            this.grpExtra.TabIndex = 22;
            this.grpExtra.TabStop = false;
            this.grpExtra.Text = "Extra Field";
            // 
            // txtExtraValue
            // 
            this.txtExtraValue.Location = new System.Drawing.Point(317, 54);
            this.txtExtraValue.Name = "txtExtraValue";
            this.txtExtraValue.Size = new System.Drawing.Size(198, 20);
            this.txtExtraValue.TabIndex = 2;
            // 
            // cbExtraField
            // 
            this.cbExtraField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbExtraField.FormattingEnabled = true;
            this.cbExtraField.Location = new System.Drawing.Point(82, 54);
            this.cbExtraField.Name = "cbExtraField";
            this.cbExtraField.Size = new System.Drawing.Size(184, 21);
            this.cbExtraField.TabIndex = 1;
            // 
            // lblExtraInfo
            // 
            this.lblExtraInfo.AutoSize = true;
            this.lblExtraInfo.Location = new System.Drawing.Point(7, 29);
            this.lblExtraInfo.Name = "lblExtraInfo";
            this.lblExtraInfo.Size = new System.Drawing.Size(489, 13);
            this.lblExtraInfo.TabIndex = 1;
            this.lblExtraInfo.Text = "Optionally write a fixed value into an Act field:";
            // 
            // lblExtraValue
            // 
            this.lblExtraValue.AutoSize = true;
            this.lblExtraValue.Location = new System.Drawing.Point(274, 57);
            this.lblExtraValue.Name = "lblExtraValue";
            this.lblExtraValue.Size = new System.Drawing.Size(37, 13);
            this.lblExtraValue.TabIndex = 1;
            this.lblExtraValue.Text = "Value:";
            // 
            // lblExtraField
            // 
            this.lblExtraField.AutoSize = true;
            this.lblExtraField.Location = new System.Drawing.Point(7, 57);
            this.lblExtraField.Name = "lblExtraField";
            this.lblExtraField.Size = new System.Drawing.Size(51, 13);
            this.lblExtraField.TabIndex = 1;
            this.lblExtraField.Text = "Field:";
            // 
            // ContactFieldMapperForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(614, 558);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(630, 538);
            this.Name = "ContactFieldMapperForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Contact Field Mapper";
            this.Load += new System.EventHandler(this.ContactFieldMapperForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgv)).EndInit();
            this.grpMapping.ResumeLayout(false);
            this.grpMapping.PerformLayout();
            this.grpExisting.ResumeLayout(false);
            this.grpExisting.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabContact.ResumeLayout(false);
            this.tabAlert.ResumeLayout(false);
            this.grpAlert.ResumeLayout(false);
            this.grpAlert.PerformLayout();
            this.tabHistory.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabOpportunity.ResumeLayout(false);
            this.tabOpportunity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCloseDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numQuantity)).EndInit();
            this.tabExtra.ResumeLayout(false);
            this.grpExtra.ResumeLayout(false);
            this.grpExtra.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stays null unless the designer adds components; Dispose checks for that.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView dgv;
        private System.Windows.Forms.Label lblMappingInfo;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOutlookField;
        private System.Windows.Forms.DataGridViewComboBoxColumn colActField;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colDupeCheck;
        private System.Windows.Forms.GroupBox grpMapping;
        private System.Windows.Forms.GroupBox grpExisting;
        private System.Windows.Forms.Label lblExisting;
        private System.Windows.Forms.ComboBox cbExisting;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabContact;
        private System.Windows.Forms.TabPage tabAlert;
        private System.Windows.Forms.GroupBox grpAlert;
        private System.Windows.Forms.Label lblType;
        /// <summary>
        /// These controls are internal. The form never reads chkAlert, the history type, or the
        /// Extra tab, so callers must read them here after OK.
        /// </summary>
        internal System.Windows.Forms.ComboBox cbType;
        internal System.Windows.Forms.CheckBox chkAlert;
        private System.Windows.Forms.TabPage tabHistory;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblHistoryType;
        internal System.Windows.Forms.ComboBox cbHistoryType;
        private System.Windows.Forms.TabPage tabExtra;
        private System.Windows.Forms.GroupBox grpExtra;
        internal System.Windows.Forms.TextBox txtExtraValue;
        internal System.Windows.Forms.ComboBox cbExtraField;
        private System.Windows.Forms.Label lblExtraInfo;
        private System.Windows.Forms.Label lblExtraValue;
        private System.Windows.Forms.Label lblExtraField;
        private System.Windows.Forms.TabPage tabOpportunity;
        private System.Windows.Forms.Label lblOppInfo;
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Label lblStage;
        private System.Windows.Forms.Label lblProcess;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.Label lblCloseDays;
        private System.Windows.Forms.Label lblQuantity;
        /// <summary>
        /// The opportunity controls are only filled or preset by this form. Callers read the chosen
        /// product, stage, process, close days and quantity directly from these fields.
        /// </summary>
        protected internal System.Windows.Forms.ComboBox cbProduct;
        protected internal System.Windows.Forms.ComboBox cbStage;
        protected internal System.Windows.Forms.ComboBox cbProcess;
        protected internal System.Windows.Forms.NumericUpDown numCloseDays;
        protected internal System.Windows.Forms.NumericUpDown numQuantity;
    }
}
