using System;

namespace MelriVia.Shared
{
    /// <summary>
    /// Represents a real (non-Attachment) history item in Act!, as used in the HistoryApi
    /// </summary>
    public class HistoryApiObject
    {
        public Guid ID { get; set; }
        /// <summary>
        /// The time is kept as a raw tick count rather than a date type, and it is zero until set.
        /// </summary>
        public long HistoryTimeTicks { get; set; }
        public string RecordManager { get; set; }
        public string HistoryResult { get; set; }
        public string Regarding { get; set; }
        public string Details { get; set; }
    }
}
