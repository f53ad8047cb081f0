// Stand-in for DevExpress.Utils.Animation.WaitingAnimatorType.
namespace DevExpress.Utils.Animation
{
    public enum WaitingAnimatorType { Default, Ring, Line, Bar }
}
