using UnityEngine;

/// <summary>
/// View of the achievement hint: icon, name and hint text of the achievement, the mark shown when
/// it was just finished, and the button that opens its details.
/// </summary>
public class PanelAchievementHint : UIBaseObject
{
    public UISprite SpriteIcon;
    public UILabel LabelName;
    public UILabel LabelText;
    public GameObject ObjFinished;
    public UIButtonClickEx ButtonInfo;
}
