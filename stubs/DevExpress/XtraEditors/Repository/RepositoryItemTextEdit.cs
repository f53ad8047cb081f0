// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemTextEdit: a TextEdit's settings, acting on its WinForms TextBox.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        readonly TextBox owner;
        public RepositoryItemTextEdit(TextBox owner) { this.owner = owner; }
        public new bool ReadOnly { get => owner.ReadOnly; set => owner.ReadOnly = value; }
        public bool UseSystemPasswordChar { get => owner.UseSystemPasswordChar; set => owner.UseSystemPasswordChar = value; }
    }
}
