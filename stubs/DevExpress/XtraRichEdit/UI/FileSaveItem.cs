// Stand-in for DevExpress.XtraRichEdit.UI.FileSaveItem: the ribbon's "Save" button.
using DevExpress.XtraRichEdit.Commands;

namespace DevExpress.XtraRichEdit.UI
{
    public class FileSaveItem : RichEditCommandBarButtonItem
    {
        public FileSaveItem() : base(RichEditCommandId.FileSave, "Save") { }
    }
}
