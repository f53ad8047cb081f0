// Stand-in for DevExpress.XtraDataLayout.DataLayoutControl, a WinForms Panel holding its controls.
using System.Windows.Forms;

namespace DevExpress.XtraDataLayout
{
    public class DataLayoutControl : Panel
    {
    }
}
