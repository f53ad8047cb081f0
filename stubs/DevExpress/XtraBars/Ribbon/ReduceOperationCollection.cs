// Stand-in for DevExpress.XtraBars.Ribbon.ReduceOperationCollection: a page's reduce operations.
using System.Collections;

namespace DevExpress.XtraBars.Ribbon
{
    public class ReduceOperationCollection : CollectionBase
    {
        public int Add(ReduceOperation operation) => List.Add(operation);
    }
}
