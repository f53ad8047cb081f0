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
using OptinManagerWeb.Merge;
using OptinManagerWeb.Shared.Constants;
using System.Net.Http;
using System.Windows.Forms;
using Act4Outlook.Merge;
using AWAI.Connector.CAPI;
using AWAI.Framework.ConnectorInterface;
using AWAI.ObjModels;
using Newtonsoft.Json.Linq;
using Encoding = System.Text.Encoding;

namespace OptinManagerWeb.Forms
{
    public partial class SendEmailWizard : DevExpress.XtraBars.Ribbon.RibbonForm
    {
    }
}
