// Stand-in for DevExpress.XtraEditors.MarqueeProgressBarControl, a WinForms ProgressBar in marquee style.
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class MarqueeProgressBarControl : ProgressBar
    {
        public MarqueeProgressBarControl() { Style = ProgressBarStyle.Marquee; }

        public RepositoryItemMarqueeProgressBar Properties { get; } = new RepositoryItemMarqueeProgressBar();
        public object EditValue { get; set; }
    }
}
