// Stand-in for DevExpress.XtraRichEdit.UI.ShowLineSpacingFormItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class ShowLineSpacingFormItem : XtraBars.BarButtonItem
    {
    }
}
