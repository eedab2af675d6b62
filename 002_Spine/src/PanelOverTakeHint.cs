using UnityEngine;

/// <summary>
/// View of the overtake hint: the friend's face and name and the rank the player passed.
/// </summary>
public class PanelOverTakeHint : UIBaseObject
{
    public GameObject PointFace;
    public UILabel LabelName;
    public UILabel LabelRank;
    public UIButtonClickEx ButtonClose;
}
