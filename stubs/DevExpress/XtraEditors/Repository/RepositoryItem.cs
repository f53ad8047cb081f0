// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItem: an editor's settings (Properties).
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : ISupportInitialize
    {
        public bool ReadOnly { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
