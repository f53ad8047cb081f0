// Stand-in for DevExpress.XtraRichEdit.Design.RepositoryItemRichEditFontSizeEdit: a font size editor's settings.
namespace DevExpress.XtraRichEdit.Design
{
    public class RepositoryItemRichEditFontSizeEdit : XtraEditors.Repository.RepositoryItem
    {
    }
}
