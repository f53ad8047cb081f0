// Stand-in for DevExpress.XtraRichEdit.RichEditControl's document, options, services and files: reads RTF, HTML or MHT (by name); writes Doc as RTF (Word reads it).
using System;
using System.Collections.Generic;
using System.IO;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;
using MimeKit;

namespace DevExpress.XtraRichEdit
{
    public partial class RichEditControl
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public RichEditControlOptions Options { get; } = new RichEditControlOptions();

        public Document Document => new Document(this);

        public new object GetService(Type type)
        {
            if (type == typeof(IRichEditCommandFactoryService) && !services.ContainsKey(type)) services[type] = new RichEditCommandFactoryService();
            return services.TryGetValue(type, out var s) ? s : base.GetService(type);
        }

        public void ReplaceService<T>(T service) => services[typeof(T)] = service;

        public bool CreateNewDocument(bool raiseDocumentClosing)
        {
            Clear();
            Options.DocumentSaveOptions.CurrentFileName = null;
            Modified = false;
            return true;
        }

        public void LoadDocument(string fileName)
        {
            LoadDocumentTemplate(fileName, DocumentFormat.Html);
            Options.DocumentSaveOptions.CurrentFileName = fileName;
        }

        public void LoadDocumentTemplate(string fileName, DocumentFormat format)
        {
            string text = File.ReadAllText(fileName);
            if (text.StartsWith(@"{\rtf")) Rtf = text;
            else HtmlText = fileName.EndsWith(".mht", StringComparison.OrdinalIgnoreCase) ? MimeMessage.Load(fileName).HtmlBody : text;
            Modified = false;
        }

        public void SaveDocument(string fileName, DocumentFormat format)
        {
            if (format == DocumentFormat.Doc) File.WriteAllText(fileName, Rtf);
            else if (format == DocumentFormat.Html) File.WriteAllText(fileName, RtfPipe.Rtf.ToHtml(Rtf));
            else new MimeMessage { Body = new TextPart("html") { Text = RtfPipe.Rtf.ToHtml(Rtf) } }.WriteTo(fileName);
        }
    }
}
