// Stand-in for DevExpress.XtraLayout.LayoutControlGroup: a layout group, with no job outside DevExpress layouts.
using System.ComponentModel;

namespace DevExpress.XtraLayout
{
    public class LayoutControlGroup : Component
    {
    }
}
