/*
 * Shows a fixed-size prompt with three buttons whose choice comes back as the DialogResult: OK for
 * Create, Abort for Skip all, and Cancel for Skip when the form is shown modally.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Act4Outlook.OutlookAddin
{
    public partial class ContactCheckSkipForm : System.Windows.Forms.Form
    {
        private IContainer components;
        /// <summary>
        /// Public, unlike the buttons, so code outside the form can set the prompt text, which
        /// InitializeComponent leaves empty.
        /// </summary>
        public Label lblPrompt;
        private Button btnCreate;
        private Button btnSkip;
        private Button btnSkipAll;

        public ContactCheckSkipForm()
        {
            InitializeComponent();
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // On a modal form, setting DialogResult also closes it.
            DialogResult = DialogResult.OK;
        }

        private void btnSkip_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnSkipAll_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ContactCheckSkipForm));
            lblPrompt = new Label();
            btnCreate = new Button();
            btnSkip = new Button();
            btnSkipAll = new Button();
            SuspendLayout();

            lblPrompt.Location = new Point(12, 9);
            lblPrompt.Name = "lblPrompt";
            lblPrompt.Size = new Size(521, 51);
            lblPrompt.TabIndex = 0;

            btnCreate.Location = new Point(296, 69);
            btnCreate.Name = "btnCreate";
            btnCreate.Size = new Size(75, 23);
            btnCreate.TabIndex = 1;
            btnCreate.Text = "Create";
            btnCreate.UseVisualStyleBackColor = true;
            btnCreate.Click += new EventHandler(btnCreate_Click);

            btnSkip.Location = new Point(377, 69);
            btnSkip.Name = "btnSkip";
            btnSkip.Size = new Size(75, 23);
            btnSkip.TabIndex = 2;
            btnSkip.Text = "Skip";
            btnSkip.UseVisualStyleBackColor = true;
            btnSkip.Click += new EventHandler(btnSkip_Click);

            btnSkipAll.Location = new Point(458, 69);
            btnSkipAll.Name = "btnSkipAll";
            btnSkipAll.Size = new Size(75, 23);
            btnSkipAll.TabIndex = 3;
            btnSkipAll.Text = "Skip all";
            btnSkipAll.UseVisualStyleBackColor = true;
            btnSkipAll.Click += new EventHandler(btnSkipAll_Click);

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(545, 103);
            Controls.Add(btnSkipAll);
            Controls.Add(btnSkip);
            Controls.Add(btnCreate);
            Controls.Add(lblPrompt);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ContactCheckSkipForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Contact not found in Act!";
            ResumeLayout(false);
        }
    }
}
