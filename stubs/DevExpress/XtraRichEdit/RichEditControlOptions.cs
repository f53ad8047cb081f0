// Stand-in for DevExpress.XtraRichEdit.RichEditControlOptions: the options the editor reads and sets.
namespace DevExpress.XtraRichEdit
{
    public class RichEditControlOptions
    {
        public DocumentSaveOptions DocumentSaveOptions { get; } = new DocumentSaveOptions();
        public RichEditMailMergeOptions MailMerge { get; } = new RichEditMailMergeOptions();
    }
}
