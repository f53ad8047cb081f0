// Stand-in for DevExpress.XtraBars.Ribbon.ReduceOperationBehavior.
namespace DevExpress.XtraBars.Ribbon
{
    public enum ReduceOperationBehavior { Single, UntilAvailable }
}
