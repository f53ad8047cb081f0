// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): the Ol* enumerations the add-in names,
// with the members it names plus, where an item needs one, the member for its ordinary state.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderInbox,
        olFolderSentMail,
        olFolderCalendar,
        olFolderContacts,
        olFolderTasks
    }

    public enum OlItemType
    {
        olMailItem,
        olAppointmentItem,
        olContactItem
    }

    public enum OlSensitivity
    {
        olNormal,
        olPrivate,
        olConfidential
    }

    public enum OlMeetingStatus
    {
        olNonMeeting,
        olMeeting,
        olMeetingReceived
    }

    public enum OlResponseStatus
    {
        olResponseNone,
        olResponseAccepted
    }

    public enum OlImportance
    {
        olImportanceNormal,
        olImportanceHigh
    }

    public enum OlBusyStatus
    {
        olBusy
    }

    public enum OlBodyFormat
    {
        olFormatPlain,
        olFormatHTML,
        olFormatRichText
    }

    public enum OlUserPropertyType
    {
        olText
    }

    /// <summary>Recipient types of a meeting, as Recipient.Type numbers.</summary>
    public enum OlMeetingRecipientType
    {
        olRequired = 1
    }

    public enum OlAddressEntryUserType
    {
        olSmtpAddressEntry,
        olExchangeUserAddressEntry,
        olExchangeRemoteUserAddressEntry
    }

    /// <summary>How an attachment is held; the number is also its attach method (PR_ATTACH_METHOD).</summary>
    public enum OlAttachmentType
    {
        olByValue = 1,
        olOLE = 6
    }

    /// <summary>Which icon of a form region Outlook asks for (the add-in takes it as a parameter only).</summary>
    public enum OlFormRegionIcon
    {
    }
}
