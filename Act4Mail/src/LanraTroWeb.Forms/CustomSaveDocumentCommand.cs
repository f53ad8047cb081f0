/*
 * Overrides the rich-edit save command. If the current file name exists on disk, the document is
 * saved back to it in Doc format; otherwise the user picks a target in a save dialog. Either save
 * clears the Modified flag, and cancelling the dialog leaves the document unsaved and still
 * modified.
 */
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;

namespace LanraTroWeb.Forms
{
	public partial class CustomSaveDocumentCommand : SaveDocumentCommand
	{
		protected override void ExecuteCore()
		{
			RichEditControl control = (RichEditControl)Control;
			string currentFileName = control.Options.DocumentSaveOptions.CurrentFileName;
			// A new document has no existing file, so it falls through to the dialog as a first
			// save.
			if (File.Exists(currentFileName))
			{
				control.SaveDocument(currentFileName, DevExpress.XtraRichEdit.DocumentFormat.Doc);
				control.Modified = false;
				return;
			}
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.Filter = DialogFilters.SaveAsDialogFilter;
			saveFileDialog.FileName = control.Options.DocumentSaveOptions.CurrentFileName;
			saveFileDialog.CheckFileExists = false;
			saveFileDialog.CheckPathExists = true;
			// Because CheckFileExists is off, new names are accepted, while choosing an existing
			// file asks before overwriting.
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.DereferenceLinks = true;
			saveFileDialog.ValidateNames = true;
			saveFileDialog.AddExtension = true;
			saveFileDialog.InitialDirectory = this.GetInitialInstallationDirectory();
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				control.SaveDocument(saveFileDialog.FileName, DevExpress.XtraRichEdit.DocumentFormat.Doc);
				control.Modified = false;
			}
		}
	}
}
