/*
 * Writes timestamped, leveled entries to one log file per calendar day under the user's
 * application data folder, and raises an event with each entry's text. A single static instance
 * prepares the folder and the day's file when the class is first used. When that file is new, it
 * gets a header and old log files are pruned. Every entry, including the start and close entries,
 * goes through one private writer that swallows file errors. Prompt methods log first and then
 * show a message box, and GlobalLogger forwards to the same instance.
 */
using System;
using System.Windows.Forms;
using System.IO;
using LanraTro.Lang;
using System.Globalization;

namespace Mailmerge4Act.Plugin
{
    /// <summary>
    /// The aliases share values with the upper-case members, so comparisons such as the INFO check
    /// in Write treat them as the same level.
    /// </summary>
    public enum LogLevel
    {
        DEBUG,
        INFO,
        WARNING,
        ERROR,
        FATAL,
        Debug = DEBUG,
        Warning = WARNING,
        Warn = WARNING,
        Error = ERROR
    }

    [Serializable]
    public sealed class Logger
    {
        static string sAddonTitle = Strings.CAPTION_LanraTro;
        static int iDaysToKeep = 31;
        static string logFileFolderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\OptinManagerWeb\Logs";
        /// <summary>
        /// Set by RegenLogFile. If that step fails before assignment, this stays null and every
        /// write fails silently inside Write's catch.
        /// </summary>
        static string logFilePath;

        public delegate void LogHandler(string data);
        public event LogHandler LogAdded;

        /// <summary>
        /// Declared after the path fields so they are already initialized when this constructor
        /// runs and writes the start entry.
        /// </summary>
        private static readonly Logger instance = new Logger();
        public static Logger GetInstance { get { return instance; } }
        public static Logger Instance => instance;

        private Logger()
        {
            RegenLogFile();         
        }

        public string GetLogFolderPath()
        {
            return logFileFolderPath;
        }

        public void RegenLogFile()
        {
            try
            {
                if (System.IO.Directory.Exists(logFileFolderPath) == false)
                {
                    System.IO.Directory.CreateDirectory(logFileFolderPath); // creates all folders in the path if they don't already exist
                }

                // The name depends on today's date, so calling RegenLogFile again after midnight
                // switches writing to a new file.
                logFilePath = logFileFolderPath + @"\" + GenerateLogFileName();
                if (System.IO.File.Exists(logFilePath) == false)
                {
                    System.IO.File.Create(logFilePath).Close();
                    string logHeader = "\r\n------------- " + sAddonTitle + " Log File -------------\r\n\r\n";
                    System.IO.File.WriteAllText(logFilePath, logHeader);

                    // Pruning runs only when a day's file is first created, not on every start.
                    DeleteOldFiles();
                }

                // A blank line separates sessions that share the same day's file.
                System.IO.File.AppendAllText(logFilePath, "\r\n");
                Write("Program Started.", LogLevel.INFO);
            }
            catch
            {
                // Suppress exception
            }
        }

        ~Logger()
        {
            Write("Program Closed.", LogLevel.INFO);
        }

        private void DeleteOldFiles()
        {
            foreach (string f in System.IO.Directory.GetFiles(logFileFolderPath))
            {
                // Age is judged by creation time, not last write time.
                DateTime lastModified = System.IO.File.GetCreationTime(f);
                string fileName = Path.GetFileName(f);

                try
                {
                    // With 31 days kept, a file created 32 days ago is deleted only if its name
                    // starts with the title and "_LogFile_", matched case-insensitively. Other
                    // files in the folder are left alone.
                    if (lastModified < DateTime.Now - TimeSpan.FromDays(iDaysToKeep)   // only delete if older than the specified days and in the correct format
                        && fileName.StartsWith(sAddonTitle + "_LogFile_", true, new CultureInfo("en-US")))
                    {
                        System.IO.File.Delete(f);
                    }
                }
                catch // Suppress exception
                { }
            }
        }

        private string GenerateLogFileName()
        {
            string logFileName = "";

            try
            {
                DateTime dtCurrentTime = System.DateTime.Now;
                // Month and day are not zero-padded, so month 3 and day 5 give "3-5". File names
                // therefore do not sort by date as plain text.
                logFileName = sAddonTitle + "_LogFile_" + dtCurrentTime.Date.Month + "-" + dtCurrentTime.Date.Day + "-" + dtCurrentTime.Date.Year + ".log";
            }
            catch
            {
                // Suppress exception
            }

            return logFileName;
        }

        private void Write(string text, LogLevel level)
        {
            try
            {
                // Converts line feeds to CRLF so multi-line text breaks correctly in the Windows
                // file.
                text = text.Replace("\n", "\r\n");

                DateTime dtCurrentTime = System.DateTime.Now;
                string strLevel = "[-" + level.ToString() + "-]: ";
                // Date and time use the current culture's short-date and long-time formats.
                string strDateTimeFormat = "[" + dtCurrentTime.ToShortDateString() + " " + dtCurrentTime.ToLongTimeString() + "]:\t";

                // The writer opens in append mode and is closed after each entry, so the file is
                // not held open between calls.
                StreamWriter sw = new StreamWriter(logFilePath, true);
                sw.WriteLine(strDateTimeFormat + strLevel + text);
                sw.Close();
                // Subscribers get the level prefix on every entry except INFO entries, which
                // arrive as bare text.
                if (level != LogLevel.INFO)
                    LogAdded?.Invoke(strLevel + text);
                else
                    LogAdded?.Invoke(text);
            }
            catch
            {
                // Suppress exception
            }
        }

        public void Log(string text)
        {
            Write(text, LogLevel.INFO);
        }

        public void Info(string text) => Log(text);

        public void DoLog(string text, LogLevel level = LogLevel.INFO) => Log(text, level);

        public void Log(string text, LogLevel level)
        {
            Write(text, level);
        }
        
        public void LogAndPrompt(string text, LogLevel level, MessageBoxIcon icon)
        {
            Write(text, level);
            MessageBox.Show(text, sAddonTitle, MessageBoxButtons.OK, icon);
        }

        public void LogAndPrompt(string text, LogLevel level)
        {
            Write(text, level);
            MessageBox.Show(text, sAddonTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void LogAndPrompt(string text)
        {
            Write(text, LogLevel.INFO);
            MessageBox.Show(text, sAddonTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void LogAndPromptError(string text)
        {
            Write(text, LogLevel.INFO);
            MessageBox.Show(text, sAddonTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>The logger as the settings form's sign-in tests call it.</summary>
    public static class GlobalLogger
    {
        public static Logger Instance => Logger.Instance;
        /// <summary>
        /// Logs through the logger passed in, which need not be the shared instance.
        /// </summary>
        public static void WriteLog(Logger logger, string text, LogLevel level) => logger.Log(text, level);
    }
}
