using UnityEngine;

/// <summary>
/// Icon object of one IResourceItem, created under a parent like any UIBaseObjectControl.
/// </summary>
public abstract class UIBaseItemControl : UIBaseObjectControl
{
    protected IResourceItem _item;
    protected ResourceItemIconType _iconType;

    protected UIBaseItemControl(GameObject parent, IResourceItem item, ResourceItemIconType iconType = ResourceItemIconType.Normal)
        : base(parent)
    {
        _item = item;
        _iconType = iconType;
    }

    public IResourceItem Item { get { return _item; } }
}
