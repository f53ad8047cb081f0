// Stand-in for DevExpress.XtraRichEdit.UI.RichEditBarController: the component that links ribbon items to a RichEditControl.
namespace DevExpress.XtraRichEdit.UI
{
    public class RichEditBarController : System.ComponentModel.Component
    {
    }
}
