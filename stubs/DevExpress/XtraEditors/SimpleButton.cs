// Stand-in for DevExpress.XtraEditors.SimpleButton, a WinForms Button.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class SimpleButton : Button
    {
        public ImageOptions ImageOptions { get; } = new ImageOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
