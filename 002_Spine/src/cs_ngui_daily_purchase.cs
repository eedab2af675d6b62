/*
 * Draws the daily-purchase window from the manager's MapRecvData. cs_ngui_dailypurchase listens
 * for limit-subject notifications. The complete-content notification starts a coroutine that
 * downloads each distinct background and then fills a paging scroll view, whose
 * CallbackUpdateContent binds a reused cell Transform to a page index. _UIs maps each cell
 * Transform to the DailyPurchaseUI that fills it, and _UIsTransform maps it to the page index it
 * currently shows. Per-second and after-buy notifications use these maps to refresh every bound
 * cell, and a buy click is traced from the button back to its cell to find the PayItemID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills one scroll cell; the instance is reused whenever the scroll view rebinds its Transform to
/// another page.
/// </summary>
internal class DailyPurchaseUI
{
	private Transform _transform;
	private UIButton[] _btnPurchase;
	private UILabel[] _labelPlatformPrize;
	private UILabel[] _labelRemainBuyCount;
	private UILabel[] _labelCoin;
	private UILabel[] _labelTotalCoin;
	private UILabel[] _labelVipBouns;
	private UILabel _labelResetTime;
	
	private GameObject _Background;
	private GameObject _CurrentShowPageTypeObject;

	/// <summary>
	/// Item count of the bound page; StopUIBehavior and UpdateContent loop over it.
	/// </summary>
	private int _ItemsAmount;

	/// <summary>
	/// Cell children follow Type{LayoutType}/Purchase{n}/…, with n starting at 1, so item i uses
	/// Purchase{i+1}. SetInitContent must run before the new layout object is looked up, because it
	/// hides the layout shown for the previous page.
	/// </summary>
	public void SetUIContent(Transform t, DailyPurchaseRecvData UIData, Dictionary<string, Texture2D > BackgroundTexture, int _TempPlayerVIPLevel)
	{
		_transform = t;

		_ItemsAmount = UIData.ItemsAmount;

		SetInitContent();

		string transformKeyString = "Type" + UIData.LayoutType;
		_CurrentShowPageTypeObject = _transform.Find(transformKeyString).gameObject;
		_CurrentShowPageTypeObject.SetActive(true);
		_btnPurchase = new UIButton[UIData.ItemsAmount];
		_labelPlatformPrize = new UILabel[UIData.ItemsAmount];
		_labelRemainBuyCount = new UILabel[UIData.ItemsAmount];
		_labelTotalCoin = new UILabel[UIData.ItemsAmount];
		_labelCoin = new UILabel[UIData.ItemsAmount];
		_labelVipBouns = new UILabel[UIData.ItemsAmount];

		_Background = _transform.Find(transformKeyString + "/Background").gameObject;

		// Builds the same request path as DownloadBackground, so a downloaded texture is found by
		// key. Otherwise the sliced sprite named after the layout type is shown instead.
		DailyPurchaseImageRequest myWebImageRequest = new DailyPurchaseImageRequest(UIData.LayoutType, UIData.BackgroundID);
		string path = myWebImageRequest.Path;
		if(BackgroundTexture.ContainsKey(path))
		{
			_Background.GetComponent<UITexture>().enabled = true;
			_Background.GetComponent<UISlicedSprite>().enabled = false;
			_Background.GetComponent<UITexture>().mainTexture = BackgroundTexture[path];
		}
		else
		{
			_Background.GetComponent<UITexture>().enabled = false;
			_Background.GetComponent<UISlicedSprite>().enabled = true;
			_Background.GetComponent<UISlicedSprite>().spriteName = "dailypurchase_type" + UIData.LayoutType;
		}

		string PurchaseContent = string.Empty;
		if(GMethod.IsLangChinese())
			PurchaseContent = "次數 :";
		else
			PurchaseContent = "Left :";

		string _PurchaseIndex;
		cs_purchase_data _TempPproductData;
		cs_vip_factor_data_xml nowPlayerVipData = cs_xml_data.getInstance.getVipData(_TempPlayerVIPLevel);
		for(int i = 0; i < UIData.ItemsAmount; i++)
		{
			_PurchaseIndex = transformKeyString + "/Purchase" + (i + 1).ToString();
			_btnPurchase[i] = _transform.Find(_PurchaseIndex + "/BtnPurchase").gameObject.GetComponent<UIButton>();

			int tmpRemainBuyCount = UIData.ItemsData[i].RemainBuyCount;
			// The button stays enabled unless the count is used up: 0 disables it, while -1
			// (unlimited) and positive counts enable it.
			if(tmpRemainBuyCount <= 0 && tmpRemainBuyCount != -1)
			{
				_btnPurchase[i].isEnabled = false;
			}
			else
			{
				_btnPurchase[i].isEnabled = true;
			}

			_labelRemainBuyCount[i] = _transform.Find(_PurchaseIndex + "/LabRemainingNum").gameObject.GetComponent<UILabel>();
			SetRemainBuyCountLabel(i, tmpRemainBuyCount);

			_transform.Find(_PurchaseIndex + "/LabRemaining").gameObject.GetComponent<UILabel>().text = PurchaseContent;

			_TempPproductData = cs_main.getInstance.getCsIAP.GetDailyPurchaseDataFromPayitemID(UIData.ItemsData[i].PayItemID);
			if(GameConfig.DEBUG)
			{
				Debug.Log("[DailyPurchase] SetUIContent : payItemID = " + UIData.ItemsData[i].PayItemID);
			}
			_labelTotalCoin[i] = _transform.Find(_PurchaseIndex + "/LabTotalCoin").gameObject.GetComponent<UILabel>();
			// The total includes the VIP bonus: round(nTotalBuyCount × (1 + PayScale / 100)). For
			// example, 1000 with a PayScale of 10 gives 1100.
			_labelTotalCoin[i].text = GMethod.conversionCashPoint(System.Math.Round(_TempPproductData.nTotalBuyCount * (1 + nowPlayerVipData.PayScale * 0.01)), 3, ",");

			_labelCoin[i] = _transform.Find(_PurchaseIndex + "/LabCoin").gameObject.GetComponent<UILabel>();
			_labelCoin[i].text = GMethod.conversionCashPoint(_TempPproductData.nBuyCount.ToString(), 3, ",");

			_labelVipBouns[i] = _transform.Find(_PurchaseIndex + "/LabPlusVip").gameObject.GetComponent<UILabel>();
			_labelVipBouns[i].text = " + " + _TempPproductData.nBuyBonus + "% + VIP " + nowPlayerVipData.PayScale + "% ";

			// The store price label is looked up and filled only when VIRTUAL_IAP_LIST is off.
			if(!GameConfig.VIRTUAL_IAP_LIST)
			{
				_labelPlatformPrize[i] = _transform.Find(_PurchaseIndex + "/BtnPurchase/LabPrize").gameObject.GetComponent<UILabel>();
				_labelPlatformPrize[i].text = cs_main.getInstance.getCsIAP.GetDailyPurchaseStorePrize(_TempPproductData.nPrice);
			}
		}


		_labelResetTime = _transform.Find(transformKeyString + "/Time/Label").gameObject.GetComponent<UILabel>();
		SetupRemainTime(UIData.NextResetTime);
	}

	/// <summary>
	/// Undoes the previous page's state on a reused cell by hiding its layout object and clearing
	/// its background texture. On a cell's first use both fields are null and nothing happens.
	/// </summary>
	private void SetInitContent()
	{
		if(_CurrentShowPageTypeObject && _CurrentShowPageTypeObject.activeSelf)
		{
			_CurrentShowPageTypeObject.SetActive(false);
		}

		if(_Background)
		{
			_Background.name = "Background";
			_Background.GetComponent<UITexture>().mainTexture = null;
		}
	}

	public void UpdateContentEverySec(DailyPurchaseRecvData UIData)
	{
		SetupRemainTime(UIData.NextResetTime);
	}

	/// <summary>
	/// Does nothing under VIRTUAL_IAP_LIST. The manager's countdown can go below zero; the label
	/// then shows zero and every buy button in the cell is disabled.
	/// </summary>
	private void SetupRemainTime(int RemainTime)
	{
		if(GameConfig.VIRTUAL_IAP_LIST)
			return;
		
		if(RemainTime > 0)
		{
			_labelResetTime.text = GMethod.getTimeFromSec(RemainTime);
		}
		else
		{
			_labelResetTime.text = GMethod.getTimeFromSec(0);
			StopUIBehavior();
		}
	}

	private void StopUIBehavior()
	{
		for(int i = 0; i < _ItemsAmount; i++)
		{
			_btnPurchase[i].isEnabled = false;
		}
	}

	/// <summary>
	/// Returns the item index of the clicked buy button within this cell, or -1 when the object is
	/// not one of them.
	/// </summary>
	public int GetIndexOfBuyButton(GameObject EventObject)
	{
		for(int i = 0; i < _btnPurchase.Length; i++)
		{
			if(_btnPurchase[i].gameObject == EventObject)
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Refreshes buttons and counts after a purchase, using the same enable rule as SetUIContent.
	/// </summary>
	public void UpdateContent(DailyPurchaseRecvData UIData)
	{
		for(int i = 0; i < _ItemsAmount; i++)
		{
			int tmpRemainBuyCount = UIData.ItemsData[i].RemainBuyCount;
			if( tmpRemainBuyCount <= 0 && tmpRemainBuyCount != -1)
			{
				_btnPurchase[i].isEnabled = false;
			}
			else
			{
				_btnPurchase[i].isEnabled = true;
			}

			SetRemainBuyCountLabel(i, tmpRemainBuyCount);
		}
	}

	private void SetRemainBuyCountLabel(int index, int tmpRemainBuyCount)
	{
		if(index >= _labelRemainBuyCount.Length || index < 0)
		{
			Debug.LogError("[DailyPurchase] Unknow index of RemainBuyCount Label ! Invalid index = " + index);
			return;
		}

		// -1 is shown as the infinity sign in a larger font; other values appear as plain numbers.
		if(tmpRemainBuyCount == -1)
		{
			_labelRemainBuyCount[index].text = " ∞ ";
			_labelRemainBuyCount[index].fontSize = 30;
		}
		else
		{
			_labelRemainBuyCount[index].text = tmpRemainBuyCount.ToString();
			_labelRemainBuyCount[index].fontSize = 20;
		}
	}
}

public class cs_ngui_dailypurchase : cs_ngui_base, IClosePurchaseFunc
{
	private GameObject _scrollview_gameobj = null;
	private UjScrollView _scrollview = null;
	private GameObject _BtnCloseWnd = null;
	private GameObject _ButtonLeft = null;
	private GameObject _ButtonRight = null;
	private GameObject _MaskBackground = null;

	/// <summary>
	/// Cell Transform to its filler; an entry is added on first bind and kept while the window
	/// lives.
	/// </summary>
	private Dictionary<Transform, DailyPurchaseUI> _UIs = new Dictionary<Transform, DailyPurchaseUI>();
	/// <summary>
	/// Cell Transform to the page index it currently shows, rewritten on each rebind.
	/// </summary>
	private Dictionary<Transform, int> _UIsTransform = new Dictionary<Transform, int>();

	/// <summary>
	/// Downloaded backgrounds keyed by request path. Failed downloads get no entry, so those cells
	/// fall back to a sprite.
	/// </summary>
	private Dictionary<string, Texture2D > _DownloadTexturesTemporary = new Dictionary<string, Texture2D >();
	
	private int _PageCount = 0;
	/// <summary>
	/// VIP level read in ShowPage and passed to every cell, so all pages use the same bonus.
	/// </summary>
	private int _TempPlayerVIPLevel = 0;

	public cs_ngui_dailypurchase() : base(false, false, null)
	{
		_prefabName = "DailyPurchase/PanelDailyPurchase";
		// Attaches to DailyPurchaseLimitObs so that V_OnNguiBridge receives the limit-subject
		// notifications.
		attachObesrvCb((Observer)DailyPurchaseLimitObs.Instance);
	}

	/// <summary>
	/// Binds controls and the close hook, then leaves the panel hidden until ShowPage.
	/// </summary>
	protected override void V_Create()
	{
		_scrollview_gameobj = bindGameObject("ScrollView");
		_scrollview = _scrollview_gameobj.GetComponent<UjScrollView>();
		_scrollview.Reposition(null);

		_BtnCloseWnd = bindGameObject("CommonObjects/ButtonX");
		_ButtonLeft = bindGameObject("CommonObjects/_ButtonLeft");
		_ButtonRight = bindGameObject("CommonObjects/_ButtonRight");
		_MaskBackground = bindGameObject("MaskBackground");

		AddClosePurchaseFunc();

		setOrder(DefNguiOrder.DAILY_PURCHASE);
		visible = false;
	}

	/// <summary>
	/// Close, right arrow and left arrow are checked first. Any other click counts as a buy when
	/// the clicked object's third ancestor is a known cell. Every click event returns true; other
	/// event types return false.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick)
		{
			if(e.fromGameObj.Equals(_BtnCloseWnd))
			{
				cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.DailyPurchaseClose, 0);
				EscapeHandle();
			}
			else if(e.fromGameObj.Equals(_ButtonRight))
			{
				_scrollview.NextPage();
			}
			else if(e.fromGameObj.Equals(_ButtonLeft))
			{
				_scrollview.PreviousPage();
			}
			// 觸發購買
			else if(_UIs.ContainsKey(e.fromGameObj.transform.parent.parent.parent))
			{
				// 因 transform 對應 Localscroll 故 parent 須達它
				int TheIndexOfThePurchaseButton = _UIs[e.fromGameObj.transform.parent.parent.parent].GetIndexOfBuyButton(e.fromGameObj);
				// The button sits at cell/Type{n}/Purchase{k}/BtnPurchase, so three parent steps
				// reach the cell. The cell's page index and the button's item index together
				// select the PayItemID to buy.
				int nowIndex = _UIsTransform[e.fromGameObj.transform.parent.parent.parent.transform];
				if(GameConfig.DEBUG)
					Debug.LogWarning(" [cs_ngui_message_dailypurchase]  press buy button ! _NowPageIndex = " + nowIndex + " ! Buy Btn Index = " + TheIndexOfThePurchaseButton);

				cs_main.getInstance.getCsIAP.ReadyBuyDailyPurchase(cs_main.getInstance.GetDailyPurchaseMgr.MapRecvData[nowIndex].ItemsData[TheIndexOfThePurchaseButton].PayItemID);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Only limit-subject notifications are handled; all other kinds are ignored.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if(suject.getSubjectKind() == SubjectKind.DAILY_PURCHASE_LIMIT)
		{
			switch(notify_kind)
			{
				case (int)DailyPurchaseLimitSubject.NotifyKinds.CompleteAllContent:
					InitAfterGetCompleteData(args);
					break;
				case (int)DailyPurchaseLimitSubject.NotifyKinds.UpdateContentEverySec:
					UpdateUIEverySec();
					break;
				case (int)DailyPurchaseLimitSubject.NotifyKinds.UpdateAfterBuyItem:
					UpdateAfterBuyItem();
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Hides any loading page, unregisters from escape handling, and lets the manager destroy this
	/// window along with the page data.
	/// </summary>
	public override void EscapeHandle()
	{
		if(cs_main.getInstance.getNguiLoadPage.visible)
		{
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
		}

		EscapeManager.Instance.Unregister(this);
		cs_main.getInstance.GetDailyPurchaseMgr.DestoryWindow();
	}

	private void InitAfterGetCompleteData(ArrayList args)
	{
		// 換PageCount
		_PageCount = cs_main.getInstance.GetDailyPurchaseMgr.TotalPageCount;

		// 提早中止可能尚未執行完成的下載協程
		CoroutineV2.StopCoroutinesBy(_panelGameObj, true);
		CoroutineV2.Single(DownloadBackground()).Start(_panelGameObj);
	}

	/// <summary>
	/// Builds one request per distinct path, since pages can share a layout and background, waits
	/// for all requests, and keeps only successful textures. If the price lookup for 10 returns an
	/// empty string, the window is closed instead of shown.
	/// </summary>
	private IEnumerator DownloadBackground()
	{
		Dictionary<string, WebImageRequest> requestList = new Dictionary<string, WebImageRequest>();
		foreach(KeyValuePair<int, DailyPurchaseRecvData> UIIndex in cs_main.getInstance.GetDailyPurchaseMgr.MapRecvData)
		{
			DailyPurchaseImageRequest ImageRequest = new DailyPurchaseImageRequest(UIIndex.Value.LayoutType, UIIndex.Value.BackgroundID);

			string path = ImageRequest.Path;
			if(!requestList.ContainsKey(path))
			{
				requestList.Add(path, ImageRequest);
			}
		}
		yield return CoroutineV2.Single(cs_main.getInstance.getCsWS.MultiLoad(requestList, true)).Start();
		
		// Put download image in temporary list
		_DownloadTexturesTemporary.Clear();
		foreach(KeyValuePair<string, WebImageRequest> Textures in requestList)
		{
			if(Textures.Value.IsSuccess)
				_DownloadTexturesTemporary.Add(Textures.Key, Textures.Value.ResultTexture);
		}

		if(cs_main.getInstance.getCsIAP.GetDailyPurchaseStorePrize(10) == string.Empty)
		{
			if(GameConfig.DEBUG)
				Debug.LogWarning("[DailyPurchase] DailyPurchase's _store_product_data is not found!");
			cs_main.getInstance.getNguiLoadPage.hideLoadPage();
			cs_main.getInstance.GetDailyPurchaseMgr.DestoryWindow();
		}
		else
		{
			ShowPage();	
		}
	}

	/// <summary>
	/// The arrows and mask are switched on only when the left arrow is inactive, which happens once
	/// per window. The VIP level is read before SetContent so CallbackUpdateContent has it when
	/// cells are filled.
	/// </summary>
	private void ShowPage()
	{
		cs_main.getInstance.getNguiLoadPage.hideLoadPage();

		if(!_ButtonLeft.activeSelf)
		{
			_ButtonLeft.SetActive(true);
			_ButtonRight.SetActive(true);
			_MaskBackground.SetActive(true);
		}

		_TempPlayerVIPLevel = cs_player_self_data.getInstance.vip_level;

		_scrollview.SetContent(_PageCount, CallbackUpdateContent, false);

		EscapeManager.Instance.Register(this);

		GMethod.showMsg(_panelGameObj, e =>
			{
			}
			);
		_panelGameObj.SetActive(true);
	}

	/// <summary>
	/// Drops this window's entry from closePurchases.
	/// </summary>
	protected override void V_Destroy()
	{
		if(GameConfig.DEBUG)
			Debug.LogWarning("[DailyPurchase] cs_ngui_dailypurchase V_Destroy ");

		RemoveClosePurchaseFunc();
	}

	/// <summary>
	/// Creates a filler the first time a Transform is seen, fills it from the page at index, and
	/// records the index so later refreshes and buy clicks resolve the right page.
	/// </summary>
	private void CallbackUpdateContent(Transform t, int index)
	{
		if(GameConfig.DEBUG)
			Debug.Log("[DailyPurhcase] UpdateContent ! Transform (" + t.name + ") !!! Index = " + index.ToString());

		if(!_UIs.ContainsKey(t))
		{
			_UIs.Add(t, new DailyPurchaseUI());
		}

		_UIs[t].SetUIContent(t, cs_main.getInstance.GetDailyPurchaseMgr.MapRecvData[index], _DownloadTexturesTemporary, _TempPlayerVIPLevel);

	    if(!_UIsTransform.ContainsKey(t))
		{
			_UIsTransform.Add(t, index);
		}
		else
		{
			_UIsTransform[t] = index;
		}
	}

	/// <summary>
	/// Redraws only cells that have been bound, each from its own page's NextResetTime.
	/// </summary>
	private void UpdateUIEverySec()
	{
		foreach(KeyValuePair<Transform, int> _transform in _UIsTransform)
		{
			if(_UIs.ContainsKey(_transform.Key))
			{
				_UIs[_transform.Key].UpdateContentEverySec(cs_main.getInstance.GetDailyPurchaseMgr.MapRecvData[_transform.Value]);
			}
			else
			{
				Debug.LogError("[DailyPurchase] Couldn't find transform to update! ");
			}
		}
	}

	private void UpdateAfterBuyItem()
	{
		foreach(KeyValuePair<Transform, int> _transform in _UIsTransform)
		{
			if(_UIs.ContainsKey(_transform.Key))
			{
				_UIs[_transform.Key].UpdateContent(cs_main.getInstance.GetDailyPurchaseMgr.MapRecvData[_transform.Value]);
			}
			else
			{
				Debug.LogError("[DailyPurchase] Coundn't find transform to update! ");
			}
		}
	}

	//IClosePurchaseFunc _＠因應二階視窗關閉每日抽
	public void AddClosePurchaseFunc()
	{
		// Registers the manager's DestoryWindow under this window, replacing any earlier entry, so
		// whatever reads closePurchases can close the daily-purchase window.
		Dictionary<cs_ngui_base, cs_main.DelegateClosePurchase> dic_PurchaseFunc = cs_main.getInstance.closePurchases;
		if(dic_PurchaseFunc.ContainsKey(this))
			dic_PurchaseFunc[this] = cs_main.getInstance.GetDailyPurchaseMgr.DestoryWindow;
		else
			dic_PurchaseFunc.Add(this, cs_main.getInstance.GetDailyPurchaseMgr.DestoryWindow);
	}
	//_＠因應二階視窗關閉每日抽
	public void RemoveClosePurchaseFunc()
	{
		Dictionary<cs_ngui_base, cs_main.DelegateClosePurchase> dic_PurchaseFunc = cs_main.getInstance.closePurchases;
		if(dic_PurchaseFunc.ContainsKey(this))
			dic_PurchaseFunc.Remove(this);
	}
}
