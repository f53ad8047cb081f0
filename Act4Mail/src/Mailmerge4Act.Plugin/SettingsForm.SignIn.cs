using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Mailmerge4Act.Merge;

namespace Mailmerge4Act.Plugin
{
    public partial class SettingsForm : RibbonForm
    {
        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.SelectedPath = ziekK4DHW3.Text;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                ziekK4DHW3.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void rbSMTP_CheckedChanged(object sender, EventArgs e)
        {
            if (OvtdCts0fh.Checked)
            {
                trgkyYjc5A.SelectedTabPage = E2ikocvKKh;
            }
            else if (faidR9pWjl.Checked)
            {
                trgkyYjc5A.SelectedTabPage = jdgk4eOaZ8;
            }
            else if (QJvdZuNJ88.Checked)
            {
                trgkyYjc5A.SelectedTabPage = DdIkupSMCn;
            }
        }

        private void ShowOfficeAuthProgress()
        {
            ISCkNyG3xj.BringToFront();
            ISCkNyG3xj.Visible = true;
            fAAkVeAmZK.Visible = true;
        }

        private void HideOfficeAuthProgress()
        {
            ISCkNyG3xj.Visible = false;
            fAAkVeAmZK.Visible = false;
        }

        private void ShowGoogleAuthProgress()
        {
            gh2dhV7Oui.BringToFront();
            gh2dhV7Oui.Visible = true;
            S8JkzbSeTN.Visible = true;
        }

        private void HideGoogleAuthProgress()
        {
            gh2dhV7Oui.Visible = false;
            S8JkzbSeTN.Visible = false;
        }

        private void btnAuthO365_Click(object sender, EventArgs e)
        {
            ShowOfficeAuthProgress();
            NgGCTk1CmU = new EmailEngine();
            NgGCTk1CmU.StartAuth(AuthFinished, OAuthType.Office365);
        }

        public void AuthFinished(OAuthTokens data)
        {
            HideOfficeAuthProgress();
            HideGoogleAuthProgress();
            if ((data != null) && !string.IsNullOrEmpty(data.AccessToken))
            {
                new OAuthManager().SaveOAuthTokens(data);
                this.RM8C8gVuxA = data;
                XtraMessageBox.Show("认证成功", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                XtraMessageBox.Show("认证失败", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void LoadSMTPSettings()
        {
            NgGCTk1CmU.SetSmtpHost(pP3kxMYuTW.Text);
            NgGCTk1CmU.SetSmtpPort(Convert.ToInt32(SQCktCqnLd.Value));
            NgGCTk1CmU.SetSmtpUseSsl(YykkmV3NBX.Checked);
            NgGCTk1CmU.SetSmtpAuthentication(KBhkDZm9RJ.Checked);
            NgGCTk1CmU.SetSmtpUserName(jijkWVlU8r.Text);
            NgGCTk1CmU.SetSmtpPassword(o60klKSPvy.Text);
            NgGCTk1CmU.SetSenderName(SZTksJgIU4.Text);
            NgGCTk1CmU.SetDefaultEmailAddress(mjykRKqaML.Text);
            if (OvtdCts0fh.Checked)
            {
                NgGCTk1CmU.SetDefaultEmailType(EmailType.SMTP);
            }
            else if (faidR9pWjl.Checked)
            {
                NgGCTk1CmU.SetDefaultEmailType(EmailType.Office);
            }
            else if (QJvdZuNJ88.Checked)
            {
                NgGCTk1CmU.SetDefaultEmailType(EmailType.Google);
            }
            if (faidR9pWjl.Checked || QJvdZuNJ88.Checked)
            {
                NgGCTk1CmU.SetAccessToken(this.RM8C8gVuxA.AccessToken);
            }
            NgGCTk1CmU.ApplySettings();
        }

        private void btnTestOffice_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.RM8C8gVuxA == null || string.IsNullOrEmpty(this.RM8C8gVuxA.EmailAddress))
                {
                    XtraMessageBox.Show("请先认证", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (faidR9pWjl.Checked)
                {
                    if (string.IsNullOrEmpty(mjykRKqaML.Text))
                    {
                        XtraMessageBox.Show("请输入邮箱账号", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                LoadSMTPSettings();
                while (DateTime.Now > this.RM8C8gVuxA.ExpiresAt)
                {
                    OAuthTokens retToken = (OAuthTokens)this.NgGCTk1CmU.Connect(EmailType.Office, this.RM8C8gVuxA.RefreshToken);
                    if (retToken == null)
                    {
                        XtraMessageBox.Show("认证失败", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    this.RM8C8gVuxA = retToken;
                    LoadSMTPSettings();
                }
                if (this.NgGCTk1CmU.IsConnected())
                {
                    XtraMessageBox.Show("认证成功", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    XtraMessageBox.Show("认证失败", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    GlobalLogger.WriteLog(GlobalLogger.Instance, NgGCTk1CmU.LastErrorMessage(), LogLevel.Debug);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancelAuthOffice_Click(object sender, EventArgs e)
        {
            HideOfficeAuthProgress();
            this.NgGCTk1CmU.CancelAuth();
        }

        private void btnAuthGoogle_Click(object sender, EventArgs e)
        {
            ShowGoogleAuthProgress();
            NgGCTk1CmU.StartAuth(AuthFinished, OAuthType.Google);
        }

        private void btnTestGoogle_Click(object sender, EventArgs e)
        {

            try
            {
                if (this.RM8C8gVuxA == null || string.IsNullOrEmpty(this.RM8C8gVuxA.EmailAddress))
                {
                    XtraMessageBox.Show("请先认证", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (QJvdZuNJ88.Checked)
                {
                    if (string.IsNullOrEmpty(mjykRKqaML.Text))
                    {
                        XtraMessageBox.Show("请输入邮箱账号", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                LoadSMTPSettings();
                while (DateTime.Now > this.RM8C8gVuxA.ExpiresAt)
                {
                    OAuthTokens retToken = (OAuthTokens)this.NgGCTk1CmU.Connect(EmailType.Google, this.RM8C8gVuxA.RefreshToken);
                    if (retToken == null)
                    {
                        XtraMessageBox.Show("认证失败", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    this.RM8C8gVuxA = retToken;
                    LoadSMTPSettings();
                }
                if (this.NgGCTk1CmU.IsConnected())
                {
                    XtraMessageBox.Show("认证成功", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    XtraMessageBox.Show("认证失败", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    GlobalLogger.WriteLog(GlobalLogger.Instance, NgGCTk1CmU.LastErrorMessage(), LogLevel.Debug);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancelAuthGoogle_Click(object sender, EventArgs e)
        {
            HideGoogleAuthProgress();
            this.NgGCTk1CmU.CancelAuth();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (wGtCU4GIxX != null))
            {
                wGtCU4GIxX.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
