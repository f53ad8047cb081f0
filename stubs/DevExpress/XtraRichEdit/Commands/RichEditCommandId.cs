// Stand-in for DevExpress.XtraRichEdit.Commands.RichEditCommandId: the commands the editor's ribbon runs.
namespace DevExpress.XtraRichEdit.Commands
{
    public enum RichEditCommandId { FileOpen, FileSave, FileSaveAs }
}
