// Stand-in for the DOTween tweening plugin: six scripts import its namespace and call nothing from it.
namespace DG.Tweening
{
    public static class DOTween { }
}
