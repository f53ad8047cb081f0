// Stand-in for DevExpress.XtraRichEdit.UI.ClipboardRibbonPageGroup: a rich-edit ribbon group (ToolStripMenuItem).
namespace DevExpress.XtraRichEdit.UI
{
    public class ClipboardRibbonPageGroup : XtraBars.Ribbon.RibbonPageGroup
    {
    }
}
