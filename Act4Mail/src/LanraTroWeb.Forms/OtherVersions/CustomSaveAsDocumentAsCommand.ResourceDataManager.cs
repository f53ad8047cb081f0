/*
 * Replaces the save-as command so the target path is always chosen through a dialog and the
 * document is written in Doc format. The dialog's filter and default file name come from the same
 * ResourceDataManager entries that CustomSaveDocumentCommand uses.
 */
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;

namespace LanraTroWeb.Forms
{
    /// <summary>
    /// Represents a command that saves a document with the specified name.
    /// </summary>
    public partial class CustomSaveAsDocumentAsCommand : SaveDocumentAsCommand
    {
        #region methods

        protected override void ExecuteCore()
        {
            // CheckFileExists is false so a new name is accepted, OverwritePrompt asks before
            // replacing an existing file, and AddExtension appends the filter's extension when
            // none is typed.
            var currentDialog = new SaveFileDialog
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

            // Only a confirmed dialog saves and clears Modified; cancelling leaves both untouched.
            if (currentDialog.ShowDialog() == DialogResult.OK)
            {
                ((RichEditControl)Control).SaveDocument(currentDialog.FileName, DocumentFormat.Doc);
                ((RichEditControl)Control).Modified = false;
            }
        }
        #endregion
    }
}
