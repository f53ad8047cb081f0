using MelriVia.OutlookAddin.Classes;
using MelriVia.OutlookAddin.Lang;
using MelriVia.OutlookForms.Classes;
using Microsoft.Office.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Tools.Ribbon;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using Microsoft.Office.Interop.Word;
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
            try
            {
                if (PerformInitializeAndLoginCheck() == false)
                    return;

                ContactFieldMapperForm form = new ContactFieldMapperForm();
                if (appConfig.ApiType == ApiType.GraphQL)
                {
                    form.ApiType = apiHelper.GetApiType();

                    form.ActFields = apiHelper.GetContactFields().Select(k => k.Name).ToList();
                    form.Products = apiHelper.GetProducts();
                    form.Processes = apiHelper.GetProcesses();

                    form.ActivityTypes = apiHelper.GetActivityTypes();
                    form.HistoryTypes = apiHelper.GetHistoryTypes();

                }
                else
                {
                    form.ActFields = this.kapiHelper.GetContactFields().Select(k => k.FieldName).ToList();
                    form.Products = this.kapiHelper.GetProducts();
                    form.Processes = this.kapiHelper.GetProcesses();
                    form.ActivityTypes = this.kapiHelper.GetActivityTypes();
                    form.HistoryTypes = this.kapiHelper.GetHistoryTypes();

                }

                form.OutlookFields = Graph.AppBuilder.GetFieldNames();

                form.cbActFields.SelectedItem = appConfig.ActContactKeyColumn;
                form.cbOutlookFields.SelectedItem = appConfig.OutlookContactKeyColumn;
                form.cbActivityTypes.SelectedItem = appConfig.DefaultActivityType;
                form.cbHistoryTypes.SelectedItem = appConfig.DefaultHistoryType;
                form.rgSyncDirection.SelectedIndex = appConfig.SyncDirection;
                form.chkIncCompany.Checked = appConfig.IncludeCompaniesInContactSync;
                form.txtProcessId.EditValue = appConfig.DefaultProcess;
                form.txtClientCompanyField.Text = appConfig.ClientCompanyFieldMap;
                form.chkHtml.Checked = appConfig.IsHtmlBody;
                form.chkAct10Dot5.Checked = appConfig.IsAct10Dot5AndHigher;
                form.chkAppointmentCategory.Checked = appConfig.AppointmentCategoryCompany;
                form.txtDefaultProduct.EditValue = appConfig.DefaultProductId;
                form.chkSyncNotes.Checked = appConfig.SyncItemBodyWithActNotes;
                form.txtSalutationIfNoMatch.Text = appConfig.DefaultSalutation;
                form.chkCompanyDealCheck.Checked = appConfig.FindCompanyDealByDomain;
                form.chkDealCheckByDomain.Checked = appConfig.FindContactDealByDomain;
                form.txtDoNotSetSalutationWithValue.Text = appConfig.DoNotSetSalutationWith;
                form.chkSetHistoryFollowup.Checked = appConfig.SetHistoryFollowUp;
                form.chkIncludePhoneAndAddressInContactFieldMap.Checked = appConfig.IncludePhoneAndAddressInContactFieldMap;
                form.FieldToDupeCheck = appConfig.FieldsToDupeCheck;
                form.chkSendEmailAddrAsRecipientEmail.Checked = appConfig.SendEmailAddrAsRecipientEmail;
                form.txtPhoneFieldName.Text = appConfig.PhoneFieldToUseForACT;
                form.cbxClientCompanyActive.EditValue = appConfig.ClientCompanyActive;
                form.cbAccountEmailField.EditValue = appConfig.AccountEmailField;


                if (appConfig.ApiType == ApiType.GraphQL)
                {
                    var outExField = apiHelper.GetContactExclusionFields();
                    outExField.Sort(delegate (string a, string b) { return String.Compare(a, b); });
                    form.lbOutExclusion.Items.AddRange(outExField.ToArray());
                }
                else
                {
                    var actExField = kapiHelper.GetContactExclusionFields();
                    var lSorted = (from l in actExField
                                   orderby l
                                   select l).ToList();
                    form.lbOutExclusion.Items.AddRange(lSorted.ToArray());

                }


                form.lbOutExclusion.Items.AddRange(Graph.AppBuilder.GetContactExclusionFields().ToArray());
                foreach (var s in appConfig.OutlookContactExclusionFields.Split(','))
                    form.lbActExclusion.Items.Add(s);

                form.lbOutExclusion.Sorted = true;
                form.lbActExclusion.Sorted = true;

                if (form.ShowDialog() == DialogResult.OK)
                {
                    appConfig.ApiType = form.rgSite.SelectedIndex == 0 ? ApiType.GraphQL : ApiType.RESTApi;
                    appConfig.ActContactKeyColumn = (string)form.cbActFields.SelectedItem;
                    appConfig.OutlookContactKeyColumn = (string)form.cbOutlookFields.SelectedItem;
                    appConfig.DefaultActivityType = (string)form.cbActivityTypes.SelectedItem;
                    appConfig.DefaultHistoryType = (string)form.cbHistoryTypes.SelectedItem;
                    appConfig.SyncDirection = form.rgSyncDirection.SelectedIndex;
                    appConfig.IncludeCompaniesInContactSync = form.chkIncCompany.Checked;
                    appConfig.DefaultProcess = form.txtProcessId.EditValue.ToString();
                    appConfig.ClientCompanyFieldMap = form.txtClientCompanyField.Text;
                    appConfig.IsHtmlBody = form.chkHtml.Checked;
                    appConfig.IsAct10Dot5AndHigher = form.chkAct10Dot5.Checked;
                    appConfig.AppointmentCategoryCompany = form.chkAppointmentCategory.Checked;
                    appConfig.DefaultProductId = form.txtDefaultProduct.EditValue.ToString();
                    appConfig.SyncItemBodyWithActNotes = form.chkSyncNotes.Checked;
                    appConfig.DefaultSalutation = form.txtSalutationIfNoMatch.Text;
                    appConfig.FindCompanyDealByDomain = form.chkCompanyDealCheck.Checked;
                    appConfig.FindContactDealByDomain = form.chkDealCheckByDomain.Checked;
                    appConfig.DoNotSetSalutationWith = form.txtDoNotSetSalutationWithValue.Text;
                    appConfig.SetHistoryFollowUp = form.chkSetHistoryFollowup.Checked;
                    appConfig.IncludePhoneAndAddressInContactFieldMap = form.chkIncludePhoneAndAddressInContactFieldMap.Checked;
                    appConfig.FieldsToDupeCheck = form.FieldToDupeCheck;
                    appConfig.SendEmailAddrAsRecipientEmail = form.chkSendEmailAddrAsRecipientEmail.Checked;
                    appConfig.PhoneFieldToUseForACT = form.txtPhoneFieldName.Text;
                    appConfig.ClientCompanyActive = (int)form.cbxClientCompanyActive.EditValue;
                    appConfig.AccountEmailField = (string)form.cbAccountEmailField.EditValue;

                    List<string> oFields = new List<string>();
                    foreach (var item in form.lbActExclusion.Items)
                        oFields.Add(item.ToString());

                    appConfig.ActContactExclusionFields = String.Join(",", oFields);
                    oFields = new List<string>();

                    foreach (var item in form.lbOutExclusion.Items)
                        oFields.Add(item.ToString());

                    appConfig.OutlookContactExclusionFields = String.Join(",", oFields);

                    this.configManager.StoreConfigurations(appConfig);
                }

                form.Dispose();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show( ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
