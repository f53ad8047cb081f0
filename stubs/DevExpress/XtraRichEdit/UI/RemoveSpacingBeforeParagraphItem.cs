// Stand-in for DevExpress.XtraRichEdit.UI.RemoveSpacingBeforeParagraphItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class RemoveSpacingBeforeParagraphItem : XtraBars.BarButtonItem
    {
    }
}
