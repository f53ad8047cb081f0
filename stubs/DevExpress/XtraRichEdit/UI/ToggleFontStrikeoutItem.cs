// Stand-in for DevExpress.XtraRichEdit.UI.ToggleFontStrikeoutItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleFontStrikeoutItem : XtraBars.BarButtonItem
    {
    }
}
