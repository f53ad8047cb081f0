// Stand-in for DevExpress.Utils.Menu.IDXMenuManager: what gives editors their context menus (the ribbon).
namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager
    {
    }
}
