using UnityEngine;

/// <summary>
/// View of the flying coins: the coin sprite copied for each coin and the point they fly to (the
/// coin counter of the top bar).
/// </summary>
public class PanelFlyCoin : UIBasePanel
{
    public UISprite SpriteCoin;
    public GameObject PointTarget;
}
