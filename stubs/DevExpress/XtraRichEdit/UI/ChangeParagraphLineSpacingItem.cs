// Stand-in for DevExpress.XtraRichEdit.UI.ChangeParagraphLineSpacingItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ChangeParagraphLineSpacingItem : XtraBars.BarButtonItem
    {
    }
}
