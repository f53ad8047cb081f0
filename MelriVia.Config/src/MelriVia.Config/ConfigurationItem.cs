/*
 * Holds one user's integration settings as a flat object that Newtonsoft.Json serializes through
 * its stored auto-properties. The [JsonIgnore] members are aliases that read, and in some cases
 * write, those same stored properties under other names, so changes made through an alias are
 * saved with the stored value. The constructor gives collections and nested settings non-null
 * starting values. SeedContactMap can then overwrite the contact mapping with a default set.
 */
using Act4Outlook.Shared;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelriVia.Config
{
    public class ConfigurationItem
    {
        public string APFWURL { get; set; }
        public string ServerAddress { get; set; }
        public string DatabaseName { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool MappingSet { get; set; }
        public string OverwriteAction { get; set; }
        /// <summary>
        /// Stored map that FieldMap, MapContactInfo and SeedContactMap all read or replace;
        /// assigning any of them changes what the others return.
        /// </summary>
        public ContactFieldMap ContactMap { get; set; }
        /// <summary>
        /// A HashSet, so adding a field name that is already present leaves the set unchanged.
        /// </summary>
        public HashSet<string> FieldsToDupeCheck { get; set; }
        public HistoryRecordType HistoryRecordType { get; set; }
        public bool AttachToUsers { get; set; }
        public string ActivityType { get; set; }
        public bool AttachIncomingEmails { get; set; }
        public List<string> DomainsToIgnore { get; set; }
        public bool AutoActivityCreation { get; set; }
        public bool MakeHistoryPrivate { get; set; }
        public bool AttachAllSentItems { get; set; }
        public bool LinkEmailsToCompanies { get; set; }
        public bool LinkEmailsToOpps { get; set; }
        public HashSet<string> AccountsToIgnore { get; set; }
        public List<string> SelectedContactField { get; set; }
        public List<string> originalContactField { get; set; }
        public string historyType { get; set; }
        public bool autoUpdate { get; set; }
        public string Act4OutlookAPIURL { get; set; }
        public string ActExclusionField { get; set; }
        public string ActExclusionValue { get; set; }
        public int APIType { get; set; }
        public string OppProcess { get; set; }
        public string OppStage { get; set; }
        public string OppProduct { get; set; }
        public int OppEstimatedCloseDate { get; set; }
        public int OppQuantity { get; set; }
        public ActivitySyncSettings ActivitySyncSettings { get; set; }
        public ContactSyncSettings ContactSyncSettings { get; set; }

        // The names SendToActForm reads: the field map, the overwrite setting ("Keep", "Overwrite", "Ask"), the record type,
        // and config["Database"] / config["DisplayName"], the contact exclusion field and value.
        [JsonIgnore] public ContactFieldMap FieldMap => ContactMap;
        /// <summary>
        /// Same value as DupeCheckAction below; both return OverwriteAction.
        /// </summary>
        [JsonIgnore] public string UpdateType => OverwriteAction;
        [JsonIgnore] public HistoryRecordType RecordType => HistoryRecordType;
        /// <summary>
        /// Only two keys are recognised: "Database" returns ActExclusionField and "DisplayName"
        /// returns ActExclusionValue. Any other key, including differently cased ones such as
        /// "database", returns null.
        /// </summary>
        public string this[string name] => name == "Database" ? ActExclusionField : name == "DisplayName" ? ActExclusionValue : null;

        // The names the ribbon commands read.
        [JsonIgnore] public string UserName => Username;
        [JsonIgnore] public string WebApiUrl => Act4OutlookAPIURL;
        /// <summary>
        /// Read-write alias, so assigning ActUrl changes the serialized APFWURL.
        /// </summary>
        [JsonIgnore] public string ActUrl { get => APFWURL; set => APFWURL = value; }
        [JsonIgnore] public bool ContactMappingChecked { get => MappingSet; set => MappingSet = value; }
        [JsonIgnore] public ContactFieldMap MapContactInfo { get => ContactMap; set => ContactMap = value; }
        [JsonIgnore] public string DupeCheckAction => OverwriteAction;
        // RalleNix's settings and sync-now names; Act4ServiceUrl .. AccountSelection, HistoryType and CreateMissingContacts have no counterpart.
        [JsonIgnore] public string SubscriptionUrl { get => Act4OutlookAPIURL; set => Act4OutlookAPIURL = value; }
        /// <summary>
        /// Username is also exposed read-only as UserName and AccountName, so setting Act4Uid
        /// changes all three.
        /// </summary>
        [JsonIgnore] public string Act4Uid { get => Username; set => Username = value; }
        [JsonIgnore] public bool AlwaysAttachIncoming { get => AttachIncomingEmails; set => AttachIncomingEmails = value; }
        [JsonIgnore] public bool AlwaysAttachSent { get => AttachAllSentItems; set => AttachAllSentItems = value; }
        [JsonIgnore] public bool LinkHistoryToCompany { get => LinkEmailsToCompanies; set => LinkEmailsToCompanies = value; }
        [JsonIgnore] public bool LinkHistoryToOpp { get => LinkEmailsToOpps; set => LinkEmailsToOpps = value; }
        [JsonIgnore] public ActivitySyncSettings CalendarSync => ActivitySyncSettings;
        [JsonIgnore] public ContactSyncSettings ContactSync => ContactSyncSettings;
        [JsonIgnore] public string CalendarCategory => ActivityType;
        /// <summary>
        /// Inverts SyncNewRecordsOnly; if ContactSyncSettings has been set to null, reading this
        /// throws a NullReferenceException.
        /// </summary>
        [JsonIgnore] public bool UpdateExistingContacts => !ContactSyncSettings.SyncNewRecordsOnly;
        [JsonIgnore] public string AccountName => Username;
        /// <summary>
        /// These properties are stored and serialized on their own, unlike the aliases above. Until
        /// they are assigned they hold their type defaults: null, false, 0, or the enum's default
        /// member for HistoryType.
        /// </summary>
        public string Act4ServiceUrl { get; set; }
        public bool StoreEmail { get; set; }
        public bool StoreHTML { get; set; }
        public bool StoreAttachments { get; set; }
        public int AccountSelection { get; set; }
        public HistoryRecordType HistoryType { get; set; }
        public bool CreateMissingContacts { get; set; }

        /// <summary>
        /// Creates every collection and both sync-settings objects, so callers and SeedContactMap
        /// can add items or read nested settings without null checks. OppQuantity starts at 1 and
        /// OppEstimatedCloseDate at 30.
        /// </summary>
        public ConfigurationItem()
        {
            OppQuantity = 1;
            OppEstimatedCloseDate = 30;
            FieldsToDupeCheck = new HashSet<string>();
            historyType = "";
            autoUpdate = false;
            AccountsToIgnore = new HashSet<string>();
            DomainsToIgnore = new List<string>();
            ActExclusionField = "";
            SelectedContactField = new List<string>();
            originalContactField = new List<string>();
            ContactMap = new ContactFieldMap();
            this.ActivitySyncSettings = new ActivitySyncSettings();
            this.ContactSyncSettings = new ContactSyncSettings();
        }

        /// <summary>
        /// Replaces ContactMap with a new instance rather than editing it, which discards any
        /// earlier mapping. Fields not assigned below keep whatever a new ContactFieldMap holds.
        /// MappingSet is not changed.
        /// </summary>
        public void SeedContactMap()
        {
            ContactMap = new ContactFieldMap();
            ContactMap.HomePhone = "HomePhone";
            ContactMap.PrimaryPhone = "PrimaryPhone";
            ContactMap.Email1 = "EmailAddress1";
            ContactMap.BusAddress = "Address1_Line1";
            ContactMap.BusCity = "Address1_City";
            ContactMap.BusCountry = "Address1_Country";
            ContactMap.BusPostalCode = "Address1_PostalCode";
            ContactMap.BusProvince = "Address1_StateOrProvince";
            ContactMap.HomeAddress = "Address2_Line1";
            ContactMap.HomeCity = "Address2_City";
            ContactMap.HomeCountry = "Address2_Country";
            ContactMap.HomePostalCode = "Address2_PostalCode";
            ContactMap.HomeProvince = "Address2_StateOrProvince";
            ContactMap.Department = "Department";
            ContactMap.Birthday = "BirthDate";
            ContactMap.Website = "WebSiteUrl";
            ContactMap.JobTitle = "JobTitle";
            // Adds to the existing set without clearing it, so names added earlier stay. Calling
            // this method twice still leaves only one "EmailAddress1".
            FieldsToDupeCheck.Add("EmailAddress1");
            // Overwrites any earlier ActivityType, which CalendarCategory also returns.
            ActivityType = "DefaultActivityType";
        }
    }
}
