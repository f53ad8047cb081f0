using Act4Outlook.Shared;
using Act4Outlook.Shared.Utils;
using MelriVia.Log;
using MelriVia.Config;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.Companies;
using AWAI.Framework.Classes.Groups;
using AWAI.Framework.Classes.KAPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Act4Outlook.OutlookPlugin
{
    public partial class SendToActForm : Form
    {
        private void btnSend_Click(object sender, EventArgs e)
        {
            if (IsImportingMail)
            {
                if (config.NewEntityRelation == 0)
                {
                    if (rxa9wV3QM8.Count == 0 && QRY9mxPr8r.Count == 0 && TRU9b1Kq7W.Count == 0 && FZY9imPqfI.Count == 0)
                    {
                        CommonFrameworkUtils.ShowSimpleMessage(ResourceText.msg_noRecordSelected, ResourceText.error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                else if (config.NewEntityRelation == 1)
                {
                    if (gUA9nwX6jD.Count == 0 && W0r9OQyiVx.Count == 0 && qtY9AiHpXM.Count == 0 && I7s9G0WMR7.Count == 0)
                    {
                        CommonFrameworkUtils.ShowSimpleMessage(ResourceText.msg_noRecordSelected, ResourceText.error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }

            DisableControls();
            d4h9yRHOdH = new BackgroundWorker();
            d4h9yRHOdH.WorkerSupportsCancellation = true;
            //  Kick off the Async Operation.
            d4h9yRHOdH.DoWork += new DoWorkEventHandler(Bg_DoWork);
            d4h9yRHOdH.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Bg_RunWorkerCompleted);
            d4h9yRHOdH.RunWorkerAsync();
        }

        private void Bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!mX69esspaf)
            {
                CommonFrameworkUtils.ShowSimpleMessage(ResourceText.msg_fullSync_relatedCanNotSuccess, ResourceText.error, MessageBoxButtons.OK, MessageBoxIcon.Information);
                DialogResult = DialogResult.OK;
            }
            else
            {
                CommonFrameworkUtils.ShowSimpleMessage(ResourceText.msg_fullSync_sendEmailCanNotSuccess, ResourceText.error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            ShowControls();
        }


        private void EnableControls()
        {
            Klf92Ck3Rn.Visible = false;
            sY79gKS9Yb.Visible = false;
            QCI9K31YKs.Visible = false;
            aXl96LuYIX.Visible = true;
        }


        private void DisableControls()
        {
            Klf92Ck3Rn.Visible = false;
            sY79gKS9Yb.Visible = true;
            QCI9K31YKs.Visible = true;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            EntityLinkForm entityLinkForm;
            entityLinkForm = new EntityLinkForm(config);
            entityLinkForm.SetEntitySelectPanel(EntityType.Opportunity);
            entityLinkForm.SelectedRecords = this.CreateCopyOfList<Opportunity>(FZY9imPqfI);

            var result = entityLinkForm.ShowDialog();

            if (result != DialogResult.OK)
            {
                FZY9imPqfI = entityLinkForm.OriginalSelectedRecords as List<Opportunity>;

                return;
            }
            else
            {
                FZY9imPqfI = this.CreateCopyOfList<Opportunity>(entityLinkForm.SelectedRecords);
            }

            ReloadSelectedRecords();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            EntityLinkForm entityLinkForm;
            entityLinkForm = new EntityLinkForm(config);
            entityLinkForm.SetEntitySelectPanel(EntityType.Group);
            entityLinkForm.SelectedRecords = this.CreateCopyOfList<Group>(QRY9mxPr8r);

            var result = entityLinkForm.ShowDialog();

            if (result != DialogResult.OK)
            {
                QRY9mxPr8r = entityLinkForm.OriginalSelectedRecords as List<Group>;

                return;
            }
            else
            {
                QRY9mxPr8r = this.CreateCopyOfList<Group>(entityLinkForm.SelectedRecords);
            }

            ReloadSelectedRecords();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            EntityLinkForm entityLinkForm;
            entityLinkForm = new EntityLinkForm(config);
            entityLinkForm.SetEntitySelectPanel(EntityType.Company);
            entityLinkForm.SelectedRecords = this.CreateCopyOfList<Company>(TRU9b1Kq7W);
            try
            {
                var myContactItem = SelectedRecords[0] as Microsoft.Office.Interop.Outlook.ContactItem;
                entityLinkForm.SetCompanyTextboxInput(myContactItem.CompanyName);
            }
            catch (Exception exx)
            {

            }

            var result = entityLinkForm.ShowDialog();

            if (result != DialogResult.OK)
            {
                TRU9b1Kq7W = entityLinkForm.OriginalSelectedRecords as List<Company>;

                return;
            }
            else
            {
                TRU9b1Kq7W = this.CreateCopyOfList<Company>(entityLinkForm.SelectedRecords);
            }

            ReloadSelectedRecords();
        }

        private void btnLinkToContacts_Click(object sender, EventArgs e)
        {
            EntityLinkForm entityLinkForm;
            if (config.NewEntityRelation == 0)
            {
                entityLinkForm = new EntityLinkForm(config);
                entityLinkForm.SetEntitySelectPanel(EntityType.Contact);
                entityLinkForm.OriginalSelectedRecords = rxa9wV3QM8;
                entityLinkForm.SelectedRecords = this.CreateCopyOfList<Contact>(rxa9wV3QM8);
                var result = entityLinkForm.ShowDialog();

                if (result != DialogResult.OK)
                {
                    rxa9wV3QM8 = entityLinkForm.OriginalSelectedRecords as List<Contact>;

                    return;
                }
                else
                {
                    rxa9wV3QM8 = this.CreateCopyOfList<Contact>(entityLinkForm.SelectedRecords);
                }

                ReloadSelectedRecords();
            }
            else if (config.NewEntityRelation == 1)
            {
                EntityLinkForm entityLinkForm1 = new EntityLinkForm(config);
                entityLinkForm1.SetEntitySelectPanel(EntityType.Contact);
                entityLinkForm1.OriginalSelectedRecords = gUA9nwX6jD;
                entityLinkForm1.SelectedRecords = this.CreateCopyOfList<MutableEntityExtended>(gUA9nwX6jD);
                var result1 = entityLinkForm1.ShowDialog();

                if (result1 != DialogResult.OK)
                {
                    gUA9nwX6jD = entityLinkForm1.OriginalSelectedRecords as List<MutableEntityExtended>;

                    return;
                }
                else
                {
                    gUA9nwX6jD = this.CreateCopyOfList<MutableEntityExtended>(entityLinkForm1.SelectedRecords);
                }

                ReloadSelectedRecords();
            }
        }

        private List<object> CreateCopyOfList<T>(List<T> listRecords)
        {
            var listFirst = listRecords;
            List<object> listSecond = new List<object>();

            foreach (var item in listFirst)
            {
                var jsonString = JsonConvert.SerializeObject(item);
                listSecond.Add((object)JsonConvert.DeserializeObject<T>(jsonString));
            }
            return listSecond;
        }

        private List<T> CreateCopyOfList<T>(List<object> selectedRecords)
        {

            List<T> listSecond = new List<T>();

            foreach (var item in selectedRecords)
            {
                var jsonString = JsonConvert.SerializeObject(item);
                listSecond.Add(JsonConvert.DeserializeObject<T>(jsonString));
            }
            return listSecond;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (Ie197YhvnJ != null))
            {
                Ie197YhvnJ.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
