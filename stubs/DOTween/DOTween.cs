// Stand-in for the tweening library (DG.Tweening): tweens and sequences on scaled or unscaled time.
namespace DG.Tweening
{
    public static class DOTween
    {
        internal static void UpdateAll(float scaledDt, float unscaledDt) { }
    }
}
