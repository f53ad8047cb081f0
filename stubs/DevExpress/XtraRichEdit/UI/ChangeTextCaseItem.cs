// Stand-in for DevExpress.XtraRichEdit.UI.ChangeTextCaseItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ChangeTextCaseItem : XtraBars.BarButtonItem
    {
    }
}
