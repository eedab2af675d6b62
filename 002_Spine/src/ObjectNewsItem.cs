using UnityEngine;

/// <summary>
/// View of one news ticker entry: the title sprite, the five labels laid out after it, and the
/// button over the whole entry that opens the winner's profile.
/// </summary>
public class ObjectNewsItem : UIBaseObject
{
    public UIButtonClickEx Button;
    public UISprite SpriteTitle;
    public UILabel[] Labels;
}
