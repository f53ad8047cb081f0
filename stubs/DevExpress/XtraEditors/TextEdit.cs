// Stand-in for DevExpress.XtraEditors.TextEdit, a WinForms TextBox.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox
    {
        public TextEdit() { Properties = new RepositoryItemTextEdit(this); }
        public RepositoryItemTextEdit Properties { get; }
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
    }
}
