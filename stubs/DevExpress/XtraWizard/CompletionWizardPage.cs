// Stand-in for DevExpress.XtraWizard.CompletionWizardPage: the wizard's last page.
namespace DevExpress.XtraWizard
{
    public class CompletionWizardPage : WizardPage
    {
    }
}
