// Stand-in for DevExpress.XtraRichEdit.UI.ToggleFontDoubleUnderlineItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleFontDoubleUnderlineItem : XtraBars.BarButtonItem
    {
    }
}
