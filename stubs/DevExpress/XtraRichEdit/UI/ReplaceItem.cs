// Stand-in for DevExpress.XtraRichEdit.UI.ReplaceItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ReplaceItem : XtraBars.BarButtonItem
    {
    }
}
