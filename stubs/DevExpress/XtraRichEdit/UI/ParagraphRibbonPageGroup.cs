// Stand-in for DevExpress.XtraRichEdit.UI.ParagraphRibbonPageGroup: a rich-edit ribbon group (ToolStripMenuItem).
namespace DevExpress.XtraRichEdit.UI
{
    public class ParagraphRibbonPageGroup : XtraBars.Ribbon.RibbonPageGroup
    {
    }
}
