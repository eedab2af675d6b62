/*
 * Builds and runs the lobby page of slot tables. The constructor sizes the grid, and V_Create
 * binds the scroll panel before initTable orders bet ids through SortedBetId and builds one
 * cs_table_info per slot through setSlotIcon. V_OnNguiWndEvent handles clicks: it joins a game,
 * starts a download or toggles a favorite. It also hooks the press and drag handlers that snap the
 * view with MoveView. V_OnNguiBridge applies LobbyTableObs notifications. Positions in _all_bet_id
 * decide grid slots, and _btn_game maps each bet id to its table.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class cs_ngui_select_table_slot_UI : cs_ngui_select_table_base {
	private const int PANEL_MASK_WIDTH = 780;
	private UIPanel _scrollViewPanel;
	private GameObject _pnDragArea;
	private int _width;
	private int _nPointNow;
	
    public cs_ngui_select_table_slot_UI()
    {
		_prefabName = "lobby/panel_select_table_slot";
		_pixelPerfect = false;
		
		_numInPage = DefBetID.PLAYAREA_NUM_OF_PAGES;
		_xmlCount = cs_xml_data.getInstance.XmlMachineList.Count + 1; 		//+1 是因為VipRoom 是當作一台機台來顯示;
		// Integer division runs before the +1, so the count rounds up to whole pages and adds a
		// page when it divides exactly: 13 entries at 6 per page give (2 + 1) * 6 = 18, and 12
		// entries also give 18.
		_maxCount = Mathf.FloorToInt(_xmlCount / _numInPage + 1) * _numInPage;
		
		_curTable = 0;
		attachObesrvCb( LobbyTableObs.Instance );
	}

	override protected void V_Create(){
		_scrollViewPanel = bindGameObject("obj_scroll_view").GetComponent<UIPanel>();
		_pnDragArea = bindGameObject("panel_drag");
		initOnePage();
		initTable(cs_xml_data.getInstance.XmlMachineList);
		setOrder(DefNguiOrder.BASE);
	}
	
	override protected void initTable(System.Collections.Generic.List<int> xmlOpenList) {	
		cs_slots_event_data_lv_limit[] tableEventTags = cs_main.getInstance.SlotEventDataBuf;
		
		SortedBetId(xmlOpenList);
		InsertEventLimit(tableEventTags, false);
		
		int _machine_size = _all_bet_id.Count;
		
		// Every index up to _maxCount gets a table, and indexes past the sorted bet ids use 9900 +
		// i, which skips the cache check below. Tables fill two rows column by column: i = 0 goes
		// to (130, 100), i = 1 to (130, -120) and i = 2 to (390, 100).
		for(int i = 0; i < _maxCount; i++) {
			int roomBetID = 9900 + i;
			if(i < _machine_size) {
				roomBetID = _all_bet_id[i];
			}
			
			cs_table_info table = setSlotIcon(0, roomBetID, 130 + (i / 2) * 260, (i % 2) < 1? 100: -120);
			if (table == null) {
				continue;
			}
			
			_btn_game.Add(roomBetID, table);
			int playerLv = (int)cs_player_self_data.getInstance.full_show_info.main_level;
			int monthlyCardLv = cs_player_self_data.getInstance.GetMonthCardUnlockLv();
			
			table.setTopLabel(2);
			// Unlock state uses both the player's level and the level unlocked by the monthly
			// card; a bundle already cached then shows full progress.
			table.checkDownloadAndUnlocked(playerLv, monthlyCardLv, false);
			if(roomBetID < 9900) {
				if(checkCacheData(roomBetID, false)) {
					table.setProgress(100, true);
				}
			}
		}
		
		checkReadyWebDownload();
	}
	
	/// <summary>
	/// Creates one icon under the page object and wraps it in a cs_table_info; it logs and returns
	/// null when the page index is not in _page_data.
	/// </summary>
	protected cs_table_info setSlotIcon(int page, int bet_id
	                                         , int x, int y
	                                         , string iconName = "", bool isFavoriteIcon = false)
	{
		if (page >= _page_data.Count) {
			Debug.LogError("不存在page: " + page +  ",  betID = " + bet_id + ",  slotID = " + cs_xml_data.getInstance.getBetID(bet_id));
			return null;
		}

        GameObject prefab_icon = ResourcesBundleLoader.Load("_prefab/ngui/lobby/game_", typeof(GameObject)) as GameObject;
		
		GameObject item_game = (GameObject)GameObject.Instantiate(prefab_icon);
		item_game.transform.parent = _page_data[page].transform;
		item_game.transform.localPosition = new Vector3(x, y);
		item_game.transform.localScale = Vector3.one;
		// The name must be set before the bindings below, because every child path is built from
		// it; a non-empty iconName replaces the bet id in the name.
		item_game.name = "game_" + bet_id.ToString();
		if(iconName != string.Empty) {
			item_game.name = "game_" + iconName;
		}
		
		GameObject btn = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_table", page, item_game.name));
		GameObject downloadBtn = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_download", page, item_game.name));
		UILabel processLabel = bindLabel(string.Format("obj_scroll_view/grid/{1}/button_download/Label", page, item_game.name));
		GameObject btnLockObj = bindGameObject(string.Format("obj_scroll_view/grid/{1}/Sprite_lock", page, item_game.name));
		GameObject btnUnlockObj = bindGameObject(string.Format("obj_scroll_view/grid/{1}/unlock_obj", page, item_game.name));
		GameObject btnFavorite = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_favorite", page, item_game.name));
		
		cs_table_info table = new cs_table_info();
		table.setBackgroundAtlas(bet_id);
		// With an iconName the table is initialised by name and given slot level 1, otherwise by
		// bet id.
		if(iconName != string.Empty) {
			table.init(iconName, item_game, btn, downloadBtn, processLabel, btnLockObj, btnUnlockObj, isFavoriteIcon, btnFavorite);
			table.slot_level = 1;
		} else {
			table.init(bet_id, item_game, btn, downloadBtn, processLabel, btnLockObj, btnUnlockObj, isFavoriteIcon, btnFavorite);
		}
		return table;
	}
	
	/// <summary>
	/// On a click on a table button, a locked table queues a message. A downloaded one joins the
	/// area if money is enough. Otherwise the download starts when its download button's collider
	/// has non-zero size. Every click returns true, matched or not.
	/// </summary>
	override protected bool V_OnNguiWndEvent(aNguiEvent e) {
		if(e.evnetType == NguiEventType.onClick) {
			for(int i=0;i<_all_bet_id.Count;i++)
			{
				if(_all_bet_id[i] == VIPROOM_SPACE)
					continue;
				
				if(e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtn)) {
					if(_btn_game[_all_bet_id[i]].isLock) {
						ArrayList args_ = new ArrayList();
						args_.Add(0);
						args_.Add(2021);
						args_.Add(false);
						cs_main.getInstance.getCsMM.addMessage(1, args_, MsgUniqueType.NORMAL, null);
						Debug.LogError("鎖了應該就不能點選 " + _all_bet_id[i]);
					} else if(_btn_game[_all_bet_id[i]].isDownload) {
						if(GMethod.checkMoneyEnoughJoinGame()) {
							cs_ngui_top_bar.last_house = 1;
							GMethod.tryJoinGameArea(_all_bet_id[i]);
						}
					} else if(_btn_game[_all_bet_id[i]].getBtnDownload.GetComponent<BoxCollider>().size != Vector3.zero) {
						downloadBundle(i, false);
					}
					
					return true;
				} else if(e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtnfavorite))
				{
					_btn_game[_all_bet_id[i]].SwitchFavorite();
					return true;
				}
			}
			
			for(int i=0;i<_all_bet_id.Count;i++) {
				if(_all_bet_id[i] == VIPROOM_SPACE)
					continue;
				
				if(e.fromGameObj.Equals(_btn_game[_all_bet_id[i]].getBtnDownload)) {
					downloadBundle(i,false);
					return true;
				}
			}
			
			return true;
		}
		else if(e.evnetType == NguiEventType.onPress) {
			if(e.fromGameObj.Equals(_pnDragArea)){
				UIEventListener.Get(e.fromGameObj).onPress = OnScrollPanelPress;
				UIEventListener.Get(e.fromGameObj).onDrag = OnScrollPanelDrag;
			}else{
				for(int i=0;i<_all_bet_id.Count;i++)
				{
					cs_table_info table = _btn_game[_all_bet_id[i]];
					
					if(e.fromGameObj.Equals(table.getBtn) || e.fromGameObj.Equals(table.getBtnDownload) || e.fromGameObj.Equals(table.getBtnfavorite))
					{
						UIEventListener.Get(e.fromGameObj).onPress = OnScrollPanelPress;
						UIEventListener.Get(e.fromGameObj).onDrag = OnScrollPanelDrag;
						return true;
					}
				}
			}
		}
		
		return false;
	}

	void OnScrollPanelDrag(GameObject pnDragArea, Vector2 loc)
	{
		Vector2 nMovePos = _scrollViewPanel.clipOffset;
		int nCenter = System.Convert.ToInt16( System.Math.Floor((nMovePos.x + 372) / PANEL_MASK_WIDTH) );
	}

	/// <summary>
	/// On release the page is floor((clipOffset.x + 372) / 780): a clipOffset.x of 500 gives
	/// floor(872 / 780) = 1, then MoveView(1, 0.2).
	/// </summary>
	void OnScrollPanelPress(GameObject pnDragArea, bool state)
	{
		if(!state){
			Vector2 nMovePos = _scrollViewPanel.clipOffset;
			int nCenter = System.Convert.ToInt16( System.Math.Floor((nMovePos.x + 372) / PANEL_MASK_WIDTH) );
			MoveView(nCenter, 0.2f);
		}
	}
	
	/// <summary>
	/// Tweens the panel's clipOffset and its transform's localPosition linearly over the same time;
	/// for index 1 the targets are (752, 0) and (-608, 0, 0).
	/// </summary>
	void MoveView(int index, float sec = 0.5f)
	{
		TweenParms tp = new TweenParms();
		tp.Prop("clipOffset", new Vector2((index * PANEL_MASK_WIDTH) -28, 0));
		tp.Ease(EaseType.Linear);
		HOTween.To(_scrollViewPanel, sec, tp);

		tp = new TweenParms();
		tp.Prop("localPosition", new Vector3(index * PANEL_MASK_WIDTH * -1 + 172, 0 , 0));
		tp.Ease(EaseType.Linear);
		HOTween.To(_scrollViewPanel.transform, sec, tp);
	}
	
	/// <summary>
	/// Download progress and hide pass a slot id in args[0] that getBetID converts, while
	/// RELOAD_UNLOCK_LEVEL passes the bet id itself; an id with no table returns without change.
	/// </summary>
	override protected void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args){
		if(suject.getSubjectKind() == SubjectKind.LOBBY_TABLE) {
			switch(notify_kind) {
			case LobbyTableObs.SHOW_DOWNLOAD_PROGRESS:
				int betId1 = cs_xml_data.getInstance.getBetID((int)args[0]);
				if(!_btn_game.ContainsKey(betId1)) return;
					
				_btn_game[betId1].setProgress((int)args[1], (bool)args[2]);
				break;
			case LobbyTableObs.HIDE_DOWNLOAD:
				int betId2 = cs_xml_data.getInstance.getBetID((int)args[0]);
				if(!_btn_game.ContainsKey(betId2)) return;

				_btn_game[betId2].setDownloadState(false);
				break;
			case LobbyTableObs.RELOAD_UNLOCK_LEVEL:
				int betId = (int)args[0];
				if(!_btn_game.ContainsKey(betId)) return;

				_btn_game[betId].setUnlockLevel(false);
				if(checkCacheData(betId, false)) {
					_btn_game[betId].setProgress(100, true);
				}

				break;
			case LobbyTableObs.SHOW_THEME_MAXWIN:
				setGameBtnVisible((int)args[0], true);
				SetFavoriteState((int)args[0]);
				break;
			case LobbyTableObs.HIDE_THEME_MAXWIN:
				setGameBtnVisible((int)args[0], true);
				SetFavoriteState((int)args[0]);
				break;
			case LobbyTableObs.HIDE_GAMEAREA_INTRODUCE:
				_panelGameObj.SetActive(false);
				break;
			case LobbyTableObs.SHOW_GAMEAREA_INTRODUCE:
				_panelGameObj.SetActive(true);
				UpdateFavoriteGame();
				break;
			case LobbyTableObs.HIDE_DEPOSIT:
				_panelGameObj.SetActive(false);
				break;
			case LobbyTableObs.SHOW_SPECIAL_CARD:
				_panelGameObj.SetActive(false);
				break;
			case LobbyTableObs.HideTopBar:
				_panelGameObj.SetActive(false);
				break;
			case LobbyTableObs.UPDATE_FAVORITE_DATA:
				cs_favorite_game_data[] favoriteGameDatas = cs_main.getInstance.GetFavoriteList;
				for(int i=0; i<favoriteGameDatas.Length; i++)
				{
					int betID = cs_xml_data.getInstance.getSlotData((int)favoriteGameDatas[i].ThemeID).getBet;
					if(btn_game.ContainsKey(betID))
					{
						_btn_game[betID].nFavoriteSortID = favoriteGameDatas[i].SortID;
						_btn_game[betID].setFavoriteBtn(true);
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Each non-VIP favorite moves to the front of _all_bet_id in array order, so the last favorite
	/// ends at index 0. A favorite missing from the list logs and returns before any repositioning.
	/// Tables are then placed with the same two-row formula as initTable.
	/// </summary>
	void UpdateFavoriteGame()
	{
		_width = 0;
		cs_slots_event_data_lv_limit[] tableEventTags = cs_main.getInstance.SlotEventDataBuf;
		cs_favorite_game_data[] favoriteGameDatas = cs_main.getInstance.GetFavoriteList;

		if(favoriteGameDatas != null)
		{
			for(int i=0; i<favoriteGameDatas.Length; i++)
			{
				int betID = cs_xml_data.getInstance.getSlotData((int)favoriteGameDatas[i].ThemeID).getBet;
				if(cs_xml_data.getInstance.getSlotData((int)favoriteGameDatas[i].ThemeID).getIsVip > 0)
					continue;
				
				if(btn_game.ContainsKey(betID))
				{
					_btn_game[betID].nFavoriteSortID = favoriteGameDatas[i].SortID;
					_btn_game[betID].setFavoriteBtn(true);
				}
				
				if(_all_bet_id.Remove(betID) == false)
				{
					Debug.LogError("_all_bet_id找不到該BetID, 搜尋的slot_id是 " + betID );
					return;
				}
				
				_all_bet_id.Insert(0,betID);
			}
		}
		
		InsertEventLimit(tableEventTags, false);
		for(int i = 0; i < _maxCount; i++)
		{
			int betID = 9900 + i;
			if(i < _all_bet_id.Count)
			{
				betID = _all_bet_id[i];
			}
			
			if(btn_game.ContainsKey(betID))
			{
				cs_table_info game = btn_game[betID];
				
				game.root.transform.localPosition = new Vector3(130 + (i / 2) * 260, (i % 2) < 1? 100: -120);
				// _width adds 260 for each table in an even column, then 130 at the end: four
				// tables in columns 0 and 1 give 520 + 130 = 650.
				if((i / 2) % 2 == 0)
					_width += 260;

				// The favorite button is hidden on coming-soon or locked tables, unless a locked
				// table is already a favorite.
				if(game.isComingsoon || game.isLock)
				{
					game.getBtnfavorite.SetActive(false);
					if(game.isLock && game.GetFavoriteState)
						game.getBtnfavorite.SetActive(true);
				}
			}
		}
		_width += 130;
	}
	
	void SetFavoriteState(int nBetID)
	{
		if(_btn_game.ContainsKey(nBetID))
		{
			cs_table_info game = btn_game[nBetID];
			game.getBtnfavorite.SetActive(true);
			if(game.isComingsoon || game.isLock)
			{
				game.getBtnfavorite.SetActive(false);
				if(game.isLock && game.GetFavoriteState)
					game.getBtnfavorite.SetActive(true);
			}
		}
	}

	override protected void V_Destroy() {

	}

	/// <summary>
	/// Each open slot id maps to its order value, or after a log to UNKNOWN_NUMBER_PREFIX +
	/// slot_id. The values sort ascending and map back to bet ids, and only those below 200 are
	/// appended. _all_bet_id is appended to, not cleared.
	/// </summary>
	override protected void SortedBetId(System.Collections.Generic.List<int> xmlOpenList) {
		System.Collections.Generic.List<int> lsOrder = new System.Collections.Generic.List<int>();
		int tmp, xmlOpenCount = xmlOpenList.Count;
		for (tmp = 0; tmp < xmlOpenCount; tmp++)
		{
			int slot_id = xmlOpenList[tmp];
			int slotOrder = cs_xml_data.getInstance.getOrder(slot_id);
			if (slotOrder == -1)
			{
				Debug.LogError("找不到該order,搜尋的slot_id是 " + slot_id);
				slotOrder = DefSlotID.UNKNOWN_NUMBER_PREFIX + slot_id;
			}
			
			lsOrder.Add(slotOrder);
		}

		lsOrder.Sort();
		int orderCount = lsOrder.Count;
		for (tmp = 0; tmp < orderCount; tmp++)
		{
			int orderBet = cs_xml_data.getInstance.getBetIDByOrder(lsOrder[tmp]);
			if (orderBet < 200)
			{
				_all_bet_id.Add(orderBet);
			}
		}
	}
}
