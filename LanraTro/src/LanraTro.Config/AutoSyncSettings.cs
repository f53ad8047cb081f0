using System;

namespace LanraTro.Config
{
    /// <summary>
    /// Contains all the settings used for the autosync service
    /// </summary>
    public class AutoSyncSettings
    {
        public Boolean DownloadWebforms { get; set; }
        public Boolean DownloadContactPermissions { get; set; }
        public Decimal SyncFrequency { get; set; }
        public AutoSyncSettings()
        {
            // Only the frequency gets a non-zero default; both download flags start false.
            SyncFrequency = 12;
        }
    }
}
