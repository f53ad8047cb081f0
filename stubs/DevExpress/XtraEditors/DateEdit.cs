// Stand-in for DevExpress.XtraEditors.DateEdit, a WinForms DateTimePicker.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class DateEdit : DateTimePicker
    {
    }
}
