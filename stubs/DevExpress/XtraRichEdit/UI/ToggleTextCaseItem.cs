// Stand-in for DevExpress.XtraRichEdit.UI.ToggleTextCaseItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleTextCaseItem : XtraBars.BarButtonItem
    {
    }
}
