/*
 * View for one unlockable table icon in the level-up message, with an entry button, the icon
 * sprite and a lock sprite.
 */
using UnityEngine;
public class ObjectLevelUpIcon : UIBaseObject
{
    [HeavyDutyInspector.Comment("進機台鈕", HeavyDutyInspector.CommentType.Information)]
    public UIButtonClickEx ButtonIn;

    [HeavyDutyInspector.Comment("機台ICON", HeavyDutyInspector.CommentType.Information)]
    public UISprite SpriteIcon;

    [HeavyDutyInspector.Comment("鎖", HeavyDutyInspector.CommentType.Information)]
    public UISprite SpriteLock;
}
