// Stand-in for DevExpress.XtraBars.FormAssistant: a designer component with no effect here.
using System.ComponentModel;

namespace DevExpress.XtraBars
{
    public class FormAssistant : Component
    {
    }
}
