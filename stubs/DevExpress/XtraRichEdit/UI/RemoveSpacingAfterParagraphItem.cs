// Stand-in for DevExpress.XtraRichEdit.UI.RemoveSpacingAfterParagraphItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class RemoveSpacingAfterParagraphItem : XtraBars.BarButtonItem
    {
    }
}
