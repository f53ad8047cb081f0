namespace MelriVia.Shared
{
    /// <summary>
    /// The id's of the various dataset functions that can be requested by the AW3 Pane
    /// </summary>
    public enum ApiGetCommand {
        Invalid = 0,
        ContactFields = 1,
        ActivityTypes = 2,
        HistoryTypes = 3,
        AutoAttachDisplayName = 4,
        EmailFieldName = 5,
        ContactNameFieldName = 6,
        ContactCompanyFieldName = 7,
        CompanyFields = 8,
        GroupFields = 9,
        OppFields = 10,
        DefaultContactLookupColumns = 11,
        DefaultCompanyLookupColumns = 12,
        DefaultGroupLookupColumns = 13,
        DefaultOppLookupColumns = 14,
        MyEmailAddresses= 15,
        ActiveUsers = 16,
        CurrentUserContactName = 17,
        PriorityTypes = 18,
        MyContactRecord = 19
    };

    /// <summary>
    /// The id's of the various contact api functions that can be requested by the AW3 Pane
    /// </summary>
    public enum ApiContactCommand {
        Invalid = 0,
        CreateEmptyContact = 1,
        UpdateContactField = 2,
        GetContactNameByID = 3,
        LookupContactsByFilter = 4,
        CreateContactWithName = 5,
        GetFieldValue = 6,
        GetContactEmailAddress = 7
    };

    /// <summary>
    /// The id's of the various company api functions that can be requested by the AW3 Pane
    /// </summary>
    public enum ApiCompanyCommand
    {
        Invalid = 0,
        GetCompanyNameByID = 1,
        GetFieldValue = 2
    };

    /// <summary>
    /// The id's of the various Opp api functions that can be requested by the AW3 Pane
    /// </summary>
    public enum ApiOppCommand
    {
        Invalid = 0,
        GetOppNameByID = 1,
        GetFieldValue = 2
    };

    /// <summary>
    /// The id's of the various Group api functions that can be requested by the AW3 Pane
    /// </summary>
    public enum ApiGroupCommand
    {
        Invalid = 0,
        GetGroupNameByID = 1,
        GetFieldValue = 2
    };

    /// <summary>
    /// The id's of the various Activity api functions that can be requested by the AW3 Pane
    /// </summary>
    public enum ApiActivityCommand
    {
        Invalid = 0,
        CreateOrUpdateActivity = 1,
        RegardingTypes = 2
    };

    /// <summary>
    /// The id's of the various History api functions that can be requested by the AW3 Pane
    /// </summary>
    public enum ApiHistoryCommand
    {
        Invalid = 0,
        GetHistoriesForContact = 1,
        GetHistoryHeadersByContactID = 2,
        GetHistoryDetailsByID = 3
    };

    public enum LookupCommand
    {
        Invalid = 0,
        LookupContactsWithFilter = 1,
        LookupCompaniesWithFilter = 2,
        LookupGroupsWithFilter = 3,
        LookupOppsWithFilter = 4,
        Contacts = LookupContactsWithFilter,
        Companies = LookupCompaniesWithFilter,
        Groups = LookupGroupsWithFilter,
        Opportunities = LookupOppsWithFilter,
        GetMaxRecordLimit = 5
    };

    public enum UpdateType
    {
        None = 0,
        Overwrite = 1,
        OverwriteIfBlank = 2
    };

    public enum ErrorType {
        None = 0,
        General = 1,
        NotLoggedIn = 2,
        InvalidArgument = 3
    };

}
