// Stand-in for DevExpress.XtraBars.Ribbon.RibbonForm: a WinForms Form.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : Form
    {
        public RibbonControl Ribbon { get; set; }
    }
}
