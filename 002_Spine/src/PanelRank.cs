/*
 * Widget references for the leaderboard panel: close, main-category, award and sub-type slide
 * buttons, countdown labels, the sub-type and player scroll views, the player's own row, three
 * top-ladder slots held as parallel face, name and score arrays, and the award button text.
 */
using Facebook.Unity;
using UnityEngine;

public class PanelRank : UIBasePanel {
    public UIButtonClickEx BtnClose;
    public UIButtonClickEx BtnRegional;
    public UIButtonClickEx BtnGlobal;
    public UIButtonClickEx BtnHallOfFame;
    public UIButtonClickEx BtnGetAward;
    public UIButtonClickEx[] MainTypeButtons;
    public UIButtonClickEx BtnSubTypeSlideLeft;
    public UIButtonClickEx BtnSubTypeSlideRight;
    public UILabel LabelRankTime;
    public UILabel LabelRankTimeTitle;
    public UjScrollView ScrollViewSubType;
    public UjScrollView ScrollViewPlayerInfo;

    public UILabel SelfInfoRank;
    public GameObject SelfAnchorFace;
    public UILabel SelfInfoName;
    public UILabel SelfInfoPointNumber;
    public GameObject SelfInfoClubFlag;

    public GameObject[] HighLadderAnchorFace;
    public UILabel[] HighLadderName;
    public UILabel[] HighLadderTotalScore;

    public UILocalize BtnTextGetAward;
}
