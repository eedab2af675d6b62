/*
 * Builds one icon in the level-up message and sends the player to its table when clicked. The lock
 * flag given at construction disables the button in V_Create. SetData must come after creation,
 * since it draws into the created view, and OnClickIn needs the data it stores. PlayUnlock only
 * swaps the lock sprite and does not re-enable the button.
 */
using UnityEngine;
public class ObjectLevelUpIconControl : UIBaseObjectControl
{
    private ObjectLevelUpIcon _objIcon;
    protected SlotTableData _data;
    private bool _isLock;

    private System.Action _callback;

    public ObjectLevelUpIconControl(GameObject parnet, bool isLock, System.Action callback) : base(parnet)
    {
        _isLock = isLock;
        _callback = callback;
    }

    protected override string PrefabName { get { return "message/Level/ObjectLevelUpIcon"; } }

    protected override void V_Create()
    {
        base.V_Create();

        _objIcon = (ObjectLevelUpIcon)_uiObj;
        _objIcon.ButtonIn.AddEvent(OnClickIn);
        _objIcon.ButtonIn.Interactable = !_isLock;
    }

    public void SetData(SlotTableData data)
    {
        _data = data;
        SetBackgroundSprite(_data.IconTexName);
    }

    public void PlayUnlock()
    {
        _objIcon.SpriteLock.spriteName = "lock_open";
    }

    protected void SetBackgroundSprite(string iconName)
    {
        AtlasTableIcon.SetIcon(_objIcon.SpriteIcon, iconName);
    }

    protected void OnClickIn(GameObject button)
    {
        _callback?.Invoke();
        _data.GotoTable();
    }
}
