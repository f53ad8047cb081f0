// Stand-in for DevExpress.XtraWaitForm.ProgressPanel, a WinForms Label showing the caption and description.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Animation;

namespace DevExpress.XtraWaitForm
{
    public class ProgressPanel : Label
    {
        string caption, description;

        public string Caption { get => caption; set { caption = value; Text = caption + "\n" + description; } }
        public string Description { get => description; set { description = value; Text = caption + "\n" + description; } }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public ContentAlignment ContentAlignment { get => TextAlign; set => TextAlign = value; }
        public WaitingAnimatorType WaitAnimationType { get; set; }
    }
}
