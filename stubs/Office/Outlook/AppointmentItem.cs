// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): a calendar item (appointment or meeting).
// A new one enters the Calendar when first saved (the Calendar's Items raise ItemAdd). Time zones are not kept:
// StartInStartTimeZone / EndInEndTimeZone are Start / End, in local time.
using System;

namespace Microsoft.Office.Interop.Outlook
{
    public interface _AppointmentItem
    {
        DateTime Start { get; }
        DateTime End { get; }
        bool AllDayEvent { get; }
        bool ReminderSet { get; }
        int ReminderMinutesBeforeStart { get; }
        OlSensitivity Sensitivity { get; }
        void Display(object Modal = null);
    }

    public class AppointmentItem : _AppointmentItem, IOutlookItem
    {
        private readonly ItemState state;

        internal AppointmentItem(Application app)
        {
            state = new ItemState(app, "IPM.Appointment", OlDefaultFolders.olFolderCalendar);
            Recipients = new Recipients(app);
            DateTime now = DateTime.Now;
            Start = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute < 30 ? 30 : 0, 0).AddHours(now.Minute < 30 ? 0 : 1);
            End = Start.AddMinutes(30);
        }

        ItemState IOutlookItem.State => state;

        public string Subject { get => state.Get(); set => state.Set(value); }

        public string Body { get => state.Get(); set => state.Set(value); }

        public byte[] RTFBody { get; set; }

        public string Location { get => state.Get(); set => state.Set(value); }

        public string Categories { get => state.Get(); set => state.Set(value); }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public DateTime StartInStartTimeZone => Start;

        public DateTime EndInEndTimeZone => End;

        /// <summary>Minutes from Start to End.</summary>
        public int Duration => (int)(End - Start).TotalMinutes;

        public bool AllDayEvent { get; set; }

        public bool IsRecurring { get; internal set; }

        public OlSensitivity Sensitivity { get; set; }

        public OlImportance Importance { get; set; }

        public OlBusyStatus BusyStatus { get; set; }

        public bool ReminderSet { get; set; }

        public int ReminderMinutesBeforeStart { get; set; }

        public OlMeetingStatus MeetingStatus { get; set; }

        /// <summary>The user's answer to a meeting request.</summary>
        public OlResponseStatus ResponseStatus { get; internal set; }

        public DateTime LastModificationTime => state.LastModificationTime;

        public Recipients Recipients { get; }

        public UserProperties UserProperties => state.UserProperties;

        public void Save() => state.Save(this);

        public void Delete() => state.Delete(this);

        /// <summary>Opens the appointment in an Inspector, which becomes the application's ActiveInspector.</summary>
        public void Display(object Modal = null) => state.App.Open(this);
    }
}
