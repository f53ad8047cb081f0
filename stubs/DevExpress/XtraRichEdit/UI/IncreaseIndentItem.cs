// Stand-in for DevExpress.XtraRichEdit.UI.IncreaseIndentItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class IncreaseIndentItem : XtraBars.BarButtonItem
    {
    }
}
