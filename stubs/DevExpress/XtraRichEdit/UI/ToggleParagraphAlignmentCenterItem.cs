// Stand-in for DevExpress.XtraRichEdit.UI.ToggleParagraphAlignmentCenterItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleParagraphAlignmentCenterItem : XtraBars.BarButtonItem
    {
    }
}
