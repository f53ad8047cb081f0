// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): loading the mailbox from its JSON file,
// inside the stand-in (Application.LoadMailbox). The file:
// {
//   "version": "16.0.0.0",                  Outlook's version (default 16.0.0.0)
//   "store": "pat@example.com",             the store's name (default: the first account's address)
//   "accounts": [ { "displayName": "Pat Doe", "smtpAddress": "pat@example.com" } ],   the current user's accounts
//   "folders": {                            any of Inbox, Sent Items, Calendar, Contacts, Tasks: their items
//     "Inbox": [ { "Subject": "Hello", "Body": "...", "Sender": "Ann Lee <ann@example.org>",
//                  "Recipients": [ "Pat Doe <pat@example.com>" ], "SentOn": "2025-03-03T09:15:00",
//                  "UnRead": true, "Selected": true } ],
//     "Calendar": [ { "Subject": "Review", "Start": "2025-03-04T10:00:00", "End": "2025-03-04T11:00:00" } ],
//     "Contacts": [ { "FirstName": "Ann", "LastName": "Lee", "Email1Address": "ann@example.org" } ],
//     "Tasks": [ { "Subject": "Call Ann" } ]
//   },
//   "incoming": [ { mail items that arrive later: Application.Incoming, delivered by Application.Receive } ]
// }
// An item's keys are the item's Outlook field names (any case): Subject, Body, HTMLBody, Start, Sensitivity
// ("olPrivate"), FullName, Email1Address, ... Dates are local times. Besides the fields:
//   "MessageClass"  picks the kind: IPM.Note (mail), IPM.Appointment, IPM.Contact, IPM.Task, IPM.TaskRequest;
//                   default: Calendar appointments, Contacts contacts, Tasks tasks, else mails
//   "EntryID", "CreationTime", "LastModificationTime"  (defaults: a new id, the load time)
//   "Sender"        an address (below); or the keys "SenderName", "SenderEmailAddress"
//   "Recipients"    addresses (below), each with "type": "To" (default), "Cc", "Bcc", "Required" or a number
//   "Attachments"   [ { "fileName": "a.txt", "content": "text of the file", "type": "olByValue" | "olOLE" } ]
//   "UserProperties" { "name": value, ... }      "Properties" { "MAPI property name": value, ... }
//   "Selected": true   the item is selected in the Explorer (in file order)
// An address is "Name <address>", "address", or { "name", "address", "addressType": "SMTP" | "EX",
// "smtpAddress" (an Exchange user's SMTP address) }. Accounts take { "displayName", "smtpAddress" } and may add
// "addressType": "EX" with the Exchange "address". Mails in Sent Items count as sent; incoming mails are unread
// unless they say "UnRead": false.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    internal static class MailboxLoader
    {
        internal static Application Load(string path)
        {
            JObject root = JObject.Parse(File.ReadAllText(path));
            var where = "mailbox file " + path;

            var accounts = new List<Account>();
            foreach (JObject json in Array(root, "accounts", where))
            {
                string smtp = (string)json["smtpAddress"];
                string name = (string)json["displayName"] ?? smtp;
                string type = (string)json["addressType"] ?? "SMTP";
                accounts.Add(new Account(name, new AddressEntry(name, (string)json["address"] ?? smtp, type, smtp)));
            }

            string store = (string)root["store"] ?? accounts.FirstOrDefault()?.SmtpAddress ?? "Mailbox";
            var app = new Application((string)root["version"] ?? "16.0.0.0", store);
            app.Session.Accounts.List.AddRange(accounts);

            var selected = new List<object>();
            if (root["folders"] is JObject folders)
            {
                foreach (JProperty folderJson in folders.Properties())
                {
                    Folder folder = app.Session.Store.DefaultFolders.FirstOrDefault(f => f.Name.Equals(folderJson.Name, StringComparison.OrdinalIgnoreCase))
                        ?? throw new InvalidDataException(where + ": there is no folder '" + folderJson.Name + "' (Inbox, Sent Items, Calendar, Contacts, Tasks).");
                    int n = 0;
                    foreach (JObject json in Array(folderJson.Value, where + ", " + folder.Name))
                    {
                        object item = Item(app, json, folder.Name, where + ", " + folder.Name + " item " + (++n), out bool isSelected);
                        if (item is MailItem mail && folder.Name == "Sent Items") mail.Sent = true;
                        folder.Load(item);
                        if (isSelected) selected.Add(item);
                    }
                }
            }
            else if (root["folders"] != null)
                throw new InvalidDataException(where + ": \"folders\" must be an object.");

            int i = 0;
            foreach (JObject json in Array(root, "incoming", where))
            {
                string at = where + ", incoming item " + (++i);
                if (json["UnRead"] == null) json["UnRead"] = true;
                app.Incoming.Add(Item(app, json, null, at, out bool isSelected));
                if (isSelected) throw new InvalidDataException(at + ": an item that has not arrived can't be selected.");
            }

            app.ActiveExplorer().SetSelection(selected.ToArray());
            return app;
        }

        private static IEnumerable<JObject> Array(JToken parent, string key, string where)
        {
            JToken token = parent[key];
            return token == null ? Enumerable.Empty<JObject>() : Array(token, where + ", \"" + key + "\"");
        }

        private static IEnumerable<JObject> Array(JToken token, string where)
        {
            if (!(token is JArray array) || array.Any(t => !(t is JObject)))
                throw new InvalidDataException(where + ": expected a list of objects.");
            return array.Cast<JObject>();
        }

        private static object Item(Application app, JObject json, string folderName, string where, out bool selected)
        {
            selected = false;
            string messageClass = (string)Key(json, "MessageClass");
            if (messageClass == null)
                messageClass = folderName == "Calendar" ? "IPM.Appointment" : folderName == "Contacts" ? "IPM.Contact"
                    : folderName == "Tasks" ? "IPM.Task" : "IPM.Note";

            object item;
            if (messageClass.StartsWith("IPM.Appointment", StringComparison.OrdinalIgnoreCase)) item = new AppointmentItem(app);
            else if (messageClass.StartsWith("IPM.Contact", StringComparison.OrdinalIgnoreCase)) item = new ContactItem(app);
            else if (messageClass.StartsWith("IPM.TaskRequest", StringComparison.OrdinalIgnoreCase)) item = new TaskRequestItem(app);
            else if (messageClass.StartsWith("IPM.Task", StringComparison.OrdinalIgnoreCase)) item = new TaskItem(app);
            else item = new MailItem(app);
            ItemState state = ItemState.Of(item);
            state.MessageClass = messageClass;

            string senderName = null, senderAddress = null, senderType = null;
            foreach (JProperty p in json.Properties())
            {
                string key = p.Name;
                JToken value = p.Value;
                switch (key.ToLowerInvariant())
                {
                    case "messageclass": break;
                    case "selected": selected = (bool)value; break;
                    case "entryid": state.EntryID = (string)value; break;
                    case "creationtime": state.CreationTime = Date(value); break;
                    case "lastmodificationtime": state.LastModificationTime = Date(value); break;
                    case "sendername": senderName = (string)value; break;
                    case "senderemailaddress": senderAddress = (string)value; break;
                    case "senderemailtype": senderType = (string)value; break;
                    case "sender":
                        Need<MailItem>(item, key, where).Sender = Address(value, where + ", Sender");
                        break;
                    case "recipients":
                        Recipients recipients = (item as MailItem)?.Recipients ?? (item as AppointmentItem)?.Recipients ?? (item as TaskItem)?.Recipients
                            ?? throw new InvalidDataException(where + ": a " + item.GetType().Name + " has no Recipients.");
                        foreach (JToken r in (value as JArray) ?? throw new InvalidDataException(where + ": Recipients must be a list."))
                            recipients.Add(Address(r, where + ", Recipients"), RecipientType(r is JObject o ? o["type"] : null, where));
                        break;
                    case "attachments":
                        Attachments attachments = Need<MailItem>(item, key, where).Attachments;
                        foreach (JObject a in Array(value, where + ", Attachments"))
                            attachments.List.Add(new Attachment((string)a["fileName"],
                                System.Text.Encoding.UTF8.GetBytes((string)a["content"] ?? ""),
                                a["type"] == null ? OlAttachmentType.olByValue : a["type"].ToObject<OlAttachmentType>()));
                        break;
                    case "userproperties":
                        foreach (JProperty up in Object(value, where + ", UserProperties"))
                            state.UserProperties.Add(up.Name, OlUserPropertyType.olText).Value = Plain(up.Value);
                        break;
                    case "properties":
                        foreach (JProperty mp in Object(value, where + ", Properties"))
                            state.PropertyAccessor.SetProperty(mp.Name, Plain(mp.Value));
                        break;
                    default:
                        SetField(item, key, value, where);
                        break;
                }
            }

            if (senderName != null || senderAddress != null || senderType != null)
            {
                MailItem mail = Need<MailItem>(item, "SenderEmailAddress", where);
                mail.Sender = new AddressEntry(senderName ?? senderAddress, senderAddress, senderType ?? "SMTP", senderAddress);
            }
            if (item is MailItem m && m.SentOn == ItemState.NoDate && state.MessageClass.StartsWith("IPM.Note", StringComparison.OrdinalIgnoreCase))
                m.SentOn = state.CreationTime;
            return item;
        }

        private static JToken Key(JObject json, string key) =>
            json.Properties().FirstOrDefault(p => p.Name.Equals(key, StringComparison.OrdinalIgnoreCase))?.Value;

        private static T Need<T>(object item, string key, string where) where T : class =>
            item as T ?? throw new InvalidDataException(where + ": a " + item.GetType().Name + " has no field '" + key + "'.");

        private static IEnumerable<JProperty> Object(JToken token, string where) =>
            (token as JObject)?.Properties() ?? throw new InvalidDataException(where + ": expected an object.");

        /// <summary>Sets a field of the item by its Outlook name.</summary>
        private static void SetField(object item, string key, JToken value, string where)
        {
            PropertyInfo field = item.GetType().GetProperty(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
            MethodInfo setter = field?.GetSetMethod(true);
            if (setter == null || setter.IsPrivate)
                throw new InvalidDataException(where + ": a " + item.GetType().Name + " has no field '" + key + "' that can be set.");
            try
            {
                field.SetValue(item, field.PropertyType == typeof(DateTime) ? Date(value) : value.ToObject(field.PropertyType));
            }
            catch (Exception e) when (!(e is InvalidDataException))
            {
                throw new InvalidDataException(where + ": '" + key + "' can't be " + value.ToString(Newtonsoft.Json.Formatting.None) + ": " + e.Message, e);
            }
        }

        private static DateTime Date(JToken value)
        {
            DateTime date = value.ToObject<DateTime>();
            return date.Kind == DateTimeKind.Utc ? date.ToLocalTime() : date;
        }

        /// <summary>A JSON value as a plain value; whole numbers that fit are ints.</summary>
        private static object Plain(JToken token)
        {
            if (token.Type == JTokenType.Integer)
            {
                long n = (long)token;
                return n >= int.MinValue && n <= int.MaxValue ? (object)(int)n : n;
            }
            if (token.Type == JTokenType.Date) return Date(token);
            return (token as JValue)?.Value ?? token.ToString(Newtonsoft.Json.Formatting.None);
        }

        private static AddressEntry Address(JToken token, string where)
        {
            if (token.Type == JTokenType.String)
            {
                string text = ((string)token).Trim();
                int lt = text.LastIndexOf('<');
                if (lt >= 0 && text.EndsWith(">"))
                {
                    string address = text.Substring(lt + 1, text.Length - lt - 2).Trim();
                    string name = text.Substring(0, lt).Trim().Trim('"');
                    return new AddressEntry(name.Length > 0 ? name : address, address, "SMTP", address);
                }
                return new AddressEntry(text, text, "SMTP", text);
            }
            if (token is JObject json)
            {
                string address = (string)json["address"];
                string type = (string)json["addressType"] ?? "SMTP";
                string smtp = (string)json["smtpAddress"] ?? (type.Equals("EX", StringComparison.OrdinalIgnoreCase) ? null : address);
                return new AddressEntry((string)json["name"] ?? address, address, type, smtp);
            }
            throw new InvalidDataException(where + ": an address is \"Name <address>\" or an object.");
        }

        private static int RecipientType(JToken type, string where)
        {
            if (type == null) return 1;
            if (type.Type == JTokenType.Integer) return (int)type;
            switch (((string)type).ToLowerInvariant())
            {
                case "to": case "required": return 1;
                case "cc": case "optional": return 2;
                case "bcc": case "resource": return 3;
                default: throw new InvalidDataException(where + ": recipient type '" + type + "' is not To, Cc, Bcc or Required.");
            }
        }
    }
}
