using System;
using System.IO;
using System.Linq;

namespace Enterprise.Tests
{
    /// <summary>Points %APPDATA% (XDG_CONFIG_HOME under Mono) at a temp folder before any config or log class is touched.</summary>
    public static class TestEnv
    {
        public static readonly string Root;

        static TestEnv()
        {
            Root = Path.Combine(Path.GetTempPath(), "enterprise-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "config"));
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME")))
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
        }

        public static void Init() { }

        /// <summary>The log file whose text holds the marker. The loggers join their paths with '\', which under Mono
        /// makes one file name in the folder above, so both that folder and the log folder itself are searched.</summary>
        public static string FindLogContaining(string logFolder, string marker)
        {
            return new[] { logFolder, Path.GetDirectoryName(logFolder) }.Where(Directory.Exists)
                .SelectMany(d => Directory.GetFiles(d))
                .FirstOrDefault(f => File.ReadAllText(f).Contains(marker));
        }
    }
}
