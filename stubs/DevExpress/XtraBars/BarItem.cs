// Stand-in for DevExpress.XtraBars.BarItem: a WinForms ToolStripButton with the item's id.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarItem : ToolStripButton
    {
        public int Id { get; set; }
        public string Caption { get => Text; set => Text = value; }
        public event ItemClickEventHandler ItemClick;
        protected override void OnClick(System.EventArgs e) { base.OnClick(e); ItemClick?.Invoke(this, new ItemClickEventArgs(this)); }
    }
}
