using System.Collections;
using UnityEngine;

/// <summary>
/// Bingo item shop: the price of each power-up and of each package, the items owned, and buy
/// buttons; opened from the room page or during a game.
/// </summary>
public class cs_ngui_bingo_shop : cs_ngui_base
{
	const int ITEM_NUM = 10;

	GameObject[] _btn_items = new GameObject[ITEM_NUM];
	UILabel[] _label_prices = new UILabel[ITEM_NUM];
	UILabel[] _label_owned = new UILabel[ITEM_NUM];
	GameObject _btn_close;
	UILabel _label_money;

	public cs_ngui_bingo_shop() : base(false, false)
	{
		_prefabName = "inGameBingo/panel_bingo_shop";
		_pixelPerfect = false;
		attachObesrvCb(GameStateObs.Instance);
	}

	protected override void V_Create()
	{
		for (int i = 0; i < ITEM_NUM; i++)
		{
			_btn_items[i] = bindGameObject("item_" + i + "/button_buy");
			_label_prices[i] = bindLabel("item_" + i + "/label_price");
			_label_owned[i] = bindLabel("item_" + i + "/label_owned");
		}
		_btn_close = bindGameObject("button_close");
		_label_money = bindLabel("label_money");
		setOrder(DefNguiOrder.IN_APP_PURCHASE);
		visible = false;
	}

	/// <summary>Opening the shop asks for the prices of the room's items.</summary>
	protected override void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
		if (isVisible)
			cs_net_sender_bingo.getInstance.SendBingoItemInfoRequset(cs_main.getInstance.getCsBingo.BetSelection);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType != NguiEventType.onClick)
			return false;
		if (e.fromGameObj.Equals(_btn_close))
			cs_bingo_main.getInstance.CloseBingoShop();
		int index = System.Array.IndexOf(_btn_items, e.fromGameObj);
		if (index >= 0)
		{
			// Remembered so that a confirmation of a refused purchase can buy the package again.
			cs_main.getInstance.getCsBingo.ItemPackageIndex = index + 1;
			cs_net_sender_bingo.getInstance.SendBingoBuyItem(index + 1, 1);
		}
		return true;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() != SubjectKind.GAME_STATE)
			return;
		if (notify_kind == Bingo_NotifyType.S2C_Bingo_AllItemInfo)
		{
			// args: the item prices, then the package (degree) prices.
			int[] prices = (int[])args[0];
			for (int i = 0; i < ITEM_NUM; i++)
			{
				_btn_items[i].transform.parent.gameObject.SetActive(i < prices.Length);
				if (i < prices.Length)
					_label_prices[i].text = GMethod.conversionCashPoint(prices[i]);
			}
		}
		else if (notify_kind == Bingo_NotifyType.S2C_Bingo_BuyItem)
		{
			// args: the item bought and the count now owned of each item.
			int[] owned = (int[])args[1];
			for (int i = 0; i < ITEM_NUM && i < owned.Length; i++)
				_label_owned[i].text = owned[i].ToString();
			cs_main.getInstance.getCsBingo.ItemPackageIndex = 0;
		}
	}

	/// <summary>Called on each fixed step while shown: the player's coins.</summary>
	public void Update()
	{
		_label_money.text = GMethod.conversionCashPoint(cs_player_self_data.getInstance.full_show_info.money);
	}
}
