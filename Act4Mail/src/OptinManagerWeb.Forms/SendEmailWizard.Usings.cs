using AWAI.Framework.Classes;
using AWAI.Framework.Classes.KAPI;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;
using KAPI.Classes.Fields;
using KAPI.Classes.Histories;
using Mailmerge4Act.Merge;
using LanraTro.Config;
using LanraTro.Lang;
using Newtonsoft.Json;
using OptinManagerWeb.Classes;
using OptinManagerWeb.Lang;
using System.Net.Http;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Encoding = System.Text.Encoding;

namespace OptinManagerWeb.Forms
{
    public partial class SendEmailWizard : DevExpress.XtraBars.Ribbon.RibbonForm
    {
    }
}
