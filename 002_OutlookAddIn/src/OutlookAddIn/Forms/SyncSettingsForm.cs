using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Act4Outlook.OutlookAddin.Ocx;
using MelriVia.Shared;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;
using DevExpress.XtraWaitForm;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;
using Folders = Microsoft.Office.Interop.Outlook.Folders;

namespace Act4Outlook.OutlookAddin.Forms
{
    public partial class SyncSettingsForm : XtraForm
    {
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {

                if ((lbUNro1gIo.SelectedTabPageIndex == 1) && string.IsNullOrEmpty(umlNB7vvuJ.Text))
                {
                    XtraMessageBox.Show(Resources.Resources.RestrictionInformation, Resources.Resources.MessageBox,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                //première page = général/reset

                var manager = new MelriVia.Config.ConfigManager();
                var config = (MelriVia.Config.ConfigurationItem)manager.GetConfig() ?? new MelriVia.Config.ConfigurationItem();

                config.GeneralSettings.Reset_DateCalendarSelected = AAKjWoPVb.Checked;
                config.GeneralSettings.Reset_CalendarPrefix = HhB1YIkj2.Text;
                config.GeneralSettings.Reset_TimeSelector_To = gM9U4dNt0.Text;
                config.GeneralSettings.Reset_TimeSelector_From = hAb4gfNba.Text;
                config.GeneralSettings.Reset_Duration = v7tcu9O5R.Text;
                config.GeneralSettings.Reset_Localisation = UFnxY8DxE.Checked;
                //deuxième page = lotus
                config.LotusSettings.EnvL8eConcernedUsers = h19zaFTu2.Checked;
                config.LotusSettings.EnvL8Prefix = D3hNZIGjLU.Text;
                config.LotusSettings.EnvL8Days = yvWNNl9aGS.Text;
                config.LotusSettings.Localisation = uaLRtZEOO.Checked;
                config.LotusSettings.SchemaVersion = umlNB7vvuJ.Text;

                manager.SaveConfig(config);

                XtraMessageBox.Show(Resources.Resources.DifferedInformation, Resources.Resources.MessageBox,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                FormDiagnostic.WriteLog(Resources.Resources.SchemeVersionError, ex.ToString(), MelriVia.Log.LogLevel.Error);
                XtraMessageBox.Show(ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnClearCalendar_Click(object sender, EventArgs e)
        {
            if (XtraMessageBox.Show(Resources.Resources.ConfirmCalendarClear, Resources.Resources.MessageBox,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                CpTKvZVsV = new CancellationTokenSource();
            }
            else
            {
                return;
            }

            var task = new Task(ClearCalendarAsync, CpTKvZVsV.Token);

            task.ContinueWith(ClearCalendarFinish, TaskScheduler.FromCurrentSynchronizationContext());
            ShowProgressControls();
            task.Start();
        }

        private void ShowProgressControls()
        {
            ktcNS5IwdR.Visible = true;
            oI9Nk1gaDI.Visible = false;
            gsoNp561SR.Visible = true;
            DlK7TMRXV.Stop();
        }

        private void HideProgressControls()
        {
            ktcNS5IwdR.Visible = false;
            oI9Nk1gaDI.Visible = true;
            gsoNp561SR.Visible = false;
            DlK7TMRXV.Start();
        }

        private void ClearCalendarFinish(Task obj)
        {
            Exception ex;
            if (obj.IsCanceled)
            {
                XtraMessageBox.Show(Resources.Resources.CancelDone, Resources.Resources.MessageBox,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (obj.IsFaulted)
            {
                if (obj.Exception.InnerExceptions != null)
                {
                    ex = obj.Exception.InnerExceptions.FirstOrDefault();
                }
                else
                {
                    ex = obj.Exception;
                }
                XtraMessageBox.Show(Resources.Resources.ErrorPrefix + ex?.Message, Resources.Resources.MessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                XtraMessageBox.Show(Resources.Resources.ActionDone, Resources.Resources.MessageBox,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            HideProgressControls();
        }

        private void ClearCalendarAsync()
        {
            NameSpace nameSpace = null;
            MAPIFolder calendarFolder = null;
            Items items = null;
            try
            {
                nameSpace = this.OutlookApp.GetNamespace("MAPI");
                calendarFolder = nameSpace.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);

                items = calendarFolder.Items;
                if (items == null)
                {
                    return;
                }

                sCiehN7ex = 0;
                int itemsCount = items.Count;
                for (int i = itemsCount; items.Count > 0; i--)
                {
                    var token = CpTKvZVsV.Token;
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }

                    sCiehN7ex++;
                    var item = items[i];
                    item.Delete();
                    Marshal.ReleaseComObject(item);
                }
            }
            finally
            {
                if (items != null)
                    Marshal.ReleaseComObject(items);
                if (calendarFolder != null) Marshal.ReleaseComObject(calendarFolder);
                if (nameSpace != null) Marshal.ReleaseComObject(nameSpace);
            }
        }
        private void btnCancelSync_Click(object sender, EventArgs e)
        {
            CpTKvZVsV.Cancel();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void SyncSettingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            CpTKvZVsV?.Cancel();
            C1Tqn6IUn?.Cancel();
        }

        private void btnClearContacts_Click(object sender, EventArgs e)
        {
            if (XtraMessageBox.Show(Resources.Resources.ConfirmContactClear, Resources.Resources.MessageBox,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                CpTKvZVsV = new CancellationTokenSource();
            }
            else
            {
                return;
            }

            var task = new Task(ClearContactAsync, CpTKvZVsV.Token, TaskCreationOptions.RunContinuationsAsynchronously);

            task.ContinueWith(ClearContactsFinish, TaskScheduler.FromCurrentSynchronizationContext());
            ShowProgressControls();
            task.Start();
        }

        private void ClearContactsFinish(Task obj)
        {
            Exception ex;
            if (obj.IsFaulted)
            {
                if (obj.Exception.InnerExceptions != null)
                {
                    ex = obj.Exception.InnerExceptions.FirstOrDefault();
                }
                else
                {
                    ex = obj.Exception;
                }
                XtraMessageBox.Show(Resources.Resources.ErrorPrefix + ex?.Message, Resources.Resources.MessageBox, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (obj.IsCanceled)
            {
                XtraMessageBox.Show(Resources.Resources.CancelDone, Resources.Resources.MessageBox,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                XtraMessageBox.Show(Resources.Resources.ActionDone, Resources.Resources.MessageBox,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            HideProgressControls();
        }

        private void ClearContactAsync()
        {
            NameSpace nameSpace = null;
            MAPIFolder contactFolder = null;
            Items items = null;

            try
            {
                nameSpace = OutlookApp.GetNamespace("MAPI");
                contactFolder = nameSpace.GetDefaultFolder(OlDefaultFolders.olFolderContacts);

                items = contactFolder.Items;
                if (items == null)
                {
                    return;
                }

                sCiehN7ex = 0;
                int itemsCount = items.Count;
                for (int i = itemsCount; items.Count > 0; i--)
                {
                    var token = CpTKvZVsV.Token;
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }

                    sCiehN7ex++;
                    ContactItem item = items[i];
                    item.Delete();
                    Marshal.ReleaseComObject(item);
                }
            }
            finally
            {
                if (items != null)
                    Marshal.ReleaseComObject(items);
                if (contactFolder != null) Marshal.ReleaseComObject(contactFolder);
                if (nameSpace != null) Marshal.ReleaseComObject(nameSpace);
            }
        }
    }
}
