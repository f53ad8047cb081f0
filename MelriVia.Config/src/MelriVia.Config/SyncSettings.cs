using Newtonsoft.Json;
using System;

namespace MelriVia.Config
{
    /// <summary>
    /// Class holding sync settings
    /// </summary>
    public class SyncSettings
    {
        /// <summary>
        /// True, if sync is enabled, otherwise false
        /// </summary>
        public bool Enabled { get; set; } = true;

        /// <summary>
        /// Sync direction
        /// </summary>
        public int SyncDirection { get; set; } = 0;

        /// <summary>
        /// Sync interval
        /// </summary>
        public int SyncInterval { get; set; } = 0;

        /// <summary>
        /// Whether to sync new records only
        /// </summary>
        public bool SyncNewRecordsOnly { get; set; } = false;
        [JsonIgnore] public bool SyncAtStartup => Enabled;
        // RalleNix counts directions 0 both ways, 1 upload, 2 download.
        [JsonIgnore] public int Direction => (SyncDirection + 1) % 3;

        /// <summary>
        /// Determines the sync interval describing how often the server should be queried for new data.
        /// </summary>
        /// <returns>Timespan describing the interval.</returns>
        public TimeSpan GetSyncInterval()
        {
            switch (SyncInterval)
            {
                case 0:
                    return TimeSpan.FromMinutes(5);
                case 1:
                    return TimeSpan.FromMinutes(10);
                case 2:
                    return TimeSpan.FromMinutes(30);
                case 3:
                    return TimeSpan.FromHours(1);
                case 4:
                    return TimeSpan.FromHours(2);
                case 5:
                    return TimeSpan.FromHours(4);
                case 6:
                    return TimeSpan.FromHours(6);
                case 7:
                    return TimeSpan.FromHours(8);
                case 8:
                    return TimeSpan.FromHours(10);
                case 9:
                    return TimeSpan.FromHours(12);
                case 10:
                    return TimeSpan.FromHours(24);
                default:
                    throw new Exception("Invalid sync interval");
            }
        }
    }

    /// <summary>
    /// Class holding contact sync settings
    /// </summary>
    public class ContactSyncSettings : SyncSettings
    {
        /// <summary>
        /// Name of folder where contacts will be synced
        /// </summary>
        public string GroupName { get; set; } = "";
        [JsonIgnore] public string FolderName => GroupName;
        [JsonIgnore] public string Group => GroupName;
    }

    /// <summary>
    /// Activity sync settings.
    /// </summary>
    public class ActivitySyncSettings : SyncSettings
    {
        /// <summary>
        /// Range index of past activities to sync.
        /// </summary>
        public int PastActivities { get; set; } = 2;
        /// <summary>
        /// Range index of future activities to sync.
        /// </summary>
        public int FutureActivities { get; set; } = 2;
        [JsonIgnore] public DateTime OutlookSyncFromDate => GetPastActivityDate();
        [JsonIgnore] public DateTime StartDate => GetPastActivityDate();
        [JsonIgnore] public DateTime EndDate => GetFutureActivityDate();

        /// <summary>
        /// Returns date range for past activities
        /// </summary>
        /// <returns>Date range for past activities.</returns>
        public DateTime GetPastActivityDate()
        {
            return GetDateRange(PastActivities, true);
        }

        /// <summary>
        /// Returns date range for future activities.
        /// </summary>
        /// <returns>Date range for future activities.</returns>
        public DateTime GetFutureActivityDate()
        {
            return GetDateRange(FutureActivities, false);
        }

        private DateTime GetDateRange(int range, bool past)
        {
            int multiplier;
            DateTime result = DateTime.Now;

            if (past)
                multiplier = -1;
            else
                multiplier = 1;

            switch (range)
            {
                case 0:
                    result = DateTime.Now;
                    return result.AddDays(1 * multiplier);
                case 1:
                    result = DateTime.Now;
                    return result.AddDays(7 * multiplier);
                case 2:
                    result = DateTime.Now;
                    return result.AddDays(14 * multiplier);
                case 3:
                    result = DateTime.Now;
                    return result.AddMonths(1 * multiplier);
                case 4:
                    result = DateTime.Now;
                    return result.AddMonths(2 * multiplier);
                case 5:
                    result = DateTime.Now;
                    return result.AddMonths(6 * multiplier);
                case 6:
                    result = DateTime.Now;
                    return result.AddYears(1 * multiplier);
                default:
                    throw new Exception("Invalid range");
            }
        }
    }
}
