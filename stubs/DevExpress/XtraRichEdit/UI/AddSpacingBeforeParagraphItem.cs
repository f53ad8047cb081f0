// Stand-in for DevExpress.XtraRichEdit.UI.AddSpacingBeforeParagraphItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class AddSpacingBeforeParagraphItem : XtraBars.BarButtonItem
    {
    }
}
