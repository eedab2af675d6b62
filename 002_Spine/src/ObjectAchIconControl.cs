/*
 * Shows one achievement as an icon button. ObjectAchIcon holds the prefab's widgets, and
 * ObjectAchIconControl wires the click in V_Create and sets the label and button by display Type.
 * SetData fills in the icon, name and frame, SetNoGetState can gray the icon out, and a click
 * posts a message carrying the achievement ID.
 */
using UnityEngine;
using System.Collections;

public class ObjectAchIcon : UIBaseObject
{
    public UIButtonClickEx Button;
    public UITexture TextureIcon;
    public UISprite SpriteFrame;
    public UILabel Label;
}

public class ObjectAchIconControl : UIBaseObjectControl
{
    protected override string PrefabName { get { return "achievements/ObjectAchIcon"; } }
    public Type CurrentType { get; private set; }
    public cs_achievement_data_xml AchiData { get { return _achiData; } }

    public enum Type
    {
        Normal,
        NoName,
        Simple
    }

    private ObjectAchIcon _objAch;
    private cs_achievement_data_xml _achiData;

    public ObjectAchIconControl(GameObject parnet, Type type)
        : base(parnet, false, null)
    {
        CurrentType = type;
        _achiData = null;
    }

    protected override void V_Create()
    {
        base.V_Create();

        // SetData and SetNoGetState use _objAch, which is only assigned here, so they must come
        // after V_Create.
        _objAch = (ObjectAchIcon)_uiObj;

        _objAch.Button.AddEvent(OnClick);

        // Normal shows the label and is clickable, NoName hides the label but stays clickable, and
        // Simple hides the label and ignores clicks.
        switch (CurrentType)
        {
            case ObjectAchIconControl.Type.Normal:
                _objAch.Label.gameObject.SetActive(true);
                _objAch.Button.Interactable = true;
                break;
            case ObjectAchIconControl.Type.NoName:
                _objAch.Label.gameObject.SetActive(false);
                _objAch.Button.Interactable = true;
                break;
            case ObjectAchIconControl.Type.Simple:
                _objAch.Label.gameObject.SetActive(false);
                _objAch.Button.Interactable = false;
                break;
        }
    }

    public void SetData(cs_achievement_data_xml achiData)
    {
        _achiData = achiData;

        _objAch.Label.text = achiData.getName;

        // The icon is loaded from _icon/achIcon/itemicon_ plus the icon ID, e.g. ID 1203 gives
        // _icon/achIcon/itemicon_1203. A missing texture only logs a warning.
        _objAch.TextureIcon.mainTexture = GetAchIcon(achiData.getIcon);

        if (_objAch.TextureIcon.mainTexture == null)
        {
            Debug.LogWarning("[AchIcon] Couldn't find texture from IconID = " + achiData.getIcon);
        }

        // Levels 1 to 3 pick a frame; any other level keeps the current sprite.
        switch (achiData.getAchLevel)
        {
            case 1:
                _objAch.SpriteFrame.spriteName = "section09_achievement_bg_3rd";
                break;
            case 2:
                _objAch.SpriteFrame.spriteName = "section09_achievement_bg_2nd";
                break;
            case 3:
                _objAch.SpriteFrame.spriteName = "section09_achievement_bg";
                break;
        }
    }

    public void SetNoGetState()
    {
        _objAch.TextureIcon.color = Color.gray;
        _objAch.SpriteFrame.color = Color.gray;

        // SetData must run first. For a hidden achievement the gray state also blocks clicks,
        // swaps in a fixed icon and clears the name, whatever the Type.
        if (_achiData.getIsHide)
        {
            _objAch.Button.Interactable = false;
            _objAch.TextureIcon.mainTexture = GetAchIcon(997125);
            _objAch.Label.text = string.Empty;
        }
    }

    private Texture GetAchIcon(int id)
    {
        return ResourcesBundleLoader.Load("_icon/achIcon/itemicon_" + id) as Texture;
    }

    private void OnClick(GameObject button)
    {
        if (_achiData != null)
        {
            ArrayList array = new ArrayList();
            array.Add(_achiData.getID);
            cs_main.getInstance.getCsMM.addMessage(40, array, MsgUniqueType.NORMAL);
        }
    }
}
