using System.Collections.Generic;
using System.Data;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.UI;
using Mailmerge4Act.Plugin;

namespace LanraTroWeb.Forms
{
    partial class TemplateEditorForm
    {
        private System.ComponentModel.IContainer components = null;
        private DataTable dataSource;
        private string fileName;
        private bool open;
        private Dictionary<string, List<string>> tablesAndFields;
        private string templatesDirectory;
        private InsertMergeFieldForm insertMergeFieldForm;
        private RichEditControl richEditControl;
        private RibbonControl ribbonControl;
        private RibbonPage fileRibbonPage;
        private RibbonPageGroup fileRibbonPageGroup;
        private RibbonPageGroup mergeRibbonPageGroup;
        private FileOpenItem fileOpenItem;
        private FileSaveItem fileSaveItem;
        private FileSaveAsItem fileSaveAsItem;
        private BarButtonItem barButtonItem1;
        private BarButtonItem barButtonItem2;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ribbonControl = new RibbonControl();
            this.fileRibbonPage = new RibbonPage();
            this.fileRibbonPageGroup = new RibbonPageGroup();
            this.mergeRibbonPageGroup = new RibbonPageGroup();
            this.fileOpenItem = new FileOpenItem();
            this.fileSaveItem = new FileSaveItem();
            this.fileSaveAsItem = new FileSaveAsItem();
            this.barButtonItem1 = new BarButtonItem();
            this.barButtonItem2 = new BarButtonItem();
            this.richEditControl = new RichEditControl();
            this.SuspendLayout();
            // fileOpenItem, fileSaveItem, fileSaveAsItem
            this.fileOpenItem.Control = this.richEditControl;
            this.fileSaveItem.Control = this.richEditControl;
            this.fileSaveAsItem.Control = this.richEditControl;
            // barButtonItem1
            this.barButtonItem1.Caption = "Insert Merge Field";
            this.barButtonItem1.ItemClick += new ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // barButtonItem2
            this.barButtonItem2.Caption = "Paste HTML";
            this.barButtonItem2.ItemClick += new ItemClickEventHandler(this.barButtonItem2_ItemClick);
            // fileRibbonPageGroup
            this.fileRibbonPageGroup.Text = "File";
            this.fileRibbonPageGroup.ItemLinks.Add(this.fileOpenItem);
            this.fileRibbonPageGroup.ItemLinks.Add(this.fileSaveItem);
            this.fileRibbonPageGroup.ItemLinks.Add(this.fileSaveAsItem);
            // mergeRibbonPageGroup
            this.mergeRibbonPageGroup.Text = "Merge";
            this.mergeRibbonPageGroup.ItemLinks.Add(this.barButtonItem1);
            this.mergeRibbonPageGroup.ItemLinks.Add(this.barButtonItem2);
            // fileRibbonPage
            this.fileRibbonPage.Text = EditorHelper.FILE_EDIT_REGION;
            this.fileRibbonPage.Groups.Add(this.fileRibbonPageGroup);
            this.fileRibbonPage.Groups.Add(this.mergeRibbonPageGroup);
            // ribbonControl
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.Add(this.fileRibbonPage);
            // richEditControl
            this.richEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richEditControl.Name = "richEditControl";
            this.richEditControl.ModifiedChanged += new System.EventHandler(this.editor_ModifiedChanged);
            // TemplateEditorForm
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 640);
            this.Controls.Add(this.richEditControl);
            this.Controls.Add(this.ribbonControl);
            this.Name = "TemplateEditorForm";
            this.Ribbon = this.ribbonControl;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LanraTro Template Editor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MailMergeForm_FormClosing);
            this.Load += new System.EventHandler(this.MailMergeForm_Load);
            this.Shown += new System.EventHandler(this.MailMergeForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
