/*
 * Runs the tournament lobby window, which shows three tournament rows of game buttons, an
 * information panel, an overall ranking list and a detail panel for a single area. V_Create builds
 * the rows and ranking entries once and leaves the window hidden. Server data arrives through
 * V_OnNguiBridge, where each notification's ArrayList is unpacked by position and handed to the
 * Tournament_slots, Tournament_rank_info or Tournament_area_detail helpers. Clicks go through
 * V_OnNguiWndEvent, and gotoPage decides which panel is visible. Update counts down each row's
 * timer and sends client action 41 every ten seconds to request fresh data.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;

public class cs_ngui_tournament_lobby : cs_ngui_base
{
	/// <summary>
	/// Scales a prize-table value into a fraction of the row's prize pool. For example, a table
	/// value of 2500 becomes 0.25, and a pool of 40000 then pays 10000.
	/// </summary>
	private const float PRIZE_RATE = 0.0001f;
	/// <summary>
	/// Game type codes that Tournament_slots.init passes to initTypeGameTable. They choose which
	/// prefab is cloned and which cs_table_info.init overload is used.
	/// </summary>
	public const int GAMETYPE_SLOT = 0;
	public const int GAMETYPE_SCRATCH = 1;
	public const int GAMETYPE_BINGO = 2;
	public const int GAMETYPE_HORSERACING = 3;
	public const int GAMETYPE_MJBINGO = 4;
	/// <summary>
	/// Marks a bet id that matches none of the game types; no table is built for such an id.
	/// </summary>
	public const int UNKNOWN = -1;
	// No row or no value.
	public const int EMPTY = -1;
	/// <summary>
	/// BINGO, HORSERACING and BINGO_MJ are the ids that Tournament_slots.init compares bet ids
	/// against to pick a game type before it falls back to the numeric slot and scratch ranges.
	/// </summary>
	public const int BINGO_MJ = GameConfig.PATCH_DATA_INDEX_MJBINGO;
	// Bet ids of the games that have a lobby of their own.
	public const int BINGO = DefOtherGame.BINGO;
	public const int HORSERACING = GameConst.HORSERACING_LOBBY_ID;
	
	// 狀態
	public const int TOURNAMENTS = 0;
	/// <summary>
	/// TOURNAMENTS, INFORMATION and RANKING are the only page ids gotoPage accepts; any other value
	/// returns before anything is hidden.
	/// </summary>
	public const int INFORMATION = 1;
	public const int RANKING = 2;
	// 物件
	private GameObject _btn_pageInformaion;
	private GameObject _btn_pageRank;
	private GameObject _btn_close, _btn_close_ranking;
	private GameObject _obj_tournaments_page, _obj_informaion_page, _obj_load_page;
	private GameObject _obj_tournament_rank_page;
	
	/// <summary>
	/// Both helpers are built lazily on first use, so every handler that touches them either checks
	/// for null or creates them first.
	/// </summary>
	private Tournament_info _tournament_info;
	private Tournament_area_detail _tournament_area_detail;

	// 排名頁物件
	private GameObject _label_Ranking, _label_Name, _label_Score, _label_Money, _label_Description;

	// 地圖圖集
	private UIAtlas map_atlas;
	/// <summary>
	/// Seconds gathered by Update toward the next ten-second refresh request.
	/// </summary>
	private float _timerforUpdate;
	
	/// <summary>
	/// Number of tournament rows. It fixes the sizes of the area button arrays and the keys 0 to 2
	/// of _tournament_buf.
	/// </summary>
	private const int MAX_TOURNAMENT_ROW_NUM = 3;
	
	/// <summary>
	/// Sprite names in the map atlas, looked up with a 1-based map id from the XML data, so map id
	/// 1 selects the first entry.
	/// </summary>
	private string[] areaString = 
	{
		"world_egypt","world_africa","world_germany","world_france","world_netherlands","world_italy","world_united kingdom","world_russia","world_taiwan","world_japan","world_hong kong","world_singapore","world_china","world_maraysia","world_south korea","world_australia","world_new zealand","world_canada","world_united states","world_argentine","world_spain","world_brazil"
	};
	/// <summary>
	/// Number of overall ranking entries to build. V_Create replaces this default with the value
	/// from the XML data.
	/// </summary>
	private int rankOverRallMember = 10;

    /// <summary>
    /// Tournament types 1 to 3, equal to a row index plus one. GetColor, GetFrameName and
    /// setBgTheme switch on them.
    /// </summary>
    private const int TYPE_GREEN = 1;
    private const int TYPE_BLUE = 2;
    private const int TYPE_RED = 3;

    /// <summary>
    /// Sheet ids stored in Tournament_info.cur_sheet. They choose which page list refreshTable and
    /// the paging methods work on.
    /// </summary>
    private const int SHEET_SLOT = 0;
    private const int SHEET_BINGO = 1;
    private const int SHEET_LUCKYSTAR = 2;

    /// <summary>
    /// Row helpers keyed by row index 0 to 2, filled in V_Create in the same order as the area
    /// buttons.
    /// </summary>
    private Dictionary<int, Tournament_slots> _tournament_buf = new Dictionary<int, Tournament_slots>();
	/// <summary>
	/// Ranking entry helpers keyed by rank from 1 upward, not from 0.
	/// </summary>
	private Dictionary<int, Tournament_rank_info> _tournament_rank_info = new Dictionary<int, Tournament_rank_info>();
	/// <summary>
	/// Page shown last by gotoPage. It stays -1 until the first call, and game buttons react to
	/// clicks only while it equals TOURNAMENTS.
	/// </summary>
	private int _current_page = -1;
	/// <summary>
	/// 0-based row whose detail panel is open or was last requested. Requests to the server send it
	/// plus one.
	/// </summary>
	private int _current_area = -1;
	/// <summary>
	/// Each area has two triggers for the detail panel: the map button on the area and the info
	/// button inside its row. Both open the same detail.
	/// </summary>
	private GameObject [] _btn_area = new GameObject[MAX_TOURNAMENT_ROW_NUM];
	private GameObject [] _btn_areaInfo = new GameObject[MAX_TOURNAMENT_ROW_NUM];
	
	
	private string map_altas_name = "_world_tournament_map";
	/// <summary>
	/// Registers with both subjects so that V_OnNguiBridge receives TOURNAMENT and LOBBY_TABLE
	/// notifications. The prefab path is set here so the base class can load the panel.
	/// </summary>
	public cs_ngui_tournament_lobby() : base(false, false, null)
	{
		_prefabName = "tournament/new/panel_tournament_menu";
		_pixelPerfect = false;
		attachObesrvCb(TournamentObs.Instance);
		attachObesrvCb(LobbyTableObs.Instance);
	}
	/// <summary>
	/// Builds the map buttons, the three game rows, their unlock-level labels and the ranking
	/// entries, then resets to the tournaments page and hides the window. The row loop must finish
	/// before the unlock loop, which reads _tournament_buf[0..2].
	/// </summary>
	protected override void V_Create()
	{
		// The atlas must be loaded before the area loop, which assigns it to each Map sprite.
		GameObject MapAtlas = cs_main.getInstance.getCsAM.getUIAssetbundle(map_altas_name);
		map_atlas = MapAtlas.GetComponent<UIAtlas>();
		
		// 物件初始化
		_btn_pageInformaion = bindGameObject("button_information");
		_btn_pageRank = bindGameObject("button_rank");
		_btn_close = bindGameObject("button_close");
		
		_obj_tournaments_page = bindGameObject("panel_tournament");
		_obj_tournament_rank_page = bindGameObject("panel_ranking");
		_obj_load_page = bindGameObject("load_page");
		
		_btn_close_ranking = bindGameObject("panel_ranking/button_close_ranking");
		
		bindLabel("panel_ranking/Banner/Label_Ranking").text = cs_xml_data.getInstance.getStr(472);
		bindLabel("panel_ranking/Banner/Label_Name").text = cs_xml_data.getInstance.getStr(473);
		bindLabel("panel_ranking/Banner/Label_Score").text = cs_xml_data.getInstance.getStr(451);
		bindLabel("panel_ranking/Banner/Label_Money").text = cs_xml_data.getInstance.getStr(450);
		bindLabel("panel_ranking/Banner/Label_Description").text = cs_xml_data.getInstance.getStr(469);

		for(int i = 0; i < MAX_TOURNAMENT_ROW_NUM; i++)
		{
			_btn_area[i] = bindGameObject(string.Format("panel_tournament/area/button_area{0}",i.ToString()));
			// Shows a default local profile image on each area icon until server data supplies a
			// leader.
			GMethod.showLocalProfileImage (_btn_area [i].transform.Find ("Icon/Sprite").gameObject, i, 0);
			
			// Row i belongs to tournament i+1. The map id it returns is 1-based, hence
			// areaString[map-1] below.
			int map = cs_xml_data.getInstance.getTournamentMap(i+1);
			
			_btn_area[i].transform.Find ("Map").GetComponent<UISlicedSprite>().atlas = map_atlas;
			_btn_area[i].transform.Find ("Map").GetComponent<UISlicedSprite>().spriteName = areaString[map-1];
		}
		
		// slots
		for(int i = 0; i < MAX_TOURNAMENT_ROW_NUM; i++)
		{
			string prefabPath = "_prefab/ngui/tournament/new/list_tournament_row";
			// Each row gets its own clone of the same row prefab, loaded once per iteration.
			GameObject _prefab = ResourcesBundleLoader.Load(prefabPath, typeof(GameObject)) as GameObject;
			if(_prefab == null)
			{
				if(GameConfig.DEBUG) Debug.LogError(string.Format("missing prefab: {0}", prefabPath));
			}
			
			if(_prefab != null)
			{
				var _objTournament = GameObject.Instantiate (_prefab) as GameObject;
				_objTournament.transform.parent = _obj_tournaments_page.transform;
				// Lays the rows out 360 units apart: row 0 at x -360, row 1 at 0, row 2 at 360.
				// setListActive restores this same formula.
				_objTournament.transform.localPosition = new Vector3(-360+(360*i), -180f, 0f);
				_objTournament.transform.localScale = Vector3.one;
				
				// Passes i+1 as the tournament type, so row 0 reads tournament 1's settings from
				// the XML data and maps to TYPE_GREEN in setBgTheme.
				Tournament_slots _t_obj = new Tournament_slots(_objTournament, (i+1), _objTournament.transform.Find("group_info/Label_coin").GetComponent<UILabel>(),_objTournament.transform.Find("group_info/Label_title").GetComponent<UILabel>(), _objTournament.transform.Find("group_info/Label_name").GetComponent<UILabel>(), _objTournament.transform.Find("TimeBar/Label_time").GetComponent<UILabel>(), _objTournament.transform.Find("TimeBar/Label_timePending").GetComponent<UILabel>(), _objTournament.transform.Find("TimeBar/Sprite_timeBar").GetComponent<UISprite>(), _objTournament.transform.Find("button_arrowL").gameObject, _objTournament.transform.Find("button_arrowR").gameObject, _objTournament.transform.Find("slots_list").gameObject, _objTournament.transform.Find("group_info/bg_theme").gameObject);
				_tournament_buf.Add(i, _t_obj);
				
				// The row's info button is stored next to the map button, so either one can open
				// the area detail.
				_btn_areaInfo[i] = _objTournament.transform.Find("group_info/button_info").gameObject;
			}
		}
		
		// 載入遊戲按鈕
		for(int i = 0; i < MAX_TOURNAMENT_ROW_NUM; i++)
		{
			// 塞LV
			for(int k = 0; k < _tournament_buf[i].all_bet_id.Count; k++)
			{			
				// Every bet id in the row should have a button. A missing key is only logged and
				// that id is skipped.
				if (_tournament_buf[i].btn_game.ContainsKey( _tournament_buf[i].all_bet_id[k] ))
				{
					int id = _tournament_buf[i].all_bet_id[k];
					// Bet id 60000 is the id the click handler sends to goToBingoScene. It gets no
					// unlock-level number callback, and setUnlockNum skips it the same way.
					if (id != 60000)//不是bingo
					{
						_tournament_buf[i].btn_game[_tournament_buf[i].all_bet_id[k]].delegateUnlockLv=new cs_table_info.DelegateUnlockLv(createNumber);
					}
				}
				else
				{
					Debug.LogError("沒有這個key : " + _tournament_buf[i].all_bet_id[k]);
				}
			}
			// setUnlockNum relies on btn_game being filled during the row constructor, so it has
			// to run after construction.
			_tournament_buf[i].setUnlockNum();
			_tournament_buf[i].setBgTheme();
		}
		
		
		// The XML count decides how many ranking entries exist; updateRankInfo never shows more
		// rows than this.
		rankOverRallMember = cs_xml_data.getInstance.getTournamentOverRallMember();
		// 創建排行榜Row資訊
		for (int i = 0; i < rankOverRallMember; i++)
		{
			string prefabPath = "_prefab/ngui/tournament/new/button_tournament_rank";
			// Unlike the row loop above, the result is not checked before it is cloned.
			GameObject _prefab = ResourcesBundleLoader.Load(prefabPath, typeof(GameObject)) as GameObject;

			if(_prefab == null)
			{
				if(GameConfig.DEBUG) Debug.LogError(string.Format("missing prefab: {0}", prefabPath));
			}

			var _objTournamentRankingInfo = GameObject.Instantiate (_prefab) as GameObject;
			// Entries go under the scroll view's UIGrid, which arranges them; the local position
			// set here is only a starting point.
			_objTournamentRankingInfo.transform.parent = _obj_tournament_rank_page.transform.Find ("Scroll_btn/UIGrid");
			_objTournamentRankingInfo.transform.localPosition = new Vector3 (0f, 0f, -15);
			_objTournamentRankingInfo.transform.localScale = Vector3.one;
			Tournament_rank_info _t_info = new Tournament_rank_info(i + 1, _objTournamentRankingInfo, _objTournamentRankingInfo.transform.Find ("Label_Ranking").GetComponent<UILabel> (), _objTournamentRankingInfo.transform.Find ("Label_Name").GetComponent<UILabel> (), _objTournamentRankingInfo.transform.Find ("Label_Score").GetComponent<UILabel> (), _objTournamentRankingInfo.transform.Find ("Label_Money").GetComponent<UILabel> (), _objTournamentRankingInfo.transform.Find ("Icon").gameObject);

			// Keys start at 1, matching the rank that Tournament_rank_info shows.
			_tournament_rank_info.Add(i+1, _t_info);
		}
		setOrder(DefNguiOrder.TOURNAMENT_MENU);

		// Puts the tournaments page into its default state, with every row on page 0, before the
		// window is hidden.
		gotoPage(TOURNAMENTS);

		visible = false;
	}
	
	/// <summary>
	/// Builds the information panel on the first click of the information button; that handler
	/// calls it only while _obj_informaion_page is null.
	/// </summary>
	private void createInfoPage()
	{
		string prefabPath = "_prefab/ngui/tournament/new/panel_tournament_info";
		_obj_informaion_page =  initCloneObject(prefabPath, _panelGameObj, Vector3.one, Vector3.zero);
		
		_tournament_info = new Tournament_info(_obj_informaion_page.transform.Find ("button_back").gameObject, _obj_informaion_page.transform.Find ("button_next").gameObject, _obj_informaion_page.transform.Find ("button_close").gameObject, _obj_informaion_page.transform.Find ("button_slot").gameObject, _obj_informaion_page.transform.Find ("button_bingo").gameObject, _obj_informaion_page.transform.Find ("button_luckystar").gameObject);
		
	}
	
	/// <summary>
	/// Builds the area detail panel on first use and at once asks the server for the current area's
	/// ranking data.
	/// </summary>
	private void createAreaDetailPage()
	{
		string prefabPath = "_prefab/ngui/tournament/new/panel_tournamentdetail";
		var _obj_detail_page =  initCloneObject(prefabPath, _panelGameObj, Vector3.one, Vector3.zero);
		// The clone must be renamed before the bindGameObject calls below, because their paths
		// start with "panel_tournamentdetail".
		_obj_detail_page.name = "panel_tournamentdetail";
		_tournament_area_detail =  new Tournament_area_detail(_obj_detail_page, bindGameObject("panel_tournamentdetail/IconSprite"), bindGameObject("panel_tournamentdetail/obj_club_flag"),
		                                                      bindGameObject("panel_tournamentdetail/button_closed_detail"), bindLabel("panel_tournamentdetail/bg_theme_title/Label_coin"),
		                                                      bindLabel("panel_tournamentdetail/group_leader/label_tournamentdetail_title"), 
		                                                      bindLabel("panel_tournamentdetail/group_leader/label_tournament_leader"), 
		                                                      bindLabel("panel_tournamentdetail/group_leader/label_tournament_rankmoney"), 
		                                                      bindLabel("panel_tournamentdetail/group_leader/label_tournament_rankpoint"),
		                                                      bindLabel("panel_tournamentdetail/group_player/label_tournament_player_title"),
		                                                      bindLabel("panel_tournamentdetail/group_player/label_tournament_player_name"),
		                                                      bindLabel("panel_tournamentdetail/group_player/label_tournament_player_getmoney"),
		                                                      bindLabel("panel_tournamentdetail/group_player/label_tournament_player_rankpoint"),
		                                                      bindLabel("panel_tournamentdetail/group_player/label_tournament_player_ranking"),
		                                                      bindLabel("panel_tournamentdetail/group_player/label_tournament_contribution"));

		// 更新個人排名 目前先做detail按鈕使用　以免兩邊的資料獲得方式不一致
		cs_net_sender.getInstance.sendClientAction(41, 1, _current_area+1);
	}
	
	/// <summary>
	/// Clones a prefab under a parent with the given scale and position and puts its UIPanel one
	/// depth above this window's panel so it draws on top. The prefab must have a UIPanel
	/// component.
	/// </summary>
	private GameObject initCloneObject(string path, GameObject parent, Vector3 scale, Vector3 pos)
	{
		var obj = GameObject.Instantiate(ResourcesBundleLoader.Load(path, typeof(GameObject)) as GameObject) as GameObject;
		obj.transform.parent = parent.transform;
		obj.transform.localScale = scale;
		obj.transform.localPosition = pos;	
		
		obj.GetComponent<UIPanel>().depth = _panelGameObj.GetComponent<UIPanel>().depth + 1;
		return obj;
	}
	
	/// <summary>
	/// Routes every click on this window. The fixed buttons are checked first, then each row's
	/// arrows and game buttons, then the area buttons. Every click returns true once it is handled,
	/// while other event types return false.
	/// </summary>
	protected override bool V_OnNguiWndEvent(aNguiEvent e)
	{
		if(e.evnetType == NguiEventType.onClick)
		{
			// Closing also notifies the lobby table subject and the common subject so that the
			// lobby underneath reopens its own views.
			if(e.fromGameObj.Equals(_btn_close))
			{
				closeTournamentMenu();
				LobbyTableSubject.Instance.SubjectNotify(DefObserver.WIN_LOSE_TAG.ON_OPEN, null);
				CommonSubject.Instance.SubjectNotify(DefObserver.NOTIFY_KIND.LOBBY_SEE_CHONES_TABLE, null);//開啟看球號
			}
			else if(e.fromGameObj.Equals(_btn_pageInformaion))
			{
				// The info page and its Tournament_info are built only once, so later clicks reuse
				// them. Each click still resets to page 0 of the current sheet.
				if(_obj_informaion_page == null)
				{
					createInfoPage();
				}
				_tournament_info.curPageID = 0;
				_tournament_info.refreshTable();
				gotoPage(INFORMATION);
				
			}
			else if(e.fromGameObj.Equals(_btn_pageRank))
			{
				// Sub-code 2 requests the overall ranking. The reply comes back as
				// TOURNAMENT_RANKINNG and is handled by updateRankInfo, which also hides the
				// loading page that gotoPage(RANKING) shows.
				cs_net_sender.getInstance.sendClientAction(41, 2, 0);
				gotoPage(RANKING);
			}
			else if(_tournament_info != null && e.fromGameObj.Equals (_tournament_info.btn_back))
			{
				if(GameConfig.DEBUG) Debug.Log("button_pressed ==> _tournament_info.btn_back");
				_tournament_info.page_back();
			}
			else if(_tournament_info != null && e.fromGameObj.Equals (_tournament_info.btn_next))
			{
				if(GameConfig.DEBUG) Debug.Log("button_pressed ==> _tournament_info.btn_next");
				_tournament_info.page_next();
			}
			else if(_tournament_info != null && e.fromGameObj.Equals (_tournament_info.btn_close))
			{
				gotoPage(TOURNAMENTS);
			}
			else if(_tournament_info != null && e.fromGameObj.Equals (_tournament_info.btn_slot))
			{
				SwitchInfoSheet(SHEET_SLOT);
			}
			else if(_tournament_info != null && e.fromGameObj.Equals (_tournament_info.btn_bingo))
			{
				SwitchInfoSheet(SHEET_BINGO);
			}
			else if(_tournament_info != null && e.fromGameObj.Equals (_tournament_info.btn_luckystar))
			{
				SwitchInfoSheet(SHEET_LUCKYSTAR);
			}
			else if(_tournament_area_detail != null && e.fromGameObj.Equals (_tournament_area_detail.getBtnClose))
			{
				// Hides only the detail panel and puts the three rows back in their list layout.
				// The current area value is left as it is.
				_tournament_area_detail.getGo.SetActive(false);
				setListActive(true);
			}
			else if(e.fromGameObj.Equals(_btn_close_ranking))
			{
				_obj_tournament_rank_page.SetActive(false);
				gotoPage(TOURNAMENTS);
			}

			else
			{
				// The arrows of every row are checked on any page, but game buttons only while the
				// tournaments page is current.
				for(int i = 0; i < MAX_TOURNAMENT_ROW_NUM; i++)
				{
					Tournament_slots t_obj = _tournament_buf[i];
					int curPage = t_obj.curPage;
					// Arrows move by one page. setPage clamps out-of-range targets, so pressing
					// back on page 0 leaves the row on page 0.
					if(e.fromGameObj.Equals(t_obj.btn_back))
					{
						if(GameConfig.DEBUG) Debug.Log("button_pressed ==> btn_back");
						t_obj.setPage((curPage-1));
						return true;
					}
					else if(e.fromGameObj.Equals(t_obj.btn_next))
					{
						if(GameConfig.DEBUG) Debug.Log("button_pressed ==> btn_next");
						t_obj.setPage((curPage+1));
						return true;
					}

					if(_current_page == TOURNAMENTS)
					{
						for(int k = 0; k < t_obj.all_bet_id.Count; k++)
						{
							int _btn_id = t_obj.all_bet_id[k];

							// Each bet id owns a table button and a separate download button. The
							// game button is checked first.
							if(e.fromGameObj.Equals(t_obj.btn_game[_btn_id].getBtn))
							{
								// 跑馬
								if(_btn_id == 80000)
								{
									// Horse racing enters its scene only once its bundle is
									// downloaded; otherwise the first press starts the web
									// download and shows the download state.
									if(t_obj.btn_game[_btn_id].isDownload)
									{
										t_obj.goToHorseRacingScene();
									}
									else
									{
										t_obj.btn_game[_btn_id].setDownloadState(true);
										cs_main.getInstance.getCsAM.addDownloadFromWeb(_btn_id);
									}
									return true;
								}
								else if(_btn_id == 60000)
								{
									// Bingo has no download or lock check here and goes straight
									// to its scene.
									t_obj.goToBingoScene();
									return true;
								}
								else if(_btn_id == 90001)
								{
									// Bet id 90001 is handled like horse racing, but enters the
									// scene through goToMJBingoScene.
									if(t_obj.btn_game[_btn_id].isDownload)
									{
										t_obj.goToMJBingoScene();
									}
									else
									{
										t_obj.btn_game[_btn_id].setDownloadState(true);
										cs_main.getInstance.getCsAM.addDownloadFromWeb(_btn_id);
									}
									return true;
								}
								else
								{
									// All other ids are slot or scratch tables. Ids strictly
									// between 70000 and 80000 count as scratch, so 70005 is
									// scratch while 70000 and 80000 are not.
									cs_table_info btn_info = t_obj.btn_game[_btn_id];
									bool bIsScratch = (_btn_id > 70000 && _btn_id < 80000);
									// A locked table only queues a client message (kind 1 with a
									// command list) and does nothing else.
									if(t_obj.btn_game[_btn_id].isLock)
									{
										System.Collections.ArrayList _commandList = new System.Collections.ArrayList();
										_commandList.Add(0);
										_commandList.Add(2021);
										_commandList.Add(false);
										cs_main.getInstance.getCsMM.addMessage(1, _commandList, MsgUniqueType.NORMAL);
										if(GameConfig.DEBUG) Debug.LogError("鎖了應該就不能點選 "+_btn_id);
									}
									else if(t_obj.btn_game[_btn_id].isDownload)
									{
										// Joining requires enough money. The menu is closed before
										// the scene changes, and this also sends the refresh
										// action 41/0.
										if(GMethod.checkMoneyEnoughJoinGame())
										{
											closeTournamentMenu();
											if(!bIsScratch)
											{
												GMethod.tryJoinGameArea(_btn_id);
											}
											else
											{
												cs_net_sender.getInstance.sendAskGetScratchAllInfo();
												// Scratch bet ids carry an offset of 70000, so 70003
												// selects quick-play id 3 before the scratch loader
												// scene starts.
												int real_betID = _btn_id - 70000;
												cs_main.getInstance.getCsScratch.QuickPlayID = real_betID;
												cs_player_self_data.getInstance.table_Info.game_id = (int)cs_player_self_data.GM_STATUS.GAME_SCRATCH_JOINED;
												cs_main.getInstance.getPM.next_scene = "_InGameScratch";
												cs_main.getInstance.getPM.runScene("loadScene");
											}
										}
									}
									else
									{
										// 尚未下載
										t_obj.downloadBundle(k, bIsScratch);
									}
								}
							}
							else if(e.fromGameObj.Equals(t_obj.btn_game[_btn_id].getBtnDownload))
							{
								// 跑馬
								if(_btn_id == 80000)
								{
									// The download buttons for horse racing and 90001 start a web
									// download directly, while slot and scratch tables go through
									// downloadBundle with their index in the row.
									t_obj.btn_game[_btn_id].setDownloadState(true);
									cs_main.getInstance.getCsAM.addDownloadFromWeb(_btn_id);
								}
								else if(_btn_id == 90001)
								{
									t_obj.btn_game[_btn_id].setDownloadState(true);
									cs_main.getInstance.getCsAM.addDownloadFromWeb(_btn_id);
								}
								else
								{
									bool bIsScratch = (_btn_id > 70000 && _btn_id < 80000);
									t_obj.downloadBundle(k, bIsScratch);
								}
								return true;
							}
						}
					}
				}

				// go to detail
				for(int i = 0; i < _btn_area.Length; i ++)
				{
					// Reached only when no row control handled the click. The map button and the
					// info button of an area both toggle that area's detail through
					// SwitchAreaInfo.
					if(e.fromGameObj.Equals(_btn_area[i]) || e.fromGameObj.Equals(_btn_areaInfo[i]))
					{
						SwitchAreaInfo(i);
					}
				}
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Unpacks server notifications, which reach this method through the observers attached in the
	/// constructor. Each case reads its ArrayList by fixed positions, so the cast types must match
	/// what the sender packs.
	/// </summary>
	protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if(suject.getSubjectKind() == SubjectKind.TOURNAMENT)
		{
			switch(notify_kind)
			{
			case (int)DefObserver.NOTIFY_KIND.TOURNAMENT_ALL_INFO:
			{
				closeLoading();
				
				// args[0] is a 1-based tournament number, so 1 updates _tournament_buf[0] and
				// _btn_area[0]. The remaining positions are prize, seconds left, winner score,
				// data type and the leader object.
				int index = (int)args[0] - 1;
				double prize = (double)args[1];
				int sec = (int)args[2];
				double wScore = (double)args[3];
				int dataType = (int)args[4];
				_tournament_buf[index].dataType = dataType;
				// Data type 0 means the leader is a club: the club flag is shown on the area icon
				// and the icon's first two children are hidden. Type 1 is a person, with the flag
				// hidden and a face shown.
				if (dataType == 0)
				{
					cs_tournament_club_data clu_data = (cs_tournament_club_data)args[5];
					_tournament_buf[index].updateContent(prize, sec, clu_data.ShowClubName, wScore);
					_tournament_buf[index].cs_tournament_club_data = clu_data;
					
					// The flag settings come from the club data: banner, pattern and color.
					GameObject club_flag = _btn_area[index].transform.Find("Icon/obj_club_flag").gameObject;
					GMethod.showClubFlag(club_flag, (int)clu_data.ShowClubBanner, (int)clu_data.ShowClubPattern, (uint)clu_data.ShowClubColor);
					_btn_area[index].transform.Find("Icon/obj_club_flag").gameObject.SetActive(true);//顯示社團Icon
					_btn_area[index].transform.Find("Icon").transform.GetChild(0).gameObject.SetActive(false);//關閉個人Icon
					_btn_area[index].transform.Find("Icon").transform.GetChild(1).gameObject.SetActive(false);//關閉上下線
				}
				else if (dataType == 1)
				{
					// Person data may be null. The name then falls back to an empty string, which
					// updateContent turns into a placeholder, and the icon shows the row's default
					// local image.
					cs_tournament_person_data per_data = (cs_tournament_person_data)args[5];
					_tournament_buf[index].updateContent(prize, sec, per_data != null ? per_data.ShowName : string.Empty, wScore);
					_tournament_buf[index].cs_tournament_person_data = per_data;
					
					_btn_area[index].transform.Find("Icon/obj_club_flag").gameObject.SetActive(false);//關閉社團Icon
					_btn_area[index].transform.Find("Icon").transform.GetChild(0).gameObject.SetActive(true);//顯示個人Icon
					if(per_data != null)
					{
						ShowFace(per_data, _btn_area[index].transform.Find("Icon").transform.GetChild(0).gameObject);
					}
					else
					{
						GMethod.showLocalProfileImage(_btn_area[index].transform.Find("Icon").transform.GetChild(0).gameObject,index,0);
					}
				}
				break;
			}
			case (int)DefObserver.NOTIFY_KIND.TOURNAMENK_AREA_PDATE_RANK:
			{
				closeLoading();
				// Here args[0] is also 1-based: it is passed to the XML lookups as is, while
				// _tournament_buf needs index - 1.
				int index = (int)args[0];
				int rank = (int)args[1];
				int dataType = (int)args[2];
				double person_score = (double)args[3];
				double al_score = (double)args[4];
				string name = (string)args[5];

				cs_tournament_prize_xml[] arrayPrize = cs_xml_data.getInstance.getTournamentPrizeData(index);
				int type = cs_xml_data.getInstance.getTournamentType(index);
				// For club tournaments the name sent by the server is replaced by the player's own
				// club title whenever the player belongs to a club (club_id other than 0).
				if(type == 0) // 俱樂部
				{
					// 如果有社團資料 則用社團Title
					SelfClubInfo my_club = cs_main.getInstance.getCC.myClub;
					if(my_club.club_id != 0)
					{
						name = my_club.title;
					}
				}

				// The leader's prize is the rank-1 table value scaled by PRIZE_RATE and multiplied
				// by the row's pool. setDetailofArea shows it along with the leader data stored in
				// _current_area's row.
				float bonus = cs_xml_data.getInstance.getTournamentPrizeByRank(1, index) * PRIZE_RATE;
				double ar_prize = (_tournament_buf[index - 1].prize) * bonus;
				// Only amounts below 1000 are rounded to whole numbers; for example 512.7 becomes
				// 513, while larger amounts keep their fraction for conversionCash.
				if(ar_prize < 1000f)
				{
					ar_prize = Mathf.Round((float) ar_prize);
				}
				setDetailofArea(_current_area, ar_prize);

				// Ranks above 100, and rank 0, get a prize of 0. Ranks 1 to 100 look up their own
				// table value the same way as the leader; for example a table value of 300 on a
				// pool of 50000 gives 1500.
				if(rank > 100 || rank == 0)
				{
					_tournament_area_detail.updatePlayerInfo(rank, dataType, person_score, al_score, name, 0f);
				}
				else
				{
					float bonusRank = cs_xml_data.getInstance.getTournamentPrizeByRank(rank, index) * PRIZE_RATE;
					double prizeMoney = (_tournament_buf[index - 1].prize) * bonusRank;
					if( prizeMoney < 1000f )
					{
						prizeMoney = Mathf.Round((float) prizeMoney);
					}
					_tournament_area_detail.updatePlayerInfo(rank, dataType, person_score, al_score, name, prizeMoney);
				}
				// The detail panel becomes visible only here, after the data is filled in.
				// SwitchAreaInfo only sends the request.
				_tournament_area_detail.getGo.SetActive(true);
				break;
			}
			case (int)DefObserver.NOTIFY_KIND.TOURNAMENT_RANKINNG:
			{
				// args[0] is how many entries are valid, and args[1] is the entry array.
				int total = (int)args[0];
				cs_tournament_rank_data[] dataArray = (cs_tournament_rank_data[])args[1];
				updateRankInfo(total, (cs_tournament_rank_data[])args[1]); 
				break;
			}
			}
		}
		else if(suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
		{
			switch(notify_kind)
			{
				// Bingo progress is ignored because bingo is not among the lobby ids. Other lobby
				// ids are turned into bet ids; when the lookup returns SCRATCH_START_ID, the raw
				// id is used instead, because scratch buttons are keyed by their own 70000-range
				// id.
				case (int)DefObserver.NOTIFY_KIND.UPDATE_BUTTON_PROCESS:
					// 下載大廳按鈕進度
					if((int)args[0] == DefOtherGame.BINGO)//bingo 不在大廳
					{
						return;
					}
					int betID_process = cs_xml_data.getInstance.getBetID((int)args[0]);
					if(betID_process == AppConst.SCRATCH_START_ID)
					{
						// 特殊處理 刮刮樂
						betID_process = (int)args[0];
					}
					// Progress for a bet id that no tournament row contains is dropped.
					int row_process = findSlotsListRow(betID_process);
					if(row_process != EMPTY)
					{
						_tournament_buf[row_process].btn_game[betID_process].setProgress((int)args[1], (bool)args[2]);
					}
					break;
				
				case (int)DefObserver.NOTIFY_KIND.DOWNLOAD_FINISH:
					// Uses the same lookup as the progress case and takes the download indicator
					// off the finished table.
					int betID_finish = cs_xml_data.getInstance.getBetID((int)args[0]);
					if(betID_finish == AppConst.SCRATCH_START_ID)
					{
						// 特殊處理 刮刮樂
						betID_finish = (int)args[0];
					}
					int row_finish = findSlotsListRow(betID_finish);
					if(row_finish != EMPTY)
					{
						_tournament_buf[row_finish].btn_game[betID_finish].setDownloadState(false);
					}
					break;

				case (int)DefObserver.NOTIFY_KIND.USER_LEVEL_UP:
					// 等待使用者升級 解除藍色鎖定貼圖
					int betID_LevelUP = (int)args[0];
					int row_levelUP = findSlotsListRow(betID_LevelUP);
					if(row_levelUP != EMPTY)
					{
						bool showLv = (bool)args[1];
						_tournament_buf[row_levelUP].btn_game[betID_LevelUP].setUnlockLevel(showLv);
						if(betID_LevelUP > 70000 && betID_LevelUP < 80000)
						{
							// 時時刮獨立wave 要計算一次
							int scratchID = (int)args[0] - 70000;
							// Scratch unlock is checked again against the level table with the
							// 70000 offset removed; for example bet 70004 is checked as scratch id
							// 4.
							_tournament_buf[row_levelUP].checkUnLock(_tournament_buf[row_levelUP].btn_game[betID_LevelUP], scratchID, true);

							// 刮刮樂暫用
							if(_tournament_buf[row_levelUP].checkCacheData(betID_LevelUP-70000, true))
							{
								_tournament_buf[row_levelUP].btn_game[betID_LevelUP].setProgress(100, true);
							}else{
								_tournament_buf[row_levelUP].btn_game[betID_LevelUP].checkDownloadAndUnlockedScratch();
							}
						}
						else
						{
							// 有cache代表下載完成的ＵＩ
							if(_tournament_buf[row_levelUP].checkCacheData(betID_LevelUP, false))
							{
								_tournament_buf[row_levelUP].btn_game[betID_LevelUP].setProgress(100, true);
							}
						}
					}

					break;

				case (int)DefObserver.NOTIFY_KIND.CLOSE_SET_GAME_INFO:
					// 關閉遊戲
					int betID_close = (int)args[0];
					// Closing and opening a game both end in setGameVisible, which always passes
					// true to the base class.
					int row_close = findSlotsListRow(betID_close);
					if(row_close != EMPTY)
					{
						_tournament_buf[row_close].setGameVisible(betID_close);
					}
					break;
					
				case (int)DefObserver.NOTIFY_KIND.OPEN_SET_GAME_INFO:
					// 開啟遊戲
					int betID_open = (int)args[0];
					int row_open = findSlotsListRow(betID_open);
					if(row_open != EMPTY)
					{
						_tournament_buf[row_open].setGameVisible(betID_open);
					}
					break;
				
				// Closes the menu and tells the lobby to show its own view again, as the close
				// button does.
				case (int)DefObserver.NOTIFY_KIND.LOBBY_COLESS_CHOUSE_TABLE:
					closeTournamentMenu();
					CommonSubject.Instance.SubjectNotify(DefObserver.NOTIFY_KIND.LOBBY_SEE_CHONES_TABLE, null);//開啟看球號
					break;
			}
		}
	}
	/// <summary>
	/// Showing slides the panel from wherever it is to the origin over 0.5 seconds, shows the close
	/// button when the slide ends, and resets to the tournaments page. Hiding raises the loading
	/// cover and slides the panel down to y -1000.
	/// </summary>
	protected override void V_postVisible (bool isVisible)
	{
		if(isVisible)
		{
			TweenParms p_parms  = new TweenParms();
			p_parms.Prop("localPosition", new Vector3(0f, 0f, 0f));
			p_parms.Ease(EaseType.EaseOutQuad);
			p_parms.OnComplete(closeBtnShow);
			HOTween.To(_panelGameObj.transform, 0.5f, p_parms);

			gotoPage(TOURNAMENTS);
		}
		else
		{
			// The cover stays up until the next TOURNAMENT_ALL_INFO reply calls closeLoading, so
			// reopening shows loading until new data arrives.
			_obj_load_page.SetActive(true);

			TweenParms p_parms  = new TweenParms();
			p_parms.Prop("localPosition", new Vector3(0f, -1000f, 0f));
			p_parms.Ease(EaseType.EaseOutQuad);
			HOTween.To(_panelGameObj.transform, 0.5f, p_parms);
		}
    }
	
	/// <summary>
	/// Tween completion callback from V_postVisible.
	/// </summary>
	void closeBtnShow()
	{
		_btn_close.SetActive(true);
	}
	protected override void V_Destroy() { }
	
	/// <summary>
	/// Runs every frame. It advances each row's countdown and, every ten seconds, requests new
	/// tournament data, plus the open area's ranking if the detail panel is showing.
	/// </summary>
	public void Update()
	{
		for(int i = 0; i < MAX_TOURNAMENT_ROW_NUM; i++)
		{
			_tournament_buf[i].timeUpdate();
		}

		// 10秒更新一次
		_timerforUpdate += Time.deltaTime;
		if(_timerforUpdate > 10)
		{
			// Subtracting 10 instead of resetting to 0 keeps the extra fraction of a second; for
			// example a reading of 10.03 leaves 0.03, so the interval does not drift.
			_timerforUpdate -= 10;
			cs_net_sender.getInstance.sendClientAction(41, 0, 0);

			// 更新area
			if(	_tournament_area_detail != null && _tournament_area_detail.getGo.activeSelf )
			{
				cs_net_sender.getInstance.sendClientAction(41, 1, _current_area+1);
			}
		}

	}
	/// <summary>
	/// Hides the loading cover; calling it while the cover is already hidden does nothing.
	/// </summary>
	private void closeLoading()
	{
		if(_obj_load_page.activeSelf)
		{
			_obj_load_page.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sends the same action 41/0 as the periodic refresh before hiding; hiding runs the slide-out
	/// in V_postVisible.
	/// </summary>
	private void closeTournamentMenu()
	{
		cs_net_sender.getInstance.sendClientAction(41, 0, 0);
		visible = false;
	}

	////////////////
	private void gotoPage(int page)
	{
		// Shows one of the three pages. hideAllPage first disables the information and rank button
		// colliders, and they are enabled again only after a valid page is shown. INFORMATION
		// needs _obj_informaion_page to exist already, which the click handler makes sure of.
		if(page < 0 || page > 2) return;
		hideAllPage();
		
		switch(page)
		{
		case TOURNAMENTS:
			_obj_tournaments_page.SetActive(true);
			// Entering the tournaments page always moves every row back to its first game page and
			// to its list position.
			for(int k = 0; k < MAX_TOURNAMENT_ROW_NUM; k++)
			{
				_tournament_buf[k].setPage(0);	
			}
			
			setListActive(true);
			
			_btn_close_ranking.gameObject.SetActive(false);
			_btn_pageRank.gameObject.SetActive(true);
			break;
		case INFORMATION:
			_obj_informaion_page.SetActive(true);
			_obj_load_page.SetActive(false);
			break;
		case RANKING:
			_obj_tournament_rank_page.SetActive(true);

			// The ranking page starts behind the loading cover; updateRankInfo lifts it when the
			// ranking reply arrives.
			_obj_load_page.SetActive(true);
			_btn_close_ranking.gameObject.SetActive(true);
			_btn_pageRank.gameObject.SetActive(false);
			break;
		default:
			if(GameConfig.DEBUG) Debug.LogError("例外頁數: "+page);
			return;
		}
		_btn_pageInformaion.GetComponent<BoxCollider>().enabled = true;
		_btn_pageRank.GetComponent<BoxCollider>().enabled = true;
		_current_page = page;
	}
	
	/// <summary>
	/// Hides every page. It skips the info and detail panels if they have not been built yet.
	/// </summary>
	private void hideAllPage()
	{
		_btn_pageInformaion.GetComponent<BoxCollider>().enabled = false;
		_btn_pageRank.GetComponent<BoxCollider>().enabled = false;
		_obj_tournaments_page.SetActive(false);
		if(_obj_informaion_page != null)
		{
			_obj_informaion_page.SetActive(false);
		}
		if(_tournament_area_detail != null)
		{
			_tournament_area_detail.getGo.SetActive(false);
		}
		_obj_tournament_rank_page.SetActive(false);
	}
	
	#region Slots_list
	/// <summary>
	/// Returns the index of the first row whose bet list contains bet_id, or EMPTY. As a side
	/// effect, a match on the horse racing tournament game id stores the 1-based row as the horse
	/// racing TournamentID.
	/// </summary>
	private int findSlotsListRow(int bet_id) // 找
	{
		int _result = EMPTY;
		for(int i = 0; i < _tournament_buf.Count; i++)
		{
			for(int k = 0; k < _tournament_buf[i].all_bet_id.Count; k++)
			{
				if(bet_id == _tournament_buf[i].all_bet_id[k])
				{
					_result = i;
					if(bet_id == HorseRacingXML.TOURNAMENT_GAME_ID)
					{
						cs_main.getInstance.getCsHorseRacing.TournamentID = (i+1);
					}
					return _result;
				}
			}
		}
		return _result;
	}
	
	/// <summary>
	/// Shows or hides all rows. Showing also undoes awkaeSlot by putting each row back at x -360 +
	/// 360*key and showing its info group again.
	/// </summary>
	private void setListActive(bool isActive)
	{
		foreach(KeyValuePair<int, Tournament_slots> kp in _tournament_buf)
		{
			Tournament_slots t_obj = kp.Value;
			t_obj.getGo.SetActive(isActive);
			if(isActive)
			{
				t_obj.getGo.transform.localPosition	= new Vector3(-360f+(360*kp.Key), -180f, 0f);
				t_obj.getGo.transform.Find("group_info").gameObject.SetActive(true);//顯示緯度資料
			}
		}
	}
	#endregion Slots_list

	/// <summary>
	/// Shows a single row beside the detail panel, at (420, -160) with its info group hidden.
	/// Callers hide the other rows first with setListActive(false).
	/// </summary>
	private void awkaeSlot(int index)
	{
		GameObject go = _tournament_buf[index].getGo;
		go.transform.localPosition = new Vector3(420f, -160f, 0f);
		go.transform.Find("group_info").gameObject.SetActive(false);//關閉資訊顯示
		go.gameObject.SetActive(true);
	}

	/// <summary>
	/// Fills the detail panel's leader part from the row's stored server data. For a person leader
	/// the face is loaded; for a club leader the flag is drawn. index is 0-based.
	/// </summary>
	private void setDetailofArea(int index, double prize)
	{

		int data_type = _tournament_buf[index].dataType;
		double score = _tournament_buf[index].winnerScore;
		double prize_value = _tournament_buf[index].prize;
		
		string name = string.Empty;
		if(data_type == 1)
		{
			if(_tournament_buf[index].cs_tournament_person_data != null)
			{
				name = _tournament_buf[index].cs_tournament_person_data.ShowName;
				ShowFace(_tournament_buf[index].cs_tournament_person_data, _tournament_area_detail.getIcon);
			}
		}
		else if(data_type == 0)
		{
			name = _tournament_buf[index].cs_tournament_club_data.ShowClubName;
			int banner = (int)_tournament_buf[index].cs_tournament_club_data.ShowClubBanner;
			int pattern = (int)_tournament_buf[index].cs_tournament_club_data.ShowClubPattern;
			uint color = (uint)_tournament_buf[index].cs_tournament_club_data.ShowClubColor;
			GMethod.showClubFlag(_tournament_area_detail.getClubFlag, banner, pattern, color);
		}
		// Row index 0, 1 and 2 become types 1, 2 and 3, so GetColor gives the flag the same tint
		// that setBgTheme gives the row.
		int aColor = index+1;
		_tournament_area_detail.getGo.transform.Find ("background/sprite_flag").gameObject.GetComponent<UISprite> ().color = GetColor(aColor);
		_tournament_area_detail.updateLeaderInfo(data_type, prize, score, prize_value, name);
	}

	/// <summary>
	/// Shows the first total ranking entries and hides the rest. If total is larger than the number
	/// of entries, the extra data is ignored; with total 0 every entry is hidden.
	/// </summary>
	private void updateRankInfo(int total, cs_tournament_rank_data[] dataArray)
	{
		_obj_load_page.SetActive(true);
		for(int i = 0; i < _tournament_rank_info.Count; i++)
		{
			// Entries are keyed from 1, so loop index i reads dataArray[i] into rank i+1.
			_tournament_rank_info[i+1].SetActive(false);
			if(i < total)
			{
				_tournament_rank_info[i+1].updateData(dataArray[i]);
				_tournament_rank_info[i+1].SetActive(true);
			}
		}
		_obj_load_page.SetActive(false);
	}

	// 獲取顏色
	public Color32 GetColor(int index)
	{
		// Any index other than 1 to 3 gives white.
		switch(index)
		{
		case TYPE_RED: return new Color32(255, 102, 0, 255);
		case TYPE_GREEN:	return new Color32(162, 255, 0, 255);
		case TYPE_BLUE:	return new Color32(0, 150, 255, 255);
			default:		return Color.white;
		}
	}

	// 遊戲類型對應字串
	public static string GetFrameName(int index)
	{
		// Returns a one-letter suffix for types 1 to 3 and null for anything else.
		switch(index)
		{
		case TYPE_RED:		return "r";
		case TYPE_GREEN:	return "g";
		case TYPE_BLUE:	return "b";
			default:
				if(GameConfig.DEBUG) Debug.Log("index is out fo range");
				return null;
		}
	}
	
	/// <summary>
	/// Picks a profile image for a person. A usable UID (not empty and not starting with a NUL
	/// character) names the object after the UID and loads the remote image; otherwise any name
	/// other than "Guest" uses the player's local image index; "Guest" gets a fixed local index.
	/// </summary>
	public void ShowFace(cs_tournament_person_data info, GameObject face)
	{
		if (info.ShowUID.Length > 0 && info.ShowUID[0] != '\0')
		{
			face.name = info.ShowUID;
			cs_main.getInstance.getCsWS.showProfileImage(face);
		}
		else if (info.ShowName.Trim('\0').CompareTo("Guest") != 0)
		{
			GMethod.showLocalProfileImage(face, info.ShowProfileImage, 0);
		}
		else
		{
			GMethod.showLocalProfileImage(face, 98, 0);
		}
	}
	
	/// <summary>
	/// Toggles the detail panel for area index. When the panel is hidden, or open for another area,
	/// it isolates that row and requests its data; a second click on the same area closes the panel
	/// and restores the list.
	/// </summary>
	private void SwitchAreaInfo(int index)
	{
		if(_tournament_area_detail == null)
		{
			createAreaDetailPage();
		}
		
		// The panel is not shown here; it appears when the TOURNAMENK_AREA_PDATE_RANK reply
		// arrives, and the request sends the area number 1-based.
		if(!_tournament_area_detail.getGo.activeSelf)
		{
			setListActive(false);
			awkaeSlot(index);
			_current_area = index;
			cs_net_sender.getInstance.sendClientAction(41, 1, (index + 1));
		}
		else if(_tournament_area_detail.getGo.activeSelf)
		{
			// Here the panel is active, so negating activeSelf always hides it.
			if(_current_area == index)
			{
				setListActive(true);
				_tournament_area_detail.getGo.SetActive(!(_tournament_area_detail.getGo.activeSelf));
			}
			else
			{
				setListActive(false);
				awkaeSlot(index);
				_current_area = index;
				cs_net_sender.getInstance.sendClientAction(41, 1, (index + 1));
			}
		}
	}
	
	/// <summary>
	/// Switching sheets always goes back to page 0, because the sheets have different page counts
	/// and the old page id could be out of range.
	/// </summary>
	private void SwitchInfoSheet(int index)
	{
		_tournament_info.cur_sheet = index;
		_tournament_info.curPageID = 0;
		_tournament_info.refreshTable();
		_tournament_info.refreshButton();
	}
	
	#region Class_Tournament_slots
	/// <summary>
	/// One tournament row. It holds the row's list of bet ids and game buttons (through the base
	/// class), the prize and leader labels, the countdown bar, and two-per-page scrolling of the
	/// game list.
	/// </summary>
	private class Tournament_slots : cs_ngui_select_table_base 
	{
		private GameObject _go;
		private cs_tournament_club_data _cs_tournament_club_data;
		private cs_tournament_person_data _cs_tournament_person_data;
		private int _dataType;
		private UILabel _label_gold;
		private UILabel _label_name;
		private UILabel _label_title;
		
		private UILabel _clock_sec;
		private UILabel _clock_secPending;
		
		private UISprite _timeBar;
		
		private GameObject _obj_ListAnchor;
		private GameObject _btn_back;
		private GameObject _btn_next;
		private int _curPage;
		private GameObject _bg_theme;
		
		// data
		private int _tournamentType;
		private float _tempTime;
		/// <summary>
		/// Seconds left in the countdown. EMPTY (-1) means pending, which stops timeUpdate from
		/// ticking.
		/// </summary>
		private int _curTime = EMPTY;
		/// <summary>
		/// Full run length in seconds, replaced in init from the XML data. It is the divisor for
		/// the time bar.
		/// </summary>
		private int _maxRunTime = 9999;
		
		private double _winnerScore;
		private double _prize;
		/// <summary>
		/// tournamentType is the 1-based tournament number. The constructor builds the whole game
		/// list at once through init.
		/// </summary>
		public Tournament_slots(GameObject go, 	int tournamentType, 
		                        UILabel label_gold, UILabel label_title, UILabel label_name, UILabel label_time, UILabel label_timePending, UISprite timeBar, 
		                        GameObject btn_back, GameObject btn_next,
										GameObject obj_slotsList, GameObject obj_bg_theme)
		{
			_go = go;
			_tournamentType = tournamentType;
			
			_label_gold = label_gold;
			_label_title = label_title;
			_label_name = label_name;
			
			_clock_sec = label_time;
			_clock_secPending = label_timePending;
			
			_timeBar = timeBar;
			
			_btn_back = btn_back;
			_btn_next = btn_next;
			// Game tables are cloned under list_anchor, and setPage moves this anchor to scroll
			// the list.
			_obj_ListAnchor = obj_slotsList.transform.Find("list_anchor").gameObject;
			
			_bg_theme = obj_bg_theme;
			_curTable = 3;
			init();
		}
		
		public GameObject getGo
		{
			get{ return _go; }
		}
		
		public cs_tournament_club_data cs_tournament_club_data
		{
			get{ return _cs_tournament_club_data; }
			set{ _cs_tournament_club_data = value; }
		}
		public cs_tournament_person_data cs_tournament_person_data
		{
			get{ return _cs_tournament_person_data; }
			set{ _cs_tournament_person_data = value; }
		}
		public int dataType
		{
			get{ return _dataType; }
			set{ _dataType = value; }
		}
		public UILabel label_name
		{
			get{ return _label_name; }
		}
		
		public GameObject btn_back
		{
			get{  return _btn_back; }
		}
		public GameObject btn_next
		{
			get{  return _btn_next; }
		}
		public int maxPage
		{
			get{  return _maxPage; }
		}
		public int curPage
		{
			get{  return _curPage; }
		}
		public GameObject bg_theme
		{
			get{ return _bg_theme; }
		}
		public double winnerScore
		{
			get{ return _winnerScore; }
		}
		public double prize
		{
			get{ return _prize; }
		}
		/// <summary>
		/// Builds the row in order: default labels, the bet id list, one table per known game type,
		/// the page count, then page 0 and the pending state. The list parent stays hidden while
		/// tables are created and is shown again afterwards.
		/// </summary>
		private void init()
		{
			_timeBar.fillAmount = 1f;
			_curPage = 0;
			
			// The title text id is offset by the map id, so each map has its own title string.
			int mapID = cs_xml_data.getInstance.getTournamentMap(_tournamentType);
			_label_gold.text = "0";
			_label_name.text = "NoName";
			_label_title.text = cs_xml_data.getInstance.getStr(499 + mapID);
			_clock_sec.text = "0:00:00";
			
			_clock_secPending.transform.gameObject.SetActive(false);
			_maxRunTime = cs_xml_data.getInstance.getTournamentRunTime(_tournamentType);
			
			_obj_ListAnchor.transform.parent.gameObject.SetActive(false);
			_btn_next.gameObject.SetActive(false);
			_btn_back.gameObject.SetActive(false);
			
			// Game enable flags read from XML, one per game column 0 to 4; only a value of 1
			// counts as enabled.
			int slotEnable 			= cs_xml_data.getInstance.getTournamentGame(_tournamentType, 0);
			int bingoEnable 		= cs_xml_data.getInstance.getTournamentGame(_tournamentType, 1);
			int HorseRacingEnable 	= cs_xml_data.getInstance.getTournamentGame(_tournamentType, 2);
			int scratchEnable 		= cs_xml_data.getInstance.getTournamentGame(_tournamentType, 3);
			int mjBingoEnable 		= cs_xml_data.getInstance.getTournamentGame(_tournamentType, 4);

			// Bet ids are added in a fixed order: slots, then scratch, then bingo, horse racing
			// and MJ bingo. That order sets each table's position in the list.
			List<int> slots_card = new List<int>();
			List<int> scrath_card = new List<int>();
			if(slotEnable == 1)
			{
				slots_card = cs_xml_data.getInstance.getTournamentSlotsBetIdByType(_tournamentType); 
			}
			if(scratchEnable == 1)
			{
				scrath_card = cs_xml_data.getInstance.getTournamentScratchIdByType(_tournamentType); 
			}
			
			if(slots_card.Count > 0)
			{
				for(int slot = 0; slot < slots_card.Count; slot ++)
				{
					_all_bet_id.Add(slots_card[slot]); 
				}
			}
			
			if(scrath_card.Count > 0)
			{
				for(int slot = 0; slot < scrath_card.Count; slot ++)
				{
					_all_bet_id.Add(scrath_card[slot]);
				}
			}
			
			if(bingoEnable == 1)
			{
				_all_bet_id.Add(GameConst.BINGO_LOBBY_ID);
			}
			if(HorseRacingEnable == 1)
			{
				_all_bet_id.Add(GameConst.HORSERACING_LOBBY_ID);
			}

			if(mjBingoEnable == 1)
			{
				_all_bet_id.Add(GameConst.MJ_BINGO_LOBBY_ID);
			}
			
			// Picks a game type for each bet id. Bingo has no download or lock state (its
			// _fullVersion is false). Ids below 10000 are slots, ids between 70000 and 80000
			// exclusive are scratch, and unknown ids get no table but still count toward the page
			// total.
			for(int i = 0; i < _all_bet_id.Count; i ++)
			{
				int _gameType = UNKNOWN;
				int _betID = _all_bet_id[i];
				bool _fullVersion = true;
				if(_betID == BINGO)
				{
					_fullVersion = false;
					_gameType = GAMETYPE_BINGO;
				}
				else if (_betID == HORSERACING)
				{
					// Having horse racing in any row puts the horse racing component into
					// tournament mode.
					cs_main.getInstance.getCsHorseRacing.IsTournament = true;
					_gameType = GAMETYPE_HORSERACING;
				}
				else if (_betID == BINGO_MJ)
				{
					_gameType = GAMETYPE_MJBINGO;
				}
				else if (_betID < 10000)
				{
					_gameType = GAMETYPE_SLOT;
				}
				else if (_betID > 70000 && _betID < 80000)
				{
					_gameType = GAMETYPE_SCRATCH;
				}
				if(_gameType != UNKNOWN)
				{
					bool isCenter = false;
					// With an odd number of ids, the last one sits alone on its page and is
					// centred; for example with three ids, index 2 is centred.
					if( _all_bet_id.Count % 2 == 1 && i == (_all_bet_id.Count - 1))
					{
						isCenter = true;
					}
					initTypeGameTable(i, _gameType, _betID, _obj_ListAnchor, _fullVersion, isCenter);
				}
			}
			
			// Two games fit on each page, so the page count is the id count divided by two,
			// rounded up: 4 ids give 2 pages and 5 ids give 3.
			int remainder = _all_bet_id.Count % 2;
			if(remainder == 0)
			{
				_maxPage = (int)_all_bet_id.Count / 2;
			}
			else
			{
				_maxPage = ((int)_all_bet_id.Count / 2)+1;
			}
			
			_obj_ListAnchor.transform.parent.gameObject.SetActive(true);

			// 頁數大於1才顯示換頁按鈕
			if(_maxPage > 1)
			{
				// The arrows are shown only when there is more than one page; setPage then enables
				// or disables each of them by position.
				_btn_next.gameObject.SetActive(true);
				_btn_back.gameObject.SetActive(true);
			}

			// A row starts on page 0 and in the pending state until the first TOURNAMENT_ALL_INFO
			// supplies seconds.
			setPage(_curPage);
			pending();
		}
		public int getTableGameType(int index)
		{
			return -1;
		}
		/// <summary>
		/// Clones one game table into the list and registers its cs_table_info in btn_game under
		/// its bet id. hasLock is the full-version flag: false only for bingo, which uses the lobby
		/// button prefab and has no download or lock parts.
		/// </summary>
		private void initTypeGameTable(int index, int gameType, int id, GameObject _target, bool hasLock, bool isCenter)
		{
			string prefabPath = string.Empty;
			int scratchSlotIndex = -1;
			// Scratch tables load their own prefab and keep their index with the 70000 offset
			// removed.
			if(hasLock)
			{
				if(gameType == GAMETYPE_SCRATCH)
				{
					scratchSlotIndex = id - 70000;
					prefabPath = "_prefab/ngui/lobby/game_tournament_scratch_";
				}
				else
				{
					prefabPath = "_prefab/ngui/lobby/game_";
				}
			}
			else
			{
				if(gameType == GAMETYPE_BINGO)
				{
					prefabPath = "_prefab/ngui/lobby/lobby_button";
				}
			}

			GameObject _tableObj;
			GameObject _prefab = ResourcesBundleLoader.Load(prefabPath, typeof(GameObject)) as GameObject;
			_tableObj = GameObject.Instantiate(_prefab) as GameObject;
			
			
			_tableObj.transform.parent = _target.transform;
			// Tables sit 150 units apart starting at x -70. A centred last table drops the -70;
			// for example index 2 moves from 230 to 300, which page 1's anchor shift of -300 puts
			// at 0.
			_tableObj.transform.localPosition = new Vector3(-70+(index*150), -10f, -10f);
			_tableObj.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
			// The name must be set before the Find calls below, because they locate children
			// through "game_{id}".
			_tableObj.name = "game_"+id.ToString();
			
			if(isCenter)
			{
				_tableObj.transform.localPosition = new Vector3((0+(index*150)), -10f, -10f);
			}
			
			cs_table_info tableInfo = new cs_table_info();
			tableInfo.setBackgroundAtlas(id);
			
			// Finds the button through the list anchor rather than through _tableObj, so _target
			// has to be this row's anchor.
			GameObject btnGo = this._obj_ListAnchor.transform.Find(string.Format("game_{0}/button_table",id)).gameObject;
			if(gameType == GAMETYPE_BINGO)
			{
				tableInfo.init(_tableObj, btnGo, "icon_bingo");
				_btn_game.Add(id, tableInfo);
			}
			else
			{
				GameObject btnDownloadGo = this._obj_ListAnchor.transform.Find(string.Format("game_{0}/button_download",id)).gameObject;
				UILabel labelDownload = this._obj_ListAnchor.transform.Find(string.Format("game_{0}/button_download/Label",id)).GetComponent< UILabel >();
				
				GameObject lockTable = this._obj_ListAnchor.transform.Find(string.Format("game_{0}/Sprite_lock",id)).gameObject;
				GameObject lockInfo = this._obj_ListAnchor.transform.Find(string.Format("game_{0}/unlock_obj",id)).gameObject;
				
				
				// 馬場	means Others Game
				if(gameType == GAMETYPE_HORSERACING)
				{
					// Horse racing and MJ bingo tables are set up by name from the other-game name
					// table and get a fixed slot_level of 1.
					string name = DefOtherGame.OTHER_GAME_NAME[id];
					tableInfo.init(name, _tableObj,btnGo, btnDownloadGo, labelDownload, lockTable, lockInfo, false);
					tableInfo.slot_level = 1;
				}
				else if(gameType == GAMETYPE_MJBINGO)
				{
					string name = DefOtherGame.OTHER_GAME_NAME[id];
					tableInfo.init(name, _tableObj, btnGo, btnDownloadGo, labelDownload, lockTable, lockInfo, false);
					tableInfo.slot_level = 1;
				}
				else
				{
					// Slot and scratch tables are set up by bet id, their unlock info is hidden,
					// and the unlock object is moved to y -40.
					tableInfo.init(id, _tableObj, btnGo, btnDownloadGo, labelDownload, lockTable, lockInfo, false);
					tableInfo.hideUnlockInfo();
					lockInfo.transform.localPosition = new Vector3(0f, -40f, lockInfo.transform.localPosition.z);
				}
				
				_btn_game.Add(id, tableInfo);
				
				// Scratch tables check unlock and cache state with the index that has the 70000
				// offset removed; every other table uses its bet id.
				int real_betID = gameType == GAMETYPE_SCRATCH ? scratchSlotIndex : id;
				
				checkUnLock(tableInfo, real_betID, gameType == GAMETYPE_SCRATCH);
				
				// If cached data is found, the table is shown as fully downloaded (progress 100).
				if(checkCacheData(real_betID, gameType == GAMETYPE_SCRATCH))
				{
					tableInfo.setProgress(100, true);
				}
				checkReadyWebDownload();
			}
			
		}
		
		/// <summary>
		/// Works out the locked or unlocked state of one table. Non-scratch tables are first marked
		/// coming-soon and greyed out, then checkDownloadAndUnlocked decides their final state from
		/// the player and month-card levels. Scratch tables compare a level directly.
		/// </summary>
		public void checkUnLock(cs_table_info info, int id, bool isScratch)
		{
			// Two unlock sources: the player's main level and the month card's unlock level.
			int player_main_lv = (int)cs_player_self_data.getInstance.full_show_info.main_level;
			int monthcard_lv = (int)cs_player_self_data.getInstance.GetMonthCardUnlockLv();		// 月卡
			if(!isScratch)
			{
				info.isComingsoon = true;
				info.getBtn.GetComponent<UIButton>().disabledColor = new Color(132f/255f, 132f/255f, 132f/255f, 1f);
				info.getBtn.GetComponent<UIButton>().isEnabled = false;

				info.checkDownloadAndUnlocked(player_main_lv, monthcard_lv, false);
			}
			else
			{
				cs_scratch_data_xml xml = cs_xml_data.getInstance.getScratchData(id);
				if(xml != null)
				{
					int unlockLV = xml.getLevel;
					// For scratch, the higher of the two levels counts; for example main level 12
					// with month card 20 unlocks anything up to level 20.
					player_main_lv = player_main_lv > monthcard_lv ? player_main_lv : monthcard_lv;
					
					// A level limit from the event data replaces the XML level when an entry has
					// cGameID 15 and a theme id equal to this scratch id; the first match wins.
					cs_slots_event_data_lv_limit[] temp_buf = cs_main.getInstance.SlotEventDataBuf;
					if(temp_buf != null)
					{
						int cnt = temp_buf.Length;
						for(int i=0 ; i<cnt ; i++)
						{
							if(temp_buf[i].cGameID == 15 && temp_buf[i].dwThemeID == id)
							{
								unlockLV = (int)temp_buf[i].dwLvLimit;
								break;
							}
						}
					}
					
					// When the level is at or above the unlock level, the lock is cleared and the
					// download state is checked; otherwise the level lock is shown. When no XML
					// entry exists, the table's state is left unchanged.
					if( player_main_lv >= unlockLV )
					{
						info.setUnlockLevel(false);
						info.checkDownloadAndUnlockedScratch();
					}
					else
					{
						info.setUnlockLevel(true);
					}
				}
			}
			
		}
		
		/// <summary>
		/// Copies each bet id's level limit from the first event-data entry with the same bet id
		/// into slot_level, then creates the unlock-level number display for every id except 60000.
		/// Ids with no entry keep the slot_level set earlier.
		/// </summary>
		public void setUnlockNum()
		{
			cs_slots_event_data_lv_limit[] temp_buf = cs_main.getInstance.SlotEventDataBuf;
			for(int i=0; i< _all_bet_id.Count ; i++)
			{
				int temp_id = _all_bet_id[i];
				if( temp_buf != null )
				{
					for(int j=0 ; j<temp_buf.Length ; ++j)
					{
						// Matching here is on nBetID, while checkUnLock matches scratch entries on
						// dwThemeID.
						if(temp_buf[j].nBetID == temp_id)
						{
							_btn_game[temp_id].slot_level = (int)temp_buf[j].dwLvLimit;
							break;
						}
					}
				}
				// btn_game must hold every id in _all_bet_id, or this indexer fails.
				if (temp_id != 60000)//不是bingo
				{
					_btn_game[temp_id].createUnLockLv("share_no_num", _btn_game[temp_id].slot_level, -1f, _btn_game[temp_id].sprite_unlock_info, 8);
				}			
			}
		}
		
		/// <summary>
		/// Moves the list to a page after clamping it to the range 0 to maxPage-1. Only pages 0, 1
		/// and 2 have anchor positions, 300 units apart; other values leave the anchor where it is.
		/// </summary>
		public void setPage(int page)
		{
			if(page < 0)
			{
				page = 0;
			}
			if(page > (_maxPage - 1))
			{
				page = _maxPage - 1;
			}
			
			setBtnEnable(_btn_next, true);
			setBtnEnable(_btn_back, true);
			
			// With _maxPage at 0 the clamp leaves page at -1, no case matches, and the anchor
			// stays put.
			switch(page) 
			{
			case 0:
				_obj_ListAnchor.transform.localPosition = Vector3.zero;
				break;
			case 1:
				_obj_ListAnchor.transform.localPosition = new Vector3(-300f, 0f, 0f);
				break;
			case 2:
				_obj_ListAnchor.transform.localPosition = new Vector3(-600f, 0f, 0f);
				break;
			}
			
			_curPage = page;
			// Both arrows are first enabled and then disabled at the ends; with a single page both
			// end up disabled.
			if(_curPage == (this.maxPage-1))
			{
				setBtnEnable(_btn_next, false);
			}
			if(_curPage == 0)
			{
				setBtnEnable(_btn_back, false);
			}
		}
		
		private void setBtnEnable(GameObject btn, bool enable)
		{
			UIButton bbtn = btn.GetComponent<UIButton>();
			bbtn.isEnabled = enable;
		}
		
		/// <summary>
		/// index is a bet id. Both the open and the close notifications lead here.
		/// </summary>
		public void setGameVisible(int index)
		{
			base.setGameBtnVisible(index, true);
		}
		
		/// <summary>
		/// Sets the top label of the table to EMPTY (-1) whatever the title type.
		/// </summary>
		protected override void setGameTitle(int bet_id, int titleType)
		{
			_btn_game[bet_id].setTopLabel(EMPTY);
		}
		
		
		/// <summary>
		/// Fills the bar with cur/max and picks one of three colors: below 0.33, below 0.66, or up
		/// to 1. For example 3000 of 9000 gives 0.333 and the middle color.
		/// </summary>
		private void setTimeBar(float cur, float max)
		{
			_timeBar.fillAmount = (cur / max);
			if(_timeBar.fillAmount < 0.33f)
			{
				_timeBar.color = new Color32(255, 135, 191, 255);
			}
			else if(_timeBar.fillAmount < 0.66f)
			{
				_timeBar.color = new Color32(250, 231, 62, 255);
			}
			else if(_timeBar.fillAmount <= 1f)
			{
				_timeBar.color = new Color32(138, 227, 28, 255);
			}
		}
		
		/// <summary>
		/// Ticks at most once per second of accumulated frame time. Each tick draws the bar and
		/// clock for the current second and then counts down; when the count reaches 0, the next
		/// tick switches the row to pending.
		/// </summary>
		public void timeUpdate()
		{
			if(_curTime < 0)
			{
				return;
			}

			_tempTime += Time.deltaTime;
			// The accumulator resets to 0 instead of subtracting, so the fraction beyond one
			// second is dropped on every tick.
			if(_tempTime >= 1f)
			{
				_tempTime = 0f;
				if(_curTime >= 1)
				{
					setTimeBar(_curTime, _maxRunTime);
					_clock_sec.text = GMethod.getTimeFromSec(_curTime);
					_curTime --;
				}
				else
				{
					pending();
				}
			}
		}
		
		/// <summary>
		/// Applies a TOURNAMENT_ALL_INFO update: shows the clock, writes the prize with
		/// conversionCashPoint, and writes the leader name or a placeholder text. A sec value of 0
		/// puts the row into pending instead of starting a countdown.
		/// </summary>
		public void updateContent(double prize, int sec, string name, double wScore)
		{
			if(!_clock_sec.transform.gameObject.activeSelf)
			{
				_clock_sec.transform.gameObject.SetActive(true);
			}
			if(_clock_secPending.transform.gameObject.activeSelf)
			{
				_clock_secPending.transform.gameObject.SetActive(false);
			}
			_label_gold.text = "$ "+GMethod.conversionCashPoint(prize, 3, ",");

			// An empty name shows two concatenated strings as a placeholder; they are joined with
			// a space except in Chinese and Simplified.
			if(name != string.Empty)
			{
				if(Localization.language == "Chinese" || Localization.language == "Simplified")
				{
					_label_name.text = name;
				}
				else
				{
					_label_name.text = name;
				}
			}
			else
			{
				if(Localization.language == "Chinese" || Localization.language == "Simplified")
				{
					_label_name.text = cs_xml_data.getInstance.getStr(470)+cs_xml_data.getInstance.getStr(464);
				}
				else
				{
					_label_name.text = cs_xml_data.getInstance.getStr(470)+" "+cs_xml_data.getInstance.getStr(464);
				}
			}

			_winnerScore = wScore;
			_prize = prize;
			// Setting the accumulator to 1 makes the next timeUpdate draw the new time at once
			// instead of up to a second later.
			_tempTime = 1f;
			if(sec != 0)
			{
				_curTime = sec;
			}
			else
			{
				pending();
			}
		}
		
		/// <summary>
		/// Stops the countdown (_curTime becomes EMPTY), empties the bar, and swaps the clock for
		/// the localized pending text.
		/// </summary>
		public void pending()
		{
			_curTime = EMPTY;
			setTimeBar(0f, _maxRunTime);
			_clock_sec.transform.gameObject.SetActive(false);
			_clock_secPending.transform.gameObject.SetActive(true);
			_clock_secPending.text = string.Format(GMethod.getLocalizeString("285"));
		}
		
		/// <summary>
		/// Picks the title background sprite and flag tint by tournament type 1 to 3. The tints
		/// match GetColor; other types leave the prefab's look unchanged.
		/// </summary>
		public void setBgTheme()
		{
			UISlicedSprite sp_title = _bg_theme.transform.Find("bg_theme_title_bg").GetComponent<UISlicedSprite>();
			UISprite sp_flag = _bg_theme.transform.Find("sprite_flag").GetComponent<UISprite>();
			switch(_tournamentType)
			{
case TYPE_RED:
	sp_title.spriteName = "tournament_titlebg_red";
	sp_flag.color = new Color32(255, 102, 0, 255);
	break;
case TYPE_GREEN:
	sp_title.spriteName = "tournament_titlebg_green";
	sp_flag.color = new Color32(162, 255, 0, 255);
	break;
case TYPE_BLUE:
	sp_title.spriteName = "tournament_titlebg_blue";
	sp_flag.color = new Color32(0, 150, 255, 255);
	break;
			}
		}
		/// <summary>
		/// Enters bingo without the money check that horse racing and MJ bingo use. It selects the
		/// bingo group tied to this tournament, sends the SET_BET_ID request with the tournament
		/// number, runs the lobby's connect-success path, and then loads the bingo scene.
		/// </summary>
		public void goToBingoScene()
		{
			int bingoBetID = cs_xml_data.getInstance.getBingoGroupByTournamentID(_tournamentType);
			cs_main.getInstance.getCsBingo.BetSelection = bingoBetID;
			cs_player_self_data.getInstance.table_Info.game_id = (int)cs_player_self_data.GM_STATUS.GAME_BINGO_JOINED;
			cs_main.getInstance.getPM.next_scene = "_InGameBingo";
			cs_net_sender_bingo.getInstance.SendBingoRequest((byte) cs_net_bingo_command.BingoCommand.SET_BET_ID, _tournamentType);
			cs_lobby_main.getInstance.onSvrConnectSuccess();
            cs_main.getInstance.getPM.runScene("loadBingoWithAssetbundle");
		}
		
		/// <summary>
		/// Joins only when GMethod says there is enough money; otherwise nothing happens.
		/// </summary>
		public void goToHorseRacingScene()
		{
			if(GMethod.checkMoneyEnoughJoinGame())
			{
				cs_player_self_data.getInstance.table_Info.game_id = (int)cs_player_self_data.GM_STATUS.GAME_HORSERACING_JOINED;
				cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
				cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
			}
		}

		/// <summary>
		/// Same flow as horse racing, with the MJ bingo status, scene and loader.
		/// </summary>
		public void goToMJBingoScene()
		{
			if(GMethod.checkMoneyEnoughJoinGame())
			{
				cs_player_self_data.getInstance.table_Info.game_id = (int)cs_player_self_data.GM_STATUS.GAME_MJBINGO_JOINED;
				cs_main.getInstance.getPM.next_scene = "_InGameMJBingo";
				cs_main.getInstance.getPM.runScene("loadMJBingoWithAssetbundle");
			}
		}
	}
	#endregion Class_tableItem
	
	#region Class_Tournament_info
	/// <summary>
	/// Information panel with three tabbed sheets (slot, bingo, lucky star), each a list of pages
	/// that wrap around when paged.
	/// </summary>
	private class Tournament_info
	{
		private GameObject _btn_back, _btn_next, _btn_close, _btn_slot, _btn_bingo, _btn_luckystar;
		private int _cur_sheet;
		private int _cur_pageID;
		
		private List<GameObject> _page_data = new List<GameObject>();
		private List<GameObject> _page_bingo_data = new List<GameObject>();
		private List<GameObject> _page_luckystar_data = new List<GameObject>();
		string panel_name;
		
		/// <summary>
		/// Page counts per sheet, not counting the extra match page: the slot sheet ends up with 8
		/// pages and the bingo sheet with 6, while the lucky star sheet has only these 4.
		/// </summary>
		private const int PAGE_COUNT_TOURNAMENT_INFO = 7;
		private const int PAGE_COUNT_TOURNAMENT_BINGO = 5;
		private const int PAGE_COUNT_TOURNAMENT_LUCKYSTAR = 4;
		
		/// <summary>
		/// The buttons must be children of the info panel, because init finds every page through
		/// btn_back's parent.
		/// </summary>
		public Tournament_info(GameObject btn_back, GameObject btn_next, GameObject btn_close, GameObject btn_slot,  GameObject btn_bingo, GameObject btn_luckystar)
		{
			_btn_back = btn_back;
			_btn_next = btn_next;
			_btn_close = btn_close;
			
			_btn_slot = btn_slot;
			_btn_bingo = btn_bingo;
			_btn_luckystar = btn_luckystar;
			
			init();
		}
		
		public GameObject btn_back
		{
			get{ return _btn_back; }
		}
		public GameObject btn_next
		{
			get{ return _btn_next; }
		}
		public GameObject btn_close
		{
			get{ return _btn_close; }
		}
		public GameObject btn_slot
		{
			get{ return _btn_slot; }
		}
		public GameObject btn_bingo
		{
			get{ return _btn_bingo; }
		}
		public GameObject btn_luckystar
		{
			get{ return _btn_luckystar; }
		}
		
		public int cur_sheet
		{
			set{ _cur_sheet = value; }
			get{ return _cur_sheet; }
		}
		
		public int curPageID
		{
			set{ _cur_pageID = value; }
			get{ return _cur_pageID; }
		}
		
		/// <summary>
		/// Collects the pages of each sheet from the info panel and then shows page 0 of the
		/// current sheet, which defaults to 0 (SHEET_SLOT).
		/// </summary>
		private void init()
		{
			int tourID = 1;
			int slot_enable = cs_xml_data.getInstance.getTournamentGame(tourID, 0);
			int bingo_enable = cs_xml_data.getInstance.getTournamentGame(tourID, 1);
			
			// Tournament 1's type chooses the first slot page: type 0 uses the club match panel
			// and type 1 the person match panel.
			int tourType = cs_xml_data.getInstance.getTournamentType (1);
            if (tourType == 0) { // 社團
				panel_name = "panel_page_club_match";
			} else if(tourType == 1){// 個人
				panel_name = "panel_page_person_match";
			}
			
			// Pages are activated as they are collected; refreshTable right after hides every page
			// except the current one.
			GameObject page_match = this._btn_back.transform.parent.Find(panel_name).gameObject;
			page_match.SetActive(true);
			_page_data.Add(page_match);
			
			for(int i = 0; i < PAGE_COUNT_TOURNAMENT_INFO; i ++)
			{
				GameObject page = this._btn_back.transform.parent.Find(string.Format("panel_normal/page_{0}", i.ToString())).gameObject;
				page.SetActive(true);
				_page_data.Add(page);
			}
			
			// The bingo sheet always starts with its match page, whatever the tournament type.
			panel_name = "panel_page_bingo_match";
			GameObject page_bingo_match = this._btn_back.transform.parent.Find(panel_name).gameObject;
			page_bingo_match.SetActive(true);
			_page_bingo_data.Add(page_bingo_match);
			
			for(int i = 0; i < PAGE_COUNT_TOURNAMENT_BINGO; i ++)
			{
				GameObject page = this._btn_back.transform.parent.Find(string.Format("panel_bingo/page_{0}", i.ToString())).gameObject;
				page.SetActive(true);
				_page_bingo_data.Add(page);
			}
			
			for(int i = 0; i < PAGE_COUNT_TOURNAMENT_LUCKYSTAR; i ++)
			{
				GameObject page = this._btn_back.transform.parent.Find(string.Format("panel_luckystar/page_{0}", i.ToString())).gameObject;
				page.SetActive(true);
				_page_luckystar_data.Add(page);
			}
				
			refreshTable();
			refreshButton();
		}
		
		/// <summary>
		/// Goes back one page and wraps from page 0 to the last page of the current sheet.
		/// </summary>
		public void page_back()
		{
			_cur_pageID = _cur_pageID - 1;
			if(_cur_pageID < 0)
			{
				
				if(cur_sheet == SHEET_SLOT)
				{
					_cur_pageID = _page_data.Count - 1;
				}
				else if(cur_sheet == SHEET_BINGO)
				{
					_cur_pageID = _page_bingo_data.Count - 1;
				}
				else if(cur_sheet == SHEET_LUCKYSTAR)
				{
					_cur_pageID = _page_luckystar_data.Count - 1;
				}
			}
			refreshTable();
		}
		
		/// <summary>
		/// Goes forward one page and wraps past the last page back to 0; for example page 5 of the
		/// 6 bingo pages goes to page 0.
		/// </summary>
		public void page_next()
		{
			_cur_pageID = _cur_pageID + 1;
			
			if(cur_sheet == SHEET_SLOT)
			{
				if(_cur_pageID >= _page_data.Count)
				{
					_cur_pageID = 0;
				}
			}
			else if(cur_sheet == SHEET_BINGO)
			{
				if(_cur_pageID >= _page_bingo_data.Count)
				{
					_cur_pageID = 0;
				}
			}
			else if(cur_sheet == SHEET_LUCKYSTAR)
			{
				if(_cur_pageID >= _page_luckystar_data.Count)
				{
					_cur_pageID = 0;
				}
			}
			refreshTable();
		}
		
		/// <summary>
		/// Hides every page of every sheet by deactivating it and moving it down to y -1000, then
		/// shows only the current page of the current sheet at the origin. It does nothing while
		/// any sheet list is empty.
		/// </summary>
		public void refreshTable()
		{
			if(_page_data == null || _page_data.Count <= 0 || _page_bingo_data == null || _page_bingo_data.Count <= 0 || _page_luckystar_data == null || _page_luckystar_data.Count <= 0)
			{
				return;
			}
			
			foreach(GameObject page in _page_data)
			{
				page.SetActive(false);
				page.transform.localPosition = new Vector3(0f, -1000f, -10f);
			}
			
			foreach(GameObject page in _page_bingo_data)
			{
				page.SetActive(false);
				page.transform.localPosition = new Vector3(0f, -1000f, -10f);
			}
			
			foreach(GameObject page in _page_luckystar_data)
			{
				page.SetActive(false);
				page.transform.localPosition = new Vector3(0f, -1000f, -10f);
			}
			
			// _cur_pageID must be valid for the current sheet; SwitchInfoSheet and the click
			// handler reset it to 0 before calling this.
			if(cur_sheet == SHEET_SLOT)
			{
				_page_data[_cur_pageID].SetActive(true);
				_page_data[_cur_pageID].transform.localPosition = new Vector3(0f, 0f, -10f);
			}
			else if(cur_sheet == SHEET_BINGO)
			{
				_page_bingo_data[_cur_pageID].SetActive(true);
				_page_bingo_data[_cur_pageID].transform.localPosition = new Vector3(0f, 0f, -10f);
			}
			else if(cur_sheet == SHEET_LUCKYSTAR)
			{
				_page_luckystar_data[_cur_pageID].SetActive(true);
				_page_luckystar_data[_cur_pageID].transform.localPosition = new Vector3(0f, 0f, -10f);
			}
		}
		
		/// <summary>
		/// Shows the chosen tab with its Background_choose sprite and the other two tabs with their
		/// plain Background.
		/// </summary>
		public void refreshButton()
		{
			_btn_slot.transform.Find("Background_choose").gameObject.SetActive(false);
			_btn_slot.transform.Find("Background").gameObject.SetActive(false);
			_btn_bingo.transform.Find("Background_choose").gameObject.SetActive(false);
			_btn_bingo.transform.Find("Background").gameObject.SetActive(false);
			_btn_luckystar.transform.Find("Background_choose").gameObject.SetActive(false);
			_btn_luckystar.transform.Find("Background").gameObject.SetActive(false);
			
			if(cur_sheet == SHEET_SLOT)
			{
				_btn_slot.transform.Find("Background_choose").gameObject.SetActive(true);
				_btn_bingo.transform.Find("Background").gameObject.SetActive(true);
				_btn_luckystar.transform.Find("Background").gameObject.SetActive(true);
			}
			else if(cur_sheet == SHEET_BINGO)
			{
				_btn_bingo.transform.Find("Background_choose").gameObject.SetActive(true);
				_btn_slot.transform.Find("Background").gameObject.SetActive(true);
				_btn_luckystar.transform.Find("Background").gameObject.SetActive(true);
			}
			else if(cur_sheet == SHEET_LUCKYSTAR)
			{
				_btn_luckystar.transform.Find("Background_choose").gameObject.SetActive(true);
				_btn_slot.transform.Find("Background").gameObject.SetActive(true);
				_btn_bingo.transform.Find("Background").gameObject.SetActive(true);
			}
		}
	}
	#endregion Class_Tournament_info
	
	/// <summary>
	/// One row of the overall ranking. Its rank and prize text are fixed when it is built, while
	/// updateData changes its name, score and image.
	/// </summary>
	private class Tournament_rank_info
	{
		private UILabel _label_rank, _label_name, _label_score, _label_money;
		private GameObject _gameobject, _bg, _star, _icon, _clubFlag, _bg_Frame;
		private int _rankNum;

		/// <summary>
		/// The row's child objects are found by fixed names, so the rank prefab must contain
		/// Sprite_star, bg_2, obj_club_flag and Bg_Frame.
		/// </summary>
		public Tournament_rank_info(int irankNum, GameObject obj, UILabel rankNum, UILabel name, UILabel score, UILabel money, GameObject icon)
		{
			_rankNum = irankNum;
			_gameobject = obj;
			_label_rank = rankNum;
			_label_name = name;
			_label_score = score;
			_label_money = money;
			_icon = icon;

			_star = obj.transform.Find ("Sprite_star").gameObject;
			_bg = obj.transform.Find ("bg_2").gameObject;
			_clubFlag = obj.transform.Find ("obj_club_flag").gameObject;
			_bg_Frame = obj.transform.Find ("Bg_Frame").gameObject;
			init ();
		}

		private void init()
		{
			_label_rank.text = _rankNum.ToString();
			// The money column comes from the XML prize for this rank, not from server data.
			_label_money.text = GMethod.conversionCash (cs_xml_data.getInstance.getTournamentOverRallPrizeRank (_rankNum), 1);
			// Ranks 1 to 3 show a numbered leaderboard star sprite in place of the number label.
			if (_rankNum < 4) 
			{
				_star.gameObject.SetActive (true);
				_star.GetComponent <UISprite>().spriteName = string.Format ("tournament_leaderboard_{0}", _rankNum.ToString ());

				_label_rank.gameObject.SetActive (false);
			}

			_bg_Frame.SetActive (false);
		}

		/// <summary>
		/// Writes the score and shows either a club flag (data type 0) or a person's name and image
		/// (data type 1). Other types change only the score.
		/// </summary>
		public void updateData(cs_tournament_rank_data data)
		{
			_label_score.text = GMethod.conversionCash(data.Score, 0);

			int data_type = data.DataTpye;
			if(data_type == 0)
			{
				_bg_Frame.SetActive (false);
				_icon.SetActive (false);
				_label_name.text = data.ClubData.ShowClubName;
				int banner = (int)data.ClubData.ShowClubBanner;
				int pattern = (int)data.ClubData.ShowClubPattern;
				uint color = (uint)data.ClubData.ShowClubColor;
				GMethod.showClubFlag(_clubFlag, banner, pattern, color);
				_clubFlag.SetActive(true);
			}
			else if(data_type == 1)
			{
				_clubFlag.SetActive(false);
				_label_name.text = data.PersonData.ShowName;
				// Same image rule as ShowFace: a UID loads the remote image, names other than
				// "Guest" use the local image index, and "Guest" gets a fixed index.
				if (data.PersonData.ShowUID.Length > 0 && data.PersonData.ShowUID[0] != '\0')
				{
					_icon.name = data.PersonData.ShowUID;
					cs_main.getInstance.getCsWS.showProfileImage(_icon);
				}
				else if (data.PersonData.ShowName.Trim('\0').CompareTo("Guest") != 0)
				{
					GMethod.showLocalProfileImage(_icon, data.PersonData.ShowProfileImage, 0);
				}
				else
				{
					GMethod.showLocalProfileImage(_icon, 98, 0);
				}
			}
		}

		/// <summary>
		/// Turns the whole ranking row on or off.
		/// </summary>
		public void SetActive(bool value)
		{
			_gameobject.SetActive(value);
		}
	}
	
	#region detailinfo of area
	/// <summary>
	/// The area detail panel, split into a leader part filled by updateLeaderInfo and a player part
	/// filled by updatePlayerInfo.
	/// </summary>
	private class Tournament_area_detail
	{
		private GameObject _go;
		private GameObject _icon;
		private GameObject _club_flag;
		private GameObject _btn_close;
		private UILabel _lab_leader_title;
		private UILabel _lab_leader_name;
		private UILabel _lab_leader_pirze;
		private UILabel _lab_leader_score;
		
		private UILabel _lab_player_title;
		private UILabel _lab_player_name;
		private UILabel _lab_player_pirze;
		private UILabel _lab_player_score;
		private UILabel _lab_player_rank;
		private UILabel _lab_player_contribution;
		
		private UILabel _lab_area_prize;
		/// <summary>
		/// All label references are bound by the caller from the cloned detail panel; init sets the
		/// fixed caption texts.
		/// </summary>
		public Tournament_area_detail(GameObject go, GameObject icon, GameObject club_flag, GameObject btn_close,
		                              UILabel lab_area_prize, UILabel lab_leader_title, UILabel lab_leader_name, UILabel lab_leader_pirze,
		                              UILabel lab_leader_score,
		                              UILabel lab_player_title, UILabel lab_player_name, UILabel lab_player_pirze,
		                              UILabel lab_player_score,UILabel lab_player_rank,
		                              UILabel lab_player_contribution)
		{
			_go = go;
			_icon = icon;
			_club_flag = club_flag;
			_btn_close = btn_close;
			
			_lab_area_prize = lab_area_prize;
			
			_lab_leader_title = lab_leader_title;
			_lab_leader_name = lab_leader_name;
			_lab_leader_pirze = lab_leader_pirze;
			_lab_leader_score = lab_leader_score;
			
			_lab_player_title = lab_player_title;
			_lab_player_name = lab_player_name;
			_lab_player_pirze = lab_player_pirze;
			_lab_player_score = lab_player_score;
			_lab_player_rank = lab_player_rank;
			_lab_player_contribution = lab_player_contribution;
			init();
		}
		
		public GameObject getGo
		{
			get{ return _go; }
		}
		public GameObject getIcon
		{
			get{ return _icon; }
		}
		public GameObject getClubFlag
		{
			get{ return _club_flag; }
		}
		
		public GameObject getBtnClose
		{
			get{ return _btn_close; }
		}
		/// <summary>
		/// Writes the localized captions that never change, found by paths under the panel.
		/// </summary>
		private void init()
		{
			_go.transform.Find ("group_leader/label_tournamentdetail_title").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(466);
			_go.transform.Find ("group_leader/label_tournament_leader_score").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(451);
			_go.transform.Find ("group_leader/label_tournament_leader_money").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(450);
			_go.transform.Find ("group_player/label_tournament_player_score").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(451);
			_go.transform.Find ("group_player/label_tournament_player_money").GetComponent<UILabel>().text = cs_xml_data.getInstance.getStr(450);
		}

		/// <summary>
		/// prize is the leader's share and totalPirze is the area pool. Only the icon or the club
		/// flag stays visible, depending on the data type.
		/// </summary>
		public void updateLeaderInfo(int datatype, double prize, double score, double totalPirze, string name)
		{
			_lab_leader_pirze.text = GMethod.conversionCash(prize, 1);
			_lab_leader_score.text = GMethod.conversionCash(score, 0);
			_lab_area_prize.text = GMethod.conversionCashPoint(totalPirze, 3, ",") ;
			
			_icon.SetActive(false);
			_club_flag.SetActive(false);
			
			if(datatype == 1)
			{
				_icon.SetActive(true);
			}
			else if(datatype == 0)
			{
				_club_flag.SetActive(true);
			}
			
			// The placeholder name is written first and replaced only when a name was given.
			_lab_leader_name.text = cs_xml_data.getInstance.getStr(470)+cs_xml_data.getInstance.getStr(464); 
			if(name != string.Empty)
			{
				_lab_leader_name.text = name;
			}
		}
		
		/// <summary>
		/// Fills the player part. Ranks 1 to 999 show as "NO. n" and any other rank, including 0,
		/// shows "No. 999+". For data type 1 the score is shown and the contribution hidden; for
		/// type 0 the contribution is shown as a whole percentage.
		/// </summary>
		public void updatePlayerInfo(int rank, int datatype, double allScore, double personScore, string name, double prize)
		{
			_lab_player_name.text =  name;
			// 999 名以前 直接顯示 後面一律標示 999+
			string rank_text = "No. 999+";
			if(rank < 1000 && rank > 0)
			{
				 rank_text = "NO. "+rank.ToString();
			}
			float percent = 0f ;
			string score_text = string.Empty;
			// datatype:1 個人錦標賽
			if(datatype == 1)
			{
				_lab_player_title.text = cs_xml_data.getInstance.getStr(471); // 471 "我的積分"
				score_text = GMethod.conversionCash(allScore, 0);
				_lab_player_contribution.transform.gameObject.SetActive(false);
			}
			else if (datatype == 0)
			// datatype:0 聯盟錦標賽
			{
				_lab_player_title.text = cs_xml_data.getInstance.getStr(467);
				
				// The share is cut down to a whole percent and capped at 100; for example 250 of
				// 1000 gives 25%, and 0 or less stays 0%.
				if(personScore > 0)
				{
					percent = (float)(personScore / allScore);
					percent = (int)(percent * 100);
					if(percent > 100f)
					{
						percent = 100f;
					}
				}
				score_text = GMethod.conversionCash(allScore, 0);
				_lab_player_contribution.text = "("+cs_xml_data.getInstance.getStr(468)+":"+percent.ToString()+"% )";
			}
			
			// The prize uses one-decimal cash formatting, the same as the leader's prize.
			_lab_player_pirze.text = GMethod.conversionCash(prize, 1);
			_lab_player_score.text = score_text;
			_lab_player_rank.text = rank_text.ToString();
		}
	}
	#endregion Area_detail_info
}
