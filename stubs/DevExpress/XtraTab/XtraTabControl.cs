// Stand-in for DevExpress.XtraTab.XtraTabControl, a WinForms TabControl.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); }

        public new XtraTabPageCollection TabPages { get; }
        public DefaultBoolean ShowTabHeader { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set => SelectedTab = value; }

        public int SelectedTabPageIndex
        {
            get => SelectedIndex;
            set { if (value >= 0 && value < TabCount) SelectedIndex = value; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
