using Act4Outlook.Shared;
using System.Collections.Generic;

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
        public ContactFieldMap ContactMap { get; set; }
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
            FieldsToDupeCheck.Add("EmailAddress1");
            ActivityType = "DefaultActivityType";
        }
    }
}
