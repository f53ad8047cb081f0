// Stand-in for DevExpress.XtraRichEdit.UI.ToggleFontUnderlineItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleFontUnderlineItem : XtraBars.BarButtonItem
    {
    }
}
