// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): what every Outlook item has inside the
// stand-in (not part of the object model's surface): its Outlook, its folder, its entry id, message class and times,
// its user properties and MAPI properties, and the Save / Delete / Move that change the mailbox.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    internal interface IOutlookItem
    {
        ItemState State { get; }
    }

    internal sealed class ItemState
    {
        /// <summary>Outlook's date for "none" (an unsent mail's SentOn, a contact without birthday).</summary>
        internal static readonly DateTime NoDate = new DateTime(4501, 1, 1);

        internal ItemState(Application app, string messageClass, OlDefaultFolders? homeFolder, Func<string, object> derivedProperties = null)
        {
            App = app;
            MessageClass = messageClass;
            HomeFolder = homeFolder;
            EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
            CreationTime = LastModificationTime = DateTime.Now;
            UserProperties = new UserProperties();
            PropertyAccessor = new PropertyAccessor(derivedProperties);
        }

        internal readonly Application App;
        /// <summary>The folder a new item of this kind is saved into (none for mails: they go to Sent Items when sent).</summary>
        internal readonly OlDefaultFolders? HomeFolder;
        internal Folder Folder;
        internal bool Deleted;
        internal string EntryID;
        internal string MessageClass;
        internal DateTime CreationTime;
        internal DateTime LastModificationTime;
        internal readonly UserProperties UserProperties;
        internal readonly PropertyAccessor PropertyAccessor;
        private readonly Dictionary<string, string> text = new Dictionary<string, string>();

        /// <summary>A text field of the item by its name; as in Outlook, an unset text field is "" (never null).</summary>
        internal string Get([CallerMemberName] string field = null)
        {
            lock (text) return text.TryGetValue(field, out string value) ? value : "";
        }

        internal void Set(string value, [CallerMemberName] string field = null)
        {
            lock (text) text[field] = value ?? "";
        }

        internal static ItemState Of(object item)
        {
            if (item is IOutlookItem outlookItem) return outlookItem.State;
            throw new ArgumentException("Not an Outlook item: " + (item == null ? "null" : item.GetType().FullName));
        }

        private void CheckNotDeleted()
        {
            if (Deleted) throw new COMException("The item has been moved or deleted.");
        }

        /// <summary>Stamps the change; a new item of a kind with a home folder enters that folder.</summary>
        internal void Save(object item)
        {
            CheckNotDeleted();
            LastModificationTime = DateTime.Now;
            if (Folder == null && HomeFolder.HasValue)
                App.Session.Store.Folder(HomeFolder.Value).Add(item);
        }

        internal void Delete(object item)
        {
            CheckNotDeleted();
            Folder?.Remove(item);
            Deleted = true;
        }

        internal object Move(object item, MAPIFolder destination)
        {
            CheckNotDeleted();
            if (!(destination is Folder target))
                throw new ArgumentException("Not a folder of this mailbox.", nameof(destination));
            Folder?.Remove(item);
            LastModificationTime = DateTime.Now;
            target.Add(item);
            return item;
        }
    }
}
