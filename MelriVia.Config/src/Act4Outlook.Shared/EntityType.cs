namespace Act4Outlook.Shared
{
    /// <summary>The kinds of Act! record that the link dialogs (EntityLinkForm) look up; Account is the companies' other name.</summary>
    public enum EntityType
    {
        Contact,
        Company,
        Account,
        Group,
        Opportunity
    }
}
