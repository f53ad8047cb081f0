/*
 * Replaces the rich-edit control's open command. A file dialog, using a localized filter, picks an
 * existing file. That file is loaded as a Doc-format document template and stored as the control's
 * current file name. The document is then marked unmodified and its field codes are shown.
 */
#region #USINGS
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraBars;
using LanraTro.Logic.Helpers;
using LanraTro.TemplateLibraryManager.Forms;
using Mailmerge4Act.Merge.Logic;
using LanraTro.Helpers;
using LanraTro.Controllers;
using LanraTro.Forms;

#endregion

namespace LanraTroWeb.Forms
{
    public partial class CustomOpenDocumentCommand : LoadDocumentCommand
    {
        protected override void ExecuteCore()
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = MMLang.GetLocalizedText(11879);
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            dialog.DereferenceLinks = true;
            dialog.ValidateNames = true;
            dialog.AddExtension = true;
            dialog.InitialDirectory = DefaultDirectory;
            // Cancelling returns before anything is loaded, so the open document stays as it was.
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            ((RichEditControl)Control).LoadDocumentTemplate(dialog.FileName, DocumentFormat.Doc);
            DocumentSaveOptions documentSaveOptions = ((RichEditControl)Control).Options.DocumentSaveOptions;
            // The save command in this document reads CurrentFileName to overwrite this file
            // without showing a dialog.
            documentSaveOptions.CurrentFileName = dialog.FileName;
            ((RichEditControl)Control).Modified = false;
            // This runs after the load so that it acts on the newly loaded content.
            new ShowAllFieldCodesCommand(((RichEditControl)Control)).Execute();
        }
    }
}
