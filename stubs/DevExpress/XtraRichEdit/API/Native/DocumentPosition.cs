// Stand-in for DevExpress.XtraRichEdit.API.Native.DocumentPosition: a character offset in the document.
namespace DevExpress.XtraRichEdit.API.Native
{
    public class DocumentPosition
    {
        readonly int offset;

        internal DocumentPosition(int offset) { this.offset = offset; }

        public int ToInt() => offset;
    }
}
