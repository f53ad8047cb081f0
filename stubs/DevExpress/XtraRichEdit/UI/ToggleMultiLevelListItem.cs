// Stand-in for DevExpress.XtraRichEdit.UI.ToggleMultiLevelListItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleMultiLevelListItem : XtraBars.BarButtonItem
    {
    }
}
