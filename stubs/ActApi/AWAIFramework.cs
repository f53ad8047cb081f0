// Stand-in for Act! CRM's client API (AWAI.Framework / KAPI): AWAIFramework, the Act! client the add-in (ApiHelper) and
// the plug-in use. It opens the JSON database file named by the URL (see Store.cs), logs in only with a user, password
// and database the file holds, and reads, filters, pages, creates and updates contacts, companies, groups,
// opportunities, histories (with attachments) and activities in that file.
using System;
using System.Collections.Generic;
using System.Linq;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.Companies;
using AWAI.Framework.Classes.Groups;
using AWAI.Framework.Classes.HistoryType;
using AWAI.Framework.Classes.Opportunities;
using AWAI.Framework.Classes.PickLists;
using AWAI.Framework.Classes.Products;
using AWAI.Framework.Filtering;

namespace AWAI.Framework
{
    public class AWAIFramework
    {
        readonly Store store;

        public AWAIFramework(string url, string database, string user, string password)
        {
            store = new Store(url, database, user, password);
        }

        internal AWAIFramework(Store store) { this.store = store; }

        // ---- session ----

        public bool IsLoggedIn => store.IsLoggedIn;

        /// <summary>Logs in with the user, password and database given to the constructor.</summary>
        public bool LogIn() => store.LogIn();

        /// <summary>Same as <see cref="LogIn()"/>; the arguments are not needed by this database.</summary>
        public bool Login(string session, int timeout) => store.LogIn();

        public void Close() => store.LogOut();

        /// <summary>The logged-in user's id, which is the id of the user's own contact record.</summary>
        public Guid CurrentUserID => store.Read(db => store.CurrentUser.ID);

        /// <summary>Records per page for the paged calls (≤ 0: no paging).</summary>
        public int RecordsPerPage { get; set; } = 25;

        /// <summary>Same as <see cref="RecordsPerPage"/>.</summary>
        public int PagingSize { get => RecordsPerPage; set => RecordsPerPage = value; }

        /// <summary>The contact fields the caller needs; records always come whole from this database.</summary>
        public List<FieldSelection> ContactFieldsToSelect { get; set; }

        // ---- fields ----

        public List<Field> GetFields() => store.Read(db => db.Fields.ToList());

        public List<Field> GetFields(string recordType) => store.Read(db => db.Fields.Where(f => f.RecordType == recordType).ToList());

        /// <summary>Creates a custom field.</summary>
        public Field AddField(Field field, string recordType)
        {
            return store.Write(db =>
            {
                field.Name = field.Name ?? field.ColumnName ?? field.DisplayName;
                if (string.IsNullOrEmpty(field.Name)) throw new ArgumentException("The new field has no name.");
                if (db.Fields.Any(f => f.RecordType == recordType && string.Equals(f.Name, field.Name, StringComparison.OrdinalIgnoreCase)))
                    throw new InvalidOperationException("Field already exists: " + field.Name);
                field.DisplayName = field.DisplayName ?? field.Name;
                field.AliasName = field.AliasName ?? field.Name;
                field.ColumnName = field.ColumnName ?? field.Name.ToUpperInvariant();
                field.Type = field.Type ?? FieldType.Character;
                field.RecordType = recordType;
                field.IsCustom = true;
                db.Fields.Add(field);
                return field;
            });
        }

        public object GetFieldValue(Contact contact, Field field) => GetFieldValue(contact, field.Name);

        public object GetFieldValue(Contact contact, string fieldName) => Store.GetValue(contact, fieldName);

        /// <summary>Sets a field on the contact object; <see cref="UpdateContact"/> stores it.</summary>
        public void SetFieldValue(Contact contact, Field field, object value) => Store.SetValue(contact, field.Name, Store.ConvertValue(field.Type, value));

        public object ConvertValue(string fieldType, object value) => Store.ConvertValue(fieldType, value);

        // ---- contacts ----

        List<Contact> Contacts(Database db, List<FilterCriteria> criteria) =>
            db.Contacts.Where(c => FilterEvaluator.Matches(criteria, f => Store.FieldValue(db, RecordType.Contact, c, f.FieldName))).ToList();

        /// <summary>One page of all contacts, after skipping <paramref name="skip"/> records.</summary>
        public List<Contact> GetContacts(int skip) => store.Read(db => Store.Page(db.Contacts, skip, RecordsPerPage));

        /// <summary>All contacts matching the criteria.</summary>
        public List<Contact> GetContacts(List<FilterCriteria> criteria) => store.Read(db => Contacts(db, criteria));

        public List<Contact> GetContacts(List<FilterCriteria> criteria, int skip) => store.Read(db => Store.Page(Contacts(db, criteria), skip, RecordsPerPage));

        public Contact GetContactByID(Guid id) => store.Read(db => db.Contacts.FirstOrDefault(c => c.ID == id));

        public List<Contact> GetContactsForGroup(Guid groupId) => store.Read(db => Members(db, groupId));

        public List<Contact> GetContactsForGroup(Guid groupId, int skip) => store.Read(db => Store.Page(Members(db, groupId), skip, RecordsPerPage));

        static List<Contact> Members(Database db, Guid groupId) =>
            db.GroupMembers.TryGetValue(groupId, out var ids) ? db.Contacts.Where(c => ids.Contains(c.ID)).ToList() : new List<Contact>();

        public Contact CreateContact(Contact contact)
        {
            return store.Write(db =>
            {
                if (contact.ID == Guid.Empty) contact.ID = Guid.NewGuid();
                contact.RecordManager = contact.RecordManager ?? store.CurrentUser.ID;
                contact.Created = contact.Edited = DateTimeOffset.Now;
                Names(contact);
                db.Contacts.Add(contact);
                return contact;
            });
        }

        public Contact UpdateContact(Guid id, Contact contact)
        {
            return store.Write(db =>
            {
                int i = db.Contacts.FindIndex(c => c.ID == id);
                if (i < 0) throw new KeyNotFoundException("No contact with id " + id);
                contact.ID = id;
                contact.Created = db.Contacts[i].Created;
                contact.RecordManager = contact.RecordManager ?? db.Contacts[i].RecordManager;
                contact.Edited = DateTimeOffset.Now;
                Names(contact);
                db.Contacts[i] = contact;
                return contact;
            });
        }

        /// <summary>Keeps full name and first/last name in step, as Act! does.</summary>
        static void Names(Contact c)
        {
            if (string.IsNullOrWhiteSpace(c.FullName)) c.FullName = ((c.FirstName ?? "") + " " + (c.LastName ?? "")).Trim();
            else if (string.IsNullOrEmpty(c.FirstName) && string.IsNullOrEmpty(c.LastName))
            {
                var parts = c.FullName.Trim().Split(new[] { ' ' }, 2);
                c.FirstName = parts[0];
                c.LastName = parts.Length > 1 ? parts[1] : null;
            }
        }

        // ---- companies, groups, opportunities ----

        List<T> Find<T>(Database db, IEnumerable<T> items, string recordType, List<FilterCriteria> criteria) =>
            items.Where(x => FilterEvaluator.Matches(criteria, f => Store.FieldValue(db, recordType, x, f.FieldName))).ToList();

        public List<Company> GetCompanies(int skip) => store.Read(db => Store.Page(db.Companies, skip, RecordsPerPage));

        public List<Company> GetCompanies(List<FilterCriteria> criteria, int skip) =>
            store.Read(db => Store.Page(Find(db, db.Companies, RecordType.Company, criteria), skip, RecordsPerPage));

        public Company CreateCompany(Company company)
        {
            return store.Write(db =>
            {
                if (company.ID == Guid.Empty) company.ID = Guid.NewGuid();
                company.Created = company.Edited = DateTimeOffset.Now;
                db.Companies.Add(company);
                return company;
            });
        }

        public List<Group> GetGroups() => store.Read(db => db.Groups.ToList());

        public List<Group> GetGroups(int skip) => store.Read(db => Store.Page(db.Groups, skip, RecordsPerPage));

        public List<Group> GetGroups(List<FilterCriteria> criteria) => store.Read(db => Find(db, db.Groups, RecordType.Group, criteria));

        public List<Group> GetGroups(List<FilterCriteria> criteria, int skip) =>
            store.Read(db => Store.Page(Find(db, db.Groups, RecordType.Group, criteria), skip, RecordsPerPage));

        public List<Opportunity> GetOpportunities(int skip) => store.Read(db => Store.Page(db.Opportunities, skip, RecordsPerPage));

        public List<Opportunity> GetOpportunities(List<FilterCriteria> criteria, int skip) =>
            store.Read(db => Store.Page(Find(db, db.Opportunities, RecordType.Opportunity, criteria), skip, RecordsPerPage));

        public Opportunity CreateOpportunity(Opportunity opportunity)
        {
            return store.Write(db =>
            {
                if (opportunity.Stage != null && !db.Processes.SelectMany(p => p.Stages).Any(s => s.Id == opportunity.Stage.Id))
                    throw new ArgumentException("Unknown opportunity stage: " + opportunity.Stage.Name);
                foreach (var link in opportunity.Contacts ?? new List<ContactLink>())
                    if (!db.Contacts.Any(c => c.ID == link.ID)) throw new ArgumentException("Unknown contact: " + link.ID);
                if (opportunity.ID == Guid.Empty) opportunity.ID = Guid.NewGuid();
                opportunity.Created = opportunity.Edited = DateTimeOffset.Now;
                db.Opportunities.Add(opportunity);
                return opportunity;
            });
        }

        public Product CreateOpportunityProduct(Guid opportunityId, Product product)
        {
            return store.Write(db =>
            {
                if (!db.Opportunities.Any(o => o.ID == opportunityId)) throw new ArgumentException("Unknown opportunity: " + opportunityId);
                if (product.ID == Guid.Empty) product.ID = db.Products.FirstOrDefault(p => p.Name == product.Name)?.ID ?? Guid.Empty;
                db.OpportunityProducts.Add(new OpportunityProduct { OpportunityID = opportunityId, Product = product });
                return product;
            });
        }

        public List<Product> GetProducts() => store.Read(db => db.Products.ToList());

        public List<Process> GetProcesses() => store.Read(db => db.Processes.ToList());

        public List<Stage> GetStagesForProcess(Guid processId) =>
            store.Read(db => db.Processes.FirstOrDefault(p => p.Id == processId)?.Stages ?? new List<Stage>());

        // ---- users ----

        public List<User> GetUsers() => store.Read(db => db.Users.Select(u => u.ToUser()).ToList());

        // ---- histories ----

        public List<HistoryType> GetHistoryTypes() => store.Read(db => db.HistoryTypes.ToList());

        public HistoryType GetHistoryTypeById(SystemHistoryType type) =>
            store.Read(db => db.SystemHistoryTypes.TryGetValue(type.ToString(), out var n) ? db.HistoryTypes.FirstOrDefault(h => h.Number == n) : null);

        /// <summary>A history type by name; a custom name that does not exist yet is created.</summary>
        public HistoryType GetHistoryTypeByName(string name)
        {
            var found = store.Read(db => db.HistoryTypes.FirstOrDefault(h => string.Equals(h.Name, name, StringComparison.OrdinalIgnoreCase)));
            return found ?? store.Write(db =>
            {
                var created = new HistoryType { ID = Guid.NewGuid(), Number = db.HistoryTypes.Select(h => h.Number).DefaultIfEmpty(0).Max() + 1, Name = name };
                db.HistoryTypes.Add(created);
                return created;
            });
        }

        public History CreateHistory(History history, HistoryFormat format)
        {
            return store.Write(db =>
            {
                if (!db.HistoryTypes.Any(h => h.ID == history.HistoryTypeID)) throw new ArgumentException("Unknown history type: " + history.HistoryTypeID);
                if (history.ID == Guid.Empty) history.ID = Guid.NewGuid();
                if (history.CreateUserID == Guid.Empty) history.CreateUserID = store.CurrentUser.ID;
                if (history.ManageUserID == Guid.Empty) history.ManageUserID = store.CurrentUser.ID;
                history.Format = format;
                history.Edited = DateTimeOffset.Now;
                db.Histories.Add(history);
                return history;
            });
        }

        /// <summary>Stores a file's bytes as an attachment of the history.</summary>
        public void CreateAttachmentForHistory(Guid historyId, byte[] data, string fileName)
        {
            store.Write(db =>
            {
                if (!db.Histories.Any(h => h.ID == historyId)) throw new ArgumentException("Unknown history: " + historyId);
                db.Attachments.Add(new Attachment { HistoryID = historyId, FileName = fileName, Data = data });
                return 0;
            });
        }

        /// <summary>The histories linked to the contact, newest first; private ones only for their owner.</summary>
        public List<History> GetHistoriesForContact(Guid contactId) => store.Read(db =>
            db.Histories.Where(h => h.Contacts != null && h.Contacts.Any(c => c.ID == contactId)
                                    && (!h.IsPrivate || h.ManageUserID == store.CurrentUser.ID))
              .OrderByDescending(h => h.StartTime).ToList());

        // ---- activities ----

        public List<ActivityType> GetActivityTypes() => store.Read(db => db.ActivityTypes.ToList());

        public List<PickListItem> GetActivityRegardingTypes(string activityType) => store.Read(db =>
            db.RegardingTypes.Where(kv => string.Equals(kv.Key, activityType, StringComparison.OrdinalIgnoreCase))
              .SelectMany(kv => kv.Value).Select(v => new PickListItem { Value = v }).ToList());

        public Activity GetActivityByID(Guid id) => store.Read(db => Named(db, db.Activities.FirstOrDefault(a => a.ID == id)));

        /// <summary>Creates the activity, or replaces it when one with its id exists.</summary>
        public Activity CreateActivity(Activity activity)
        {
            return store.Write(db =>
            {
                if (!db.ActivityTypes.Any(t => t.ID == activity.ActivityTypeId)) throw new ArgumentException("Unknown activity type: " + activity.ActivityTypeId);
                int i = activity.ID == Guid.Empty ? -1 : db.Activities.FindIndex(a => a.ID == activity.ID);
                if (activity.ID == Guid.Empty) activity.ID = Guid.NewGuid();
                if (activity.CreateUserID == Guid.Empty) activity.CreateUserID = store.CurrentUser.ID;
                if (activity.ManageUserID == Guid.Empty) activity.ManageUserID = store.CurrentUser.ID;
                if (activity.ScheduledForUserID == Guid.Empty) activity.ScheduledForUserID = i >= 0 ? db.Activities[i].ScheduledForUserID : store.CurrentUser.ID;
                activity.Edited = DateTimeOffset.Now;
                if (i >= 0) db.Activities[i] = activity; else db.Activities.Add(activity);
                return activity;
            });
        }

        /// <summary>Schedules the activity for another user.</summary>
        public void UpdateActivityOrganizer(Guid activityId, Guid userId)
        {
            store.Write(db =>
            {
                var a = db.Activities.FirstOrDefault(x => x.ID == activityId) ?? throw new ArgumentException("Unknown activity: " + activityId);
                if (!db.Users.Any(u => u.ID == userId)) throw new ArgumentException("Unknown user: " + userId);
                a.ScheduledForUserID = a.ManageUserID = userId;
                a.Edited = DateTimeOffset.Now;
                return 0;
            });
        }

        /// <summary>The user's uncleared activities that start at or after <paramref name="from"/>, earliest first.</summary>
        public List<Activity> GetActivitiesScheduledForUserFirstUncleared(Guid userId, DateTime from) => store.Read(db =>
            db.Activities.Where(a => a.ScheduledForUserID == userId && !a.IsCleared && a.StartTime >= new DateTimeOffset(from.ToUniversalTime(), TimeSpan.Zero))
              .OrderBy(a => a.StartTime).Select(a => Named(db, a)).ToList());

        /// <summary>Gives the contact links of an activity their contacts' names.</summary>
        static Activity Named(Database db, Activity a)
        {
            foreach (var link in a?.Contacts ?? new List<ContactLink>())
                link.Name = db.Contacts.FirstOrDefault(c => c.ID == link.ID)?.FullName;
            return a;
        }
    }
}
