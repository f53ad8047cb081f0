// Stand-in for DevExpress.XtraRichEdit.UI.EditingRibbonPageGroup: a rich-edit ribbon group (ToolStripMenuItem).
namespace DevExpress.XtraRichEdit.UI
{
    public class EditingRibbonPageGroup : XtraBars.Ribbon.RibbonPageGroup
    {
    }
}
