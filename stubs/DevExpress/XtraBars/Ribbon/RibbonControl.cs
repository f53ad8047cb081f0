// Stand-in for DevExpress.XtraBars.Ribbon.RibbonControl: a WinForms ToolStrip.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonControl : ToolStrip, ISupportInitialize, IDXMenuManager
    {
        public BarItem ExpandCollapseItem { get; } = new BarItem { Visible = false };
        public BarItem SearchEditItem { get; } = new BarItem { Visible = false };
        public int MaxItemId { get; set; }
        public RibbonPageCategoryOptions OptionsPageCategories { get; } = new RibbonPageCategoryOptions();
        public RibbonControlStyle RibbonStyle { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public bool ShowQatLocationSelector { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; }
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public RibbonPageCollection Pages => new RibbonPageCollection(Items);
        public RibbonPage SelectedPage { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
