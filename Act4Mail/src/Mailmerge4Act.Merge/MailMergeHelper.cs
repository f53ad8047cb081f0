using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using AWAI.Framework;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.KAPI;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using HtmlAgilityPack;
using KAPI.Classes.Fields;
using LanraTro.Config;
using Mailmerge4Act.Plugin;
using MimeKit;

namespace Mailmerge4Act.Merge
{
    /// <summary>Merges a contact into a template and writes the result. Templates are RTF or HTML; merge fields are written
    /// «Contact.Field» / «My Record.Field» (field display names). Doc and Html are written as HTML (Word opens it), Mht as MIME.</summary>
    public class MailMergeHelper
    {
        readonly AWAIFramework awai;
        readonly KAPIFramework kapi;
        readonly List<string> merged = new List<string>();

        public MailMergeHelper(ApiType apiType, AWAIFramework awai, KAPIFramework kapi)
        {
            this.awai = awai;
            this.kapi = kapi;
        }

        public DataTable CreateMergeTable(Contact myRecord, Contact contact, IEnumerable<Field> fields, Dictionary<string, string> values)
        {
            var all = (fields ?? awai.GetFields(RecordType.Contact)).ToList();
            return Table(values, all.Select(f => (f.DisplayName, Value(contact, f.Name))), all.Select(f => (f.DisplayName, Value(myRecord, f.Name))));
        }

        public DataTable CreateMergeTableKapi(MutableEntityExtended myRecord, MutableEntityExtended contact, IEnumerable<DBField> fields, Dictionary<string, string> values)
        {
            var all = (fields ?? kapi.GetFields(RecordType.Contact)).ToList();
            return Table(values, all.Select(f => (f.DisplayName, Convert.ToString(contact.GetFieldValue(f.Name)))),
                all.Select(f => (f.DisplayName, Convert.ToString(myRecord.GetFieldValue(f.Name)))));
        }

        static string Value(Contact c, string name)
        {
            var p = typeof(Contact).GetProperty(name, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
            return Convert.ToString(p != null ? p.GetValue(c) : c.CustomFields.TryGetValue(name, out var v) ? v : null);
        }

        static DataTable Table(Dictionary<string, string> values, IEnumerable<(string, string)> contact, IEnumerable<(string, string)> myRecord)
        {
            var row = new Dictionary<string, string>();
            foreach (var (n, v) in contact) row["Contact." + n] = v;
            foreach (var (n, v) in myRecord) row["My Record." + n] = v;
            foreach (var kv in values) row[kv.Key] = kv.Value;
            var table = new DataTable("Contact");
            foreach (var n in row.Keys) table.Columns.Add(n);
            table.Rows.Add(row.Values.ToArray());
            return table;
        }

        public string PerformMailMergeWithFormat(string template, DataTable table, DocumentFormat format, string nameFormat, string dir)
        {
            var html = Regex.Replace(ReadHtml(template), "(?:«|&laquo;)([^«»<>]+?)(?:»|&raquo;)", m =>
            {
                var name = WebUtility.HtmlDecode(m.Groups[1].Value).Trim();
                return table.Columns.Contains(name) ? WebUtility.HtmlEncode(table.Rows[0][name].ToString()) : m.Value;
            });
            var file = Path.Combine(dir, string.Format(nameFormat, Guid.NewGuid()));
            Save(html, format, file, null);
            return file;
        }

        static string ReadHtml(string file)
        {
            var text = File.ReadAllText(file);
            return text.StartsWith(@"{\rtf") ? RtfPipe.Rtf.ToHtml(text) : text;
        }

        static void Save(string html, DocumentFormat format, string file, Image logo)
        {
            if (format != DocumentFormat.Mht)
            {
                File.WriteAllText(file, html);
                return;
            }
            var related = new MultipartRelated { new TextPart("html") { Text = html } };
            if (logo != null)
            {
                var png = new MemoryStream();
                logo.Save(png, ImageFormat.Png);
                png.Position = 0;
                related.Add(new MimePart("image", "png") { ContentId = "logo", Content = new MimeContent(png), ContentTransferEncoding = ContentEncoding.Base64 });
            }
            new MimeMessage { Body = related }.WriteTo(file);
        }

        internal static string Text(string html) => WebUtility.HtmlDecode(Load(html).DocumentNode.InnerText).Trim();

        static HtmlDocument Load(string html)
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(html);
            return doc;
        }

        static string Body(string html)
        {
            var doc = Load(html);
            return (doc.DocumentNode.SelectSingleNode("//body") ?? doc.DocumentNode).InnerHtml;
        }

        public string GetPlainTextBodyForHistory(string file) => Text(ReadHtml(file));

        /// <summary>An e-mail from stationery: logo, greeting, body, closing; centred at the given width when autoCenter. Written as Mht.</summary>
        public string SaveDocumentFromStationerySettings(string greeting, string bodyHtml, string closing, string fileName, bool autoCenter,
            decimal width, Image logo, ParagraphAlignment logoAlign)
        {
            string Encode(string s) => WebUtility.HtmlEncode(s ?? "").Replace("\n", "<br>");
            var html = (logo == null ? "" : $"<p align=\"{logoAlign.ToString().ToLower()}\"><img src=\"cid:logo\"></p>")
                + $"<p>{Encode(greeting)}</p>{Body(bodyHtml)}<p>{Encode(closing)}</p>";
            if (autoCenter) html = $"<table align=\"center\" width=\"{width}\"><tr><td>{html}</td></tr></table>";
            var file = Path.Combine(Path.GetTempPath(), string.Format(fileName, Guid.NewGuid()));
            Save("<html><body>" + html + "</body></html>", DocumentFormat.Mht, file, logo);
            return file;
        }

        public void AppendDocumentForMerge2Word(string file, int counter) => merged.Add(file);

        /// <summary>Writes one document with every appended contact, a page each, and hands it to the system to open in Word.</summary>
        public void ProcessWord(string path)
        {
            if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "Merge2Word_" + Guid.NewGuid() + ".doc");
            File.WriteAllText(path, "<html><body>" + string.Join("<br clear=\"all\" style=\"page-break-before:always\">",
                merged.Select(f => Body(ReadHtml(f)))) + "</body></html>");
            try
            {
                Process.Start(path);
            }
            catch (Exception ex)
            {
                Logger.GetInstance.Log(ex.Message, LogLevel.ERROR);
            }
        }

        public void DeleteAndCopyIfDone()
        {
            merged.ForEach(File.Delete);
            merged.Clear();
        }

        /// <summary>Deletes the merge's leftover temp files, keeping the given one.</summary>
        public static void CleanUpTempFiles(string keep)
        {
            var temp = Path.GetTempPath();
            foreach (var f in Directory.GetFiles(temp, "Merged_Email_*").Concat(Directory.GetFiles(temp, "MM4A_*")).Where(f => f != keep))
                File.Delete(f);
        }
    }

    public static class ImageHelper
    {
        public static Image Base64ToImage(string base64) =>
            string.IsNullOrEmpty(base64) ? null : Image.FromStream(new MemoryStream(Convert.FromBase64String(base64)));
    }
}
