// Stand-in for DevExpress.XtraRichEdit.Commands.ShowAllFieldCodesCommand: merge fields are plain «Table.Field» text here, always shown.
namespace DevExpress.XtraRichEdit.Commands
{
    public class ShowAllFieldCodesCommand : RichEditCommand
    {
        public ShowAllFieldCodesCommand(RichEditControl control) : base(control) { }

        protected override void ExecuteCore() { }
    }
}
