/*
 * Named choices of contacts to include, with fixed values from 0 to 4.
 */
namespace Mailmerge4Act.Plugin.Classes.ScheduleSend
{
    public enum ContactsToInclude
    {
        None = 0,
        CurrentContact = 1,
        CurrentLookup = 2,
        AllContacts = 3,
        Group = 4,
    }
}
