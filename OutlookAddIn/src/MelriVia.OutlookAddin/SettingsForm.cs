// The add-in's settings screen, opened by Ribbon1.OnSettingsClicked.
using System;
using System.Windows.Forms;
using LanraTro.Lang;

namespace MelriVia.OutlookAddin
{
    public class SettingsForm : Form
    {
        public readonly CheckedListBox cklbAccounts = new CheckedListBox { Height = 60, CheckOnClick = true };
        public readonly CheckBox cbSelectAll = new CheckBox { Text = "Select all" };
        public readonly TextBox txtDefaultAct4Url = new TextBox(), Act4ServiceUrl = new TextBox(), Act4Uid = new TextBox(), Act4Pwd = new TextBox { UseSystemPasswordChar = true };
        public readonly CheckBox chkStoreEmail = new CheckBox { Text = "Store e-mail" }, ckbAttachIncoming = new CheckBox { Text = "Attach incoming e-mails" },
            ckbSaveHtml = new CheckBox { Text = "Save HTML" }, ckbStoreAttachments = new CheckBox { Text = "Store attachments" },
            ckbAttachAllSent = new CheckBox { Text = "Attach all sent items" }, ckbLinkHistoryToCompany = new CheckBox { Text = "Link history to company" },
            ckbLinkHistoryToOpp = new CheckBox { Text = "Link history to opportunity" };
        public readonly ComboBox cbHistoryType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        public readonly ListBox lbIgnoreList = new ListBox { Height = 60 };
        readonly TextBox txtIgnore = new TextBox();
        readonly Button btnAdd = new Button { Text = "+" }, btnRemove = new Button { Text = "-" }, btnSave = new Button { Text = "OK" }, btnCancel = new Button { Text = LangStrings.CAPTION_CANCEL, DialogResult = DialogResult.Cancel };

        public SettingsForm()
        {
            Text = TrnLang.GetTrn("PRODUCT_NAME");
            Size = new System.Drawing.Size(420, 720);
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
            panel.Controls.AddRange(new Control[] {
                new Label { Text = LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Excluded_Outlook_Accounts, AutoSize = true }, cklbAccounts, cbSelectAll,
                new Label { Text = "Act4 URL", AutoSize = true }, txtDefaultAct4Url, new Label { Text = "Act4 service URL", AutoSize = true }, Act4ServiceUrl,
                new Label { Text = "User", AutoSize = true }, Act4Uid, new Label { Text = "Password", AutoSize = true }, Act4Pwd,
                chkStoreEmail, ckbAttachIncoming, ckbSaveHtml, ckbStoreAttachments, ckbAttachAllSent, ckbLinkHistoryToCompany, ckbLinkHistoryToOpp,
                new Label { Text = LangStrings.SettingsForm_ConfigureDatabaseForm_Load_History_Attachment_Type, AutoSize = true }, cbHistoryType,
                new Label { Text = LangStrings.SettingsForm_ConfigureDatabaseForm_Load_Exclusions, AutoSize = true }, lbIgnoreList, txtIgnore, btnAdd, btnRemove, btnSave, btnCancel });
            foreach (Control c in panel.Controls) c.Width = 360;
            Controls.Add(panel);
            AcceptButton = btnSave;
            CancelButton = btnCancel;
            ckbAttachAllSent.Click += (s, e) => { if (ckbAttachAllSent.Checked) MessageBox.Show(LangStrings.SettingsForm_ckbAttachAllSent_Click_If_you_are_setting_up_Act4Outlook_on_multiple_machines_that_have_the_same_email_addresses__please_ensure_this_option_is_only_enabled_on_one_machine__Otherwise__duplicate_Histories_will_be_created_, Text); };
            btnAdd.Click += (s, e) =>
            {
                if (txtIgnore.Text.Trim().Length == 0) MessageBox.Show(LangStrings.SettingsForm_btnAdd_Click_Please_enter_the_domain_name_or_email_address__For_example__user_domain_com_or_simply__domain_com, Text);
                else { lbIgnoreList.Items.Add(txtIgnore.Text.Trim()); txtIgnore.Clear(); }
            };
            btnRemove.Click += (s, e) => { if (lbIgnoreList.SelectedItem != null) lbIgnoreList.Items.Remove(lbIgnoreList.SelectedItem); };
            btnSave.Click += (s, e) =>
            {
                if (cbHistoryType.SelectedIndex < 0) MessageBox.Show(LangStrings.SettingsForm_btnSave_Click_Please_select_a_valid_history_type_before_saving_, Text);
                else DialogResult = DialogResult.OK;
            };
        }
    }
}
