// Stand-in for DevExpress.XtraRichEdit.UI.FileOpenItem: the ribbon's "Open" button.
using DevExpress.XtraRichEdit.Commands;

namespace DevExpress.XtraRichEdit.UI
{
    public class FileOpenItem : RichEditCommandBarButtonItem
    {
        public FileOpenItem() : base(RichEditCommandId.FileOpen, "Open") { }
    }
}
