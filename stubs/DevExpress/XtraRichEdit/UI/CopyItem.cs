// Stand-in for DevExpress.XtraRichEdit.UI.CopyItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class CopyItem : XtraBars.BarButtonItem
    {
    }
}
