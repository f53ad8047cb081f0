using System;
using System.Linq;
using System.Windows.Forms;
using AWAI.Framework;
using AWAI.Framework.Classes;
using DevExpress.XtraEditors;
using KAPI.Classes.Fields;
using KAPI.Classes.Histories;
using LanraTro.Config;
using Mailmerge4Act.Plugin.Classes;
using DevExpress.XtraBars.Ribbon;
using LanraTro.Lang;


namespace Mailmerge4Act.Plugin
{
    public partial class SettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        #region Private Methods

        private void LoadFields()
        {
            // load fields
            switch (gCqCv1lu0b.ActSettings.APIType)
            {
                case ApiType.AppServer:
                    d4cCgl9J0Z = uFdCEk5Wsd.GetFields(RecordType.Contact);
                    // clear previous
                    mmBkU0Fpwi.Properties.Items.Clear();

                    foreach (Field field in d4cCgl9J0Z)
                    {
                        // these are the fields that can be wrapped in a tag. not all fields can be used in type functions or in IF CONDITIONS, etc
                        if (field.FieldType == FieldType.YesNo ||
                            field.FieldType == FieldType.Uppercase ||
                            field.FieldType == FieldType.Lowercase ||
                            field.FieldType == FieldType.Character ||
                            field.FieldType == FieldType.Email ||
                            field.FieldType == FieldType.InitialCaps ||
                            field.FieldType == FieldType.Url ||
                            field.FieldType == FieldType.Memo)
                        {
                            mmBkU0Fpwi.Properties.Items.Add(field.DefaultLabel);
                        }
                        
                    }
                    break;
                case ApiType.Rest: // everything is a KAPI.Classes.Fields.DBField for rest api
                    UttCPMts7g = LERCiReLN5.GetFields(AWAI.Framework.Classes.RecordType.Contact); 
                    // clear previous
                    mmBkU0Fpwi.Properties.Items.Clear();
                    
                    foreach (DBField field in UttCPMts7g)
                    {
                        // these are the fields that can be wrapped in a tag. not all fields can be used in type functions or in IF CONDITIONS, etc
                        if (field.FieldType == FieldType.YesNo ||
                            field.FieldType == FieldType.Uppercase ||
                            field.FieldType == FieldType.Lowercase ||
                            field.FieldType == FieldType.Character ||
                            field.FieldType == FieldType.Email ||
                            field.FieldType == FieldType.InitialCaps ||
                            field.FieldType == FieldType.Url ||
                            field.FieldType == FieldType.Memo)
                        {
                            mmBkU0Fpwi.Properties.Items.Add(field.Name);
                        }
                        
                    }
                    break;
            }
        }

        /// <summary>
        /// Create a new custom Act field to be used by the tags 
        /// </summary>
        private void btnCreateField_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("would you like to create the custom field required by this application for conditional tags?",
                Util.GetMainFormTitle(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    bool fieldFound = false;

                    // check if field already exists (just in case)
                    if (gCqCv1lu0b.ActSettings.APIType == ApiType.AppServer) // app server 
                    {
                        fieldFound = d4cCgl9J0Z.FirstOrDefault(field => field.DefaultLabel == "CDTAG_M4A") != null;
                    }
                    else // rest api
                    {
                        fieldFound = UttCPMts7g.FirstOrDefault(field => field.Name == "CDTAG_M4A") != null;
                    }
                    if (fieldFound)
                    {
                        if (MessageBox.Show("field CDTAG_M4A already exists. do you want to use this field for this purpose?",
                            Util.GetMainFormTitle(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            mmBkU0Fpwi.Text = "CDTAG_M4A";
                            CfQkgMHaxJ.Text = "CDTAG_M4A";
                        }

                        return;
                    }

                    // field doesn't exist already, create it
                    if (gCqCv1lu0b.ActSettings.APIType == ApiType.AppServer) // app server 
                    {
                        uFdCEk5Wsd.Login("", 0);

                        Field field = new Field();
                        field.Type = FieldType.Character;
                        field.DataSourceName = "CDTAG_M4A";
                        field.DefaultLabel = "CDTAG_M4A";
                        field.DefaultHeading = "CDTAG_M4A";
                        field.IsActive = true;
                        field.Length = 10;

                        uFdCEk5Wsd.AddField(field, RecordType.Contact);
                    }
                    else // rest api
                    {
                        LERCiReLN5.Login();
                        DBField field = new DBField();
                        field.Type = FieldType.Character;
                        field.Name = "CDTAG_M4A";
                        field.DataSourceName = "CDTAG_M4A";
                        field.IsActive = true;
                        field.Length = 10;

                        LERCiReLN5.AddField(field, RecordType.Contact);
                    }
                    //alert and hook in newly created field
                    LoadFields();
                    mmBkU0Fpwi.Text = "CDTAG_M4A";
                    CfQkgMHaxJ.Text = "CDTAG_M4A";
                    MessageBox.Show("field CDTAG_M4A sucessfully added!");
                }
                catch (Exception x)
                {
                    MessageBox.Show(x.ToString(), Util.GetMainFormTitle(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    try
                    { // always close the connection even if it didn't finish
                        uFdCEk5Wsd.Close();
                    }
                    catch { }
                    try
                    { // always close the connection even if it didn't finish
                        LERCiReLN5.Close();
                    }
                    catch { }
                }
            }
        }
		#endregion

        #region Form Methods

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // ensure req fields are correctly populated
                if (!PreReqPassed(false))
                {
                    return;
                }

                // if settings passed prereq test then save settings
                gCqCv1lu0b.DefaultTemplateFolder = ziekK4DHW3.Text;
                gCqCv1lu0b.FieldName = mmBkU0Fpwi.Text;
                gCqCv1lu0b.FieldValue = CfQkgMHaxJ.Text;
                gCqCv1lu0b.EmailSettings.SmtpSettings.NumberOfConnections = kMJk5BAu6p.Value;
                if (gCqCv1lu0b.ActSettings.APIType == ApiType.AppServer) // app server 
                    gCqCv1lu0b.HistoryType = Util.GetHistoryTypeName((AWAI.Framework.Classes.HistoryType.HistoryType)vxSkEbA3OK.SelectedItem);
                else // rest api
                    gCqCv1lu0b.HistoryType = Util.GetHistoryTypeName((KAPI.Classes.Histories.HistoryType)vxSkEbA3OK.SelectedItem);

                gCqCv1lu0b.EmailSettings.SenderDisplayName = SZTksJgIU4.Text;
                gCqCv1lu0b.EmailSettings.EmailAddress = mjykRKqaML.Text;
                gCqCv1lu0b.EmailSettings.RecordSentMessages = iM0kIxShWv.Checked;

                gCqCv1lu0b.EmailSettings.ImapSettings.Server = MlBCNO5v84.Text;
                gCqCv1lu0b.EmailSettings.ImapSettings.UserName = BxNke3P1tn.Text;
                gCqCv1lu0b.EmailSettings.ImapSettings.Password = new AESHelper().Encrypt(MxDCcY4SwR.Text);
                gCqCv1lu0b.EmailSettings.ImapSettings.Port = FXekkw4ROV.Value;
                gCqCv1lu0b.EmailSettings.ImapSettings.UseSsl = Csbkfv4mbl.Checked;
                gCqCv1lu0b.EmailSettings.ImapSettings.UseTLS = P55kdjJJFD.Checked;

                gCqCv1lu0b.EmailSettings.SmtpSettings.Server = pP3kxMYuTW.Text;
                gCqCv1lu0b.EmailSettings.SmtpSettings.UserName = jijkWVlU8r.Text;
                gCqCv1lu0b.EmailSettings.SmtpSettings.Password = new AESHelper().Encrypt(o60klKSPvy.Text);
                gCqCv1lu0b.EmailSettings.SmtpSettings.Port = SQCktCqnLd.Value;
                gCqCv1lu0b.EmailSettings.SmtpSettings.UseSsl = YykkmV3NBX.Checked;
                gCqCv1lu0b.EmailSettings.SmtpSettings.UseTLS = KBhkDZm9RJ.Checked;

                gCqCv1lu0b.PresetSettings = gCqCv1lu0b.PresetSettings;

                if (OvtdCts0fh.Checked)
                    gCqCv1lu0b.EmailSettings.EmailType = EmailTypeEnum.Gmail;
                else if (faidR9pWjl.Checked)
                    gCqCv1lu0b.EmailSettings.EmailType = EmailTypeEnum.Outlook;
                else if (QJvdZuNJ88.Checked)
                    gCqCv1lu0b.EmailSettings.EmailType = EmailTypeEnum.Other;

                ConfigurationManager mgr = new ConfigurationManager();
                mgr.SaveConfigurationDetails(gCqCv1lu0b);

                Logger.Instance.Info("settings saved");
                this.Close();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.ToString(), Util.GetMainFormTitle(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
    }

        private bool PreReqPassed(bool accountTestOnly)
        {
            if (accountTestOnly)
                return true;

            if (string.IsNullOrEmpty(vxSkEbA3OK.Text))
            {
                MessageBox.Show(Act4Mail.Properties.Resource.ValidationCaptionHistoryType,
                                Util.GetMainFormTitle(),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ThCCyF5hsT.SelectedTab = Ua5krYgKPB;
                return false;
            }
            else if (string.IsNullOrEmpty(mmBkU0Fpwi.Text))
            {
                MessageBox.Show(Act4Mail.Properties.Resource.ValidationCaptionSpecifyField,
                                Util.GetMainFormTitle(),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ThCCyF5hsT.SelectedTab = tyrCofvMMp;
                return false;
            }
            else if (string.IsNullOrEmpty(CfQkgMHaxJ.Text))
            {
                MessageBox.Show(Act4Mail.Properties.Resource.ValidationCaptionTagField,
                                Util.GetMainFormTitle(),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ThCCyF5hsT.SelectedTab = tyrCofvMMp;
                return false;
            }
            return true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        private void checkEdit1_CheckedChanged(object sender, EventArgs e)
        {
            
        }
    }
}
