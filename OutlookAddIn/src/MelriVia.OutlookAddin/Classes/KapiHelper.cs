using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Act4Outlook.Shared;
using AWAI.Framework;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.KAPI;
using AWAI.Framework.Filtering;
using KAPI.Classes.Fields;
using MelriVia.Config;
using MelriVia.Shared;
using Activity = AWAI.Framework.Classes.Activity;

namespace MelriVia.OutlookAddin.Classes
{
    /// <summary>The KAPI twin of ApiHelper (APIType 1): records in KAPI's shape through KAPIFramework;
    /// what KAPI has no call for goes through ApiHelper on the same database.</summary>
    public class KapiHelper
    {
        private static readonly KapiHelper _instance = new KapiHelper();
        public static KapiHelper Instance => _instance;

        private KAPIFramework _framework;
        private string _baseUrl;
        private readonly ConfigurationItem _config;
        private static ApiHelper Api => ApiHelper.Instance;

        public KapiHelper() { }

        public KapiHelper(ConfigurationItem config, bool attachToUsers)
        {
            _config = config;
            _baseUrl = config.Act4OutlookAPIURL;
        }

        public List<DBField> ContactFields { get; private set; } = new List<DBField>();
        public bool IsLoggedIn => Api.IsLoggedIn;
        public Guid UserId => _framework.CurrentUserID;

        public void Initialize(string username, string password, string database, string webAPIURL)
        {
            _baseUrl = webAPIURL;
            _framework = new KAPIFramework(webAPIURL, database, username, password);
            Api.Initialize(username, password, database, webAPIURL);
        }

        public void Login(string username, string password, string webAPIURL, string database)
        {
            Initialize(username, password, database, webAPIURL);
            LogIn(username, password, database);
        }

        public bool LogIn(string username, string password, string databasename)
        {
            Initialize(username, password, databasename, _baseUrl);
            if (!_framework.Login() || !Api.LogIn(username, password, databasename)) return false;
            GetContactFields();
            return true;
        }

        public bool Login() => LogIn(_config.Username, new SimpleAES().DecryptString(_config.Password), _config.DatabaseName);

        public void SetLastLoginTime(DateTime time) => Api.SetLastLoginTime(time);

        public List<DBField> GetContactFields() => ContactFields = _framework.GetFields(RecordType.Contact);

        public List<Guid> LookupContactListByEmails(List<string> emails, bool includeUsers, string exclusionField, string exclusionValue) =>
            Api.LookupContactListByEmails(emails, includeUsers, exclusionField, exclusionValue);

        public List<MutableEntityExtended> LookupContactListObjectByEmails(List<string> emails, bool includeUsers, string exclusionField, string exclusionValue) =>
            LookupContactListByEmails(emails, includeUsers, exclusionField, exclusionValue).Select(GetContactByID).ToList();

        public List<MutableEntityExtended> LookupContactObjectsByEmails(List<string> emails, bool includeUsers, string exclusionField, string exclusionValue) =>
            LookupContactListObjectByEmails(emails, includeUsers, exclusionField, exclusionValue);

        /// <summary>Contacts matching "Field='value' AND Field='value'".</summary>
        public List<Guid> GetContactsWithFilter(string criteria) =>
            Api.GetContactsWithFilter(Regex.Matches(criteria, @"([^\s=]+)\s*=\s*('(?:[^']|'')*')").Cast<Match>().Select(m => new FilterCriteria
            {
                FieldName = m.Groups[1].Value, Operator = Operator.Equal, Value = m.Groups[2].Value, AndOr = AndOr.And, CaseInsensitiveSearch = true
            }).ToList()).Select(x => x.ID).ToList();

        public List<string> GetMyEmailAddresses() => Api.GetMyEmailAddresses();

        public MutableEntityExtended GetContactByID(Guid id) => _framework.GetContactById(id);

        public MutableEntityExtended GetMyContact() => GetContactByID(UserId);

        public Guid CreateContact(MutableEntityExtended contact) => Api.CreateContact(Fill(new Contact(), contact)).ID;

        public void UpdateContact(MutableEntityExtended contact) => Api.UpdateContact(Fill(Api.GetContactByID(contact.ID), contact));

        private static Contact Fill(Contact c, MutableEntityExtended e)
        {
            foreach (var f in e.Fields) c.SetField(f.Key, f.Value);
            return c;
        }

        public Guid CreateCompany(string name) => Api.CreateCompany(name).ID;

        public void AssignContactToCompany(Guid contactId, Guid companyId)
        {
            var c = Api.GetContactByID(contactId);
            c.CompanyID = companyId.ToString();
            Api.UpdateContact(c);
        }

        public void AttachEmailToAct(string sMailPath, string sSubject, string sBodyText, DateTimeOffset dtSentDate, List<Guid> selectedContacts, List<Guid> selectedCompany, List<Guid> selectedGroups, List<Guid> selectedOpportunities, HistoryRecordType historyRecordType, bool HasAttachment, bool IsIncomingMessage, bool Private, bool linkToCompanies, bool linkToOpps) =>
            Api.AttachEmailToAct(sMailPath, sSubject, sBodyText, dtSentDate, selectedContacts, selectedCompany, selectedGroups, selectedOpportunities, historyRecordType, HasAttachment, IsIncomingMessage, Private, linkToCompanies, linkToOpps);

        public Activity CreateActivity(ActivityApiObject activity) => Api.CreateActivity(activity);

        public Guid CreateActivityFromEmail(ActivityApiObject activity) => CreateActivity(activity).ID;

        public List<string> GetActivityTypes() => Api.GetActivityTypes();
        public List<string> GetActivityRegardingTypes(string activityType) => Api.GetActivityRegardingTypes(activityType);
        public List<string> GetUsers() => Api.GetUsers();
        public string GetonCurrentUserContactName() => Api.GetonCurrentUserContactName();
        public List<string> GetProcesses() => Api.GetProcesses();
        public List<ProductDto> GetProductsDtoList() => Api.GetProductsDtoList();
        public List<string> GetStagesForProcess(string process) => Api.GetStagesForProcess(process);
        public List<string> GetProducts() => Api.GetProducts();
        public List<string> GetHistoryTypes() => _framework.GetHistoryTypes().Select(x => x.Name).ToList();
        public List<AWAI.Framework.Classes.HistoryType.History> GetHistoriesForContactID(Guid contactId) => Api.GetHistoriesForContactID(contactId);
        public void CreateOpportunity(List<Guid> selectedContacts, string subject, int status, string proc, string stage, string prod, decimal quantity, decimal price, decimal total, DateTime closeDate) =>
            Api.CreateOpportunity(selectedContacts, subject, status, proc, stage, prod, quantity, price, total, closeDate);
    }
}
