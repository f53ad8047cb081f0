// Stand-in for DevExpress.XtraRichEdit.UI.SetSesquialteralParagraphSpacingItem: a rich-edit ribbon button (ToolStripButton).
namespace DevExpress.XtraRichEdit.UI
{
    public class SetSesquialteralParagraphSpacingItem : XtraBars.BarButtonItem
    {
    }
}
