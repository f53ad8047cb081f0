// Stand-in for DevExpress RichEdit's document formats and paragraph alignment, as the mail-merge engine names them.
namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Doc, Html, Mht }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum ParagraphAlignment { Left, Right, Center }
}
