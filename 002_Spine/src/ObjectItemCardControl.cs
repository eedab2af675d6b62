/*
 * Controls one bag slot. SetData shows the card icon, a count badge when more than one is held, a
 * clock for time-limited cards and grey tinting once timed out. Reset returns the slot to an
 * empty, disabled state. A click or Select passes the slot index to the owner's callback.
 */
using System;
using UnityEngine;

public class ObjectItemCard : UIBaseObject
{
    public UIButtonClickEx Button;
    public UISprite SpriteIcon;
    public UILabel LabelCount;
    public UISprite SpriteClock;
}

public class ObjectItemCardControl : UIBaseObjectControl
{
    private ObjectItemCard _objItemCard;
    private int _index;
    private Action<int> _callback;

    public ObjectItemCardControl(GameObject parnet, int index, Action<int> callback) : base(parnet)
    {
        _index = index;
        _callback = callback;
    }

    protected override string PrefabName
    {
        get { return "share/PlayerInfo/ObjectItemCard"; }
    }

    public ObjectItemCard ObjItemCard
    {
        get { return _objItemCard; }
    }

    protected override void V_Create()
    {
        _objItemCard = _uiObj as ObjectItemCard;
        _objItemCard.Button.AddEvent(OnClick);
    }

    public void SetData(cs_item_card_data data)
    {
        cs_item_card_data_xml cardInfo = cs_xml_data.getInstance.getItemCardData(data.xmlID);

        _objItemCard.Button.Interactable = true;
        _objItemCard.SpriteIcon.gameObject.SetActive(true);
        _objItemCard.SpriteIcon.spriteName = cardInfo.icon_id;

        // SetData only turns elements on, so the badge, clock and tint from an earlier card remain
        // unless Reset runs first.
        if (data.count > 1)
        {
            _objItemCard.LabelCount.text = data.count.ToString();
            _objItemCard.LabelCount.transform.parent.gameObject.SetActive(true);
        }

        if (cardInfo.life_limited != 0)
            _objItemCard.SpriteClock.gameObject.SetActive(true);

        if (data.isTimeOut)
        {
            // Timed-out cards are dimmed to 60% brightness.
            _objItemCard.SpriteIcon.color = new Color(0.6f, 0.6f, 0.6f, 1.0f);
            _objItemCard.SpriteClock.color = new Color(0.6f, 0.6f, 0.6f, 1.0f);
        }
    }

    public void Reset()
    {
        _objItemCard.Button.Interactable = false;
        _objItemCard.SpriteIcon.gameObject.SetActive(false);
        _objItemCard.SpriteIcon.color = Color.white;
        _objItemCard.SpriteClock.color = Color.white;
        _objItemCard.LabelCount.transform.parent.gameObject.SetActive(false);
        _objItemCard.SpriteClock.gameObject.SetActive(false);
    }

    /// <summary>
    /// Lets the owner select a slot in code with the same effect as a click.
    /// </summary>
    public void Select()
    {
        if (_callback != null)
        {
            _callback(_index);
        }
    }

    private void OnClick(GameObject button)
    {
        Select();
    }
}
