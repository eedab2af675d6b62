/*
 * Widget references for one leaderboard row: rank, name, club flag, points, background and face
 * anchor.
 */
using UnityEngine;

public class ObjectRankPlayerInfo : UIBaseObject {
    public UILabel LabelRank;
    public UILabel LabelName;
    public GameObject ObjClubFlag;
    public GameObject ObjNoneClubFlag;
    public UILabel LabelPointNumber;
    public UISprite SpriteBackground;
    public GameObject AnchorFace;
}
