/*
 * Implements the ribbon callback that opens the contact field mapping dialog. After the
 * initialize-and-login check passes, the dialog's choice lists are filled from one of two API
 * helpers, picked by the configured APIType. The dialog is then preloaded with the saved
 * configuration. When the user confirms with OK, the edited values are copied back into the same
 * configuration item and saved. Any exception along the way is shown to the user in a message box
 * instead of propagating.
 */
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
            // Declared outside the try so the catch block can dispose a dialog that was already
            // created.
            ContactFieldMapperForm form = null;
            try
            {
                if (PerformInitializeAndLoginCheck() == false)
                    return;

                // ApiType starts as the configured value; for type 0 it is replaced below by the
                // helper's own APIType.
                form = new ContactFieldMapperForm { Act = apiHelper, Kapi = kapiHelper, ApiType = _oConfigurationItem.APIType };
                // APIType 0 draws every list from apiHelper, and any other value draws them from
                // kapiHelper.
                if (_oConfigurationItem.APIType == 0)
                {
                    form.ApiType = apiHelper.APIType;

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

                // These calls come only after both type lists are assigned above.
                form.GetActivityTypes();
                form.GetHistoryTypes();
                form.Map = _oConfigurationItem.ContactMap;
                form.OverwriteAction = _oConfigurationItem.OverwriteAction;
                form.cbType.SelectedItem = _oConfigurationItem.ActivityType;
                form.cbHistoryType.SelectedItem = _oConfigurationItem.historyType;
                form.Process = _oConfigurationItem.OppProcess;
                form.Stage = _oConfigurationItem.OppStage;
                form.cbProduct.Text = _oConfigurationItem.OppProduct;
                // A NumericUpDown throws ArgumentOutOfRangeException when the value is outside its
                // Minimum and Maximum, which sends control to the catch block.
                form.numQuantity.Value = _oConfigurationItem.OppQuantity;
                form.numCloseDays.Value = _oConfigurationItem.OppEstimatedCloseDate;
                form.chkAlert.Checked = _oConfigurationItem.AutoActivityCreation;
                form.FieldToDupeCheck = _oConfigurationItem.FieldsToDupeCheck;

                // Closing the dialog with any result other than OK leaves the configuration
                // unsaved.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    _oConfigurationItem.ContactMap = form.Map;
                    _oConfigurationItem.OverwriteAction = form.OverwriteAction;
                    _oConfigurationItem.ActivityType = (string)form.cbType.SelectedItem;
                    _oConfigurationItem.historyType = (string)form.cbHistoryType.SelectedItem;
                    // Process and Stage are preloaded through form properties but read back from
                    // the combo boxes' text.
                    _oConfigurationItem.OppProcess = form.cbProcess.Text;
                    _oConfigurationItem.OppStage = form.cbStage.Text;
                    _oConfigurationItem.OppProduct = form.cbProduct.Text;
                    // The cast to int truncates the decimal, so 3.7 becomes 3.
                    _oConfigurationItem.OppQuantity = (int)form.numQuantity.Value;
                    _oConfigurationItem.OppEstimatedCloseDate = (int)form.numCloseDays.Value;
                    _oConfigurationItem.AutoActivityCreation = form.chkAlert.Checked;
                    _oConfigurationItem.FieldsToDupeCheck = form.FieldToDupeCheck;
                    this._oConfigManager.SaveConfig(_oConfigurationItem);
                }

                form.Dispose();
            }
            catch (System.Exception ex)
            {
                // The form is null here when the failure happened before construction.
                form?.Dispose();
                MessageBox.Show( ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
