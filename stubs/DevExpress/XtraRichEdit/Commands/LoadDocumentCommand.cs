// Stand-in for DevExpress.XtraRichEdit.Commands.LoadDocumentCommand: the command that opens a document.
namespace DevExpress.XtraRichEdit.Commands
{
    public abstract class LoadDocumentCommand : RichEditCommand
    {
        protected LoadDocumentCommand(RichEditControl control) : base(control) { }
    }
}
