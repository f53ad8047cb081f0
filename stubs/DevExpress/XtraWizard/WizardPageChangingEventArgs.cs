// Stand-in for DevExpress.XtraWizard.WizardPageChangingEventArgs: the page about to be shown and the direction; Cancel stays.
using System.ComponentModel;

namespace DevExpress.XtraWizard
{
    public class WizardPageChangingEventArgs : CancelEventArgs
    {
        public WizardPageChangingEventArgs(WizardPage page, Direction direction) { Page = page; Direction = direction; }
        public WizardPage Page { get; }
        public Direction Direction { get; }
    }
}
