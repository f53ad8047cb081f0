// Stand-in for DevExpress.XtraRichEdit.UI.ToggleFontBoldItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ToggleFontBoldItem : XtraBars.BarButtonItem
    {
    }
}
