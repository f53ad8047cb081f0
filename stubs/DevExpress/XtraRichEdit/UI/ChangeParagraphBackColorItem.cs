// Stand-in for DevExpress.XtraRichEdit.UI.ChangeParagraphBackColorItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ChangeParagraphBackColorItem : XtraBars.BarButtonItem
    {
    }
}
