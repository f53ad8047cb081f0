// Stand-in for DevExpress.XtraEditors.CheckEdit, a WinForms CheckBox; Properties.Caption is its text.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class CheckEdit : CheckBox
    {
        public CheckEdit() { Properties = new BaseRepositoryItemCheckEdit(this); }

        public BaseRepositoryItemCheckEdit Properties { get; }
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public object EditValue { get => Checked; set => Checked = value is bool b && b; }

        protected override void OnCheckedChanged(System.EventArgs e)
        {
            if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (Control c in Parent.Controls)
                    if (c != this && c is CheckEdit other && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex)
                        other.Checked = false;
            base.OnCheckedChanged(e);
        }
    }
}
