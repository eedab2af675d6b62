/*
 * Holds the inspector references for one clickable tournament area slot.
 */
using UnityEngine;

public class ObjectTournamentArea : UIBaseObject
{
    public UIButtonClickEx Button;
    public GameObject PointFace;
    public GameObject ObjectDefaultFace;
    public GameObject ObjectClubFlag;
    public UISprite SpriteMap;
}
