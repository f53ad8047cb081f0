// Stand-in for DevExpress.XtraRichEdit.UI.ToggleFontItalicItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleFontItalicItem : XtraBars.BarButtonItem
    {
    }
}
