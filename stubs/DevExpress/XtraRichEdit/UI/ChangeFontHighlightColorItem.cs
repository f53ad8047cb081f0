// Stand-in for DevExpress.XtraRichEdit.UI.ChangeFontHighlightColorItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ChangeFontHighlightColorItem : XtraBars.BarButtonItem
    {
    }
}
