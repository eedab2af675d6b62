/*
 * Holds the inspector references for a tournament row: info button, gold, title, name, clock
 * labels, time bar, paging buttons, list anchor and flag sprite.
 */
using UnityEngine;

public class ObjectTournamentRow : UIBaseObject
{
    public UIButtonClickEx ButtonInfo;
    public GameObject ObjectGroupInfo;
    public UILabel LabelGold;
    public UILabel LabelTitle;
    public UILabel LabelName;
    public UILabel LabelClockSec;
    public UILabel LabelClockSecPending;
    public UISprite SpriteTimeBar;
    public UIButtonClickEx ButtonBack;
    public UIButtonClickEx ButtonNext;
    public GameObject ObjectListAnchor;
    public UISprite SpriteFlag;
}
