// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemFontEdit: a font editor's settings.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemFontEdit : RepositoryItem
    {
    }
}
