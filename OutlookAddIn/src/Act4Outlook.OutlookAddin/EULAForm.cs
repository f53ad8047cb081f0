/*
 * Shows a read-only dialog whose text box is filled from the license text in the Resource class
 * when the form loads; its button closes it.
 */
using System;
using System.Windows.Forms;
using MelriVia.OutlookAddin;

namespace Act4Outlook.OutlookAddin
{
    public partial class EULAForm : Form
    {
        public EULAForm()
        {
            InitializeComponent();
        }

        private void EULAForm_Load(object sender, System.EventArgs e)
        {
            // Filled on Load rather than in the constructor, so the text is set just before the
            // form is first shown.
            txtEula.Text = Resource.eula;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
