// Stand-in for DevExpress.XtraRichEdit.UI.ToggleFontSuperscriptItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleFontSuperscriptItem : XtraBars.BarButtonItem
    {
    }
}
