namespace LanraTro.Config
{
    public enum ApiType
    {
        ActApi,
        Kapi
    }
}
