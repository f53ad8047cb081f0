// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPage: a ToolStripMenuItem whose drop-down holds the page's groups.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPage : ToolStripMenuItem
    {
        public ToolStripItemCollection Groups => DropDownItems;
        public ReduceOperationCollection ReduceOperations { get; } = new ReduceOperationCollection();
    }
}
