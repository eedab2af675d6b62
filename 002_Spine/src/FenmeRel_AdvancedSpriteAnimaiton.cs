using UnityEngine;

/// <summary>
/// Sprite animation that can be hidden and restarted: Disable stops it and hides its sprite,
/// EnableAndPlay shows the sprite and plays from the first frame.
/// </summary>
public class FenmeRel_AdvancedSpriteAnimaiton : UISpriteAnimation
{
    public void EnableAndPlay()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.enabled = true;
        }
        if (mSpriteNames.Count == 0)
        {
            RebuildSpriteList();
        }
        enabled = true;
        ResetToBeginning();
    }

    public void Disable()
    {
        enabled = false;
        UISprite sprite = GetComponent<UISprite>();
        if (sprite != null)
        {
            sprite.enabled = false;
        }
    }
}
