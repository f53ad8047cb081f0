// Stand-in for DevExpress.XtraEditors.Repository.RepositoryItemMarqueeProgressBar: a MarqueeProgressBarControl's settings.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
    }
}
