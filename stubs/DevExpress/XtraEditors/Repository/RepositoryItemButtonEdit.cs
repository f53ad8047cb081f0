// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit: an editor's buttons and text editing style.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public virtual TextEditStyles TextEditStyle { get; set; }
    }
}
