/*
 * Wraps one shared framework connection so the Outlook add-in can find, create and update
 * contacts, companies, groups, opportunities, activities and history records on a remote service.
 * Login stores the service URL, builds a fresh framework object through Initialize, and on success
 * caches the contact field list and the custom email fields. The email lookups and the user's own
 * address lookup depend on those cached lists. Email lookups all pass through
 * GenerateFilterCriteria, which turns addresses into one bracketed query with optional exclusion
 * and user filters. Outlook appointments become ActivityApiObject values in ParseToActivity and
 * framework records in CreateActivity, while AttachEmailToAct stores mail as history. Most members
 * cast the stored framework object on each call, so Initialize or LogIn must run before them.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using Act4Outlook;
using Act4Outlook.OutlookAddin;
using Act4Outlook.Shared;
using MelriVia.Config;
using MelriVia.Log;
using MelriVia.Shared;
using AWAI.Framework;
using AWAI.Framework.Classes;
using AWAI.Framework.Classes.HistoryType;
using System.Collections.Generic;
using System.IO;
using AWAI.Framework.Classes.Companies;
using AWAI.Framework.Classes.Opportunities;
using AWAI.Framework.Classes.PickLists;
using AWAI.Framework.Classes.Products;
using AWAI.Framework.Filtering;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using Activity = AWAI.Framework.Classes.Activity;
using Exception = System.Exception;
using Group = AWAI.Framework.Classes.Groups.Group;
using Opportunity = AWAI.Framework.Classes.Opportunity;
using APIType = System.Int32;

namespace MelriVia.OutlookAddin.Classes
{
    /// <summary>
    /// Singleton: the private constructor and the static _instance mean every caller shares the
    /// same credentials, framework object and cached field lists, so a new login replaces them for
    /// all callers.
    /// </summary>
    public class ApiHelper
    {
        /// <summary>
        /// Starts 70 minutes in the past so IsLoggedIn, which allows 20 minutes, reports false
        /// until the first login that fully succeeds moves this value to now.
        /// </summary>
        private DateTime _lastLoginTime = DateTime.Now - TimeSpan.FromMinutes(70);

        /// <summary>
        /// Held as object and cast to AWAIFramework at each use; it stays null until Initialize
        /// runs, and each Initialize replaces it with a new instance.
        /// </summary>
        private object _framework;

        /// <summary>
        /// Kept after Initialize; GetMyEmailAddresses casts _username to string to find the current
        /// user by name, ignoring case.
        /// </summary>
        private object _username;
        private object _password;
        private object _database;

        private static readonly object _instance = new ApiHelper();
        /// <summary>
        /// Set by Login or Initialize and read by LogIn, which passes it to Initialize; calling
        /// LogIn directly reuses whatever URL was stored last.
        /// </summary>
        private object _baseUrl = "";

        private APIType _APIType;

        /// <summary>
        /// Filled from the framework on each successful LogIn; the display-name lookups in
        /// GetActContactFieldValue, FindDuplicateContact, WriteStringToAct, GetNameField and
        /// GetCompanyField search this cached list.
        /// </summary>
        private List<Field> _lstContactFields;
        /// <summary>
        /// The custom contact fields of email type; reset to an empty list at the start of every
        /// LogIn, then used to widen email searches and the list of the user's own addresses.
        /// </summary>
        private List<Field> _lstContactEmailFieldNames;

        private bool _isInitialized;

        /// <summary>
        /// Returns the one instance created by the static initializer; the cast is needed because
        /// the field is typed as object.
        /// </summary>
        public static ApiHelper Instance => (ApiHelper) _instance;

        public APIType APIType
        {
            get => _APIType;
            set => _APIType = value;
        }

        public List<Field> ContactFields
        {
            get => _lstContactFields;
            set => _lstContactFields = value;
        }

        public List<Field> CustomEmailFieldNames
        {
            get => _lstContactEmailFieldNames;
            private set => _lstContactEmailFieldNames = value;
        }

        /// <summary>
        /// Set true by Initialize before any login is tried, so true only means a framework object
        /// exists, not that a session is open.
        /// </summary>
        public bool IsInitialized
        {
            get => _isInitialized;
            set => _isInitialized = value;
        }

        /// <summary>
        /// Treated as logged out once more than 20 minutes have passed since the last full login,
        /// whatever the framework reports; only inside that window is the framework's own flag
        /// consulted.
        /// </summary>
        public bool IsLoggedIn
        {
            get
            {
                // logout every 20 minutes
                if ((DateTime.Now - _lastLoginTime) > TimeSpan.FromMinutes(20))
                {
                    // Example: a login that finished 21 minutes ago gives false here even if the
                    // framework session is still open; at 19 minutes the framework flag decides.
                    return false;
                }
                else
                {
                    return ((AWAIFramework) _framework).IsLoggedIn;
                }
            }
        }


        /// <summary>The account moved to the licence service: it is asked to check again; the key is its to accept.</summary>
        public void SetLicenseKey(string uid, string password, string subscriptionUrl, string serviceUrl) => MelriVia.Lic.QLicenseManager.GetInstance.RefreshExpiryDate();
        /// <summary>
        /// The framework's current user ID; this class also uses the same value as a contact ID in
        /// GetMyContact, GetonCurrentUserContactName and the fallback contact in CreateActivity.
        /// </summary>
        public Guid UserId => ((AWAIFramework) _framework).CurrentUserID;
        /// <summary>
        /// Stores the URL first because LogIn reads _baseUrl when it re-creates the framework; the
        /// login result is discarded, so callers check IsLoggedIn afterwards.
        /// </summary>
        public void Login(string username, string password, string webAPIURL, string database)
        {
            _baseUrl = webAPIURL;
            LogIn(username, password, database);
        }

        private ApiHelper()
        {
            IsInitialized = false;
        }

        /// <summary>
        /// Replaces the credentials and the framework object without contacting the service;
        /// nothing is validated here.
        /// </summary>
        public void Initialize(string username, string password, string database, string webAPIURL)
        {
            IsInitialized = true;
            _database = database;
            _username = username;
            _password = password;
            _baseUrl = webAPIURL;
            _framework = new AWAIFramework(webAPIURL, database, username, password);
        }

        /// <summary>
        /// Returns true only when the framework login call succeeds; an exception from that call is
        /// logged and gives false. Field loading runs only after success, and its failure is logged
        /// rather than returned, so the result can be true while _lastLoginTime keeps its old value
        /// and IsLoggedIn stays false.
        /// </summary>
        public bool LogIn(string username, string password, string databasename)
        {
            var loginSuccessful = false;

            // Cleared before anything else so that after a failed login GenerateFilterCriteria and
            // GetMyEmailAddresses find an empty list of custom email fields rather than stale
            // ones.
            CustomEmailFieldNames = new List<Field>();

            Logger.GetInstance.Log("LogIn()");

            Initialize(username, password, databasename, (string) _baseUrl);

            Logger.GetInstance.Log("LogIn(): Framework initialized");

            try
            {
                Logger.GetInstance.Log("LogIn(): Call actFramework for real...");
                loginSuccessful = ((AWAIFramework) _framework).LogIn();
                Logger.GetInstance.Log("LogIn(): Result is " + loginSuccessful);
            }
            catch (Exception e)
            {
                Logger.GetInstance.Log("LogIn() Error:" + e.Message, LogLevel.Error);
            }

            if (loginSuccessful)
            {
                Logger.GetInstance.Log("LogIn(): Load Contact fields");
                try
                {
                    ContactFields = ((AWAIFramework) _framework).GetFields(RecordType.Contact);
                    // Only custom fields of email type are kept; the three built-in email fields
                    // are searched by fixed names in GenerateFilterCriteria.
                    CustomEmailFieldNames = ContactFields.Where(x => x.Type == FieldType.Email && x.IsCustom)
                        .ToList();
                    Logger.GetInstance.Log("LogIn(): Done Loading Contact fields");

                    // The login clock moves only once the fields have loaded, so IsLoggedIn's
                    // 20-minute window starts here.
                    _lastLoginTime = DateTime.Now;
                }
                catch (Exception e)
                {
                    Logger.GetInstance.Log("LogIn() error with Load Contact fields:" + e.Message,
                        LogLevel.Error);
                }
            }

            return loginSuccessful;
        }

        /// <summary>
        /// Counts contacts matching a single address through the ID lookup; the exclusion field and
        /// value are passed on unchanged.
        /// </summary>
        public int LookupContactCountBy(string email, bool attachToUsers, string exclusionField, string exclusionValue)
        {
            var list = LookupContactListByEmails(new List<string>() {email}, attachToUsers, exclusionField, exclusionValue);

            return list == null ? 0 : list.Count;
        }

        /// <summary>
        /// Returns only the IDs of matching contacts. An empty list comes back without a service
        /// call when every entry is null or empty, and also when the framework raises the specific
        /// contact-fields error checked below; any other exception is rethrown.
        /// </summary>
        public List<Guid> LookupContactListByEmails(List<string> lstRecipients, bool includeUsers, string exclusionField, string exclusionValue)
        {
            try
            {
                // All() is true on an empty list, so an empty recipient list also returns here;
                // this guard also means GenerateFilterCriteria always gets at least one usable
                // address.
                if (lstRecipients.All(string.IsNullOrEmpty)) return new List<Guid>();
                List<FilterCriteria> lstCriteria = new List<FilterCriteria>();
                GenerateFilterCriteria(lstRecipients, includeUsers, lstCriteria, exclusionField, exclusionValue);

                return ((AWAIFramework) _framework).GetContacts(lstCriteria)
                    .Select(x => x.ID).ToList();
            }
            catch (Exception e)
            {
                // Only this one message is turned into an empty result; the match is on the
                // exception text, not on its type.
                if (e.Message.Contains("Unable to get Contact record from fields API call"))
                {
                    return new List<Guid>();
                }
                else throw e;
            }
        }

        /// <summary>
        /// Runs the same query as LookupContactListByEmails but returns whole contacts, and
        /// framework errors are not caught.
        /// </summary>
        public List<Contact> LookupContactListObjectByEmails(List<string> lstRecipients, bool includeUsers, string exclusionField, string exclusionValue)
        {
            if (lstRecipients.All(string.IsNullOrEmpty)) return new List<Contact>();
            List<FilterCriteria> lstCriteria = new List<FilterCriteria>();
            GenerateFilterCriteria(lstRecipients, includeUsers, lstCriteria, exclusionField, exclusionValue);

            return ((AWAIFramework) _framework).GetContacts(lstCriteria);
        }

        /// <summary>
        /// Same as LookupContactListObjectByEmails except that the result passes through ToList, so
        /// the caller gets a new list object.
        /// </summary>
        public List<Contact> LookupContactObjectsByEmails(List<string> lstRecipients, bool includeUsers, string exclusionField, string exclusionValue)
        {
            if (lstRecipients.All(string.IsNullOrEmpty)) return new List<Contact>();
            List<FilterCriteria> lstCriteria = new List<FilterCriteria>();
            GenerateFilterCriteria(lstRecipients, includeUsers, lstCriteria, exclusionField, exclusionValue);

            return ((AWAIFramework) _framework).GetContacts(lstCriteria).ToList();
        }

        /// <summary>
        /// Appends criteria to the caller's list. For each non-empty address it adds equality tests
        /// on the three built-in email fields and on every cached custom email field, all joined by
        /// Or. Each criterion's AndOr is treated as the link to the next term, which is why the
        /// last term is switched to And before a further term is added. With one address, no custom
        /// fields, an exclusion and includeUsers false, the result is ((EmailAddress='a' Or
        /// AltEmailAddress='a' Or PersonalEmailAddress='a') And F&lt;&gt;v) And LinkToUser=False.
        /// </summary>
        private void GenerateFilterCriteria(List<string> lstRecipients, bool includeUsers, List<FilterCriteria> lstCriteria, string exclusionField, string exclusionValue)
        {
            foreach (var email in lstRecipients)
            {
                if (!string.IsNullOrEmpty(email))
                {
                    lstCriteria.Add(new FilterCriteria
                    {
                        FieldName = "EmailAddress",
                        Operator = Operator.Equal,
                        Value = "'" + email.Replace("'", "''") + "'",
                        AndOr = AndOr.Or,
                        CaseInsensitiveSearch = true
                    });
                    lstCriteria.Add(new FilterCriteria
                    {
                        FieldName = "AltEmailAddress",
                        Operator = Operator.Equal,
                        Value = "'" + email.Replace("'", "''") + "'",
                        AndOr = AndOr.Or,
                        CaseInsensitiveSearch = true
                    });
                    lstCriteria.Add(new FilterCriteria
                    {
                        FieldName = "PersonalEmailAddress",
                        Operator = Operator.Equal,
                        Value = "'" + email.Replace("'", "''") + "'",
                        AndOr = AndOr.Or,
                        CaseInsensitiveSearch = true
                    });

                    // CustomEmailFieldNames must not be null here; LogIn sets it to an empty list
                    // first and fills it after a successful login.
                    foreach (Field customField in CustomEmailFieldNames)
                    {
                        lstCriteria.Add(new FilterCriteria
                        {
                            FieldName = customField.Name,
                            Operator = Operator.Equal,
                            Value = "'" + email.Replace("'", "''") + "'",
                            AndOr = AndOr.Or,
                            IsCustomField = customField.IsCustom,
                            CaseInsensitiveSearch = true
                        });
                    }
                }
            }

            // The exclusion field is given by display name, matched ignoring case against a fresh
            // field list from GetContactFields rather than the cached ContactFields, and an
            // unknown name throws. GetContactExclusionFields supplies names of this kind.
            if (!string.IsNullOrEmpty(exclusionField))
            {
                Field exclusionFieldObj = GetContactFields().FirstOrDefault(x => x.DisplayName.ToLower() == exclusionField.ToLower());
                if (exclusionFieldObj == null)
                    throw new Exception("Invalid exclusion field: " + exclusionField);

                // Add brackets before emails
                lstCriteria.First().LeftBracket = "(";

                // Add brackets after emails
                lstCriteria.Last().RightBracket = ")";

                // The email block is now closed by ')', so its last term must join the exclusion
                // test with And.
                lstCriteria.Last().AndOr = AndOr.And;
                // Drops contacts whose exclusion field equals exclusionValue; the value is passed
                // through exactly as the caller gave it.
                lstCriteria.Add(new FilterCriteria
                {
                    FieldName = exclusionFieldObj.Name,
                    Operator = Operator.NotEqual,
                    Value = exclusionValue,
                    AndOr = AndOr.And,
                    IsCustomField = exclusionFieldObj.IsCustom,
                    CaseInsensitiveSearch = true
                });
            }

            // Wraps everything built so far in one more pair of brackets. With an exclusion, the
            // first term now opens with '((' and the exclusion term closes the outer group;
            // without one, the email block gets its only pair here. += keeps any bracket already
            // set above.
            lstCriteria.First().LeftBracket += "(";

            // Add brackets after emails
            lstCriteria.Last().RightBracket += ")";

            // Joined with And so that the optional user test below applies to the whole bracketed
            // group.
            lstCriteria.Last().AndOr = AndOr.And;
            // When users are not wanted, contacts linked to a user record are left out by
            // requiring LinkToUser to be False.
            if (!includeUsers)
            {
                lstCriteria.Add(new FilterCriteria
                {
                    FieldName = "LinkToUser",
                    Operator = Operator.Equal,
                    Value = bool.FalseString,
                    AndOr = AndOr.And,
                    IsCustomField = false,
                    CaseInsensitiveSearch = false
                });
            }
        }

        /// <summary>
        /// Makes a name usable as a file name by deleting every character the platform forbids in
        /// file names; a null or empty name gets a new random GUID string instead.
        /// </summary>
        public static string MakeValidFileName(string name)
        {
            if (String.IsNullOrEmpty(name))
            {
                Guid id = Guid.NewGuid();
                return id.ToString();
            }

            // Regex.Escape makes characters such as '\' and '|' literal inside the character class
            // built on the next line.
            string escapedChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            string invalidFilenameChars = String.Format("[{0}]", escapedChars);
            string safeFileName = Regex.Replace(name, invalidFilenameChars, "");
            if (safeFileName.Length > 64)
            {
                safeFileName = safeFileName.Substring(0, 63);
            }

            return safeFileName;
        }

        /// <summary>
        /// Stores a mail as a history record linked to the given contacts, companies, groups and
        /// opportunities. When the chosen record type calls for it, the method then uploads the
        /// saved mail file as an attachment. sMailPath must point to a readable file whenever an
        /// attachment is needed, because the file is read from disk.
        /// </summary>
        public void AttachEmailToAct(string sMailPath, string sSubject, string sBodyText, DateTimeOffset dtSentDate, List<Guid> selectedContacts, List<Guid> selectedCompany, List<Guid> selectedGroups, List<Guid> selectedOpportunities, HistoryRecordType historyRecordType, bool HasAttachment, bool IsIncomingMessage, bool Private, bool linkToCompanies, bool linkToOpps)
        {
            History aHistory = new History();
            aHistory.Contacts = new List<ContactLink>();
            aHistory.Companies = new List<CompanyLink>();
            aHistory.Opportunities = new List<OpportunityLink>();
            aHistory.Groups = new List<GroupLink>();

            AttachEmailObject attachEmailData = new AttachEmailObject();

            // An unset sent date, or one after year 3500, is replaced by the current time; that
            // value becomes both the start and the end of the history.
            if (dtSentDate == DateTimeOffset.MinValue || dtSentDate.Year > 3500)
            {
                dtSentDate = DateTimeOffset.Now;
            }

            attachEmailData.SentOn = dtSentDate;
            attachEmailData.HistoryRegarding = sSubject;
            attachEmailData.AttachmentFileName = System.IO.Path.GetFileName(sMailPath);
            attachEmailData.ContactIDList = selectedContacts;
            attachEmailData.CompanyIDList = selectedCompany;
            attachEmailData.GroupIDList = selectedGroups;
            attachEmailData.OppIDList = selectedOpportunities;
            attachEmailData.IsIncomingMessage = IsIncomingMessage;

            // Content by record type: DetailsAndAttachment takes the file if HasAttachment is true
            // and the body otherwise, DetailsAndAttachmentIndividually takes both, AttachmentOnly
            // only the file, DetailsOnly only the body, and SubjectOnly the text "Subject: " plus
            // the subject. Any other type leaves both empty, giving a history with no details and
            // no upload.
            if (historyRecordType == HistoryRecordType.DetailsAndAttachment)
            {
                if (HasAttachment)
                {
                    attachEmailData.MailAsAttachment = Convert.ToBase64String(File.ReadAllBytes(sMailPath));
                }
                else
                {
                    attachEmailData.HistoryDetails = sBodyText;
                }
            }

            // DetailsAndAttachmentIndividually
            if (historyRecordType == HistoryRecordType.DetailsAndAttachmentIndividually)
            {
                attachEmailData.MailAsAttachment = Convert.ToBase64String(File.ReadAllBytes(sMailPath));
                attachEmailData.HistoryDetails = sBodyText;
            }

            if (historyRecordType == HistoryRecordType.AttachmentOnly)
            {
                attachEmailData.MailAsAttachment = Convert.ToBase64String(File.ReadAllBytes(sMailPath));
            }
            else if (historyRecordType == HistoryRecordType.DetailsOnly)
            {
                attachEmailData.HistoryDetails = sBodyText;
            }
            else if (historyRecordType == HistoryRecordType.SubjectOnly)
            {
                attachEmailData.HistoryDetails = "Subject: " + sSubject;
            }
            
            // Obtain history type
            MelriVia.Config.ConfigurationItem configs = new ConfigManager().LoadConfig();
            // The configured history type name applies only to incoming mail, and a blank or
            // missing name falls back to the system inbound email type; outgoing mail always uses
            // the system outbound type.
            attachEmailData.HistoryType = configs.historyType;

            HistoryType hType = null;
            if (attachEmailData.IsIncomingMessage)
            {
                if (attachEmailData.HistoryType == null || attachEmailData.HistoryType.Equals(""))
                {
                    hType = ((AWAIFramework) _framework).GetHistoryTypeById(SystemHistoryType.InboundEmail);
                }
                else
                {
                    hType = ((AWAIFramework) _framework).GetHistoryTypeByName(attachEmailData.HistoryType);
                }
            }
            else
            {
                hType = ((AWAIFramework) _framework).GetHistoryTypeById(SystemHistoryType.OutboundEmail);
            }

            // Null ID lists are skipped, so each link list stays empty rather than null.
            selectedContacts?.ForEach(x =>
            {
                ((SubLinkedEntityBase)aHistory).Contacts.Add(new ContactLink {ID = x});
            });

            selectedCompany?.ForEach(x =>
            {
                ((SubLinkedEntityBase)aHistory).Companies.Add(new CompanyLink {ID = x});
            });
            
            selectedGroups?.ForEach(x =>
            {
                ((SubLinkedEntityBase)aHistory).Groups.Add(new GroupLink() {ID = x});
            });
            selectedOpportunities?.ForEach(x =>
            {
                ((SubLinkedEntityBase)aHistory).Opportunities.Add(new OpportunityLink() {ID = x});
            });

            ((TimedLinkedEntityBase)aHistory).StartTime = dtSentDate;
            ((TimedLinkedEntityBase)aHistory).EndTime = dtSentDate;

            aHistory.Regarding = sSubject;
            aHistory.HistoryTypeID = hType.ID;

            aHistory.Regarding = attachEmailData.HistoryRegarding;

            ((TimedLinkedEntityBase)aHistory).Details = attachEmailData.HistoryDetails;
            
            ((LinkedEntityBase)aHistory).IsPrivate = Private;
            ((LinkedEntityBase) aHistory).ManageUserID = ((AWAIFramework) _framework).CurrentUserID;
            ((LinkedEntityBase) aHistory).CreateUserID = ((AWAIFramework) _framework).CurrentUserID;

            // The history is created in plain text format, and the attachment below is added to
            // the ID this call returns.
            History history = ((AWAIFramework) _framework).CreateHistory(aHistory, HistoryFormat.Text);
            Logger.GetInstance.Log("Created History Item");

            // The base64 string only signals that an attachment was chosen; the upload reads the
            // file again and sends its raw bytes under the file's own name.
            if (!string.IsNullOrEmpty(attachEmailData.MailAsAttachment))
            {
                ((AWAIFramework) _framework).CreateAttachmentForHistory(history.ID, File.ReadAllBytes(sMailPath), Path.GetFileName(sMailPath));
                Logger.GetInstance.Log("Done Attaching");
            }
        }
        

        /// <summary>
        /// Returns one page of up to 25 records of the requested kind, typed as object, so callers
        /// cast it to the list type for that kind. Blank filter text gives the first page
        /// unfiltered, and otherwise only records whose Name contains the text, ignoring case. An
        /// unrecognised command gives null.
        /// </summary>
        public object LookupEntities(EntityLookupObject o, LookupCommand command)
        {
            ((AWAIFramework) _framework).RecordsPerPage = 25;

            //all blank
            if (string.IsNullOrEmpty(o.FilterText))
            {
                if (command == LookupCommand.Companies)
                {
                    return ((AWAIFramework) _framework).GetCompanies(0);
                }
                else if (command == LookupCommand.Contacts)
                {
                    return ((AWAIFramework) _framework).GetContacts(0);
                }
                else if (command == LookupCommand.Groups)
                {
                    return ((AWAIFramework) _framework).GetGroups(0);
                }
                else if (command == LookupCommand.Opportunities)
                {
                    return ((AWAIFramework) _framework).GetOpportunities(0);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                if (command == LookupCommand.Companies)
                {
                    List<FilterCriteria> lstFilterCriteria = new List<FilterCriteria>();
                    FilterCriteria filter = new FilterCriteria();
                    filter.FieldName = "Name";
                    filter.Operator = Operator.Contains;
                    // Quoted the same way as the email filters: O'Brien becomes 'O''Brien'.
                    filter.Value = "'" + o.FilterText.Replace("'", "''") + "'";
                    filter.CaseInsensitiveSearch = true;
                    lstFilterCriteria.Add(filter);

                    return ((AWAIFramework) _framework).GetCompanies(lstFilterCriteria, 0);
                }
                else if (command == LookupCommand.Contacts)
                {
                    List<FilterCriteria> lstFilterCriteria = new List<FilterCriteria>();
                    FilterCriteria filter = new FilterCriteria();
                    filter.FieldName = "Name";
                    filter.Operator = Operator.Contains;
                    filter.Value = "'" + o.FilterText.Replace("'", "''") + "'";
                    filter.CaseInsensitiveSearch = true;
                    lstFilterCriteria.Add(filter);

                    return ((AWAIFramework) _framework).GetContacts(lstFilterCriteria, 0);
                }
                else if (command == LookupCommand.Groups)
                {
                    List<FilterCriteria> lstFilterCriteria = new List<FilterCriteria>();
                    FilterCriteria filter = new FilterCriteria();
                    filter.FieldName = "Name";
                    filter.Operator = Operator.Contains;
                    filter.Value = "'" + o.FilterText.Replace("'", "''") + "'";
                    filter.CaseInsensitiveSearch = true;
                    lstFilterCriteria.Add(filter);

                    return ((AWAIFramework) _framework).GetGroups(lstFilterCriteria, 0);
                }
                else if (command == LookupCommand.Opportunities)
                {
                    List<FilterCriteria> lstFilterCriteria = new List<FilterCriteria>();
                    FilterCriteria filter = new FilterCriteria();
                    filter.FieldName = "Name";
                    filter.Operator = Operator.Contains;
                    filter.Value = "'" + o.FilterText.Replace("'", "''") + "'";
                    filter.CaseInsensitiveSearch = true;
                    lstFilterCriteria.Add(filter);

                    return ((AWAIFramework) _framework).GetOpportunities(lstFilterCriteria, 0);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Matches the 25 records per page that LookupEntities sets, so callers can compare the
        /// size of a result against the page size.
        /// </summary>
        public int GetLookupMaxLimit()
        {
            return 25;
        }

        /// <summary>
        /// Finds the user whose name equals the stored login name, ignoring case, and loads the
        /// contact with that user's ID. It returns the contact's non-empty built-in addresses,
        /// followed by non-empty values from the custom email fields cached at login. Duplicates
        /// are not removed.
        /// </summary>
        public List<string> GetMyEmailAddresses()
        {
            List<string> emailAddresses = new List<string>();

            var myUser = ((AWAIFramework) _framework).GetUsers()
                ?.FirstOrDefault(x => x.Username.ToLower() == ((string) _username).ToLower());

            Contact myContact = ((AWAIFramework) _framework).GetContactByID(myUser.ID);

            if (!string.IsNullOrEmpty(myContact.EmailAddress))
            {
                emailAddresses.Add(myContact.EmailAddress);
            }

            if (!string.IsNullOrEmpty(myContact.AltEmailAddress))
            {
                emailAddresses.Add(myContact.AltEmailAddress);
            }

            if (!string.IsNullOrEmpty(myContact.PersonalEmailAddress))
            {
                emailAddresses.Add(myContact.PersonalEmailAddress);
            }
            foreach (var customEmailField in CustomEmailFieldNames)
            {
                var value = ((AWAIFramework) _framework).GetFieldValue(myContact, customEmailField)
                    ?.ToString();
                if (!string.IsNullOrEmpty(value))
                {
                    emailAddresses.Add(value);
                }
            }

            return emailAddresses;
        }

        /// <summary>
        /// Asks the framework for all fields and keeps those of the contact record type, instead of
        /// using the list cached at login.
        /// </summary>
        public List<Field> GetContactFields()
        {
            return ((AWAIFramework) _framework).GetFields()
                .Where(x => x.RecordType == RecordType.Contact).ToList();
        }

        public Contact CreateContact(Contact contact)
        {
            return (Contact) ((AWAIFramework) _framework).CreateContact(contact);
        }

        public object ConvertValue(string fieldType, object value)
        {
            return ((AWAIFramework) _framework).ConvertValue(fieldType, value);
        }

        /// <summary>
        /// Copies an Outlook appointment into an ActivityApiObject: times, subject, all-day flag,
        /// reminder, body, location and recipients as SMTP addresses. ScheduleFor is set to the
        /// current user's contact name, which CreateActivity later matches against user display
        /// names.
        /// </summary>
        public ActivityApiObject ParseToActivity(AppointmentItem activity, string activityType)
        {
            ActivityApiObject objAct = new ActivityApiObject();

            objAct.StartTime = activity.Start;
            objAct.EndTime = activity.End;
            objAct.Regarding = activity.Subject;

            objAct.IsTimeless = activity.AllDayEvent;

            // Both private and confidential sensitivity mark the activity private; otherwise
            // IsPrivate keeps its default.
            if (activity.Sensitivity == OlSensitivity.olPrivate || activity.Sensitivity == OlSensitivity.olConfidential)
            {
                objAct.IsPrivate = true;
            }

            objAct.IsAlarmed = activity.ReminderSet;
            objAct.AlarmDuration = activity.ReminderMinutesBeforeStart;

            objAct.ActivityType = activityType;
            objAct.Details = activity.Body;

            objAct.ScheduleFor = GetonCurrentUserContactName();

            objAct.Location = activity.Location;

            UserProperties objProperties = activity.UserProperties;
            if (activity.Recipients != null)
            {
                foreach (Recipient oneRecipient in activity.Recipients)
                {
                    objAct.Recipients.Add(OutlookHelper.GetSMTPAddressFromRecipient(oneRecipient));
                }
            }

            // Looks for the first user property whose name begins with "Act" and takes its value
            // as the record ID. The loop stops at that property whether or not the value parses,
            // so a later matching property is never tried. A non-empty ID makes CreateActivity
            // update the existing record instead of creating one.
            IEnumerator udEnum = objProperties.GetEnumerator();
            while (udEnum.MoveNext())
            {
                UserProperty oneUP = (UserProperty) udEnum.Current;

                if (oneUP.Name.StartsWith("Act"))
                {
                    try
                    {
                        objAct.ID = Guid.Parse((string) oneUP.Value);
                        break;
                    }
                    catch
                    {
                        break;
                    }
                }
            }

            return objAct;
        }
        
        /// <summary>
        /// Looks the field up by display name, ignoring case, in the list cached at login, then
        /// reads it by its internal name. Gives "" for a blank name, and null for an unknown field
        /// (logged as an error) or a null value; otherwise the value's ToString().
        /// </summary>
        public string GetActContactFieldValue(AWAI.Framework.Classes.Contact contact, string fieldName)
        {
            if (string.IsNullOrWhiteSpace(fieldName))
            {
                return "";
            }

            Field field = ContactFields.FirstOrDefault(x =>
                x.DisplayName.ToLower() == fieldName.ToLower());
            if (field != null)
            {
                
                var value = ((AWAIFramework) _framework).GetFieldValue(contact, field.Name);
                if (value != null)
                {
                    return value.ToString();
                }
                else
                {
                    return null;
                }
            }
            else
            {
                Logger.GetInstance.Log((string.Format("Attempting to retrieve value for non-existing field '{0}'", fieldName)), LogLevel.Error);
                return null;
            }
        }

        /// <summary>
        /// Turns null into "" so the name comparisons in FindDuplicateContact can call ToLower
        /// without a null check.
        /// </summary>
        private string GetValue(object o)
        {
            if (o != null) return o.ToString();
            else return "";
        }

        /// <summary>
        /// Builds one equality test for each cached contact field whose display name is in
        /// fieldsToDupeCheck and whose mapped source value is non-empty. The tests are joined with
        /// And, so the returned IDs belong to contacts matching every test. An empty set comes back
        /// when there is nothing to check, but null when no test could be built or the framework
        /// returns null, so callers must handle both.
        /// </summary>
        public HashSet<Guid> FindDuplicateContact(ContactFieldMap map, HashSet<string> fieldsToDupeCheck, ContactFieldObject contactData)
        {
            if (fieldsToDupeCheck == null || fieldsToDupeCheck.Count == 0) return new HashSet<Guid>();

            List<FilterCriteria> lstFilterCriteria = new List<FilterCriteria>();
            HashSet<Guid> duplicateContactIds = new HashSet<Guid>();

            foreach (var actField in ContactFields)
            {
                foreach (var fieldToCheck in fieldsToDupeCheck)
                {
                    if (actField.DisplayName.ToLower() == fieldToCheck.ToLower())
                    {
                        object origDataObj = null;

                        if (GetValue(map.FullName).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.FullName;
                        else if (GetValue(map.Birthday).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.Birthday;
                        else if (GetValue(map.IMAddress).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.IMAddress;
                        else if (GetValue(map.Department).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.Department;
                        else if (GetValue(map.Website).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.Website;
                        else if (GetValue(map.Company).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.Company;
                        // Email addresses
                        else if (GetValue(map.Email1).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.Email1;
                        else if (GetValue(map.Email2).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.Email2;
                        else if (GetValue(map.Email3).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.Email3;
                        // Addresses
                        else if (GetValue(map.BusAddress).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.BusAddress;
                        else if (GetValue(map.HomeAddress).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.HomeAddress;
                        else if (GetValue(map.MailingAddress).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.MailingAddress;
                        else if (GetValue(map.OtherAddress).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.OtherAddress;
                        // City
                        else if (GetValue(map.BusCity).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.BusCity;
                        else if (GetValue(map.HomeCity).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.HomeCity;
                        else if (GetValue(map.MailingCity).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.MailingCity;
                        else if (GetValue(map.OtherCity).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.OtherCity;
                        // Province
                        else if (GetValue(map.BusProvince).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.BusProvince;
                        else if (GetValue(map.HomeProvince).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.HomeProvince;
                        else if (GetValue(map.MailingProvince).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.MailingProvince;
                        else if (GetValue(map.OtherProvince).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.OtherProvince;
                        // Postal
                        else if (GetValue(map.BusPostalCode).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.BusPostalCode;
                        else if (GetValue(map.HomePostalCode).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.HomePostalCode;
                        else if (GetValue(map.MailingPostalCode).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.MailingPostalCode;
                        else if (GetValue(map.OtherPostalCode).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.OtherPostalCode;
                        // Country
                        else if (GetValue(map.BusCountry).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.BusCountry;
                        else if (GetValue(map.HomeCountry).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.HomeCountry;
                        else if (GetValue(map.MailingCountry).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.MailingCountry;
                        else if (GetValue(map.OtherCountry).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.OtherCountry;
                        // Phone
                        else if (GetValue(map.PrimaryPhone).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.PrimaryPhone;
                        else if (GetValue(map.HomePhone).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.HomePhone;
                        else if (GetValue(map.MobilePhone).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.MobilePhone;
                        else if (GetValue(map.FaxPhone).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.FaxPhone;
                        else if (GetValue(map.OtherPhone).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.OtherPhone;
                        else if (GetValue(map.JobTitle).ToLower() == fieldToCheck.ToLower()) origDataObj = contactData.JobTitle;

                        // If not null or empty
                        if (origDataObj != null && origDataObj.ToString() != "")
                        {
                            FilterCriteria showActiveCriteria = new FilterCriteria
                            {
                                AndOr = AndOr.And,
                                Operator = Operator.Equal,
                                FieldName = actField.Name,
                                IsCustomField = actField.IsCustom,
                                CaseInsensitiveSearch = true,
                                Value = $"'{origDataObj.ToString().Replace("'", "''")}'",
                            };

                            lstFilterCriteria.Add(showActiveCriteria);

                            // Once a value is found for this field the remaining names are
                            // skipped, so each field gets at most one test; an empty value does
                            // not break, which lets another name in the set try.
                            break;
                        }
                    }
                }
            }

            // Null, not an empty set, when none of the requested fields had both a match and a
            // value.
            if (lstFilterCriteria.Count == 0) return null;

            var contacts = ((AWAIFramework) _framework).GetContacts(lstFilterCriteria);
            if (contacts != null)
            {
                foreach (var c in contacts)
                {
                    duplicateContactIds.Add(c.ID);
                }

                return duplicateContactIds;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// If the object's ID belongs to an activity that exists and is not cleared, that record is
        /// updated and sent back through the framework's create call. Otherwise, including an
        /// empty, unknown or cleared ID, a new activity is built and created. Only the new-activity
        /// path applies the company, group, opportunity and contact ID lists and the schedule-for
        /// user.
        /// </summary>
        public Activity CreateActivity(ActivityApiObject activityObject)
        {
            Activity ac = null;

            // ScheduleFor is matched against user display names ignoring case; when nothing
            // matches, the organizer is left as the framework sets it.
            User scheduleForUser = ((AWAIFramework) _framework).GetUsers().ToList()
                .FirstOrDefault(x => x.DisplayName.ToLower() == activityObject.ScheduleFor.ToLower());

            if (activityObject.ID != Guid.Empty)
            {
                ac = (Activity) ((AWAIFramework) _framework).GetActivityByID(activityObject.ID);

                if (ac != null && !ac.IsCleared)
                {
                    ac.StartTime = activityObject.StartTime;
                    ac.EndTime = activityObject.EndTime;

                    ac.IsTimeless = activityObject.IsTimeless;

                    ac.Subject = activityObject.Regarding;
                    ac.Details = activityObject.Details;
                    ac.IsPrivate = activityObject.IsPrivate;
                    ac.Location = activityObject.Location;

                    ac.Contacts = new List<ContactLink>();

                    // In the update path, contacts are replaced by those found from the recipient
                    // addresses, users included; if none are found, the current user's ID is
                    // linked so that the activity always has a contact.
                    List<Guid> ilUsers = activityObject.Recipients?.Count > 0 ? LookupContactListByEmails(activityObject.Recipients, true, "", "") : null;

                    ilUsers?.ForEach(x => { ac.Contacts.Add(new ContactLink {ID = x}); });

                    if (ilUsers == null || ilUsers.Count == 0)
                    {
                        ac.Contacts.Add(new ContactLink {ID = ((AWAIFramework) _framework).CurrentUserID});
                    }

                    ac.IsAlarmed = activityObject.IsAlarmed;
                    ac.LeadMinutes = activityObject.AlarmDuration;

                    // The activity type is matched by its exact, case-sensitive name.
                    ActivityType existingActivityType =
                        ((AWAIFramework) _framework).GetActivityTypes().FirstOrDefault(x => x.Name == activityObject.ActivityType);
                    ac.ActivityTypeId = existingActivityType.ID;

                    return (Activity) ((AWAIFramework) _framework).CreateActivity(ac);
                }
            }

            ac = new Activity();

            // The round trip through Windows file time turns the values into DateTimeOffset values
            // expressed with the machine's local offset.
            ac.StartTime = DateTimeOffset.FromFileTime(activityObject.StartTime.ToFileTime());
            ac.EndTime = DateTimeOffset.FromFileTime(activityObject.EndTime.ToFileTime());

            ac.IsTimeless = activityObject.IsTimeless;

            ac.Subject = activityObject.Regarding;
            ac.Details = activityObject.Details;
            ac.IsPrivate = activityObject.IsPrivate;
            ac.Location = activityObject.Location;

            ac.Contacts = new List<ContactLink>();

            // Contacts come from the explicit IDs plus any contacts found for the recipient
            // addresses.
            if (activityObject.ContactList != null)
            {
                activityObject.ContactList.ForEach(x =>
                {
                    ac.Contacts.Add(new ContactLink {ID = x});
                });
            }

            if (activityObject.Recipients?.Count > 0)
                LookupContactListByEmails(activityObject.Recipients, true, "", "")?.ForEach(x => ac.Contacts.Add(new ContactLink {ID = x}));

            // As in the update path, the current user becomes the only contact when nothing else
            // was linked.
            if (ac.Contacts.Count == 0)
            {
                ac.Contacts.Add(new ContactLink {ID = ((AWAIFramework) _framework).CurrentUserID});
            }

            ac.Companies = new List<CompanyLink>();

            List<Guid> cl = activityObject.CompanyList;
            if (cl != null)
            {
                cl.ForEach(x =>
                {
                    ac.Companies.Add(new CompanyLink {ID = x});
                });
            }

            ac.Groups = new List<GroupLink>();

            if (activityObject.GroupList != null)
            {
                activityObject.GroupList.ForEach(x =>
                {
                    ac.Groups.Add(new GroupLink() {ID = x});
                });
            }

            ac.Opportunities = new List<OpportunityLink>();

            if (activityObject.OpportunityList != null)
            {
                activityObject.OpportunityList.ForEach(x =>
                {
                    ac.Opportunities.Add(new OpportunityLink() {ID = x});
                });
            }

            ac.IsAlarmed = activityObject.IsAlarmed;
            ac.LeadMinutes = activityObject.AlarmDuration;

            ActivityType activityType =
                ((AWAIFramework) _framework).GetActivityTypes().FirstOrDefault(x => x.Name == activityObject.ActivityType);
            ac.ActivityTypeId = activityType.ID;

            // The organizer is changed only after creation, because that call needs the new
            // activity's ID.
            Activity created = (Activity) ((AWAIFramework) _framework).CreateActivity(ac);

            if (scheduleForUser != null)
                ((AWAIFramework) _framework).UpdateActivityOrganizer(created.ID, scheduleForUser.ID);

            return created;
        }


        // ##### Activity Types #####
        public List<string> GetActivityTypes()
        {
            // Returns only active types, by name; CreateActivity looks types up by these names.
            return ((AWAIFramework) _framework).GetActivityTypes().Where(x => x.IsActive).Select(x => x.Name).ToList();
        }

        // ##### Users #####
        public List<string> GetUsers()
        {
            // Display names, the form that CreateActivity matches ScheduleFor against.
            return ((AWAIFramework) _framework).GetUsers().Select(x => x.DisplayName).ToList();
        }

        public List<User> GetUserList()
        {
            return ((AWAIFramework) _framework).GetUsers().ToList();
        }

        // ##### Picklists #####
        public List<string> GetActivityRegardingTypes(string activityType)
        {
            return ((AWAIFramework) _framework).GetActivityRegardingTypes(activityType).Select(x => x.Value).ToList();
        }

        /// <summary>
        /// Full name of the contact whose ID equals the current user's ID.
        /// </summary>
        public string GetonCurrentUserContactName()
        {
            return ((AWAIFramework) _framework).GetContactByID(((AWAIFramework) _framework).CurrentUserID).FullName;
        }

        public List<Field> GetFields()
        {
            return ((AWAIFramework) _framework).GetFields();
        }

        /// <summary>
        /// Columns for first name, last name and email, in that order, found by internal name
        /// ignoring case; their captions are the display names.
        /// </summary>
        public List<FieldObject> GetDefaultContactColumns(List<Field> lstActFields)
        {
            List<FieldObject> columns = new List<FieldObject>();
            Field actField = lstActFields.FirstOrDefault(x => x.Name.ToLower() == "firstname");
            columns.Add(new FieldObject {FieldName = actField.Name, FieldCaption = actField.DisplayName});

            actField = lstActFields.FirstOrDefault(x => x.Name.ToLower() == "lastname");
            columns.Add(new FieldObject {FieldName = actField.Name, FieldCaption = actField.DisplayName});

            actField = lstActFields.FirstOrDefault(x => x.Name.ToLower() == "emailaddress");
            columns.Add(new FieldObject {FieldName = actField.Name, FieldCaption = actField.DisplayName});

            return columns;
        }

        /// <summary>
        /// A single column for the Name field; the opportunity and group versions below do the same
        /// on their own field lists.
        /// </summary>
        public List<FieldObject> GetDefaultCompanyColumns(List<Field> lstActFields)
        {
            List<FieldObject> columns = new List<FieldObject>();
            Field actField = lstActFields.FirstOrDefault(x => x.Name.ToLower() == "name");
            columns.Add(new FieldObject {FieldName = actField.Name, FieldCaption = actField.DisplayName});

            return columns;
        }

        public List<FieldObject> GetDefaultOpportunityColumns(List<Field> lstActFields)
        {
            List<FieldObject> columns = new List<FieldObject>();
            Field actField = lstActFields.FirstOrDefault(x => x.Name.ToLower() == "name");
            columns.Add(new FieldObject {FieldName = actField.Name, FieldCaption = actField.DisplayName});

            return columns;
        }

        public List<FieldObject> GetDefaultGroupColumns(List<Field> lstActFields)
        {
            List<FieldObject> columns = new List<FieldObject>();
            Field actField = lstActFields.FirstOrDefault(x => x.Name.ToLower() == "name");
            columns.Add(new FieldObject {FieldName = actField.Name, FieldCaption = actField.DisplayName});
            

            return columns;
        }

        public Contact GetMyContact()
        {
            return (Contact) ((AWAIFramework) _framework).GetContactByID(((AWAIFramework) _framework).CurrentUserID);
        }

        /// <summary>
        /// Errors are logged and turned into null, whereas GetMyContact lets them propagate.
        /// </summary>
        public Contact GetContactByID(Guid id)
        {
            try
            {
                return (Contact) ((AWAIFramework) _framework).GetContactByID(id);
            }
            catch (Exception e)
            {
                Logger.GetInstance.Log("GetContactByID Exception: " + e.Message, LogLevel.Error);
            }

            return null;
        }

        public List<Contact> GetContactsWithFilter(List<FilterCriteria> lstFieldsToCheck)
        {
            return ((AWAIFramework) _framework).GetContacts(lstFieldsToCheck);
        }

        public void UpdateContact(Contact newContact)
        {
            ((AWAIFramework) _framework).UpdateContact(newContact.ID, newContact);
        }

        public List<HistoryType> GetHistoryTypes()
        {
            return ((AWAIFramework) _framework).GetHistoryTypes();
        }

        /// <summary>
        /// Name of a built-in history type, looked up by its system ID.
        /// </summary>
        public string GetSystemHistoryType(SystemHistoryType t)
        {
            return ((AWAIFramework) _framework).GetHistoryTypeById(t).Name;
        }
        
        public List<History> GetHistoriesForContactID(Guid contactId)
        {
            return ((AWAIFramework) _framework).GetHistoriesForContact(contactId);
        }

        /// <summary>
        /// Creates a company with only its name set and returns the record the framework gives
        /// back.
        /// </summary>
        public Company CreateCompany(string companyName)
        {
            Company o = new Company();
            o.Name = companyName;

            return (Company) ((AWAIFramework) _framework).CreateCompany(o);
        }

        /// <summary>
        /// Display names of fields holding text, email, URL or yes/no values. These are the names
        /// GenerateFilterCriteria accepts as an exclusion field, since it matches on display names
        /// from the same GetContactFields list.
        /// </summary>
        public List<string> GetContactExclusionFields()
        {
            return GetContactFields().Where(x => x.Type == FieldType.Character
                                                 || x.Type == FieldType.Email
                                                 || x.Type == FieldType.InitialCaps
                                                 || x.Type == FieldType.Lowercase
                                                 || x.Type == FieldType.Memo
                                                 || x.Type == FieldType.Uppercase
                                                 || x.Type == FieldType.Url
                                                 || x.Type == FieldType.YesNo).Select(x => x.DisplayName).ToList();
        }

        /// <summary>
        /// Moves the login clock used by IsLoggedIn; any time more than 20 minutes back makes
        /// IsLoggedIn false at its next check.
        /// </summary>
        public void SetLastLoginTime(DateTime time)
        {
            _lastLoginTime = time;
        }

        /// <summary>
        /// Copies only the name and price of each product.
        /// </summary>
        public List<ProductDto> GetProductsDtoList()
        {
            var lst = new List<ProductDto>();
            ((AWAIFramework) _framework).GetProducts().ForEach(x =>
            {
                lst.Add(new ProductDto() {Name = x.Name, Price = x.Price});
            });

            return lst;
        }

        public List<string> GetProducts()
        {
            return ((AWAIFramework) _framework).GetProducts().Select(x => x.Name).ToList();
        }

        public List<string> GetProcesses()
        {
            return ((AWAIFramework) _framework).GetProcesses().Select(x => x.Name).ToList();
        }

        /// <summary>
        /// The process is matched by exact name, and its stages come from a separate framework call
        /// using the process Id.
        /// </summary>
        public List<string> GetStagesForProcess(string proc)
        {
            var process = ((AWAIFramework) _framework).GetProcesses().FirstOrDefault(x => x.Name == proc);

            return ((AWAIFramework) _framework).GetStagesForProcess(process.Id).Select(x => x.Name).ToList();
        }

        /// <summary>
        /// Creates an opportunity for the first selected contact only, at the named stage of the
        /// named process, then adds one product line, so selectedContacts must hold at least one
        /// ID. Process and stage are matched by exact name, and a missing one throws before
        /// anything is created. The opportunity is created first because the product call needs its
        /// ID.
        /// </summary>
        public void CreateOpportunity(List<Guid> selectedContacts, string subject, int status, string proc, string stage, string prod, decimal quantity, decimal price, decimal total, DateTime closeDate)
        {
            var process = ((AWAIFramework) _framework).GetProcesses().FirstOrDefault(x => x.Name == proc);

            if (process == null)
            {
                throw new Exception("Unable to create opportunity with proc:" + proc);
            }

            
            var actStage = process.Stages.FirstOrDefault(x => x.Name == stage);
            if (actStage == null)
            {

                throw new Exception("Unable to create opportunity with stage:" + stage);
            }

            Guid id = selectedContacts[0];

            Opportunity opp = new Opportunity();
            opp.Name = subject;
            opp.Contacts = new List<ContactLink>()
            {
                new ContactLink()
                {
                    ID = id
                }
            };
            opp.Stage = actStage;
            // The caller's number is cast directly to Status with no range check.
            opp.Status = (Status) status;

            opp.EstimatedCloseDate = closeDate;

            opp = ((AWAIFramework) _framework).CreateOpportunity(opp);

            Product product = new Product();

            // Cost is copied from the first product with exactly the same name, and keeps its
            // default when none matches; price, quantity and total come from the caller and are
            // not recomputed here.
            foreach (Product prod1 in ((AWAIFramework) _framework).GetProducts())
            {
                if (prod1.Name == prod)
                {
                    product.Cost = prod1.Cost;
                    break;
                }
            }

            product.Name = prod;
            product.Price = price;
            product.Quantity = quantity;
            product.Total = total;

            product.Discount = 0;

            ((AWAIFramework) _framework).CreateOpportunityProduct(opp.ID, product);
        }

        /// <summary>
        /// The framework call gets the current user and fromDate as a UTC DateTime and supplies the
        /// candidates; only the upper bound is applied here, keeping activities that start at or
        /// before toDate. With toDate at 17:00, an activity at 17:00 is kept and one at 17:30 is
        /// dropped. A null result gives an empty list.
        /// </summary>
        public List<Activity> GetTaskList(DateTimeOffset fromDate, DateTimeOffset toDate)
        {
            List<Activity> taskList = new List<Activity>();
            List<Activity> retList = ((AWAIFramework) _framework).GetActivitiesScheduledForUserFirstUncleared(
                ((AWAIFramework) _framework).CurrentUserID, fromDate.DateTime.ToUniversalTime());

            if (retList != null)
            {
                foreach (Activity ac in retList)
                {
                    if (ac.StartTime <= toDate)
                    {
                        taskList.Add(ac);
                    }
                }
            }

            return taskList;
        }

        /// <summary>
        /// Finds groups whose name equals groupName, ignoring case, with null treated as empty,
        /// then returns the contacts of the first match; a null group list from the framework gives
        /// null.
        /// </summary>
        public List<Contact> GetGroupContacts(string groupName)
        {
            // Retrieve the group id
            List<FilterCriteria> lstFilterCriteria = new List<FilterCriteria>()
            {
                new FilterCriteria()
                {
                    FieldName = "Name",
                    Operator = Operator.Equal,
                    Value = "'" + (groupName ?? "").Replace("'", "''") + "'",
                    CaseInsensitiveSearch = true
                }
            };
            var retList = ((AWAIFramework) _framework).GetGroups(lstFilterCriteria);
            Group group = null;

            if (retList == null) return null;
            else group = retList.FirstOrDefault();

            return ((AWAIFramework) _framework).GetContactsForGroup(group.ID);
        }

        public List<string> GetAllGroupNames()
        {
            return ((AWAIFramework) _framework).GetGroups().Select(x => x.Name).ToList();
        }

        public void WriteValueToContact(Contact contact, string fieldValue, Field field)
        {
            ((AWAIFramework) _framework).SetFieldValue(contact, field, fieldValue);
        }

        /// <summary>
        /// Writes a value into the contact field with the given display name, matched ignoring case
        /// in the cached list. With OverwriteIfBlank, the write happens only when the current value
        /// is null or an empty string, and a non-empty value returns early; every other update type
        /// always writes. An unknown field name is logged as a warning and nothing is written.
        /// </summary>
        public void WriteStringToAct(string fieldValue, string fieldDisplayName, Contact contact, UpdateType updateType)
        {
            if (string.IsNullOrEmpty(fieldDisplayName))
            {
                return;
            }

            Field actField = ContactFields.FirstOrDefault(x =>
                x.DisplayName.Equals(fieldDisplayName, StringComparison.CurrentCultureIgnoreCase));

            if (actField != null)
            {
                switch (updateType)
                {
                    case UpdateType.OverwriteIfBlank:

                        var value = ((AWAIFramework) _framework).GetFieldValue(contact, actField);
                        // Both break statements fall through to the write below; only a non-empty
                        // existing value reaches the return.
                        if (value != null)
                        {
                            //if blank then just go ahead and update the field
                            if (string.IsNullOrEmpty(value.ToString()))
                            {
                                break;
                            }

                            return;
                        }

                        break;
                }

                ((AWAIFramework) _framework).SetFieldValue(contact, actField, fieldValue);
            }
            else
            {
                Logger.GetInstance.Log("Attempted mapping to nonexist field:" + fieldDisplayName, LogLevel.Warn);
            }
        }


        /// <summary>
        /// String form of the first cached contact field whose alias is "contactname", ignoring
        /// case, or null when there is none.
        /// </summary>
        public string GetNameField()
        {
            return ContactFields.FirstOrDefault(x => x.AliasName.ToLower() == "contactname")?.ToString();
        }

        /// <summary>
        /// String form of the first cached contact field whose alias is "company", ignoring case,
        /// or null when there is none.
        /// </summary>
        public string GetCompanyField()
        {
            return ContactFields.FirstOrDefault(x => x.AliasName.ToLower() == "company")?.ToString();
        }
    }
}
