using DevExpress.XtraRichEdit;

namespace LanraTroWeb.Forms
{
    static class DialogFilters
    {
        public const string OpenDialogFilter = "Templates (*.doc;*.rtf;*.htm;*.html;*.mht)|*.doc;*.rtf;*.htm;*.html;*.mht|All Files (*.*)|*.*";
        public const string SaveAsDialogFilter = "Word Document (*.doc)|*.doc|Rich Text Format (*.rtf)|*.rtf";
    }

    public partial class CustomOpenDocumentCommand
    {
        readonly string directory;
        public CustomOpenDocumentCommand(RichEditControl control, string directory) : base(control) { this.directory = directory; }
        string GetInitialInstallationDirectory() => directory;
    }

    public partial class CustomSaveAsDocumentAsCommand
    {
        readonly string directory;
        public CustomSaveAsDocumentAsCommand(RichEditControl control, string directory) : base(control) { this.directory = directory; }
        string GetInitialInstallationDirectory() => directory;
    }

    public partial class CustomSaveDocumentCommand
    {
        readonly string directory;
        public CustomSaveDocumentCommand(RichEditControl control, string directory) : base(control) { this.directory = directory; }
        string GetInitialInstallationDirectory() => directory;
    }
}
