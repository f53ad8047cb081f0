// Stand-in for DevExpress.XtraEditors.SpinEdit, a WinForms NumericUpDown.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class SpinEdit : NumericUpDown
    {
        public SpinEdit() { Properties = new RepositoryItemSpinEdit(this); }

        public RepositoryItemSpinEdit Properties { get; }
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public object EditValue { get => Value; set => Value = Convert.ToDecimal(value); }
        /// <summary>A value outside the range is brought into it.</summary>
        public new decimal Value { get => base.Value; set => base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
    }
}
