// Stand-in for DevExpress.XtraRichEdit.UI.HomeRibbonPage: the rich-edit Home ribbon page (ToolStripMenuItem).
namespace DevExpress.XtraRichEdit.UI
{
    public class HomeRibbonPage : XtraBars.Ribbon.RibbonPage
    {
    }
}
