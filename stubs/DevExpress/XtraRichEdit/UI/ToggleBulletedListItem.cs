// Stand-in for DevExpress.XtraRichEdit.UI.ToggleBulletedListItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleBulletedListItem : XtraBars.BarButtonItem
    {
    }
}
