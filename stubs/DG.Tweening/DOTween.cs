// Stand-in for DOTween: the scripts only name its namespace (using DG.Tweening); nothing in it
// is called, so it holds no members.
namespace DG.Tweening
{
    /// <summary>
    /// Empty, unlike DOTween's class.
    /// </summary>
    internal static class DOTween
    {
    }
}
