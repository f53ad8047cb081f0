using System;
using System.Collections.Generic;

namespace MelriVia.Shared
{
    public class ActivityApiObject
    {
        public Guid ID { get; set; }
        public DateTimeOffset StartTime { get; set; }
        public DateTimeOffset EndTime { get; set; }
        public string Regarding { get; set; }
        public string Details { get; set; }
        public bool IsTimeless { get; set; }
        public string Location { get; set; }
        public List<string> Recipients { get; set; }
        public bool IsAlarmed { get; set; }
        public int AlarmDuration { get; set; }
        public List<Guid> ContactList { get; set; }
        public List<Guid> CompanyList { get; set; }
        public List<Guid> OpportunityList { get; set; }
        public List<Guid> GroupList { get; set; }
        public string ScheduleFor { get; set; }
        public string ActivityType { get; set; }
        public bool IsPrivate { get; set; }
        public string Priority { get; set; }

        public ActivityApiObject()
        {
            Recipients = new List<string>();
            ContactList = new List<Guid>();
            CompanyList = new List<Guid>();
            OpportunityList = new List<Guid>();
            GroupList = new List<Guid>();
        }
    }
}
