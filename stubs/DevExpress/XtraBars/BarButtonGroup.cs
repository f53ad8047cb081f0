// Stand-in for DevExpress.XtraBars.BarButtonGroup: a ToolStripDropDownButton holding the group's buttons.
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarButtonGroup : ToolStripDropDownButton
    {
    }
}
