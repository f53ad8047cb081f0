/*
 * Replaces the save-as command: a dialog prefilled with the current file name picks a target, and
 * the control writes the document there in Doc format, then clears its modified flag.
 */
using System.Windows.Forms;

using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;

namespace LanraTroWeb.Forms
{
	public partial class CustomSaveAsDocumentAsCommand : SaveDocumentAsCommand
	{
		protected override void ExecuteCore()
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = DialogFilters.SaveAsDialogFilter;
			// The open command sets this name, so the dialog suggests the loaded file.
			saveFileDialog.FileName = ((RichEditControl)Control).Options.DocumentSaveOptions.CurrentFileName;
			saveFileDialog.CheckFileExists = false;
			saveFileDialog.CheckPathExists = true;
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.DereferenceLinks = true;
			saveFileDialog.ValidateNames = true;
			saveFileDialog.AddExtension = true;
			saveFileDialog.InitialDirectory = GetInitialInstallationDirectory();
			if (saveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			RichEditControl control = (RichEditControl)Control;
			// Doc format is used whatever filter or extension was chosen.
			control.SaveDocument(saveFileDialog.FileName, DevExpress.XtraRichEdit.DocumentFormat.Doc);
			control.Modified = false;
		}
	}
}
