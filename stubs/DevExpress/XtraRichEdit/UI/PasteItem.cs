// Stand-in for DevExpress.XtraRichEdit.UI.PasteItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class PasteItem : XtraBars.BarButtonItem
    {
    }
}
