// Stand-in for DevExpress.XtraLayout.LayoutControlItem: a layout cell, with no job outside DevExpress layouts.
using System.ComponentModel;

namespace DevExpress.XtraLayout
{
    public class LayoutControlItem : Component
    {
    }
}
