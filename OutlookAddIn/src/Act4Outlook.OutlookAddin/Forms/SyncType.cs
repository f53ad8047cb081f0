namespace Act4Outlook.OutlookAddin.Forms
{
    /// <summary>What SyncNowForm syncs, and in which direction.</summary>
    public enum SyncType
    {
        OutlookToAct, ActToOutlook, ActivitiesOutlookToAct, ActivitiesActToOutlook, Contacts, Activities,
        O365ToACT = OutlookToAct, ACTToO365 = ActToOutlook, O365ToACTActivity = ActivitiesOutlookToAct, ACTActivityToO365 = ActivitiesActToOutlook,
        ContactsUpload = OutlookToAct, ContactsDownload = ActToOutlook, ContactsSync = Contacts,
        CalendarUpload = ActivitiesOutlookToAct, CalendarDownload = ActivitiesActToOutlook, CalendarSync = Activities
    }
}
