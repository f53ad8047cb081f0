/*
 * Hosts a DevExpress rich edit control for editing mail-merge templates, with a separate window
 * for inserting merge fields. The constructor replaces the editor's command factory service with a
 * custom one tied to the templates directory. When the form is shown, it binds DataSource as the
 * merge data, runs a custom open command if Open is set, and then shows a merge-field window that
 * shares the editor's document. Callers must set DataSource, TablesAndFields and Open before
 * showing the form, because the Shown handler reads them. On closing, the form records the
 * editor's current file name and asks for confirmation if there are unsaved changes.
 */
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
            get { return dataSource; }
            set { dataSource = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public bool Open
        {
            get { return open; }
            internal set { open = value; }
        }

        public Dictionary<string, List<string>> TablesAndFields
        {
            get { return tablesAndFields; }
            set { tablesAndFields = value; }
        }

        public TemplateEditorForm(string ActTemplatesDirectory)
        {
            InitializeComponent();
            templatesDirectory = ActTemplatesDirectory;

            insertMergeFieldForm = new InsertMergeFieldForm();

            // The default factory is read before ReplaceService so the custom service gets the
            // original instance; reading it afterwards would return the custom service itself.
            CustomRichEditCommandFactoryService service = new CustomRichEditCommandFactoryService(
                richEditControl,
                (IRichEditCommandFactoryService)richEditControl.GetService(typeof(IRichEditCommandFactoryService)),
                ActTemplatesDirectory
            );
            richEditControl.ReplaceService<IRichEditCommandFactoryService>(service);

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
            // FileName is captured even when the close is later cancelled.
            this.FileName = this.richEditControl.Options.DocumentSaveOptions.CurrentFileName;

            if (richEditControl.Modified)
            { 
                // Answering No cancels the close; Yes leaves e.Cancel unchanged so the form closes
                // without saving.
                if (MessageBox.Show("Are you sure you want to close without saving", "Northwind - Email Manager", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                { }
                else
                {
                    e.Cancel = true;
                }
            }
            // The merge-field window is closed only when this form will actually close, so a
            // cancelled close leaves it open.
            if(!e.Cancel && insertMergeFieldForm != null)
                insertMergeFieldForm.Close();
            
        }

        private void MailMergeForm_Shown(object sender, EventArgs e)
        {
            // Binding here rather than in the constructor picks up a DataSource assigned after
            // construction but before Show.
            richEditControl.Options.MailMerge.DataSource = DataSource;

            if (Open)
            {
                CustomOpenDocumentCommand openCmd = new CustomOpenDocumentCommand(richEditControl, templatesDirectory);

                openCmd.Execute();

            }

            // The field window receives the editor's Document, so fields it inserts go into the
            // document being edited.
            insertMergeFieldForm = new InsertMergeFieldForm();
            insertMergeFieldForm.TablesAndFields = TablesAndFields;
            insertMergeFieldForm.Document = richEditControl.Document;
            insertMergeFieldForm.Show();

            ribbonControl.SelectedPage = ribbonControl.Pages.GetPageByCaption(EditorHelper.FILE_EDIT_REGION);         
        }

        private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Any current field window is closed before being replaced, so pressing the button
            // reopens it instead of adding another one.
            if (insertMergeFieldForm != null)
                insertMergeFieldForm.Close();

            insertMergeFieldForm = new InsertMergeFieldForm();
            insertMergeFieldForm.TablesAndFields = TablesAndFields;
            insertMergeFieldForm.Document = richEditControl.Document;
            insertMergeFieldForm.Show();
        }

        private void barButtonItem2_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            HTMLInputForm htmlInputForm = new HTMLInputForm();

            try
            {
                if(htmlInputForm.ShowDialog() == DialogResult.OK)
                {
                    richEditControl.CreateNewDocument(true);
                    // The fixed temp file name is overwritten on each use, and the HTML is then
                    // loaded from that path as a template.
                    string htmlFile = Path.Combine(Path.GetTempPath(), "HtmlInput.html");
                    File.WriteAllText(htmlFile, htmlInputForm.tbHTML.Text);
                    richEditControl.LoadDocumentTemplate(htmlFile, DocumentFormat.Html);
                }
            }
            finally
            {
                // The input dialog is disposed whether the user confirms, cancels or the load
                // throws.
                htmlInputForm?.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created items and is disposed only on an explicit Dispose,
            // not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
