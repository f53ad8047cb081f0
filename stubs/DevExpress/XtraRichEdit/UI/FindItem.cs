// Stand-in for DevExpress.XtraRichEdit.UI.FindItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class FindItem : XtraBars.BarButtonItem
    {
    }
}
