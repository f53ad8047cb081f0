using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Mailmerge4Act.Plugin;
using LanraTro.Lang;
using Newtonsoft.Json;

namespace LanraTro.Config
{
    public class ConfigurationManager
    {
        private static string Empty = "";

        private string _configFilename;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigurationManager()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\MailManagerForAct";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            _configFilename = Path.Combine(path, Lang.Resources.ConfigurationFilename);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string? CleanFileName(string fileName)
        {
            return Path.GetInvalidFileNameChars().Aggregate(fileName, (current, c) => current = current.Replace(c.ToString(), string.Empty));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigurationItem? LoadConfig()
        {
            try
            {
                if (!File.Exists(_configFilename))
                {
                    return null;
                }
                var empty = "";
                using var streamReader = new StreamReader(_configFilename, Encoding.UTF8);
                string text2 = null;
                while ((text2 = streamReader.ReadLine()) != null)
                {
                    empty += text2;
                }

                return JsonConvert.DeserializeObject<ConfigurationItem>(empty);
            }
            catch (Exception ex)
            {
                Logger.GetInstance.Log(Lang.Resources.ConfigurationLoadError + ex.Message, LogLevel.Error);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SaveConfig(ConfigurationItem config)
        {
            try
            {
                config.SchemaVersion = ConfigurationItem.CurrentSchemaVersion;
                string value = JsonConvert.SerializeObject(config);
                if (File.Exists(_configFilename))
                {
                    File.Delete(_configFilename);
                }

                using TextWriter textWriter = File.CreateText(_configFilename);
                textWriter.Write(value);
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(Lang.Resources.ConfigurationSaveError + ex.Message, ex);
            }
        }

        public bool SaveConfigurationDetails(ConfigurationItem config) => SaveConfig(config);
    }
}
