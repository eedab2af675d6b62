/*
 * Holds the inspector references for one row of the tournament ranking list.
 */
using UnityEngine;

public class ObjectTournamentRankRow : UIBaseObject
{
    public UILabel LabelRank;
    public UILabel LabelName;
    public UILabel LabelScore;
    public UILabel LabelMoney;
    public UISprite SpriteBg;
    public UISprite SpriteStar;
    public GameObject PointFace;
    public GameObject ObjectClubFlag;
}
