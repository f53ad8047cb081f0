/*
 * Holds shared settings for the opt-in web code: compile-time constants for headers, template
 * names and link fragments, plus three read-only values assigned once when the type is
 * initialized.
 */
using System;

namespace OptinManagerWeb
{
    public static class Constants
    {
        public static readonly string Title;
        public static readonly int RecordsPerPage;
        public static readonly string BaseURL;
        public const string PhoneTypeFieldExtension = ".PhoneType";
        public const string PageSizeHeader = "PageSize", PageIndexHeader = "PageIndex";
        /// <summary>
        /// TemplateFileName contains a {0} composite-format placeholder.
        /// </summary>
        public const string TemplateFileName = "Merged_Email_{0}.mht", TemplateMergeName = "MM4A_EmailWizard_";
        public const string STATUS = "Process cancelled";
        public const string AppDirPath = "/LanraTro", EmailTemplateTextFile = "EmailTemplate.txt", EmailTemplateErrorMessage = "Failed to read the e-mail template: ";
        public const string SubscribeToURL = "Subscribe", ContactIDQueryParam = "?ContactID=", OpenHREFTag = "<a href='", CloseHREFTag = ">", CloseATag = "</a>";

        static Constants()
        {
            Title = "";
            RecordsPerPage = 25;
            // Falls back to an empty string when OPTIN_SERVICE_URL is unset, so BaseURL is never
            // null.
            BaseURL = Environment.GetEnvironmentVariable("OPTIN_SERVICE_URL") ?? "";
        }
    }
}
