// Stand-in for DevExpress.XtraEditors.HyperlinkLabelControl, a WinForms LinkLabel; ToolTip shows on hover.
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class HyperlinkLabelControl : LinkLabel
    {
        readonly System.Windows.Forms.ToolTip tip = new System.Windows.Forms.ToolTip();

        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public ToolTipIconType ToolTipIconType { get; set; }
        public string ToolTip { get => tip.GetToolTip(this); set => tip.SetToolTip(this, value); }
    }
}
