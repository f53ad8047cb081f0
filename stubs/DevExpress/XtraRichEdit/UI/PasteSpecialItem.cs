// Stand-in for DevExpress.XtraRichEdit.UI.PasteSpecialItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class PasteSpecialItem : XtraBars.BarButtonItem
    {
    }
}
