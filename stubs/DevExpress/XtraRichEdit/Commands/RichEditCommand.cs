// Stand-in for DevExpress.XtraRichEdit.Commands.RichEditCommand: a command on a RichEditControl.
namespace DevExpress.XtraRichEdit.Commands
{
    public abstract class RichEditCommand
    {
        protected RichEditCommand(RichEditControl control) { Control = control; }

        public RichEditControl Control { get; }

        public void Execute() => ExecuteCore();

        protected abstract void ExecuteCore();
    }
}
