// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPageGroup: a ToolStripMenuItem whose drop-down holds the group's items.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageGroup : ToolStripMenuItem
    {
        public ToolStripItemCollection ItemLinks => DropDownItems;
    }
}
