// Stand-in for DevExpress.XtraRichEdit.UI.ChangeFontNameItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ChangeFontNameItem : XtraBars.BarButtonItem
    {
    }
}
