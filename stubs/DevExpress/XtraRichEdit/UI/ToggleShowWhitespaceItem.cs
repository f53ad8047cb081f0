// Stand-in for DevExpress.XtraRichEdit.UI.ToggleShowWhitespaceItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleShowWhitespaceItem : XtraBars.BarButtonItem
    {
    }
}
