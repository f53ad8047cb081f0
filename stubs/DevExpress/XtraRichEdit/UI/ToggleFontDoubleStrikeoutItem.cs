// Stand-in for DevExpress.XtraRichEdit.UI.ToggleFontDoubleStrikeoutItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleFontDoubleStrikeoutItem : XtraBars.BarButtonItem
    {
    }
}
