// Stand-in for DevExpress.XtraRichEdit.UI.MakeTextLowerCaseItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class MakeTextLowerCaseItem : XtraBars.BarButtonItem
    {
    }
}
