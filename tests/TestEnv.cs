using System;
using System.IO;
using System.Linq;

namespace Enterprise.Tests
{
    /// <summary>Points %APPDATA% (XDG_CONFIG_HOME under Mono) at a temp folder before any config or log class is touched.</summary>
    public static class TestEnv
    {
        public static readonly string Root;
        /// <summary>The port the opt-in service stand-in listens on; the plug-in reads it from OPTIN_SERVICE_URL once.</summary>
        public static readonly int OptinPort = FreePort();

        static TestEnv()
        {
            Root = Path.Combine(Path.GetTempPath(), "enterprise-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Root, "config"));
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME")))
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Root, "config"));
            Environment.SetEnvironmentVariable("OPTIN_SERVICE_URL", "http://127.0.0.1:" + OptinPort + "/");
        }

        /// <summary>Called from a test class's constructor: the WinForms context installed here is the one xunit's own context
        /// wraps during the test, so BackgroundWorker and Task continuations return to the test's (UI) thread.</summary>
        public static void Init()
        {
            if (!(System.Threading.SynchronizationContext.Current is System.Windows.Forms.WindowsFormsSynchronizationContext))
                System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Windows.Forms.WindowsFormsSynchronizationContext());
        }

        public static string RepoFile(string relative)
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Enterprise.sln"))) dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, relative);
        }

        /// <summary>A temp copy of the Act! stand-in's sample database.</summary>
        public static string CopyOfSampleDatabase()
        {
            string db = Path.Combine(Root, Guid.NewGuid() + ".json");
            File.Copy(RepoFile("stubs/ActApi/sample-database.json"), db);
            return db;
        }

        /// <summary>Points the plug-in's configuration at an Act! database as the sample user.</summary>
        public static void ConnectToSampleDatabase(LanraTro.Config.ConfigurationItem config, string db)
        {
            config.WebAPISettings.APIURL = db;
            config.WebAPISettings.Database = "ActDemo";
            config.WebAPISettings.Username = "chris";
            config.WebAPISettings.Password = "Secret123";
        }

        public static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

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
