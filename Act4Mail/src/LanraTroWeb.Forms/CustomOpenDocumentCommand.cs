/*
 * Replaces the rich edit open command: the user picks an existing file, which is loaded in Doc
 * format, recorded as the current file name and marked unmodified, then field codes are shown.
 */
using System.Windows.Forms;

using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;

namespace LanraTroWeb.Forms
{
	public partial class CustomOpenDocumentCommand : LoadDocumentCommand
	{
		protected override void ExecuteCore()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = DialogFilters.OpenDialogFilter;
			openFileDialog.CheckFileExists = true;
			openFileDialog.CheckPathExists = true;
			openFileDialog.DereferenceLinks = true;
			openFileDialog.ValidateNames = true;
			openFileDialog.AddExtension = true;
			openFileDialog.InitialDirectory = GetInitialInstallationDirectory();
			// Cancelling leaves the open document and its file name unchanged.
			if (openFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			RichEditControl control = (RichEditControl)Control;
			control.LoadDocumentTemplate(openFileDialog.FileName, DevExpress.XtraRichEdit.DocumentFormat.Doc);
			// The save-as command reads this name to prefill its dialog.
			control.Options.DocumentSaveOptions.CurrentFileName = openFileDialog.FileName;
			control.Modified = false;
			new ShowAllFieldCodesCommand(base.Control).Execute();
		}
	}
}
