/*
 * Tests IMAP and SMTP connections using the values typed into the settings form, and manages a
 * list of mail-server presets in this._config.PresetSettings, keyed by SMTP host. The test
 * handlers copy the form fields into a new EmailEngine, connect, and then check connection before
 * authentication. That order lets the user see whether the server could not be reached or rejected
 * the login, and in both cases the engine's LastError is logged. The preset handlers copy values
 * between the form and PresetSettings, encrypting passwords with AESHelper on save and decrypting
 * them on load. After any change to the list, ReloadMailSettingsFromPreset rebuilds the preset
 * combo box.
 */
namespace Mailmerge4Act.Plugin
{
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using LanraTro.Config;
    using Mailmerge4Act.Merge;
    using Mailmerge4Act.Plugin.Classes;
    using Act4CASL.Shared.Config;

    public partial class SettingsForm : RibbonForm
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnTestImap_Click(object sender, EventArgs e)
        {
            try
            {
                // Only security check edits 1 and 2 reach the engine; check edit 3 has no effect
                // on the test.
                EmailEngine emailEngine = new EmailEngine();

                emailEngine.IMAPHost = imapHostTextEdit.Text;
                emailEngine.IMAPPort = (int)imapPortSpinEdit.Value;
                emailEngine.UseSSLIMAP = imapSecurityCheckEdit1.Checked;
                emailEngine.UseTLSIMAP = imapSecurityCheckEdit2.Checked;
                emailEngine.IMAPUsername = imapUserTextEdit.Text;
                emailEngine.IMAPPassword = imapPasswordTextEdit.Text;

                // Any exception thrown while building or connecting the engine is caught below and
                // shown with its message, but it is not logged.
                emailEngine.ConnectImap();

                if (!emailEngine.IsImapConnected)
                {
                    XtraMessageBox.Show(MyRes.Get(sm => sm.ImapConnectionFailed), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Logger.Instance.Log(emailEngine.LastError, LogLevel.Error);
                }
                else if (!emailEngine.IsImapAuthenticated)
                {
                    XtraMessageBox.Show(MyRes.Get(sm => sm.ImapAuthenticationFailed), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Logger.Instance.Log(emailEngine.LastError, LogLevel.Error);
                }
                else
                {
                    XtraMessageBox.Show(MyRes.Get(sm => sm.ConnectionEstablished), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(MyRes.Get(sm => sm.ErrorWhileTestingEmailSettings, with => with.Parameter(ex.Message)), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnTestSMTPSettings_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike the IMAP test, the engine is kept in the _emailEngine field, so each
                // click replaces the previous instance.
                this._emailEngine = new EmailEngine();

                this._emailEngine.EmailAddress = this.senderAddressTextEdit.Text;
                this._emailEngine.SMTPHost = this.smtpHostTextEdit.Text;
                this._emailEngine.SMTPPort = (int)this.smtpPortSpinEdit.Value;
                this._emailEngine.UseSSL = this.smtpSecurityCheckEdit1.Checked;
                this._emailEngine.UseTLS = this.smtpSecurityCheckEdit2.Checked;
                this._emailEngine.SMTPUsername = this.smtpUserTextEdit.Text;
                this._emailEngine.SMTPPassword = this.smtpPasswordTextEdit.Text;

                this._emailEngine.ConnectSmtp();

                if (!this._emailEngine.IsSmtpConnected)
                {
                    XtraMessageBox.Show(MyRes.Get(sm => sm.SmtpConnectionFailed), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Logger.Instance.Log(this._emailEngine.LastError, LogLevel.Error);
                }
                else if (!this._emailEngine.IsSmtpAuthenticated)
                {
                    XtraMessageBox.Show(MyRes.Get(sm => sm.SmtpAuthenticationFailed), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Logger.Instance.Log(this._emailEngine.LastError, LogLevel.Error);
                }
                else
                {
                    XtraMessageBox.Show(MyRes.Get(sm => sm.ConnectionEstablished), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(MyRes.Get(sm => sm.ErrorWhileTestingEmailSettings, with => with.Parameter(ex.Message)), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lnkValidate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // PreReqPassed(true) decides the outcome; the success message is shown only when it
            // returns true, and nothing is shown here otherwise.
            if (PreReqPassed(true))
            {
                XtraMessageBox.Show(MyRes.Get(sm => sm.InformationSavedSuccessfully), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lbl28_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ClassAPI.Open(WebServiceConstants.BaseURL + WebServiceURLConstants.GetGoogleSenderURL);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lnkLogin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ClassAPI.Open(WebServiceConstants.BaseURL + WebServiceURLConstants.AcoountType);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbSMTPPreset_SelectedIndexChanged(object sender, EventArgs e)
        {
            EmailSettings objEmailSettings = null;

            // An empty selection, such as the blank first item added by
            // ReloadMailSettingsFromPreset, leaves the form fields unchanged.
            if (String.IsNullOrEmpty(presetComboBox.Text))
            {
                return;
            }

            // The match is an exact, case-sensitive comparison on the SMTP host. If several
            // presets share a host, the first one wins, and if none matches the fields stay as
            // they are.
            objEmailSettings = this._config.PresetSettings.FirstOrDefault(x => x.Smtp.Host == presetComboBox.Text);

            if (objEmailSettings == null)
            {
                return;
            }

            imapHostTextEdit.Text = objEmailSettings.Imap.Host;
            imapUserTextEdit.Text = objEmailSettings.Imap.User;
            imapPasswordTextEdit.Text = (new AESHelper()).DecryptString(objEmailSettings.Imap.Password);
            imapPortSpinEdit.Value = objEmailSettings.Imap.Port;
            imapSecurityCheckEdit1.Checked = objEmailSettings.Imap.UseSsl;
            imapSecurityCheckEdit2.Checked = objEmailSettings.Imap.UseStartTls;
            // Check edit 3 is checked only for SSL without StartTls. For example, UseSsl=true with
            // UseStartTls=false checks edits 1 and 3.
            imapSecurityCheckEdit3.Checked = !objEmailSettings.Imap.UseStartTls && objEmailSettings.Imap.UseSsl;

            smtpHostTextEdit.Text = objEmailSettings.Smtp.Host;
            smtpUserTextEdit.Text = objEmailSettings.Smtp.User;
            smtpPasswordTextEdit.Text = (new AESHelper()).DecryptString(objEmailSettings.Smtp.Password);
            smtpPortSpinEdit.Value = objEmailSettings.Smtp.Port;
            smtpSecurityCheckEdit1.Checked = objEmailSettings.Smtp.UseSsl;
            smtpSecurityCheckEdit2.Checked = objEmailSettings.Smtp.UseStartTls;

            // Check edit 3 is set only when neither SSL nor StartTls is on; this handler never
            // clears it.
            if (!objEmailSettings.Smtp.UseStartTls && !objEmailSettings.Smtp.UseSsl)
            {
                smtpSecurityCheckEdit3.Checked = true;
            }

            // smtpTimeoutSpinEdit holds the preset's NumberOfConnections value, and the save
            // handler writes it back into the same property.
            smtpTimeoutSpinEdit.Value = objEmailSettings.Smtp.NumberOfConnections;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnSaveSMTPSettings_Click(object sender, EventArgs e)
        {
            if (XtraMessageBox.Show(MyRes.Get(sm => sm.DoYouWishToSaveSMTPPreset), Global.AssemblyTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // The lookup uses the combo text, not the host field. If the user selects
            // "smtp.a.com", changes the host field to "smtp.b.com" and saves, the existing entry
            // is updated to the new host rather than a second entry being added. With empty combo
            // text, or no match, a new preset is appended.
            EmailSettings objEmailSettings = this._config.PresetSettings.FirstOrDefault(x => x.Smtp.Host == presetComboBox.Text);

            if (objEmailSettings == null)
            {
                objEmailSettings = new EmailSettings();
                this._config.PresetSettings.Add(objEmailSettings);
            }

            objEmailSettings.Imap.Host = imapHostTextEdit.Text;
            objEmailSettings.Imap.User = imapUserTextEdit.Text;
            // The password is stored in encrypted form, and cbSMTPPreset_SelectedIndexChanged
            // decrypts it with the same AESHelper type on load.
            objEmailSettings.Imap.Password = (new AESHelper()).EncryptString(imapPasswordTextEdit.Text);
            objEmailSettings.Imap.Port = imapPortSpinEdit.Value;
            objEmailSettings.Imap.UseSsl = imapSecurityCheckEdit1.Checked;
            objEmailSettings.Imap.UseStartTls = imapSecurityCheckEdit2.Checked;

            objEmailSettings.Smtp.Host = smtpHostTextEdit.Text;
            objEmailSettings.Smtp.User = smtpUserTextEdit.Text;
            objEmailSettings.Smtp.Password = (new AESHelper()).EncryptString(smtpPasswordTextEdit.Text);
            objEmailSettings.Smtp.Port = smtpPortSpinEdit.Value;
            objEmailSettings.Smtp.UseSsl = smtpSecurityCheckEdit1.Checked;
            objEmailSettings.Smtp.UseStartTls = smtpSecurityCheckEdit2.Checked;
            objEmailSettings.Smtp.NumberOfConnections = smtpTimeoutSpinEdit.Value;

            // The list is rebuilt before the combo text is set, so the items already contain the
            // saved host when it becomes the current text.
            ReloadMailSettingsFromPreset();

            presetComboBox.Text = smtpHostTextEdit.Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReloadMailSettingsFromPreset()
        {
            presetComboBox.Properties.Items.Clear();
            // The blank first item gives the user a "no preset" choice, which the selection
            // handler ignores.
            presetComboBox.Properties.Items.Add("");

            // The combo items follow the order of PresetSettings and show only each preset's SMTP
            // host.
            foreach (var emailSettings in this._config.PresetSettings)
            {
                presetComboBox.Properties.Items.Add(emailSettings.Smtp.Host);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnDelete_Click(object sender, EventArgs e)
        {
            var index = -1;

            // Deletion runs without a confirmation prompt. It does nothing when the combo text is
            // empty.
            if (!String.IsNullOrEmpty(presetComboBox.Text.ToLower()))
            {
                for (int i = 0; i < this._config.PresetSettings.Count; i++)
                {
                    // This comparison is case-insensitive, unlike the lookups in the load and save
                    // handlers. For example, "SMTP.A.com" in the combo would remove the preset
                    // stored as "smtp.a.com". Only the first match is removed.
                    if (this._config.PresetSettings[i].Smtp.Host.ToLower() == presetComboBox.Text.ToLower())
                    {
                        index = i;
                        break;
                    }
                }

                if (index != -1)
                {
                    this._config.PresetSettings.RemoveAt(index);

                    // The text is cleared before the list is rebuilt, so the removed host is no
                    // longer shown as the current preset.
                    presetComboBox.Text = "";

                    ReloadMailSettingsFromPreset();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnCreateHistoryType_Click(object sender, EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAddNewPreset_Click(object sender, EventArgs e)
        {
            if (XtraMessageBox.Show(MyRes.Get(sm => sm.DoYouWishToCreateNewSMTPPreset), Global.AssemblyTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Only the combo text and the SMTP fields are reset, and the IMAP fields keep their
            // current values. Nothing is added to PresetSettings here; because the combo text is
            // now empty, the next save appends a new preset.
            presetComboBox.Text = "";
            smtpHostTextEdit.Text = "";
            smtpUserTextEdit.Text = "";
            smtpPasswordTextEdit.Text = "";
            // The defaults are port 25 with neither SSL nor StartTls, matching the state in which
            // the load handler checks edit 3.
            smtpPortSpinEdit.Value = 25;
            smtpSecurityCheckEdit1.Checked = false;
            smtpSecurityCheckEdit2.Checked = false;
            smtpSecurityCheckEdit3.Checked = true;
            smtpTimeoutSpinEdit.Value = 1;
        }
    }
}
