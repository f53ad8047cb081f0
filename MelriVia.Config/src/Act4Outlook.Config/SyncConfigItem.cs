namespace Act4Outlook.Config
{
    /// <summary>
    /// Class for holding sync config item data
    /// </summary>
    public class SyncConfigItem
    {
        #region Properties...

        /// <summary>
        /// Gets or sets Last time synchronisation completed
        /// </summary>
        public long LastSyncTicks { get; set; }
        [Newtonsoft.Json.JsonIgnore] public long OLLastSyncTime { get => LastSyncTicks; set => LastSyncTicks = value; }

        #endregion
    }
}
