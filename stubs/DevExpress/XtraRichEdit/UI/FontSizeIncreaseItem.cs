// Stand-in for DevExpress.XtraRichEdit.UI.FontSizeIncreaseItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class FontSizeIncreaseItem : XtraBars.BarButtonItem
    {
    }
}
