// Stand-in for DevExpress.XtraWizard.WizardPageChangedEventArgs: the page shown and the direction.
using System;

namespace DevExpress.XtraWizard
{
    public class WizardPageChangedEventArgs : EventArgs
    {
        public WizardPageChangedEventArgs(WizardPage page, Direction direction) { Page = page; Direction = direction; }
        public WizardPage Page { get; }
        public Direction Direction { get; }
    }
}
