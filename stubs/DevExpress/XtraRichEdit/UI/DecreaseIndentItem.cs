// Stand-in for DevExpress.XtraRichEdit.UI.DecreaseIndentItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class DecreaseIndentItem : XtraBars.BarButtonItem
    {
    }
}
