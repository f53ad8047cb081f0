// Stand-in for DevExpress.XtraWizard.WizardPage, a WinForms Panel holding one step's controls.
using System.Windows.Forms;

namespace DevExpress.XtraWizard
{
    public class WizardPage : Panel
    {
        public bool AllowNext { get; set; } = true;
        public WizardPage() { Dock = DockStyle.Fill; }
    }
}
