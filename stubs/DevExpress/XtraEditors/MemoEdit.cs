// Stand-in for DevExpress.XtraEditors.MemoEdit, a multi-line WinForms TextBox.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class MemoEdit : TextEdit
    {
        public MemoEdit() { Multiline = true; ScrollBars = ScrollBars.Vertical; }
    }
}
