// Stand-in for DevExpress.XtraRichEdit.Commands.SaveDocumentAsCommand: the command that saves the document under a new name.
namespace DevExpress.XtraRichEdit.Commands
{
    public abstract class SaveDocumentAsCommand : RichEditCommand
    {
        protected SaveDocumentAsCommand(RichEditControl control) : base(control) { }
    }
}
