// Stand-in for DevExpress.XtraRichEdit.UI.ToggleParagraphAlignmentRightItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleParagraphAlignmentRightItem : XtraBars.BarButtonItem
    {
    }
}
