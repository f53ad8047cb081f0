/*
 * Synchronizes Outlook calendar appointments and contacts with records held behind ApiHelper, in
 * both directions. A caller first hands the Outlook Application to the shared instance through
 * Initialize, then runs one of the four sync entry points with a date range or last-sync time, a
 * CancellationToken and a progress callback. Each entry point enumerates source items and passes
 * them one at a time to a per-item Send or Update method. That method links the two sides through
 * the "AWAI_SYNC_ID" text user property stored on the Outlook item. It skips items whose
 * counterpart was modified later on the other side, and releases the COM wrappers it obtains.
 */
using Act4Outlook;
using Act4Outlook.Shared;
using MelriVia.Log;
using MelriVia.OutlookAddin;
using MelriVia.OutlookAddin.Classes;
using MelriVia.Shared;
using AWAI.Framework.Classes;
using DevExpress.XtraRichEdit;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using static Act4Outlook.Shared.ContactFieldData;
using static Microsoft.Office.Interop.Outlook.OlDefaultFolders;
using Activity = AWAI.Framework.Classes.Activity;

namespace MelriVia.OutlookAddin.Classes
{
    /// <summary>
    /// Singleton that holds the Outlook Application used by every Outlook lookup and item creation
    /// in the class.
    /// </summary>
    public sealed class SyncEngine
    {
        #region Props

        /// <summary>
        /// Guards lazy creation of _instance so that concurrent first calls to Instance build only
        /// one engine.
        /// </summary>
        private static readonly object padlock = new object();
        private static SyncEngine _instance = null;
        private static Logger _log = Logger.GetInstance;
        private static int _counter = 0;
        public static int Counter { get => _counter; private set => _counter = value; }
        /// <summary>
        /// Set only by Initialize; every method that calls GetNamespace or CreateItem dereferences
        /// it, so Initialize must run before any sync call.
        /// </summary>
        public Microsoft.Office.Interop.Outlook.Application OutlookApp { get; private set; }

        #endregion Props

        private SyncEngine()
        {
        }

        /// <summary>
        /// Lazily creates the single engine on first access; later calls return the same object.
        /// </summary>
        public static SyncEngine Instance
        {
            get
            {
                // The null check and the assignment both sit inside the lock, so two threads
                // cannot each see null and create separate engines.
                lock (padlock)
                {
                    if (_instance == null)
                        _instance = new SyncEngine();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Direct to the folder and returns a boolean if a file is present in the folder
        /// </summary>
        /// <param name="sFolder"></param>
        /// <returns></returns>
        private static bool GetFolderIncludingFile(string sFolder)
        {
            return Directory.GetFiles(sFolder).Any();
        }

        #region Requirements

        /// <summary>
        /// Stores the Outlook Application for later calls; calling it again replaces the stored
        /// reference for every user of Instance.
        /// </summary>
        public void Initialize(Microsoft.Office.Interop.Outlook.Application outlookApp)
        {
            OutlookApp = outlookApp;
        }

        /// <summary>
        /// Pushes calendar appointments that fall in the range into ApiHelper one at a time and
        /// reports a running count after each one. On cancellation it stops before the next item.
        /// Any exception is logged and ends the whole run.
        /// </summary>
        public void ActivitySyncOutlookToAct(DateTime fromDate, DateTime toDate, string activityType, bool syncNewRecordsOnly, CancellationToken ct, Action<int> progressCallback)
        {
            NameSpace outlookNamespace = null;
            MAPIFolder calendarFolder = null;
            Items calendarItems = null;
            Items filteredItems = null;

            try
            {
                // Get Outlook's native calendar folder
                _log.Log("ActivitySyncOutlookToAct - START");
                _log.Log($"Sync Range: From = {fromDate}");
                _log.Log($"Sync Range: To = {toDate}");

                // Each COM object taken here is held in a local declared above the try, so the
                // finally block can release whatever was obtained before a failure.
                outlookNamespace = OutlookApp.GetNamespace("MAPI");
                calendarFolder = outlookNamespace.GetDefaultFolder(olFolderCalendar);
                calendarItems = calendarFolder.Items;
                // Makes the restricted collection expand recurring series into individual
                // occurrences rather than one master item per series.
                calendarItems.IncludeRecurrences = true;

                // Dates are formatted with the "g" pattern of the current culture, which Restrict
                // parses. An appointment that starts inside the range but ends after toDate fails
                // the [END] <= test and is left out.
                string filter = $"[Start] >= '{fromDate.ToString("g")}' AND [END] <= '{toDate.ToString("g")}'";
                //Create the Filter by using the Items.Restrict() method
                calendarItems.Sort("[Start]");
                // The collection is sorted on [Start] before Restrict is applied; this ordering is
                // needed for recurrence expansion to work when IncludeRecurrences is true.
                filteredItems = calendarItems.Restrict(filter);

                int itemCount = 0;
                // Process the filtered Outlook Items
                if (filteredItems != null)
                {
                    // The foreach casts each item to AppointmentItem, so a non-appointment entry
                    // in the calendar would throw an InvalidCastException into the outer catch.
                    foreach (AppointmentItem item in filteredItems)
                    {
                        // Cancellation is checked before the count is raised, so the last progress
                        // value reported equals the number of items actually handed on.
                        if (ct.IsCancellationRequested)
                        {
                            break;
                        }
                        itemCount++;
                        _log.Log("Activity " + item.Subject + " sync " + item.Start);
                        // Reports a 1-based running count, for example 3 while the third
                        // appointment is being processed. No total is supplied to the callback.
                        progressCallback?.Invoke(itemCount);

                        // Recurring occurrences reach this call but are rejected there, so with
                        // recurrence expansion on, recurring meetings are counted for progress yet
                        // not sent.
                        SendActivityItemToAct(item, syncNewRecordsOnly, activityType);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Only the message is logged. Items already sent before the failure stay sent, and
                // the remaining items are skipped.
                _log.Log("ActivitySyncOutlookToAct " + ex.Message, LogLevel.Error);
            }
            finally
            {
                // Releases the COM wrappers in reverse order of acquisition. The null checks cover
                // a failure that happened before a later wrapper was assigned.
                if (filteredItems != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(filteredItems);

                if (calendarItems != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(calendarItems);

                if (calendarFolder != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(calendarFolder);

                if (outlookNamespace != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(outlookNamespace);
            }
        }

        /// <summary>
        /// Converts one appointment through ApiHelper, then writes the returned record ID back to
        /// the appointment's AWAI_SYNC_ID property and saves it. An appointment that already
        /// carries a parsable ID is skipped when syncNewOnly is set.
        /// </summary>
        private void SendActivityItemToAct(AppointmentItem activity, bool syncNewOnly, string activityType)
        {
            // Recurring appointments are logged as a warning and returned unchanged. They are
            // neither saved nor released here.
            if (activity.IsRecurring)
            {
                Logger.GetInstance.Log(activity.Subject + " is a recurringActivity.", LogLevel.Warning);
                return;
            }

            var converted = ApiHelper.Instance.ParseToActivity(activity, activityType);

            // Determine if an exiting record exists
            Guid currentActivityId = Guid.Empty;

            // Takes the first user property whose name begins with the sync-id text. An unparsable
            // value is swallowed and leaves Guid.Empty, so the appointment is then handled as
            // never synced.
            foreach (UserProperty property in activity.UserProperties)
            {
                if (property.Name.StartsWith("AWAI_SYNC_ID"))
                {
                    try
                    {
                        currentActivityId = Guid.Parse((string)property.Value);
                    }
                    catch
                    {
                    }
                    break;
                }
            }

            // A non-empty ID means the appointment was pushed before.
            if (currentActivityId != Guid.Empty)
            {
                if (syncNewOnly)
                {
                    _log.Log("Activity already synced.");
                    return;
                }

                // Carries the stored ID into the converted object before CreateActivity. The ID
                // returned by the call is what gets written back.
                converted.ID = currentActivityId;
                var id = ApiHelper.Instance.CreateActivity(converted).ID;

                // Outlook's UserProperties collection is 1-based. For example, if the second of
                // three properties is the sync id, userPropertyIndex becomes 2 and that property
                // is removed.
                int userPropertyIndex = 0;
                for (var i = 1; i <= activity.UserProperties.Count; i++)
                {
                    if (activity.UserProperties[i].Name.StartsWith("AWAI_SYNC_ID"))
                    {
                        userPropertyIndex = i;
                        break;
                    }
                }
                // Removing the old property before adding a new one with the same name keeps the
                // appointment from holding a stale ID next to the fresh one.
                activity.UserProperties.Remove(userPropertyIndex);

                // Rewrites the link with the ID the API returned, which may differ from the one
                // sent.
                activity.UserProperties.Add("AWAI_SYNC_ID", OlUserPropertyType.olText).Value = id.ToString();
            }
            else
            {
                // Create a new record (or update the one the appointment's Act property links).
                var id = ApiHelper.Instance.CreateActivity(converted).ID;

                // Stores the returned ID so the next run takes the update branch instead of
                // creating another record.
                activity.UserProperties.Add("AWAI_SYNC_ID", OlUserPropertyType.olText).Value = id.ToString();
            }

            // Persists the new or rewritten sync property.
            activity.Save();
            // Releases the wrapper that the caller's foreach produced; the caller must not touch
            // the item after this returns.
            Marshal.ReleaseComObject(activity);
        }

        private string GetValue(object o)
        {
            if (o != null)
            {
                return o.ToString();
            }
            return "";
        }

        /// <summary>
        /// Thin pass-through that returns only the ID of the object produced by
        /// ApiHelper.CreateActivity.
        /// </summary>
        public Guid CreateOrUpdateActivity(ActivityApiObject activityObject)
        {
            return ApiHelper.Instance.CreateActivity(activityObject).ID;
        }

        /// <summary>
        /// Pulls ApiHelper activities in the range and applies each one to the Outlook calendar. A
        /// null list from the API ends the run quietly.
        /// </summary>
        public void ActivitySyncActToOutlook(DateTime fromDate, DateTime toDate, string activityType, bool syncNewOnly, CancellationToken ct, Action<int> progressCallback)
        {
            _log.Log("ActivitySyncActToOutlook - START");
            _log.Log($"Sync Range: From = {fromDate}");
            _log.Log($"Sync Range: To = {toDate}");

            ApiHelper.Instance.GetTaskList(fromDate, toDate);
            var record = ApiHelper.Instance.GetTaskList(fromDate, toDate);
            // A null result means there is nothing to apply. No error is logged for it.
            if (record == null)
            {
                return;
            }

            var itemCount = 0;
            foreach (var activity in record)
            {
                // Cancellation returns at once, leaving later activities unapplied. Activities
                // already written stay in Outlook.
                if (ct.IsCancellationRequested)
                {
                    return;
                }
                itemCount++;
                progressCallback?.Invoke(itemCount);

                // Progress has already been reported for this activity, even if
                // SendActivityToOutlook then skips it.
                SendActivityToOutlook(activity, syncNewOnly);
            }
        }

        /// <summary>
        /// Finds the appointment tagged with the activity's ID or creates a new tagged one. It then
        /// deletes cleared activities, or overwrites times, body, subject, location and recipients,
        /// and saves.
        /// </summary>
        public void SendActivityToOutlook(Activity activity, bool syncNewOnly)
        {
            AppointmentItem newAppointment = null;

            // StartTime and EndTime are offsets; LocalDateTime converts them to the machine's
            // local clock, which is how Outlook's Start and End are set.
            DateTime positiveDate = activity.StartTime.LocalDateTime;
            DateTime negativeDate = activity.EndTime.LocalDateTime;

            // Determine if an exiting record exists
            newAppointment = GetActivityInOutlookById(activity.ID);

            // Marks whether an existing appointment was found. It drives the sync-new-only exit,
            // the conflict check and the reminder handling below.
            bool update = false;
            if (newAppointment != null)
            {
                update = true;
                // With syncNewOnly set, existing appointments are left untouched.
                if (syncNewOnly) return;
            }
            else
            {
                // Create a new record.
                newAppointment = OutlookApp.CreateItem(OlItemType.olAppointmentItem) as AppointmentItem;

                // Setup the Unique Identifier
                UserProperty myProperty;
                // A newly created item is tagged with the activity ID at once, so
                // GetActivityInOutlookById can find it after it is saved.
                myProperty = newAppointment.UserProperties.Add("AWAI_SYNC_ID", OlUserPropertyType.olText);
                Guid id = activity.ID;
                myProperty.Value = id.ToString();
            }

            // Activity is deleted from act, delete it from outlook and continue.
            if (activity.IsCleared)
            {
                // Deletes the matched appointment. When none existed, the item removed is the one
                // just created, which was never saved.
                newAppointment.Delete();
                Marshal.ReleaseComObject(newAppointment);
                return;
            }

            // The activity exists in Outlook, check for sync date condition.
            DateTime positiveEntryDate = newAppointment.LastModificationTime;
            // Conflict rule for existing appointments: if Outlook's LastModificationTime is later
            // than the activity's Edited time in local time, Outlook's copy is kept. For example,
            // edited at 10:00 and modified in Outlook at 10:05 means the activity is skipped. New
            // items bypass this through the update flag.
            DateTimeOffset EditedDateOffset = activity.Edited;
            // Update only if act is newer.
            if (positiveEntryDate > EditedDateOffset.LocalDateTime && update)
            {
                Logger.GetInstance.Log(activity.Subject + " was changed in Outlook after the last sync.", LogLevel.Warning);
                return;
            }

            // Times are written on both create and update.
            newAppointment.Start = positiveDate;
            newAppointment.End = negativeDate;

            // Reminder settings are copied only when creating, so reminder changes made in Outlook
            // survive later updates. For example, IsAlarmed with LeadMinutes 15 gives a reminder
            // 15 minutes before Start.
            if (!update)
            {
                newAppointment.ReminderSet = activity.IsAlarmed;
                if (newAppointment.ReminderSet)
                {
                    newAppointment.ReminderMinutesBeforeStart = activity.LeadMinutes;
                }
            }

            // All existing recipients are removed first, so the list ends up matching the
            // activity's Contacts rather than adding to old ones.
            if (newAppointment.Recipients.Count > 0)
            {
                // ToList snapshots the recipients before deleting, because removing entries from
                // the live COM collection while enumerating it would shift the remaining
                // positions.
                foreach (Recipient recipient in newAppointment.Recipients.Cast<Recipient>().ToList())
                {
                    recipient.Delete();
                }
            }

            // The body format is chosen by prefix. Text starting with "<html" goes through RTF
            // conversion, text starting with "{\rtf" is stored as RTF bytes, and anything else
            // becomes the plain Body. The match is case-sensitive, so "<HTML" lands in the plain
            // body.
            if (activity.Details?.StartsWith("<html") == true)
            {
                SetHtmlBody(newAppointment, activity.Details);
            }
            else if (activity.Details?.StartsWith("{\\rtf") == true)
            {
                // ASCII encoding turns any non-ASCII character into '?', so the RTF text is
                // expected to carry such characters as RTF escapes.
                newAppointment.RTFBody = System.Text.Encoding.ASCII.GetBytes(activity.Details);
            }
            else
            {
                newAppointment.Body = activity.Details;
            }

            newAppointment.Subject = activity.Subject;
            newAppointment.Location = activity.Location;
            // Keeps the item a plain appointment rather than a meeting, even though recipients are
            // added below.
            newAppointment.MeetingStatus = OlMeetingStatus.olNonMeeting;

            if (activity.Contacts != null)
            {
                foreach (ContactLink contactLink in activity.Contacts)
                {
                    Contact contact;
                    // Each linked contact is fetched to get its email address; the cast assumes
                    // GetContactByID returns a Contact.
                    contact = (Contact)ApiHelper.Instance.GetContactByID(contactLink.ID);
                    // The recipient string is the link's display text followed by the email in
                    // angle brackets, and each recipient is marked as required.
                    newAppointment.Recipients.Add(contactLink?.ToString() + " <" + contact.EmailAddress + ">").Type = (int)OlMeetingRecipientType.olRequired;
                }
            }

            // One Save persists all the changes above, including the recipient list.
            newAppointment.Save();
            _log.Log("Syncing: " + newAppointment.Subject);
            Marshal.ReleaseComObject(newAppointment);
        }

        /// <summary>
        /// Converts HTML to RTF by loading it into a DevExpress RichEditControl and reading back
        /// its RTF. The control is disposed even when the conversion throws.
        /// </summary>
        private static string ConvertHtmlToRtf(string html)
        {
            RichEditControl rt = null;
            string rtf = "";
            try
            {
                rt = new RichEditControl
                {
                    Name = "rtEmail"
                };
                // Setting HtmlText makes the control parse the markup, and reading RtfText then
                // serializes the parsed document as RTF.
                rt.HtmlText = html;
                rtf = rt.RtfText;
                return rtf;
            }
            finally
            {
                if (rt != null) rt.Dispose();
            }
        }

        /// <summary>
        /// Stores HTML as the appointment's RTF body, since it is converted before being assigned
        /// to RTFBody.
        /// </summary>
        private void SetHtmlBody(AppointmentItem appointment, string html)
        {
            // NOTE: Be sure to use the ASCII encoding to avoid
            // conversion problems with Outlook UNICODE setting
            byte[] htmlByte = System.Text.Encoding.ASCII.GetBytes(ConvertHtmlToRtf(html));
            // Assigning RTFBody replaces any existing body content.
            appointment.RTFBody = htmlByte;
        }

        /// <summary>
        /// Finds a specific outlook activity by type and GUID.
        /// </summary>
        /// <param name="id"></param>
        /// <returns>AppointmentItem</returns>
        public AppointmentItem GetActivityInOutlookById(Guid id)
        {
            // Looks up the calendar item whose AWAI_SYNC_ID equals the given GUID and returns the
            // first match. It returns null when nothing matches or when any exception is swallowed
            // below.
            AppointmentItem filteredOutlookAppointment = null;
            try
            {
                NameSpace outlookNamespace = OutlookApp.GetNamespace("MAPI");
                MAPIFolder calendarFolder = outlookNamespace.GetDefaultFolder(olFolderCalendar);
                Items calendarItems = calendarFolder.Items;
                calendarItems.IncludeRecurrences = true;

                // Restricts on the user-defined property by name, so only items carrying that
                // property can match. Guid.ToString gives the hyphenated form, the same form
                // written when items are tagged.
                string filter = $"[AWAI_SYNC_ID] = '{id}' ";

                Items filteredItems = calendarItems.Restrict(filter);

                //Create the Filter by using the Items.Restrict() method
                if (filteredItems != null)
                {
                    // Returns on the first match; a duplicate tag on a second item is never seen.
                    foreach (AppointmentItem foundItem in filteredItems)
                    {
                        filteredOutlookAppointment = foundItem;
                        _log.Log("Found " + foundItem.Subject + " sync " + foundItem.Start);
                        return filteredOutlookAppointment;
                    }
                }
                ////Release the Outlook objects from memory.
                if (filteredItems != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(filteredItems);
                if (calendarItems != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(calendarItems);
                if (calendarFolder != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(calendarFolder);
                if (outlookNamespace != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(outlookNamespace);
            }
            catch
            {
            }
            // Reached when no item matched or an exception was swallowed; in both cases the result
            // is null.
            return filteredOutlookAppointment;
        }

        #region Common Methods

        /// <summary>
        /// Searches all folders in the Outlook instance for (MailItem) items that match the passed ID.
        /// Technically, this method searches for the id within the message body, but it's unlikely to
        /// appear anywhere but the office identifier at the bottom (but that's just a limitation).
        /// </summary>
        /// <param name="id">The UUID to search for.</param>
        /// <returns>The (MailItem), if found, or null.</returns>
        public MailItem GetMessageById(string id)
        {
            // Searches every store for a mail item whose searched property contains the id. In
            // each store the "Recipient Cache" folder under the root is checked first, then the
            // whole tree is walked from the root, and the search stops at the first hit.
            Folder searchFolder;
            MailItem foundItem = null;

            var outlookNamespace = OutlookApp.GetNamespace("MAPI");

            try
            {
                // Stores are visited in the order the namespace lists them; a hit in an earlier
                // store stops the search.
                foreach (Store store in outlookNamespace.Stores)
                {
                    Folder rootFolder = store.GetRootFolder() as Folder;

                    // FindFolder returns null when the store has no such folder, and the store is
                    // then searched only by the recursive walk.
                    searchFolder = FindFolder(rootFolder, "Recipient Cache");

                    if (searchFolder != null)
                    {
                        foundItem = SearchFolderItems(searchFolder, id);
                        if (foundItem != null)
                            break;
                    }

                    // The recursive walk starts at the root, so it passes through the Recipient
                    // Cache folder a second time.
                    foundItem = SearchFolders(rootFolder, id);

                    if (foundItem != null)
                    {
                        break;
                    }
                }
            }
            catch (System.Exception e)
            {
                // An exception ends the search across all stores, and the current result, usually
                // null, is returned.
                _log.Log("Exception in GetMessageById : " + e.Message, LogLevel.Error);
            }
            return foundItem;
        }

        /// <summary>
        /// Finds a specific folder in a outlook subtree.
        /// </summary>
        /// <param name="folder">The outlook folder to begin with (subtree)</param>
        /// <param name="folderName">The name of the folder to look for</param>
        /// <returns></returns>
        private Folder FindFolder(Folder folder, string folderName)
        {
            try
            {
                // Looks up a direct child by name. Outlook throws when the name is absent, and
                // that exception is turned into a null return below.
                return folder.Folders[folderName] as Folder;
            }
            catch (System.Exception) { } //if it doesn't exist, would throw a System.Exception (would be nice if it threw something else...)

            return null;
        }

        /// <summary>
        /// Recursively searches the specific outlook folder and its children
        /// for an outlook (MailItem) that contains the id in the message body.
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private MailItem SearchFolders(Folder folder, string id)
        {
            // Depth-first, pre-order search: the folder's own items come first, then each
            // subfolder in turn, stopping at the first match. An exception is logged and yields
            // null for that folder and its unvisited children.
            MailItem foundItem = null;

            try
            {
                // First search the base folder
                foundItem = SearchFolderItems(folder, id);

                // If not found, then search any sub-folders
                if (foundItem == null)
                {
                    foreach (Folder subfolder in folder.Folders)
                    {
                        // Recursion depth follows folder nesting depth.
                        foundItem = SearchFolders(subfolder, id);

                        if (foundItem != null)
                            break;
                    }
                }
            }
            catch (System.Exception e)
            {
                _log.Log("Exception in searchFolders for folder " + folder.Name + ": " + e.Message, LogLevel.Error);
            }

            return foundItem;
        }

        /// <summary>
        /// Searches the outlook folder's items (mail items) for any containing the id in the body text.
        /// Unfortunately, Outlook doesn't provide an easy SELECT option, so we have to grab all the items
        /// and check each one individually.  This could lead to a pretty slow operation depending on the
        /// number and size of the items in the inbox.
        /// </summary>
        /// <param name="folder">The folder to search.</param>
        /// <param name="id">The id to search for.</param>
        /// <returns>The (MailItem), if found, or null.</returns>
        private MailItem SearchFolderItems(Folder folder, string id)
        {
            // Runs a single DASL Find over the folder's items instead of iterating them.
            MailItem foundItem = null;

            Items outlookItems = folder.Items;
            // Builds a LIKE substring match with single quotes doubled, so the id a'b becomes
            // '%a''b%'. A null id gives '%%', which matches any item that has the property.
            string strSearch = "@SQL=\"http://schemas.microsoft.com/mapi/proptag/0x001A001F\" LIKE '%" + id?.Replace("'", "''") + "%'";

            try
            {
                // Run the search against the folder's items
                foundItem = outlookItems.Find(strSearch) as MailItem;

                // Find returns the first matching item. The "as MailItem" cast turns a non-mail
                // match into null, and the folder is then reported as having no match.
                if (foundItem != null)
                {
                    _log.Log("Found " + foundItem.Subject + " in folder " + folder.Name);
                    return foundItem;
                }
                else
                    return null;
            }
            catch (System.Exception e)
            {
                _log.Log("Exception in searchFolders for folder " + folder.Name + ": " + e.ToString(), LogLevel.Error);
            }
            finally
            {
                // The Items collection is released even on the early return; the found item itself
                // is returned to the caller unreleased.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(outlookItems);
            }
            return null;
        }

        #endregion Common Methods

        #endregion Requirements

        #region ToActMethods

        /**
		 * Determines if the current Act! contact is modified since last sync
		 */

        public bool IsAfterEditDate(Contact x, DateTime originalLastSync)
        {
            // The comparison is inclusive, so a contact edited exactly at the last-sync time is
            // still synced again.
            return x.Edited.LocalDateTime >= originalLastSync;
        }

        private string GetActContactFieldValue(Contact contact, string fieldName)
        {
            // Delegates field lookup to ApiHelper; the field name comes from the caller's
            // ContactFieldMap.
            return ApiHelper.Instance.GetActContactFieldValue(contact, fieldName);
        }

        #region FromActToOutlook

        /// <summary>
        /// Searches for a specific Outlook Contact by GUID
        /// </summary>
        /// <param name="id">The GUID stored in the contact's sync property</param>
        /// <returns></returns>
        public ContactItem GetContactInOutlookById(Guid id)
        {
            // Returns the first contact in the default Contacts folder whose AWAI_SYNC_ID equals
            // the GUID, or null. The folder, items and namespace wrappers are released in finally.
            NameSpace outlookNamespace = null;
            MAPIFolder contactFolder = null;
            Items contacts = null;
            ContactItem foundItem = null;

            try
            {
                outlookNamespace = OutlookApp.GetNamespace("MAPI");
                contactFolder = outlookNamespace.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                contacts = contactFolder.Items;
                // Same property filter as the calendar lookup, so the tags written by both sync
                // directions are found with the same string form.
                string filter = "[AWAI_SYNC_ID] = '" + id.ToString() + "'";
                Items filteredItems = contacts.Restrict(filter);

                //Create the Filter by using the Items.Restrict() method
                if (filteredItems != null)
                {
                    foreach (ContactItem foundItem1 in filteredItems)
                    {
                        foundItem = foundItem1;

                        _log.Log("Found " + foundItem1.FullName);
                        // Returning from inside the try still runs the finally releases before the
                        // caller receives the contact.
                        return foundItem;
                    }
                }
            }
            catch (System.Exception ex)
            {
                _log.Log(ex.Message, LogLevel.Error);
            }
            finally
            {
                if (contacts != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(contacts);
                }

                if (contactFolder != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(contactFolder);
                }

                if (outlookNamespace != null)
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(outlookNamespace);
                }
            }
            // Reached when the filter matched nothing or an exception was logged.
            return null;
        }

        #endregion FromActToOutlook

        #region SynchronizeOutlookToAct

        /// <summary>
        /// Copies the contacts in an ApiHelper group into Outlook when they were edited since the
        /// last sync. It matches each one by sync ID, creates missing ones, and skips existing
        /// contacts that changed later in Outlook.
        /// </summary>
        public void ContactSyncActToOutlook(DateTime originalLastSync, string groupName, bool syncNew, ContactFieldMap map,
            HashSet<string> fieldsToDupeCheck, string overwriteAction, CancellationToken token, Action<int> progressCallback)
        {
            _log.Log("ContactSyncActToOutlook - START.");
            // MinValue signals that no sync has happened yet; it is replaced with a fixed early
            // date so every group contact passes the edit-date check.
            if (originalLastSync == DateTime.MinValue)
            {
                originalLastSync = new DateTime(1990, 01, 01);
            }

            List<Contact> outEntries = ApiHelper.Instance.GetGroupContacts(groupName);
            Logger.GetInstance.Log($"Contacts found in group: " + outEntries?.Count);

            var itemCount = 0;
            // A null group list from ApiHelper is treated as empty.
            if (outEntries != null)
                foreach (Contact x in outEntries)
                {
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    // Only contacts edited since the last sync are counted, so progress values
                    // track processed contacts rather than positions in the group list.
                    if (IsAfterEditDate(x, originalLastSync))
                    {
                        itemCount++;
                        progressCallback?.Invoke(itemCount);
                        Logger.GetInstance.Log($"Synchronizing: {x} {itemCount.ToString()}");

                        //Find Existing Contact in Outlook
                        ContactItem matchItem1 = GetContactInOutlookById(x.ID);
                        // Creation bypasses the timestamp conflict check, which applies only to
                        // contacts already in Outlook.
                        var creating = false;
                        if (matchItem1 == null)
                        {
                            _log.Log("No matches in Outlook, so creating new Outlook Contact");

                            //Create New Contact in Outlook
                            matchItem1 = (ContactItem)OutlookApp.CreateItem(OlItemType.olContactItem);
                            creating = true;
                        }
                        else if (syncNew) continue;
                        // See if this contact has been modified since last sync from Outlook or Act.
                        if (matchItem1.LastModificationTime > x.Edited.LocalDateTime && !creating)
                        {
                            // The Outlook copy was changed after the record's Edited time, so it
                            // is kept. For example, a record edited at 09:00 with Outlook modified
                            // at 09:30 is skipped.
                            _log.Log($"This contact has been modified after last Outlook to Act sync. No update necessary");
                            _log.Log("Outlook Name: " + matchItem1.FullName);
                            continue;
                        }
                        // Assign fields

                        matchItem1.FirstName = x.FirstName;
                        // Each Outlook field is filled from the record field that the map names.
                        // Replacing a map entry changes which record field feeds that Outlook
                        // property.
                        matchItem1.LastName = x.LastName;
                        matchItem1.FullName = x.FullName;
                        // Calls ApiHelper directly; this gives the same result as the private
                        // wrapper used on the following lines.
                        matchItem1.IMAddress = ApiHelper.Instance.GetActContactFieldValue(x, map.IMAddress);
                        matchItem1.Department = GetActContactFieldValue(x, map.Department);
                        matchItem1.WebPage = GetActContactFieldValue(x, map.Website);

                        matchItem1.BusinessTelephoneNumber = GetActContactFieldValue(x, map.PrimaryPhone);
                        matchItem1.HomeTelephoneNumber = GetActContactFieldValue(x, map.HomePhone);
                        matchItem1.MobileTelephoneNumber = GetActContactFieldValue(x, map.MobilePhone);
                        matchItem1.BusinessFaxNumber = GetActContactFieldValue(x, map.FaxPhone);
                        matchItem1.OtherTelephoneNumber = GetActContactFieldValue(x, map.OtherPhone);

                        matchItem1.Email1Address = GetActContactFieldValue(x, map.Email1);
                        matchItem1.Email2Address = GetActContactFieldValue(x, map.Email2);
                        matchItem1.Email3Address = GetActContactFieldValue(x, map.Email3);

                        matchItem1.BusinessAddressStreet = GetActContactFieldValue(x, map.BusAddress);
                        matchItem1.BusinessAddressCity = GetActContactFieldValue(x, map.BusCity);
                        matchItem1.BusinessAddressState = GetActContactFieldValue(x, map.BusProvince);
                        matchItem1.BusinessAddressPostalCode = GetActContactFieldValue(x, map.BusPostalCode);
                        matchItem1.BusinessAddressCountry = GetActContactFieldValue(x, map.BusCountry);

                        matchItem1.HomeAddressStreet = GetActContactFieldValue(x, map.HomeAddress);
                        matchItem1.HomeAddressCity = GetActContactFieldValue(x, map.HomeCity);
                        matchItem1.HomeAddressState = GetActContactFieldValue(x, map.HomeProvince);
                        matchItem1.HomeAddressPostalCode = GetActContactFieldValue(x, map.HomePostalCode);
                        matchItem1.HomeAddressCountry = GetActContactFieldValue(x, map.HomeCountry);

                        matchItem1.OtherAddressStreet = GetActContactFieldValue(x, map.OtherAddress);
                        matchItem1.OtherAddressCity = GetActContactFieldValue(x, map.OtherCity);
                        matchItem1.OtherAddressState = GetActContactFieldValue(x, map.OtherProvince);
                        matchItem1.OtherAddressPostalCode = GetActContactFieldValue(x, map.OtherPostalCode);
                        matchItem1.OtherAddressCountry = GetActContactFieldValue(x, map.OtherCountry);

                        matchItem1.JobTitle = GetActContactFieldValue(x, map.JobTitle);
                        matchItem1.CompanyName = GetActContactFieldValue(x, map.Company);
                        // Reminders are switched off on every synced contact.
                        matchItem1.ReminderSet = false;

                        //Setup the Unique Identifier
                        UserProperty myProperty;
                        // Writes the record ID into the sync property so the next run's
                        // GetContactInOutlookById finds this contact.
                        myProperty = matchItem1.UserProperties.Add("AWAI_SYNC_ID", OlUserPropertyType.olText);
                        myProperty.Value = x.ID.ToString();

                        matchItem1.Save();

                        // Released after saving; the contact is not used again in this iteration.
                        Marshal.ReleaseComObject(matchItem1);
                    }
                }
        }

        /// <summary>
        /// Synchronizes Outlook Contacts to Act.
        /// </summary>
        /// <param name="map"></param>
        /// <param name="fieldsToDupeCheck"></param>
        public void ContactSyncOutlookToAct(DateTime lastSyncTime, bool syncNew, ContactFieldMap map,
            HashSet<string> fieldsToDupeCheck, string overwriteAction, CancellationToken token, Action<int> progressCallback)
        {
            // Pushes Outlook contacts modified since lastSyncTime into ApiHelper. A failure on one
            // contact is logged and the loop moves on; a failure outside the loop ends the run.
            _log.Log("ContactSyncOutlookToAct - START.");
            try
            {
                // Grab the Outlook Contacts Folder
                NameSpace outlookNamespace = OutlookApp.GetNamespace("MAPI");
                MAPIFolder contactFolder = outlookNamespace.GetDefaultFolder(OlDefaultFolders.olFolderContacts);

                // Restrict uses the culture-specific "g" text of the time, so only contacts
                // modified at or after it are enumerated.
                Items scopedItems = contactFolder.Items.Restrict("[LastModificationTime] >= '" + lastSyncTime.ToString("g") + "'");

                int itemCount = 0;
                // Loop through the contacts, updating Act!'s Outlook custom fields.
                if (scopedItems != null)
                {
                    // OfType skips entries that are not ContactItem, such as distribution lists,
                    // without counting them for progress.
                    foreach (ContactItem item in scopedItems.OfType<ContactItem>())
                    {
                        if (token.IsCancellationRequested)
                        {
                            break;
                        }

                        itemCount++;
                        progressCallback?.Invoke(itemCount);

                        // The per-contact try keeps one bad contact, for example one whose sync
                        // property is not a GUID, from stopping the rest.
                        try
                        {
                            SendContactItemToAct(item, syncNew, map, fieldsToDupeCheck, overwriteAction);
                        }
                        catch (System.Exception ex)
                        {
                            _log.Log("ContactSyncOutlookToAct " + ex.Message, LogLevel.Error);
                        }
                    }
                    // Released only when the restricted collection is non-null.
                    Marshal.ReleaseComObject(scopedItems);
                }
                Marshal.ReleaseComObject(contactFolder);
                Marshal.ReleaseComObject(outlookNamespace);
            }
            catch (System.Exception ex)
            {
                _log.Log("ContactSyncOutlookToAct " + ex.Message, LogLevel.Error);
            }
        }

        public void SendContactItemToAct(ContactItem contact, bool syncNewOnly, ContactFieldMap map,
            HashSet<string> fieldsToDupeCheck, string overwriteAction)
        {
            // Copies the Outlook contact's fields into a ContactFieldObject and finds its record
            // in this order: the AWAI_SYNC_ID tag, then the duplicate-check fields. If neither
            // matches, it creates a new record, fills it and tags the Outlook contact.
            Logger.GetInstance.Log("+ Syncing Outlook contact " + contact.FullName);
            ContactFieldObject outFields = new ContactFieldObject();

            outFields.FullName = contact.FullName;
            outFields.Birthday = contact.Birthday;
            outFields.IMAddress = contact.IMAddress;
            outFields.Department = contact.Department;
            outFields.Website = contact.WebPage;

            outFields.Company = contact.CompanyName;
            outFields.Email1 = contact.Email1Address;
            outFields.Email2 = contact.Email2Address;
            outFields.Email3 = contact.Email3Address;
            outFields.BusAddress = contact.BusinessAddressStreet;
            outFields.HomeAddress = contact.HomeAddressStreet;
            outFields.MailingAddress = contact.MailingAddressStreet;
            outFields.OtherAddress = contact.OtherAddressStreet;
            outFields.BusCity = contact.BusinessAddressCity;
            outFields.HomeCity = contact.HomeAddressCity;
            outFields.MailingCity = contact.MailingAddressCity;
            outFields.OtherCity = contact.OtherAddressCity;
            outFields.BusProvince = contact.BusinessAddressState;
            outFields.HomeProvince = contact.HomeAddressState;
            outFields.MailingProvince = contact.MailingAddressState;
            outFields.OtherProvince = contact.OtherAddressState;
            outFields.BusPostalCode = contact.BusinessAddressPostalCode;
            outFields.HomePostalCode = contact.HomeAddressPostalCode;
            outFields.MailingPostalCode = contact.MailingAddressPostalCode;
            outFields.OtherPostalCode = contact.OtherAddressPostalCode;
            outFields.BusCountry = contact.BusinessAddressCountry;
            outFields.HomeCountry = contact.HomeAddressCountry;
            outFields.MailingCountry = contact.MailingAddressCountry;
            outFields.OtherCountry = contact.OtherAddressCountry;
            outFields.PrimaryPhone = contact.BusinessTelephoneNumber;
            outFields.HomePhone = contact.HomeTelephoneNumber;
            outFields.MobilePhone = contact.MobileTelephoneNumber;
            outFields.FaxPhone = contact.BusinessFaxNumber;
            outFields.OtherPhone = contact.OtherTelephoneNumber;
            outFields.JobTitle = contact.JobTitle;

            ContactFieldObject x = outFields;

            Logger.GetInstance.Log($"contactFieldNames");
            Logger.GetInstance.Log($"contactFieldValues");

            HashSet<Guid> actConIDs;

            // Most preferably match by the ID in Outlook
            // Match by the duplicate check fields next
            actConIDs = FindDuplicateContactById(contact);

            // Falls back to matching on the chosen duplicate-check fields when there is no usable
            // ID tag.
            if (actConIDs == null || actConIDs.Count == 0)
            {
                actConIDs = ApiHelper.Instance.FindDuplicateContact(map, fieldsToDupeCheck, x);
            }

            if (actConIDs == null || actConIDs.Count == 0)
            {
                // There is no match for this Outlook contact in this Act! db, so create a new Act! contact
                Logger.GetInstance.Log("3 Create new contact...");
                // Creates a record holding only the name, then overwrites it with every mapped
                // field.
                actConIDs = this.CreateEmptyContact(x.FullName);
                Guid foundCRECID = UpdateContact(actConIDs, map, x, UpdateType.Overwrite, null, null, null);
                // Tagging the Outlook contact with the new ID and saving makes the next run match
                // by ID instead of by duplicate fields.
                contact.UserProperties.Add("AWAI_SYNC_ID", OlUserPropertyType.olText, Type.Missing, Type.Missing).Value = foundCRECID.ToString();
                contact.Save();
                Logger.GetInstance.Log("4 Create Complete " + x.FullName);
                return;
            }
            else if (syncNewOnly)
            {
                // A match exists but only new contacts are wanted, so nothing is written.
                return;
            }
            // This contact is already synced.
            Contact existingOutlookContact = ApiHelper.Instance.GetContactByID(actConIDs.ToArray()[0]);
            // if the contact hasn't been modified since the last sync
            if (existingOutlookContact.Edited > (DateTimeOffset)contact.LastModificationTime)
            {
                // The record's Edited time is later than Outlook's LastModificationTime, which the
                // cast reads as local time, so the record side is kept. For example, a record
                // edited at 11:00 against an Outlook change at 10:45 is ignored.
                _log.Log("Not modified in Outlook after last sync. Ignoring.");
                return;
            }

            // Only the first matched ID is updated below, even when Count reports several.
            Logger.GetInstance.Log("5 Linking to Contact in Act: " + actConIDs.Count + ", Sync Option: " + overwriteAction);

            // STEP 2: If overwrite, delete and create new, if the record exists then update
            if (overwriteAction == OVERWRITE_ACT_IF_BLANK)
            {
                // OverwriteIfBlank is passed to every field write, and the meaning of that mode is
                // applied inside ApiHelper.WriteStringToAct.
                UpdateContact(actConIDs, map, x, UpdateType.OverwriteIfBlank, null, null, null);
                Logger.GetInstance.Log("6 SyncDone");
            }
            else if (overwriteAction == OVERWRITE_ACT)
            {
                // Overwrite mode is the same mode used when creating a record.
                UpdateContact(actConIDs, map, x, UpdateType.Overwrite, null, null, null);

                Logger.GetInstance.Log("6 SyncDone");
            }
            else
            {
                // Any other overwriteAction value leaves the matched record unchanged.
                Logger.GetInstance.Log("Unknown option: Do nothing");
            }
        }

        private HashSet<Guid> FindDuplicateContactById(ContactItem contact)
        {
            // Returns a one-element set holding the GUID from the contact's sync property when
            // ApiHelper still finds that record. It returns null when the property is absent or
            // the record is gone.
            object searchValue = null;
            HashSet<Guid> actConIDs = new HashSet<Guid>();
            // Find looks up the property by name and type and returns null when the contact has
            // none.
            UserProperty property = contact.UserProperties.Find("AWAI_SYNC_ID", OlUserPropertyType.olText);
            if (property != null)
            {
                searchValue = property.Value;
            }

            if (searchValue == null)
            {
                return null;
            }

            // Guid.Parse throws on non-GUID text; the exception goes to the caller's per-contact
            // catch.
            Guid dbID = Guid.Parse(searchValue.ToString());

            // A tag pointing at a record that no longer exists is ignored, so the caller falls
            // back to the duplicate search.
            if (ApiHelper.Instance.GetContactByID(dbID) == null)
            {
                return null;
            }
            return new HashSet<Guid>() { dbID };
        }

        /**
		 * Creates a contact in Act! with no minimum values except the name.
		 */

        public HashSet<Guid> CreateEmptyContact(string fullName)
        {
            // Creates a record with only FullName set and returns its ID in a one-element set, in
            // the shape UpdateContact expects.
            Logger.GetInstance.Log("Creating New ACT contact " + fullName);

            // Create new record and set initial required fields
            Contact newCont = new Contact();
            newCont.FullName = fullName;

            // The object returned by CreateContact carries the new ID; the local object sent in is
            // replaced by it.
            newCont = ApiHelper.Instance.CreateContact(newCont);

            Logger.GetInstance.Log("Create Complete " + newCont.ID.ToString());

            return new HashSet<Guid>() { newCont.ID };
        }

        private void AssignRecord(Contact contact, object records, string type)
        {
            if (records == null) return;
            try
            {
                if (type == RecordType.Company)
                {
                }
                else if (type == RecordType.Group)
                {
                }
                else if (type == RecordType.Opportunity)
                {
                }
            }
            catch (System.Exception ex)
            {
                _log.Log(ex.ToString(), LogLevel.Error);
            }
        }

        /**
		 * Updates an Act! contact 'vNew' with the fields from an Outlook 'src' contact.
		 */

        public Guid UpdateContact(HashSet<Guid> lstConID, ContactFieldMap contactFieldNames, ContactFieldObject contactFieldValues,
            UpdateType updateType, List<object> Company, List<object> GroupList, List<object> OppList)
        {
            // Uses the first element of the set. HashSet order is not defined, so with several IDs
            // which one gets updated is not specified.
            Contact vNew = ApiHelper.Instance.GetContactByID(lstConID.ElementAt(0));

            _log.Log($"Updating the contact: {vNew}");

            AssignRecord(vNew, Company, RecordType.Company);
            AssignRecord(vNew, GroupList, RecordType.Group);
            AssignRecord(vNew, OppList, RecordType.Opportunity);

            // Replaces the name and company entries in the caller's map with the fields ApiHelper
            // reports. The change persists on the map object after this call.
            contactFieldNames.FullName = ApiHelper.Instance.GetNameField();

            contactFieldNames.Company = ApiHelper.Instance.GetCompanyField();

            ApiHelper.Instance.WriteStringToAct(contactFieldValues.FullName, contactFieldNames.FullName, vNew, updateType);
            // The birthday is written as text in the current culture's short date pattern.
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.Birthday.ToShortDateString(), contactFieldNames.Birthday, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.BusAddress, contactFieldNames.BusAddress, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.BusCity, contactFieldNames.BusCity, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.BusCountry, contactFieldNames.BusCountry, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.BusPostalCode, contactFieldNames.BusPostalCode, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.BusProvince, contactFieldNames.BusProvince, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.Company, contactFieldNames.Company, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.Department, contactFieldNames.Department, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.Email1, contactFieldNames.Email1, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.Email2, contactFieldNames.Email2, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.Email3, contactFieldNames.Email3, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.FaxPhone, contactFieldNames.FaxPhone, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.HomeAddress, contactFieldNames.HomeAddress, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.HomeCity, contactFieldNames.HomeCity, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.HomeCountry, contactFieldNames.HomeCountry, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.HomePhone, contactFieldNames.HomePhone, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.HomePostalCode, contactFieldNames.HomePostalCode, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.HomeProvince, contactFieldNames.HomeProvince, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.IMAddress, contactFieldNames.IMAddress, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.MailingAddress, contactFieldNames.MailingAddress, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.MailingCity, contactFieldNames.MailingCity, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.MailingCountry, contactFieldNames.MailingCountry, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.MailingPostalCode, contactFieldNames.MailingPostalCode, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.MailingProvince, contactFieldNames.MailingProvince, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.MobilePhone, contactFieldNames.MobilePhone, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.OtherAddress, contactFieldNames.OtherAddress, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.OtherCity, contactFieldNames.OtherCity, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.OtherCountry, contactFieldNames.OtherCountry, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.OtherPhone, contactFieldNames.OtherPhone, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.OtherPostalCode, contactFieldNames.OtherPostalCode, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.OtherProvince, contactFieldNames.OtherProvince, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.PrimaryPhone, contactFieldNames.PrimaryPhone, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.Website, contactFieldNames.Website, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.Department, contactFieldNames.Department, vNew, updateType);
            ApiHelper.Instance.WriteStringToAct(contactFieldValues.JobTitle, contactFieldNames.JobTitle, vNew, updateType);

            // After all field writes are applied to vNew, the updated object is passed to
            // ApiHelper.UpdateContact.
            ApiHelper.Instance.UpdateContact(vNew);

            // The returned ID is what SendContactItemToAct stores in the Outlook contact's sync
            // property.
            return vNew.ID;
        }

        #endregion SynchronizeOutlookToAct

        #endregion ToActMethods
    }
}
