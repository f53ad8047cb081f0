// Stand-in for DevExpress.XtraRichEdit.UI.SetSingleParagraphSpacingItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class SetSingleParagraphSpacingItem : XtraBars.BarButtonItem
    {
    }
}
