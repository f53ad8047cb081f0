// Stand-in for DevExpress.XtraRichEdit.UI.ChangeFontColorItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ChangeFontColorItem : XtraBars.BarButtonItem
    {
    }
}
