using Mailmerge4Act.Plugin.Classes.Utility;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Mailmerge4Act.Plugin.Classes.ScheduleSend
{
    class SSConfigurationManager
    {
        string FiledHistoryConfig = ""; // path to the file history config
        string ConfigContactIdPath = ""; // path to the file where the ids are written
        readonly string DbName;
        readonly string CurrentLogin;

        #region Constructors

        /// <summary>
        /// Constructor that takes as input parameters the main component of the data requested. 
        /// Initialize the paths where the files are written and saved
        /// </summary>
        /// <param name="DatabaseName">Database name</param>
        /// <param name="Username">Username to retrieve the file to be parsed</param>
        public SSConfigurationManager(String DatabaseName, String Username)
        {
            DbName = DatabaseName; CurrentLogin = Username;
            String Settings = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Constants.FOLDERSETTINGS + CleanFileName(DatabaseName) + Constants.FILEDATABASE;
            FiledHistoryConfig = Path.Combine(Settings, CleanFileName(Username) + Constants.OPTINCONTACTFILE);
            if (!Directory.Exists(Settings))
            { Directory.CreateDirectory(Settings); }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Remove all contact id from the file
        /// </summary>
        /// <param name="BlastID">Blast ID to be parsed</param>
        public void ClearContactIds(string BlastID)
        {
            ConfigContactIdPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Constants.FOLDERSETTINGS + CleanFileName(DbName) + Constants.FILEDATABASE, BlastID + Constants.FILEEXTENSION);
            if (File.Exists(ConfigContactIdPath)) { File.Delete(ConfigContactIdPath); }
        }

        /// <summary>
        /// Save the contact id in the right file, one line per contact Uniqid
        /// </summary>
        /// <param name="BlastID">BlastID where the id is targeted</param>
        /// <param name="idList">key list containing the uniqid - contact reference</param>
        public void SaveContactIds(string BlastID, HashSet<Guid> idList)
        {
            ClearContactIds(BlastID);
            foreach (Guid option in idList)
            {
                File.AppendAllText(ConfigContactIdPath, option + Environment.NewLine);
            }
        }

        /// <summary>
        /// Load the contact id from the associated file.
        /// </summary>
        /// <param name="BlastID">Blast ID where the id is targeted</param>
        /// <returns type="HashSet"> A hashset containing a list of guid</returns>
        public HashSet<Guid> LoadContactIds(string BlastID)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Constants.FOLDERSETTINGS + CleanFileName(DbName) + Constants.FILEDATABASE;
            ConfigContactIdPath = Path.Combine(path, BlastID + Constants.FILEEXTENSION);
            HashSet<Guid> options = new HashSet<Guid>();
            foreach (string uniqid in File.Exists(ConfigContactIdPath) ? File.ReadAllLines(ConfigContactIdPath) : new string[0])
            {
                if (!string.IsNullOrEmpty(uniqid)) { options.Add(System.Guid.Parse(uniqid)); }
            }
            return options;
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// This function is here to remove any needless character coming from an invalid char in the file creation
        ///  - Mostly due to Username
        /// </summary>
        /// <param name="fileName">File name to be cleaned</param>
        /// <returns></returns>
        static string CleanFileName(string fileName)
        {
            return Path.GetInvalidFileNameChars().Aggregate(fileName, (current, c) => current.Replace(c.ToString(), string.Empty));
        }

        #endregion Private Methods

        #region History Filepath

        /// <summary>
        /// Clear history - delete the saved config/history file
        /// </summary>
        public void ClearConfig()
        {
            if (File.Exists(FiledHistoryConfig)) { File.Delete(FiledHistoryConfig); }
        }

        /// <summary>
        /// Load the history config from the associated file
        /// </summary>
        /// <returns>a ScheduleConfigItem if any or null is not found</returns>
        public ScheduleConfigItem LoadConfig()
        {
            FileStream fs = null;
            ScheduleConfigItem cpdoc = null;

            try
            {
                if (File.Exists(FiledHistoryConfig))
                {
                    string data = "";

                    using (StreamReader sr = new StreamReader(FiledHistoryConfig, System.Text.Encoding.UTF8))
                    {
                        for (string str = null; (str = sr.ReadLine()) != null;)
                            data = data + str;
                    }
                    cpdoc = JsonConvert.DeserializeObject<ScheduleConfigItem>(data);
                }
                else
                {
                    cpdoc = null;
                }
            }
            catch (Exception ex)
            {
                Logger.GetInstance.Log(Constants.ERRORCONFIG + ex.Message, LogLevel.ERROR);
            }
            finally
            {
                try
                {
                    if (fs != null)
                        fs.Close();
                }
                catch
                {
                }
            }

            return cpdoc;
        }

        /// <summary>
        /// Save config to the associated file
        /// </summary>
        /// <param name="config">the config file to be serialized in json and saved</param>
        /// <returns>true if successful, false if it fails</returns>
        public bool SaveConfig(ScheduleConfigItem config)
        {
            try
            {
                var configJson = JsonConvert.SerializeObject(config);

                if (File.Exists(FiledHistoryConfig)) { File.Delete(FiledHistoryConfig); }

                using (var outputFile = File.CreateText(FiledHistoryConfig))
                {
                    outputFile.Write(configJson);
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(Constants.ERRORCONFIGSAVING + ex.Message, ex);
            }
        }

        #endregion History Filepath
    }
}
