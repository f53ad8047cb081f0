/*
 * Carries one activity's field values as plain settable properties: times, text, participants,
 * linked records, alarm, scheduling and privacy settings, and a modified date. Its only logic is
 * in the constructor.
 */
using System;
using System.Collections.Generic;

namespace MelriVia.Shared
{
    public class ActivityFieldData
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Regarding { get; set; }
        public string Details { get; set; }
        public bool IsTimeless { get; set; }
        public string Location { get; set; }
        public List<string> Recipients { get; set; }
        public bool IsAlarmed { get; set; }
        public int AlarmDuration { get; set; }
        public List<object> ContactList { get; set; }
        public List<object> CompanyList { get; set; }
        public List<object> OpportunityList { get; set; }
        public List<object> GroupList { get; set; }
        public string ScheduleFor { get; set; }
        public string ActivityType { get; set; }
        public bool IsPrivate { get; set; }
        public string Priority { get; set; }
        public DateTime ModifiedDate { get; set; }

        public ActivityFieldData()
        {
            // Only Recipients starts as an empty list, so callers can add to it at once; the four
            // object lists stay null until they are set.
            Recipients = new List<string>();
        }
    }
}
