using UnityEngine;

/// <summary>
/// One-shot effect: Fire shows the object and replays, from the start, every tween and sprite
/// animation under it.
/// </summary>
public class FenmeRel_Trigger : MonoBehaviour
{
    public void Fire()
    {
        gameObject.SetActive(true);
        foreach (UITweener tw in GetComponentsInChildren<UITweener>(true))
        {
            tw.ResetToBeginning();
            tw.PlayForward();
        }
        foreach (FenmeRel_AdvancedSpriteAnimaiton ani in GetComponentsInChildren<FenmeRel_AdvancedSpriteAnimaiton>(true))
        {
            ani.EnableAndPlay();
        }
    }
}
