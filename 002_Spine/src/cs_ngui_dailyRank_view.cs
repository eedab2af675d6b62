/*
 * Runs a daily-rank activity panel built on cs_ngui_base. V_Create binds the prefab's widgets
 * once. Observer notifications then drive every redraw: ACTIVITY open, result and list messages,
 * and LOBBY_TABLE loading messages each read ranking state from cs_main's daily-rank controller
 * and refresh labels, rank digits, state buttons, game icons and a recycled scroll list. Clicks
 * switch between today's and yesterday's ranking, toggle a reward-table page, claim a reward, or
 * send the player into a game after level checks. A countdown held in remain_sec is ticked through
 * FixedUpdate and onDecSec. When it runs out, the panel hides and resetPanelObject restores the
 * default today view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cs_ngui_dailyRank_view : cs_ngui_base
{
	/// <summary>
	/// Recycled scroll list. resetScrollView gives it the row count from the controller, and
	/// UpdateRequest fills each row it shows.
	/// </summary>
	private UjScrollView _ujsv_re_grid;

	//BoxCollider
	private BoxCollider _box_scroll;

	/// <summary>
	/// Five icon layout groups. setIconTmp activates one of them, chosen from how many ids the icon
	/// string holds.
	/// </summary>
	private GameObject[] _icon_tmp = new GameObject[5];

	// top
	private GameObject _btn_cancel;
	/// <summary>
	/// Only one of the two trophies is active at a time. Many methods test _trophy_today.activeSelf
	/// to decide whether they are drawing today's or yesterday's ranking.
	/// </summary>
	private GameObject _trophy_today;
	private GameObject _trophy_yesterday;
	private GameObject _btn_unsolved;
	// left
	private GameObject _forward_page;
	private GameObject _behind_page;
	private GameObject _btn_go;
	private GameObject _btn_get_reward;
	private GameObject _btn_got_reward;
	private GameObject _btn_rank_outside;
	private GameObject _btn_not_rank;
	private GameObject _time;
	// right top
	private GameObject _button_today_fg;
	private GameObject _button_yesterday_fg;
	private GameObject _btn_today_bg;
	private GameObject _btn_yesterday_bg;
	private GameObject _target_grift;
	// right main
	private GameObject _plane_today;
	private GameObject _plane_yesterday;
	// public obj
	private GameObject _loadingObj;

	private UILabel _loading_slot_label;

	private UISprite    _sp_number_today_add;
	private UISprite    _sp_number_yesterday_add;

	/// <summary>
	/// Digit sprites per trophy. Index 0 holds hundreds, index 1 holds tens or a lone digit, and
	/// index 2 holds units. The matching _add sprite shows ranks of 1000 and above.
	/// </summary>
	private UISprite[]  _sp_number_today = new UISprite[3];
	private UISprite[]  _sp_number_yesterday = new UISprite[3];

	private UISprite _sp_box_1;
	private UISprite _sp_box_2;
	private UISprite _sp_unsolved;
	private UISprite _sp_champions_left_bg4;
	private UISprite _sp_champions_left_bg4_1;
	private UISprite _sp_bg_icon_1;
	private UISprite _sp_bg_icon_2;
	private UISprite _sp_sprite_question;

	private UILabel _lbl_whatisgametitle;
	private UILabel _lbl_winning;  // 赢金
	private UILabel _lbl_reward;   // 可領奖金
	private UILabel _lbl_time;
	private UILabel _lbl_label_text;
	private UILabel _lbl_label_info;
	private UILabel _lbl_label_info_1;
	private UILabel _lbl_label_info_2;
	// behind page
	private UILabel _lbl_label_level;
	private UILabel _lbl_label_reward;
	/// <summary>
	/// Ten rows of the reward table. Entry i of the controller's prizeData fills row i.
	/// </summary>
	private UILabel[] _lbl_left_level = new UILabel[10];
	private UILabel[] _lbl_left_money = new UILabel[10];

	// transform
	private Transform tag_top_level_today;
	private Transform tag_top_level_yesterday;

	/// <summary>
	/// While true, FixedUpdate does not tick the countdown. setRemainSec clears it, and onDecSec
	/// sets it again when time runs out.
	/// </summary>
	private bool isTimeOut = true;
	/// <summary>
	/// Countdown text template. Its %s is replaced with the formatted remaining time. setState
	/// swaps the template to match the ranking state.
	/// </summary>
	private string formatTmp;

	// 進入遊戲
	private bool ishide;
	/// <summary>
	/// The click handlers set game_id and slot_id before entering a game. LOAD_SUCCESS and LOAD_END
	/// compare their slot argument against slot_id, so these must still hold the last clicked
	/// target when loading progresses.
	/// </summary>
	private int game_id;
	private int slot_id;

	/// <summary>
	/// True while the forward info page is shown. When true, the unsolved button asks the server
	/// for the reward list. When false, the button returns to the forward page.
	/// </summary>
	private bool isUnsolved = true; //未解鎖點擊
	/// <summary>
	/// GameObjects of the icon sprites in the active icon group. The click handler matches a click
	/// against these to find a game target.
	/// </summary>
	private List<GameObject> list_go = new List<GameObject>();
	/// <summary>
	/// Created lazily in FixedUpdate with a 1-second interval. onDecSec subtracts its getTimeOffset
	/// from remain_sec.
	/// </summary>
	private GameTimerSimple _update_timer;

	/// <summary>
	/// Row index that last triggered a page request in UpdateRequest. Opening the panel and
	/// resetPanelObject reset it to 0.
	/// </summary>
	private int m_index;

	/// <summary>
	/// Sets the prefab path. Registers with the activity, common and lobby-table subjects, whose
	/// notifications arrive in V_OnNguiBridge.
	/// </summary>
	public cs_ngui_dailyRank_view() : base(false, false)
	{
		_prefabName     = "activity/dailyRank/panel_dailyRank";
		_pixelPerfect   = false;

		attachObesrvCb(ActivityObs.Instance);
		attachObesrvCb(CommonObs.Instance);
		attachObesrvCb(LobbyTableObs.Instance);
	}

	/// <summary>
	/// Seconds left on the countdown. setRemainSec writes it, and onDecSec decrements it.
	/// </summary>
	private int remain_sec;

	/// <summary>
	/// Each call creates the 1-second timer if it is missing. It advances the countdown only while
	/// one is running (isTimeOut false) and the timer reports a timeout.
	/// </summary>
	public void FixedUpdate()
	{
		if (_update_timer == null)
		{
			_update_timer = new GameTimerSimple();
			_update_timer.Init(1f);
		}

		if (isTimeOut == false && _update_timer.IsTimeOut())
		{
			onDecSec();
		}
	}

	/// <summary>
	/// Binds every widget by its path in the prefab. The loading overlay is instantiated before
	/// _loadingObj is bound, because that path only exists once createLoadingPrefab has parented
	/// and named the copy. The panel ends hidden and waits for DAILY_RANK_OPEN.
	/// </summary>
	override protected void V_Create()
	{
		_ujsv_re_grid   = bindGameObject("right_main/obj_content/obj_scroll_view").GetComponent<UjScrollView>();
		_ujsv_re_grid.Reposition();

		_box_scroll = bindGameObject("right_main/obj_content/obj_scroll_view/list_request").GetComponent<BoxCollider>();
		// Scrolling stays off until ranking data has been opened.
		_box_scroll.enabled = false;

		_btn_cancel             = bindGameObject("right_top/button_cancel");
		_trophy_today           = bindGameObject("right_top/trophy_today");
		_trophy_yesterday       = bindGameObject("right_top/trophy_yesterday");
		_btn_unsolved           = bindGameObject("left/button_unsolved");
		_forward_page           = bindGameObject("left/forward_page");
		_behind_page            = bindGameObject("left/behind_page");
		_btn_go                 = bindGameObject("left/forward_page/button_go");
		_btn_get_reward         = bindGameObject("left/forward_page/button_get_reward");
		_btn_rank_outside       = bindGameObject("left/forward_page/button_rank_outside");
		_btn_got_reward         = bindGameObject("left/forward_page/button_got_reward");
		_btn_not_rank           = bindGameObject("left/forward_page/button_not_rank");
		_time                   = bindGameObject("left/forward_page/time");

		// Binds icon_tmp_1 to icon_tmp_5 into indices 0 to 4.
		for (int i = 0; i < _icon_tmp.Length; i++)
		{
			_icon_tmp[i]        = bindGameObject("left/forward_page/icon_tmp_" + (i + 1));
		}

		_button_today_fg        = bindGameObject("right_main/button_today_fg");
		_button_yesterday_fg    = bindGameObject("right_main/button_yesterday_fg");
		_btn_today_bg           = bindGameObject("right_main/button_today_bg");
		_btn_yesterday_bg       = bindGameObject("right_main/button_yesterday_bg");
		_target_grift           = bindGameObject("right_main/target_grift");
		_plane_today            = bindGameObject("right_main/plane_today");
		_plane_yesterday        = bindGameObject("right_main/plane_yesterday");

		_sp_box_1               = bindSprite("right_top/box_1");
		_sp_box_2               = bindSprite("right_top/box_2");

		// number
		for (int i = 0; i < _sp_number_today.Length; i++)
		{
			_sp_number_today[i]     = bindSprite("right_top/trophy_today/number/sprite_" + (i + 1));
			_sp_number_yesterday[i] = bindSprite("right_top/trophy_yesterday/number/sprite_" + (i + 1));
		}

		_sp_number_today_add        = bindSprite("right_top/trophy_today/number/sprite_add");
		_sp_number_yesterday_add    = bindSprite("right_top/trophy_yesterday/number/sprite_add");

		_sp_unsolved            = bindSprite("left/button_unsolved/background_1");
		_sp_champions_left_bg4  = bindSprite("left/forward_page/champions_left_bg4");
		_sp_champions_left_bg4_1= bindSprite("left/forward_page/champions_left_bg4_1");
		_lbl_whatisgametitle    = bindLabel("left/forward_page/whatisgametitle/title");
		_sp_bg_icon_1           = bindSprite("left/forward_page/bg_icon_1");
		_sp_bg_icon_2           = bindSprite("left/forward_page/bg_icon_2");
		_sp_sprite_question     = bindSprite("left/forward_page/sprite_question");

		_lbl_winning            = bindLabel("right_top/label_winning");
		_lbl_reward             = bindLabel("right_top/label_reward");
		_lbl_time               = bindLabel("left/forward_page/time/label_time");
		_lbl_label_text         = bindLabel("left/forward_page/label_content");
		_lbl_label_info         = bindLabel("left/forward_page/time/label_info");
		_lbl_label_info_1       = bindLabel("left/forward_page/time/label_info_1");
		_lbl_label_info_2       = bindLabel("left/forward_page/time/label_info_2");

		_lbl_label_level        = bindLabel("left/behind_page/label_level");
		_lbl_label_reward       = bindLabel("left/behind_page/label_reward");

		// behind page
		for (int i = 0; i < 10; i++)
		{
			_lbl_left_level[i]      = bindLabel("left/behind_page/tag_level/" + (i + 1));
			_lbl_left_money[i]      = bindLabel("left/behind_page/tag_reward/" + (i + 1));
		}

		tag_top_level_today     = bindGameObject("right_top/trophy_today/number").GetComponent<Transform>();
		tag_top_level_yesterday = bindGameObject("right_top/trophy_yesterday/number").GetComponent<Transform>();

		createLoadingPrefab();

		_loadingObj = bindGameObject("content/loading_slots_obj");
		_loadingObj.SetActive(false);

		// Initial countdown template. setState replaces it once a state is known.
		formatTmp = cs_xml_data.getInstance.getStr(9811); // "距離回歸：{0}";

		setOrder(DefNguiOrder.DAY_RANK);
		// Stays hidden until DAILY_RANK_OPEN shows the panel.
		visible = false;
	}

	/// <summary>
	/// Handles only click events and returns true in every case. The clicked object is matched by
	/// reference against the bound buttons, and anything left over is tested against the icon
	/// sprites in list_go.
	/// </summary>
	override protected bool V_OnNguiWndEvent(aNguiEvent e)
	{
		switch (e.evnetType)
		{
			case NguiEventType.onClick:
				if (e.fromGameObj.Equals(_btn_cancel))                  //btn_cancel
				{
					ClosePanel();
				}
				else if (e.fromGameObj.Equals(_btn_unsolved))           //btn_unsolved
				{
					// First press asks the server. The reward table is shown later, when
					// DAILY_RANK_LIST arrives and flips isUnsolved.
					if (isUnsolved)
					{
						cs_net_sender.getInstance.sendClientAction(62, 1, 0);
					}
					else
					{
						// Back to the forward page. The flag is flipped so the next press requests
						// the reward list again.
						_sp_unsolved.spriteName     = "btn_reward";          //只能存在


						_behind_page.SetActive(false);
						_forward_page.SetActive(true);

						isUnsolved = !isUnsolved;
					}
				}
				else if(e.fromGameObj.Equals(_btn_today_bg))            //btn_today
				{
                    // Shows the today trophy, tab and list plane, and the today box sprites.
                    // Scroll input is disabled, and in this class only DAILY_RANK_OPEN enables it
                    // again.
                    _trophy_yesterday.SetActive(false);
					_trophy_today.SetActive(true);

					_button_yesterday_fg.SetActive(false);
					_btn_today_bg.SetActive(false);
					_button_today_fg.SetActive(true);
					_btn_yesterday_bg.SetActive(true);

					_plane_today.SetActive(true);
					_plane_yesterday.SetActive(false);

					_sp_box_1.spriteName="champions_right_num_bg";
					_sp_box_2.spriteName="champions_right_num_bg";

					_box_scroll.enabled = false;
					
					// The controller's Day is set before the request, so its handling of the reply
					// knows which day was asked for.
					cs_main.getInstance.getCsDailyRank.Day = DefDailyRank.TODAY;

					//1為排程類型
					cs_net_sender.getInstance.sendDailyRankResult(DefDailyRank.TODAY, false, 0, 20);
					cs_main.getInstance.getCsDailyRank.resetTimer();
				}
				else if (e.fromGameObj.Equals(_btn_yesterday_bg))       //btn_yesterday
				{
					// Mirror of the today branch: it shows the yesterday widgets and the grey box
					// sprites.
					_trophy_yesterday.SetActive(true);
					_trophy_today.SetActive(false);

					_button_yesterday_fg.SetActive(true);
					_btn_today_bg.SetActive(true);
					_button_today_fg.SetActive(false);
					_btn_yesterday_bg.SetActive(false);

					_plane_today.SetActive(false);
					_plane_yesterday.SetActive(true);

					_sp_box_1.spriteName = "champions_right_num_bg2";
					_sp_box_2.spriteName = "champions_right_num_bg2";

					_box_scroll.enabled = false;
					
					cs_main.getInstance.getCsDailyRank.Day = DefDailyRank.YESTERDAY;

					//0為排程類型
					cs_net_sender.getInstance.sendDailyRankResult(DefDailyRank.YESTERDAY, false, 0, 20);
					cs_main.getInstance.getCsDailyRank.resetTimer();
				}
				else if (e.fromGameObj.Equals(_btn_go))                 //btn_go
				{
                    // The go button uses the first game in the controller's gameInfo list and that
                    // game's first theme id. transformToSlotId turns the theme id into slot_id.
                    int patchIndex = -1;

					List<cs_dailyRank_control.GameInfo> gameInfo = cs_main.getInstance.getCsDailyRank.gameInfo;
					game_id = gameInfo[0].GameID;
					int _id = gameInfo[0].ThemeID[0];

					transformToSlotId(_id);

					// The result of GetPatchDataIndex picks the check that follows. At -1, the
					// slot must be in the machine lists and the player must meet its level. Any
					// other value must be in DefOtherGame.OPEN_MACHINE.
					patchIndex = GMethod.GetPatchDataIndex(game_id);
                    if (patchIndex == -1)
                    {
                        //* Lv Limit 20190514 */
                        if (!cs_xml_data.getInstance.XmlMachineList.Contains(slot_id) && !cs_xml_data.getInstance.XmlVipMachineList.Contains(slot_id))
                        {
                            callLvNotEnoughDialog();
                            return true;
                        }

                        //有多主題機台的遊戲先判斷進入的機台Level是不是有特別活動變更等級
                        cs_slots_event_data_lv_limit[] lvLimit = cs_main.getInstance.SlotEventDataBuf;

                        int need_level = 0;
                        bool lv_lmit_flag = false;
                        if (lvLimit != null)
                        {
                            int lvLimitlen = lvLimit.Length;
                            for (int i = 0; i < lvLimitlen; i++)
                            {
                                if (_id == lvLimit[i].dwThemeID)
                                    lv_lmit_flag = true;
                            }
                        }
                        // When an event limit applies, need_level is found and compared with the
                        // player's main level.
                        if (lv_lmit_flag)
                        {
                            var actLen = lvLimit.Length;
                            for (int i = 0; i < actLen; i++)
                            {
                                if (slot_id == cs_xml_data.getInstance.getSlotID(lvLimit[i].nBetID))
                                {
                                    need_level = lvLimit[i].dwLvLimit;
                                    break;
                                }
                            }
                            if (cs_player_self_data.getInstance.full_show_info.main_level < need_level)
                            {
                                callLvNotEnoughDialog();
                                return true;
                            }
                        }
                        else
                        {
                            // Without an event limit, VIP machines compare vip_level against the
                            // slot's VIP level, and other machines compare main_level against the
                            // slot's level.
                            if (cs_xml_data.getInstance.XmlVipMachineList.Contains(slot_id))
                            {
                                need_level = cs_xml_data.getInstance.getSlotData(slot_id).getVipLevel;
                                if (cs_player_self_data.getInstance.vip_level < need_level)
                                {
                                    callLvNotEnoughDialog();
                                    return true;
                                }
                            }
                            else
                            {
                                need_level = cs_xml_data.getInstance.getSlotData(slot_id).getLevel;
                                if (cs_player_self_data.getInstance.full_show_info.main_level < need_level)
                                {
                                    callLvNotEnoughDialog();
                                    return true;
                                }
                            }
                        }
                        //* Lv Limit 20190514 */
                    }
                    else 
					{
						// Patch games must appear in OPEN_MACHINE, or the level dialog is shown.
						if (!DefOtherGame.OPEN_MACHINE.Contains(patchIndex))
						{
							callLvNotEnoughDialog ();
							return true;
						}

                        // need_level is fixed at 0 here, so this check refuses only a negative
                        // main level.
                        int need_level = 0;
                        //* Lv Limit 20190514 */
                        if (cs_player_self_data.getInstance.full_show_info.main_level < need_level)
                        {
                            callLvNotEnoughDialog();
                            return true;
                        }
                        //* Lv Limit 20190514 */
                        
                        //開放桌號判斷
                        if (patchIndex == 20000 || patchIndex == 10000)
                        {
                            Dictionary<int, int> lockLV = new Dictionary<int, int>();
                            if (game_id == 5)
                                lockLV = cs_xml_data.getInstance.getRouletteLockLV();
                            else if (game_id == 4)
                                lockLV = cs_xml_data.getInstance.getBlackJackLockLV();

                            for (int i = 0; i < DefOtherGame.OPEN_TABLE; i++)
                            {
                                if (cs_player_self_data.getInstance.full_show_info.main_level >= lockLV[i])
                                {
                                    if (cs_player_self_data.getInstance.full_show_info.openTableForRolBj == 0)
                                        cs_player_self_data.getInstance.full_show_info.openTableForRolBj += 1;
                                }
                            }
                        }
                    }

					// Scratch
					if (gameInfo[0].GameID == 15)
					{
						// Ask Scratch All Info
						cs_net_sender.getInstance.sendAskGetScratchAllInfo();
						cs_player_self_data.getInstance.table_Info.game_id = 15;

						// Change Scene to In Game Scratch
						cs_main.getInstance.getPM.next_scene = "_InGameScratch";
						cs_main.getInstance.getPM.runScene("loadScene");
						return true;
					}

					// 彩球秀 + 心機論 + SUPER GRAND CARD
					if (gameInfo[0].GameID == 20 || gameInfo[0].GameID == 22)
					{
						GMethod.tryJoinGameAreaActivity(gameInfo[0].GameID);
						return true;
					}
					// Lucky9
					if(gameInfo[0].GameID == 21)
					{
						GMethod.tryJoinGameAreaActivity(gameInfo[0].GameID);
						return true;
					}

					// 王牌酒店
					if (gameInfo[0].GameID == 23)
					{
						GMethod.tryJoinGameAreaActivity(gameInfo[0].GameID);
						return true;
					}

					// Every other game changes scene by the bet id of slot_id. On success the
					// overlay is shown, and LOAD_SUCCESS later updates its percentage.
					if (cs_main.getInstance.CheckSceneAndChangeScene(cs_xml_data.getInstance.getBetID(slot_id), 0))
					{
						bindGameObject("content/loading_slots_obj").SetActive(true);
					}
				}
				else if(e.fromGameObj.Equals(_btn_get_reward))  //btn_get_reward
				{
					// Claims the reward. The panel changes only when the server's reply comes back
					// through the notifications.
					cs_net_sender.getInstance.sendClientAction(62, 0, 0);
				}
                else
				{
					// Icon clicks carry their target in the sprite name, "gameId_slotId", which
					// setObjectName writes. For example, "12_305" gives game_id 12 and _id 305,
					// and transformToSlotId keeps 305 as slot_id for game 12.
					for (int i = 0; i < list_go.Count; i++)
					{
						if (e.fromGameObj.Equals(list_go[i]))
						{
							string name = e.fromGameObj.name;
							string[] _str = name.Split('_');
							int patchIndex = -1;

							game_id = int.Parse(_str[0]);
							int _id = int.Parse(_str[1]);

							transformToSlotId(_id);

							patchIndex=GMethod.GetPatchDataIndex(game_id);
                            // Same level gate as the go button, but using the game parsed from the
                            // icon name instead of gameInfo[0].
                            if (patchIndex == -1)
                            {
                                //* Lv Limit 20190514 */
                                if (!cs_xml_data.getInstance.XmlMachineList.Contains(slot_id) && !cs_xml_data.getInstance.XmlVipMachineList.Contains(slot_id))
                                {
                                    callLvNotEnoughDialog();
                                    return true;
                                }

                                //有多主題機台的遊戲先判斷進入的機台Level是不是有特別活動變更等級
                                cs_slots_event_data_lv_limit[] lvLimit = cs_main.getInstance.SlotEventDataBuf;

                                int need_level = 0;
                                bool lv_lmit_flag = false;
                                if (lvLimit != null)
                                {
                                    int lvLimitlen = lvLimit.Length;
                                    for (int j = 0; j < lvLimitlen; j++)
                                    {
                                        if (_id == lvLimit[j].dwThemeID)
                                            lv_lmit_flag = true;
                                    }
                                }
                                if (lv_lmit_flag)
                                {
                                    var actLen = lvLimit.Length;
                                    for (int j = 0; j < actLen; j++)
                                    {
                                        if (slot_id == cs_xml_data.getInstance.getSlotID(lvLimit[j].nBetID))
                                        {
                                            need_level = lvLimit[j].dwLvLimit;
                                            break;
                                        }
                                    }
                                    if (cs_player_self_data.getInstance.full_show_info.main_level < need_level)
                                    {
                                        callLvNotEnoughDialog();
                                        return true;
                                    }
                                }
                                else
                                {
                                    // VIP and normal level checks as on the go button.
                                    if (cs_xml_data.getInstance.XmlVipMachineList.Contains(slot_id))
                                    {
                                        need_level = cs_xml_data.getInstance.getSlotData(slot_id).getVipLevel;
                                        if (cs_player_self_data.getInstance.vip_level < need_level)
                                        {
                                            callLvNotEnoughDialog();
                                            return true;
                                        }
                                    }
                                    else
                                    {
                                        need_level = cs_xml_data.getInstance.getSlotData(slot_id).getLevel;
                                        if (cs_player_self_data.getInstance.full_show_info.main_level < need_level)
                                        {
                                            callLvNotEnoughDialog();
                                            return true;
                                        }
                                    }
                                }
                                //* Lv Limit 20190514 */
                            }
                            else
                            {
								// Patch games must be open machines.
								if (!DefOtherGame.OPEN_MACHINE.Contains(patchIndex))
								{
									callLvNotEnoughDialog ();
									return true;
								}

                                int need_level = 0;
                                //* Lv Limit 20190514 */
                                if (cs_player_self_data.getInstance.full_show_info.main_level < need_level)
                                {
                                    callLvNotEnoughDialog();
                                    return true;
                                }
                                //* Lv Limit 20190514 */

                                //開放桌號判斷
                                if (patchIndex == 20000 || patchIndex == 10000)
                                {
                                    Dictionary<int, int> lockLV = new Dictionary<int, int>();
                                    if (game_id == 5)
                                        lockLV = cs_xml_data.getInstance.getRouletteLockLV();
                                    else if (game_id == 4)
                                        lockLV = cs_xml_data.getInstance.getBlackJackLockLV();

                                    for (int j = 0; j < DefOtherGame.OPEN_TABLE; j++)
                                    {
                                        if (cs_player_self_data.getInstance.full_show_info.main_level >= lockLV[j])
                                        {
                                            if (cs_player_self_data.getInstance.full_show_info.openTableForRolBj == 0)
                                                cs_player_self_data.getInstance.full_show_info.openTableForRolBj += 1;
                                        }
                                    }
                                }
                            }

							// Scratch
							if (game_id == 15)
							{
								// Ask Scratch All Info
								cs_net_sender.getInstance.sendAskGetScratchAllInfo();
								cs_player_self_data.getInstance.table_Info.game_id = 15;

								// Change Scene to In Game Scratch
								cs_main.getInstance.getPM.next_scene = "_InGameScratch";
								cs_main.getInstance.getPM.runScene("loadScene");
								return true;
							}

							// 彩球秀 + 心機論 + SUPER GRAND CARD
							if (game_id == 20 || game_id == 22)
							{
								GMethod.tryJoinGameAreaActivity(game_id);
								return true;
							}
							// Lucky9
							if(game_id == 21)
							{
								GMethod.tryJoinGameAreaActivity(game_id);
								return true;
							}

							// 王牌酒店
							if (game_id == 23)
							{
								GMethod.tryJoinGameAreaActivity(game_id);
								return true;
							}

							// Generic scene change for the icon's slot. On success the loading
							// overlay is shown.
							if (cs_main.getInstance.CheckSceneAndChangeScene(cs_xml_data.getInstance.getBetID(slot_id), 0))
							{
								bindGameObject("content/loading_slots_obj").SetActive(true);
							}
						}
					}
				}
				break;
		}

		return true;
	}

	/// <summary>
	/// Turns observer notifications into redraws. Activity messages refresh the ranking data.
	/// Lobby-table messages follow the loading of the game last entered from this panel.
	/// </summary>
	override protected void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind() == SubjectKind.ACTIVITY)
		{
			switch (notify_kind)
			{
				// Opening order matters. initData sets labels, icons and state. resetScrollView
				// then sets the row count before updateContent redraws the rows, and only then is
				// the panel shown.
				case ActivityObsCmd.DAILY_RANK_OPEN:
				{
					//開放scrollView
					_box_scroll.enabled = true;

					m_index = 0;
					initData();
					resetScrollView();
					updateContent();

					_panelGameObj.SetActive(true);
				}
					break;
				// A result refresh updates counters, rank digits, state and rows. It leaves the
				// title, icons and row count as they were.
				case ActivityObsCmd.DAILY_RANK_RESULT:
				{
					updateData();
					updateContent();
				}
					break;
				// Fills the reward table. The view switches to it only if the forward page is
				// still showing, which makes the first press of the unsolved button open the
				// table.
				case ActivityObsCmd.DAILY_RANK_LIST:
				{
					updateDailyRankRewardList();

					if (isUnsolved)
					{
						_sp_unsolved.spriteName     = "btn_information";              //只能存在
						_forward_page.SetActive(false);
						_behind_page.SetActive(true);

    					isUnsolved = !isUnsolved;
					}

				}
					break;
				default:
				break;
			}
		}

		if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
		{
			switch (notify_kind)
			{
				//loader
				case LobbyTableObsCmd.LOAD_SUCCESS:
				{
					// Only messages for the current slot_id count. args[0] is the slot, args[1]
					// the percent and args[2] the finished flag. For example, (305, 40, false)
					// with slot_id 305 shows "40 %" and does nothing more.
					if ((int)args[0] == slot_id)
					{
						_loading_slot_label.text = (int)args[1] + " %";

						if ((bool)args[2])
						{
							// On finish, game 11 raises the loading animation and ball-game
							// notices, and game 16 loads the horse-bet scene. Game 18 hides the
							// overlay and the panel, sends its settings request and resets the
							// panel. Games 20 to 22 do nothing. Everything else joins with both
							// game and slot id.
							if (game_id == 11)
							{
								CommonSubject.Instance.SubjectNotify(CommonObsCmd.SHOW_LOADING_SCENE_ANI, null);
								LobbyTableSubject.Instance.SubjectNotify(LobbyTableObsCmd.CUR_SCENE_GO_TO_BALL_GAME, null);
							}
							else if (game_id == 16)
							{
								cs_player_self_data.getInstance.table_Info.game_id = game_id;
								cs_main.getInstance.getPM.next_scene = "_InGameHorseBet";
								cs_main.getInstance.getPM.runScene("loadHorseBetWithAssetbundle");
							}else if(game_id == 18)
                            {
                                bindGameObject("content/loading_slots_obj").SetActive(false);
                                cs_main.getInstance.getNguiLoadPage.showLoadPage();
                                cs_net_sender.getInstance.SendMonopolySettings();

								_panelGameObj.SetActive(false);
								resetPanelObject();
                                return;
                            }else if (
                                game_id == 20 ||  
                                game_id == 21 || 
                                game_id == 22)
                            {
                                return;
                            }
							else
							{
								GMethod.tryJoinGameAreaActivity(game_id, slot_id);
							}
						}
					}
				}
					break;
				case LobbyTableObsCmd.LOAD_END:
				{
					// Hides the overlay once loading of the current slot ends.
					if ((int)args[0] == slot_id)
					{
						bindGameObject("content/loading_slots_obj").SetActive(false);
					}
				}
					break;
				case LobbyTableObsCmd.CLOSE_ALL_TABLE_PANEL:
					ClosePanel();
					break;
			}
		}
	}

	/// <summary>
	/// Keeps the panel root's active state in step with the base class's visible flag.
	/// </summary>
	override protected void V_postVisible(bool isVisible)
	{
		_panelGameObj.SetActive(isVisible);
	}

	/// <summary>
	/// Tells the controller the view is no longer open, as resetPanelObject also does.
	/// </summary>
	override protected void V_Destroy()
	{
		cs_main.getInstance.getCsDailyRank.IsOpenView = false;
	}

	//Loader
	private void createLoadingPrefab()
	{
		GameObject _load_obj = GMethod.loadPrefab ("_prefab/ngui/message/loading_slots_obj");

		if (_load_obj != null)
		{
			GameObject _loadslotObj = UnityEngine.GameObject.Instantiate(_load_obj) as GameObject;

			foreach (Transform trans in _loadslotObj.transform)
			{
				trans.gameObject.layer = LayerMask.NameToLayer("UILayer");
			}

			_loadslotObj.transform.Find("BunnyGirlInCircle/cycle").gameObject.layer = LayerMask.NameToLayer("UILayer");
			_loadslotObj.layer = LayerMask.NameToLayer("UILayer");
			_loadslotObj.transform.parent = bindGameObject("content").transform;
			_loadslotObj.transform.localScale = Vector3.one;
			_loadslotObj.transform.localPosition = _load_obj.transform.localPosition;
			_loadslotObj.transform.name = "loading_slots_obj";
			_loadslotObj.transform.GetComponent<UIPanel>().depth = bindGameObject("content").transform.GetComponent<UIPanel>().depth + 1;
			_loadslotObj.SetActive(false);

			_loading_slot_label = _loadslotObj.transform.Find("Label").GetComponent<UILabel>();
		}
	}

	/// <summary>
	/// Maps a theme id to a slot id by game_id. Direct games keep the id. Table games add a
	/// per-game base to the 1-based id, so roulette theme 3 becomes 10000 + 2 = 10002 and blackjack
	/// theme 1 becomes 20000. Horse, Monopoly and the activity games get fixed ids. Any other game
	/// leaves slot_id at its previous value.
	/// </summary>
	private void transformToSlotId( int _id)
	{
		switch (game_id)
		{
		case 3 :		// Dou Di Zhu
        case 7:         // BingoBingo
        case 8:         // SICBO
		case 10:		// Bar Keno
		case 12:		// SuperAce
		case 13:		// SweetBonanza
		case 14:		// Dragonhu
		case 17:		// Super 7 Slots
		case 19:		// ShortPay7
		case 24:		// Wheel of Honor
		case 25:		// 10New Slot
			slot_id = _id;
			break;
		case 5:			// Roulette
			slot_id = 10000 + (_id - 1);
			break;
		case 4:			// BlackJack
			slot_id = 20000 + (_id - 1);
			break;
		case 9:			// Baccarat
			slot_id = 30000 + (_id - 1);
			break;
		case 63:		// Louhu Baccarat
			slot_id = 40000 + (_id - 1);
			break;
		case 11:		// Ball
			slot_id = 60000 + (_id - 1);
			break;
		case 16:		// Horse
			slot_id = 80000;
			break;
        case 18:        // Monopoly
            slot_id = 80001;
            break;
            
        //==活動遊戲==
        case 20:        // 彩球秀
            slot_id = 90001;
            break;
        case 21:        // Lucky9
            slot_id = 100001;
            break;
        case 22:        // 心機論
            slot_id = 110001;
            break;

        default:
            break;
		}
	}

    /// <summary>
    /// Queues the level-not-enough message through the message manager. The message text is string
    /// 41 from the xml data.
    /// </summary>
    private void callLvNotEnoughDialog()
    {
        string x = cs_xml_data.getInstance.getStr(41);
        ArrayList obj;
        obj = new ArrayList { 2, x };
        cs_main.getInstance.getCsMM.addMessage(1, obj, MsgUniqueType.NORMAL);
    }

	/// <summary>
	/// Public hook that hides the loading overlay bound in V_Create.
	/// </summary>
	public void CloseLoadingObj()
	{
		_loadingObj.SetActive(false);
	}

	/// <summary>
	/// Full redraw on open. It loads the title when MyID is positive, the table headers, the
	/// countdown, the winnings and prize, and the icons. Rank digits are drawn on the active
	/// trophy, and the icon backgrounds are dimmed to alpha 0.5 for yesterday. setState runs last
	/// so its template and button set apply.
	/// </summary>
	private void initData()
	{
		int _tempId = cs_main.getInstance.getCsDailyRank.MyID;

		int lastTime    = (int)cs_main.getInstance.getCsDailyRank.lastTime;
		int myRank      = cs_main.getInstance.getCsDailyRank.myRank;
		long myValue    = cs_main.getInstance.getCsDailyRank.myValue;
		long myPrize    = cs_main.getInstance.getCsDailyRank.myPrize;

		if (_tempId > 0)
		{
			int titleId  = cs_xml_data.getInstance.getDailyRankData(_tempId).TITLEID;
			_lbl_whatisgametitle.text = cs_xml_data.getInstance.getStr(titleId);
		}
		else
			_lbl_whatisgametitle.text = string.Empty;

		//	behind page
		//	等級
		_lbl_label_level.text   = cs_xml_data.getInstance.getStr(9807);    // "等級";
		//	獎金
		_lbl_label_reward.text  = cs_xml_data.getInstance.getStr(9808);    // "獎金";

		setRemainSec(lastTime);

		_lbl_winning.text   = string.Empty + myValue;    // 贏金
		_lbl_reward.text    = string.Empty + myPrize;    // 可領金額

		cleanIconTmp();

		setIconTmp(_tempId);

		if (_trophy_today.activeSelf)   //今日
		{
			_sp_bg_icon_1.color = new Color(1.0f, 1.0f, 1.0f ,1.0f);
			_sp_bg_icon_2.color = new Color(1.0f, 1.0f, 1.0f ,1.0f);
			setTodayMyRank(myRank);
		}
		else                            //昨日
		{
			_sp_bg_icon_1.color = new Color(1.0f, 1.0f, 1.0f ,0.5f);
			_sp_bg_icon_2.color = new Color(1.0f, 1.0f, 1.0f ,0.5f);
			setYesterdayMyRank(myRank);
		}

		setState();
	}

	/// <summary>
	/// Hides the question sprite and all five icon groups before setIconTmp picks one.
	/// </summary>
	private void cleanIconTmp()
	{
		_sp_sprite_question.enabled = false;

		for (int i = 0; i < _icon_tmp.Length; i++)
		{
			_icon_tmp[i].SetActive(false);
		}
	}

	/// <summary>
	/// An id of 0 leaves everything hidden. An empty ICONID shows the question sprite instead.
	/// Otherwise, n comma-separated ids select group index n-1, capped at 4 when n exceeds 5. For
	/// example, 3 ids activate icon_tmp_3.
	/// </summary>
	private void setIconTmp(int _id)
	{
		if (_id == 0)
			return;

		cs_dailyrank_xml _iconSet = cs_xml_data.getInstance.getDailyRankData(_id);
		string iconId   = _iconSet.ICONID;

		int iconNumber = 1;
		if (iconId == "")
		{
			// ? icon
			_sp_sprite_question.enabled = true;
			return;
		}
		else
		{
			string[] iconIds = iconId.Split(','); //11,OS1001,OS1002,OS1003
			if (iconIds.Length > 5)
				iconNumber = 4;
			else
				iconNumber = iconIds.Length - 1;

			//判斷icon用哪一組
			list_go.Clear();

			// The sprite, button and collider arrays are paired by index. Sprite i takes id i from
			// the string, so the group's sprite count decides how many ids are used.
			UISprite[]    _spArray        = _icon_tmp[iconNumber].gameObject.GetComponentsInChildren<UISprite>();
			UIButton[]    _btnArray       = _icon_tmp[iconNumber].gameObject.GetComponentsInChildren<UIButton>();
			BoxCollider[] _btcoArray      = _icon_tmp[iconNumber].gameObject.GetComponentsInChildren<BoxCollider>();

			for (int i = 0; i < _spArray.Length; i++)
			{
				int _set    = int.Parse(iconIds[i]);
                setObjectName(_spArray[i], _btnArray[i], _btcoArray[i], _set);

				AtlasTableIcon.SetIconByTableName(_spArray[i], cs_xml_data.getInstance.getDailyRankIconData(_set).ICON_NAME);

				// Yesterday icons are greyed out, and their button and collider are disabled so
				// they cannot be clicked.
				if (_trophy_today.activeSelf) //今日
				{
					_spArray[i].color      = new Color(1.0f,1.0f,1.0f);
				}
				else
				{
					_spArray[i].color      = new Color(0.5f,0.5f,0.5f);
					_btnArray[i].enabled   = false;
					_btcoArray[i].enabled  = false;
				}

				list_go.Add(_spArray[i].gameObject);
			}
			_icon_tmp[iconNumber].SetActive(true);
		}
	}

	/// <summary>
	/// Names the sprite "gameId_slotId" from the icon xml so the click handler can parse it. Game
	/// id 0 makes the icon unclickable. Games 20, 21 and 22 outside the lobby set ishide.
	/// </summary>
	private void setObjectName(UISprite _sp, UIButton _uiBtn, BoxCollider _boxCollider, int _key)
	{
		int _game_id = cs_xml_data.getInstance.getDailyRankIconData(_key).GAME_ID;
		int _slot_id = cs_xml_data.getInstance.getDailyRankIconData(_key).SLOT_ID;

		if (_game_id == 0)
		{
			_uiBtn.enabled      = false;
			_boxCollider.enabled = false;
		}
		else
		{
			//彩球秀 + 心機論 + SUPER GRAND CARD
			if (_game_id == 20)
			{
				if (cs_main.getInstance.getPM.scene_name != "_Lobby")
					ishide = true;
			}

			//Lucky9
			if (_game_id == 21)
			{
				if (cs_main.getInstance.getPM.scene_name != "_Lobby")
					ishide = true;
			}

			if (_game_id == 22)
			{
				if (cs_main.getInstance.getPM.scene_name != "_Lobby")
					ishide = true;
			}
		}

		_sp.name = _game_id + "_" + _slot_id;
	}

	/// <summary>
	/// Lighter refresh for DAILY_RANK_RESULT. It updates the countdown, the winnings and prize, the
	/// rank digits and the state, without touching the title, icons or icon dimming.
	/// </summary>
	private void updateData()
	{
		int lastTime, myRank;
		long myValue, myPrize;

		lastTime= (int)cs_main.getInstance.getCsDailyRank.lastTime;
		myRank  = cs_main.getInstance.getCsDailyRank.myRank;
		myValue = cs_main.getInstance.getCsDailyRank.myValue;
		myPrize = cs_main.getInstance.getCsDailyRank.myPrize;

		setRemainSec(lastTime);

		_lbl_winning.text   = string.Empty + myValue;      // 贏金
		_lbl_reward.text    = string.Empty + myPrize;      // 可領金額


		if (_trophy_today.activeSelf) //今日
		{
			setTodayMyRank(myRank);
		}
		else                          //昨日
		{
			setYesterdayMyRank(myRank);
		}

		setState();
	}

	/// <summary>
	/// Applies the state from the controller. It sets which of the five action buttons and the
	/// countdown show, the left background style, target_grift, and the info labels and template.
	/// NO_PLAYER and NO_FINISH hide the countdown and show the text label instead. The FINISH
	/// states switch to the result-time strings.
	/// </summary>
	private void setState()
	{
		int state = cs_main.getInstance.getCsDailyRank.state;

		switch (state)
		{
		case DefDailyRank.NORMAL:
			_btn_go.SetActive(true);
			_btn_get_reward.SetActive(false);
			_btn_got_reward.SetActive(false);
			_btn_rank_outside.SetActive(false);
			_btn_not_rank.SetActive(false);
			_time.SetActive(true);

			_sp_champions_left_bg4.spriteName="champions_left_bg4";
			_sp_champions_left_bg4_1.enabled=true;
			_lbl_label_text.enabled = false;


			_target_grift.SetActive(false);
			_lbl_label_info_1.text  = cs_xml_data.getInstance.getStr(9805);// 距離開始
            _lbl_label_info_2.text  = cs_xml_data.getInstance.getStr(9806);// 距離結束
			formatTmp               = cs_xml_data.getInstance.getStr(9811);// "距離回歸：{0}"

			break;
		case DefDailyRank.NO_PLAYER:
			_btn_go.SetActive(false);
			_btn_get_reward.SetActive(false);
			_btn_got_reward.SetActive(false);
			_btn_rank_outside.SetActive(false);
			_btn_not_rank.SetActive(false);
			_time.SetActive(false);

			_sp_champions_left_bg4.spriteName="champions_left_bg4_2";
			_sp_champions_left_bg4_1.enabled=false;
			_lbl_label_text.enabled = true;


			_target_grift.SetActive(false);
			break;
		case DefDailyRank.START:
			_btn_go.SetActive(true);
			_btn_get_reward.SetActive(false);
			_btn_got_reward.SetActive(false);
			_btn_rank_outside.SetActive(false);
			_btn_not_rank.SetActive(false);
			_time.SetActive(true);
			
			_sp_champions_left_bg4.spriteName="champions_left_bg4";
			_sp_champions_left_bg4_1.enabled=true;
			_lbl_label_text.enabled = false;
			
			
			_target_grift.SetActive(true);
			_lbl_label_info_1.text  = cs_xml_data.getInstance.getStr(9805);// 距離開始
			_lbl_label_info_2.text  = cs_xml_data.getInstance.getStr(9806);// 距離結束
			formatTmp               = cs_xml_data.getInstance.getStr(9811);// "距離回歸：{0}"
			
			break;
		case DefDailyRank.NO_FINISH:
			_btn_go.SetActive(false);
			_btn_get_reward.SetActive(false);
			_btn_got_reward.SetActive(false);
			_btn_rank_outside.SetActive(false);
			_btn_not_rank.SetActive(false);
			_time.SetActive(false);
			
			_sp_champions_left_bg4.spriteName="champions_left_bg4_2";
			_sp_champions_left_bg4_1.enabled=false;
			_lbl_label_text.enabled = true;
			
			
			_target_grift.SetActive(true);
			break;
		case DefDailyRank.FINISH_HAVE_REWARD:
			_btn_go.SetActive(false);
			_btn_get_reward.SetActive(true);
			_btn_got_reward.SetActive(false);
			_btn_rank_outside.SetActive(false);
			_btn_not_rank.SetActive(false);
			_time.SetActive(true);
			
			_sp_champions_left_bg4.spriteName="champions_left_bg4";
			_sp_champions_left_bg4_1.enabled=true;
			_lbl_label_text.enabled = false;
			
			
			_target_grift.SetActive(true);
			_lbl_label_info_1.text  = cs_xml_data.getInstance.getStr(9809);//距離結果公布倒數
			_lbl_label_info_2.text  = cs_xml_data.getInstance.getStr(9810);//距離領獎勵倒數
			formatTmp               = cs_xml_data.getInstance.getStr(9812);//"時間結束：{0}"
			
			break;
		case DefDailyRank.FINISH_GOT_REWARD:
			_btn_go.SetActive(false);
			_btn_get_reward.SetActive(false);
			_btn_got_reward.SetActive(true);
			_btn_rank_outside.SetActive(false);
			_btn_not_rank.SetActive(false);
			_time.SetActive(true);
			
			_sp_champions_left_bg4.spriteName="champions_left_bg4";
			_sp_champions_left_bg4_1.enabled=true;
			_lbl_label_text.enabled = false;
			
			
			_target_grift.SetActive(false);
			_lbl_label_info_1.text  = cs_xml_data.getInstance.getStr(9809);//距離結果公布倒數
			_lbl_label_info_2.text  = cs_xml_data.getInstance.getStr(9810);//距離領獎勵倒數
			formatTmp               = cs_xml_data.getInstance.getStr(9812);//"時間結束：{0}"
			
			break;
		case DefDailyRank.FINISH_1600:
			_btn_go.SetActive(false);
			_btn_get_reward.SetActive(false);
			_btn_got_reward.SetActive(false);
			_btn_rank_outside.SetActive(true);
			_btn_not_rank.SetActive(false);
			_time.SetActive(true);
			
			_sp_champions_left_bg4.spriteName="champions_left_bg4";
			_sp_champions_left_bg4_1.enabled=true;
			_lbl_label_text.enabled = false;
			
			
			_target_grift.SetActive(false);
			_lbl_label_info_1.text  = cs_xml_data.getInstance.getStr(9809);//距離結果公布倒數
			_lbl_label_info_2.text  = cs_xml_data.getInstance.getStr(9810);//距離領獎勵倒數
			formatTmp               = cs_xml_data.getInstance.getStr(9812);//"時間結束：{0}"
			
			break;
		case DefDailyRank.FINISH_NO_REWARD:
			_btn_go.SetActive(false);
			_btn_get_reward.SetActive(false);
			_btn_got_reward.SetActive(false);
			_btn_rank_outside.SetActive(false);
			_btn_not_rank.SetActive(true);
			_time.SetActive(true);
			
			_sp_champions_left_bg4.spriteName="champions_left_bg4";
			_sp_champions_left_bg4_1.enabled=true;
			_lbl_label_text.enabled = false;
			
			
			_target_grift.SetActive(false);
			_lbl_label_info_1.text  = cs_xml_data.getInstance.getStr(9809);//距離結果公布倒數
			_lbl_label_info_2.text  = cs_xml_data.getInstance.getStr(9810);//距離領獎勵倒數
			formatTmp               = cs_xml_data.getInstance.getStr(9812);//"時間結束：{0}"
			
			break;
		default :
			Debug.LogError("error defDailyRank...");
			break;
		}

		// ishide overrides every state and keeps the go button hidden.
		if (ishide)
			_btn_go.SetActive(false);

		// Redraws the countdown with the template chosen above. This matters because initData and
		// updateData call setRemainSec before setState has swapped the template.
		_lbl_label_info.text = formatTmp.Replace("%s", GMethod.getTimeFromSec(remain_sec));
	}

	private void updateDailyRankRewardList()
	{
		//left
		List<cs_dailyRank_control.PrizeData> _prizeData = cs_main.getInstance.getCsDailyRank.prizeData;

		// Turns each prize band into a table row. Begin 1 and End 1 show "1", and Begin 4 and End
		// 10 show "4-10". A Begin of 0 or less shows "--" and "---" placeholders.
		for (int i = 0; i < _prizeData.Count; i++)
		{
			int begin   = _prizeData[i].Begin;
			int end     = _prizeData[i].End;

			string level = string.Empty;

			if (begin == end)
			{
				level += begin;
			}
			else
			{
				level = begin + "-" + end;
			}

			if (begin > 0)
			{
				_lbl_left_level[i].text = level;
				_lbl_left_money[i].text = GMethod.conversionCashPoint(_prizeData[i].Prize, 3, ",");
			}
			else
			{
				_lbl_left_level[i].text = "--";
				_lbl_left_money[i].text = "---";
			}
		}
	}

	/// <summary>
	/// Resets the list to the number of ranking rows the controller holds. Each row is drawn
	/// through UpdateRequest.
	/// </summary>
	private void resetScrollView()
	{
		List<cs_dailyRank_model> dataList_count = cs_main.getInstance.getCsDailyRank.getDailyRankDataList();

		_ujsv_re_grid.SetContent(dataList_count.Count, UpdateRequest);
	}

	/// <summary>
	/// Draws the rank with the three digit sprites. 0 hides all of them. 7 shows only the middle
	/// sprite as "num_7", shifted to x 15. 42 shows "num_4" and "num_2" at x 0. 305 shows "num_3",
	/// "num_0" and "num_5" at x 15. Ranks of 1000 and above show "999" plus the add sprite.
	/// </summary>
	private void setTodayMyRank(int _rank)
	{
        if (_rank == 0)
        {
            tag_top_level_today.localPosition = (new Vector3(0, 0, 0));
            _sp_number_today[0].enabled = false;
            _sp_number_today[1].enabled = false;
            _sp_number_today[2].enabled = false;
            _sp_number_today_add.enabled = false;
        }
		else if (_rank / 10 == 0) // 個位處理
		{
			tag_top_level_today.localPosition = (new Vector3(15, 0, 0));
			_sp_number_today[0].enabled = false;
			_sp_number_today[1].enabled = true;
			_sp_number_today[2].enabled = false;
			_sp_number_today_add.enabled = false;
			_sp_number_today[1].spriteName = "num_" + _rank;
		}
		else if (_rank / 100 == 0) // 十位處理
		{
			tag_top_level_today.localPosition = (new Vector3(0, 0, 0));
			_sp_number_today[0].enabled = false;
			_sp_number_today[1].enabled = true;
			_sp_number_today[2].enabled = true;
			_sp_number_today_add.enabled = false;
			int x = _rank / 10;
			int y = _rank % 10;
			_sp_number_today[1].spriteName = "num_" + x;
			_sp_number_today[2].spriteName = "num_" + y;
		}
		else if (_rank >= 100 && _rank < 1000) // 百位處理
		{
			tag_top_level_today.localPosition = (new Vector3(15, 0, 0));
			_sp_number_today[0].enabled = true;
			_sp_number_today[1].enabled = true;
			_sp_number_today[2].enabled = true;
			_sp_number_today_add.enabled = false;
			int x = _rank / 100;
			int y = _rank % 100;
			int z = y / 10;
			int w = y % 10;
			_sp_number_today[0].spriteName = "num_" + x;
			_sp_number_today[1].spriteName = "num_" + z;
			_sp_number_today[2].spriteName = "num_" + w;
		}
		else
		{
			tag_top_level_today.localPosition = (new Vector3(0, 0, 0));
            _sp_number_today[0].enabled = true;
            _sp_number_today[1].enabled = true;
            _sp_number_today[2].enabled = true;
            _sp_number_today_add.enabled = true;
            _sp_number_today[0].spriteName = "num_9";
            _sp_number_today[1].spriteName = "num_9";
            _sp_number_today[2].spriteName = "num_9";
		}
	}

	/// <summary>
	/// Same digit layout as setTodayMyRank, drawn on the yesterday trophy.
	/// </summary>
	private void setYesterdayMyRank(int _rank)
	{
        if (_rank == 0)
        {
            tag_top_level_yesterday.localPosition = (new Vector3(0, 0, 0));
            _sp_number_yesterday[0].enabled = false;
            _sp_number_yesterday[1].enabled = false;
            _sp_number_yesterday[2].enabled = false;
            _sp_number_yesterday_add.enabled = false;
        }
        else if (_rank / 10 == 0) // 個位處理
		{
			tag_top_level_yesterday.localPosition = (new Vector3(15, 0, 0));
			_sp_number_yesterday[0].enabled = false;
			_sp_number_yesterday[1].enabled = true;
			_sp_number_yesterday[2].enabled = false;
			_sp_number_yesterday_add.enabled = false;
			_sp_number_yesterday[1].spriteName = "num_" + _rank;
		}
		else if (_rank / 100 == 0) // 十位處理
		{
			tag_top_level_yesterday.localPosition = (new Vector3(0, 0, 0));
			_sp_number_yesterday[0].enabled = false;
			_sp_number_yesterday[1].enabled = true;
			_sp_number_yesterday[2].enabled = true;
			_sp_number_yesterday_add.enabled = false;
			int x = _rank / 10;
			int y = _rank % 10;
			_sp_number_yesterday[1].spriteName = "num_" + x;
			_sp_number_yesterday[2].spriteName = "num_" + y;
		}
		else if (_rank >= 100 && _rank < 1000) // 百位處理
		{
			tag_top_level_yesterday.localPosition = (new Vector3(15, 0, 0));
			_sp_number_yesterday[0].enabled = true;
			_sp_number_yesterday[1].enabled = true;
			_sp_number_yesterday[2].enabled = true;
			_sp_number_yesterday_add.enabled = false;
			int x = _rank / 100;
			int y = _rank % 100;
			int z = y / 10;
			int w = y % 10;
			_sp_number_yesterday[0].spriteName = "num_" + x;
			_sp_number_yesterday[1].spriteName = "num_" + z;
			_sp_number_yesterday[2].spriteName = "num_" + w;
		}
		else
		{
			tag_top_level_yesterday.localPosition = (new Vector3(0, 0, 0));
			_sp_number_yesterday[0].enabled = true;
			_sp_number_yesterday[1].enabled = true;
			_sp_number_yesterday[2].enabled = true;
			_sp_number_yesterday_add.enabled = true;
			_sp_number_yesterday[0].spriteName = "num_9";
			_sp_number_yesterday[1].spriteName = "num_9";
			_sp_number_yesterday[2].spriteName = "num_9";
		}
	}
		
	//opne view init
	private void resetPanelObject()
	{
		cs_main.getInstance.getCsDailyRank.IsOpenView = false;
		isUnsolved = true;
		_sp_unsolved.spriteName = "btn_reward";
		_behind_page.SetActive(false);
		_forward_page.SetActive(true);
		
		_trophy_yesterday.SetActive(false);
		_trophy_today.SetActive(true);
		
		_button_yesterday_fg.SetActive(false);
		_btn_today_bg.SetActive(false);
		_button_today_fg.SetActive(true);
		_btn_yesterday_bg.SetActive(true);
		
		_plane_today.SetActive(true);
		_plane_yesterday.SetActive(false);
		
		_sp_box_1.spriteName="champions_right_num_bg";
		_sp_box_2.spriteName="champions_right_num_bg";
		
		
		cs_main.getInstance.getCsWS.AutoArrangeProfileImageInfos();
		
		resetScrollView();
		
		m_index = 0;
		_box_scroll.enabled = false;
	}

	//獲得自動更新
	private void UpdateRequest(Transform t, int index)
	{
		int i = index;
		cs_dailyRank_model dataList = cs_main.getInstance.getCsDailyRank.getDailyRankData(i);
		
		//ui setting
		GameObject faceObj= t.Find("PointFace").gameObject;
		
		UILabel _level  = t.Find("label_level").GetComponent<UILabel>();  //排名
		UILabel _reward = t.Find("label_reward").GetComponent<UILabel>(); //獎金  
		UILabel _record = t.Find("label_record").GetComponent<UILabel>(); //贏分
		
		//顯示頭像相關
		ObjectFace _face = faceObj.GetComponentInChildren<ObjectFace>();
		if (_face == null)
		{
			var face_ui = new ObjectFaceControl(faceObj, ObjectFaceControl.GotoType.GoToProfile);
			face_ui.Create().Show();
			face_ui.OffsetDepth(10);
			face_ui.SetData(dataList);
		}
		else
		{
			(_face.UIControl as ObjectFaceControl).SetData(dataList);
		}
		_level.text     = string.Empty + (i + 1);
		
		enableObject(t, i);
		
		//空資訊
		_reward.text    = "---";
		_record.text    = "---";
		if (dataList.Reward > 0)
		{
			_reward.text    = GMethod.conversionCashPoint(dataList.Reward, 3, ",");
			_record.text    = GMethod.conversionCashPoint(dataList.Money, 3, ",");
		}
		
		// Paging triggers on rows 20, 40, 60 and so on. For i = 40, the window is 20 to 60, with
		// the end clamped to ARG1-1, so an ARG1 of 50 gives 49. A boundary row with Reward 0
		// counts as not yet loaded, and that window is requested when MyID is positive.
		if (i > 19 && i % 20 == 0)
		{
			//防止拖動時重整
			if (m_index == i)
				return;
			
			//加載20項目
			//index前後各縮小數值
			int _beg = i - 20;
			int _end = i + 20;
			if (_beg < 0)
				_beg = 0;
			
			int _tempId = cs_main.getInstance.getCsDailyRank.MyID;
			int _maxNum = 0;
			if (_trophy_today.activeSelf)   //今日
				_maxNum = int.Parse(cs_xml_data.getInstance.getDailyRankData(_tempId).ARG1);
			else                                    //昨日
				_maxNum = int.Parse(cs_xml_data.getInstance.getDailyRankData(_tempId).ARG1);
			
			if (_end > (_maxNum -1))
				_end = (_maxNum -1);
			
			cs_dailyRank_model beginModel   = cs_main.getInstance.getCsDailyRank.getDailyRankData(_beg);
			cs_dailyRank_model lastModel    = cs_main.getInstance.getCsDailyRank.getDailyRankData(_end);
			
			if (beginModel.Reward == 0 || lastModel.Reward == 0)
			{
				if (cs_main.getInstance.getCsDailyRank.MyID > 0)
				{
					//1為排程類型
					if (_trophy_today.activeSelf)   //今日
					{
						cs_net_sender.getInstance.sendDailyRankResult(DefDailyRank.TODAY, true, _beg, _end);
					}
					else                                    //昨日
					{
						cs_net_sender.getInstance.sendDailyRankResult(DefDailyRank.YESTERDAY, true, _beg, _end);
					}
					cs_main.getInstance.getCsDailyRank.resetTimer();
				}
			}
			
			m_index = index;
		}
	}
	
	///////////////夹层objects
	private void enableObject(Transform t, int index)
	{
		UILabel     label_level = t.Find("label_level").GetComponent<UILabel>();
		
		UISprite    target_bg   = t.Find("target_bg").GetComponent<UISprite>();        //出現的框框
		
		UISprite    bg          = t.Find("bg").GetComponent<UISprite>();               //雙數的灰色背景
		
		UISprite    level_bg_1  = t.Find("level_bg_1").GetComponent<UISprite>();   //左邊背景
		
		UISprite    level_bg_2  = t.Find("level_bg_2").GetComponent<UISprite>();   //右邊背景
		
		if (_trophy_today.activeSelf)   //今日
		{
			label_level.effectColor = new Color32(0, 45, 86, 255);
			target_bg.spriteName    = "txt_main_slide_row";
			bg.spriteName           = "txt_main_row02";
			level_bg_1.spriteName   = "rank_num_bg";
			level_bg_2.spriteName   = "rank_num_bg";
		}
		else                            //昨日
		{
			label_level.effectColor = new Color32(87, 87, 87, 255);
			target_bg.spriteName    = "txt_main_slide_row_yesterday";
			bg.spriteName           = "txt_main_row_yesterday02";
			level_bg_1.spriteName   = "rank_num_bg2";
			level_bg_2.spriteName   = "rank_num_bg2";
		}
		
		if (cs_main.getInstance.getCsDailyRank.myPrize > 0 && index == (cs_main.getInstance.getCsDailyRank.myRank - 1))
		{
			target_bg.enabled       = true;
		}
		else
		{
			target_bg.enabled       = false;
		}
		
		if(index % 2 == 0)
		{
			//偶数
			bg.enabled              = false;
		}
		else
		{
			//奇数
			bg.enabled              = true;
		}
		
		if (index == 0 || index == 1|| index == 2)
		{
			level_bg_1.enabled = true;
			level_bg_2.enabled = true;
		}
		else
		{
			level_bg_1.enabled = false;
			level_bg_2.enabled = false;
		}
	}

	/// <summary>
	/// Hides the face object and then loads its picture. Login type 0 names the object by WEB_UID
	/// and loads the image through getCsWS. Other logins use a local image: image 98 for guests
	/// without an image, otherwise the model's ProfileImage.
	/// </summary>
	public void ShowFace(cs_dailyRank_model info, GameObject face)
	{
		face.gameObject.SetActive(false);

		if (info.LoginType == 0)
		{
			face.name = info.WEB_UID;
			cs_main.getInstance.getCsWS.showProfileImage(face, 0);
		}
		else
		{
			if (info.IsNoImageGuest)
				GMethod.showLocalProfileImage(face, 98, 0);
			else
				GMethod.showLocalProfileImage(face, info.ProfileImage, 0);
		}
	}

	/// <summary>
	/// Redraws the visible rows of the scroll list.
	/// </summary>
	private void updateContent()
	{
		_ujsv_re_grid.UpdateContent();
	}

	/// <summary>
	/// In NO_PLAYER and NO_FINISH the countdown is left unchanged. Otherwise it starts from sec,
	/// and a value of 0 or less ends it at once through onDecSec. The label is then redrawn with
	/// the current template.
	/// </summary>
	public void setRemainSec(int sec)
	{
		if (cs_main.getInstance.getCsDailyRank.state == DefDailyRank.NO_PLAYER || cs_main.getInstance.getCsDailyRank.state == DefDailyRank.NO_FINISH)
			return;

		remain_sec = sec;
		isTimeOut = false;

		if (0 >= remain_sec)
		{
			onDecSec ();
		}

		_lbl_label_info.text = formatTmp.Replace ("%s", GMethod.getTimeFromSec (remain_sec));
	}

	/// <summary>
	/// Subtracts the timer's elapsed seconds and feeds the result back through setRemainSec. With
	/// remain_sec 1 and an offset of 1, the value becomes 0, setRemainSec calls back in, and the
	/// else branch stops the countdown. If the panel is visible, it is hidden and reset.
	/// </summary>
	public void onDecSec()
	{
		if (remain_sec > 0)
		{

			remain_sec -= _update_timer.getTimeOffset();
			setRemainSec(remain_sec);
		}
		else
		{
			Debug.Log("time over!!");

			isTimeOut = true;

			if (_panelGameObj.activeSelf)
			{
				_panelGameObj.SetActive(false);

				resetPanelObject();
			}
		}
	}

	/// <summary>
	/// Logs the close action, hides and resets the panel, then sends ENTERTABLE_SEND with the close
	/// code. Finally it fires discount trigger 5.
	/// </summary>
	private void ClosePanel()
	{
		//新手行為
		cs_net_sender.getInstance.sendNewPlayerLog(DefButtonID.DailyRankClose, 0);
		_panelGameObj.SetActive(false);
		resetPanelObject();
		ArrayList arr = new ArrayList();
		arr.Add(DefEnterTableMoney.CIRCLEATREASURYCLOSE);
		CommonSubject.Instance.SubjectNotify(CommonObsCmd.ENTERTABLE_SEND, arr);
		DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_5);
	}

/// <summary>
/// Public hook that asks the controller to load its test ranking data.
/// </summary>
public void sendTestData()
{
    cs_main.getInstance.getCsDailyRank.updateTestData();
}
}
