// Stand-in for DevExpress.XtraRichEdit.UI.FontSizeDecreaseItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class FontSizeDecreaseItem : XtraBars.BarButtonItem
    {
    }
}
