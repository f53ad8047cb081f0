// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit: a SpinEdit's settings, acting on its NumericUpDown.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        readonly NumericUpDown owner;

        public RepositoryItemSpinEdit(NumericUpDown owner) { this.owner = owner; }

        public bool IsFloatValue { get => owner.DecimalPlaces > 0; set => owner.DecimalPlaces = value ? 2 : 0; }
        public decimal MinValue { get => owner.Minimum; set => owner.Minimum = value; }
        public decimal MaxValue { get => owner.Maximum; set => owner.Maximum = value; }
    }
}
