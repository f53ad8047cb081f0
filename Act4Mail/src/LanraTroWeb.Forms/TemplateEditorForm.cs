using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Services;
using System.Net.Sockets;
using System.Data.OleDb;
using System.Data;
using LanraTro.Config;
using Newtonsoft.Json;
using System.IO;
using DevExpress.XtraRichEdit;

using Mailmerge4Act.Merge;
using Mailmerge4Act.Plugin;
using Mailmerge4Act.Plugin.Forms;

namespace LanraTroWeb.Forms
{
    public partial class TemplateEditorForm : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        public DataTable DataSource
        {
            get { return hVlht6yog; }
            set { hVlht6yog = value; }
        }

        public string FileName
        {
            get { return S0rsxsnj6; }
            set { S0rsxsnj6 = value; }
        }

        public bool Open
        {
            get { return wp8Zd1oI2; }
            internal set { wp8Zd1oI2 = value; }
        }

        public Dictionary<string, List<string>> TablesAndFields
        {
            get { return ySfRWufsB; }
            set { ySfRWufsB = value; }
        }

        public TemplateEditorForm(string ActTemplatesDirectory)
        {
            InitializeComponent();
            yRCk4OlxU = ActTemplatesDirectory;

            XTGCBm9EX = new InsertMergeFieldForm();

            CustomRichEditCommandFactoryService service = new CustomRichEditCommandFactoryService(
                LhOf7hARL,
                (IRichEditCommandFactoryService)LhOf7hARL.GetService(typeof(IRichEditCommandFactoryService)),
                ActTemplatesDirectory
            );
            LhOf7hARL.ReplaceService<IRichEditCommandFactoryService>(service);

        }

        private void MailMergeForm_Load(object sender, EventArgs e)
        {
            LoadStrings();
        }

        private void LoadStrings()
        {

        }

        private void editor_ModifiedChanged(object sender, EventArgs e)
        {
                                 
        }


        private void MailMergeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.FileName = this.LhOf7hARL.Options.DocumentSaveOptions.CurrentFileName;

            if (LhOf7hARL.Modified)
            { 
                if (MessageBox.Show("Are you sure you want to close without saving", "Northwind - Email Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                { }
                else
                {
                    e.Cancel = true;
                }
            }
            if(!e.Cancel && XTGCBm9EX != null)
                XTGCBm9EX.Close();
            
        }

        private void MailMergeForm_Shown(object sender, EventArgs e)
        {
            LhOf7hARL.Options.MailMerge.DataSource = DataSource;

            if (Open)
            {
                CustomOpenDocumentCommand openCmd = new CustomOpenDocumentCommand(LhOf7hARL, yRCk4OlxU);

                openCmd.Execute();

            }

            XTGCBm9EX = new InsertMergeFieldForm();
            XTGCBm9EX.TablesAndFields = TablesAndFields;
            XTGCBm9EX.Document = LhOf7hARL.Document;
            XTGCBm9EX.Show();

            kmHbLW34C.SelectedPage = kmHbLW34C.Pages.GetPageByCaption(EditorHelper.FILE_EDIT_REGION);         
        }

        private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (XTGCBm9EX != null)
                XTGCBm9EX.Close();

            XTGCBm9EX = new InsertMergeFieldForm();
            XTGCBm9EX.TablesAndFields = TablesAndFields;
            XTGCBm9EX.Document = LhOf7hARL.Document;
            XTGCBm9EX.Show();
        }

        private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            HTMLInputForm htmlInputForm = new HTMLInputForm();

            try
            {
                if(htmlInputForm.ShowDialog() == DialogResult.OK)
                {
                    LhOf7hARL.CreateNewDocument(true);
                    string htmlFile = Path.Combine(Path.GetTempPath(), "HtmlInput.html");
                    File.WriteAllText(htmlFile, htmlInputForm.tbHTML.Text);
                    LhOf7hARL.LoadDocumentTemplate(htmlFile, DocumentFormat.Html);
                }
            }
            finally
            {
                htmlInputForm?.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (yvEdnInww != null))
            {
                yvEdnInww.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
