// Stand-in for DevExpress.Utils.AppearanceOptions: which appearance values are in use.
namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseBackColor { get; set; }
    }
}
