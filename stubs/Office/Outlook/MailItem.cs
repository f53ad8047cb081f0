// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): a mail. Send raises ItemSend (a handler
// may cancel), stamps the sender (the first account) and SentOn, and moves the mail to Sent Items, whose Items raise
// ItemAdd. SaveAs writes the mail to a real file: an RFC 822 / MIME message with its headers, body and attachments.
// Display opens it in an Inspector (the host uses it to open a mail, read or being written).
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Outlook
{
    public interface _MailItem
    {
        void SaveAs(string Path, object Type = null);
        void Send();
        void Display(object Modal = null);
    }

    public class MailItem : _MailItem, IOutlookItem
    {
        private readonly ItemState state;

        internal MailItem(Application app)
        {
            state = new ItemState(app, "IPM.Note", null);
            Recipients = new Recipients(app);
            Attachments = new Attachments();
            SentOn = ItemState.NoDate;
        }

        ItemState IOutlookItem.State => state;

        /// <summary>True once sent (mails loaded into Sent Items are sent).</summary>
        internal bool Sent { get; set; }

        public string Subject { get => state.Get(); set => state.Set(value); }

        /// <summary>The plain-text body; if only an HTML body was given, its text.</summary>
        public string Body
        {
            get { string body = state.Get(); return body.Length > 0 || HTMLBody.Length == 0 ? body : HtmlToText(HTMLBody); }
            set => state.Set(value);
        }

        public string HTMLBody { get => state.Get(); set => state.Set(value); }

        public byte[] RTFBody { get => System.Text.Encoding.ASCII.GetBytes(state.Get()); internal set => state.Set(System.Text.Encoding.ASCII.GetString(value)); }

        public OlBodyFormat BodyFormat =>
            HTMLBody.Length > 0 ? OlBodyFormat.olFormatHTML
            : RTFBody.Length > 0 ? OlBodyFormat.olFormatRichText
            : OlBodyFormat.olFormatPlain;

        public DateTime SentOn { get; internal set; }

        public DateTime CreationTime => state.CreationTime;

        public bool UnRead { get; internal set; }

        public string EntryID => state.EntryID;

        public string MessageClass => state.MessageClass;

        public AddressEntry Sender { get; internal set; }

        public string SenderName => Sender?.Name ?? "";

        public string SenderEmailAddress => Sender?.Address ?? "";

        /// <summary>"SMTP" or "EX"; empty while the mail has no sender.</summary>
        public string SenderEmailType => Sender?.Type ?? "";

        public Recipients Recipients { get; }

        public Attachments Attachments { get; }

        public PropertyAccessor PropertyAccessor => state.PropertyAccessor;

        public void Save() => state.Save(this);

        public object Move(MAPIFolder DestFldr) => state.Move(this, DestFldr);

        /// <summary>Writes the mail to the file at Path (the Type argument is ignored: always a MIME message).</summary>
        public void SaveAs(string Path, object Type = null) => MailFile.Write(this, Path);

        public void Send()
        {
            if (state.Deleted) throw new COMException("The item has been moved or deleted.");
            if (Sent) throw new COMException("The item has already been sent.");
            if (Recipients.Count == 0)
                throw new COMException("There must be at least one name or contact group in the To, Cc, or Bcc box.");
            if (state.App.RaiseItemSend(this))
                throw new COMException("The operation was cancelled.");

            if (Sender == null && state.App.Session.Accounts.List.Count > 0)
                Sender = state.App.Session.Accounts.List[0].CurrentUser.AddressEntry;
            SentOn = DateTime.Now;
            Sent = true;
            UnRead = false;
            state.Folder?.Remove(this);
            state.LastModificationTime = DateTime.Now;
            state.App.Session.Store.Folder(OlDefaultFolders.olFolderSentMail).Add(this);
        }

        /// <summary>Opens the mail in an Inspector, which becomes the application's ActiveInspector.</summary>
        public void Display(object Modal = null) => state.App.Open(this);

        private static string HtmlToText(string html)
        {
            string text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<br\s*/?>|</p>|</div>|</tr>|</h\d>", "\r\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            return WebUtility.HtmlDecode(text).Trim();
        }
    }
}
