/*
 * Replaces the rich-edit open command: a file dialog that accepts only existing paths picks a
 * file, which is loaded as a Doc-format template. The control is then reset around that file. Its
 * name becomes the current save target, the modified flag is cleared, and the show-all-field-codes
 * command runs.
 */
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;

namespace LanraTroWeb.Forms
{
    /// <summary>
    /// Represents a command that loads an external file as a template into the active document.
    /// </summary>
    public partial class CustomOpenDocumentCommand : LoadDocumentCommand
    {
        #region methods

        protected override void ExecuteCore()
        {
            var currentDialog = new OpenFileDialog
            {
                Filter = (string)(ResourceDataManager.Instance.GetObject(19456)),
                CheckFileExists = true,
                CheckPathExists = true,
                DereferenceLinks = true,
                ValidateNames = true,
                AddExtension = true,
                InitialDirectory = InitialDirectoryPath
            };

            // Cancelling or closing the dialog leaves the document, its file name and its modified
            // flag as they were.
            if (currentDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            ((RichEditControl)Control).LoadDocumentTemplate(currentDialog.FileName, DocumentFormat.Doc);
            var richEditControl = (RichEditControl)Control;
            // CustomSaveDocumentCommand reads this name and writes straight back to the file when
            // it exists, without showing a dialog.
            richEditControl.Options.DocumentSaveOptions.CurrentFileName = currentDialog.FileName;
            // Cleared after loading so the freshly opened document counts as unchanged.
            richEditControl.Modified = false;
            var richEditShowAllFieldCodesCommand = new ShowAllFieldCodesCommand(Control);
            richEditShowAllFieldCodesCommand.Execute();
        }
        #endregion
    }
}
