/*
 * Stores one ConfigurationItem as JSON in a file inside a folder under the user's application-data
 * directory. The constructor fixes the file path and creates the folder, so every load and save
 * uses the same file. Loading deserializes the file and returns null when it is absent or anything
 * fails. Saving stamps the current schema version, then replaces the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Mailmerge4Act.Plugin;
using LanraTro.Lang;
using Newtonsoft.Json;

namespace LanraTro.Config
{
    public class ConfigurationManager
    {
        private string _configFilename;

        public ConfigurationManager()
        {
            // Creating the folder here means SaveConfig's File.CreateText does not fail for a
            // missing directory.
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\MailManagerForAct";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            _configFilename = Path.Combine(path, Lang.Resources.ConfigurationFilename);
        }

        private static string? CleanFileName(string fileName)
        {
            return Path.GetInvalidFileNameChars().Aggregate(fileName, (current, c) => current = current.Replace(c.ToString(), string.Empty));
        }

        public ConfigurationItem? LoadConfig()
        {
            try
            {
                if (!File.Exists(_configFilename))
                {
                    return null;
                }
                var content = "";
                using var streamReader = new StreamReader(_configFilename, Encoding.UTF8);
                string line = null;
                while ((line = streamReader.ReadLine()) != null)
                {
                    content += line;
                }

                return JsonConvert.DeserializeObject<ConfigurationItem>(content);
            }
            catch (Exception ex)
            {
                // Errors are logged, not thrown, so a caller gets null for both a missing and an
                // unreadable file.
                Logger.GetInstance.Log(Lang.Resources.ConfigurationLoadError + ex.Message, LogLevel.Error);
                return null;
            }
        }

        public bool SaveConfig(ConfigurationItem config)
        {
            try
            {
                // This changes the caller's object, overwriting its schema version before
                // serializing.
                config.SchemaVersion = ConfigurationItem.CurrentSchemaVersion;
                string configJson = JsonConvert.SerializeObject(config);
                if (File.Exists(_configFilename))
                {
                    File.Delete(_configFilename);
                }

                using TextWriter textWriter = File.CreateText(_configFilename);
                textWriter.Write(configJson);
                return true;
            }
            catch (Exception ex)
            {
                // A failed save is rethrown with the original as inner exception, so this method
                // never returns false.
                throw new Exception(Lang.Resources.ConfigurationSaveError + ex.Message, ex);
            }
        }

        public bool SaveConfigurationDetails(ConfigurationItem config) => SaveConfig(config);
    }
}
