// Stand-in for DevExpress.XtraRichEdit.API.Native.Document: the control's text at the caret.
namespace DevExpress.XtraRichEdit.API.Native
{
    public class Document
    {
        readonly RichEditControl control;

        internal Document(RichEditControl control) { this.control = control; }

        public string HtmlText => RtfPipe.Rtf.ToHtml(control.Rtf);
        public DocumentPosition CaretPosition => new DocumentPosition(control.SelectionStart);

        public void InsertText(DocumentPosition position, string text)
        {
            control.Select(position.ToInt(), 0);
            control.SelectedText = text;
            control.Modified = true;
        }
    }
}
