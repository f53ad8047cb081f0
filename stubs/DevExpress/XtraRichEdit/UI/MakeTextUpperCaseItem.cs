// Stand-in for DevExpress.XtraRichEdit.UI.MakeTextUpperCaseItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class MakeTextUpperCaseItem : XtraBars.BarButtonItem
    {
    }
}
