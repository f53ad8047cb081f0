/*
 * Keeps one process-wide logger that appends timestamped, level-tagged lines to a daily text file
 * under the user's application-data folder, and can echo lines to the console in color. The static
 * constructor sets the prefix, retention period and folder, then builds the single instance. That
 * instance's constructor creates the folder and the day's file, and writes a header and prunes old
 * files only when the file is new. Each write opens the file in append mode, writes one line and
 * closes it, and any exception is swallowed.
 */
using System;
using System.Globalization;
using System.IO;

namespace MelriVia.Log
{
    public sealed class Logger
    {
        public static Logger GetInstance => logger;

        public static void LogInfo(string text) => logger.Log(text, LogLevel.INFO);
        public static void LogError(string text) => logger.Log(text, LogLevel.ERROR);

        private Logger()
        {
            try
            {
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }

                // logFile is assigned only here, so a process that runs past midnight keeps
                // appending to the file named for the day it started.
                logFile = logPath + @"\" + GenerateLogFileName();

                if (!File.Exists(logFile))
                {
                    var file = File.Create(logFile);
                    file.Close();

                    var contents = "\r\n------------- " + _fileNamePrefix + " Log File -------------\r\n\r\n";

                    File.WriteAllText(logFile, contents);

                    // Pruning runs only when a new day's file is created, not on every start.
                    DeleteOldFiles();
                }

                File.AppendAllText(logFile, "\r\n");

                Write("Program Started.", LogLevel.INFO);
            }
            catch
            {
            }
        }

        public string GetLogsFolder()
        {
            return logPath;
        }

        private void DeleteOldFiles()
        {
            var files =
                Directory.GetFiles(logPath);

            // The try sits inside the loop, so one file that can't be checked or deleted doesn't
            // stop the rest.
            for (var i = 0; i < files.Length; ++i)
            {
                var current = files[i];

                DateTime creation = File.GetCreationTime(current);
                var filename = Path.GetFileName(current);

                try
                {
                    // With _fileDeleteDays at 31, a file created more than 31 days ago is deleted,
                    // but only if its name starts with the prefix and an underscore, compared
                    // case-insensitively.
                    if (DateTime.Now - TimeSpan.FromDays(_fileDeleteDays) > creation)
                    {
                        if (filename.StartsWith(_fileNamePrefix + @"_", true, new CultureInfo("en-US")))
                        {
                            File.Delete(current);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        private string GenerateLogFileName()
        {
            string filename = "";
            try
            {
                DateTime date = DateTime.Now;

                // Parts are not zero-padded, so month 1 day 12 gives "1.12" and month 11 day 2
                // gives "11.2". If this throws, the empty name leaves logFile as just the folder
                // path.
                filename =
                    _fileNamePrefix + @"_" + date.Date.Month + "." + date.Date.Day + "." + date.Date.Year +
                    ".txt";
            }
            catch
            {
            }

            return filename;
        }

        private void Write(string text, LogLevel level)
        {
            try
            {
                // Input that already has "\r\n" becomes "\r\r\n" here.
                text = text.Replace("\n", "\r\n");

                var date =
                    DateTime.Now;

                string levelTag = $"[{level}]";

                string timeStamp = $"[{date.ToShortDateString()}][{date.ToLongTimeString()}]";

                // The true argument appends. The writer is closed after each line, so the file is
                // never held open between calls.
                var writer = new StreamWriter(logFile, true);

                writer.WriteLine(timeStamp + levelTag + text);

                writer.Close();
            }
            catch
            {
            }
        }

        public void Log(string text)
        {
            Write(text, LogLevel.INFO);
        }

        public void Log(string text, LogLevel level)
        {
            Write(text, level);
        }

        public void LogAndPrompt(string text, LogLevel level)
        {
            Write(text, level);

            // WARNING uses the heading yellow, ERROR and STARTUP use red, and any other level
            // prints uncolored.
            switch (level)
            {
                case LogLevel.WARNING:
                    SetHeadingColor();
                    Console.WriteLine(text);
                    Console.ResetColor();

                    break;

                case LogLevel.ERROR:
                case LogLevel.STARTUP:
                    SetErrorColor();
                    Console.WriteLine(text);
                    Console.ResetColor();

                    break;

                default:
                    Console.WriteLine(text);

                    break;
            }
        }

        public void PrintLine(string text)
        {
            Console.WriteLine(text);
            Write(text, LogLevel.INFO);
        }

        public void WriteHeading(string text)
        {
            SetHeadingColor();
            Console.WriteLine(text);

            Write(text, LogLevel.INFO);
            Console.ResetColor();
        }

        private void SetHeadingColor()
        {
            Console.ForegroundColor = ConsoleColor.Yellow;
        }

        private void SetErrorColor()
        {
            Console.ForegroundColor = ConsoleColor.Red;
        }

        /// <summary>
        /// Fields are set before the instance is created because the private constructor reads
        /// logPath and _fileNamePrefix.
        /// </summary>
        static Logger()
        {
            _fileNamePrefix = "Act4Router";
            _fileDeleteDays = 31;
            logPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Act4Router";
            logger = new Logger();
        }

        private static string logFile;

        private static int _fileDeleteDays;

        private static string logPath;

        private static string _fileNamePrefix;

        private static readonly Logger logger;
    }
}
