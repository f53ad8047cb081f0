// Stand-in for DevExpress.XtraRichEdit.UI.GalleryChangeStyleItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class GalleryChangeStyleItem : XtraBars.BarButtonItem
    {
    }
}
