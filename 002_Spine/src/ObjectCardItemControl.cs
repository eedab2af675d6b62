using UnityEngine;

/// <summary>
/// Icon object of a CardItem, like the other resource item icons (normal or square prefab).
/// </summary>
public class ObjectCardItemControl : UIBaseItemControl
{
    public ObjectCardItemControl(GameObject parent, CardItem item, ResourceItemIconType iconType)
        : base(parent, item, iconType)
    {
    }

    protected override string PrefabName
    {
        get { return _iconType == ResourceItemIconType.Square ? "share/Item/ObjectCardItemSquare" : "share/Item/ObjectCardItem"; }
    }
}
