// Stand-in for DevExpress.XtraRichEdit.UI.FontRibbonPageGroup: a rich-edit ribbon group (ToolStripMenuItem).
namespace DevExpress.XtraRichEdit.UI
{
    public class FontRibbonPageGroup : XtraBars.Ribbon.RibbonPageGroup
    {
    }
}
