// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): the Outlook application over one
// in-memory mailbox, loaded from a JSON file (Application.LoadMailbox; format in MailboxLoader.cs).
// It holds the session (NameSpace), the main window (Explorer, with the selected items) and the open item window
// (Inspector). It raises ItemSend when a mail is sent (MailItem.Send) and hands new items to the folders
// (Receive), whose Items raise ItemAdd.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>Handler of Application.ItemSend; setting Cancel stops the send.</summary>
    public delegate void ItemSendEventHandler(object Item, ref bool Cancel);

    public class Application
    {
        private readonly Explorer explorer;
        private Inspector inspector;

        internal Application(string version, string storeName)
        {
            Version = version;
            Session = new NameSpace(this, storeName);
            explorer = new Explorer();
            Incoming = new List<object>();
        }

        /// <summary>Raised before a mail is sent, with the mail; a handler may cancel the send.</summary>
        public event ItemSendEventHandler ItemSend;

        public string Version { get; }

        public NameSpace Session { get; }

        /// <summary>The session; "MAPI" is the only namespace Outlook has.</summary>
        public NameSpace GetNamespace(string Type)
        {
            if (!string.Equals(Type, "MAPI", StringComparison.OrdinalIgnoreCase))
                throw new COMException("Outlook has no namespace '" + Type + "'.");
            return Session;
        }

        public Explorer ActiveExplorer() => explorer;

        /// <summary>The window of the item opened last (by Display), or null if none is open.</summary>
        public Inspector ActiveInspector() => inspector;

        /// <summary>A new item of the given type, in no folder until it is saved (mails: until sent).</summary>
        public object CreateItem(OlItemType ItemType)
        {
            switch (ItemType)
            {
                case OlItemType.olMailItem: return new MailItem(this);
                case OlItemType.olAppointmentItem: return new AppointmentItem(this);
                case OlItemType.olContactItem: return new ContactItem(this);
                default: throw new ArgumentOutOfRangeException(nameof(ItemType));
            }
        }

        // ---- Host side ----

        /// <summary>Host: loads the mailbox in the JSON file at path and returns its Outlook.</summary>
        public static Application LoadMailbox(string path) => MailboxLoader.Load(path);

        /// <summary>Host: the items that have not arrived yet (the file's "incoming" list), in order. Receive delivers one.</summary>
        public List<object> Incoming { get; }

        /// <summary>Host: delivers an item that arrives from outside (a mail to the Inbox, a meeting to the Calendar,
        /// a contact to Contacts, a task to Tasks). The folder's Items raise ItemAdd.</summary>
        public void Receive(object item)
        {
            ItemState state = ItemState.Of(item);
            if (state.Folder != null)
                throw new InvalidOperationException("The item is already in the folder '" + state.Folder.Name + "'.");
            if (state.Deleted)
                throw new InvalidOperationException("The item has been deleted.");
            Incoming.Remove(item);
            Session.Store.Folder(state.HomeFolder ?? OlDefaultFolders.olFolderInbox).Add(item);
        }

        // ---- Inside the stand-in ----

        internal void Open(object item) => inspector = new Inspector(item);

        /// <summary>Raises ItemSend; returns true if a handler cancelled the send.</summary>
        internal bool RaiseItemSend(object item)
        {
            bool cancel = false;
            ItemSend?.Invoke(item, ref cancel);
            return cancel;
        }
    }

    /// <summary>The MAPI session: the user's accounts, the store and its default folders, and name resolution.</summary>
    public class NameSpace
    {
        private readonly Application app;

        internal NameSpace(Application app, string storeName)
        {
            this.app = app;
            Store = new Store(storeName);
            Stores = new Stores(Store);
            Accounts = new Accounts();
        }

        internal Store Store { get; }

        public Accounts Accounts { get; }

        public Stores Stores { get; }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => Store.Folder(FolderType);

        /// <summary>A recipient for a name or address, resolved against the accounts, the contacts and the people
        /// the mailbox's mails come from and go to.</summary>
        public Recipient CreateRecipient(string RecipientName) => new Recipient(null, AddressBook.Resolve(app, RecipientName), RecipientName);
    }

    /// <summary>The main window: its toolbars and the items selected in it.</summary>
    public class Explorer
    {
        private readonly List<object> selected = new List<object>();

        internal Explorer()
        {
            CommandBars = new Microsoft.Office.Core.CommandBars("Standard");
        }

        public Microsoft.Office.Core.CommandBars CommandBars { get; }

        /// <summary>The selected items still in the mailbox, in the order they were selected.</summary>
        public Selection Selection
        {
            get
            {
                lock (selected)
                    return new Selection(selected.FindAll(item => !ItemState.Of(item).Deleted));
            }
        }

        /// <summary>Host: makes these items the selection (none: nothing selected).</summary>
        public void SetSelection(params object[] items)
        {
            foreach (object item in items)
                ItemState.Of(item); // only Outlook items can be selected
            lock (selected)
            {
                selected.Clear();
                selected.AddRange(items);
            }
        }
    }

    /// <summary>The window of one open item.</summary>
    public class Inspector
    {
        internal Inspector(object item)
        {
            CurrentItem = item;
        }

        public object CurrentItem { get; }
    }

    /// <summary>The items selected in the Explorer when it was asked; 1-based.</summary>
    public class Selection : System.Collections.IEnumerable
    {
        private readonly List<object> items;

        internal Selection(List<object> items)
        {
            this.items = items;
        }

        public int Count => items.Count;

        public object this[int Index]
        {
            get
            {
                if (Index < 1 || Index > items.Count)
                    throw new IndexOutOfRangeException("Array index out of bounds.");
                return items[Index - 1];
            }
        }

        public System.Collections.IEnumerator GetEnumerator() => items.ToArray().GetEnumerator();
    }
}
