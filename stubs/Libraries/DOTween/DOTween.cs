// Stand-in for DOTween's DG.Tweening namespace (the DOTween package can't be had here).
// The game only names the namespace with `using DG.Tweening;` and calls nothing of it.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
