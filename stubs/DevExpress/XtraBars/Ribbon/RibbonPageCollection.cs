// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPageCollection: the ribbon's pages, kept in its ToolStrip items.
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageCollection
    {
        readonly ToolStripItemCollection items;
        internal RibbonPageCollection(ToolStripItemCollection items) { this.items = items; }
        public void Add(RibbonPage page) => items.Add(page);
        public RibbonPage GetPageByCaption(string caption) => items.OfType<RibbonPage>().FirstOrDefault(p => p.Text == caption);
    }
}
