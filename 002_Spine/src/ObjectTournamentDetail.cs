/*
 * Holds the inspector references for the tournament detail popup: the face anchor, club flag,
 * close button, area prize label, and the leader and player label groups.
 */
using UnityEngine;

public class ObjectTournamentDetail : UIBaseObject
{
    public GameObject PointFace;
    public GameObject ObjectClubFlag;
    public UIButtonClickEx ButtonClose;
    public UILabel LabelAreaPrize;
    public UILabel LabelLeaderTitle;
    public UILabel LabelLeaderName;
    public UILabel LabelLeaderPirze;
    public UILabel LabelLeaderScore;
    public UILabel LabelPlayerTitle;
    public UILabel LabelPlayerName;
    public UILabel LabelPlayerPirze;
    public UILabel LabelPlayerScore;
    public UILabel LabelPlayerRank;
    public UILabel LabelPlayerContribution;
}
