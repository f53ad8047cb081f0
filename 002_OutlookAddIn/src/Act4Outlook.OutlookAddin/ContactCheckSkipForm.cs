using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Act4Outlook.OutlookAddin
{
    public partial class ContactCheckSkipForm : System.Windows.Forms.Form
    {
        private IContainer components;
        public Label lblPrompt;
        private Button btnCreate;
        private Button btnSkip;
        private Button btnSkipAll;

        public ContactCheckSkipForm()
        {
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.mTgnZ4NzUlLI4();
            hNJLCiplBTy12BdXED(this);
            InitializeComponent();
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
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

        private static string GetText(int id)
        {
            return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(id);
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
            lblPrompt.Name = GetText(182);
            lblPrompt.Size = new Size(521, 51);
            lblPrompt.TabIndex = 0;

            btnCreate.Location = new Point(296, 69);
            btnCreate.Name = GetText(204);
            btnCreate.Size = new Size(75, 23);
            btnCreate.TabIndex = 1;
            btnCreate.Text = GetText(226);
            btnCreate.UseVisualStyleBackColor = true;
            btnCreate.Click += new EventHandler(btnCreate_Click);

            btnSkip.Location = new Point(377, 69);
            btnSkip.Name = GetText(244);
            btnSkip.Size = new Size(75, 23);
            btnSkip.TabIndex = 2;
            btnSkip.Text = GetText(262);
            btnSkip.UseVisualStyleBackColor = true;
            btnSkip.Click += new EventHandler(btnSkip_Click);

            btnSkipAll.Location = new Point(458, 69);
            btnSkipAll.Name = GetText(276);
            btnSkipAll.Size = new Size(75, 23);
            btnSkipAll.TabIndex = 3;
            btnSkipAll.Text = GetText(300);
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
            Icon = (Icon)resources.GetObject(GetText(322));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = GetText(346);
            StartPosition = FormStartPosition.CenterParent;
            Text = GetText(390);
            ResumeLayout(false);
        }
    }
}
