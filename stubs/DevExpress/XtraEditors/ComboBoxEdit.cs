// Stand-in for DevExpress.XtraEditors.ComboBoxEdit, a WinForms ComboBox; Properties.Items are its items.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit() { Properties = new RepositoryItemComboBox(this); }

        public RepositoryItemComboBox Properties { get; }
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
    }
}
