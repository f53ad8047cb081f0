namespace Act4Outlook.Shared
{
    public enum HistoryRecordType
    {
        DetailsAndAttachment,
        DetailsAndAttachmentIndividually,
        AttachmentOnly,
        DetailsOnly,
        SubjectOnly,

        // SendToActForm's names. EMAIL: a mail filed by hand, its details with the .msg attached.
        // Contact .. Email: the five entries of its record-type list, in the order of the values above.
        EMAIL = DetailsAndAttachmentIndividually,
        Contact = DetailsAndAttachment,
        Master = DetailsAndAttachmentIndividually,
        Folder = AttachmentOnly,
        Billing = DetailsOnly,
        Email = SubjectOnly,

        // RalleNix's settings screen: its history-type list, entries 0-4 (it casts them to list positions).
        Activity = DetailsAndAttachment,
        OutlookActivity = DetailsAndAttachmentIndividually,
        SalesActivity = AttachmentOnly,
        Standard = DetailsOnly,
        TimedActivity = SubjectOnly
    }
}
