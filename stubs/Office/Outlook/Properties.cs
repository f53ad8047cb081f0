// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): properties of an item beyond its
// fields. PropertyAccessor reads and writes MAPI properties by name (those set on it, and those its owner derives
// from its fields, e.g. PR_SMTP_ADDRESS of an address); UserProperties are the item's named user fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public class PropertyAccessor
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Func<string, object> derived;

        /// <param name="derived">gives the value of a property derived from the owner's fields, or null if it has none</param>
        internal PropertyAccessor(Func<string, object> derived)
        {
            this.derived = derived;
        }

        /// <summary>The property's value; throws if the item has no such property.</summary>
        public dynamic GetProperty(string SchemaName)
        {
            if (TryGet(SchemaName, out object value)) return value;
            throw new COMException("The property \"" + SchemaName + "\" is unknown or cannot be found.");
        }

        public void SetProperty(string SchemaName, object Value)
        {
            lock (values) values[SchemaName] = Value;
        }

        internal bool TryGet(string name, out object value)
        {
            lock (values)
                if (values.TryGetValue(name, out value)) return true;
            value = derived?.Invoke(name);
            return value != null;
        }
    }

    /// <summary>The user fields of an item; 1-based.</summary>
    public class UserProperties : IEnumerable
    {
        private readonly List<UserProperty> list = new List<UserProperty>();

        internal UserProperties() { }

        public int Count
        {
            get { lock (list) return list.Count; }
        }

        public UserProperty this[int Index]
        {
            get
            {
                lock (list)
                {
                    if (Index < 1 || Index > list.Count)
                        throw new IndexOutOfRangeException("Array index out of bounds.");
                    return list[Index - 1];
                }
            }
        }

        /// <summary>Adds a user field; if the item has one of that name already, that one is returned.</summary>
        public UserProperty Add(string Name, OlUserPropertyType Type, object AddToFolderFields = null, object DisplayFormat = null)
        {
            lock (list)
            {
                UserProperty existing = Find(Name);
                if (existing != null) return existing;
                var property = new UserProperty(Name);
                list.Add(property);
                return property;
            }
        }

        /// <summary>The user field of that name, or null.</summary>
        public UserProperty Find(string Name, object Custom = null)
        {
            lock (list)
                return list.Find(p => string.Equals(p.Name, Name, StringComparison.OrdinalIgnoreCase));
        }

        public void Remove(int Index)
        {
            lock (list)
            {
                if (Index < 1 || Index > list.Count)
                    throw new IndexOutOfRangeException("Array index out of bounds.");
                list.RemoveAt(Index - 1);
            }
        }

        public IEnumerator GetEnumerator()
        {
            lock (list) return list.ToArray().GetEnumerator();
        }
    }

    public class UserProperty
    {
        internal UserProperty(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public object Value { get; set; }
    }

    /// <summary>The files attached to a mail.</summary>
    public class Attachments : IEnumerable
    {
        internal readonly List<Attachment> List = new List<Attachment>();

        internal Attachments() { }

        public int Count => List.Count;

        public IEnumerator GetEnumerator() => List.ToArray().GetEnumerator();
    }

    public class Attachment
    {
        internal Attachment(string fileName, byte[] content, OlAttachmentType type)
        {
            FileName = fileName;
            Content = content;
            Type = type;
            PropertyAccessor = new PropertyAccessor(name =>
                name.Equals("PR_ATTACH_METHOD", StringComparison.OrdinalIgnoreCase) ||
                name.Equals("http://schemas.microsoft.com/mapi/proptag/0x37050003", StringComparison.OrdinalIgnoreCase)
                    ? (object)(int)Type : null);
        }

        internal string FileName { get; }
        internal byte[] Content { get; }

        public OlAttachmentType Type { get; }

        /// <summary>Answers PR_ATTACH_METHOD (by that name or its proptag) with the attachment's type number.</summary>
        public PropertyAccessor PropertyAccessor { get; }
    }
}
