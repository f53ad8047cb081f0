/*
 * Holds the data for one activity entry: its time span, text, alarm, privacy and lists of linked
 * record IDs. The second group of properties stores nothing of its own, since each one reads and
 * writes a primary property, so a value set under either name shows under both. The constructor
 * gives every list an empty instance.
 */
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
        /// <summary>
        /// Id, Subject, Body, StartDate and EndDate mirror ID, Regarding, Details, StartTime and
        /// EndTime, so setting Id changes ID too.
        /// </summary>
        public Guid Id { get => ID; set => ID = value; }
        public string Subject { get => Regarding; set => Regarding = value; }
        public string Body { get => Details; set => Details = value; }
        public bool Timeless { get => IsTimeless; set => IsTimeless = value; }
        /// <summary>
        /// Timeless and AllDayEvent both map to IsTimeless, so three names share one flag.
        /// </summary>
        public bool AllDayEvent { get => IsTimeless; set => IsTimeless = value; }
        public bool Alarm { get => IsAlarmed; set => IsAlarmed = value; }
        public bool Private { get => IsPrivate; set => IsPrivate = value; }
        public DateTimeOffset StartDate { get => StartTime; set => StartTime = value; }
        public DateTimeOffset EndDate { get => EndTime; set => EndTime = value; }

        public ActivityApiObject()
        {
            // The lists start empty so callers can add without a null check, but their public
            // setters can still replace them with null.
            Recipients = new List<string>();
            ContactList = new List<Guid>();
            CompanyList = new List<Guid>();
            OpportunityList = new List<Guid>();
            GroupList = new List<Guid>();
        }
    }
}
