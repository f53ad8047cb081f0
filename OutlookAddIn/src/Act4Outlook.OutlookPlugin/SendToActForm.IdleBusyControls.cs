/*
 * Two helpers switch the form's buttons and progress group between an idle layout and a busy
 * layout.
 */
using System.Windows.Forms;

namespace Act4Outlook.OutlookPlugin
{
    public partial class SendToActForm : Form
    {
        private void ShowIdleControls()
        {
            btnSend.Visible=false;grpProgress.Visible=false;btnCancel.Visible=false;btnClose.Visible=true;
        }

        private void ShowBusyControls()
        {
            // btnClose is not set here, so it keeps whatever visibility it had before.
            btnSend.Visible=false;grpProgress.Visible=true;btnCancel.Visible=true;
        }
    }
}
