// Stand-in for DevExpress.XtraRichEdit.UI.CapitalizeEachWordCaseItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class CapitalizeEachWordCaseItem : XtraBars.BarButtonItem
    {
    }
}
