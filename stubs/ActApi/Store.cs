// Stand-in for Act! CRM's client API (AWAI.Framework / KAPI): the Act! database itself. It is one JSON file on this
// machine (see sample-database.json), opened from the API URL the program's configuration holds: a local path or a
// file:// URL (a folder means "<folder>/<database name>.json"). Every call reads the file and every change writes it
// back, so a second framework instance, a second run or a test sees the changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.Companies;
using AWAI.Framework.Classes.Groups;
using AWAI.Framework.Classes.HistoryType;
using AWAI.Framework.Classes.Opportunities;
using AWAI.Framework.Classes.Products;
using Newtonsoft.Json;

namespace AWAI.Framework
{
    /// <summary>The content of the database file.</summary>
    internal class Database
    {
        [JsonProperty("_comment")] public string Comment;
        public string DatabaseName;
        public List<UserRecord> Users = new List<UserRecord>();
        public List<Field> Fields = new List<Field>();
        public List<Contact> Contacts = new List<Contact>();
        public List<Company> Companies = new List<Company>();
        public List<Group> Groups = new List<Group>();
        /// <summary>Group id → ids of the member contacts.</summary>
        public Dictionary<Guid, List<Guid>> GroupMembers = new Dictionary<Guid, List<Guid>>();
        public List<Opportunity> Opportunities = new List<Opportunity>();
        public List<OpportunityProduct> OpportunityProducts = new List<OpportunityProduct>();
        public List<Process> Processes = new List<Process>();
        public List<Product> Products = new List<Product>();
        public List<HistoryType> HistoryTypes = new List<HistoryType>();
        /// <summary>SystemHistoryType name → number of the history type that stands for it.</summary>
        public Dictionary<string, int> SystemHistoryTypes = new Dictionary<string, int>();
        public List<History> Histories = new List<History>();
        public List<Attachment> Attachments = new List<Attachment>();
        public List<ActivityType> ActivityTypes = new List<ActivityType>();
        /// <summary>Activity type name → its "Regarding" pick list.</summary>
        public Dictionary<string, List<string>> RegardingTypes = new Dictionary<string, List<string>>();
        public List<Activity> Activities = new List<Activity>();
    }

    internal class UserRecord
    {
        /// <summary>Id of the user's own contact record ("My Record"); it is also the user's id.</summary>
        public Guid ID;
        public string Username;
        public string Password;
        public string DisplayName;
        public User ToUser() => new User { ID = ID, Username = Username, DisplayName = DisplayName };
    }

    internal class Attachment { public Guid HistoryID; public string FileName; public byte[] Data; }

    internal class OpportunityProduct { public Guid OpportunityID; public Product Product; }

    /// <summary>One open database file, and the session (logged-in user) on it.</summary>
    internal class Store
    {
        static readonly object Gate = new object();
        static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            DateParseHandling = DateParseHandling.None,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            NullValueHandling = NullValueHandling.Ignore,
        };

        readonly string url, database, user, password;
        public UserRecord CurrentUser { get; private set; }

        public Store(string url, string database, string user, string password)
        {
            this.url = url; this.database = database; this.user = user; this.password = password;
        }

        /// <summary>The database file named by the URL (checked when it is used, as a connection would be).</summary>
        string FilePath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(url)) throw new ArgumentException("The Act! API URL is empty.");
                string p = url.Trim();
                if (Uri.TryCreate(p, UriKind.Absolute, out var uri))
                {
                    if (!uri.IsFile) throw new NotSupportedException("This Act! database is a file on this machine; the API URL must be a path or a file:// URL: " + url);
                    p = uri.LocalPath;
                }
                return Directory.Exists(p) ? Path.Combine(p, database + ".json") : p;
            }
        }

        /// <summary>Checks user, password and database against the file.</summary>
        public bool LogIn()
        {
            CurrentUser = null;
            var db = Load();
            if (!string.Equals(db.DatabaseName, database, StringComparison.OrdinalIgnoreCase)) return false;
            CurrentUser = db.Users.FirstOrDefault(u => string.Equals(u.Username, user, StringComparison.OrdinalIgnoreCase) && u.Password == password);
            return CurrentUser != null;
        }

        public void LogOut() => CurrentUser = null;

        public bool IsLoggedIn => CurrentUser != null;

        public T Read<T>(Func<Database, T> read)
        {
            lock (Gate) { return read(LoadChecked()); }
        }

        public T Write<T>(Func<Database, T> change)
        {
            lock (Gate)
            {
                var db = LoadChecked();
                var result = change(db);
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(db, Json));
                return result;
            }
        }

        Database LoadChecked()
        {
            if (!IsLoggedIn) throw new UnauthorizedAccessException("Not logged in to the Act! database.");
            return Load();
        }

        Database Load()
        {
            var path = FilePath;
            if (!File.Exists(path)) throw new FileNotFoundException("Act! database file not found: " + path, path);
            lock (Gate) return JsonConvert.DeserializeObject<Database>(File.ReadAllText(path), Json);
        }

        // ---- field values by name: a property of the record, a part of one of its addresses
        //      (e.g. "BusinessAddressCity"), else an entry of CustomFields ----

        static PropertyInfo Property(Type t, string name)
        {
            return t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) && p.GetIndexParameters().Length == 0 && p.Name != nameof(RecordBase.CustomFields))
                .OrderBy(p => p.Name == name ? 0 : 1).FirstOrDefault();
        }

        static bool AddressPart(object record, string name, bool create, out Address address, out PropertyInfo part)
        {
            address = null; part = null;
            foreach (var p in record.GetType().GetProperties().Where(x => x.PropertyType == typeof(Address)))
            {
                if (name == null || !name.StartsWith(p.Name, StringComparison.OrdinalIgnoreCase)) continue;
                part = Property(typeof(Address), name.Substring(p.Name.Length));
                if (part == null) continue;
                address = (Address)p.GetValue(record);
                if (address == null && create) p.SetValue(record, address = new Address());
                return true;
            }
            return false;
        }

        public static object GetValue(object record, string name)
        {
            var p = Property(record.GetType(), name);
            if (p != null) return p.GetValue(record);
            if (AddressPart(record, name, false, out var a, out var part)) return a == null ? null : part.GetValue(a);
            if (record is RecordBase r && r.CustomFields != null)
                foreach (var kv in r.CustomFields) if (string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)) return kv.Value;
            return null;
        }

        public static void SetValue(object record, string name, object value)
        {
            var p = Property(record.GetType(), name);
            if (p != null && p.CanWrite) { p.SetValue(record, ConvertTo(value, p.PropertyType)); return; }
            if (AddressPart(record, name, true, out var a, out var part)) { part.SetValue(a, ConvertTo(value, part.PropertyType)); return; }
            if (record is RecordBase r)
            {
                if (r.CustomFields == null) r.CustomFields = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                var key = r.CustomFields.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase)) ?? name;
                r.CustomFields[key] = value;
            }
        }

        static object ConvertTo(object value, Type type)
        {
            var t = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || (value is string e && e.Length == 0 && t != typeof(string))) return null;
            if (t.IsInstanceOfType(value)) return value;
            var s = Convert.ToString(value);
            if (t == typeof(Guid)) return Guid.Parse(s);
            if (t == typeof(DateTimeOffset)) return DateTimeOffset.Parse(s);
            if (t.IsEnum) return Enum.Parse(t, s, true);
            return Convert.ChangeType(value, t);
        }

        /// <summary>The value of a field of a stored record, looking the name up in the field list
        /// (name, alias, display name or column name) when the record has no field of that name.</summary>
        public static object FieldValue(Database db, string recordType, object record, string name)
        {
            if (recordType == RecordType.Contact && string.Equals(name, "LinkToUser", StringComparison.OrdinalIgnoreCase))
                return db.Users.Any(u => u.ID == ((Contact)record).ID);
            var f = FindField(db.Fields, recordType, name);
            return GetValue(record, f?.Name ?? name);
        }

        public static Field FindField(IEnumerable<Field> fields, string recordType, string name)
        {
            var own = fields.Where(f => f.RecordType == recordType).ToList();
            bool Is(string s) => string.Equals(s, name, StringComparison.OrdinalIgnoreCase);
            return own.FirstOrDefault(f => Is(f.Name)) ?? own.FirstOrDefault(f => Is(f.AliasName))
                ?? own.FirstOrDefault(f => Is(f.DisplayName)) ?? own.FirstOrDefault(f => Is(f.ColumnName));
        }

        /// <summary>Converts a value to what a field of the given type holds.</summary>
        public static object ConvertValue(string fieldType, object value)
        {
            if (value == null) return null;
            var s = Convert.ToString(value);
            switch (fieldType)
            {
                case FieldType.YesNo:
                    if (value is bool) return value;
                    return s.Length == 0 ? (object)null : s == "1" || s.Equals("yes", StringComparison.OrdinalIgnoreCase) || bool.TryParse(s, out var b) && b;
                case FieldType.Date:
                case FieldType.DateTime:
                case FieldType.AnnualEvent:
                    if (value is DateTime || value is DateTimeOffset) return value;
                    return s.Length == 0 ? (object)null : DateTime.Parse(s);
                default:
                    return s;
            }
        }

        /// <summary>One page: skip records, take pageSize (all when pageSize ≤ 0).</summary>
        public static List<T> Page<T>(IEnumerable<T> items, int skip, int pageSize)
        {
            var rest = items.Skip(Math.Max(0, skip));
            return (pageSize > 0 ? rest.Take(pageSize) : rest).ToList();
        }
    }
}
