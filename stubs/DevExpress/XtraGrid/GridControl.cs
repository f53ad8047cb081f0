// Stand-in for DevExpress.XtraGrid.GridControl, a WinForms DataGridView showing its view's columns.
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        GridView view;
        public GridControl() { AutoGenerateColumns = false; SelectionMode = DataGridViewSelectionMode.FullRowSelect; }
        public GridView MainView { get => view; set { view = value; view.GridControl = this; } }
    }
}
