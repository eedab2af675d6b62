using UnityEngine;

/// <summary>
/// Icon object of an AvaterFrameItem, like the other resource item icons (normal or square prefab).
/// </summary>
public class ObjectAvaterFrameItemControl : UIBaseItemControl
{
    public ObjectAvaterFrameItemControl(GameObject parent, AvaterFrameItem item, ResourceItemIconType iconType)
        : base(parent, item, iconType)
    {
    }

    protected override string PrefabName
    {
        get { return _iconType == ResourceItemIconType.Square ? "share/Item/ObjectAvaterFrameItemSquare" : "share/Item/ObjectAvaterFrameItem"; }
    }
}
