// Stand-in for DevExpress.XtraRichEdit.UI.ToggleParagraphAlignmentJustifyItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleParagraphAlignmentJustifyItem : XtraBars.BarButtonItem
    {
    }
}
