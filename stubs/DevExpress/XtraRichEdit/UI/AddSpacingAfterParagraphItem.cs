// Stand-in for DevExpress.XtraRichEdit.UI.AddSpacingAfterParagraphItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class AddSpacingAfterParagraphItem : XtraBars.BarButtonItem
    {
    }
}
