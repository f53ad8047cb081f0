/*
 * Shows a Windows Forms dialog that creates an opportunity for the contacts matched to an Outlook
 * mail's sender, then records that mail as history. The constructor looks up the contacts by the
 * sender's SMTP address. On Load, the combo lists and contact name are filled from the Act helper
 * when ApiType is 0 or the Kapi helper when it is 1, and only then are configured defaults
 * applied, since those defaults search the loaded products. Choosing a process reloads the stage
 * list, and changing quantity or price recomputes the read-only total. Create checks the inputs,
 * creates the opportunity, then saves the mail to a temporary .msg file and attaches it to the
 * same contacts.
 */
using Act4Outlook.OutlookAddin;
using MelriVia.Log;
using MelriVia.OutlookAddin.Classes;

using AWAI.Framework.Classes;
using AWAI.Framework.Classes.KAPI;

using Microsoft.Office.Tools.Outlook;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MelriVia.OutlookAddin.Forms
{
    internal class CreateOppForm : Form
    {
        #region Properties

        public ApiHelper Act { get; set; }
        public KapiHelper Kapi { get; set; }
        /// <summary>
        /// Picks the backend in every branch of this form: 0 routes calls to Act, 1 routes them to
        /// Kapi.
        /// </summary>
        public int ApiType { get; set; }
        /// <summary>
        /// Filled once in the constructor; LoadOppCombos reads only the first entry to show a name,
        /// while creation and history use the whole list.
        /// </summary>
        public List<Guid> SelectedContacts { get; set; }
        public Config.ConfigurationItem Config { get; set; }
        public string Subject { get; set; }
        public Microsoft.Office.Interop.Outlook.MailItem MailItem { get; set; }

        #endregion Properties

        /// <summary>
        /// Set by LoadOppCombos and searched by name in LoadConfig, so it must be loaded first.
        /// </summary>
        private List<Classes.ProductDto> products;

        #region Controls

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTotal;
        protected internal System.Windows.Forms.NumericUpDown nupdOppTotal;
        private System.Windows.Forms.Label lblPrice;
        protected internal System.Windows.Forms.NumericUpDown nupdOppPrice;
        private System.Windows.Forms.Label lblCloseDate;
        private System.Windows.Forms.DateTimePicker dtpOppCloseDate;
        private System.Windows.Forms.Label lblProduct;
        private System.Windows.Forms.Label lblStage;
        private System.Windows.Forms.Label lblProcess;
        protected internal System.Windows.Forms.ComboBox cbProduct;
        private System.Windows.Forms.Label lblQuantity;
        protected internal System.Windows.Forms.NumericUpDown nupdOppQuantity;
        protected internal System.Windows.Forms.ComboBox cbProcess;
        protected internal System.Windows.Forms.ComboBox cbOppStage;
        private System.Windows.Forms.Label lblContact;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtOppName;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnCreate;

        #endregion Controls

        #region Constructor

        /// <summary>
        /// Builds only the controls; the other constructor chains here so the controls exist before
        /// any property is set.
        /// </summary>
        public CreateOppForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The lookup passes the config's AttachToUsers and exclusion field and value through with
        /// the single sender address taken from the mail.
        /// </summary>
        public CreateOppForm(KapiHelper kapi, ApiHelper act, Config.ConfigurationItem config, Microsoft.Office.Interop.Outlook.MailItem mailItem, string subject, int apiType) : this()
        {
            Kapi = kapi;
            Act = act;
            Config = config;
            MailItem = mailItem;
            Subject = subject;
            ApiType = apiType;
            SelectedContacts = act.LookupContactListByEmails(new List<string> { OutlookHelper.GetSMTPAddress(mailItem) }, config.AttachToUsers, config.ActExclusionField, config.ActExclusionValue);
        }

        #endregion Constructor

        #region Events

        /// <summary>
        /// LoadComboBoxes must run before LoadConfig, because LoadConfig picks the product from the
        /// list it fills. Any failure, such as no contact found for the sender, is logged and
        /// shown, and the dialog stays open.
        /// </summary>
        private void CreateOppForm_Load(object sender, EventArgs e)
        {
            try
            {
                LoadComboBoxes();
                LoadConfig();
            }
            catch (Exception ex)
            {
                Logger.GetInstance.Log(ex.ToString(), LogLevel.Error);
                MessageBox.Show(ex.Message);
            }
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Null or empty input comes back unchanged. With maxLength 64, a 70-character subject
        /// returns its first 64 characters, and a 10-character one is returned whole.
        /// </summary>
        public string Truncate(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value)) return value;

            if (value.Length > maxLength)
            {
                return value.Substring(0, maxLength); // Truncate to maxLength
            }
            return value; // Return original value if it doesn't exceed maxLength
        }

        private void LoadConfig()
        {
            Classes.ProductDto productItem = null;
            // When the text matches a listed process, the combo selects it and raises
            // SelectedIndexChanged, so the stage list is loaded before the next line sets the
            // stage.
            cbProcess.Text = Config.OppProcess;
            cbOppStage.Text = Config.OppStage;
            // Replaces the full subject that LoadOppCombos put in the name box with a version cut
            // to 64 characters.
            txtOppName.Text = Truncate(Subject, 64);
            cbProduct.Text = Config.OppProduct;
            nupdOppQuantity.Value = Config.OppQuantity;
            // With OppEstimatedCloseDate set to 30, the picker shows today plus 30 days.
            dtpOppCloseDate.Value = DateTime.Now.AddDays(Config.OppEstimatedCloseDate);
            // Takes the first product whose Name equals the configured product exactly; if none
            // matches, price and total keep their current values.
            productItem = products.FirstOrDefault(IsConfiguredProduct);
            if(productItem != null)
            {
                cbProduct.SelectedItem = productItem;
                nupdOppPrice.Value = productItem.Price;
                // Called directly because setting the price raises ValueChanged only when the
                // value really changes, and the total must still be computed when the price is
                // unchanged.
                QuantityOrPriceChanged(this, null);
            }
        }

        private void LoadComboBoxes()
        {
            LoadOppCombos();
        }

        private void LoadOppCombos()
        {
            Contact cont;
            List<string> opProcesses;
            MutableEntityExtended contRow;

            txtOppName.Text = Subject;
            dtpOppCloseDate.Value = DateTime.Now.AddDays(Config.OppEstimatedCloseDate);
            nupdOppQuantity.Value = Config.OppQuantity;

            // SelectedContacts[0] needs at least one matched contact; an empty list throws here
            // and the Load handler reports it.
            if (ApiType == 0)
            {
                cont = Act.GetContactByID(SelectedContacts[0]);
                txtEmail.Text = cont.FullName;
            }
            else if(ApiType == 1)
            {
                contRow = Kapi.GetContactByID(SelectedContacts[0]);
                // The name comes from the CONTACTNAME field; if that field yields null, the box is
                // left blank.
                txtEmail.Text = contRow.GetFieldValue("CONTACTNAME")?.ToString();
            }
            //Get processes
            if (ApiType == 0)
            {
                opProcesses = Act.GetProcesses();
                // AddRange appends to the list, which is filled only once, during Load.
                cbProcess.Items.AddRange(opProcesses.ToArray());
            }
            else if (ApiType == 1)
            {
                opProcesses = Kapi.GetProcesses();
                cbProcess.Items.AddRange(opProcesses.ToArray());
            }

            //Get products
            if (ApiType == 0)
            {
                products = Act.GetProductsDtoList();
                cbProduct.Items.AddRange(products.ToArray());
            }
            else if (ApiType == 1)
            {
                products = Kapi.GetProductsDtoList();
                cbProduct.Items.AddRange(products.ToArray());
            }
        }

        /// <summary>
        /// Total is quantity times price, for example 3 × 12.50 = 37.50. Any exception, such as a
        /// product above the total box's Maximum, is ignored and the old total stays.
        /// </summary>
        private void QuantityOrPriceChanged(object sender, EventArgs e)
        {
            try
            {
                decimal quantity, amount;

                quantity = nupdOppQuantity.Value;
                amount = nupdOppPrice.Value;
                nupdOppTotal.Value = quantity * amount;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Checks process, stage and product in that order; the first empty one shows a warning and
        /// returns with the dialog still open.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(cbProcess.Text))
                {
                    MessageBox.Show("You must select an opportunity process", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (string.IsNullOrEmpty(cbOppStage.Text))
                {
                    MessageBox.Show("You must select an opportunity stage", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (string.IsNullOrEmpty(cbProduct.Text))
                {
                    MessageBox.Show("You must select a product", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (ApiType == 0)
                {
                    Act.CreateOpportunity(SelectedContacts, txtOppName.Text, 0, cbProcess.Text, cbOppStage.Text, cbProduct.Text,
                        nupdOppQuantity.Value, nupdOppPrice.Value, nupdOppTotal.Value, dtpOppCloseDate.Value);

                    // History is written only after the opportunity call returns; if either call
                    // throws, the error is logged and shown and the dialog stays open.
                    CreateHistory(SelectedContacts);
                }
                else if (ApiType == 1)
                {
                    Kapi.CreateOpportunity(SelectedContacts, txtOppName.Text, 0, cbProcess.Text, cbOppStage.Text, cbProduct.Text,
                        nupdOppQuantity.Value, nupdOppPrice.Value, nupdOppTotal.Value, dtpOppCloseDate.Value);

                    CreateHistory(SelectedContacts);
                }

                MessageBox.Show("Opportunity created", "", MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Setting DialogResult to OK lets a ShowDialog caller tell success apart from the
                // Cancel button, which closes with Cancel.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                Logger.GetInstance.Log(ex.ToString(), LogLevel.Error);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Writes the mail to a .msg file in a folder under the temp path, named from the sanitized
        /// subject, then passes that file to the backend along with the mail's subject, body and
        /// sent time.
        /// </summary>
        private void CreateHistory(List<Guid> selectedContacts)
        {
            bool hasAttachment = false;
            Logger.GetInstance.Log("Subject: " + MailItem.Subject);
            string tempDir = System.IO.Path.GetTempPath();
            string filePath = System.IO.Path.Combine($"{tempDir}\\Mail-Manager-for-Act!", $"{Act4Outlook.Shared.Helpers.MakeValidFileName(MailItem.Subject)}.msg");
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            // An older file from a mail with the same subject is deleted first, so SaveAs writes
            // this mail and not onto a leftover copy.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            MailItem.SaveAs(filePath, Type.Missing);

            // hasAttachment becomes true on the first attachment that is neither marked hidden nor
            // OLE-embedded, and the loop stops there. An attachment whose property cannot be read
            // is skipped.
            if (MailItem.Attachments != null)
                foreach (Microsoft.Office.Interop.Outlook.Attachment attachment in MailItem.Attachments)
                {
                    try
                    {
                        const string PR_ATTACH_HIDDEN = "http://schemas.microsoft.com/mapi/proptag/0x7FFE000B";
                        if (!(bool)attachment.PropertyAccessor.GetProperty(PR_ATTACH_HIDDEN) && attachment.Type != Microsoft.Office.Interop.Outlook.OlAttachmentType.olOLE)
                        {
                            hasAttachment = true;
                            break;
                        }
                    }
                    catch { }
                }

            // The branch here follows Config.APIType, not the form's ApiType property.
            if (Config.APIType == 0)
            {
                Act.AttachEmailToAct(filePath, MailItem.Subject, MailItem.Body, MailItem.SentOn, SelectedContacts, null, null, null, Config.HistoryRecordType, hasAttachment, true, Config.MakeHistoryPrivate, 
                    Config.LinkEmailsToCompanies, Config.LinkEmailsToOpps);
            }
            else if (Config.APIType == 1)
            {
                Kapi.AttachEmailToAct(filePath, MailItem.Subject, MailItem.Body, MailItem.SentOn, SelectedContacts, null, null, null, Config.HistoryRecordType, hasAttachment, true, Config.MakeHistoryPrivate, 
                    Config.LinkEmailsToCompanies, Config.LinkEmailsToOpps);
            }

            // Runs only after the attach call returns, so the mail's icon changes only when
            // attaching does not throw.
            OutlookHelper.ChangeMailIcon(MailItem);
        }

        /// <summary>
        /// Clears the old stages first, so the list never mixes stages from two processes.
        /// </summary>
        private void cbProcess_SelectedIndexChanged(object sender, EventArgs e)
        {
            string oppProcess;
            List<string> opStages = null;
            oppProcess = cbProcess.Text;

            cbOppStage.Items.Clear();

            if (ApiType == 0)
            {
                opStages = Act.GetStagesForProcess(oppProcess);
            }
            else if (ApiType == 1)
            {
                opStages = Kapi.GetStagesForProcess(oppProcess);
            }

            cbOppStage.Items.AddRange(opStages.ToArray());
        }

        #endregion Methods

        /// <summary>
        /// Case-sensitive exact match, used as the predicate for the product search in LoadConfig.
        /// </summary>
        private bool IsConfiguredProduct(Classes.ProductDto x)
        {
            return x.Name == Config.OppProduct;
        }

        #region Designer

        /// <summary>
        /// Disposes the designer's component container when disposing, then lets the base Form
        /// release the controls.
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
        /// Quantity starts at 1 with a minimum of 1, and the total box is read-only. Both quantity
        /// and price ValueChanged events go to QuantityOrPriceChanged, and process selection,
        /// Create and Load are wired to their handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTotal = new System.Windows.Forms.Label();
            this.nupdOppTotal = new System.Windows.Forms.NumericUpDown();
            this.lblPrice = new System.Windows.Forms.Label();
            this.nupdOppPrice = new System.Windows.Forms.NumericUpDown();
            this.lblCloseDate = new System.Windows.Forms.Label();
            this.dtpOppCloseDate = new System.Windows.Forms.DateTimePicker();
            this.lblProduct = new System.Windows.Forms.Label();
            this.lblStage = new System.Windows.Forms.Label();
            this.lblProcess = new System.Windows.Forms.Label();
            this.cbProduct = new System.Windows.Forms.ComboBox();
            this.lblQuantity = new System.Windows.Forms.Label();
            this.nupdOppQuantity = new System.Windows.Forms.NumericUpDown();
            this.cbProcess = new System.Windows.Forms.ComboBox();
            this.cbOppStage = new System.Windows.Forms.ComboBox();
            this.lblContact = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.lblName = new System.Windows.Forms.Label();
            this.txtOppName = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnCreate = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nupdOppTotal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdOppPrice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdOppQuantity)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = true;
            this.lblTotal.Location = new System.Drawing.Point(12, 321);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(31, 13);
            this.lblTotal.TabIndex = 59;
            this.lblTotal.Text = "Total";
            // 
            // nupdOppTotal
            // 
            this.nupdOppTotal.Location = new System.Drawing.Point(12, 340);
            this.nupdOppTotal.Maximum = new decimal(new int[] {
            1215752191,
            23,
            0,
            0});
            this.nupdOppTotal.Name = "nupdOppTotal";
            this.nupdOppTotal.ReadOnly = true;
            this.nupdOppTotal.Size = new System.Drawing.Size(139, 20);
            this.nupdOppTotal.TabIndex = 58;
            // 
            // lblPrice
            // 
            this.lblPrice.AutoSize = true;
            this.lblPrice.Location = new System.Drawing.Point(12, 279);
            this.lblPrice.Name = "lblPrice";
            this.lblPrice.Size = new System.Drawing.Size(31, 13);
            this.lblPrice.TabIndex = 57;
            this.lblPrice.Text = "Price";
            // 
            // nupdOppPrice
            // 
            this.nupdOppPrice.Location = new System.Drawing.Point(12, 298);
            this.nupdOppPrice.Maximum = new decimal(new int[] {
            1215752191,
            23,
            0,
            0});
            this.nupdOppPrice.Name = "nupdOppPrice";
            this.nupdOppPrice.Size = new System.Drawing.Size(139, 20);
            this.nupdOppPrice.TabIndex = 56;
            this.nupdOppPrice.ValueChanged += new System.EventHandler(this.QuantityOrPriceChanged);
            // 
            // lblCloseDate
            // 
            this.lblCloseDate.AutoSize = true;
            this.lblCloseDate.Location = new System.Drawing.Point(12, 369);
            this.lblCloseDate.Name = "lblCloseDate";
            this.lblCloseDate.Size = new System.Drawing.Size(108, 13);
            this.lblCloseDate.TabIndex = 55;
            this.lblCloseDate.Text = "Estimated close date";
            // 
            // dtpOppCloseDate
            // 
            this.dtpOppCloseDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpOppCloseDate.Location = new System.Drawing.Point(12, 388);
            this.dtpOppCloseDate.Name = "dtpOppCloseDate";
            this.dtpOppCloseDate.Size = new System.Drawing.Size(139, 20);
            this.dtpOppCloseDate.TabIndex = 54;
            // 
            // lblProduct
            // 
            this.lblProduct.AutoSize = true;
            this.lblProduct.Location = new System.Drawing.Point(12, 192);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new System.Drawing.Size(44, 13);
            this.lblProduct.TabIndex = 53;
            this.lblProduct.Text = "Product";
            // 
            // lblStage
            // 
            this.lblStage.AutoSize = true;
            this.lblStage.Location = new System.Drawing.Point(12, 147);
            this.lblStage.Name = "lblStage";
            this.lblStage.Size = new System.Drawing.Size(35, 13);
            this.lblStage.TabIndex = 52;
            this.lblStage.Text = "Stage";
            // 
            // lblProcess
            // 
            this.lblProcess.AutoSize = true;
            this.lblProcess.Location = new System.Drawing.Point(12, 102);
            this.lblProcess.Name = "lblProcess";
            this.lblProcess.Size = new System.Drawing.Size(45, 13);
            this.lblProcess.TabIndex = 51;
            this.lblProcess.Text = "Process";
            // 
            // cbProduct
            // 
            this.cbProduct.Location = new System.Drawing.Point(12, 211);
            this.cbProduct.Name = "cbProduct";
            this.cbProduct.Size = new System.Drawing.Size(415, 21);
            this.cbProduct.Sorted = true;
            this.cbProduct.TabIndex = 50;
            // 
            // lblQuantity
            // 
            this.lblQuantity.AutoSize = true;
            this.lblQuantity.Location = new System.Drawing.Point(12, 234);
            this.lblQuantity.Name = "lblQuantity";
            this.lblQuantity.Size = new System.Drawing.Size(46, 13);
            this.lblQuantity.TabIndex = 49;
            this.lblQuantity.Text = "Quantity";
            // 
            // nupdOppQuantity
            // 
            this.nupdOppQuantity.Location = new System.Drawing.Point(12, 253);
            this.nupdOppQuantity.Maximum = new decimal(new int[] {
            1215752191,
            23,
            0,
            0});
            this.nupdOppQuantity.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nupdOppQuantity.Name = "nupdOppQuantity";
            this.nupdOppQuantity.Size = new System.Drawing.Size(139, 20);
            this.nupdOppQuantity.TabIndex = 48;
            this.nupdOppQuantity.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nupdOppQuantity.ValueChanged += new System.EventHandler(this.QuantityOrPriceChanged);
            // 
            // cbProcess
            // 
            this.cbProcess.Location = new System.Drawing.Point(12, 121);
            this.cbProcess.Name = "cbProcess";
            this.cbProcess.Size = new System.Drawing.Size(415, 21);
            this.cbProcess.Sorted = true;
            this.cbProcess.TabIndex = 46;
            this.cbProcess.SelectedIndexChanged += new System.EventHandler(this.cbProcess_SelectedIndexChanged);
            // 
            // cbOppStage
            // 
            this.cbOppStage.Location = new System.Drawing.Point(12, 166);
            this.cbOppStage.Name = "cbOppStage";
            this.cbOppStage.Size = new System.Drawing.Size(415, 21);
            this.cbOppStage.Sorted = true;
            this.cbOppStage.TabIndex = 47;
            // 
            // lblContact
            // 
            this.lblContact.AutoSize = true;
            this.lblContact.Location = new System.Drawing.Point(12, 57);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(58, 13);
            this.lblContact.TabIndex = 45;
            this.lblContact.Text = "Contact";
            // 
            // txtEmail
            // 
            this.txtEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEmail.ForeColor = System.Drawing.Color.RoyalBlue;
            this.txtEmail.Location = new System.Drawing.Point(12, 76);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.ReadOnly = true;
            this.txtEmail.Size = new System.Drawing.Size(415, 21);
            this.txtEmail.TabIndex = 44;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(12, 12);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 43;
            this.lblName.Text = "Name";
            // 
            // txtOppName
            // 
            this.txtOppName.Location = new System.Drawing.Point(12, 31);
            this.txtOppName.Name = "txtOppName";
            this.txtOppName.Size = new System.Drawing.Size(415, 20);
            this.txtOppName.TabIndex = 40;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(352, 437);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 42;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // btnCreate
            // 
            this.btnCreate.Location = new System.Drawing.Point(214, 437);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(132, 23);
            this.btnCreate.TabIndex = 41;
            this.btnCreate.Text = "Create Opportunity";
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // CreateOppForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 477);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.nupdOppTotal);
            this.Controls.Add(this.lblPrice);
            this.Controls.Add(this.nupdOppPrice);
            this.Controls.Add(this.lblCloseDate);
            this.Controls.Add(this.dtpOppCloseDate);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblStage);
            this.Controls.Add(this.lblProcess);
            this.Controls.Add(this.cbProduct);
            this.Controls.Add(this.lblQuantity);
            this.Controls.Add(this.nupdOppQuantity);
            this.Controls.Add(this.cbProcess);
            this.Controls.Add(this.cbOppStage);
            this.Controls.Add(this.lblContact);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtOppName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCreate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimizeBox = false;
            this.Name = "CreateOppForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Create Opportunity";
            this.Load += new System.EventHandler(this.CreateOppForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nupdOppTotal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdOppPrice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdOppQuantity)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Designer
    }
}
