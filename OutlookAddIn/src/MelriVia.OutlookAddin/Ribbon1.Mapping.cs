using MelriVia.OutlookAddin.Classes;
using Microsoft.Office.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using System.Web;
using Act4Outlook.OutlookPlugin;
using MelriVia.Config;
using MelriVia.Log;

namespace MelriVia.OutlookAddin
{
    public partial class Ribbon1 : Microsoft.Office.Core.IRibbonExtensibility
    {
        public void OnMappingClicked(Microsoft.Office.Core.IRibbonControl control)
        {
            ContactFieldMapperForm form = null;
            try
            {
                if (PerformInitializeAndLoginCheck() == false)
                    return;

                form = new ContactFieldMapperForm { Act = apiHelper, Kapi = kapiHelper, ApiType = appConfig.APIType };
                if (appConfig.APIType == 0)
                {
                    form.ApiType = apiHelper.GetApiType();

                    form.ActFields = apiHelper.GetContactFields().Select(k => k.DisplayName).ToList();
                    form.Products = apiHelper.GetProducts();
                    form.Processes = apiHelper.GetProcesses();

                    form.ActivityTypes = apiHelper.GetActivityTypes();
                    form.HistoryTypes = apiHelper.GetHistoryTypes().Select(h => h.Name).ToList();

                }
                else
                {
                    form.ActFields = this.kapiHelper.GetContactFields().Select(k => k.DisplayName).ToList();
                    form.Products = this.kapiHelper.GetProducts();
                    form.Processes = this.kapiHelper.GetProcesses();
                    form.ActivityTypes = this.kapiHelper.GetActivityTypes();
                    form.HistoryTypes = this.kapiHelper.GetHistoryTypes();

                }

                form.GetActivityTypes();
                form.GetHistoryTypes();
                form.Map = appConfig.ContactMap;
                form.OverwriteAction = appConfig.OverwriteAction;
                form.cbType.SelectedItem = appConfig.ActivityType;
                form.cbHistoryType.SelectedItem = appConfig.historyType;
                form.Process = appConfig.OppProcess;
                form.Stage = appConfig.OppStage;
                form.cbProduct.Text = appConfig.OppProduct;
                form.numQuantity.Value = appConfig.OppQuantity;
                form.numCloseDays.Value = appConfig.OppEstimatedCloseDate;
                form.chkAlert.Checked = appConfig.AutoActivityCreation;
                form.FieldToDupeCheck = appConfig.FieldsToDupeCheck;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    appConfig.ContactMap = form.Map;
                    appConfig.OverwriteAction = form.OverwriteAction;
                    appConfig.ActivityType = (string)form.cbType.SelectedItem;
                    appConfig.historyType = (string)form.cbHistoryType.SelectedItem;
                    appConfig.OppProcess = form.cbProcess.Text;
                    appConfig.OppStage = form.cbStage.Text;
                    appConfig.OppProduct = form.cbProduct.Text;
                    appConfig.OppQuantity = (int)form.numQuantity.Value;
                    appConfig.OppEstimatedCloseDate = (int)form.numCloseDays.Value;
                    appConfig.AutoActivityCreation = form.chkAlert.Checked;
                    appConfig.FieldsToDupeCheck = form.FieldToDupeCheck;
                    this.configManager.SaveConfig(appConfig);
                }

                form.Dispose();
            }
            catch (System.Exception ex)
            {
                form?.Dispose();
                MessageBox.Show( ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
