/*
 * Defines an enum whose many names reduce to only two distinct underlying values.
 */
namespace LanraTro.Config
{
    public enum ApiType
    {
        ActApi,
        Kapi,
        /// <summary>
        /// Every alias below equals ActApi (0) or Kapi (1), so switch statements cannot list both
        /// an alias and its base.
        /// </summary>
        Evsarel = ActApi,
        SOAP = ActApi,
        Awai = ActApi,
        AWAI = ActApi,
        AWAIFramework = ActApi,
        AppServer = ActApi,
        Rest = Kapi,
        Independent = Kapi
    }
}
