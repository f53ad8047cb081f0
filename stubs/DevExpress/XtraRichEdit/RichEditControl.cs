// Stand-in for DevExpress.XtraRichEdit.RichEditControl, built on WinForms' RichTextBox: takes HTML and gives RTF.
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraRichEdit
{
    public partial class RichEditControl : RichTextBox
    {
        public string RtfText { get => Rtf; set => Rtf = value; }

        public string HtmlText { set => Rtf = HtmlToRtf(value); }

        static readonly string[] Tags = { "br", "\\line ", "/p", "\\par ", "/div", "\\par ", "/li", "\\par ", "/tr", "\\par ", "b", "\\b ", "/b", "\\b0 ",
            "strong", "\\b ", "/strong", "\\b0 ", "i", "\\i ", "/i", "\\i0 ", "em", "\\i ", "/em", "\\i0 ", "u", "\\ul ", "/u", "\\ulnone " };

        static string HtmlToRtf(string html)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0 ");
            html = Regex.Replace(html ?? "", @"<!--[\s\S]*?-->|<(head|style|script)\b[\s\S]*?</\1\s*>", "", RegexOptions.IgnoreCase);
            foreach (Match m in Regex.Matches(html, @"<\s*(/?\w+)[^>]*>|[^<]+|<"))
            {
                if (m.Groups[1].Success)
                {
                    int i = System.Array.IndexOf(Tags, m.Groups[1].Value.ToLowerInvariant());
                    if (i >= 0 && i % 2 == 0) rtf.Append(Tags[i + 1]);
                    else if (Regex.IsMatch(m.Groups[1].Value, @"^/h\d$", RegexOptions.IgnoreCase)) rtf.Append("\\par ");
                    continue;
                }
                foreach (char c in WebUtility.HtmlDecode(Regex.Replace(m.Value, @"\s+", " ")))
                    rtf.Append(c == '\\' || c == '{' || c == '}' ? "\\" + c : c > 127 ? "\\u" + (short)c + "?" : c.ToString());
            }
            return rtf.Append('}').ToString();
        }
    }
}
