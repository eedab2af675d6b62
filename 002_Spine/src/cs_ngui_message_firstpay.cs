/*
 * Offers a first-purchase deal with three products and a countdown. V_Create fills each product
 * button's price from the prices array, loads a language-specific banner, starts a one-second
 * timer and selects product 0. Selecting a product swaps the discount badge and the coin and cash
 * labels, and highlights its button. Buying closes the panel first and starts the store purchase
 * only while time remains, mapping the selected product to a fixed product ID. A payment
 * notification of kind 1000 from the payment observer also closes the panel, and V_Destroy stops
 * and closes the timer.
 */
using System;
using System.Collections;
using System.Timers;
using UnityEngine;

public sealed class cs_ngui_message_firstpay : cs_ngui_base
{
	private const int PRODUCT_1 = 0;

	private const int PRODUCT_2 = 1;

	private const int PRODUCT_3 = 2;

	private GameObject _btn_cancel;

	private GameObject _btn_buy;

	private GameObject _btn_item_1;

	private GameObject _btn_item_2;

	private GameObject _btn_item_3;

	private UILabel _label_coin;

	private UILabel _label_cash;

	private UILabel _label_time;

	private GameObject _sprite_off;

	private string[] _prices;

	private int _remainSec;

	private PELMEVOTimer _timer = new PELMEVOTimer();

	private int _current_product;

	public cs_ngui_message_firstpay(int[] coins, string[] prices, int remainSec)
		: base(msg: true, bundle: false)
	{
		base._prefabName = "message/panel_message_firstpay";
		base._pixelPerfect = false;
		_prices = prices;
		_remainSec = remainSec;
		// Registers for the payment-subject notifications that V_OnNguiBridge handles.
		attachObesrvCb(PayMentObs.Instance);
	}

	protected override void V_Create()
	{
		GameObject obj = bindGameObject("content/download");
		GameObject child = bindGameObject("remove");
		GameObject obj2 = bindGameObject("content/reserve");
		obj2.SetActive(value: false);
		_btn_cancel = bindGameObject("content/button_cancal");
		_btn_buy = bindGameObject("content/button_buy");
		_btn_item_1 = bindGameObject("content/button_item_1");
		setProductInfo(_btn_item_1, 0);
		_btn_item_2 = bindGameObject("content/button_item_2");
		setProductInfo(_btn_item_2, 1);
		_btn_item_3 = bindGameObject("content/button_item_3");
		setProductInfo(_btn_item_3, 2);
		_label_coin = bindLabel("content/label_coin");
		_label_cash = bindLabel("content/label_cash");
		_label_time = bindLabel("content/label_time");
		_sprite_off = bindGameObject("content/Sprite_off");
		createBunnyGirlInCircle(child, 29);
		// The object's name carries the language-specific image file name at the moment it is
		// passed to showActivitiesBG.
		obj.name = $"first_buycoins_{GMethod.getLanguageFileNameWithSpecialCase()}.jpg";
		cs_main.getInstance.getCsWS.showActivitiesBG(obj);
		_timer.Elapsed += onDecSec;
		_timer.Interval = 1000.0;
		_timer.Enabled = true;
		setRemainSec(_remainSec);
		selectProduct(0);
		setOrder(DefNguiOrder.MESSAGE);
	}

	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if (e.fromGameObj.Equals(_btn_cancel))
			{
				// Cancel plays the hide animation and clears only in its callback, while buy
				// clears at once.
				GMethod.hideMsg(_panelGameObj, delegate
				{
					clearFirstPayMenu();
				}, null);
			}
			else if (e.fromGameObj.Equals(_btn_buy))
			{
				clearFirstPayMenu();
				// An expired countdown still closes the panel but starts no purchase.
				if (_remainSec > 0)
				{
					cs_main.getInstance.getCsIAP.readyPurchaseProduct(cs_main.getInstance.getCsIAP.getPurchaseID(getFirstProductID()), -1, -1);
				}
			}
			else if (e.fromGameObj.Equals(_btn_item_1))
			{
				selectProduct(0);
			}
			else if (e.fromGameObj.Equals(_btn_item_2))
			{
				selectProduct(1);
			}
			else if (e.fromGameObj.Equals(_btn_item_3))
			{
				selectProduct(2);
			}
			return true;
		}
		return false;
	}

	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.PAY_MENT && notify_kind == 1000)
		{
			clearFirstPayMenu();
		}
	}

	protected override void V_postVisible(bool isVisible)
	{
	}

	protected override void V_Destroy()
	{
		_timer.Stop();
		_timer.Close();
	}

	private void selectProduct(int product)
	{
		_current_product = product;
		string spriteName = "ad_buycoins_67off";
		switch (_current_product)
		{
		case 0:
			spriteName = "ad_buycoins_67off";
			setSelectProduct(_btn_item_1);
			break;
		case 1:
			spriteName = "ad_buycoins_75off";
			setSelectProduct(_btn_item_2);
			break;
		case 2:
			spriteName = "ad_buycoins_80off";
			setSelectProduct(_btn_item_3);
			break;
		// Any other value returns before touching the badge, labels or highlight, so they keep
		// showing the previous selection.
		default:
			return;
		}
		_sprite_off.GetComponent<UISprite>().spriteName = spriteName;
		_label_coin.text = GMethod.conversionCashPoint((double)cs_purchase_def.FIRST_TOTAL_COINS[_current_product], 3);
		_label_cash.text = string.Empty + cs_purchase_def.FIRST_TOTAL_CASH[_current_product];
	}

	private int getFirstProductID()
	{
		// Unknown products yield 0.
		int result = 0;
		switch (_current_product)
		{
		case 0:
			result = 1003;
			break;
		case 1:
			result = 1020;
			break;
		case 2:
			result = 1090;
			break;
		}
		return result;
	}

	private void setProductInfo(GameObject obj, int product)
	{
		obj.transform.Find("Price").GetComponent<UILabel>().text = _prices[product];
	}

	private void setSelectProduct(GameObject obj)
	{
		_btn_item_1.transform.Find("Background").GetComponent<UISprite>().spriteName = "ad_buycoins_btn_1";
		_btn_item_2.transform.Find("Background").GetComponent<UISprite>().spriteName = "ad_buycoins_btn_1";
		_btn_item_3.transform.Find("Background").GetComponent<UISprite>().spriteName = "ad_buycoins_btn_1";
		obj.transform.Find("Background").GetComponent<UISprite>().spriteName = "ad_buycoins_btn_2";
	}

	private void setRemainSec(int sec)
	{
		// Restarting the timer on every call makes each tick land one second after the previous
		// update.
		_timer.Stop();
		_timer.Interval = 1000.0;
		_timer.Start();
		_remainSec = sec;
		// A count at or below zero goes through onDecSec, which then stops the timer, so an
		// expired offer shows zero time with no further ticks.
		if (_remainSec <= 0)
		{
			onDecSec(null, null);
		}
		_label_time.text = GMethod.getTimeFromSec(_remainSec);
	}

	private void onDecSec(object source, ElapsedEventArgs e)
	{
		// Each tick lowers the count by one and re-enters setRemainSec to refresh the label: three
		// ticks from 120 leave 117 shown.
		if (_remainSec > 0)
		{
			_remainSec--;
			setRemainSec(_remainSec);
		}
		else
		{
			_timer.Stop();
		}
	}

	private void clearFirstPayMenu()
	{
		cs_main.getInstance.getCsMM.clearMessage();
	}
}
