// Stand-in for DevExpress.XtraBars.ItemClickEventArgs: the bar item clicked.
using System;

namespace DevExpress.XtraBars
{
    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }
}
