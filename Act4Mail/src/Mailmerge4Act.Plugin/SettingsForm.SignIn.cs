/*
 * Handles the sign-in side of the settings form: picking a folder path, keeping the provider tab
 * in step with the SMTP, Office 365 or Google radio buttons, and running OAuth sign-in and
 * credential tests. The sign-in buttons show a progress panel and pass AuthFinished to the engine
 * as a callback. That callback hides both panels, saves the returned tokens and keeps them in
 * _oauthTokens. The test buttons read those tokens, copy the form fields into the shared
 * _emailEngine through LoadSMTPSettings, refresh expired tokens, and then ask the engine to test
 * the credentials.
 */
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
            // Seeds the dialog with the current text so it opens at the existing path; if the user
            // cancels, the text box is left unchanged.
            folderBrowserDialog.SelectedPath = pathTextBox.Text;
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                pathTextBox.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Shows the tab page for whichever provider radio is checked; if none is checked, the
        /// selected tab stays as it was.
        /// </summary>
        private void rbSMTP_CheckedChanged(object sender, EventArgs e)
        {
            if (smtpRadioButton.Checked)
            {
                providerTabControl.SelectedTabPage = smtpTabPage;
            }
            else if (officeRadioButton.Checked)
            {
                providerTabControl.SelectedTabPage = officeTabPage;
            }
            else if (googleRadioButton.Checked)
            {
                providerTabControl.SelectedTabPage = googleTabPage;
            }
        }

        private void ShowOfficeAuthProgress()
        {
            // BringToFront raises the panel above its sibling controls, so it covers the tab
            // contents while sign-in runs.
            officeProgressPanel.BringToFront();
            officeProgressPanel.Visible = true;
            cancelOfficeAuthButton.Visible = true;
        }

        private void HideOfficeAuthProgress()
        {
            // Only hides the UI; stopping the sign-in itself is done by the cancel handlers
            // through CancelOAuth.
            officeProgressPanel.Visible = false;
            cancelOfficeAuthButton.Visible = false;
        }

        private void ShowGoogleAuthProgress()
        {
            googleProgressPanel.BringToFront();
            googleProgressPanel.Visible = true;
            cancelGoogleAuthButton.Visible = true;
        }

        private void HideGoogleAuthProgress()
        {
            googleProgressPanel.Visible = false;
            cancelGoogleAuthButton.Visible = false;
        }

        private void btnAuthO365_Click(object sender, EventArgs e)
        {
            ShowOfficeAuthProgress();
            // Each Office sign-in replaces _emailEngine with a new instance, dropping any settings
            // loaded into the earlier one.
            _emailEngine = new EmailEngine();
            _emailEngine.StartAuth(AuthFinished, OAuthType.Office365);
        }

        /// <summary>
        /// One callback serves both providers, so it hides both progress panels. Tokens count only
        /// when they are non-null and carry an access token; they are then persisted and kept for
        /// the test buttons. On failure _oauthTokens keeps its previous value.
        /// </summary>
        public void AuthFinished(OAuthTokens data)
        {
            HideOfficeAuthProgress();
            HideGoogleAuthProgress();
            if ((data != null) && !string.IsNullOrEmpty(data.AccessToken))
            {
                new OAuthManager().SaveConfig(data);
                this._oauthTokens = data;
                XtraMessageBox.Show("认证成功", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                XtraMessageBox.Show("认证失败", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void LoadSMTPSettings()
        {
            _emailEngine.SMTPHost = smtpHostTextEdit.Text;
            // The spin edit's decimal Value is rounded half-to-even, so 586.5 becomes 586 and
            // 587.5 becomes 588.
            _emailEngine.SMTPPort = Convert.ToInt32(smtpPortSpinEdit.Value);
            _emailEngine.UseSSL = smtpSecurityCheckEdit1.Checked;
            _emailEngine.UseTLS = smtpSecurityCheckEdit2.Checked;
            _emailEngine.SMTPUsername = smtpUserTextEdit.Text;
            _emailEngine.SMTPPassword = smtpPasswordTextEdit.Text;
            _emailEngine.EmailFrom = senderNameTextEdit.Text;
            _emailEngine.EmailAddress = senderAddressTextEdit.Text;
            // If no radio is checked, EmailType keeps whatever value it already held.
            if (smtpRadioButton.Checked)
            {
                _emailEngine.EmailType = EmailType.SMTP;
            }
            else if (officeRadioButton.Checked)
            {
                _emailEngine.EmailType = EmailType.Office;
            }
            else if (googleRadioButton.Checked)
            {
                _emailEngine.EmailType = EmailType.Google;
            }
            // An access token is passed only for the OAuth providers, so _oauthTokens must be set
            // whenever Office or Google is checked.
            if (officeRadioButton.Checked || googleRadioButton.Checked)
            {
                _emailEngine.OAuthAccessToken = this._oauthTokens.AccessToken;
            }
            // Comes last so the engine reloads only after every property above has been assigned.
            _emailEngine.ReloadSMTPSettings();
        }

        private void btnTestOffice_Click(object sender, EventArgs e)
        {
            try
            {
                // Tokens must carry an EmailAddress, not merely exist, before a test runs.
                if (this._oauthTokens == null || string.IsNullOrEmpty(this._oauthTokens.EmailAddress))
                {
                    XtraMessageBox.Show("请先认证", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The sender address is required only when Office is the checked provider.
                if (officeRadioButton.Checked)
                {
                    if (string.IsNullOrEmpty(senderAddressTextEdit.Text))
                    {
                        XtraMessageBox.Show("请输入邮箱账号", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                LoadSMTPSettings();
                // Refreshes for as long as the token is expired, and re-applies the settings after
                // each refresh so the engine gets the new access token. Example: ExpiresAt 10:00
                // and now 10:05 triggers a refresh; a new ExpiresAt of 11:05 ends the loop.
                while (DateTime.Now > this._oauthTokens.ExpiresAt)
                {
                    // This refresh always uses EmailType.Office, whichever radio is checked.
                    OAuthTokens retToken = this._emailEngine.RefreshAndSaveTokens(EmailType.Office, this._oauthTokens.RefreshToken);
                    if (retToken == null)
                    {
                        XtraMessageBox.Show("认证失败", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    this._oauthTokens = retToken;
                    LoadSMTPSettings();
                }
                if (this._emailEngine.TestSMTPCredential())
                {
                    XtraMessageBox.Show("认证成功", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    XtraMessageBox.Show("认证失败", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // The user sees only a generic failure message; the engine's LastError goes to
                    // the log at Debug level.
                    GlobalLogger.WriteLog(GlobalLogger.Instance, _emailEngine.LastError, LogLevel.Debug);
                }
            }
            catch (Exception ex)
            {
                // Any exception from loading settings, refreshing or testing is shown as an error
                // box and not rethrown.
                XtraMessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancelAuthOffice_Click(object sender, EventArgs e)
        {
            HideOfficeAuthProgress();
            // Hides the progress UI first, then asks the engine to stop the pending sign-in.
            this._emailEngine.CancelOAuth();
        }

        private void btnAuthGoogle_Click(object sender, EventArgs e)
        {
            ShowGoogleAuthProgress();
            // Uses whatever engine _emailEngine already holds rather than creating a new one.
            _emailEngine.StartAuth(AuthFinished, OAuthType.Google);
        }

        /// <summary>
        /// Follows the Office test, but requires the sender address when Google is checked and
        /// refreshes tokens as EmailType.Google.
        /// </summary>
        private void btnTestGoogle_Click(object sender, EventArgs e)
        {

            try
            {
                if (this._oauthTokens == null || string.IsNullOrEmpty(this._oauthTokens.EmailAddress))
                {
                    XtraMessageBox.Show("请先认证", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (googleRadioButton.Checked)
                {
                    if (string.IsNullOrEmpty(senderAddressTextEdit.Text))
                    {
                        XtraMessageBox.Show("请输入邮箱账号", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                LoadSMTPSettings();
                while (DateTime.Now > this._oauthTokens.ExpiresAt)
                {
                    OAuthTokens retToken = this._emailEngine.RefreshAndSaveTokens(EmailType.Google, this._oauthTokens.RefreshToken);
                    if (retToken == null)
                    {
                        XtraMessageBox.Show("认证失败", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    this._oauthTokens = retToken;
                    LoadSMTPSettings();
                }
                if (this._emailEngine.TestSMTPCredential())
                {
                    XtraMessageBox.Show("认证成功", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    XtraMessageBox.Show("认证失败", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    GlobalLogger.WriteLog(GlobalLogger.Instance, _emailEngine.LastError, LogLevel.Debug);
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
            this._emailEngine.CancelOAuth();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only on an explicit Dispose call, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
