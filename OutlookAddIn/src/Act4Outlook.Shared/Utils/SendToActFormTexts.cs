using System.Collections.Generic;
using System.Windows.Forms;

namespace Act4Outlook.Shared.Utils
{
    /// <summary>The message texts SendToActForm's send button shows. The two result messages are named after
    /// failures, but B shows the first when every item was sent and the second when one failed; the texts say what happened.</summary>
    public static class ResourceText
    {
        public static string error => "Send to Act!";
        public static string msg_noRecordSelected => "Link the e-mail to at least one Act! contact, company, group or opportunity.";
        public static string msg_fullSync_relatedCanNotSuccess => "The items were sent to Act!.";
        public static string msg_fullSync_sendEmailCanNotSuccess => "Some items could not be sent to Act!. The log has the details.";
    }

    public static class CommonFrameworkUtils
    {
        public static DialogResult ShowSimpleMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            MessageBox.Show(text, caption, buttons, icon);
    }
}

namespace LanraTro.Lang
{
    /// <summary>SendToActForm's string table (its worker's texts), of which only the ids survive: each text is what its call site needs.</summary>
    public static class Res
    {
        static readonly Dictionary<int, string> texts = new Dictionary<int, string>
        {
            { 1344, "Send to Act!" },
            { 23218, "Stop sending the remaining items to Act!?" },
            { 23318, "Sending e-mail: " },
            { 23380, "HistoryRecords-" },
            { 23386, ".msg" },
            { 23398, "The e-mail has attachments." },
            { 23442, "Attaching the e-mail to Act! (KAPI)." },
            { 23490, "The e-mail was attached to Act!." },
            { 23526, "Error: " },
            { 23546, "Sending contact: " },
            { 23590, "Read the Outlook contact's fields." },
            { 23634, "Looking for the contact in Act!." },
            { 23686, "No Act! contact matches: creating one." },
            { 23772, "Created the Act! contact " },
            { 23810, "Found " },
            { 23826, " matching Act! contact(s); overwrite setting: " },
            { 10164, "Keep" },
            { 10230, "Overwrite" },
            { 23894, "Updated the Act! contact." },
            { 23944, "Left the Act! contact unchanged." },
            { 23992, "FullName" },
            { 15096, "Name" },
        };

        public static string getstr(int id) => texts.TryGetValue(id, out var text) ? text : "";
    }
}
