// Stand-in for DevExpress.XtraGrid.Views.Grid.GridView: the rows, selection and columns of its GridControl (a DataGridView).
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : Component
    {
        public GridControl GridControl { get; internal set; }
        public int RowCount => GridControl.Rows.Count;
        public int[] GetSelectedRows() => GridControl.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
        public object GetRow(int rowHandle) => GridControl.Rows[rowHandle].DataBoundItem;
        public DataGridViewColumnCollection Columns => GridControl.Columns;
        public GridView OptionsBehavior => this;
        public bool Editable { get => !GridControl.ReadOnly; set => GridControl.ReadOnly = !value; }
    }
}
