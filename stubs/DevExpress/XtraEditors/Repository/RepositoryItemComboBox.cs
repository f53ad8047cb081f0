// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemComboBox: a ComboBoxEdit's settings, acting on its WinForms ComboBox.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        readonly ComboBox owner;

        public RepositoryItemComboBox(ComboBox owner) { this.owner = owner; }

        public ComboBox.ObjectCollection Items => owner.Items;
        public bool Sorted { get => owner.Sorted; set => owner.Sorted = value; }

        public override TextEditStyles TextEditStyle
        {
            get => owner.DropDownStyle == ComboBoxStyle.DropDownList ? TextEditStyles.DisableTextEditor : TextEditStyles.Standard;
            set => owner.DropDownStyle = value == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        }
    }
}
