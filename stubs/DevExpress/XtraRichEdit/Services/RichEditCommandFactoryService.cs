// Stand-in for DevExpress's built-in command factory: the stand-in has no built-in commands; forms replace it with their own.
using DevExpress.XtraRichEdit.Commands;

namespace DevExpress.XtraRichEdit.Services
{
    class RichEditCommandFactoryService : IRichEditCommandFactoryService
    {
        public RichEditCommand CreateCommand(RichEditCommandId id) => null;
    }
}
