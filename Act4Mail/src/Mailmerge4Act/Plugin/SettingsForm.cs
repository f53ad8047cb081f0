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
                EmailEngine emailEngine = new EmailEngine();

                emailEngine.ImapHost = MlBCNO5v84.Text;
                emailEngine.ImapPort = (int)FXekkw4ROV.Value;
                emailEngine.ImapSSL = Csbkfv4mbl.Checked;
                emailEngine.ImapStartTls = P55kdjJJFD.Checked;
                emailEngine.ImapUser = BxNke3P1tn.Text;
                emailEngine.ImapPass = MxDCcY4SwR.Text;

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
                this.NgGCTk1CmU = new EmailEngine();

                this.NgGCTk1CmU.SmtpFrom = this.mjykRKqaML.Text;
                this.NgGCTk1CmU.SmtpHost = this.pP3kxMYuTW.Text;
                this.NgGCTk1CmU.SmtpPort = (int)this.SQCktCqnLd.Value;
                this.NgGCTk1CmU.SmtpSSL = this.YykkmV3NBX.Checked;
                this.NgGCTk1CmU.SmtpStartTls = this.KBhkDZm9RJ.Checked;
                this.NgGCTk1CmU.AuthUser = this.jijkWVlU8r.Text;
                this.NgGCTk1CmU.AuthPass = this.o60klKSPvy.Text;

                this.NgGCTk1CmU.ConnectSmtp();

                if (!this.NgGCTk1CmU.IsSmtpConnected)
                {
                    XtraMessageBox.Show(MyRes.Get(sm => sm.SmtpConnectionFailed), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Logger.Instance.Log(this.NgGCTk1CmU.LastError, LogLevel.Error);
                }
                else if (!this.NgGCTk1CmU.IsSmtpAuthenticated)
                {
                    XtraMessageBox.Show(MyRes.Get(sm => sm.SmtpAuthenticationFailed), "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    Logger.Instance.Log(this.NgGCTk1CmU.LastError, LogLevel.Error);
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

            if (String.IsNullOrEmpty(iBNkjFCdLZ.Text))
            {
                return;
            }

            objEmailSettings = this.gCqCv1lu0b.PresetSettings.FirstOrDefault(x => x.Smtp.Host == iBNkjFCdLZ.Text);

            if (objEmailSettings == null)
            {
                return;
            }

            MlBCNO5v84.Text = objEmailSettings.Imap.Host;
            BxNke3P1tn.Text = objEmailSettings.Imap.User;
            MxDCcY4SwR.Text = (new AESHelper()).DecryptString(objEmailSettings.Imap.Password);
            FXekkw4ROV.Value = objEmailSettings.Imap.Port;
            Csbkfv4mbl.Checked = objEmailSettings.Imap.UseSsl;
            P55kdjJJFD.Checked = objEmailSettings.Imap.UseStartTls;
            JMvkb81MHd.Checked = !objEmailSettings.Imap.UseStartTls && objEmailSettings.Imap.UseSsl;

            pP3kxMYuTW.Text = objEmailSettings.Smtp.Host;
            jijkWVlU8r.Text = objEmailSettings.Smtp.User;
            o60klKSPvy.Text = (new AESHelper()).DecryptString(objEmailSettings.Smtp.Password);
            SQCktCqnLd.Value = objEmailSettings.Smtp.Port;
            YykkmV3NBX.Checked = objEmailSettings.Smtp.UseSsl;
            KBhkDZm9RJ.Checked = objEmailSettings.Smtp.UseStartTls;

            if (!objEmailSettings.Smtp.UseStartTls && !objEmailSettings.Smtp.UseSsl)
            {
                JfpkSZMdCi.Checked = true;
            }

            kMJk5BAu6p.Value = objEmailSettings.Smtp.NumberOfConnections;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnSaveSMTPSettings_Click(object sender, EventArgs e)
        {
            if (XtraMessageBox.Show(MyRes.Get(sm => sm.DoYouWishToSaveSMTPPreset), Global.AssemblyTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            EmailSettings objEmailSettings = this.gCqCv1lu0b.PresetSettings.FirstOrDefault(x => x.Smtp.Host == iBNkjFCdLZ.Text);

            if (objEmailSettings == null)
            {
                objEmailSettings = new EmailSettings();
                this.gCqCv1lu0b.PresetSettings.Add(objEmailSettings);
            }

            objEmailSettings.Imap.Host = MlBCNO5v84.Text;
            objEmailSettings.Imap.User = BxNke3P1tn.Text;
            objEmailSettings.Imap.Password = (new AESHelper()).EncryptString(MxDCcY4SwR.Text);
            objEmailSettings.Imap.Port = FXekkw4ROV.Value;
            objEmailSettings.Imap.UseSsl = Csbkfv4mbl.Checked;
            objEmailSettings.Imap.UseStartTls = P55kdjJJFD.Checked;

            objEmailSettings.Smtp.Host = pP3kxMYuTW.Text;
            objEmailSettings.Smtp.User = jijkWVlU8r.Text;
            objEmailSettings.Smtp.Password = (new AESHelper()).EncryptString(o60klKSPvy.Text);
            objEmailSettings.Smtp.Port = SQCktCqnLd.Value;
            objEmailSettings.Smtp.UseSsl = YykkmV3NBX.Checked;
            objEmailSettings.Smtp.UseStartTls = KBhkDZm9RJ.Checked;
            objEmailSettings.Smtp.NumberOfConnections = kMJk5BAu6p.Value;

            ReloadMailSettingsFromPreset();

            iBNkjFCdLZ.Text = pP3kxMYuTW.Text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReloadMailSettingsFromPreset()
        {
            iBNkjFCdLZ.Properties.Items.Clear();
            iBNkjFCdLZ.Properties.Items.Add("");

            foreach (var emailSettings in this.gCqCv1lu0b.PresetSettings)
            {
                iBNkjFCdLZ.Properties.Items.Add(emailSettings.Smtp.Host);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnDelete_Click(object sender, EventArgs e)
        {
            var index = -1;

            if (!String.IsNullOrEmpty(iBNkjFCdLZ.Text.ToLower()))
            {
                for (int i = 0; i < this.gCqCv1lu0b.PresetSettings.Count; i++)
                {
                    if (this.gCqCv1lu0b.PresetSettings[i].Smtp.Host.ToLower() == iBNkjFCdLZ.Text.ToLower())
                    {
                        index = i;
                        break;
                    }
                }

                if (index != -1)
                {
                    this.gCqCv1lu0b.PresetSettings.RemoveAt(index);

                    iBNkjFCdLZ.Text = "";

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

            iBNkjFCdLZ.Text = "";
            pP3kxMYuTW.Text = "";
            jijkWVlU8r.Text = "";
            o60klKSPvy.Text = "";
            SQCktCqnLd.Value = 25;
            YykkmV3NBX.Checked = false;
            KBhkDZm9RJ.Checked = false;
            JfpkSZMdCi.Checked = true;
            kMJk5BAu6p.Value = 1;
        }
    }
}
