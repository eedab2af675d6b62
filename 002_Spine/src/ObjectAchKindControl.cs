/*
 * Shows one achievement category tab. SetData stores its index and label and styles it as selected
 * or not, and a click passes the index to the callback given at construction.
 */
using UnityEngine;
using System;

public class ObjectAchKind : UIBaseObject
{
    public UIButtonClickEx Button;
    public UISprite Sprite;
    public UILabel Label;
}

public class ObjectAchKindControl : UIBaseObjectControl
{
    protected override string PrefabName { get { return "achievements/ObjectAchKind"; } }

    public ObjectAchKind ObjAchKind { get { return _objAchKind; } }

    private ObjectAchKind _objAchKind;
    private Action<int> _callback;
    private int _index;

    public ObjectAchKindControl(GameObject parnet, Action<int> callback)
        : base(parnet, false, null)
    {
        _callback = callback;
    }

    protected override void V_Create()
    {
        base.V_Create();

        _objAchKind = (ObjectAchKind)_uiObj;

        _objAchKind.Button.AddEvent(OnClick);
    }

    public void SetData(int index, string str, bool isSelect)
    {
        _index = index;
        _objAchKind.Label.text = str;

        // The selected tab is enlarged to 1.1, given the orange sprite and made non-interactable,
        // so clicking the current tab does not invoke the callback.
        if (isSelect)
        {
            _objAchKind.Button.Interactable = false;
            _objAchKind.SetScale(1.1f, 1.1f);
            _objAchKind.Label.effectColor = ColorEx.GetColorFromRGB(150, 0, 0);
            _objAchKind.Sprite.spriteName = "btn_bg_orange_Square";
        }
        else
        {
            _objAchKind.Button.Interactable = true;
            _objAchKind.SetScale(1.0f, 1.0f);
            _objAchKind.Label.effectColor = ColorEx.GetColorFromRGB(0, 0, 100);
            _objAchKind.Sprite.spriteName = "btn_bg_blue_Square";
        }
    }

    private void OnClick(GameObject button)
    {
        // _index is the value from the last SetData call; a null callback makes the click do
        // nothing.
        if (_callback != null)
        {
            _callback(_index);
        }
    }
}
