// Stand-in for DevExpress.XtraRichEdit.UI.ToggleNumberingListItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleNumberingListItem : XtraBars.BarButtonItem
    {
    }
}
