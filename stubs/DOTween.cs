// Stand-in for DOTween (DG.Tweening): the project imports the namespace but calls nothing of it.
namespace DG.Tweening
{
    public static class DOTween { }
}
