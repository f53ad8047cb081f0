namespace LanraTro.Lang
{
    public static class Resources
    {
        public const string ConfigurationFilename = "LanraTroConfig.json";
        public const string ConfigurationLoadError = "Unable to load the configuration: ";
        public const string ConfigurationSaveError = "Unable to save the configuration: ";
    }
}
