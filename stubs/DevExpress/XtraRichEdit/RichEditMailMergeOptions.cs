// Stand-in for DevExpress.XtraRichEdit.RichEditMailMergeOptions: the data source merge fields come from.
namespace DevExpress.XtraRichEdit
{
    public class RichEditMailMergeOptions
    {
        public object DataSource { get; set; }
    }
}
