using Newtonsoft.Json;

namespace LanraTro.Config
{
    /// <summary>The names the e-mail wizard uses for the settings above.</summary>
    public partial class ConfigurationItem
    {
        [JsonIgnore] public ApiType ApiType { get => WebAPISettings.ApiType; set => WebAPISettings.ApiType = value; }
        [JsonIgnore] public WebAPISettings Config => WebAPISettings;
        [JsonIgnore] public int HistoryOption { get => HistoryTypeId; set => HistoryTypeId = value; }
    }
}
