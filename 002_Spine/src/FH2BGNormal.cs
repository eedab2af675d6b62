/*
 * Background that finds its root object by path and starts hidden. Its overrides do nothing, apart
 * from ReState passing level 1 to an empty SetMainLevel.
 */
using UnityEngine;

class FH2BGNormal : FH2BackgroundBase
{
    public FH2BGNormal(string path)
    {
        _main = GameObject.Find(path);

        OnHide();
    }

    /// <summary>
    /// Tweens the item's localPosition to newVector3 over sec seconds with HOTween.
    /// </summary>
    private void ADDTweenItem(GameObject item, float sec, Vector3 newVector3)
    {
        Holoville.HOTween.TweenParms param = new Holoville.HOTween.TweenParms();
        param.Prop("localPosition", newVector3);
        Holoville.HOTween.HOTween.To(item.transform, sec, param);
    }

    public override void ChangeScene(){}

    public override void OnDestory() {}

    public override void ReState()
    {
        SetMainLevel(1);
    }

    public override void SetMainLevel(int level)
    {
    }
}
