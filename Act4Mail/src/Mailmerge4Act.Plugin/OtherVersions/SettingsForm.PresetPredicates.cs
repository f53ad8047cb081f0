/*
 * Two predicates on the settings form match an EmailSettings entry by comparing its SMTP server
 * address with the text of a server input.
 */
using AWAI.Framework;
using AWAI.Framework.Classes.Database;
using KAPI.Classes;
using KAPI.Classes.Fields;
using KAPI.Classes.Histories;
using LanraTro.Config;
using LanraTro.Lang;
using Mailmerge4Act.Plugin.Classes;
using Mailmerge4Act.Merge;
using System.Windows.Forms;

namespace Mailmerge4Act.Plugin
{
    public partial class SettingsForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Matches against the server combo box text.
        /// </summary>
        private bool CheckIfFieldExists(EmailSettings x)
        {
            return x.SMTPSettings.ServerAddress == this.cboServer.Text;
        }

        /// <summary>
        /// Same test, but reads the SMTP server text box.
        /// </summary>
        private bool CheckIfFieldExists2(EmailSettings x)
        {
            return x.SMTPSettings.ServerAddress == this.txtSMTPServer.Text;
        }
    }
}
