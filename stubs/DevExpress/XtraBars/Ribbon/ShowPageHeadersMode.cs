// Stand-in for DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.
namespace DevExpress.XtraBars.Ribbon
{
    public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }
}
