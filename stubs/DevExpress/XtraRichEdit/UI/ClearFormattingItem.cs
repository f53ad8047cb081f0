// Stand-in for DevExpress.XtraRichEdit.UI.ClearFormattingItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ClearFormattingItem : XtraBars.BarButtonItem
    {
    }
}
