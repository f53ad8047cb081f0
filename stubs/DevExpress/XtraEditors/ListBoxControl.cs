// Stand-in for DevExpress.XtraEditors.ListBoxControl, a WinForms ListBox.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class ListBoxControl : ListBox
    {
    }
}
