// Stand-in for DevExpress.XtraBars.Ribbon.RibbonPageCategoryOptions: whether page category captions show.
namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonPageCategoryOptions
    {
        public bool ShowCaptions { get; set; } = true;
    }
}
