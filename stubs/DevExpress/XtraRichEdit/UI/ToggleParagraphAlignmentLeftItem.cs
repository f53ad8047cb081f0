// Stand-in for DevExpress.XtraRichEdit.UI.ToggleParagraphAlignmentLeftItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleParagraphAlignmentLeftItem : XtraBars.BarButtonItem
    {
    }
}
