/*
 * Plain data holders for footer contact text, with nested presets, and for the web API type,
 * address and login, read and written by Newtonsoft.Json.
 */
using System.Collections.Generic;

namespace LanraTro.Config
{
    public class FooterSettings
    {
        public string? Label { get; set; }

        public string? Name { get; set; }

        public string? Company { get; set; }

        public string? Phone { get; set; }

        public string? Address { get; set; }

        public bool HideFooter { get; set; }

        /// <summary>
        /// Starts as an empty list, so presets can be added without a null check.
        /// </summary>
        public List<FooterSettings> Presets { get; set; }

        public FooterSettings()
        {
            Presets = new List<FooterSettings>();
        }
    }

    public class WebAPISettings
    {
        public ApiType ApiType { get; set; }
        /// <summary>
        /// Alias for ApiType; JsonIgnore keeps it out of JSON so the value is written once.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public ApiType APIType { get => ApiType; set => ApiType = value; }

        public string? APIURL { get; set; }

        public string? Database { get; set; }

        public string? Username { get; set; }

        public string? Password { get; set; }

        public WebAPISettings()
        {
            // Newtonsoft runs this constructor before filling properties, so JSON without ApiType
            // keeps ActApi.
            ApiType = ApiType.ActApi;
        }
    }
}
