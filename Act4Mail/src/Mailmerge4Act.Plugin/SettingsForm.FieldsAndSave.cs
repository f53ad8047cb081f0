/*
 * Manages the settings form's custom-field and save logic, working against one of two field APIs
 * chosen by `_config.ActSettings.APIType`. `LoadFields` reads contact fields from that API, caches
 * them in `_fields` or `_dbFields`, and fills the field combo with those whose type can be wrapped
 * in a tag. The create-field handler searches that cache for CDTAG_M4A, adds the field if it is
 * missing, then calls `LoadFields` again so the combo lists it. Saving first runs `PreReqPassed`,
 * then copies the form controls into the shared `_config`, encrypts both mail passwords and
 * persists the whole configuration before closing.
 */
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

        /// <summary>
        /// Fills `fieldTypeComboBox` from the API chosen in settings; an API type that matches
        /// neither case leaves both the cache and the combo untouched.
        /// </summary>
        private void LoadFields()
        {
            // load fields
            switch (_config.ActSettings.APIType)
            {
                // The remote list is fetched before the combo is cleared, so if `GetFields`
                // throws, the combo keeps its previous items.
                case ApiType.AppServer:
                    _fields = _api.GetFields(RecordType.Contact);
                    // clear previous
                    fieldTypeComboBox.Properties.Items.Clear();

                    foreach (Field field in _fields)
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
                            // App Server fields are listed by `DefaultLabel`, so the duplicate
                            // check in `btnCreateField_Click` compares against `DefaultLabel` for
                            // this API.
                            fieldTypeComboBox.Properties.Items.Add(field.DefaultLabel);
                        }
                        
                    }
                    break;
                // The REST branch uses the same type filter but lists fields by `Name`, which is
                // what the REST duplicate check compares against.
                case ApiType.Rest: // everything is a KAPI.Classes.Fields.DBField for rest api
                    _dbFields = _kapi.GetFields(AWAI.Framework.Classes.RecordType.Contact); 
                    // clear previous
                    fieldTypeComboBox.Properties.Items.Clear();
                    
                    foreach (DBField field in _dbFields)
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
                            fieldTypeComboBox.Properties.Items.Add(field.Name);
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
            // Nothing is created or looked up unless the user answers Yes; answering No leaves the
            // form as it was.
            if (MessageBox.Show("would you like to create the custom field required by this application for conditional tags?",
                Util.GetMainFormTitle(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    bool fieldFound = false;

                    // check if field already exists (just in case)
                    if (_config.ActSettings.APIType == ApiType.AppServer) // app server 
                    {
                        // Searches the list cached by `LoadFields`; if that list is null,
                        // `FirstOrDefault` throws `ArgumentNullException`, which the catch below
                        // reports.
                        fieldFound = _fields.FirstOrDefault(field => field.DefaultLabel == "CDTAG_M4A") != null;
                    }
                    else // rest api
                    {
                        fieldFound = _dbFields.FirstOrDefault(field => field.Name == "CDTAG_M4A") != null;
                    }
                    if (fieldFound)
                    {
                        // When the field already exists, the user may simply point the tag
                        // settings at it; either answer ends the handler without creating
                        // anything.
                        if (MessageBox.Show("field CDTAG_M4A already exists. do you want to use this field for this purpose?",
                            Util.GetMainFormTitle(), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            fieldTypeComboBox.Text = "CDTAG_M4A";
                            fieldNameTextEdit.Text = "CDTAG_M4A";
                        }

                        // The return is inside the try, so the finally block still runs and closes
                        // both connections.
                        return;
                    }

                    // field doesn't exist already, create it
                    if (_config.ActSettings.APIType == ApiType.AppServer) // app server 
                    {
                        // The connection is opened just before `AddField`, and the finally block
                        // closes it again.
                        _api.Login("", 0);

                        Field field = new Field();
                        field.Type = FieldType.Character;
                        field.DataSourceName = "CDTAG_M4A";
                        field.DefaultLabel = "CDTAG_M4A";
                        field.DefaultHeading = "CDTAG_M4A";
                        field.IsActive = true;
                        // Creates a 10-character Character field, one of the types that
                        // `LoadFields` accepts into the combo.
                        field.Length = 10;

                        _api.AddField(field, RecordType.Contact);
                    }
                    else // rest api
                    {
                        // The REST field sets `Name` where the App Server field sets
                        // `DefaultLabel` and `DefaultHeading`, matching the property each API's
                        // lookup uses.
                        _kapi.Login();
                        DBField field = new DBField();
                        field.Type = FieldType.Character;
                        field.Name = "CDTAG_M4A";
                        field.DataSourceName = "CDTAG_M4A";
                        field.IsActive = true;
                        field.Length = 10;

                        _kapi.AddField(field, RecordType.Contact);
                    }
                    //alert and hook in newly created field
                    LoadFields();
                    // This runs after `LoadFields` has refreshed the combo items, so the text
                    // matches an item that now exists in the list.
                    fieldTypeComboBox.Text = "CDTAG_M4A";
                    fieldNameTextEdit.Text = "CDTAG_M4A";
                    MessageBox.Show("field CDTAG_M4A sucessfully added!");
                }
                catch (Exception x)
                {
                    // Any failure from lookup, login or creation is shown in full, and the finally
                    // block still runs.
                    MessageBox.Show(x.ToString(), Util.GetMainFormTitle(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    try
                    { // always close the connection even if it didn't finish
                        // Both connections are closed whichever API was used, and any error from
                        // closing is swallowed so it cannot hide the outcome above.
                        _api.Close();
                    }
                    catch { }
                    try
                    { // always close the connection even if it didn't finish
                        _kapi.Close();
                    }
                    catch { }
                }
            }
        }
		#endregion

        #region Form Methods

        /// <summary>
        /// Validates the form, copies every control value into `_config` and saves it; the form
        /// closes only when saving succeeds.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // ensure req fields are correctly populated
                if (!PreReqPassed(false))
                {
                    // A failed check has already shown its own warning and switched tabs, so
                    // `_config` is left unchanged.
                    return;
                }

                // if settings passed prereq test then save settings
                _config.DefaultTemplateFolder = pathTextBox.Text;
                _config.FieldName = fieldTypeComboBox.Text;
                _config.FieldValue = fieldNameTextEdit.Text;
                _config.EmailSettings.SmtpSettings.NumberOfConnections = smtpTimeoutSpinEdit.Value;
                // `historyTypeComboBox.SelectedItem` is cast to the history type of the active
                // API, so the cast must match the items the combo was filled with; a mismatch
                // throws and is reported by the catch.
                if (_config.ActSettings.APIType == ApiType.AppServer) // app server 
                    _config.HistoryType = Util.GetHistoryTypeName((AWAI.Framework.Classes.HistoryType.HistoryType)historyTypeComboBox.SelectedItem);
                else // rest api
                    _config.HistoryType = Util.GetHistoryTypeName((KAPI.Classes.Histories.HistoryType)historyTypeComboBox.SelectedItem);

                _config.EmailSettings.SenderDisplayName = senderNameTextEdit.Text;
                _config.EmailSettings.EmailAddress = senderAddressTextEdit.Text;
                _config.EmailSettings.RecordSentMessages = smtpOptionCheckEdit.Checked;

                _config.EmailSettings.ImapSettings.Server = imapHostTextEdit.Text;
                _config.EmailSettings.ImapSettings.UserName = imapUserTextEdit.Text;
                // The password is stored encrypted with a new `AESHelper`, never as the plain text
                // from the edit box.
                _config.EmailSettings.ImapSettings.Password = new AESHelper().Encrypt(imapPasswordTextEdit.Text);
                _config.EmailSettings.ImapSettings.Port = imapPortSpinEdit.Value;
                _config.EmailSettings.ImapSettings.UseSsl = imapSecurityCheckEdit1.Checked;
                _config.EmailSettings.ImapSettings.UseTLS = imapSecurityCheckEdit2.Checked;

                _config.EmailSettings.SmtpSettings.Server = smtpHostTextEdit.Text;
                _config.EmailSettings.SmtpSettings.UserName = smtpUserTextEdit.Text;
                _config.EmailSettings.SmtpSettings.Password = new AESHelper().Encrypt(smtpPasswordTextEdit.Text);
                _config.EmailSettings.SmtpSettings.Port = smtpPortSpinEdit.Value;
                _config.EmailSettings.SmtpSettings.UseSsl = smtpSecurityCheckEdit1.Checked;
                _config.EmailSettings.SmtpSettings.UseTLS = smtpSecurityCheckEdit2.Checked;

                _config.PresetSettings = _config.PresetSettings;

                // If none of the three radio buttons is checked, `EmailType` keeps its previous
                // value.
                if (smtpRadioButton.Checked)
                    _config.EmailSettings.EmailType = EmailTypeEnum.Gmail;
                else if (officeRadioButton.Checked)
                    _config.EmailSettings.EmailType = EmailTypeEnum.Outlook;
                else if (googleRadioButton.Checked)
                    _config.EmailSettings.EmailType = EmailTypeEnum.Other;

                // `_config` has already been changed in memory above, so if this save throws,
                // those changes remain on the shared object even though the form stays open.
                ConfigurationManager mgr = new ConfigurationManager();
                mgr.SaveConfigurationDetails(_config);

                // The form closes only after a successful save; on an exception it stays open with
                // the values still entered.
                Logger.Instance.Info("settings saved");
                this.Close();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.ToString(), Util.GetMainFormTitle(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
    }

        /// <summary>
        /// Checks the required inputs in a fixed order and stops at the first one that fails, so
        /// the user sees one warning at a time.
        /// </summary>
        private bool PreReqPassed(bool accountTestOnly)
        {
            // With `true`, every check is skipped; the save handler always passes `false`.
            if (accountTestOnly)
                return true;

            if (string.IsNullOrEmpty(historyTypeComboBox.Text))
            {
                MessageBox.Show(Act4Mail.Properties.Resource.ValidationCaptionHistoryType,
                                Util.GetMainFormTitle(),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Switches to the tab that holds the empty control so the user can fill it in.
                mainTabControl.SelectedTab = historyTabPage;
                return false;
            }
            else if (string.IsNullOrEmpty(fieldTypeComboBox.Text))
            {
                MessageBox.Show(Act4Mail.Properties.Resource.ValidationCaptionSpecifyField,
                                Util.GetMainFormTitle(),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // An empty field choice is reported before an empty tag value, and both warnings
                // open `fieldsTabPage`.
                mainTabControl.SelectedTab = fieldsTabPage;
                return false;
            }
            else if (string.IsNullOrEmpty(fieldNameTextEdit.Text))
            {
                MessageBox.Show(Act4Mail.Properties.Resource.ValidationCaptionTagField,
                                Util.GetMainFormTitle(),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                mainTabControl.SelectedTab = fieldsTabPage;
                return false;
            }
            // Passing means only that the history type, field and tag value are non-empty; their
            // contents are not checked.
            return true;
        }

        /// <summary>
        /// Closes without writing `_config`, although a field created with the create button stays
        /// created in the contact database.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        private void smtpOptionCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            
        }
    }
}
