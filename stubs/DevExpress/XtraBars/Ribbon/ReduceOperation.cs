// Stand-in for DevExpress.XtraBars.Ribbon.ReduceOperation: how a ribbon group shrinks when the form is narrow (a ToolStrip overflows instead).
namespace DevExpress.XtraBars.Ribbon
{
    public class ReduceOperation
    {
        public ReduceOperationBehavior Behavior { get; set; }
        public RibbonPageGroup Group { get; set; }
        public int ItemLinkIndex { get; set; }
        public int ItemLinksCount { get; set; }
        public ReduceOperationType Operation { get; set; }
    }
}
