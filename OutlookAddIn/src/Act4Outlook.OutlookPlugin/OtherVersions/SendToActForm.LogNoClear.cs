/*
 * Adds one timestamped line to the form's log text box, keeping any earlier text, then processes
 * pending window messages so the new entry appears right away.
 */
using Act4Outlook.Lang;
using Act4Outlook.Lic;
using LanraTro.Globals;
using Act4Outlook.Log;
using System;
using System.Windows.Forms;
using System.Net.Http;
using System.Web.Script.Serialization;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Utils;
using DevExpress.XtraRichEdit;
using DevExpress.XtraBars;
using DevExpress.XtraPrinting;
using DevExpress.XtraPdfViewer;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using DevExpress.Data.ExpressionEditor.Native;
using System.Web;
using DevExpress.XtraCharts;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using AWAI.Framework.Config;
using Newtonsoft.Json;
using Act4Outlook.Config;
using Microsoft.Win32;
using Microsoft.Office.Tools.Outlook;
using Outlook = Microsoft.Office.Interop.Outlook;
using Act4Outlook.Shared;
using LanraTro.Services;
using LanraTro.Globals.RuntimeConfig;
using Act4Outlook.SimpleMAPI;
using LanraTro.Shared;

namespace Act4Outlook.OutlookPlugin
{
    public partial class SendToActForm : Form
    {
        /// <summary>
        /// A null message joins as an empty string, so the log line holds just the timestamp.
        /// </summary>
        public void LogNoClear(String msg) {
            // The short time string follows the current culture; for example, 2:05 PM gives "2:05
            // PM - ".
            String time = DateTime.Now.ToShortTimeString() + " - ";
            richTextBoxLog.AppendText(time + msg + System.Environment.NewLine);
            // DoEvents lets the text box repaint during long work on the UI thread, but other
            // queued events can run here before this method returns.
            System.Windows.Forms.Application.DoEvents();
        }
    }
}
