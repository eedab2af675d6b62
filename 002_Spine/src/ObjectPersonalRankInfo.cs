/*
 * Holds the inspector-wired widgets of one personal rank row: click button, face, labels, score
 * icon and arrows.
 */
using UnityEngine;

public class ObjectPersonalRankInfo : UIBaseObject {

    public FenmeRel_UIButtonClick btn;
    public GameObject face;

    public UILabel id;
    public UILabel level;
    public UILabel order;
    public UILabel score;
    public UISprite scoreSprite;

    public GameObject arrow_up;
    public GameObject arrow_down;
}
