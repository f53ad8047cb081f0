/*
 * Holds the settings for one scheduled mail-merge send: template, recipients, addressing,
 * batching, attachments and history options. The parameterless constructor fills in defaults,
 * which property setters, such as those a JSON deserializer calls after construction, can then
 * overwrite.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Mailmerge4Act.Plugin.Classes.ScheduleSend
{
    public class ScheduleConfigItem
    {
        public Guid ID { get; set; }
        public string TemplatePath { get; set; }
        public ContactsToInclude ContactsToInclude { get; set; }
        public string GroupName { get; set; }
        public DateTime StartTime { get; set; }
        public string Subject { get; set; }
        public string CC { get; set; }
        public bool CCInitial { get; set; }
        public string BCC { get; set; }
        public bool BCCInitial { get; set; }
        public bool ChangeReplyTo { get; set; }
        public string ReplyToAddress { get; set; }
        public bool SplitInBatches { get; set; }
        public decimal BatchSize { get; set; }
        public decimal BatchDelay { get; set; }
        public List<string> Attachments { get; set; }
        public bool RecordHistory { get; set; }
        public string Details { get; set; }
        public ScheduleHistoryType ScheduleHistoryType { get; set; }
        public bool FromStationery { get; set; }
        public string StationeryMessageText { get; set; }
        public ScheduleConfigItem()
        {
            // No property has an initializer, so ID is still Guid.Empty here and every new item
            // gets a fresh Guid.
            if (ID == Guid.Empty)
            {
                ID = Guid.NewGuid();
            }
            if (ContactsToInclude == ContactsToInclude.None)
            {
                ContactsToInclude = ContactsToInclude.AllContacts;
            }
            // Defaults to the local current time at creation, and Attachments starts as an empty
            // list rather than null.
            StartTime = DateTime.Now;
            Attachments = new List<string>();
            if (ScheduleHistoryType == ScheduleHistoryType.None)
            {
                ScheduleHistoryType = ScheduleHistoryType.Message_Only;
            }
        }
    }
}
