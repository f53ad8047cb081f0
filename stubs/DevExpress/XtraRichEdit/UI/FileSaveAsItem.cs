// Stand-in for DevExpress.XtraRichEdit.UI.FileSaveAsItem: the ribbon's "Save As" button.
using DevExpress.XtraRichEdit.Commands;

namespace DevExpress.XtraRichEdit.UI
{
    public class FileSaveAsItem : RichEditCommandBarButtonItem
    {
        public FileSaveAsItem() : base(RichEditCommandId.FileSaveAs, "Save As") { }
    }
}
