namespace Act4Outlook.OutlookPlugin
{
    partial class SendToActForm
    {
        /// <summary>The controls declared in SendToActForm.cs, and the handlers of the partial files.
        /// The record-type list, its label and the Contacts button show only for mails (ContactImportForm_Load);
        /// the progress box and Cancel only while sending (DisableControls / EnableControls).</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpRecords = new System.Windows.Forms.GroupBox();
            this.lblRecords = new System.Windows.Forms.Label();
            this.txtSelectedRecords = new System.Windows.Forms.TextBox();
            this.btnContacts = new System.Windows.Forms.Button();
            this.btnCompanies = new System.Windows.Forms.Button();
            this.btnGroups = new System.Windows.Forms.Button();
            this.btnOpportunities = new System.Windows.Forms.Button();
            this.lblHistoryType = new System.Windows.Forms.Label();
            this.cboHistoryType = new System.Windows.Forms.ComboBox();
            this.grpProgress = new System.Windows.Forms.GroupBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.txtProgress = new System.Windows.Forms.TextBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpRecords.SuspendLayout();
            this.grpProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpRecords
            // 
            this.grpRecords.Controls.Add(this.lblRecords);
            this.grpRecords.Controls.Add(this.txtSelectedRecords);
            this.grpRecords.Controls.Add(this.btnContacts);
            this.grpRecords.Controls.Add(this.btnCompanies);
            this.grpRecords.Controls.Add(this.btnGroups);
            this.grpRecords.Controls.Add(this.btnOpportunities);
            this.grpRecords.Controls.Add(this.lblHistoryType);
            this.grpRecords.Controls.Add(this.cboHistoryType);
            this.grpRecords.Location = new System.Drawing.Point(12, 12);
            this.grpRecords.Name = "grpRecords";
            this.grpRecords.Size = new System.Drawing.Size(460, 230);
            this.grpRecords.TabIndex = 0;
            this.grpRecords.TabStop = false;
            this.grpRecords.Text = "Link to Act! records";
            // 
            // lblRecords
            // 
            this.lblRecords.AutoSize = true;
            this.lblRecords.Location = new System.Drawing.Point(10, 22);
            this.lblRecords.Name = "lblRecords";
            this.lblRecords.Text = "Linked records:";
            // 
            // txtSelectedRecords
            // 
            this.txtSelectedRecords.Location = new System.Drawing.Point(10, 40);
            this.txtSelectedRecords.Multiline = true;
            this.txtSelectedRecords.Name = "txtSelectedRecords";
            this.txtSelectedRecords.ReadOnly = true;
            this.txtSelectedRecords.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSelectedRecords.Size = new System.Drawing.Size(320, 145);
            this.txtSelectedRecords.TabIndex = 0;
            this.txtSelectedRecords.TabStop = false;
            this.txtSelectedRecords.Text = "--";
            // 
            // btnContacts
            // 
            this.btnContacts.Location = new System.Drawing.Point(340, 40);
            this.btnContacts.Name = "btnContacts";
            this.btnContacts.Size = new System.Drawing.Size(110, 23);
            this.btnContacts.TabIndex = 1;
            this.btnContacts.Text = "Contacts...";
            this.btnContacts.UseVisualStyleBackColor = true;
            this.btnContacts.Visible = false;
            this.btnContacts.Click += new System.EventHandler(this.btnLinkToContacts_Click);
            // 
            // btnCompanies
            // 
            this.btnCompanies.Location = new System.Drawing.Point(340, 69);
            this.btnCompanies.Name = "btnCompanies";
            this.btnCompanies.Size = new System.Drawing.Size(110, 23);
            this.btnCompanies.TabIndex = 2;
            this.btnCompanies.Text = "Companies...";
            this.btnCompanies.UseVisualStyleBackColor = true;
            this.btnCompanies.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnGroups
            // 
            this.btnGroups.Location = new System.Drawing.Point(340, 98);
            this.btnGroups.Name = "btnGroups";
            this.btnGroups.Size = new System.Drawing.Size(110, 23);
            this.btnGroups.TabIndex = 3;
            this.btnGroups.Text = "Groups...";
            this.btnGroups.UseVisualStyleBackColor = true;
            this.btnGroups.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnOpportunities
            // 
            this.btnOpportunities.Location = new System.Drawing.Point(340, 127);
            this.btnOpportunities.Name = "btnOpportunities";
            this.btnOpportunities.Size = new System.Drawing.Size(110, 23);
            this.btnOpportunities.TabIndex = 4;
            this.btnOpportunities.Text = "Opportunities...";
            this.btnOpportunities.UseVisualStyleBackColor = true;
            this.btnOpportunities.Click += new System.EventHandler(this.button3_Click);
            // 
            // lblHistoryType
            // 
            this.lblHistoryType.AutoSize = true;
            this.lblHistoryType.Location = new System.Drawing.Point(10, 198);
            this.lblHistoryType.Name = "lblHistoryType";
            this.lblHistoryType.Text = "Record as:";
            this.lblHistoryType.Visible = false;
            // 
            // cboHistoryType
            // 
            this.cboHistoryType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHistoryType.Location = new System.Drawing.Point(90, 195);
            this.cboHistoryType.Name = "cboHistoryType";
            this.cboHistoryType.Size = new System.Drawing.Size(240, 21);
            this.cboHistoryType.TabIndex = 5;
            this.cboHistoryType.Visible = false;
            // 
            // grpProgress
            // 
            this.grpProgress.Controls.Add(this.progressBar);
            this.grpProgress.Controls.Add(this.txtProgress);
            this.grpProgress.Location = new System.Drawing.Point(12, 248);
            this.grpProgress.Name = "grpProgress";
            this.grpProgress.Size = new System.Drawing.Size(460, 110);
            this.grpProgress.TabIndex = 1;
            this.grpProgress.TabStop = false;
            this.grpProgress.Text = "Progress";
            this.grpProgress.Visible = false;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(10, 20);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(440, 20);
            this.progressBar.TabIndex = 0;
            // 
            // txtProgress
            // 
            this.txtProgress.Location = new System.Drawing.Point(10, 46);
            this.txtProgress.Multiline = true;
            this.txtProgress.Name = "txtProgress";
            this.txtProgress.ReadOnly = true;
            this.txtProgress.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtProgress.Size = new System.Drawing.Size(440, 56);
            this.txtProgress.TabIndex = 1;
            // 
            // btnSend
            // 
            this.btnSend.Location = new System.Drawing.Point(235, 368);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(75, 23);
            this.btnSend.TabIndex = 2;
            this.btnSend.Text = "Send";
            this.btnSend.UseVisualStyleBackColor = true;
            this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(316, 368);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(397, 368);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // SendToActForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 401);
            this.Controls.Add(this.grpRecords);
            this.Controls.Add(this.grpProgress);
            this.Controls.Add(this.btnSend);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendToActForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Send to Act!";
            this.Load += new System.EventHandler(this.FillRecordTypes);
            this.Load += new System.EventHandler(this.ContactImportForm_Load);
            this.Shown += new System.EventHandler(this.ContactImportForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ContactImportForm_FormClosing);
            this.grpRecords.ResumeLayout(false);
            this.grpRecords.PerformLayout();
            this.grpProgress.ResumeLayout(false);
            this.grpProgress.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
