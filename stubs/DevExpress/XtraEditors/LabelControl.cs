// Stand-in for DevExpress.XtraEditors.LabelControl, a WinForms Label.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        public bool AllowHtmlString { get; set; }
        public LabelAutoSizeMode AutoSizeMode { get; set; }
    }
}
