// Stand-in for DevExpress.XtraRichEdit.UI.ChangeFontSizeItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ChangeFontSizeItem : XtraBars.BarButtonItem
    {
    }
}
