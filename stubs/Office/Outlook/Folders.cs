// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): the store, its folders and their items.
// The store's root folder holds Inbox, Sent Items, Calendar, Contacts and Tasks. Folder.Items is a live view of a
// folder (each call a new view with its own sort order); Restrict gives a fixed list of the matching items.
// A folder's Items raise ItemAdd whenever an item enters the folder: received, sent (Sent Items), moved there, or
// saved there for the first time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>Handler of Items.ItemAdd, given the item that entered the folder.</summary>
    public delegate void ItemAddEventHandler(object Item);

    public interface MAPIFolder
    {
        string Name { get; }
        Items Items { get; }
        Folders Folders { get; }
    }

    public class Folder : MAPIFolder
    {
        private readonly List<object> contents = new List<object>();
        private ItemAddEventHandler itemAdd;

        internal Folder(string name)
        {
            Name = name;
            Folders = new Folders();
        }

        public string Name { get; }

        public Items Items => new Items(this);

        public Folders Folders { get; }

        internal event ItemAddEventHandler ItemAdd
        {
            add { lock (contents) itemAdd += value; }
            remove { lock (contents) itemAdd -= value; }
        }

        internal object[] Snapshot()
        {
            lock (contents) return contents.ToArray();
        }

        /// <summary>Puts the item into this folder and raises ItemAdd.</summary>
        internal void Add(object item)
        {
            ItemState state = ItemState.Of(item);
            ItemAddEventHandler handlers;
            lock (contents)
            {
                contents.Add(item);
                state.Folder = this;
                handlers = itemAdd;
            }
            handlers?.Invoke(item);
        }

        /// <summary>Puts an item of the loaded mailbox into this folder (no event).</summary>
        internal void Load(object item)
        {
            lock (contents)
            {
                contents.Add(item);
                ItemState.Of(item).Folder = this;
            }
        }

        internal void Remove(object item)
        {
            lock (contents)
            {
                contents.Remove(item);
                ItemState.Of(item).Folder = null;
            }
        }
    }

    /// <summary>The subfolders of a folder.</summary>
    public class Folders : IEnumerable
    {
        internal readonly List<Folder> List = new List<Folder>();

        public MAPIFolder this[string Name]
        {
            get
            {
                Folder found = List.Find(f => string.Equals(f.Name, Name, StringComparison.OrdinalIgnoreCase));
                if (found == null)
                    throw new COMException("The folder '" + Name + "' does not exist.");
                return found;
            }
        }

        /// <summary>Creates a subfolder with the given name.</summary>
        public MAPIFolder Add(string Name, object Type = null)
        {
            var folder = new Folder(Name);
            List.Add(folder);
            return folder;
        }

        public IEnumerator GetEnumerator() => List.ToArray().GetEnumerator();
    }

    /// <summary>The mailbox's one store.</summary>
    public class Store
    {
        private readonly Folder root;
        private readonly Dictionary<OlDefaultFolders, Folder> defaults = new Dictionary<OlDefaultFolders, Folder>();

        internal Store(string name)
        {
            root = new Folder(name);
            Add(OlDefaultFolders.olFolderInbox, "Inbox");
            Add(OlDefaultFolders.olFolderSentMail, "Sent Items");
            Add(OlDefaultFolders.olFolderCalendar, "Calendar");
            Add(OlDefaultFolders.olFolderContacts, "Contacts");
            Add(OlDefaultFolders.olFolderTasks, "Tasks");
        }

        private void Add(OlDefaultFolders kind, string name)
        {
            var folder = new Folder(name);
            root.Folders.List.Add(folder);
            defaults[kind] = folder;
        }

        internal Folder Folder(OlDefaultFolders kind) => defaults[kind];

        internal IEnumerable<Folder> DefaultFolders => defaults.Values;

        public MAPIFolder GetRootFolder() => root;
    }

    public class Stores : IEnumerable
    {
        private readonly Store store;

        internal Stores(Store store)
        {
            this.store = store;
        }

        public IEnumerator GetEnumerator() => new[] { store }.GetEnumerator();
    }

    /// <summary>Items of a folder (live, in the folder's order or the order Sort set) or the fixed result of a
    /// Restrict; 1-based. Recurring appointments are one item each: IncludeRecurrences is kept but expands nothing.</summary>
    public class Items : IEnumerable
    {
        private readonly Folder folder;
        private readonly object[] fixedItems;
        private string sortField;
        private bool sortDescending;

        internal Items(Folder folder)
        {
            this.folder = folder;
        }

        private Items(object[] items)
        {
            fixedItems = items;
        }

        /// <summary>Raised when an item enters the folder (never for the result of a Restrict).</summary>
        public event ItemAddEventHandler ItemAdd
        {
            add { if (folder != null) folder.ItemAdd += value; }
            remove { if (folder != null) folder.ItemAdd -= value; }
        }

        public bool IncludeRecurrences { get; set; }

        public int Count => Current().Count;

        /// <summary>The item at a 1-based position.</summary>
        public dynamic this[int Index]
        {
            get
            {
                List<object> items = Current();
                if (Index < 1 || Index > items.Count)
                    throw new IndexOutOfRangeException("Array index out of bounds.");
                return items[Index - 1];
            }
        }

        /// <summary>Orders the items by a field, e.g. "[Start]"; Descending true reverses the order.</summary>
        public void Sort(string Property, object Descending = null)
        {
            sortField = ItemFilter.FieldName(Property);
            sortDescending = Descending is bool d && d;
        }

        /// <summary>The items that meet a filter, e.g. "[Start] >= '1/2/2025 9:00 AM' AND [End] &lt;= '...'",
        /// "[AWAI_SYNC_ID] = 'x'" (a user property) or "@SQL=\"schema name\" LIKE '%x%'".</summary>
        public Items Restrict(string Filter)
        {
            Func<object, bool> test = ItemFilter.Parse(Filter);
            return new Items(Current().Where(test).ToArray()) { sortField = sortField, sortDescending = sortDescending };
        }

        /// <summary>The first item that meets a filter (as Restrict), or null.</summary>
        public object Find(string Filter)
        {
            Func<object, bool> test = ItemFilter.Parse(Filter);
            return Current().FirstOrDefault(test);
        }

        public IEnumerator GetEnumerator() => Current().GetEnumerator();

        private List<object> Current()
        {
            List<object> items = (folder != null ? folder.Snapshot() : fixedItems)
                .Where(item => !ItemState.Of(item).Deleted).ToList();
            if (sortField != null)
            {
                List<object> sorted = items.OrderBy(item => ItemFilter.Value(item, sortField), ItemFilter.Comparer).ToList();
                if (sortDescending) sorted.Reverse();
                items = sorted;
            }
            return items;
        }
    }
}
