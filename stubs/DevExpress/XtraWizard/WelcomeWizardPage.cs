// Stand-in for DevExpress.XtraWizard.WelcomeWizardPage: the wizard's first page.
namespace DevExpress.XtraWizard
{
    public class WelcomeWizardPage : WizardPage
    {
    }
}
