using UnityEngine;

/// <summary>
/// Shared part of the red or black double-up panels (cs_ngui_gamble, cs_ngui_5Poker_gamble): the
/// colour and collect buttons, the card, the bank label and the bank.
/// </summary>
public abstract class cs_ngui_card_gamble_base : cs_ngui_base
{
	protected GameObject _btn_red;
	protected GameObject _btn_black;
	protected GameObject _btn_collect;
	protected UISprite _sprite_card;
	protected UILabel _label_bank;
	protected double _bank;

	protected cs_ngui_card_gamble_base(string prefab_name) : base(false, false)
	{
		_prefabName = prefab_name;
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected void bindGambleObjects()
	{
		_btn_red = bindGameObject("button_red");
		_btn_black = bindGameObject("button_black");
		_btn_collect = bindGameObject("button_collect");
		_sprite_card = bindSprite("card");
		_label_bank = bindLabel("label_bank");
	}

	/// <summary>Shows or clears the select mark of each colour button.</summary>
	protected void markSelect(bool red, bool black)
	{
		_btn_red.transform.Find("select").gameObject.SetActive(red);
		_btn_black.transform.Find("select").gameObject.SetActive(black);
	}

	/// <summary>Collect is enabled only with a bank to take.</summary>
	public void setButtonState(bool enable)
	{
		_btn_red.GetComponent<UIButton>().isEnabled = enable;
		_btn_black.GetComponent<UIButton>().isEnabled = enable;
		_btn_collect.GetComponent<UIButton>().isEnabled = enable && _bank > 0;
	}
}
