// Stand-in for Act! CRM's client API (AWAI.Framework / KAPI): KAPIFramework, the REST-style ("KAPI") client, and its
// record shapes. It works on the same JSON database file as AWAIFramework (see Store.cs): records come back as
// MutableEntityExtended (a dictionary of field values), fields as DBField, histories in the KAPI.Classes.Histories shape.
// SetUrl("infostores/{n}/records?q=...") sets the query of the next GetContacts call: q=^* lists all contacts,
// q="text" (URL-encoded) those with a field containing the text. RequestHeadersToSend may carry "PageSize" and
// "PageIndex" (the number of records to skip) to fetch one page.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.KAPI;
using KAPI.Classes.Fields;
using KapiHistory = KAPI.Classes.Histories.History;
using KapiHistoryType = KAPI.Classes.Histories.HistoryType;

namespace AWAI.Framework
{
    public class KAPIFramework
    {
        readonly Store store;
        string query;

        public KAPIFramework(string url, string database, string user, string password)
        {
            store = new Store(url, database, user, password);
        }

        /// <summary>Logs in with the user, password and database given to the constructor.</summary>
        public bool Login() => store.LogIn();

        public void Close() => store.LogOut();

        public bool IsLoggedIn => store.IsLoggedIn;

        public Guid CurrentUserID => store.Read(db => store.CurrentUser.ID);

        /// <summary>Page size for the "PageSize" request header.</summary>
        public int PagingSize { get; set; } = 25;

        /// <summary>Same as <see cref="PagingSize"/>.</summary>
        public int RecordsPerPage { get => PagingSize; set => PagingSize = value; }

        /// <summary>Names of the fields to return with each record (null: all).</summary>
        public List<string> FieldsToSelect { get; set; }

        public Dictionary<string, string> RequestHeadersToSend { get; set; }

        public string ApiRequestContentType => "application/json";

        /// <summary>Sets the request of the next GetContacts call, e.g. infostores/1/records?q=%22smith%22.</summary>
        public void SetUrl(string url)
        {
            var m = Regex.Match(url ?? "", @"^/?infostores/(\d+)/records(?:\?q=(.*))?$", RegexOptions.IgnoreCase);
            if (!m.Success) throw new ArgumentException("Unsupported KAPI request: " + url);
            query = Uri.UnescapeDataString(m.Groups[2].Value);
        }

        MutableEntityExtended Entity(Database db, string recordType, object record)
        {
            var fields = db.Fields.Where(f => f.RecordType == recordType).ToList();
            var e = new MutableEntityExtended { ID = ((RecordBase)record).ID, FieldList = fields };
            foreach (var f in fields)
                if (FieldsToSelect == null || FieldsToSelect.Any(n => Store.FindField(fields, recordType, n) == f))
                    e.Fields[f.Name] = Store.FieldValue(db, recordType, record, f.Name);
            return e;
        }

        int Header(string name) =>
            RequestHeadersToSend != null && RequestHeadersToSend.TryGetValue(name, out var v) && int.TryParse(v, out var n) ? n : -1;

        /// <summary>Contacts matching the query set by SetUrl (all when none), one page when the page headers are sent.</summary>
        public List<MutableEntityExtended> GetContacts()
        {
            string q = query;
            query = null;
            return store.Read(db =>
            {
                IEnumerable<Contact> found = db.Contacts;
                string text = string.IsNullOrEmpty(q) || q == "^*" ? null : q.Trim().Trim('"');
                if (!string.IsNullOrEmpty(text))
                    found = found.Where(c => db.Fields.Where(f => f.RecordType == RecordType.Contact).Any(f =>
                        (Convert.ToString(Store.FieldValue(db, RecordType.Contact, c, f.Name)) ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0));
                if (Header("PageSize") > 0 || Header("PageIndex") >= 0)
                    found = Store.Page(found, Math.Max(0, Header("PageIndex")), Header("PageSize") > 0 ? Header("PageSize") : PagingSize);
                return found.Select(c => Entity(db, RecordType.Contact, c)).ToList();
            });
        }

        /// <summary>One page of the contacts in the group of that name.</summary>
        public List<MutableEntityExtended> GetContactsForGroup(string groupName, int skip) => store.Read(db =>
            Store.Page(db.Contacts.Where(c => db.Groups.Any(g => g.Name == groupName && db.GroupMembers.TryGetValue(g.ID, out var ids) && ids.Contains(c.ID))), skip, PagingSize)
                .Select(c => Entity(db, RecordType.Contact, c)).ToList());

        public MutableEntityExtended GetContactById(Guid id) => store.Read(db =>
        {
            var c = db.Contacts.FirstOrDefault(x => x.ID == id);
            return c == null ? null : Entity(db, RecordType.Contact, c);
        });

        public List<MutableEntityExtended> GetGroups() => store.Read(db => db.Groups.Select(g => Entity(db, RecordType.Group, g)).ToList());

        public List<DBField> GetFields(string recordType) =>
            store.Read(db => db.Fields.Where(f => f.RecordType == recordType).Select(DBField.From).ToList());

        /// <summary>Creates a custom field.</summary>
        public DBField AddField(DBField field, string recordType)
        {
            var f = new AWAIFramework(store).AddField(field.ToField(), recordType);
            return DBField.From(f);
        }

        public List<KapiHistoryType> GetHistoryTypes() => store.Read(db => db.HistoryTypes.Select(KapiHistoryType.From).ToList());

        public KapiHistoryType GetHistoryTypeById(int id) =>
            store.Read(db => db.HistoryTypes.Where(h => h.Number == id).Select(KapiHistoryType.From).FirstOrDefault());

        /// <summary>Stores the history, linked to the contacts it names.</summary>
        public void CreateHistory(KapiHistory history)
        {
            var h = new Classes.HistoryType.History
            {
                HistoryTypeID = store.Read(db => db.HistoryTypes.FirstOrDefault(t => t.Number == history.HistoryTypeID)?.ID
                                                 ?? throw new ArgumentException("Unknown history type: " + history.HistoryTypeID)),
                Regarding = history.Regarding,
                Details = history.Details,
                StartTime = history.StartTime,
                EndTime = history.EndTime,
                Contacts = (history.LinkedEntities?.Contacts ?? new HashSet<Guid>()).Select(id => new ContactLink { ID = id }).ToList(),
            };
            new AWAIFramework(store).CreateHistory(h, Classes.HistoryType.HistoryFormat.Text);
        }
    }
}

namespace AWAI.Framework.Classes.KAPI
{
    /// <summary>A record as KAPI returns it: its id and its field values by field name.</summary>
    public class MutableEntityExtended
    {
        public Guid ID { get; set; }
        public Guid KAPI_ID { get => ID; set => ID = value; }
        public IDictionary<string, object> Fields { get; set; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        internal List<Field> FieldList = new List<Field>();

        /// <summary>A field by its name, alias, display name or column name; null when the record has none.</summary>
        public EntityField GetField(string name)
        {
            if (Fields == null) return null;
            var key = Fields.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase))
                      ?? Store.FindField(FieldList, FieldList.FirstOrDefault()?.RecordType, name)?.Name;
            return key != null && Fields.TryGetValue(key, out var v) ? new EntityField { DbValue = v } : null;
        }

        public object GetFieldValue(string name) => GetField(name)?.DbValue;

        public override string ToString() => Convert.ToString(GetFieldValue("FullName") ?? GetFieldValue("Name") ?? ID);
    }

    public class EntityField
    {
        public object DbValue { get; set; }
    }

    /// <summary>Names of contact fields in KAPI records.</summary>
    public static class KapiFields
    {
        public const string FullName = "FullName";
        public const string Company = "Company";
        public const string Email = "EmailAddress";
    }

    public static class KAPICommon
    {
        public const string ENTITY_FIELD_NAME = KapiFields.FullName;
        public const string ENTITY_EMAIL_NAME = KapiFields.Email;
    }
}

namespace AWAI.Framework.Classes.KAPI.Phones
{
    /// <summary>A phone field's value, stored as its JSON.</summary>
    public class PhoneNumber
    {
        public string RawNumber { get; set; }
        public string FormattedNumber { get; set; }
    }
}

namespace KAPI.Classes.Fields
{
    /// <summary>KAPI's field metadata.</summary>
    public class DBField
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string AliasName { get; set; }
        public string ColumnName { get; set; }
        public string Type { get; set; }
        public bool IsActive { get; set; } = true;
        public int Length { get; set; }
        public string FieldType { get => Type; set => Type = value; }
        /// <summary>The key of the field in a record's Fields.</summary>
        public string Alias => Name;
        public string sName => Name;
        public string SelectFieldName => DisplayName;
        public string Entity => DisplayName;
        public string DataSourceName { get => ColumnName; set => ColumnName = value; }
        public override string ToString() => DisplayName;

        internal static DBField From(Field f) => new DBField
        {
            Name = f.Name, DisplayName = f.DisplayName, AliasName = f.AliasName, ColumnName = f.ColumnName, Type = f.Type,
            IsActive = f.IsActive, Length = f.Length,
        };

        internal Field ToField() => new Field
        {
            Name = Name, DisplayName = DisplayName, AliasName = AliasName, ColumnName = ColumnName, Type = Type,
            IsActive = IsActive, Length = Length,
        };
    }
}

namespace KAPI.Classes.Histories
{
    public class HistoryType
    {
        public int HistoryTypeId { get; set; }
        public Guid Id { get; set; }
        public string Name { get; set; }
        public override string ToString() => Name;

        internal static HistoryType From(AWAI.Framework.Classes.HistoryType.HistoryType h) =>
            new HistoryType { HistoryTypeId = h.Number, Id = h.ID, Name = h.Name };
    }

    public class LinkedEntities
    {
        public HashSet<Guid> Contacts { get; set; } = new HashSet<Guid>();
    }

    /// <summary>A history record (KAPI shape).</summary>
    public class History
    {
        public int HistoryTypeID { get; set; }
        public string Regarding { get; set; }
        public string Details { get; set; }
        public DateTimeOffset StartTime { get; set; }
        public DateTimeOffset EndTime { get; set; }
        public LinkedEntities LinkedEntities { get; set; } = new LinkedEntities();
    }
}
