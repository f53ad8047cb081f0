// Stand-in for DevExpress.XtraRichEdit.UI.CutItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class CutItem : XtraBars.BarButtonItem
    {
    }
}
