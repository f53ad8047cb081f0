using System.Windows.Forms;

namespace Act4Outlook.OutlookPlugin
{
    public partial class SendToActForm : Form
    {
        private void ShowIdleControls()
        {
            Klf92Ck3Rn.Visible=false;sY79gKS9Yb.Visible=false;QCI9K31YKs.Visible=false;aXl96LuYIX.Visible=true;
        }

        private void ShowBusyControls()
        {
            Klf92Ck3Rn.Visible=false;sY79gKS9Yb.Visible=true;QCI9K31YKs.Visible=true;
        }
    }
}
