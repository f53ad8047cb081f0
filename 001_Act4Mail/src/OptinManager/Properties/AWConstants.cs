using System;

namespace OptinManagerWeb
{
    public static class Constants
    {
        public static readonly string Title;
        public static readonly int RecordsPerPage;
        public static readonly string BaseURL;
        public const string PhoneTypeFieldExtension = ".PhoneType";

        static Constants()
        {
            Title = "";
            RecordsPerPage = 25;
            BaseURL = Environment.GetEnvironmentVariable("OPTIN_SERVICE_URL") ?? "";
        }
    }
}
