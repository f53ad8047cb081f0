// Stand-in for DevExpress.XtraTab.XtraTabPageCollection: an XtraTabControl's pages.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
    public class XtraTabPageCollection
    {
        readonly TabControl owner;

        public XtraTabPageCollection(TabControl owner) { this.owner = owner; }

        public int Count => owner.TabPages.Count;
        public XtraTabPage this[int index] => (XtraTabPage)owner.TabPages[index];
        public void AddRange(XtraTabPage[] pages) => owner.TabPages.AddRange(pages);
    }
}
