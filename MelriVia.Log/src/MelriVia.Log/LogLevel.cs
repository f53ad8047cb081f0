namespace MelriVia.Log
{
    /// <summary>
    /// Log level of a Log message
    /// </summary>
    public enum LogLevel
    {
        DEBUG = 0,
        INFO = 1,
        WARNING = 2,
        ERROR = 3,
        FATAL = 4,
        STARTUP = 5,
        Debug = DEBUG,
        Warning = WARNING,
        Warn = WARNING,
        Error = ERROR
    }
}
