// Stand-in for DevExpress.XtraRichEdit.Commands.SaveDocumentCommand: the command that saves the document.
namespace DevExpress.XtraRichEdit.Commands
{
    public abstract class SaveDocumentCommand : RichEditCommand
    {
        protected SaveDocumentCommand(RichEditControl control) : base(control) { }
    }
}
