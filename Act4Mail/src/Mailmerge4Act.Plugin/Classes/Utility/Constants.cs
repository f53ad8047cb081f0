namespace Mailmerge4Act.Plugin.Classes.Utility
{
    /// <summary>File names and messages of the scheduled-send settings (SSConfigurationManager).</summary>
    public static class Constants
    {
        public const string FOLDERSETTINGS = "/LanraTro/ScheduleSend/";
        public const string FILEDATABASE = "_Database";
        public const string OPTINCONTACTFILE = "_ScheduleConfig.json";
        public const string FILEEXTENSION = ".txt";
        public const string ERRORCONFIG = "Failed to load the scheduled send settings: ";
        public const string ERRORCONFIGSAVING = "Failed to save the scheduled send settings: ";
    }
}
