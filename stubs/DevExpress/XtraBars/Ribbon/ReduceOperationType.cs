// Stand-in for DevExpress.XtraBars.Ribbon.ReduceOperationType.
namespace DevExpress.XtraBars.Ribbon
{
    public enum ReduceOperationType { LargeButtons, ButtonGroups, Gallery, CollapseGroup, SmallButtonsWithText }
}
