// Stand-in for the DOTween library: Driver names its namespace, and nothing of it is called.
namespace DG.Tweening
{
}
