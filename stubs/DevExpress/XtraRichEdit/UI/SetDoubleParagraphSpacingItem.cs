// Stand-in for DevExpress.XtraRichEdit.UI.SetDoubleParagraphSpacingItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class SetDoubleParagraphSpacingItem : XtraBars.BarButtonItem
    {
    }
}
