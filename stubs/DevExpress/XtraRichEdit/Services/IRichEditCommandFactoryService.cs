// Stand-in for DevExpress.XtraRichEdit.Services.IRichEditCommandFactoryService: creates the command for a command id.
using DevExpress.XtraRichEdit.Commands;

namespace DevExpress.XtraRichEdit.Services
{
    public interface IRichEditCommandFactoryService
    {
        RichEditCommand CreateCommand(RichEditCommandId id);
    }
}
