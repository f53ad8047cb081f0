using System;
using System.Windows.Forms;
using MelriVia.OutlookAddin;

namespace Act4Outlook.OutlookAddin
{
    public partial class EULAForm : Form
    {
        public EULAForm()
        {
            InitializeRuntime();
            Cr3XCUeYiIxECMMmCDp(this);
            InitializeComponent();
        }

        private void EULAForm_Load(object sender, System.EventArgs e)
        {
            txtEula.Text = Resource.eula;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        internal static void InitializeRuntime() { cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.mTgnZ4NzUlLI4(); }
    }
}
