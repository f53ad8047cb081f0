using System;

namespace Act4CASL.Shared
{
    /// <summary>A contact's answer from the opt-in service (api/Mailer/{AccountID}/{contactId}).</summary>
    public class APIResponse
    {
        public bool Accepted { get; set; }
        public string guid { get; set; }
        public DateTime DateSubmitted { get; set; }
    }

    /// <summary>The contact ids the opt-in service holds for an account (api/Mailer/{AccountID}).</summary>
    public class Wrapper
    {
        public Guid[] RecordIDs { get; set; }
    }
}

namespace Act4CASL.Shared.Config
{
    public static class WebServiceConstants
    {
        public static string BaseURL => OptinManagerWeb.Constants.BaseURL;
    }
}
