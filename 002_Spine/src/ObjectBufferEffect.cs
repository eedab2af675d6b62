using UnityEngine;

/// <summary>
/// View of the buff badge: the buff icon and its remaining time.
/// </summary>
public class ObjectBufferEffect : UIBaseObject
{
    public UISprite SpriteIcon;
    public UILabel LabelTime;
}
