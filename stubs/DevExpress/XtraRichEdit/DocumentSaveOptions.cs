// Stand-in for DevExpress.XtraRichEdit.DocumentSaveOptions: the file the document is saved to.
namespace DevExpress.XtraRichEdit
{
    public class DocumentSaveOptions
    {
        public string CurrentFileName { get; set; }
    }
}
