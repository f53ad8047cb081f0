// Stand-in for DevExpress.XtraRichEdit.UI.RichEditCommandBarButtonItem: a ribbon button that runs its command, made by the control's command factory service.
using System;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Services;

namespace DevExpress.XtraRichEdit.UI
{
    public abstract class RichEditCommandBarButtonItem : XtraBars.BarButtonItem
    {
        readonly RichEditCommandId id;

        protected RichEditCommandBarButtonItem(RichEditCommandId id, string caption) { this.id = id; Caption = caption; }

        public RichEditControl Control { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ((IRichEditCommandFactoryService)Control.GetService(typeof(IRichEditCommandFactoryService))).CreateCommand(id).Execute();
        }
    }
}
