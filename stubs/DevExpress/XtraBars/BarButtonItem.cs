// Stand-in for DevExpress.XtraBars.BarButtonItem: a WinForms ToolStripButton.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarButtonItem : BarItem
    {
    }
}
