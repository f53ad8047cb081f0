// Stand-in for DevExpress.XtraGrid.Columns.GridColumn, a DataGridView text column bound to FieldName.
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : DataGridViewTextBoxColumn
    {
        public string Caption { get => HeaderText; set => HeaderText = value; }
        public string FieldName { get => DataPropertyName; set => DataPropertyName = value; }
    }
}
