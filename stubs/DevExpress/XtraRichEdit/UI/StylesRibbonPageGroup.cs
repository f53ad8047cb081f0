// Stand-in for DevExpress.XtraRichEdit.UI.StylesRibbonPageGroup: a rich-edit ribbon group (ToolStripMenuItem).
namespace DevExpress.XtraRichEdit.UI
{
    public class StylesRibbonPageGroup : XtraBars.Ribbon.RibbonPageGroup
    {
    }
}
