// Stand-in for the tween plug-ins (DOTween's visual manager and a position tween), used by the scripts
// only through `enabled`.
namespace DG.Tweening
{
    public class DOTweenVisualManager : UnityEngine.Behaviour
    {
    }
}

public class TweenPosition : UnityEngine.Behaviour
{
}
