// Stand-in for DevExpress.XtraEditors.Repository.BaseRepositoryItemCheckEdit: a CheckEdit's settings; Caption is the box's text.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public class BaseRepositoryItemCheckEdit : RepositoryItem
    {
        readonly CheckBox owner;

        public BaseRepositoryItemCheckEdit(CheckBox owner) { this.owner = owner; }

        public string Caption { get => owner.Text; set => owner.Text = value; }
        public DevExpress.XtraEditors.Controls.CheckStyles CheckStyle { get; set; }
        /// <summary>Radio-style boxes with the same index in one container check one at a time.</summary>
        public int RadioGroupIndex { get; set; } = -1;
    }
}
