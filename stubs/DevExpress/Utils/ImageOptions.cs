// Stand-in for DevExpress.Utils.ImageOptions: the image a control shows.
using System.Drawing;

namespace DevExpress.Utils
{
    public class ImageOptions
    {
        public Image Image { get; set; }
    }
}
