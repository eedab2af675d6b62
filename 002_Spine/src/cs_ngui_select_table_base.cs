/*
 * Builds a paged lobby of game and table buttons from XML-driven id lists, and slides between the
 * pages. Callers first fill _page_data with initPage or initOnePage, because setGameIcon and
 * setGameHouseIcon return null for any page index not yet in that list. initTable orders bet ids
 * with SortedBetId and InsertEventLimit, and initLobbyTable orders sort ids with SortId. Both then
 * create one button per position, store it in _btn_game or _btn_lobby, and mark downloaded and
 * cached games. Paging runs SwitchPages, CheckTheSwitchPages, refreshTable and HOTweenComplete
 * over the shared _cur_pageID, _next_pageID and _target_pageID, while initFreshTable and
 * controlFreshTableBtn place the pages and arrow buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_select_table_base : cs_ngui_base
{
	/// <summary>
	/// 下一頁按鈕
	/// </summary>
	protected GameObject _btn_right;

	/// <summary>
	/// 上一頁按鈕
	/// </summary>
	protected GameObject _btn_left;

	/*****換廣告******/
	protected PanelAdShow _pnAdShow;
	
	/// <summary>
	/// Set together with _pnAdShow only when a PanelAD child exists; otherwise both stay null.
	/// </summary>
	protected GameObject _pnAdDragArea;
	/*****換廣告******/

	protected GameObject _pointItemPrefab;
	
	/// <summary>
	/// Number of pages. initPage creates that many, and CheckTheSwitchPages clamps page ids to at
	/// most _maxPage - 1.
	/// </summary>
	protected int _maxPage;
	
	/// <summary>
	/// Lowest allowed page id. CheckTheSwitchPages clamps to it, and controlFreshTableBtn moves the
	/// left arrow out when the current page equals it.
	/// </summary>
	protected int _minPage;
	
	protected int _xmlCount;
	
	/// <summary>
	/// Number of positions initTable and initLobbyTable loop over. It can exceed the id list; extra
	/// positions then get fallback ids: sort id 0 in initLobbyTable, UNKNOWN_NUMBER_PREFIX + index
	/// in initTable.
	/// </summary>
	protected int _maxCount;

	/// <summary>
	/// 每一頁的機台數量
	/// </summary>
	protected int _numInPage;
	
	/// <summary>
	/// 當前頁數
	/// </summary>
	protected int _cur_pageID;
	
	/// <summary>
	/// 下一頁數
	/// </summary>
	protected int _next_pageID;

	/// <summary>
	/// 拖到的頁數
	/// </summary>
	protected int _target_pageID;
	
	/// <summary>
	/// 初始呈現第幾頁
	/// </summary>
	protected int _initPageID;

	/// <summary>
	/// Selects the saved page. 0 reads and writes playerData.TablePage, 2 uses TableVipPage, and
	/// any other value starts at page 0 and is not saved.
	/// </summary>
	protected int _curTable;

	/// <summary>
	/// VIP固定位置
	/// </summary>
	protected int VIPROOM_SPACE = 999999;

	/// <summary>
	/// 可拖動判斷
	/// </summary>
	protected bool _PageTweenIsComplete = true;

	/// <summary>
	/// Bet ids in display order. downloadBundle's index argument is a position in this list, so
	/// reordering it after buttons exist changes which game an index refers to.
	/// </summary>
	protected List<int> _all_bet_id = new List<int>();

	/// <summary>
	/// Sort ids, ascending after SortId. downloadBundle2 indexes into this list, and _btn_lobby is
	/// keyed by its values.
	/// </summary>
	protected List<int> _all_sort_id = new List<int>();

	/// <summary>
	/// 全部頁數群
	/// </summary>
	protected List<GameObject> _page_data = new List<GameObject>();

	/// <summary>
	/// Buttons keyed by bet id, or by the other-game id for non-slot games. Dictionary.Add throws
	/// on a repeated key, so each id can be added only once.
	/// </summary>
	protected Dictionary<int, cs_table_info> _btn_game = new Dictionary<int, cs_table_info>();

	/// <summary>
	/// Lobby buttons keyed by sort id. An entry holds null when its lobby row's exc_param is -1.
	/// </summary>
	protected Dictionary<int, cs_table_info> _btn_lobby = new Dictionary<int, cs_table_info>();

	/// <summary>
	/// _maxPage and _maxCount stay 0 until set, so initPage logs an error and creates no pages if
	/// it runs before they are assigned.
	/// </summary>
	public cs_ngui_select_table_base() :
		base(false, false, null)
	{
		_numInPage = 0;
		_xmlCount = 0;
		_maxPage = 0;
		_maxCount = 0;
		_initPageID = 0;
		_curTable = 0;
	}

	/// <summary>
	/// Returns the live list, not a copy, so changes made through it also change what
	/// downloadBundle's indexes point at.
	/// </summary>
	public List<int> all_bet_id
	{
		get
		{
			return _all_bet_id;
		}
	}

	public List<int> all_sort_id
	{
		get
		{
			return _all_sort_id;
		}
	}

	public Dictionary<int, cs_table_info> btn_game
	{
		get
		{
			return _btn_game;
		}
	}
	
	public Dictionary<int, cs_table_info> btn_lobby
	{
		get
		{
			return _btn_lobby;
		}
	}

	/// <summary>
	/// 得到換廣告的類別以及拖曳區
	/// </summary>
	protected void GetAdShowComponent()
	{
		// The ad panel is optional. The scroll point prefab below is loaded whether or not the
		// panel exists.
		GameObject pnAD = bindGameObject("PanelAD");
		if(pnAD != null)
		{
			_pnAdShow = new PanelAdShow(pnAD, panelGameObj);
			_pnAdDragArea = bindGameObject("PanelAD/panel_drag");
		}

		_pointItemPrefab = ResourcesBundleLoader.Load("_prefab/ngui/lobby/scrollPointItem", typeof(GameObject)) as GameObject;
	}

	/// <summary>
	/// refreshTable indexes _page_data by page id, so page i must land at _page_data[i]; this
	/// assumes the list starts empty. Existing panel_page_N children are reused, and missing ones
	/// are created under the panel with unit scale.
	/// </summary>
	protected void initPage()
	{
		if(_maxPage == 0)
		{
			Debug.LogError("_maxPage = 0!");
		}

		for(int i = 0; i < _maxPage; i++)
		{
			GameObject page;

			if(_panelGameObj.transform.Find(string.Format("panel_page_{0}",i)) != null)
			{
				page = bindGameObject(string.Format("panel_page_{0}",i));
			}
			else
			{
				page = new GameObject(string.Format("panel_page_{0}",i));
				page.transform.parent = _panelGameObj.transform;
				page.transform.localScale = Vector3.one;
			}

			_page_data.Add(page);
		}
	}

	/// <summary>
	/// Single-page layout: the scroll view's grid becomes page 0. This matches the
	/// obj_scroll_view/grid paths that setGameIcon and setGameHouseIcon use to find child buttons.
	/// </summary>
	protected void initOnePage()
	{
		GameObject grid = bindGameObject("obj_scroll_view/grid");
		grid.transform.localScale = Vector3.one;
		_page_data.Add(grid);
	}

	/// <summary>
	/// Builds one button per sort id. Each sort id maps to a lobby row, and the row's type and
	/// theme select a slot game, another game, or a house button.
	/// </summary>
	protected virtual void initLobbyTable(List<int> xmlOpenList)
	{
		// Must run before the loop, which reads _all_sort_id and falls back to sort id 0 once
		// index passes its count.
		SortId(xmlOpenList);

		for(int index = 0; index < _maxCount; index++)
		{
			int sortID = 0;
			if(index < _all_sort_id.Count)
				sortID = _all_sort_id[index];
			int slotID = cs_xml_data.getInstance.SortIDgetID(sortID);
			cs_lobby_data_xml tmp = null;
			tmp = cs_xml_data.getInstance.getLobbyData(slotID);
			string type = tmp.getType;
			string theme = tmp.getTheme;
			// These strings are compared later. For games, active sets lobby_top_label 1 and new
			// sets 2; for houses, active calls setTopLabel(0) and new calls setTopLabel(1).
			string top_label = tmp.getTop_label == 1 ? "new" : tmp.getTop_label == 2 ? "active" : "";	// the table gives 1 new, 2 event
			
			cs_table_info btn_info;
			
			if(tmp.getExc_param == -1)
			{
				btn_info = null;
			}
			else if(type == "game")
			{
				if(theme == "slot")
				{
					int id = tmp.getSlot_id;
					cs_slots_data_xml slot_data = null;
					slot_data = cs_xml_data.getInstance.getSlotData(id);
					int bet_id = slot_data.getBet;//not just slot Object id
					btn_info = setGameIcon(0, bet_id, 0, 0);//位置等到table再處理
					
					// continue also skips the _btn_lobby entry at the end of the loop. This
					// differs from the exc_param -1 case, which still stores a null entry.
					if(btn_info == null)
						continue;
					
					_btn_game.Add(bet_id, btn_info);

					int main_lv = (int)cs_player_self_data.getInstance.full_show_info.main_level;
					int month_lv = cs_player_self_data.getInstance.GetMonthCardUnlockLv();
					btn_info.setTopLabel(2);
					btn_info.checkDownloadAndUnlocked(main_lv, month_lv);
					// Cache progress is only looked up for bet ids below 9900.
					if(bet_id < 9900)
						if(checkCacheData(bet_id) == true)
							btn_info.setProgress(100, true);
				}
				else
				{
					int other_id = -1;
					string iconName = "";

					// Scans every open machine and keeps the last one whose name equals the row's
					// theme. With no match, other_id stays -1 and iconName stays empty, so the
					// button is named and keyed by -1.
					for(int index_other = 0; index_other < DefOtherGame.OPEN_MACHINE.Count; index_other++)
					{
						int element = DefOtherGame.OPEN_MACHINE[index_other];
						if(tmp.getTheme == DefOtherGame.OTHER_GAME_NAME[element])
						{
							other_id = DefOtherGame.OPEN_MACHINE[index_other];
							iconName = DefOtherGame.OTHER_GAME_NAME[other_id];
						}
					}
					
					btn_info = setGameIcon(0, other_id, 0, 0, iconName);

					if(btn_info == null)
						continue;
					
					_btn_game.Add(other_id, btn_info);

					// For id 40000, an extra green label is added on the button with the download
					// label's font, the root is shown, and the button is disabled.
					if(other_id == 40000)
					{
						GameObject new_text = new GameObject("text");
						UILabel ui_text = btn_info.root.transform.Find("button_download/Label").GetComponent<UILabel>();
						new_text.transform.parent = btn_info.root.transform;
						new_text.transform.localPosition = new Vector3(70, 70, 0);
						new_text.transform.localScale = new Vector3(2, 2, 1);
						new_text.layer = 30;
						UILabel label = new_text.AddComponent<UILabel>();
						label.depth = 3;
						label.bitmapFont = ui_text.bitmapFont;
						label.color = Color.green;
						btn_info.root.SetActive(true);
						_btn_game[40000].getBtn.GetComponent<UIButton>().isEnabled = false;
					}

					//刮刮樂不同處理-----------
					if(other_id != 70000)
					{
						// Games other than 70000 are checked against the main level only. They are
						// shown as fully loaded when checkCacheData finds a current cache.
						btn_info.setTopLabel(2);
						int main_lv = (int)cs_player_self_data.getInstance.full_show_info.main_level;
						btn_info.checkDownloadAndUnlockedOther(main_lv);
						btn_info.root.SetActive(true);
						if(checkCacheData(other_id) == true)
							btn_info.setProgress(100, true);
					}
					else
					{
						// For 70000, the button is enabled only while scratchOpenCount() is above
						// zero.
						if(cs_xml_data.getInstance.scratchOpenCount() > 0)
							_btn_game[70000].getBtn.GetComponent<UIButton>().isEnabled = true;
						else
							_btn_game[70000].getBtn.GetComponent<UIButton>().isEnabled = false;
					}
						
					// The 60000 button is disabled here, after all the steps above have run.
					if(other_id == 60000)
						_btn_game[60000].getBtn.GetComponent<UIButton>().isEnabled = false;
				}
				
				//桌子共同處理
				if(top_label == "active")
				{
					// setGameBtnVisible reads lobby_top_label later: 1 selects title type 0 and 2
					// selects title type 1.
					btn_info.lobby_top_label = 1;
				}
				else if(top_label == "new")
				{
					btn_info.lobby_top_label = 2;
				}
			}
			else	//viproom
			{
				// House buttons go two per column, 340 apart. x = -340 + (index/2)*340, and y is
				// 90 for even index and -160 for odd. Index 3 gives (0, -160), and index 0 gives
				// (-340, 90).
				btn_info = setGameHouseIcon(0, slotID, -340 + ((int)(index/2))*340, ((index%2 < 1)?90:-160), "");
				
				if(btn_info == null)
					continue;

				if(top_label == "active")
				{
					btn_info.setTopLabel(0);
				}
				else if(top_label == "new")
				{
					btn_info.setTopLabel(1);
				}
			}

			//都存在_all_sort_id
			//順序 = sort_id
			//key = sort_id
			_btn_lobby.Add(sortID, btn_info);
		}
		
		// Runs after all buttons exist so that downloaded games already in _btn_game can be
		// marked. AppendGameJP then decorates the 80001 button if one was created.
		checkReadyWebDownload();
		AppendGameJP();
	}

	/// <summary>
	/// 排序好_all_sort_id
	/// </summary>
	protected virtual void SortId(List<int> xmlOpenList)
	{
		// Appends to _all_sort_id without clearing it. A row whose sort id is -1 is logged and
		// given 9900 + id, which places it after any sort id below 9900. For example, sort ids 3
		// and 1 plus missing id 5 give [1, 3, 9905].
		for ( int i = 0, xmlOpenListCount = xmlOpenList.Count; i < xmlOpenListCount; i++)
		{
            int element = xmlOpenList[i];
			cs_lobby_data_xml tmp = null;
			tmp = cs_xml_data.getInstance.getLobbyData(element);
			int sortID = tmp.getSort_id;
			if(sortID == -1)
			{
				Debug.LogError("找不到該BetID,搜尋的slot_id是 " + element);
				sortID = 9900 + element;
			}
			
			_all_sort_id.Add(sortID);
		}
		
		_all_sort_id.Sort();
	}

	/// <summary>
	/// 初始桌子_btn_game
	/// </summary>
	/// <param name="xmlOpenList">Xml open list.</param>
	protected virtual void initTable(List<int> xmlOpenList)
	{
		// The base SortedBetId adds nothing, so _all_bet_id must already hold ids or be filled by
		// an override. InsertEventLimit then moves event machines ahead of that order.
		cs_slots_event_data_lv_limit[] slotEventLvLimit = cs_main.getInstance.SlotEventDataBuf;
		
		SortedBetId(xmlOpenList);

		//尋找 活動機台 用來將活動機台插到前面
		InsertEventLimit(slotEventLvLimit);

		for(int index = 0; index < _maxCount; index++)
		{
			
			// Positions past the end of _all_bet_id get UNKNOWN_NUMBER_PREFIX + index, and such
			// ids skip the cache check below.
			int bet_id = DefSlotID.UNKNOWN_NUMBER_PREFIX + index;
			if(index < _all_bet_id.Count)
				bet_id = _all_bet_id[index];
			
			cs_table_info btn_info = setGameIcon(0, bet_id, 0, 0);//位置等到table再處理
			
			if(btn_info == null)
				continue;
			
			_btn_game.Add(bet_id, btn_info);
			
			int main_lv = (int)cs_player_self_data.getInstance.full_show_info.main_level;
			int month_lv = cs_player_self_data.getInstance.GetMonthCardUnlockLv();
			btn_info.setTopLabel(2);
			btn_info.checkDownloadAndUnlocked(main_lv, month_lv);
			if(bet_id < DefSlotID.UNKNOWN_NUMBER_PREFIX)
				if(checkCacheData(bet_id) == true)
					btn_info.setProgress(100, true);
		}

		checkReadyWebDownload();
	}
	
	/// <summary>
	/// 將slot/bet 照喜好排序進_all_bet_id
	/// Ex.新機台先出來
	/// </summary>
	/// <param name="xmlOpenList">Xml open list.</param>
	protected virtual void SortedBetId (List<int> xmlOpenList) {}

	/// <summary>
	/// 將活動機台插到全部桌子的最前面
	/// </summary>
	/// <param name="slotEventLvLimit">xml活動機台清單</param>
	protected void InsertEventLimit(cs_slots_event_data_lv_limit[] slotEventLvLimit = null, bool isScratch = false)
	{
		//插入活動機台--------------
		string s = "";
		// The list is joined into a string only for the debug log.
		for(int i = 0; i < _all_bet_id.Count; i++)
		{
			s += _all_bet_id[i] + ", ";
		}
		
		if (GameConfig.DEBUG) { Debug.Log("<b><size=14><color=#FF6600> 目前_all_bet_id = " + s + "</color></size></b>"); }
		// Each matching event moves its id to position count_eventLimit, so events end up first in
		// event-array order. [5, 7, 9] with event bets 9 then 7 becomes [9, 5, 7], then [9, 7, 5].
		// Ids not already in the list are ignored, so nothing is added.
		if(slotEventLvLimit != null)
		{
			int count_slotEventLvLimit = slotEventLvLimit.Length;

			int count_eventLimit = 0;
			for(int index = 0; index < count_slotEventLvLimit; index++)
			{
				if(slotEventLvLimit[index].cGameID == 0)
				{
					//有活動且BetID不為 0 (沒有該bet的話也會保留 bet = 0 )
					if(slotEventLvLimit[index].nBetID != 0
					   && _all_bet_id.Contains(slotEventLvLimit[index].nBetID))
					{
						_all_bet_id.Remove(slotEventLvLimit[index].nBetID);
						_all_bet_id.Insert(count_eventLimit, slotEventLvLimit[index].nBetID);
						
						count_eventLimit++;
					}
				}
				else if(isScratch == true && slotEventLvLimit[index].cGameID == 15)
				{
					// With isScratch set, entries with cGameID 15 move their dwThemeID instead of
					// nBetID, and only when nBetID is above 70000.
					if(slotEventLvLimit[index].dwThemeID != 0
					   && slotEventLvLimit[index].nBetID > 70000
					   && _all_bet_id.Contains(slotEventLvLimit[index].dwThemeID))
					{
						_all_bet_id.Remove(slotEventLvLimit[index].dwThemeID);
						_all_bet_id.Insert(count_eventLimit, slotEventLvLimit[index].dwThemeID);
						
						count_eventLimit++;
					}
				}
			}
			
			s = "";
			for(int i = 0; i < _all_bet_id.Count; i++)
			{
				s += _all_bet_id[i] + ", ";
			}
			
			if (GameConfig.DEBUG) { Debug.Log("<b><size=14><color=#00AA00> 插入活動_all_bet_id = " + s + "</color></size></b>"); }
		}
		//插入活動機台結束======
	}
	
	/// <summary>
	/// 建立一颗普通机台按钮
	/// </summary>
	/// <returns>The game icon.</returns>
	/// <param name="page">Page.</param>
	/// <param name="bet_id">Bet identifier.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="iconName">(Optional) Icon name.</param>
	protected cs_table_info setGameIcon(int page, int bet_id, int x, int y, string iconName = "")
	{
		// The page must already exist in _page_data. Otherwise the error is logged and no object
		// is created.
		if(page >= _page_data.Count)
		{
			Debug.LogError("不存在page: " + page + ",  betID = " + bet_id + ",  slotID = " + cs_xml_data.getInstance.getBetID(bet_id));
			return null;
		}
		
		GameObject bet_game;

		// VIPROOM_SPACE gets the VIP prefab and a title, then returns null below after being
		// placed. It stays in the scene but is not tracked in _btn_game, and callers skip it.
		if(bet_id == VIPROOM_SPACE) //VIP專用位置
		{
			GameObject root_obj = ResourcesBundleLoader.Load("_prefab/ngui/lobby/button_vipLobby", typeof(GameObject)) as GameObject;
			bet_game = GameObject.Instantiate(root_obj) as GameObject;
			setVipRoomTitle(bet_game);
		}
		else if(bet_id == 70000)
		{
			GameObject root_obj = ResourcesBundleLoader.Load("_prefab/ngui/lobby/game_", typeof(GameObject)) as GameObject;
			bet_game = GameObject.Instantiate(root_obj) as GameObject;
			setScratchIconTitle(bet_game);
		}
		else
		{
			GameObject root_obj = ResourcesBundleLoader.Load("_prefab/ngui/lobby/game_", typeof(GameObject)) as GameObject;
			bet_game = GameObject.Instantiate(root_obj) as GameObject;
		}
		
		
		bet_game.transform.parent = _page_data[page].transform;
		bet_game.transform.localPosition = new Vector3(x, y, 0);
		bet_game.transform.localScale = Vector3.one;
		bet_game.name = "game_" + bet_id;
		
		// A non-empty iconName replaces the numeric name, and the child lookups below depend on
		// this final name.
		if(iconName != string.Empty)
			bet_game.name = "game_" + iconName;
		
		//return null表示無登入角色，FreshTableBox無判斷話顯示會有問題 20151001
		if(bet_id == VIPROOM_SPACE)
		{
			return null;
		}

		// Children are found at obj_scroll_view/grid/<object name>, so they resolve when the page
		// parent is that grid.
		GameObject button_obj = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_table", page, bet_game.name));
		GameObject button_download = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_download", page, bet_game.name));
		UILabel label_button_download = bindLabel(string.Format("obj_scroll_view/grid/{1}/button_download/Label", page, bet_game.name));
		GameObject img_lock = bindGameObject(string.Format("obj_scroll_view/grid/{1}/Sprite_lock", page, bet_game.name));
		GameObject lock_info = bindGameObject(string.Format("obj_scroll_view/grid/{1}/unlock_obj", page, bet_game.name));

		cs_table_info info = new cs_table_info();
		info.setBackgroundAtlas(bet_id);
		
		// Named games are initialised by iconName and given slot_level 1; numbered games are
		// initialised by bet_id.
		if(iconName != string.Empty)
		{
			info.init(iconName, bet_game, button_obj, button_download, label_button_download, img_lock, lock_info);
			info.slot_level = 1;//其他遊戲需特別註明1，其實更合理的做法是對other name初始化時才分配不要在此出現01行
		}
		else
		{
			info.init(bet_id, bet_game, button_obj, button_download, label_button_download, img_lock, lock_info);
		}
		
		return info;
	}

	/// <summary>
	/// 建立一個桌面按鈕
	/// </summary>
	/// <returns>The game house icon.</returns>
	/// <param name="page">Page.</param>
	/// <param name="id">Lobby identifier.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="iconName">(Optional) Icon name.</param>
	protected cs_table_info setGameHouseIcon(int page, int id, int x, int y, string iconName = "")
	{
		if(page >= _page_data.Count)
		{
			Debug.LogError("不存在page: " + page + ",  betID = " + id + ",  slotID = " + cs_xml_data.getInstance.getBetID(id));
			return null;
		}
		
		cs_lobby_data_xml slotData = null;
		// The lobby row's theme names the object button_<theme> and chooses the icon: viproom
		// gives viproom_icon, and any other theme gives title_<theme>. The iconName argument only
		// renames the object, because it is overwritten below.
		slotData = cs_xml_data.getInstance.getLobbyData(id);
		string slt_theme = slotData.getTheme;
		
		GameObject root_obj = ResourcesBundleLoader.Load("_prefab/ngui/lobby/lobby_button", typeof(GameObject)) as GameObject;
		GameObject lobby_house = GameObject.Instantiate(root_obj) as GameObject;
		lobby_house.transform.parent = _page_data[page].transform;
		lobby_house.transform.localPosition = new Vector3(x, y, 0);
		lobby_house.transform.localScale = Vector3.one;
		lobby_house.name = "button_" + slt_theme;
		
		if(iconName != string.Empty)
			lobby_house.name = "button_" + iconName;

		if(slt_theme == "viproom")
		{
			//vipRoom另外設，已新增vipRoom才到這行，所以不用再檢查這句
			iconName = slt_theme + "_icon";
		}
		else
		{
			//桌面machine不同處理-----------
			iconName = "title_" + slt_theme;
		}
		
		
		//return null表示無登入角色，FreshTableBox無判斷話顯示會有問題 20151001
		if(id == VIPROOM_SPACE)
		{
			return null;
		}
		
		GameObject button_obj = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_table", page, lobby_house.name));
		GameObject button_download = bindGameObject(string.Format("obj_scroll_view/grid/{1}/button_download", page, lobby_house.name));
		cs_table_info info = new cs_table_info();
		
		info.init(lobby_house, button_obj, iconName, button_download);
		
		return info;
	}

	/// <summary>
	/// Adds an Active or New label to the VIP room button. With event data present, any VIP machine
	/// whose id matches an event's dwThemeID selects Active (0), and sp_state is not consulted.
	/// Without event data, the first VIP machine with getSpState 1 selects New (1). If nothing
	/// matches, no label is added.
	/// </summary>
	private void setVipRoomTitle(GameObject root)
	{
		cs_slots_event_data_lv_limit[] slotEventLvLimit = cs_main.getInstance.SlotEventDataBuf;
		
		//搜尋-----------
		int event_type = -1;//play from 0, new from 1
		for(int i = 0; i < cs_xml_data.getInstance.XmlVipMachineList.Count; i++)
		{
			int slot_id = cs_xml_data.getInstance.XmlVipMachineList[i];
			cs_slots_data_xml  slot_data = cs_xml_data.getInstance.getSlotData(slot_id);
			
			if(slot_data != null)
			{
				//有event
				if(slotEventLvLimit != null)
				{
					foreach(cs_slots_event_data_lv_limit element in slotEventLvLimit)
					{
						if(slot_data.getID == element.dwThemeID)
						{
							//有活動！
							event_type = 0;
							break;
						}
					}
				}
				else if(slot_data.getSpState == 1)
				{
					//有活動！
					event_type = 1;
					break;
				}
			}
		}
		//搜尋-----------
		if(event_type == -1)
			return;
		
		string title_route = "";
		//產生tag
		switch(event_type)
		{
		case 0://"Active":
			title_route = "_prefab/ngui/lobby/Sprite_activities";
			break;
		case 1://"New":
			title_route = "_prefab/ngui/lobby/Sprite_new";
			break;
		default:
			break;
		}

		//產生---------
		GameObject title_root = null;
		// The label sits under a new top_label child at the button's origin, and the prefab's own
		// position and scale are copied to the instance.
		title_root = new GameObject("top_label");
		title_root.transform.parent = root.transform;
		title_root.transform.localScale = Vector3.one;
		title_root.transform.localPosition = Vector3.zero;
		
		//top_label
		GameObject img_top_label = null;
		GameObject top_label_res = ResourcesBundleLoader.Load(title_route, typeof(GameObject)) as GameObject;
		img_top_label = GameObject.Instantiate(top_label_res) as GameObject;
		img_top_label.transform.parent = title_root.transform;
		img_top_label.transform.localPosition = top_label_res.transform.localPosition;
		img_top_label.transform.localScale = top_label_res.transform.localScale;
	}
	
	/// <summary>
	/// Gets the label state from the XML: 1 loads the New sprite, 2 loads the Active sprite, and 0
	/// or any other value adds nothing. The holder is scaled to 0.85 and the instance to unit
	/// scale.
	/// </summary>
	private void setScratchIconTitle(GameObject root)
	{
		string title_route = "";
		
		int top_label_type = 0;
		top_label_type = cs_xml_data.getInstance.getScratchTiteState();
		
		//產生tag點
		if(top_label_type == 0)
		{
			return;
		}
		else if(top_label_type == 1)
		{
			title_route = "_prefab/ngui/lobby/Sprite_new";
		}
		else if(top_label_type == 2)
		{
			title_route = "_prefab/ngui/lobby/Sprite_activities";
		}
		else
		{
			return;
		}
		
		
		//產生---------
		GameObject title_root = null;
		title_root = new GameObject("top_label");
		title_root.transform.parent = root.transform;
		title_root.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
		title_root.transform.localPosition = Vector3.zero;
		
		//top_label
		GameObject img_top_label = null;
		GameObject top_label_res = ResourcesBundleLoader.Load(title_route, typeof(GameObject)) as GameObject;
		img_top_label = GameObject.Instantiate(top_label_res) as GameObject;
		img_top_label.transform.parent = title_root.transform;
		img_top_label.transform.localPosition = top_label_res.transform.localPosition;
		img_top_label.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// 以已下載的檔案送資料到UI去  - Android
	/// </summary>
	protected void checkReadyWebDownload()
	{
		// Download ids are slot ids. Each is mapped to its bet id, and only buttons present in
		// _btn_game are marked.
		int[] download_ids =  cs_main.getInstance.getCsAM.getDownloadSlotId();
		for(int i = 0; i < download_ids.Length; i++)
		{
			int bet_id = cs_xml_data.getInstance.getBetID(download_ids[i]);
			if(_btn_game.ContainsKey(bet_id))
				_btn_game[bet_id].setDownloadState(true);
		}
	}
	
	/// <summary>
	/// Only the 80001 button gets this. A GameJPContainer is placed 100 units below its button,
	/// holding two GameJP_Monopoly copies under its Content child, one with sprite lobbymegawin_c
	/// and one with lobbymegawin_d.
	/// </summary>
	protected void AppendGameJP()
	{
		if (_btn_game.ContainsKey(80001) == false) {return;}

		cs_table_info tableInfo = _btn_game[80001];
		GameObject goBtn = tableInfo.getBtn;

		GameObject container = (GameObject)GameObject.Instantiate(ResourcesBundleLoader.Load("_prefab/ngui/lobby/GameJPContainer"));
		container.transform.parent = goBtn.transform;
		container.transform.localScale = Vector3.one;
		container.transform.localPosition = new Vector3(0, -100, 0);
		container.name = "GameJPContainer";

		Transform parent = container.transform.Find("Content");

		GameObject goMegaC = (GameObject)GameObject.Instantiate(ResourcesBundleLoader.Load("_prefab/ngui/lobby/GameJP_Monopoly"));
		goMegaC.transform.parent = parent;
		goMegaC.transform.localScale = Vector3.one;
		goMegaC.GetComponentInChildren<UISprite>().spriteName = "lobbymegawin_c";
		goMegaC.name = "GameJP_MonopolyC";

		GameObject goMegaD = (GameObject)GameObject.Instantiate(ResourcesBundleLoader.Load("_prefab/ngui/lobby/GameJP_Monopoly"));
		goMegaD.transform.parent = parent;
		goMegaD.transform.localScale = Vector3.one;
		goMegaD.GetComponentInChildren<UISprite>().spriteName = "lobbymegawin_d";
		goMegaD.name = "GameJP_MonopolyD";
	}

	/// <summary>
	/// 將遊戲設定為　準備下載
	/// </summary>
	/// <param name="index">Index.</param> index = list.index
	public virtual void 
	downloadBundle(int index, bool tScratch = false)
	{
		//挑出來
		_btn_game[_all_bet_id[index]].setDownloadState(true);

		// index is a position in _all_bet_id, and the button is marked before queueing. Normally
		// the bet id is converted to its slot id for the download queue; with tScratch, the list
		// value is queued unchanged.
		if(tScratch == false)
		{
			int slot_id = cs_xml_data.getInstance.getSlotID(_all_bet_id[index]);
			cs_main.getInstance.getCsAM.addDownloadFromWeb(slot_id);
		}
		else
		{
			cs_main.getInstance.getCsAM.addDownloadFromWeb(_all_bet_id[index]);
		}
	}
	
	/// <summary>
	/// Lobby counterpart of downloadBundle. index is a position in _all_sort_id, and that sort id
	/// is mapped to a lobby row and then to the row's slot id before queueing.
	/// </summary>
	public void downloadBundle2(int index)
	{
		//挑出來
		_btn_lobby[_all_sort_id[index]].setDownloadState(true);
		
		int slotID = cs_xml_data.getInstance.SortIDgetID(_all_sort_id[index]);
		cs_lobby_data_xml tmp = cs_xml_data.getInstance.getLobbyData(slotID);
		
		int slot_id = tmp.getSlot_id;
		
		cs_main.getInstance.getCsAM.addDownloadFromWeb(slot_id);
	}

	/// <summary>
	/// CheckCacheData slot data is match
	/// </summary>
	/// <param name="bet_id">Bet identifier.</param>
	public bool checkCacheData(int bet_id, bool isScratch = false)
	{
		// Returns true only when the saved version of the cached plate asset is at least the
		// version listed in the XML. For scratch, ids above 70000 are reduced first (70003 becomes
		// 3) and appended to the 70000 game name. Other-game ids at or above UNKNOWN_NUMBER_PREFIX
		// use their game name, with a language suffix for 60000. Lower ids use their slot id. Ids
		// matching none of these give an empty key and return false.
		string bgKey = string.Empty;

		if(isScratch == true)
		{
			if(bet_id > 70000)	//area
			{
				bet_id -= 70000;
			}

			bgKey = DefOtherGame.OTHER_GAME_NAME[70000];	//game
			bgKey += bet_id.ToString();	//area

			if(GameConfig.DEBUG)
				Debug.LogWarning("刮刮樂 checkCacheData subKey = " + bgKey);
		}
		else
		{
			//class
			if(DefOtherGame.OTHER_GAME_NAME.ContainsKey(bet_id) && bet_id >= DefSlotID.UNKNOWN_NUMBER_PREFIX)
			{
				bgKey = DefOtherGame.OTHER_GAME_NAME[bet_id];

				if(bet_id == 60000)
					bgKey = bgKey + "_" + GMethod.getLanguageFileNameWithSpecialCase();
			}
			else if(bet_id < DefSlotID.UNKNOWN_NUMBER_PREFIX)
			{
				bgKey = cs_xml_data.getInstance.getSlotID(bet_id).ToString();
			}
		}

		if(string.IsNullOrEmpty(bgKey) == true)
			return false;
		
		string plate_key = string.Format("plate{0}.asset", bgKey);
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so 0 means never cached, and -1 from
		// getVer means no listed version. A listed version of 3 with cached 5 gives true; listed 5
		// with cached 3 gives false.
		int csd_ver = cs_xml_data.getInstance.getVer(plate_key);
		int p_ver = PlayerPrefs.GetInt(plate_key);
		
		if(GameConfig.DEBUG) Debug.Log(string.Format("checkCacheData : new ver {0}/cache ver{1}", csd_ver, p_ver));
		
		//從未下過
		if(p_ver == 0 || csd_ver == -1)
			return false;
		
		//比較版本
		if(csd_ver <= p_ver)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Shows the button for bet_id if it exists. Label and lock state are set only for coming-soon
	/// buttons. The title type starts from sp_state, is replaced when an event entry has this bet
	/// id, and is overridden by a lobby_top_label of 1 or 2.
	/// </summary>
	protected virtual void setGameBtnVisible(int bet_id, bool vipEnable = true)
	{
		if(_btn_game.ContainsKey(bet_id))
		{
			cs_table_info info = _btn_game[bet_id];
			
			//設為可視
			info.root.SetActive(true);

			if(info.isComingsoon)
			{
				//搜尋是不是有活動機台-----------
				int event_type = -1;//-1为普通标志,  0为活动机台, 1为新机台
				cs_slots_event_data_lv_limit[] slotEventLvLimit = cs_main.getInstance.SlotEventDataBuf;

				event_type = getTitleType(null, bet_id);
				
				if(slotEventLvLimit != null)
				{
					foreach(cs_slots_event_data_lv_limit element in slotEventLvLimit)
					{
						if(element.nBetID == bet_id)
						{
							event_type = getTitleType(element, bet_id);
						}
					}
				}

				
				//有優先字
				if(info.lobby_top_label == 1)
				{
					setGameTitle(bet_id, 0);
				}
				else if(info.lobby_top_label == 2)
				{
					setGameTitle(bet_id, 1);
				}
				else
				{
					//沒優先字則設成有才有的標籤
					setGameTitle(bet_id, event_type);
				}
				
				//可以玩嗎
				bool is_5pt_slot = false;
				// Ids in OPEN_MACHINE at or above 10000 use the other-game lock check against the
				// main level only.
				for(int index = 0; index < DefOtherGame.OPEN_MACHINE.Count; index++)
				{
					if(bet_id == DefOtherGame.OPEN_MACHINE[index] && bet_id >= 10000)
					{
						is_5pt_slot = true;
					}
				}
				
				int main_lv = (int)cs_player_self_data.getInstance.full_show_info.main_level;
				int month_lv = cs_player_self_data.getInstance.GetMonthCardUnlockLv();
				
				if(is_5pt_slot == false)
				{
					// VIP-only slots normally check the VIP level. An event entry for this slot
					// with a cGameID other than 15 switches them back to the main-level check.
					if(cs_xml_data.getInstance.isVipSlot(info.slot_id) > 0)//vip專屬
					{
						if(slotEventLvLimit != null)
						{
							bool is_foundSlot = false;
							foreach(cs_slots_event_data_lv_limit element in slotEventLvLimit)
							{
								if(info.slot_id == element.dwThemeID)
								{
									if(element.cGameID != 15)
									{
										//有找到vip活動機台，改chek一般等級
										info.checkDownloadAndUnlocked(main_lv, month_lv);
										is_foundSlot = true;
										
										if(GameConfig.DEBUG) Debug.Log("vip活動機台!不檢查vip等級，檢查玩家等級");
									}
								}
							}
							
							if(is_foundSlot == false)
							{
								//vip專屬，而且無vip活動機台
								setVipGameBtnVisible(info, vipEnable);
							}
						}
						else
						{
							//vip專屬，而且無任何活動!
							setVipGameBtnVisible(info, vipEnable);
						}
					}
					else
					{
						info.checkDownloadAndUnlocked(main_lv, month_lv);
					}
				}
				else//5pt釋出，使用新的遊戲鎖定資訊欄
				{
					//檢查方式相同  但是資訊欄顯示不完全相同
					info.checkDownloadAndUnlockedOther(main_lv);
				}

				
				//有cacheData！
				if(checkCacheData(bet_id) == true)
				{
					info.setProgress(100, true);
				}
			}
		}
	}
	
	/// <summary>
	/// Locks against the VIP level instead of the main level and hides the parent of the unlock
	/// info sprite. When the VIP level is below slot_vipLevel, the button's enabled state is set to
	/// vipEnable.
	/// </summary>
	private void setVipGameBtnVisible(cs_table_info info, bool vipEnable)
	{
		//vip專屬，而且無任何活動!
		int vip_lv = cs_player_self_data.getInstance.vip_level;
		int month_lv = cs_player_self_data.getInstance.GetMonthCardUnlockLv();
		
		info.checkDownloadAndUnlocked(vip_lv, month_lv, true);
		//vip要開啟
		info.sprite_unlock_info.transform.parent.gameObject.SetActive(false);
		if(vip_lv < info.slot_vipLevel)
		{
			//vip未達
			info.getBtn.GetComponent<UIButton>().isEnabled = vipEnable;
		}
	}
	
	/// <summary>
	/// Returns 0 for an event entry whose nBetID matches, and also copies its dwLvLimit into
	/// slot_level. Returns 1 when sp_state is 1, and -1 otherwise. bet_id must already be a key in
	/// _btn_game.
	/// </summary>
	private int getTitleType(cs_slots_event_data_lv_limit slotEventLvLimit, int bet_id)
	{
		int event_type = -1;//play from 0, new from 1
		
		//如果是活動的機台
		if(slotEventLvLimit != null && slotEventLvLimit.nBetID == bet_id)
		{
			_btn_game[bet_id].slot_level = slotEventLvLimit.dwLvLimit;
			event_type = 0;
		}
		else if(_btn_game[bet_id].sp_state == 1)
		{
			event_type = 1;
		}
		else
		{
			event_type = -1;
		}
		
		return event_type;
	}
	
	/// <summary>
	/// Sets the top label, then draws slot_level as a number on the unlock info sprite, so
	/// slot_level must be updated before this runs.
	/// </summary>
	protected virtual void setGameTitle(int bet_id, int titleType)
	{
		_btn_game[bet_id].setTopLabel(titleType);
		createNumber("share_no_num", _btn_game [bet_id].slot_level, -8, _btn_game [bet_id].sprite_unlock_info, 8);
	}
	
	/// <summary>
	/// 刷新table分頁，沒有移動!
	/// </summary>
	protected void initFreshTable()
	{
		//捲軸初始位置決定
		string obj_name;
		int obj_name_length;
		// Pages are positioned by their names panel_page_N: the digits after the 11-character
		// prefix are parsed. Earlier pages go to x = -1280, later ones to 1280, and the current
		// one to 0. With ROLL_MODE on, nothing is moved.
		int obj_name_prefix = ("panel_page_").Length;
		int obj_name_prefix_1 = 0;
		int obj_order;
		
		
		cs_player_self_data playerData = cs_player_self_data.getInstance;
		if(GameConfig.ROLL_MODE != true)
		{
			//捲軸初始位置決定
			if(playerData != null)
			{
				// Restores the starting page from player data: TablePage for _curTable 0,
				// TableVipPage for 2, otherwise 0. _next_pageID is set equal so that no move is
				// pending.
				if(_curTable == 0)
				{
					_cur_pageID = playerData.TablePage;
				}
				else if(_curTable == 2)
				{
					_cur_pageID = playerData.TableVipPage;
				}
				else
				{
					//2015/07/08場次只有一頁了
					_cur_pageID = 0;
				}
				
				_next_pageID = _cur_pageID;
			}
			
			foreach(GameObject element in _page_data)
			{
				obj_name = element.transform.name;
				obj_name_length = obj_name.Length - obj_name_prefix - obj_name_prefix_1;
				
				if(GameConfig.DEBUG) Debug.Log("initFreshTable : " + obj_name + " " + obj_name_length);
				obj_order = 0;
				
				obj_order = int.Parse(obj_name.Substring(obj_name_prefix, obj_name_length));
				
				if(obj_order < _cur_pageID)
				{
					element.transform.localPosition = new Vector3(-1280, 0, 0);
				}
				else if(obj_order > _cur_pageID)
				{
					element.transform.localPosition = new Vector3(1280, 0, 0);
				}
				else
				{
					element.transform.localPosition = new Vector3(0, 0, 0);
				}
			}
		}
		
		if(GameConfig.ROLL_MODE != true)
			controlFreshTableBtn();
	}
	
	/// <summary>
	/// Puts both arrows at ±560 with a 20-unit tween toward the center, then moves an arrow out to
	/// ±2000 when the current page is an end page. With _minPage 0 and _maxPage 3, page 0 moves the
	/// left arrow out, page 2 the right, and page 1 neither; a single page moves both.
	/// </summary>
	protected void controlFreshTableBtn()
	{
		_btn_right.transform.localPosition = new Vector3(560, 0, -5);
		_btn_right.GetComponent<TweenPosition>().from = new Vector3(560, 0, -5);
		_btn_right.GetComponent<TweenPosition>().to = new Vector3(540, 0, -5);
		
		_btn_left.transform.localPosition = new Vector3(-560, 0, -5);//2015/08/19移動到切換頁時才回到適當位置
		_btn_left.GetComponent<TweenPosition>().from = new Vector3(-560, 0, -5);//2015/08/19移動到切換頁時才回到適當位置
		_btn_left.GetComponent<TweenPosition>().to = new Vector3(-540, 0, -5);	//2015/08/19移動到切換頁時才回到適當位置
		
		if(_cur_pageID == _minPage && _cur_pageID == _maxPage-1)
		{
			_btn_left.transform.localPosition = new Vector3(-2000, 0, -5);
			_btn_left.GetComponent<TweenPosition>().from = new Vector3(-2000, 0, -5);
			_btn_left.GetComponent<TweenPosition>().to = new Vector3(-1980, 0, -5);
			
			_btn_right.transform.localPosition = new Vector3(2000, 0, -5);
			_btn_right.GetComponent<TweenPosition>().from = new Vector3(2000, 0, -5);
			_btn_right.GetComponent<TweenPosition>().to = new Vector3(1980, 0, -5);
		}
		else if(_cur_pageID == _minPage)
		{
			_btn_left.transform.localPosition = new Vector3(-2000, 0, -5);
			_btn_left.GetComponent<TweenPosition>().from = new Vector3(-2000, 0, -5);
			_btn_left.GetComponent<TweenPosition>().to = new Vector3(-1980, 0, -5);
		}
		else if(_cur_pageID == _maxPage-1)
		{
			_btn_right.transform.localPosition = new Vector3(2000, 0, -5);
			_btn_right.GetComponent<TweenPosition>().from = new Vector3(2000, 0, -5);
			_btn_right.GetComponent<TweenPosition>().to = new Vector3(1980, 0, -5);
		}
	}
	
	/// <summary>
	/// Resets both arrows to their normal positions without checking for end pages.
	/// </summary>
	protected void showFreshTableBtn()
	{
		_btn_right.transform.localPosition = new Vector3(560, 0, -5);
		_btn_right.GetComponent<TweenPosition>().from = new Vector3(560, 0, -5);
		_btn_right.GetComponent<TweenPosition>().to = new Vector3(540, 0, -5);
		
		_btn_left.transform.localPosition = new Vector3(-560, 0, -5);
		_btn_left.GetComponent<TweenPosition>().from = new Vector3(-560, 0, -5);
		_btn_left.GetComponent<TweenPosition>().to = new Vector3(-540, 0, -5);
	}

	/// <summary>
	/// 在TweenFunction之中呼叫, 當完成拖曳時呼叫
	/// 改變頁數
	/// </summary>
	private void refreshTable()
	{
		// No move is pending when both ids match, and _PageTweenIsComplete is left unchanged.
		if(_next_pageID == _cur_pageID)
			return;

		// Moving to a higher page slides the current page to -1280, and a lower one to +1280,
		// while the target page slides to 0 over 0.25 seconds. Only the incoming tween calls
		// HOTweenComplete, which sets the flag back.
		_PageTweenIsComplete = false;
		if(_cur_pageID < _next_pageID)
		{
			Holoville.HOTween.HOTween.To(_page_data[_cur_pageID].transform, 0.25f, new Holoville.HOTween.TweenParms().
			                             Prop("localPosition", new Vector3(-1280f, 0, 0))
			                             .Ease(Holoville.HOTween.EaseType.Linear));
		}
		else
		{
			Holoville.HOTween.HOTween.To(_page_data[_cur_pageID].transform, 0.25f, new Holoville.HOTween.TweenParms().
			                             Prop("localPosition", new Vector3(1280f, 0, 0))
			                             .Ease(Holoville.HOTween.EaseType.Linear));
		}

		Holoville.HOTween.HOTween.To(_page_data[_next_pageID].transform, 0.25f, new Holoville.HOTween.TweenParms().
		                             Prop("localPosition", new Vector3(0, 0, 0))
		                             .Ease(Holoville.HOTween.EaseType.Linear)
		                             .OnComplete(HOTweenComplete));
		// _cur_pageID changes at once, before the tweens finish, so controlFreshTableBtn places
		// the arrows for the new page.
		_cur_pageID = _next_pageID;

		controlFreshTableBtn();
	}
	
	/// <summary>
	/// 當HOTween結束時
	/// </summary>
	protected virtual void HOTweenComplete()
	{
		// In SPEED_DRAG_MODE, each tween moves one page, and each completion steps once more
		// toward _target_pageID. If the target is 3 and a move ends on page 2, it moves right once
		// more. The flag is set true only when no step is left.
		if(GameConfig.SPEED_DRAG_MODE)
		{
			//當結束時，如果快速拉過頁發現還沒到目標
			if(_cur_pageID != _target_pageID)
			{
				//繼續剩下
				if(_target_pageID > _cur_pageID)
					SwitchPages("right", "drag");
				else
					SwitchPages("left", "drag");
			}
			else
			{
				_PageTweenIsComplete = true;
			}
		}
		else
		{
			_PageTweenIsComplete = true;
		}
	}
	
	/// <summary>
	/// Page sounds use the right arrow's UIPlaySound clip, volume and pitch.
	/// </summary>
	private void PlayButtonSound()
	{
		NGUITools.PlaySound(_btn_right.GetComponent<UIPlaySound>().audioClip, _btn_right.GetComponent<UIPlaySound>().volume, _btn_right.GetComponent<UIPlaySound>().pitch);
	}
	
	/// <summary>
	/// 檢查 : 達到頁數頭尾, 回傳 false 同時改變旗標數字
	/// </summary>
	/// <returns><c>true</c>, if switch pages is checked, <c>false</c> otherwise.</returns>
	private bool CheckTheSwitchPages()
	{
		// Clamps both _next_pageID and _target_pageID to the range _minPage to _maxPage - 1, and
		// returns false when a clamp was needed. With _maxPage 3, a next id of 3 becomes 2.
		if(_next_pageID >= _maxPage)
		{
			_next_pageID = _maxPage - 1;
			_target_pageID = _maxPage - 1;
			return false;
		}
		
		if(_next_pageID < _minPage)
		{
			_next_pageID = _minPage;
			_target_pageID = _minPage;
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// 切換頁數, leftOrRight = {"left","right"}
	/// </summary>
	/// <param name="leftOrRight">Left or right.</param>
	/// <param name="evnetType">Evnet type.</param>
	protected bool SwitchPages(string leftOrRight, string evnetType)
	{
		// left lowers and right raises _next_pageID by one; any other direction changes nothing. A
		// click in SPEED_DRAG_MODE also sets the target to the new page.
		switch(leftOrRight)  
		{  
		case "left":
			_next_pageID -= 1;
			break;  
		case "right":
			_next_pageID += 1;
			break;
		}
		
		if(GameConfig.SPEED_DRAG_MODE && evnetType == "onClick")
		{
			_target_pageID = _next_pageID;
		}

		if(CheckTheSwitchPages())
		{
			// Only onDrag plays the sound, so chained moves from HOTweenComplete, which pass drag,
			// stay silent.
			switch(evnetType)
			{
			case "onDrag":
				PlayButtonSound();
				break;
			default:
				break;
			}
			refreshTable();
			
			// After a move, the new page is saved for _curTable 0 or 2 so that initFreshTable can
			// restore it.
			cs_player_self_data playerData = cs_player_self_data.getInstance;
			if(playerData != null)
			{
				if(_curTable == 0)
				{
					playerData.TablePage = _next_pageID;
				}
				else if(_curTable == 2)
				{
					playerData.TableVipPage = _next_pageID;
				}
			}
			return true;
		}
		else
		{
			// A move clamped at an end page re-enables paging and returns false, which also ends a
			// chained speed drag.
			_PageTweenIsComplete = true;
			return false;
		}
	}
}
