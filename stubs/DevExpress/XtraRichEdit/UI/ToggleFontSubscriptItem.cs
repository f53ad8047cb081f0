// Stand-in for DevExpress.XtraRichEdit.UI.ToggleFontSubscriptItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleFontSubscriptItem : XtraBars.BarButtonItem
    {
    }
}
