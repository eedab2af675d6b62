using UnityEngine;

/// <summary>
/// Icon object of a BufferItem, like the other resource item icons (normal or square prefab).
/// </summary>
public class ObjectBufferItemControl : UIBaseItemControl
{
    public ObjectBufferItemControl(GameObject parent, BufferItem item, ResourceItemIconType iconType)
        : base(parent, item, iconType)
    {
    }

    protected override string PrefabName
    {
        get { return _iconType == ResourceItemIconType.Square ? "share/Item/ObjectBufferItemSquare" : "share/Item/ObjectBufferItem"; }
    }
}
