/*
 * Replaces the save-as command. A save dialog, preset with a localized filter and default file
 * name, asks for a target path. It prompts before overwriting a file. On OK the document is
 * written to that path in Doc format and marked unmodified.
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
    public partial class CustomSaveAsDocumentAsCommand : SaveDocumentAsCommand
    {
        protected override void ExecuteCore()
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = MMLang.GetLocalizedText(11879);
            dialog.FileName = MMLang.GetLocalizedText(11888);
            // The target need not exist yet, because saving creates it.
            dialog.CheckFileExists = false;
            dialog.CheckPathExists = true;
            dialog.OverwritePrompt = true;
            dialog.DereferenceLinks = true;
            dialog.ValidateNames = true;
            dialog.AddExtension = true;

            dialog.InitialDirectory = DefaultDirectory;
            // Cancel returns without saving and leaves the Modified flag unchanged.
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            ((RichEditControl)Control).SaveDocument(dialog.FileName, DocumentFormat.Doc);
            ((RichEditControl)Control).Modified = false;
        }
    }
}
