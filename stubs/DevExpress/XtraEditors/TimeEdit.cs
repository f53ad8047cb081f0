// Stand-in for DevExpress.XtraEditors.TimeEdit, a WinForms DateTimePicker showing the time.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class TimeEdit : DateTimePicker
    {
        public TimeEdit() { Format = DateTimePickerFormat.Time; ShowUpDown = true; }
    }
}
