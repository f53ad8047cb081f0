using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace Act4Outlook.Config
{
    /// <summary>
    /// Manages Activity sync configuration with AppData storage
    /// </summary>
    public class ActivitySyncConfigManager
    {
        public static string sConfigFileName = "ConfigActivity.json";

        // Store config in AppData to avoid admin requirement
        private static string sConfigDir = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "ACT-Outlook-Sync");

        public string sConfigPath = "";

        /// <summary>
        /// Constructor - initializes config path
        /// </summary>
        public ActivitySyncConfigManager()
        {
            // Create directory if it doesn't exist
            if (!Directory.Exists(sConfigDir))
            {
                Directory.CreateDirectory(sConfigDir);
            }

            sConfigPath = Path.Combine(sConfigDir, sConfigFileName);
        }

        /// <summary>
        /// Load configuration from file
        /// </summary>
        /// <returns>SyncConfigItem if file exists, null otherwise</returns>
        public SyncConfigItem GetSyncConfigItem() => LoadConfig();
        public bool UpsertConfig(SyncConfigItem config) => SaveConfig(config);
        public SyncConfigItem LoadConfig()
        {
            try
            {
                if (File.Exists(sConfigPath))
                {
                    string content = "";

                    using (StreamReader oReader = new StreamReader(sConfigPath, Encoding.UTF8))
                    {
                        string line;
                        while ((line = oReader.ReadLine()) != null)
                        {
                            content += line;
                        }
                    }

                    return JsonConvert.DeserializeObject<SyncConfigItem>(content);
                }

                return null;
            }
            catch (Exception ex)
            {
                throw new Exception("Error loading config file: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Save configuration to file
        /// </summary>
        /// <param name="config">Config to save</param>
        /// <returns>True if successful</returns>
        public bool SaveConfig(SyncConfigItem config)
        {
            try
            {
                string content = JsonConvert.SerializeObject(config);

                if (File.Exists(sConfigPath))
                {
                    File.Delete(sConfigPath);
                }

                using (TextWriter aWriter = File.CreateText(sConfigPath))
                {
                    aWriter.Write(content);
                }

                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Error saving config file: " + ex.Message, ex);
            }
        }
    }
}
