namespace Act4Outlook.Shared
{
    public enum HistoryRecordType
    {
        DetailsAndAttachment,
        DetailsAndAttachmentIndividually,
        AttachmentOnly,
        DetailsOnly,
        SubjectOnly
    }
}
