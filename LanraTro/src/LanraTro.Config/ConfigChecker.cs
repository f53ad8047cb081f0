/*
 * Checks that a permission field is configured before a mail merge runs. It loads the
 * configuration and warns the user in a message box when the field name or value is missing, or
 * when loading throws. It returns true only when both the name and the value are set.
 */
using System;
using System.Windows.Forms;

namespace LanraTro.Config
{
    public static class ConfigChecker
    {
        public static Boolean CheckMailMergePrereqs()
        {
            Boolean configPass = false;
            try
            {
                ConfigurationItem permission = new ConfigurationManager().LoadConfig();
                // A null configuration, an empty field name or an empty field value all count as
                // failure and leave configPass false.
                if (permission == null || string.IsNullOrEmpty(permission.FieldName) || string.IsNullOrEmpty(permission.FieldValue))
                {
                    MessageBox.Show(Lang.Strings.ConfigChecker_CheckMailMergePrereqs_The_Permission_field_is_not_set_up_correctly__Please_select_or_create_a_valid_permission_field_in_the_LanraTro_settings_before_continuing_, Lang.Strings.CAPTION_LanraTro, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                    configPass = true;
            }
            catch (Exception ex)
            {
                // Any exception from loading is shown with its message under an empty caption, and
                // the method reports false instead of rethrowing.
                MessageBox.Show(Lang.Strings.ConfigChecker_CheckMailMergePrereqs_Unable_to_verify_LanraTro_prerequisites__ + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                configPass = false;
            }
            return configPass;
        }
    }
}
