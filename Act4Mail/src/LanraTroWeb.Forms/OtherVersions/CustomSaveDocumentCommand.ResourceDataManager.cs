/*
 * Replaces the plain save command. If the control's current file name points to an existing file,
 * the document overwrites it in Doc format without asking. Otherwise it falls back to the same
 * dialog that save-as uses. CustomOpenDocumentCommand sets that name after loading, so documents
 * opened through it save silently to their source.
 */
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;

namespace LanraTroWeb.Forms
{
    /// <summary>
    /// Represents a command that saves the active document and overrides an existing document.
    /// </summary>
    public partial class CustomSaveDocumentCommand : SaveDocumentCommand
    {
        #region methods

        protected override void ExecuteCore()
        {
            var richEditControl = (RichEditControl)Control;
            string currentFileName = richEditControl.Options.DocumentSaveOptions.CurrentFileName;

            // File.Exists is false for a null, empty or missing path, so a never-saved document or
            // a file deleted since opening goes to the dialog.
            if (File.Exists(currentFileName))
            {
                richEditControl.SaveDocument(currentFileName, DocumentFormat.Doc);
                richEditControl.Modified = false;
                // Returning here skips the dialog, so no prompt appears when the file already
                // exists.
                return;
            }

            var dialog = new SaveFileDialog
            {
                Filter = (string)(ResourceDataManager.Instance.GetObject(19346)),
                FileName = (string)(ResourceDataManager.Instance.GetObject(19424)),
                CheckFileExists = false,
                CheckPathExists = true,
                OverwritePrompt = true,
                DereferenceLinks = true,
                ValidateNames = true,
                AddExtension = true,
                InitialDirectory = InitialDirectoryPath
            };

            // Cancelling the dialog leaves the document unsaved and Modified unchanged.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ((RichEditControl)Control).SaveDocument(dialog.FileName, DocumentFormat.Doc);
                richEditControl.Modified = false;
            }
        }
        #endregion
    }
}
