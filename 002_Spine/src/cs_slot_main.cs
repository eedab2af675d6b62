/*
 * Runs the in-game scene of a five-seat slot table: it builds the machine for the current slot,
 * owns the menus and side panels, and passes spin results and UI actions to per-seat
 * cs_slot_manager objects. Awake gets the slot id from the table's bet id, reads flags from
 * cs_xml_data and the machine config, and creates masks and one machine per seat. It then calls
 * loadPatchData to attach bundle assets, plates and the paytable. V_Start picks the starting lines
 * and bet and may restore reconnect state. Line and bet changes keep the menu totals in step,
 * while Update and FixedUpdate step the gamble panel and auto spin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class cs_slot_main : cs_proc_base, IGameMain
{
    // States of the slot managers' changeState.
    public enum SLOT_STATE
    {
        SLOT_STATE_BIG_WIN = 2,
        SLOT_STATE_JACK_POT = 3,
        SLOT_STATE_SPECIAL = 4,
    }

	/// <summary>
	/// One cs_slot_manager per seat, indexed by seat id 0 to 4. The player's own machine sits at
	/// index SeatID, not at 0, even though it is parented under the slot_game_0 root.
	/// </summary>
	public cs_slot_manager[] getCsSlotManagers
	{
		get
		{
			return this._cs_slot_manager;
		}
	}

	public int Current_line_num
	{
		get
		{
			return this._current_line_num;
		}
	}

	/// <summary>
	/// Index into _machineConfig.bet_buffer, not the bet amount; the amount sent with a spin is
	/// bet_buffer[index].
	/// </summary>
	public int Current_bet_index
	{
		get
		{
			return this._current_bet_index;
		}
	}

	public bool isFullScreen
	{
		get
		{
			return this._full;
		}
	}

	public bool IsShowOtherPlayer
	{
		get
		{
			return this._isShowOtherPlayer;
		}
	}

	public cs_ngui_slot_menu getNguiSlotMenu
	{
		get
		{
			return this._cs_ngui_slot_menu;
		}
	}

	public cs_ngui_slot_other_menu getNguiSlotOtherMenu
	{
		get
		{
			return this._cs_ngui_slot_other_menu;
		}
	}

	public PanelTopBarControl getNguiTopBar
	{
		get
		{
			return this._cs_ngui_top_bar;
		}
	}

	public cs_ngui_side_bar getNguiSideBar
	{
		get
		{
			return this._cs_ngui_side_bar;
		}
	}

	public cs_ngui_rename getNguiRename
	{
		get
		{
			return this._cs_ngui_rename;
		}
	}

	public cs_ngui_InAppPurchase getNguiInAppPurchase
	{
		get
		{
			return this._cs_ngui_InAppPurchase;
		}
	}

	public cs_ngui_bossFight_inGame getNguiBossFightInGame
	{
		get
		{
			return this._cs_ngui_bossFight_inGame;
		}
	}

	public cs_ngui_gamble getNguiGambel
	{
		get
		{
			return this._cs_ngui_gamble;
		}
	}

	public cs_ngui_paytable getNguiPayTable
	{
		get
		{
			return this._cs_ngui_paytable;
		}
	}

	public PanelNewsControl getNguiNews
	{
		get
		{
			return this._cs_ngui_news;
		}
	}

	public cs_ngui_tournament_inFishHunterGame getNguiTournamentInGame
	{
		get
		{
			return this._cs_ngui_tournament_inGame;
		}
	}

	public cs_ngui_club getNguiClub
	{
		get
		{
			return this._cs_ngui_club;
		}
	}

	public cs_ngui_unionsbattle_inGame getNguiUnionsBattleInGame
	{
		get
		{
			return this._cs_ngui_unionsbattle_inGame;
		}
	}

	public cs_ngui_slot_overall getNguiSlotOverall
	{
		get
		{
			return this._cs_ngui_slot_overall;
		}
	}

	public cs_ngui_diamondstardust_menu getNguiDiamondstardustMenu
	{
		get
		{
			return this._cs_ngui_diamondstardust_menu;
		}
	}

	public GameObject feverObject
	{
		get
		{
			return this._feverObject;
		}
	}

	/// <summary>
	/// _instance is set in Awake and set back to null in V_Destroy, so reads outside that window
	/// get null. DEBUG builds log such a read as an error.
	/// </summary>
	public static cs_slot_main getInstance
	{
		get
		{
			if (cs_slot_main._instance == null && GameConfig.DEBUG)
			{
				Debug.LogError("slot main instance == null");
			}
			return cs_slot_main._instance;
		}
	}

	/// <summary>
	/// Setup order matters here. The seat managers must exist before loadPatchData runs, because it
	/// binds backgrounds and plates to them. _plat_for_prize must be allocated before that call and
	/// filled by it before the prize loop at the end. If _slot_game does not hold exactly five
	/// roots, the method returns early and nothing after that check is built.
	/// </summary>
	private void Awake()
	{
		HOTween.Init(true, true, true);
		// Registers this component as the singleton returned by getInstance.
		cs_slot_main._instance = base.gameObject.GetComponent<cs_slot_main>();
		this._playerSelfData = cs_player_self_data.getInstance;
		this._game_control = this.getGameControl();
		this._machineConfig = this.getMachinConfig();
		// The slot id comes from the table's bet id through cs_xml_data. It drives nearly every
		// branch below and is cached in _slot_id, though several later methods repeat the same
		// lookup.
		int betID = (int)this._playerSelfData.table_Info.getBetID();
		int slotID = cs_xml_data.getInstance.getSlotID(betID);
		this._slot_id = slotID;
		this._isShowDefaultBg = this.CheckShowDefaultBg(slotID);
		this._game_id = this._playerSelfData.table_Info.game_id;
		// Bet settings are keyed by bet value; isBetUsable checks level, VIP and safe-betting
		// rules against them.
		this._betSettingDatas = cs_xml_data.getInstance.getTargetBetSettingDatasKeyIsBet(this._game_id, slotID);
		int isTournament = this._machineConfig.isTournament;
		// Tournament mode needs all three: the TOURNAMENT_LOBBY build flag, isTournament == 1 on
		// the machine, and an open tournament in the xml data. A tournament table never shows the
		// other four players.
		if (GameConfig.TOURNAMENT_LOBBY && isTournament == 1 && cs_xml_data.getInstance.isTournamentOpen())
		{
			this._isTournament = true;
		}
		if (this._isTournament)
		{
			this._isShowOtherPlayer = false;
		}
		this._cs_bossfight_data = cs_main.getInstance.getBossFightData;
		// Boss fight is on when activity state 14 is active. Unions battle needs activity state 17
		// and isUnionsBattleUI == 1 on the machine.
		if (cs_main.getInstance.getActivityMng.CheckActivityState(14))
		{
			this._isBossFight = true;
		}
		if (this._machineConfig.isUnionsBattleUI == 1 && cs_main.getInstance.getActivityMng.CheckActivityState(17))
		{
			this._isUnionsBattle = true;
		}
		int max_bet_line = this._machineConfig.max_bet_line;
		if (max_bet_line == -1)
		{
			Debug.LogError("light num error : " + max_bet_line);
		}
		if (GameConfig.DEBUG)
		{
			Debug.Log("light num error : " + max_bet_line);
		}
		this._isVipSlot = (cs_xml_data.getInstance.isVipSlot(slotID) > 0);
		this._isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot(slotID);
		// These four slots never take the change-show path, whatever the xml says, so
		// loadPatchData skips the per-seat vipAnim binding for them.
		if (slotID == 92 || slotID == 101 || slotID == 108 || slotID == 111)
		{
			this._isChangeShowSlot = false;
		}
		this._isAnimationSlot = cs_xml_data.getInstance.IsAnimationSlot(slotID);
		this._isSimplifyBonusSlot = cs_xml_data.getInstance.CheckSimplifyBonusSlot(slotID);
		this._isFreeSpinGameSlot = cs_xml_data.getInstance.CheckFreeSpinGameSlot(slotID);
		this._isChangeSpriteSlot = cs_xml_data.getInstance.isCSPRITEMachine(slotID);
		this._main = GameObject.Find("slot_main_game");
		// Slot 89 shifts the main game 100 units left; slots 102 and 117 reset it to the origin.
		if (slotID == 89)
		{
			this._main.transform.localPosition = new Vector3(-100f, 0f, 0f);
		}
		else if (slotID == 102 || slotID == 117)
		{
			this._main.transform.localPosition = Vector3.zero;
		}
		this.MainGameScaleToOldSetting(this._main, slotID, false);
		this._other_game = GameObject.Find("slot_other_game");
		// createMenu returns a slot-specific subclass for a few slot ids; every other slot gets
		// the plain cs_ngui_slot_menu.
		this._cs_ngui_slot_menu = this.createMenu(slotID, this._isChangeSpriteSlot);
		this._cs_ngui_slot_menu.create(DefNguiNameID.SLOT_MENU, true);
		// The other-players menu is created only while _isShowOtherPlayer is true, so it stays
		// null at tournament tables.
		if (this._isShowOtherPlayer)
		{
			this.CreateOtherMenu();
			if (!this._isShowDefaultBg)
			{
				this._cs_ngui_slot_other_menu.panelGameObj.transform.localPosition = new Vector3(155f, 3f, 0f);
			}
		}
		// A slot overall panel is made when the machine sets amountPay1ShowNum above 0. Slots 101
		// and 111 then get the sanguoHeroes variant, which replaces any panel made by the first
		// check.
		if (this._machineConfig.amountPay1ShowNum > 0)
		{
			this._cs_ngui_slot_overall = new cs_ngui_slot_overall();
			this._cs_ngui_slot_overall.create(DefNguiNameID.SLOT_OVERALL, true);
		}
		if (slotID == 101 || slotID == 111)
		{
			this._cs_ngui_slot_overall = new cs_ngui_sanguoHeroes_overall();
			this._cs_ngui_slot_overall.create(DefNguiNameID.SLOT_OVERALL, true);
		}
		// The news panel position and scale are chosen by game id 13 first, then by slot id, with
		// (-163, -188) as the fallback.
		if (this._game_id == 13)
		{
			this._cs_ngui_news = new PanelNewsControl(new Vector3(-160f, -122f, 0f), new Vector3(1f, 0.8f, 1f));
		}
		else if (slotID == 109)
		{
			this._cs_ngui_news = new PanelNewsControl(new Vector3(-195f, -188f, 0f), Vector3.one);
		}
		else if (slotID == 107 || slotID == 119)
		{
			this._cs_ngui_news = new PanelNewsControl(new Vector3(-163f, -254f, 0f), Vector3.one);
		}
		else if (slotID == 115)
		{
			this._cs_ngui_news = new PanelNewsControl(new Vector3(-195f, 285f, 0f), Vector3.one);
		}
		else
		{
			this._cs_ngui_news = new PanelNewsControl(new Vector3(-163f, -188f, 0f), Vector3.one);
		}
		this._cs_ngui_news.Create();
		// main_object is the parent for the main mask, the side light and the background created
		// later.
		GameObject gameObject = this._main.transform.Find("main_object").gameObject;
		GameObject other_game = this._other_game;
		// When the default background is off (only slot 119, see CheckShowDefaultBg), the main
		// game and the other-player area shift about 160 units right. ShowSlot reapplies the same
		// offsets.
		if (!this._isShowDefaultBg)
		{
			gameObject.transform.localPosition = new Vector3(162f, 0f, 0f);
			other_game.transform.localPosition = new Vector3(160f, 0f, 0f);
		}
		if (GameConfig.TOURNAMENT_LOBBY && this._isTournament)
		{
			int tournamentType = this._machineConfig.tournamentType;
			this._cs_ngui_tournament_inGame = new cs_ngui_tournament_inFishHunterGame(tournamentType, this._playerSelfData.game_id);
			this._cs_ngui_tournament_inGame.create(DefNguiNameID.TOURNAMENT_INGAME, true);
			if (!this._isShowDefaultBg)
			{
				this._cs_ngui_tournament_inGame.panelGameObj.transform.localPosition = new Vector3(158f, 0f, 0f);
				if (this._slot_id == 119)
				{
					this.HideOtherGamePlayer();
				}
			}
		}
		// UseMainGameMask is true unless a subclass overrides it. The path starts from the generic
		// or animation-slot mask, then slot-specific ids overwrite it. The last check swaps in
		// obj_empty for seven slots, so they get no mask content from here.
		if (this.UseMainGameMask(slotID))
		{
			string text = "_prefab/sm2/inGame/main_game_mask";
			if (this._isAnimationSlot)
			{
				text = "_prefab/sm2/inGame/main_game_mask2";
			}
			if (slotID == 82 || slotID == 84)
			{
				text = "_prefab/sm2/inGame/main_game_mask3";
			}
			else if (slotID == 89)
			{
				text = "_prefab/sp/inGame/mask/main_game_mask_WE";
			}
			else if (slotID == 102)
			{
				text = "_prefab/sp/inGame/mask/main_game_mask_cabaretgirl";
			}
			else if (slotID == 117)
			{
				text = "_prefab/sp/inGame/mask/main_game_mask_angelheart";
			}
			else if (slotID == 94)
			{
				text = "_prefab/sp/inGame/mask/main_game_mask_LXmas";
			}
			else if (slotID == 88)
			{
				text = "_prefab/sm2/inGame/main_rouletteclassic_mask";
			}
			else if (slotID == 91 || slotID == 100)
			{
				text = "_prefab/sm2/inGame/main_game_mask4";
			}
			else if (slotID == 98)
			{
				text = "_prefab/sm2/inGame/main_game_mask_kingarthur";
			}
			else if (slotID == 104)
			{
				text = "_prefab/sm2/inGame/main_game_mask_frankenstein";
			}
			else if (slotID == 109)
			{
				text = "_prefab/sm2/inGame/main_game_mask_chilli";
			}
			if (slotID == 92 || slotID == 101 || slotID == 108 || slotID == 111)
			{
				text = "_prefab/sm2/inGame/obj_empty";
				// Clears the background sprite handles for these slots; loadPatchData fills them
				// from the background asset and the change*BG methods read them.
				this._spookynight_bg = default(cs_slot_main.spookynightbg);
			}
			else if (slotID == 107 || slotID == 115 || slotID == 119)
			{
				text = "_prefab/sm2/inGame/obj_empty";
			}
			// Setting transform.parent keeps the world pose, so the local position and scale are
			// copied from the prefab afterwards to match its authored layout.
			GameObject gameObject2 = ResourcesBundleLoader.Load(text) as GameObject;
			GameObject gameObject3 = UnityEngine.Object.Instantiate<GameObject>(gameObject2);
			gameObject3.transform.parent = gameObject.transform;
			gameObject3.transform.localPosition = gameObject2.transform.localPosition;
			gameObject3.transform.localScale = gameObject2.transform.localScale;
			// Game 13 hides the left and right mask parts; game 17 and slots 91 and 100 hide all
			// four sides.
			if (this._game_id == 13)
			{
				gameObject3.transform.Find("left").gameObject.SetActive(false);
				gameObject3.transform.Find("right").gameObject.SetActive(false);
			}
			if (this._game_id == 17 || slotID == 91 || slotID == 100)
			{
				gameObject3.transform.Find("left").gameObject.SetActive(false);
				gameObject3.transform.Find("right").gameObject.SetActive(false);
				gameObject3.transform.Find("top").gameObject.SetActive(false);
				gameObject3.transform.Find("below").gameObject.SetActive(false);
			}
			// If the mask prefab carries OtherPlayerMasks, that child is kept so
			// ShowOtherGamePlayer and HideOtherGamePlayer can toggle it.
			if (gameObject3.transform.Find("OtherPlayerMasks"))
			{
				this.OtherPlayerMasks = gameObject3.transform.Find("OtherPlayerMasks").gameObject;
			}
		}
		// The resource-based other-player mask is applied only for slots not listed by
		// BundleOtherMask; those slots get the bundle's othermask asset in loadPatchData instead.
		if (this._isShowOtherPlayer && !this.BundleOtherMask(slotID))
		{
			string text2 = "_prefab/sm2/inGame/other_game_mask";
			if (slotID == 89)
			{
				text2 = "_prefab/sp/inGame/mask/other_game_mask";
			}
			else if (slotID == 94)
			{
				text2 = "_prefab/sp/inGame/mask/other_game_mask_LXmas";
			}
			else if (slotID == 88)
			{
				text2 = "_prefab/sm2/inGame/other_rouletteclassic_mask";
			}
			if (slotID == 92 || slotID == 101 || slotID == 108 || slotID == 106 || slotID == 111)
			{
				text2 = "_prefab/sm2/inGame/obj_empty";
			}
			GameObject gameObject4 = ResourcesBundleLoader.Load(text2) as GameObject;
			this.ApplyOtherMask(gameObject4);
		}
		// The side light exists only when UseSideLight is true; every later call on _light is
		// guarded by the same check.
		if (this.UseSideLight())
		{
			this._light = new cs_slot_light(gameObject, this._game_id);
		}
		// _slot_game is a public field. When it is left unset, the five roots are found by the
		// names slot_game_0 to slot_game_4, and a missing name leaves a null entry.
		if (this._slot_game == null)
		{
			this._slot_game = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				this._slot_game[i] = GameObject.Find(string.Format("slot_game_{0}", i));
			}
		}
		// Five is fixed throughout: seats, managers, display roots and the seat loops all assume
		// it.
		if (this._slot_game.Length != 5)
		{
			Debug.LogError("座位與物件數量不符合");
			return;
		}
		this._cs_slot_manager = new cs_slot_manager[5];
		// The machine prefab is chosen by game id 10, 13, 17 or 24 first. Other games pick by slot
		// id, with panel_slot_kind_0 as the default.
		string text3;
		if (this._game_id == 10)
		{
			if (slotID != 89)
			{
				if (slotID != 102)
				{
					if (slotID != 117)
					{
						text3 = "_prefab/sm2/inGame/panel_slot_kind_2";
					}
					else
					{
						text3 = "_prefab/sp/inGame/kind/panel_slot_kind_angelheart";
					}
				}
				else
				{
					text3 = "_prefab/sp/inGame/kind/panel_slot_kind_cabaretgirl";
				}
			}
			else
			{
				text3 = "_prefab/sp/inGame/kind/panel_slot_kind_wyverneyes";
			}
		}
		else if (this._game_id == 13)
		{
			text3 = "_prefab/sm2/inGame/panel_slot_kind_paylinemag";
		}
		else if (this._game_id == 17)
		{
			text3 = "_prefab/sm2/inGame/panel_slot_kind_diamondstardust";
		}
		else if (this._game_id == 24)
		{
			text3 = "_prefab/sp/inGame/kind/panel_slot_kind_candyplanet";
		}
		else
		{
			switch (slotID)
			{
			case 71:
				text3 = "_prefab/sm2/inGame/panel_slot_kind_italian";
				break;
			case 79:
				text3 = "_prefab/sm2/inGame/panel_slot_kind_medusa";
				break;
			case 82:
				text3 = "_prefab/sm2/inGame/panel_slot_kind_poseidon";
				break;
			case 84:
				text3 = "_prefab/sm2/inGame/panel_slot_kind_fortune";
				break;
			case 88:
				text3 = "_prefab/sm2/inGame/panel_slot_kind_4";
				break;
			case 90:
				text3 = "_prefab/sp/inGame/kind/panel_slot_kind_huga";
				break;
			case 91:
				text3 = "_prefab/sm2/inGame/panel_slot_kind_beergirl";
				break;
			case 92:
			case 108:
				text3 = "_prefab/sp/inGame/kind/panel_slot_kind_spookynight";
				break;
			case 93:
				text3 = "_prefab/sm2/inGame/panel_slot_kind_phoenix";
				break;
			case 94:
				text3 = "_prefab/sp/inGame/kind/panel_slot_kind_luckyXmas";
				break;
			case 98:
				text3 = "_prefab/sp/inGame/kind/panel_slot_kind_kingarthur";
				break;
			case 100:
				text3 = "_prefab/sp/inGame/kind/panel_slot_kind_richdiva";
				break;
			case 101:
				text3 = "_prefab/sp/inGame/kind/panel_slot_kind_sanguoheroes";
				break;
			case 104:
				text3 = "_prefab/sp/inGame/kind/panel_slot_kind_frankenstein";
				break;
			case 106:
				text3 = "_prefab/sp/inGame/panel_slot_kind_santagift";
				break;
			case 107:
				text3 = "_prefab/sm2/inGame/panel_slot_kind_rising_treasure";
				break;
			case 109:
				text3 = "_prefab/sp/inGame/kind/panel_slot_kind_chilli";
				break;
			case 111:
				text3 = "_prefab/sp/inGame/kind/panel_slot_kind_ragnarok";
				break;
			case 119:
				text3 = "_prefab/sp/inGame/kind/panel_slot_kind_luckybuddha";
				break;
			default:
				text3 = "_prefab/sm2/inGame/panel_slot_kind_0";
				break;
			}
		}
		// Computed once and bound into all five managers; see GetLinePrefabName for the per-slot
		// choice.
		string linePrefabName = this.GetLinePrefabName(slotID, max_bet_line);
		GameObject gameObject5 = (GameObject)ResourcesBundleLoader.Load(text3);
		// num is the next free other-player root and other-menu slot. It starts at 1 because root
		// 0 is kept for the player's own seat.
		int num = 1;
		// Each seat gets its own machine instance. With others shown and SeatID 2, seats 0, 1, 3
		// and 4 go to roots 1, 2, 3 and 4 and to menu slots 0, 1, 2 and 3, while seat 2 goes to
		// root 0. With others hidden, other seats' instances are not parented to any root.
		for (int j = 0; j < 5; j++)
		{
			GameObject gameObject6 = UnityEngine.Object.Instantiate<GameObject>(gameObject5);
			if (j == this._playerSelfData.SeatID)
			{
				gameObject6.transform.parent = this._slot_game[0].transform;
				if (GameConfig.DEBUG)
				{
					Debug.Log("Seat id/Mang id : " + j + "/" + 0);
				}
			}
			else if (this._isShowOtherPlayer)
			{
				// Per-slot scale and position of the other-player roots. For slot 91 the y of root
				// num is 240 - (num - 1) * 170, so roots 1 to 4 stand at 240, 70, -100 and -270.
				if (slotID != 79)
				{
					if (slotID == 71 || slotID == 93)
					{
						this._slot_game[num].transform.localScale = new Vector3(0.165f, 0.14f, 0.165f);
					}
					else if (slotID == 89)
					{
						this._slot_game[num].transform.localScale = new Vector3(0.18f, 0.18f, 0.18f);
					}
					else if (slotID == 91)
					{
						this._slot_game[num].transform.localPosition = new Vector3(530f, (float)(240 - (num - 1) * 170), 0f);
					}
					else if (slotID == 94)
					{
						this._slot_game[num].transform.localScale = new Vector3(0.195f, 0.2f, 0.2f);
					}
					else if (slotID == 98 || slotID == 109)
					{
						GameObject gameObject7 = this._slot_game[num];
						gameObject7.transform.localPosition = new Vector3(533f, (float)(231 - (num - 1) * 170), -16f);
						gameObject7.transform.localScale = new Vector3(0.19f, 0.19f, 0.19f);
					}
					else if (slotID == 100)
					{
						GameObject gameObject8 = this._slot_game[num];
						gameObject8.transform.localPosition = new Vector3(532f, (float)(240 - (num - 1) * 170), 0f);
						gameObject8.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
					}
					else if (slotID == 102 || slotID == 117)
					{
						this._slot_game[num].transform.localScale = new Vector3(0.18f, 0.18f, 0.18f);
						this._slot_game[num].transform.localPosition = new Vector3(562f, (float)(228 - (num - 1) * 170), 0f);
					}
				}
				else
				{
					this._slot_game[num].transform.localScale = new Vector3(0.18f, 0.165f, 0.175f);
				}
				gameObject6.transform.parent = this._slot_game[num].transform;
				if (GameConfig.DEBUG)
				{
					Debug.Log("Seat id/Mang id : " + j + "/" + num);
				}
				// The binding call differs by slot id. In every case the menu slot is num - 1, so
				// the four other seats fill menu slots 0 to 3 in seat order.
				if (slotID == 94 || slotID == 100 || slotID == 102 || slotID == 107 || slotID == 109 || slotID == 117 || slotID == 119)
				{
					this._cs_ngui_slot_other_menu.bindFromSeatIDAndReplace(j, num - 1);
				}
				else if (slotID == 106)
				{
					this._cs_ngui_slot_other_menu.bindFromSeatIDCustomMachineJpOnly(j, num - 1);
				}
				else
				{
					this._cs_ngui_slot_other_menu.bindFromSeatID(j, num - 1);
				}
				num++;
			}
			// Sets the new instance's local transform. Slots 71 and 93 stack other seats at z =
			// seat * 5, so seat 3 gives 15. Some slots zero the scale of other seats when others
			// are hidden. Otherwise the prefab's own scale and position are used.
			if ((slotID == 71 || slotID == 93) && j != this._playerSelfData.SeatID)
			{
				gameObject6.transform.localScale = gameObject5.transform.localScale;
				gameObject6.transform.localPosition = new Vector3(0f, 0f, (float)j * 5f);
			}
			else if ((slotID == 91 || slotID == 98 || slotID == 100 || slotID == 109) && j != this._playerSelfData.SeatID && !this._isShowOtherPlayer)
			{
				gameObject6.transform.localScale = Vector3.zero;
				gameObject6.transform.localPosition = new Vector3(0f, 0f, (float)j * 5f);
			}
			else if (slotID == 94 && j == this._playerSelfData.SeatID)
			{
				// Slot 94 lowers its own machine 40 units and resets root 0 to the origin.
				gameObject6.transform.localPosition = new Vector3(0f, -40f, 0f);
				this._slot_game[0].transform.localPosition = new Vector3(0f, 0f, 0f);
			}
			else if ((slotID == 102 || slotID == 117) && j == this._playerSelfData.SeatID)
			{
				this._slot_game[0].transform.localPosition = new Vector3(0f, 0f, 0f);
			}
			else if (slotID == 104 && j != this._playerSelfData.SeatID && !this._isShowOtherPlayer)
			{
				gameObject6.transform.localScale = Vector3.zero;
			}
			else
			{
				gameObject6.transform.localScale = gameObject5.transform.localScale;
				gameObject6.transform.localPosition = gameObject5.transform.localPosition;
			}
			// Managers are indexed by seat j, so they line up with the seat ids used by
			// setSpinInfo and initDisplayInfo. The machine config is set before LoadPatchData and
			// before the line and prize bindings.
			this._cs_slot_manager[j] = gameObject6.GetComponent<cs_slot_manager>();
			this._cs_slot_manager[j].MachineConfig = this._machineConfig;
			this._cs_slot_manager[j].LoadPatchData();
			this._cs_slot_manager[j].bindLineLayer(linePrefabName);
			this._cs_slot_manager[j].bindSlotPrizeManager();
			this._cs_slot_manager[j].seatID = j;
		}
		// Create returns the panel, which is shown straight away.
		this._cs_ngui_top_bar = new PanelTopBarControl();
		this._cs_ngui_top_bar.Create().Show(null);
		if (!this._isShowDefaultBg)
		{
			// Without the default background, the top bar's InGameMask is collapsed to zero scale.
			this._cs_ngui_top_bar.UIObj.BindGameObject("InGameMask").transform.localScale = Vector3.zero;
		}
		this._cs_ngui_side_bar = new cs_ngui_side_bar(true);
		this._cs_ngui_side_bar.create(DefNguiNameID.SIDE_BAR, true);
		// The side bar content is handed to getSideBarMng.
		cs_main.getInstance.getSideBarMng.setSideBarContent(this._cs_ngui_side_bar);
		this._cs_ngui_login_type = new cs_ngui_login_type(true);
		this._cs_ngui_login_type.create(DefNguiNameID.LOGIN_TYPE, true);
		this._cs_ngui_phone_login = new cs_ngui_phone_login(true);
		this._cs_ngui_phone_login.create(DefNguiNameID.PHONE_LOGIN, true);
		// Login results from the phone login panel are forwarded to cs_main.HandleBind.
		this._cs_ngui_phone_login.LoginEvent += cs_main.getInstance.HandleBind;
		this._cs_ngui_rename = new cs_ngui_rename();
		this._cs_ngui_rename.create(DefNguiNameID.RENAME, false);
		this._cs_ngui_InAppPurchase = new cs_ngui_InAppPurchase();
		this._cs_ngui_InAppPurchase.create(DefNguiNameID.IN_APP_PURCHASE, true);
		// The boss panel reports state changes and gate closing back through SetBossState and
		// BossGateClosed.
		if (this._isBossFight)
		{
			this._cs_ngui_bossFight_inGame = new cs_ngui_bossFight_inGame(false);
			this._cs_ngui_bossFight_inGame.create(DefNguiNameID.BOSSFIGHT_INGAME, true);
			this._cs_ngui_bossFight_inGame.CbSetBossState = new Action<int, int>(this.SetBossState);
			this._cs_ngui_bossFight_inGame.CbGateClose = new Action(this.BossGateClosed);
			this._cs_bossfight_data = cs_main.getInstance.getBossFightData;
			InGameBossData inGameBossData = this._cs_bossfight_data.InGameBossData;
			// A live boss is shown only with a non-zero session id and a state above 0 other than
			// 4. Otherwise the panel is hidden but keeps its target position.
			if (inGameBossData.SessionId != 0 && inGameBossData.State > 0 && inGameBossData.State != 4)
			{
				this.SetBossState(inGameBossData.SessionId, inGameBossData.State);
				if (!this._isShowDefaultBg)
				{
					this._cs_ngui_bossFight_inGame.SetTragetPosition(new Vector3(152f, 5f, 0f));
					this._cs_ngui_bossFight_inGame.MoveUIPosition(new Vector3(152f, 5f, 0f));
				}
			}
			else
			{
				if (!this._isShowDefaultBg)
				{
					this._cs_ngui_bossFight_inGame.SetTragetPosition(new Vector3(152f, 5f, 0f));
				}
				this.HideBoss();
			}
		}
		// The unions-battle panel is built only when getCsAM returns a manager.
		if (this._isUnionsBattle)
		{
			cs_g_assetbundle_manager csAM = cs_main.getInstance.getCsAM;
			if (csAM != null)
			{
				this._cs_ngui_unionsbattle_inGame = new cs_ngui_unionsbattle_inGame(slotID, this._game_id, false);
				this._cs_ngui_unionsbattle_inGame.create(DefNguiNameID.UNIONSBATTLE_INGAME, true);
				// Slot 115 hides the other players while the unions-battle panel is open and shows
				// them again when its gate closes. Slot 119 only hides them.
				if (slotID == 115)
				{
					this.HideOtherGamePlayer();
					this._cs_ngui_unionsbattle_inGame.CbGateClose = new Action(this.ShowOtherGamePlayer);
				}
				if (this._slot_id == 119)
				{
					this.HideOtherGamePlayer();
				}
			}
			if (!this._isShowDefaultBg)
			{
				this._cs_ngui_unionsbattle_inGame.CheckOpenUIPosition = new Vector3(152f, 0f, 0f);
			}
		}
		this._cs_ngui_gamble = new cs_ngui_gamble();
		this._cs_ngui_gamble.create(DefNguiNameID.GAMBLE, true);
		this._cs_ngui_club = new cs_ngui_club();
		this._cs_ngui_club.create(DefNguiNameID.CLUB, true);
		// Game 17 uses the diamondstardust menu for bet, total and win values and hides the
		// regular slot menu.
		if (this._game_id == 17)
		{
			this._cs_ngui_diamondstardust_menu = new cs_ngui_diamondstardust_menu();
			this._cs_ngui_diamondstardust_menu.create(DefNguiNameID.NINESQUARE_MENU, true);
			this._cs_ngui_slot_menu.visible = false;
		}
		// Four plate slots. loadPatchData fills each with a clone of the plate asset, and the loop
		// below hangs them under prize3 to prize6.
		this._plat_for_prize = new GameObject[4];
		this.loadPatchData();
		string prizePrefabName = this.GetPrizePrefabName(slotID);
		GameObject gameObject9 = ResourcesBundleLoader.Load(prizePrefabName) as GameObject;
		GameObject gameObject10 = UnityEngine.Object.Instantiate<GameObject>(gameObject9);
		gameObject10.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject10.transform.localPosition = new Vector3(0f, 0f, 0f);
		gameObject10.transform.name = "prize_generic_object";
		// k runs 3 to 6, so prize3/ani gets plate 0 and prize6/ani gets plate 3. Each clone is
		// reset to zero local position and rotation and unit scale under its anchor.
		for (int k = 3; k < 7; k++)
		{
			GameObject gameObject11 = gameObject10.transform.Find("prize" + k.ToString()).gameObject;
			GameObject gameObject12 = gameObject11.transform.Find("ani").gameObject;
			this._plat_for_prize[k - 3].transform.parent = gameObject12.transform;
			this._plat_for_prize[k - 3].transform.localPosition = Vector3.zero;
			this._plat_for_prize[k - 3].transform.localEulerAngles = Vector3.zero;
			this._plat_for_prize[k - 3].transform.localScale = Vector3.one;
		}
		// Registers this object as objProcNow on getPM.
		cs_main.getInstance.getPM.objProcNow = this;
		// AwakeEndOtherSet is an empty hook for subclasses, called once all shared setup is done.
		this.AwakeEndOtherSet();
	}

	/// <summary>
	/// Virtual so a subclass can supply its own game control; Awake, loadPatchData and the
	/// reconnect coroutine all go through it.
	/// </summary>
	protected virtual cs_game_control getGameControl()
	{
		return cs_main.getInstance.getCsGc;
	}

	/// <summary>
	/// Virtual source of the machine config read at the start of Awake.
	/// </summary>
	protected virtual cs_slots_machine_config getMachinConfig()
	{
		return cs_main.getInstance.getCsGc.getMachineConfig;
	}

	/// <summary>
	/// Subclasses can replace the other-players menu type. It must still set
	/// _cs_ngui_slot_other_menu, which Awake and the seat loop use right after this call.
	/// </summary>
	protected virtual void CreateOtherMenu()
	{
		this._cs_ngui_slot_other_menu = new cs_ngui_slot_other_menu();
		this._cs_ngui_slot_other_menu.create(DefNguiNameID.SLOT_OTHER_MENU, true);
	}

	protected virtual void AwakeEndOtherSet()
	{
	}

	/// <summary>
	/// Runs after Awake. It sets the starting line count and bet, fills the menu numbers, resets
	/// auto spin, announces the seats and may schedule the reconnect restore.
	/// </summary>
	protected override void V_Start()
	{
		int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		int slotID = cs_xml_data.getInstance.getSlotID(betID);
		this._playerSelfData.canGetDayReward = false;
		cs_main instance = cs_main.getInstance;
		instance.getCsAudioM.playBGMusic(3);
		instance.getCsAudioM.closeBGMusicVol(false);
		// Game 24 is played on one line. max_bet_line is forced to 1 before the line count is
		// taken from it, so its totals reduce to bet * coins.
		if (this._game_id == 24)
		{
			this._machineConfig.max_bet_line = 1;
		}
		this._current_line_num = this._machineConfig.max_bet_line;
		this._cs_ngui_slot_menu.setLineNum(this._current_line_num);
		if (this.UseSideLight())
		{
			this._light.SetLightNum(this._current_line_num);
		}
		// The suggested bet index depends on money and line count; see getSuggestBet.
		this._current_bet_index = this.getSuggestBet();
		// With an item card equipped, its bet_max from the xml overrides the suggestion when it
		// matches a bet_buffer entry. A bet_max of 0, or no matching entry, keeps the suggested
		// index. If the card id is not in itemCardListData, xml id 0 is looked up.
		if (cs_player_self_data.getInstance.itemCardID != 0u)
		{
			List<cs_item_card_data> itemCardListData = cs_main.getInstance.itemCardListData;
			int num = 0;
			int num2 = 0;
			for (int i = 0; i < itemCardListData.Count; i++)
			{
				if ((long)itemCardListData[i].ID == (long)((ulong)cs_player_self_data.getInstance.itemCardID))
				{
					num = itemCardListData[i].xmlID;
				}
			}
			num2 = cs_xml_data.getInstance.getItemCardData(num).bet_max;
			if (num2 != 0)
			{
				for (int j = 0; j < this._machineConfig.bet_buffer.Length; j++)
				{
					if ((long)this._machineConfig.bet_buffer[j] == (long)num2)
					{
						this._current_bet_index = j;
					}
				}
			}
		}
		// Game 17 shows bet and total in its own menu. Other games use the slot menu, whose bet
		// text may carry a suffix from GetBetStringSuffix.
		if (this._game_id != 17)
		{
			this._cs_ngui_slot_menu.setBetNum((int)this._machineConfig.bet_buffer[this._current_bet_index], this.GetBetStringSuffix(this._current_line_num));
		}
		else
		{
			this._cs_ngui_diamondstardust_menu.setBetNum((int)this._machineConfig.bet_buffer[this._current_bet_index]);
		}
		if (this._game_id != 17)
		{
			// The total stake shown is bet * lines * coins. For example, a bet of 500 on 25 lines
			// with the coin count of 1 shows 12,500; game 24 leaves the line factor out.
			int num3 = 0;
			if (this._game_id == 24)
			{
				num3 = (int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_coin_num;
			}
			else
			{
				num3 = (int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num;
			}
			this._cs_ngui_slot_menu.setTotalNum(num3);
		}
		else
		{
			this._cs_ngui_diamondstardust_menu.setTotalNum((int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num);
		}
		// Auto spin always starts off on entering the scene; the reconnect restore may switch it
		// back on a frame later.
		instance.getCsGc.isAutoSpin = false;
		instance.getCsGc.AutoSpinSwitch = false;
		this.initGameControlAutoSpin();
		this._cs_ngui_slot_menu.initAutoSpinCount(false);
		// Fast spin is switched on for the menus after the first frame ends; see FastSpinOn.
		base.StartCoroutine(this.FastSpinOn());
		// Action 9 is sent to the server for every slot except 104.
		if (slotID != 104)
		{
			cs_net_sender_slots.getInstance.sendAction(9, 0, 0);
		}
		// Walks the five seats. The seat holding the player's net id sends level and money
		// notifications. Every other occupied seat, meaning a non-zero net id with a known seat,
		// is announced to InGameTableSubject with its net id and seat.
		for (int k = 0; k < 5; k++)
		{
			uint num4 = this._game_control.getNetIdFromSeatId[k];
			if (num4 == this._playerSelfData.net_id)
			{
				ArrayList arrayList = new ArrayList();
				arrayList.Add(this._playerSelfData.net_id);
				arrayList.Add(this._playerSelfData.full_show_info.main_level);
				arrayList.Add(0);
				ArrayList args = arrayList;
				PlayInfoSubject.Instance.SubjectNotify(1000, args);
				arrayList = new ArrayList();
				arrayList.Add(this._playerSelfData.net_id);
				arrayList.Add(this._playerSelfData.full_show_info.money);
				ArrayList args2 = arrayList;
				PlayInfoSubject.Instance.SubjectNotify(1001, args2);
				// Game 17 shows all prize lines on the player's seat at start.
				if (this._game_id == 17)
				{
					int seatIdFromNetId = this._game_control.getSeatIdFromNetId(num4);
					this.showAllPrizelLine(seatIdFromNetId);
				}
			}
			else if (num4 != 0u)
			{
				int seatIdFromNetId2 = this._game_control.getSeatIdFromNetId(num4);
				if (seatIdFromNetId2 != -1)
				{
					ArrayList arrayList = new ArrayList();
					arrayList.Add(num4);
					arrayList.Add(seatIdFromNetId2);
					ArrayList args3 = arrayList;
					InGameTableSubject.Instance.SubjectNotify(1000, args3);
				}
			}
		}
		// A saved lastGameID of 3 or 13 with the same bet id is restored one frame later by
		// tryBackToReConnectData. Any other enabled reconnect state is discarded.
		cs_reconnect_data reConnectData = cs_main.getInstance.getReConnectData;
		if (reConnectData != null && reConnectData.isEnableReConnect)
		{
			if ((reConnectData.lastGameID == 3 || reConnectData.lastGameID == 13) && reConnectData.lastBetID == (long)((ulong)this._playerSelfData.table_Info.getBetID()))
			{
				base.StartCoroutine(this.tryBackToReConnectData(reConnectData, slotID));
			}
			else
			{
				reConnectData.DisableReConnect();
			}
		}
	}

	/// <summary>
	/// Tear-down mirrors Awake. The player stands up and each panel Awake or loadPatchData created
	/// is destroyed, optional ones behind the same checks used to create them. Win sounds are
	/// stopped, tweens are killed and the singleton is cleared.
	/// </summary>
	protected override void V_Destroy()
	{
		this._game_control.selfStandUp();
		if (this._cs_ngui_slot_overall != null)
		{
			this._cs_ngui_slot_overall.destroy();
		}
		this._cs_ngui_slot_menu.destroy();
		if (this._isShowOtherPlayer)
		{
			this._cs_ngui_slot_other_menu.destroy();
		}
		this._cs_ngui_top_bar.Destroy();
		this._cs_ngui_side_bar.destroy();
		this._cs_ngui_rename.destroy();
		this._cs_ngui_InAppPurchase.destroy();
		this._cs_ngui_gamble.destroy();
		if (this._cs_ngui_paytable != null)
		{
			this._cs_ngui_paytable.destroy();
		}
		if (this._isTournament)
		{
			this._cs_ngui_tournament_inGame.destroy();
		}
		this._cs_ngui_news.Destroy();
		this._cs_ngui_club.destroy();
		this._cs_ngui_login_type.destroy();
		this._cs_ngui_phone_login.destroy();
		if (this._cs_ngui_diamondstardust_menu != null)
		{
			this._cs_ngui_diamondstardust_menu.destroy();
		}
		if (this._isBossFight && this._cs_ngui_bossFight_inGame != null)
		{
			// Boss in-game data is cleared only when a boss panel exists.
			this._cs_bossfight_data.ClearInGameData();
			this._cs_ngui_bossFight_inGame.destroy();
		}
		if (this._isUnionsBattle)
		{
			this._cs_ngui_unionsbattle_inGame.destroy();
		}
		cs_main.getInstance.getCsMM.checkClearMessage();
		cs_main.getInstance.getCsAudioM.unloadPatchData();
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
		cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
		cs_main.getInstance.getCsAudioM.stopEffectSound("effect_free_spin_end");
		// Pausing and then killing HOTween stops every running tween, including those started by
		// SetVisibleOtherSystemOnScene.
		HOTween.Pause();
		HOTween.Kill();
		cs_main.getInstance.getActivityMng.DestoryActivityUI();
		cs_slot_main._instance = null;
		if (GameConfig.DEBUG)
		{
			Debug.Log("in game was destroyed");
		}
	}

	/// <summary>
	/// Each frame this may start the test coroutine, advances the gamble panel's state, and ticks
	/// the tournament, club and boss panels.
	/// </summary>
	private void Update()
	{
		// testOtherFlag is cleared at the start of testOther and set again at its end, so at most
		// one run is active at a time.
		if (this.testOtherFlag && !this._full)
		{
			base.StartCoroutine("testOther");
		}
		// Gamble states 2 and 3 re-enable its buttons, with 3 also clearing the selection, and
		// return it to state 1. States 4 and 5 wait for the exit transition.
		switch (this._cs_ngui_gamble.state)
		{
		case 2:
			this._cs_ngui_gamble.setButtonState(true);
			this._cs_ngui_gamble.state = 1;
			break;
		case 3:
			this._cs_ngui_gamble.setButtonState(true);
			this._cs_ngui_gamble.setSelectButton(false);
			this._cs_ngui_gamble.state = 1;
			break;
		case 4:
		case 5:
			if (GameConfig.DEBUG)
			{
				Debug.Log("過場動畫離開進度 : " + this._cs_ngui_gamble.GetTweenFactor());
			}
			// States 4 and 5 run a two-phase exit. At tween factor 1 the Out transition starts.
			// When the factor reaches 0 the panel is reset and hidden, the music is restored, and
			// the gamble bank becomes the win shown.
			if (this._cs_ngui_gamble.GetTweenFactor() == 0f)
			{
				this._cs_ngui_gamble.Reset();
				this._cs_ngui_gamble.state = 1;
				this._cs_ngui_gamble.visible = false;
				cs_main.getInstance.getCsAudioM.playBGMusic(3);
				cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
				cs_game_control csGc = cs_main.getInstance.getCsGc;
				// Games 10 and 17 also write the bank into the game control's total win for the
				// player's seat.
				if (this._game_id == 10)
				{
					if (csGc != null)
					{
						csGc.getResultTotalWin[this._playerSelfData.SeatID] = this._cs_ngui_gamble.Bank;
					}
				}
				if (this._game_id == 17)
				{
					if (csGc != null)
					{
						csGc.getResultTotalWin[this._playerSelfData.SeatID] = this._cs_ngui_gamble.Bank;
					}
				}
				if (this._game_id != 17)
				{
					this._cs_ngui_slot_menu.setWinNum(this._cs_ngui_gamble.Bank, true);
				}
				else
				{
					this._cs_ngui_diamondstardust_menu.setWinNum(this._cs_ngui_gamble.Bank, true);
				}
				// GameStateSubject event 1000 is sent with no arguments once the gamble has ended.
				GameStateSubject.Instance.SubjectNotify(1000, null);
			}
			else if (this._cs_ngui_gamble.GetTweenFactor() == 1.0)
			{
				this._cs_ngui_gamble.Transitions("Out");
				if (GameConfig.DEBUG)
				{
					Debug.Log("過場動畫離開 : 啟動");
				}
			}
			break;
		}
		// Per-frame ticks for optional panels. The tournament panel exists whenever _isTournament
		// is true, and the others are null-checked.
		if (this._isTournament)
		{
			this._cs_ngui_tournament_inGame.timeUpdate();
		}
		if (this._cs_ngui_club != null)
		{
			this._cs_ngui_club.Update();
		}
		if (this._cs_ngui_bossFight_inGame != null)
		{
			this._cs_ngui_bossFight_inGame.Update();
		}
	}

	/// <summary>
	/// Fixed-step work. Both the auto spin delay and the gamble animation sequence count physics
	/// steps, not seconds.
	/// </summary>
	private void FixedUpdate()
	{
		cs_main.getInstance.getActivityMng.FixedUpdate();
		// While isAutoSpin is set, AutoSpinTimer counts fixed steps. When it reaches
		// AutoSpinDelayFrame (say 30), the flag is cleared and exactly one spin is sent with the
		// current fast-spin setting.
		if (this._game_control.isAutoSpin)
		{
			this._game_control.AutoSpinTimer++;
			if (this._game_control.AutoSpinTimer >= this._game_control.AutoSpinDelayFrame)
			{
				this._game_control.isAutoSpin = false;
				this.onSpin(true, this._game_control.isFastSpin);
			}
		}
		// Each gamble animation state waits a fixed number of steps (25, 40 or 80), then calls its
		// next action and resets frame to 0. At Unity's default 0.02 s fixed step, 25 steps is 0.5
		// s and 80 is 1.6 s. States 6 and 7 both end in setState.
		switch (this._cs_ngui_gamble.anim_state)
		{
		case 1:
			if (this._cs_ngui_gamble.frame < 25)
			{
				this._cs_ngui_gamble.frame++;
				if (this._cs_ngui_gamble.frame >= 25)
				{
					this._cs_ngui_gamble.actionProcessTwo();
					this._cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 2:
			if (this._cs_ngui_gamble.frame < 25)
			{
				this._cs_ngui_gamble.frame++;
				if (this._cs_ngui_gamble.frame >= 25)
				{
					this._cs_ngui_gamble.actionProcessThree();
					this._cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 3:
			if (this._cs_ngui_gamble.frame < 40)
			{
				this._cs_ngui_gamble.frame++;
				if (this._cs_ngui_gamble.frame >= 40)
				{
					this._cs_ngui_gamble.actionProcessFour();
					this._cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 4:
			if (this._cs_ngui_gamble.frame < 40)
			{
				this._cs_ngui_gamble.frame++;
				if (this._cs_ngui_gamble.frame >= 40)
				{
					this._cs_ngui_gamble.actionProcessFive();
					this._cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 5:
			if (this._cs_ngui_gamble.frame < 40)
			{
				this._cs_ngui_gamble.frame++;
				if (this._cs_ngui_gamble.frame >= 40)
				{
					this._cs_ngui_gamble.actionProcessSuccess();
					this._cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 6:
			if (this._cs_ngui_gamble.frame < 25)
			{
				this._cs_ngui_gamble.frame++;
				if (this._cs_ngui_gamble.frame >= 25)
				{
					this._cs_ngui_gamble.setState();
					this._cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 7:
			if (this._cs_ngui_gamble.frame < 80)
			{
				this._cs_ngui_gamble.frame++;
				if (this._cs_ngui_gamble.frame >= 80)
				{
					this._cs_ngui_gamble.setState();
					this._cs_ngui_gamble.frame = 0;
				}
			}
			break;
		case 8:
			if (this._cs_ngui_gamble.frame < 40)
			{
				this._cs_ngui_gamble.frame++;
				if (this._cs_ngui_gamble.frame >= 40)
				{
					this._cs_ngui_gamble.actionProcessFailuer();
					this._cs_ngui_gamble.frame = 0;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Plain spin without fast spin.
	/// </summary>
	public void onSpin(bool auto)
	{
		this.onSpin(auto, false);
	}

	/// <summary>
	/// Sends the spin request with the current line count, bet_buffer[_current_bet_index] as the
	/// bet value, and the coin count.
	/// </summary>
	public void onSpin(bool auto, bool fastspin)
	{
		cs_net_sender_slots.getInstance.sendSpin(this._current_line_num, (int)this._machineConfig.bet_buffer[this._current_bet_index], this._current_coin_num, auto, fastspin);
	}

	/// <summary>
	/// Steps the line count up by one and wraps to 1 past the maximum; with max_bet_line 25, 25
	/// goes to 1. It then refreshes the bet lights, menu, side light and total.
	/// </summary>
	public void upLineNumber()
	{
		int seatID = this._playerSelfData.SeatID;
		// A seat id outside 0 to 4 leaves everything unchanged; the other line and bet setters use
		// the same guard.
		if (seatID < 0 || seatID >= 5)
		{
			return;
		}
		this._cs_slot_manager[seatID].initSlotState();
		this._current_line_num++;
		if (this._current_line_num > this._machineConfig.max_bet_line)
		{
			this._current_line_num = 1;
		}
		this._cs_slot_manager[seatID].setBetLight(this._current_line_num, false);
		this._cs_ngui_slot_menu.setLineNum(this._current_line_num);
		if (this.UseSideLight())
		{
			this._light.SetLightNum(this._current_line_num);
		}
		if (this._game_id != 17)
		{
			this._cs_ngui_slot_menu.setTotalNum((int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num);
		}
		else
		{
			this._cs_ngui_diamondstardust_menu.setTotalNum((int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num);
		}
	}

	/// <summary>
	/// Sets the line count to targetLine, clamped down to max_bet_line. setBetLight gets true only
	/// when the target was in range and false when it was clamped. For game 17 only the
	/// diamondstardust total is refreshed; the slot menu line text and side light stay as they
	/// were.
	/// </summary>
	public void goLineNumber(int targetLine)
	{
		int betID = (int)this._playerSelfData.table_Info.getBetID();
		int slotID = cs_xml_data.getInstance.getSlotID(betID);
		int seatID = this._playerSelfData.SeatID;
		if (seatID < 0 || seatID >= 5)
		{
			return;
		}
		this._cs_slot_manager[seatID].initSlotState();
		this._current_line_num = targetLine;
		if (this._current_line_num > this._machineConfig.max_bet_line)
		{
			this._current_line_num = this._machineConfig.max_bet_line;
			this._cs_slot_manager[seatID].setBetLight(this._current_line_num, false);
		}
		else
		{
			this._cs_slot_manager[seatID].setBetLight(this._current_line_num, true);
		}
		if (this._game_id != 17)
		{
			this._cs_ngui_slot_menu.setLineNum(this._current_line_num);
			if (this.UseSideLight())
			{
				this._light.SetLightNum(this._current_line_num);
			}
			this._cs_ngui_slot_menu.setTotalNum((int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num);
		}
		else
		{
			this._cs_ngui_diamondstardust_menu.setTotalNum((int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num);
		}
	}

	/// <summary>
	/// Jumps straight to max_bet_line and refreshes the same displays as upLineNumber.
	/// </summary>
	public void maxLineNumber()
	{
		int seatID = this._playerSelfData.SeatID;
		if (seatID < 0 || seatID >= 5)
		{
			return;
		}
		this._cs_slot_manager[seatID].initSlotState();
		this._current_line_num = this._machineConfig.max_bet_line;
		this._cs_slot_manager[seatID].setBetLight(this._current_line_num, false);
		this._cs_ngui_slot_menu.setLineNum(this._current_line_num);
		if (this.UseSideLight())
		{
			this._light.SetLightNum(this._current_line_num);
		}
		if (this._game_id != 17)
		{
			this._cs_ngui_slot_menu.setTotalNum((int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num);
		}
		else
		{
			this._cs_ngui_diamondstardust_menu.setTotalNum((int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num);
		}
	}

	/// <summary>
	/// Moves to the next bet index. Past the end of bet_buffer, or on a bet isBetUsable rejects, it
	/// wraps to 0. With bets [100, 200, 500, 1000] and only up to 500 usable, pressing from 500
	/// returns to 100.
	/// </summary>
	public void upBetNumber()
	{
		int seatID = this._playerSelfData.SeatID;
		if (seatID < 0 || seatID >= 5)
		{
			return;
		}
		this._cs_slot_manager[seatID].initSlotState();
		this._current_bet_index++;
		if (GameConfig.DEBUG)
		{
			Debug.Log(this._current_bet_index);
		}
		if (this._current_bet_index >= this._machineConfig.bet_buffer.Length || !this.isBetUsable(this._machineConfig.bet_buffer[this._current_bet_index], (int)this._playerSelfData.full_show_info.main_level, this._playerSelfData.vip_level, true))
		{
			this._current_bet_index = 0;
		}
		if (this._game_id != 17)
		{
			this._cs_ngui_slot_menu.setBetNum((int)this._machineConfig.bet_buffer[this._current_bet_index], this.GetBetStringSuffix(this._current_line_num));
		}
		else
		{
			this._cs_ngui_diamondstardust_menu.setBetNum((int)this._machineConfig.bet_buffer[this._current_bet_index]);
		}
		if (this._game_id != 17)
		{
			this._cs_ngui_slot_menu.setTotalNum((int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num);
		}
		else
		{
			this._cs_ngui_diamondstardust_menu.setTotalNum((int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num);
		}
	}

	/// <summary>
	/// tryBackToReConnectData uses this to restore a saved bet index. A lower target is taken as
	/// is. A higher one is approached one step at a time; the walk stops at the last buffer entry
	/// or, on an unusable bet, backs down to the nearest usable one. With bets [100, 200, 500,
	/// 1000], up to 500 usable, current 0 and target 3: 1 and 2 pass, 3 fails, so it backs to 2 and
	/// stops.
	/// </summary>
	public void goBetNumber(int targetBet)
	{
		int seatID = this._playerSelfData.SeatID;
		if (seatID < 0 || seatID >= 5)
		{
			return;
		}
		this._cs_slot_manager[seatID].initSlotState();
		if (targetBet < this._current_bet_index)
		{
			this._current_bet_index = targetBet;
		}
		else
		{
			bool flag = false;
			while (this._current_bet_index < targetBet)
			{
				this._current_bet_index++;
				if (this._current_bet_index >= this._machineConfig.bet_buffer.Length)
				{
					this._current_bet_index = this._machineConfig.bet_buffer.Length - 1;
					flag = true;
				}
				while (!this.isBetUsable(this._machineConfig.bet_buffer[this._current_bet_index], (int)this._playerSelfData.full_show_info.main_level, this._playerSelfData.vip_level, true))
				{
					this._current_bet_index--;
					flag = true;
				}
				if (flag)
				{
					break;
				}
			}
		}
		if (this._game_id != 17)
		{
			this._cs_ngui_slot_menu.setBetNum((int)this._machineConfig.bet_buffer[this._current_bet_index], this.GetBetStringSuffix(this._current_line_num));
		}
		else
		{
			this._cs_ngui_diamondstardust_menu.setBetNum((int)this._machineConfig.bet_buffer[this._current_bet_index]);
		}
		if (this._game_id != 17)
		{
			this._cs_ngui_slot_menu.setTotalNum((int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num);
		}
		else
		{
			this._cs_ngui_diamondstardust_menu.setTotalNum((int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num);
		}
	}

	/// <summary>
	/// Steps the bet down. Below 0 it wraps by scanning down from the end for the highest usable
	/// entry, for at most 100 steps and never below index 0. With four bets where index 3 is
	/// unusable and index 2 is usable, 0 goes to 2. If the final index is still unusable, it falls
	/// back to 0.
	/// </summary>
	public void downBetNumber()
	{
		int seatID = this._playerSelfData.SeatID;
		if (seatID < 0 || seatID >= 5)
		{
			return;
		}
		this._cs_slot_manager[seatID].initSlotState();
		this._current_bet_index--;
		if (GameConfig.DEBUG)
		{
			Debug.Log(this._current_bet_index);
		}
		if (this._current_bet_index < 0)
		{
			this._current_bet_index = this._machineConfig.bet_buffer.Length - 1;
			int num = 100;
			while (num > 0 && this._current_bet_index > 0)
			{
				num--;
				if (this.isBetUsable(this._machineConfig.bet_buffer[this._current_bet_index], (int)this._playerSelfData.full_show_info.main_level, this._playerSelfData.vip_level, true))
				{
					break;
				}
				this._current_bet_index--;
			}
		}
		if (!this.isBetUsable(this._machineConfig.bet_buffer[this._current_bet_index], (int)this._playerSelfData.full_show_info.main_level, this._playerSelfData.vip_level, true))
		{
			this._current_bet_index = 0;
		}
		if (this._game_id != 17)
		{
			this._cs_ngui_slot_menu.setBetNum((int)this._machineConfig.bet_buffer[this._current_bet_index], this.GetBetStringSuffix(this._current_line_num));
		}
		else
		{
			this._cs_ngui_diamondstardust_menu.setBetNum((int)this._machineConfig.bet_buffer[this._current_bet_index]);
		}
		if (this._game_id != 17)
		{
			this._cs_ngui_slot_menu.setTotalNum((int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num);
		}
		else
		{
			this._cs_ngui_diamondstardust_menu.setTotalNum((int)this._machineConfig.bet_buffer[this._current_bet_index] * this._current_line_num * this._current_coin_num);
		}
	}

	/// <summary>
	/// Decides whether a bet value may be chosen. A bet missing from _betSettingDatas is refused,
	/// and a bet at or below getBuyPlayBet is always allowed. Otherwise condition 1 needs the
	/// player level or the VIP level to reach the setting, and condition 2 needs both. Any other
	/// condition is refused with an error log.
	/// </summary>
	private bool isBetUsable(uint bet_value, int main_level, int vip_lv, bool isSafeBettingCheck = true)
	{
		cs_bet_setting_data_xml betsData = this.getBetsData(bet_value);
		if (betsData == null)
		{
			return false;
		}
		if (cs_xml_data.getInstance.getBuyPlayBet() >= bet_value)
		{
			return true;
		}
		int condition = betsData.condition;
		if (condition == 1)
		{
			if (main_level >= betsData.lv || vip_lv >= betsData.vip_lv)
			{
				// Once the level check passes, bets under 200000 are allowed outright. Larger ones
				// must also pass checkSafeBettingStandard when isSafeBettingCheck is true, and
				// every caller here passes true.
				return !isSafeBettingCheck || bet_value < 200000u || this.checkSafeBettingStandard(bet_value);
			}
		}
		else
		{
			if (condition != 2)
			{
				Debug.LogError("BetSettingDatas there is no such open condition");
				return false;
			}
			if (main_level >= betsData.lv && vip_lv >= betsData.vip_lv)
			{
				return !isSafeBettingCheck || bet_value < 200000u || this.checkSafeBettingStandard(bet_value);
			}
		}
		return false;
	}

	/// <summary>
	/// Returns null, with an error log, for a bet value that has no setting row.
	/// </summary>
	private cs_bet_setting_data_xml getBetsData(uint targetBetValue)
	{
		if (this._betSettingDatas.ContainsKey(targetBetValue))
		{
			return this._betSettingDatas[targetBetValue];
		}
		Debug.LogError("_betSettingDatas do not have this bet: " + targetBetValue);
		return null;
	}

	/// <summary>
	/// Requires money for at least 20 full-line spins at this bet. With max_bet_line 25 and a bet
	/// of 200000 one spin costs 5,000,000, so 90,000,000 money gives 18 and the bet is refused. A
	/// refusal also queues a message.
	/// </summary>
	protected virtual bool checkSafeBettingStandard(uint bet_value)
	{
		int num = this._machineConfig.max_bet_line * (int)bet_value;
		int num2 = (int)(this._playerSelfData.full_show_info.money / num);
		if (num2 < 20)
		{
			// Message arguments are 0, 2031, true, and an array holding the threshold 20 and the
			// refused bet.
			ArrayList arrayList = new ArrayList();
			arrayList.Add(0);
			arrayList.Add(2031);
			arrayList.Add(true);
			Array args = new object[]
			{
				20,
				bet_value
			};
			arrayList.Add(args);
			cs_main.getInstance.getCsMM.addMessage(1, arrayList, MsgUniqueType.TOURNAMENT, null);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Drives fake spins on the managers at seats 1 to 4 with fixed delays of 1, 0.8, 1 and 1.2 s.
	/// It then waits 6 s before a new run is allowed; Update starts it by name.
	/// </summary>
	private IEnumerator testOther()
	{
		this.testOtherFlag = false;
		yield return new WaitForSeconds(1f);
		this.testOtherRun(this._cs_slot_manager[1]);
		yield return new WaitForSeconds(0.8f);
		this.testOtherRun(this._cs_slot_manager[2]);
		yield return new WaitForSeconds(1f);
		this.testOtherRun(this._cs_slot_manager[3]);
		yield return new WaitForSeconds(1.2f);
		this.testOtherRun(this._cs_slot_manager[4]);
		yield return new WaitForSeconds(6f);
		this.testOtherFlag = true;
		yield break;
	}

	/// <summary>
	/// Random.Range(0, 3) with ints returns 0, 1 or 2, so one of the three fixed argument sets is
	/// passed to runSlot.
	/// </summary>
	private void testOtherRun(UniversalSlotManager script)
	{
		int num = UnityEngine.Random.Range(0, 3);
		switch (num)
		{
		case 0:
			script.runSlot(new int[]
			{
				9,
				1,
				2,
				3,
				10,
				5,
				6,
				7,
				11,
				10,
				12,
				11,
				9,
				1,
				2
			}, new int[]
			{
				2,
				3
			}, new int[][]
			{
				new int[]
				{
					2,
					5
				},
				new int[]
				{
					0,
					4,
					8,
					10,
					12
				}
			});
			break;
		case 1:
			script.runSlot(new int[]
			{
				1,
				2,
				11,
				3,
				11,
				4,
				11,
				5,
				6,
				7,
				11,
				8,
				10,
				9,
				11
			}, new int[]
			{
				4
			}, new int[][]
			{
				new int[]
				{
					2,
					4,
					6,
					10,
					14
				}
			});
			break;
		case 2:
			script.runSlot(new int[]
			{
				1,
				12,
				2,
				12,
				10,
				12,
				12,
				7,
				12,
				12,
				12,
				12,
				9,
				12,
				2
			}, new int[]
			{
				5,
				6
			}, new int[][]
			{
				new int[]
				{
					1,
					3,
					6,
					9,
					13
				},
				new int[]
				{
					1,
					5,
					8,
					11,
					13
				}
			});
			break;
		}
	}

	/// <summary>
	/// Attaches the bundle assets for the current slot. All of it happens only when getCsAM returns
	/// a manager; otherwise nothing is built, including the _plat_for_prize clones that Awake needs
	/// next. Assets that allow it come from Resources when WYSIWYG_SLOT_ID is non-zero, and fall
	/// back to the bundle when that load returns null.
	/// </summary>
	protected virtual void loadPatchData()
	{
		int betID = (int)cs_player_self_data.getInstance.table_Info.getBetID();
		int slotID = cs_xml_data.getInstance.getSlotID(betID);
		cs_g_assetbundle_manager csAM = cs_main.getInstance.getCsAM;
		if (csAM != null)
		{
			GameObject gameObject = this._main.transform.Find("main_object").gameObject;
			GameObject gameObject2;
			if (GameConfig.WYSIWYG_SLOT_ID != 0)
			{
				gameObject2 = this.GetPlateGameObject("background");
			}
			else
			{
				gameObject2 = csAM.GameBundle.GetGameObject(SlotRequest.Key.background.ToString());
			}
			if (gameObject2 == null)
			{
				gameObject2 = csAM.GameBundle.GetGameObject(SlotRequest.Key.background.ToString());
			}
			// The background is placed under main_object and handed to the player's own seat
			// manager as Background.
			GameObject gameObject3 = UnityEngine.Object.Instantiate<GameObject>(gameObject2);
			gameObject3.transform.parent = gameObject.transform;
			gameObject3.transform.localScale = gameObject2.transform.localScale;
			gameObject3.transform.localPosition = gameObject2.transform.localPosition;
			this._cs_slot_manager[this._playerSelfData.SeatID].Background = gameObject3;
			// Slot 88 copies the background's material onto the main and other-player meshes; see
			// setMaterial.
			if (slotID == 88)
			{
				this.setMaterial(gameObject, this._other_game, gameObject3);
			}
			// Slots 92 and 108 bind four frame sprites from the background. Slots 101 and 111 bind
			// the same four plus the frames, base map and mask used by changeSanguoHerosBG and
			// changeRagnarokBG. These child paths must exist in the background asset, or Find
			// returns null and GetComponent throws.
			if (slotID == 92 || slotID == 108)
			{
				this._spookynight_bg._middle_bg = gameObject3.transform.Find("bg").GetComponent<IconSprite>();
				this._spookynight_bg._top_bg = gameObject3.transform.Find("main_spookynight_mask/up_mask_1").GetComponent<IconSprite>();
				this._spookynight_bg._top_bg_2 = gameObject3.transform.Find("main_spookynight_mask/up_mask_2").GetComponent<IconSprite>();
				this._spookynight_bg._other_bg = gameObject3.transform.Find("other_game_mask_usp").GetComponent<IconSprite>();
			}
			if (slotID == 101 || slotID == 111)
			{
				this._spookynight_bg._middle_bg = gameObject3.transform.Find("bg").GetComponent<IconSprite>();
				this._spookynight_bg._top_bg = gameObject3.transform.Find("main_spookynight_mask/up_mask_1").GetComponent<IconSprite>();
				this._spookynight_bg._top_bg_2 = gameObject3.transform.Find("main_spookynight_mask/up_mask_2").GetComponent<IconSprite>();
				this._spookynight_bg._other_bg = gameObject3.transform.Find("other_game_mask_usp").GetComponent<IconSprite>();
				this._spookynight_bg._up_frame = gameObject3.transform.Find("main_spookynight_mask/sanguoheroes_main_1").GetComponent<SpriteRenderer>();
				this._spookynight_bg._down_frame = gameObject3.transform.Find("main_spookynight_mask/sanguoheroes_main_2").GetComponent<SpriteRenderer>();
				this._spookynight_bg._bg = gameObject3.transform.Find("sanguoheroes_basemap_1").gameObject;
				this._spookynight_bg._mask = gameObject3.transform.Find("mask").gameObject;
			}
			// Slot 91 looks for each slot_game_N under the main root, then under the other root,
			// and copies the background material onto its meshes; see setBeerGirlMatrtial for the
			// exclusions.
			if (slotID == 91)
			{
				for (int i = 0; i < 5; i++)
				{
					string text = string.Format("slot_game_{0}", i);
					if (this._main.transform.Find(text) != null)
					{
						gameObject = this._main.transform.Find(text).gameObject;
						this.setBeerGirlMatrtial(gameObject, gameObject3);
					}
					else if (this._other_game.transform.Find(text) != null)
					{
						gameObject = this._other_game.transform.Find(text).gameObject;
						this.setBeerGirlMatrtial(gameObject, gameObject3);
					}
				}
			}
			else if (slotID == 98)
			{
				// Slot 98 puts a fresh background copy into background_in on each other seat's
				// kingarthur manager that has one.
				for (int j = 1; j < 5; j++)
				{
					string text2 = string.Format("slot_game_{0}", j);
					Transform transform = this._other_game.transform.Find(text2);
					if (transform != null)
					{
						cs_slot_manager_kingarthur componentInChildren = transform.GetComponentInChildren<cs_slot_manager_kingarthur>();
						if (componentInChildren != null)
						{
							Transform transform2 = componentInChildren.transform.Find("background_in");
							if (!(transform2 == null))
							{
								GameObject gameObject4 = UnityEngine.Object.Instantiate<GameObject>(gameObject2);
								gameObject4.transform.parent = transform2;
								gameObject4.transform.localScale = Vector3.one;
								gameObject4.transform.localPosition = Vector3.zero;
							}
						}
					}
				}
			}
			else if (slotID == 109)
			{
				// For slot 109, root 0 lives under the main root and roots 1 to 4 under the other
				// root, matching where Awake parented the machines. Each chilli manager gets a
				// copy of bg_inside under plate_combination, and root 0 also gets a doorObj copy.
				// Other roots are first rescaled to 0.2 by 0.25.
				for (int k = 0; k < 5; k++)
				{
					string text3 = string.Format("slot_game_{0}", k);
					Transform transform3 = null;
					if (k == 0)
					{
						transform3 = this._main.transform.Find(text3);
						if (transform3 == null)
						{
							continue;
						}
					}
					else
					{
						transform3 = this._other_game.transform.Find(text3);
						if (transform3 == null)
						{
							continue;
						}
						transform3.localScale = new Vector3(0.2f, 0.25f, transform3.localScale.z);
					}
					cs_slot_manager_chilli componentInChildren2 = transform3.GetComponentInChildren<cs_slot_manager_chilli>();
					if (componentInChildren2 != null)
					{
						Transform transform4 = componentInChildren2.transform.Find("plate_combination");
						if (transform4 != null)
						{
							Transform transform5 = gameObject3.transform.Find("bg_inside");
							if (transform5 != null)
							{
								Transform transform6 = UnityEngine.Object.Instantiate<Transform>(transform5, transform4);
								transform6.localScale = Vector3.one;
								transform6.localPosition = new Vector3(1f, -86f, 15f);
								transform6.gameObject.SetActive(true);
								if (k == 0)
								{
									Transform transform7 = gameObject3.transform.Find("doorObj");
									if (transform7 == null)
									{
										continue;
									}
									Transform transform8 = UnityEngine.Object.Instantiate<Transform>(transform7, componentInChildren2.transform);
									transform8.name = "doorObj";
									transform8.localScale = Vector3.one;
									transform8.localPosition = new Vector3(0f, -77f, -55f);
								}
							}
						}
					}
				}
			}
			else if (slotID == 115)
			{
				// When others are shown, slot 115 gives every other seat's manager the fever asset
				// as background.
				for (int l = 0; l < 5; l++)
				{
					if (l != this._playerSelfData.SeatID && this._isShowOtherPlayer)
					{
						this._cs_slot_manager[l].setBackground(csAM.GameBundle.GetGameObject(SlotRequest.Key.fever.ToString()));
					}
				}
			}
			// The side bar panel asset is optional and is added only when the bundle has it.
			GameObject gameObject5 = csAM.GameBundle.GetGameObject(SlotRequest.Key.panelslotsidebar.ToString());
			if (gameObject5 != null)
			{
				GameObject gameObject6 = UnityEngine.Object.Instantiate<GameObject>(gameObject5);
				gameObject6.transform.parent = gameObject.transform;
				gameObject6.transform.localScale = gameObject5.transform.localScale;
				gameObject6.transform.localPosition = gameObject5.transform.localPosition;
			}
			GameObject gameObject7;
			if (GameConfig.WYSIWYG_SLOT_ID != 0)
			{
				gameObject7 = this.GetPlateGameObject("plate");
			}
			else
			{
				gameObject7 = csAM.GameBundle.GetGameObject(SlotRequest.Key.plate.ToString());
			}
			if (gameObject7 == null)
			{
				gameObject7 = csAM.GameBundle.GetGameObject(SlotRequest.Key.plate.ToString());
			}
			cs_game_control gameControl = this.getGameControl();
			// Each seat's plate is built from the plate asset and the game control's start layout
			// and start result for that seat. With others hidden, only the player's seat is built.
			// Slot 82 also sets the fever background on each built seat.
			if (this._isShowOtherPlayer)
			{
				for (int m = 0; m < this._slot_game.Length; m++)
				{
					this._cs_slot_manager[m].initPlate(gameObject7, gameControl.getStartLayout[m]);
					this._cs_slot_manager[m].ProcessShowType(gameControl.getStartResultData[m], true);
					if (slotID == 82)
					{
						this._cs_slot_manager[m].setBackground(csAM.GameBundle.GetGameObject(SlotRequest.Key.fever.ToString()));
					}
				}
			}
			else
			{
				int seatID = this._playerSelfData.SeatID;
				this._cs_slot_manager[seatID].initPlate(gameObject7, gameControl.getStartLayout[seatID]);
				this._cs_slot_manager[seatID].ProcessShowType(gameControl.getStartResultData[seatID], true);
				if (slotID == 82)
				{
					this._cs_slot_manager[seatID].setBackground(csAM.GameBundle.GetGameObject(SlotRequest.Key.fever.ToString()));
				}
			}
			// Makes the four plate clones that Awake attaches to the prize anchors.
			for (int n = 0; n < this._plat_for_prize.Length; n++)
			{
				this._plat_for_prize[n] = UnityEngine.Object.Instantiate<GameObject>(gameObject7);
			}
			GameObject gameObject8;
			if (GameConfig.WYSIWYG_SLOT_ID != 0)
			{
				gameObject8 = this.GetPlateGameObject("prize");
			}
			else
			{
				gameObject8 = csAM.GameBundle.GetGameObject(SlotRequest.Key.prize.ToString());
			}
			if (gameObject8 == null)
			{
				gameObject8 = csAM.GameBundle.GetGameObject(SlotRequest.Key.prize.ToString());
			}
			// The prize asset is instantiated at the scene root under the name prize_object.
			GameObject gameObject9 = UnityEngine.Object.Instantiate<GameObject>(gameObject8);
			gameObject9.transform.localScale = new Vector3(1f, 1f, 1f);
			gameObject9.transform.localPosition = new Vector3(0f, 0f, 0f);
			gameObject9.transform.name = "prize_object";
			// The paytable asset is the atlas source for SetSprite below and for the paytable
			// content callback. Its instance is parented beside the main root and kept inactive.
			GameObject gameObject10 = csAM.GameBundle.GetGameObject(SlotRequest.Key.paytable.ToString());
			if (gameObject10 != null)
			{
				gameObject10 = UnityEngine.Object.Instantiate<GameObject>(gameObject10);
				gameObject10.transform.parent = this._main.transform.parent.transform;
				gameObject10.SetActive(false);
				// Slot 79 wires the win score multiplier to the menu and sets its localized
				// medusa_win sprite.
				if (slotID == 79)
				{
					Transform transform9 = gameObject10.transform.Find("winScoreMultiplier");
					if (transform9 != null)
					{
						this._cs_ngui_slot_menu.addMedusaScoreMulti(transform9.gameObject, gameObject10);
						GameObject gameObject11 = transform9.Find("medusa_x2").gameObject;
						this.SetSprite(gameObject11, gameObject10, "medusa_win", UIBasicSprite.Type.Simple, true);
						gameObject11.SetActive(true);
						transform9.Find("win_score").GetComponent<UISprite>().enabled = true;
						transform9.Find("score").GetComponent<UILabel>().enabled = true;
					}
				}
				// Free-spin slots give each other seat's menu entry the game sprite from the
				// paytable atlas.
				if (this._isFreeSpinGameSlot)
				{
					UIAtlas component = gameObject10.GetComponent<UIAtlas>();
					for (int num = 0; num < this._slot_game.Length; num++)
					{
						if (num != this._playerSelfData.SeatID)
						{
							if (this._cs_ngui_slot_other_menu != null)
							{
								this._cs_ngui_slot_other_menu.setFreeSpinGameSprite(num, component, "game");
							}
						}
					}
				}
			}
			// _bonusGame is never left null. Without a bundle asset an empty GameObject takes its
			// place, so ShowBonusGame and ShowSlot can always toggle it. It starts inactive beside
			// the main root.
			GameObject bonusGamePrefab = csAM.GameBundle.GetGameObject(SlotRequest.Key.bonusGame.ToString());
			if (bonusGamePrefab != null)
			{
				this._bonusGame = UnityEngine.Object.Instantiate<GameObject>(bonusGamePrefab);
			}
			if (this._bonusGame == null)
			{
				this._bonusGame = new GameObject("bonusGame");
			}
			this._bonusGame.transform.parent = this._main.transform.parent.transform;
			this._bonusGame.SetActive(false);
			// When the bonus game has a cs_BonusGameBase, its OnShowSlot is wired to ShowSlot.
			cs_BonusGameBase component2 = this._bonusGame.GetComponent<cs_BonusGameBase>();
			if (component2 != null)
			{
				component2.OnShowSlot = new cs_BonusGameBase.ShowSlot(this.ShowSlot);
			}
			// The free spin game is optional and stays null without the asset; StartFreeSpinGame
			// and StartFreeSpinWheel use it.
			GameObject gameObject12 = csAM.GameBundle.GetGameObject(SlotRequest.Key.freeSpinGame.ToString());
			if (gameObject12 != null)
			{
				this._freeSpinGame = UnityEngine.Object.Instantiate<GameObject>(gameObject12);
				this._freeSpinGame.transform.parent = this._main.transform.parent.transform;
				this._freeSpinGame.SetActive(false);
				Transform transform10 = this._freeSpinGame.transform.Find("freeSpinMultiplier");
				if (transform10 != null)
				{
					// Each multiplier child gets the localized sprite free_rotation_<child name>,
					// so child names must match atlas entries. A miss leaves the child unchanged.
					for (int num2 = 0; num2 < transform10.childCount; num2++)
					{
						GameObject gameObject13 = transform10.GetChild(num2).gameObject;
						this.SetSprite(gameObject13, gameObject10, string.Format("free_rotation_{0}", gameObject13.name), UIBasicSprite.Type.Simple, true);
					}
					this._cs_ngui_slot_menu.addFreeSpinMulti(transform10.gameObject);
				}
				// The win score multiplier gets the <str_game_theme>_win_text sprite and its score
				// parts are enabled. The whole branch is then moved to layer 30 by
				// setSM2ToNguiLayer.
				transform10 = this._freeSpinGame.transform.Find("winScoreMultiplier");
				if (transform10 != null)
				{
					this._cs_ngui_slot_menu.addTotalScoreMulti(transform10.gameObject);
					GameObject gameObject14 = transform10.Find("text").gameObject;
					this.SetSprite(gameObject14, gameObject10, this._machineConfig.str_game_theme + "_win_text", UIBasicSprite.Type.Simple, true);
					gameObject14.SetActive(true);
					transform10.Find("win_score").GetComponent<UISprite>().enabled = true;
					transform10.Find("score").GetComponent<UILabel>().enabled = true;
					Transform transform11 = transform10.Find("win_score_bg");
					if (transform11 != null)
					{
						transform11.GetComponent<UISprite>().enabled = true;
					}
					this.setSM2ToNguiLayer(transform10.gameObject);
				}
			}
			// Change-show slots bind a vip animation manager on the player's seat. They then pass
			// the animation_other child of one vipAnim instance to the menu entry of each other
			// seat. Game 13 binds the manager and instantiates vipAnim from the bundle without
			// that per-seat binding.
			if (this._isChangeShowSlot)
			{
				int seatID2 = this._playerSelfData.SeatID;
				this._cs_slot_manager[seatID2].bindSlotVipAnimManager();
				GameObject gameObject15;
				if (GameConfig.WYSIWYG_SLOT_ID != 0)
				{
					gameObject15 = this.GetPlateGameObject("vipAnim");
				}
				else
				{
					gameObject15 = csAM.GameBundle.GetGameObject(SlotRequest.Key.vipAnim.ToString());
				}
				if (gameObject15 == null)
				{
					gameObject15 = csAM.GameBundle.GetGameObject(SlotRequest.Key.vipAnim.ToString());
				}
				GameObject gameObject16 = UnityEngine.Object.Instantiate<GameObject>(gameObject15);
				gameObject16.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject16.transform.localPosition = new Vector3(0f, 0f, 0f);
				gameObject16.transform.name = "vipAnim_object";
				for (int num3 = 0; num3 < this._slot_game.Length; num3++)
				{
					if (num3 != this._playerSelfData.SeatID)
					{
						GameObject gameObject17 = null;
						gameObject17 = gameObject16.transform.Find("BaseGameObject/animation_other").gameObject;
						if (this._cs_ngui_slot_other_menu != null)
						{
							this._cs_ngui_slot_other_menu.bindVipAnimObj(num3, gameObject17, slotID);
						}
					}
				}
			}
			else if (this._game_id == 13)
			{
				int seatID3 = this._playerSelfData.SeatID;
				this._cs_slot_manager[seatID3].bindSlotVipAnimManager();
				GameObject gameObject18 = UnityEngine.Object.Instantiate<GameObject>(csAM.GameBundle.GetGameObject(SlotRequest.Key.vipAnim.ToString()));
				gameObject18.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject18.transform.localPosition = new Vector3(0f, 0f, 0f);
				gameObject18.transform.name = "vipAnim_object";
			}
			// Animation slots with others shown add a slot animation bound to the player's
			// manager. They move the other-player area to y -1000 and switch the other menu to its
			// alternate mode.
			if (this._isShowOtherPlayer && this._isAnimationSlot)
			{
				this._slot_anim = UnityEngine.Object.Instantiate<GameObject>(cs_main.getInstance.getCsAM.GameBundle.GetGameObject(SlotRequest.Key.slotAnim.ToString()));
				int seatID4 = this._playerSelfData.SeatID;
				this._cs_slot_manager[seatID4].bindSlotAnimationManager(this._slot_anim);
				this._slot_anim.transform.parent = gameObject.transform;
				this._slot_anim.transform.localScale = Vector3.one;
				this._slot_anim.transform.localPosition = Vector3.zero;
				this._slot_anim.transform.name = "slotAnim_object";
				this._other_game.transform.localPosition = new Vector3(0f, -1000f, 0f);
				this._cs_ngui_slot_other_menu.changeMode(true);
			}
			// Sound patch data for this slot comes from the bundle's patch_music asset.
			cs_main.getInstance.getCsAudioM.loadPatchData(csAM.GameBundle.GetGameObject(SlotRequest.Key.patch_music.ToString()));
			// Non-simple paytables are created here by slot id; each case pairs a prefab name with
			// a content builder. Unlisted slots use the scatter-rule builder if they are free-spin
			// slots and the normal one otherwise. Simple paytables are created on first use in
			// showPaytable.
			if (!GMethod.IsSimplePaytable(slotID))
			{
				paytableCallback paytableCallback_;
				switch (slotID)
				{
				case 74:
					this._cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_no_bonus", true);
					paytableCallback_ = new paytableCallback(this._cs_ngui_paytable.createContentNormal);
					break;
				case 78:
					this._cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_match4", true);
					paytableCallback_ = new paytableCallback(this._cs_ngui_paytable.creatMatch4Content);
					break;
				case 80:
					this._cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_ScatterRule3", true);
					paytableCallback_ = new paytableCallback(this._cs_ngui_paytable.creatSlotScatterContent2);
					break;
				case 84:
				case 98:
					this._cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_ScatterRule4", true);
					paytableCallback_ = new paytableCallback(this._cs_ngui_paytable.creatSlotScatterContent3);
					break;
				case 79:
				case 82:
					this._cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_medusa", true);
					paytableCallback_ = new paytableCallback(this._cs_ngui_paytable.creatContentMedusa);
					break;
				case 71:
					this._cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_italian", true);
					paytableCallback_ = new paytableCallback(this._cs_ngui_paytable.creatItalianContent);
					break;
				case 93:
					this._cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_phoenix", true);
					paytableCallback_ = new paytableCallback(this._cs_ngui_paytable.creatItalianContent);
					break;
				case 89:
				case 102:
				case 117:
					this._cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_wyverneyes", true);
					paytableCallback_ = new paytableCallback(this._cs_ngui_paytable.creatWyverneyes);
					break;
				case 92:
				case 108:
					this._cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_spookynight", true);
					paytableCallback_ = new paytableCallback(this._cs_ngui_paytable.createSpookyNight);
					break;
				case 101:
				case 111:
					this._cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_sanguoheroes", true);
					paytableCallback_ = new paytableCallback(this._cs_ngui_paytable.createSanguoHeroes);
					break;
				case 119:
					this._cs_ngui_paytable = new cs_ngui_paytable("panel_slot_luckybuddha", true);
					paytableCallback_ = new paytableCallback(this._cs_ngui_paytable.createLuckyBuddHa);
					break;
				default:
					if (this._isFreeSpinGameSlot)
					{
						this._cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable_ScatterRule2", true);
						paytableCallback_ = new paytableCallback(this._cs_ngui_paytable.creatSlotScatterContent);
					}
					else
					{
						this._cs_ngui_paytable = new cs_ngui_paytable("panel_slot_paytable", true);
						paytableCallback_ = new paytableCallback(this._cs_ngui_paytable.createContentNormal);
					}
					break;
				}
				// The panel is created before its content callback runs with the slot id, the
				// plate asset and the paytable instance.
				this._cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
				paytableCallback_(slotID, gameObject7, gameObject10);
			}
			// Only slot 104 needs its own prize_other_effect instance by default; see
			// IsNeedPrizeGenericBySelf.
			if (this.IsNeedPrizeGenericBySelf(slotID))
			{
				GameObject gameObject19;
				if (GameConfig.WYSIWYG_SLOT_ID != 0)
				{
					gameObject19 = this.GetPlateGameObject("prize_other_effect");
				}
				else
				{
					gameObject19 = csAM.GameBundle.GetGameObject(SlotRequest.Key.prize_other_effect.ToString());
				}
				if (gameObject19 == null)
				{
					gameObject19 = csAM.GameBundle.GetGameObject(SlotRequest.Key.prize_other_effect.ToString());
				}
				GameObject gameObject20 = UnityEngine.Object.Instantiate<GameObject>(gameObject19);
				gameObject20.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject20.transform.localPosition = new Vector3(0f, 0f, 0f);
				gameObject20.transform.name = "prize_other_effect";
			}
			// The bundle's other-player mask is applied when present, except for slot 115 with
			// others hidden.
			GameObject gameObject21 = csAM.GameBundle.GetGameObject(SlotRequest.Key.othermask.ToString());
			if (gameObject21 != null)
			{
				bool flag = true;
				if (!this._isShowOtherPlayer && slotID == 115)
				{
					flag = false;
				}
				if (flag)
				{
					this.ApplyOtherMask(gameObject21);
				}
			}
			// _feverObject keeps the bundle asset itself, not an instance.
			this._feverObject = csAM.GameBundle.GetGameObject(SlotRequest.Key.fever.ToString());
			// Skins are registered with the message manager before clearBuffer, and every bundle
			// lookup in this method comes before that call.
			cs_g_message_manager.AddSkin(csAM.GameBundle);
			csAM.clearBuffer();
		}
	}

	protected virtual void LoadPrize()
	{
	}

	/// <summary>
	/// Points target's UISprite at spriteName in atlasObj's UIAtlas. With localized true, the name
	/// gets a language suffix from DefMultiLang.FILE_NAME. If that entry is missing, Simplified and
	/// Chinese fall back to the Chinese suffix and every other language to English. A null atlas
	/// object, a missing UIAtlas or a missing entry leaves target untouched.
	/// </summary>
	public void SetSprite(GameObject target, GameObject atlasObj, string spriteName, UIBasicSprite.Type spriteType, bool localized)
	{
		if (atlasObj == null)
		{
			return;
		}
		UIAtlas component = atlasObj.GetComponent<UIAtlas>();
		if (component == null)
		{
			return;
		}
		UISpriteData uispriteData;
		if (localized)
		{
			string localizedSpriteName = spriteName + "_" + DefMultiLang.FILE_NAME[Localization.language];
			uispriteData = component.spriteList.Find((UISpriteData d) => d.name == localizedSpriteName);
			if (uispriteData == null)
			{
				if (Localization.language == "Simplified" || Localization.language == "Chinese")
				{
					localizedSpriteName = spriteName + "_" + DefMultiLang.FILE_NAME["Chinese"];
				}
				else
				{
					localizedSpriteName = spriteName + "_" + DefMultiLang.FILE_NAME["English"];
				}
				uispriteData = component.spriteList.Find((UISpriteData d) => d.name == localizedSpriteName);
			}
			spriteName = localizedSpriteName;
		}
		else
		{
			uispriteData = component.spriteList.Find((UISpriteData d) => d.name == spriteName);
		}
		if (uispriteData == null)
		{
			return;
		}
		// The sprite is resized to the atlas entry's own width and height, and its fill settings
		// are reset to full.
		UISprite component2 = target.GetComponent<UISprite>();
		if (!string.IsNullOrEmpty(spriteName))
		{
			component2.spriteName = spriteName;
		}
		component2.atlas = component;
		component2.type = spriteType;
		component2.centerType = UIBasicSprite.AdvancedType.Sliced;
		component2.fillAmount = 1f;
		component2.fillDirection = UIBasicSprite.FillDirection.Radial360;
		component2.invert = false;
		component2.width = uispriteData.width;
		component2.height = uispriteData.height;
		UnityEngine.Object.Destroy(target.GetComponent<UISprite_MultiLang>());
	}

	/// <summary>
	/// Moves the root and its active descendants to layer 30. GetComponentsInChildren without
	/// arguments skips inactive objects, so children that are inactive at call time keep their
	/// layer.
	/// </summary>
	protected void setSM2ToNguiLayer(GameObject _obj_root)
	{
		Transform[] componentsInChildren = _obj_root.GetComponentsInChildren<Transform>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].gameObject.layer = 30;
		}
	}

	/// <summary>
	/// Simple-paytable slots create the panel on first use and ask PaytableCreateSubject (event
	/// 1001) to fill it with the slot id and 3. Other slots show the panel that loadPatchData
	/// built.
	/// </summary>
	public void showPaytable()
	{
		int betID = (int)this._playerSelfData.table_Info.getBetID();
		int slotID = cs_xml_data.getInstance.getSlotID(betID);
		if (GMethod.IsSimplePaytable(slotID))
		{
			if (this._cs_ngui_paytable == null)
			{
				this._cs_ngui_paytable = new cs_ngui_paytable("panel_paytable", true);
				this._cs_ngui_paytable.create(DefNguiNameID.PAYTABLE, true);
			}
			ArrayList arrayList = new ArrayList();
			arrayList.Add(slotID);
			arrayList.Add(3);
			ArrayList args = arrayList;
			PaytableCreateSubject.Instance.SubjectNotify(1001, args);
		}
		else
		{
			this._cs_ngui_paytable.visible = true;
			this._cs_ngui_paytable.showSlotDownloadInfoImage(slotID);
		}
	}

	/// <summary>
	/// Switches from reels to the bonus game. Unless the slot uses the simplified bonus, the main
	/// game, paytable, menus, hints, top bar and boss panel are hidden and the other-player area
	/// moves to y -1000. The bonus object is activated in every case.
	/// </summary>
	public void ShowBonusGame()
	{
		if (GameConfig.DEBUG)
		{
			Debug.Log("ShowBonusGame");
		}
		int betID = (int)this._playerSelfData.table_Info.getBetID();
		int slotID = cs_xml_data.getInstance.getSlotID(betID);
		if (!this._isSimplifyBonusSlot)
		{
			this._main.SetActive(false);
			if (this._cs_ngui_paytable != null)
			{
				this._cs_ngui_paytable.visible = false;
			}
			PanelPlayerInfoControl.HideUI();
			PanelRankControl.HideUI();
			this._cs_ngui_slot_menu.visible = false;
			HintManager.Switch(false);
			this._cs_ngui_news.PositionOutOfCamera();
			this._other_game.transform.localPosition = new Vector3(0f, -1000f, 0f);
			if (this._isShowOtherPlayer)
			{
				this._cs_ngui_slot_other_menu.changeMode(true);
			}
			this._cs_ngui_top_bar.HideBar();
			if (this._isBossFight)
			{
				this._cs_ngui_bossFight_inGame.IsInNoBossState = true;
				this.HideBoss();
			}
		}
		// Tournament tables switch the tournament panel only for full bonus games. Otherwise an
		// animation slot in full mode hides its slot animation by zero scale.
		if (this._isTournament)
		{
			if (!this._isSimplifyBonusSlot)
			{
				this._cs_ngui_tournament_inGame.changeMode(true);
			}
		}
		else if (this._isAnimationSlot && this._slot_anim && this._full)
		{
			this._slot_anim.transform.localScale = Vector3.zero;
		}
		if (this._isUnionsBattle && !this._isSimplifyBonusSlot)
		{
			this._cs_ngui_unionsbattle_inGame.changeMode(true);
		}
		this._bonusGame.gameObject.SetActive(true);
	}

	/// <summary>
	/// Restores the reel view after a bonus or free-spin game; cs_BonusGameBase reaches it through
	/// OnShowSlot. The other-player area is restored only when not in full mode, and the
	/// default-background and offset branches mirror Awake.
	/// </summary>
	public void ShowSlot()
	{
		this._bonusGame.SetActive(false);
		if (this._freeSpinGame != null)
		{
			this._freeSpinGame.SetActive(false);
		}
		this._main.SetActive(true);
		cs_main.getInstance.getSideBarMng.ForcedShow();
		if (this._cs_ngui_paytable != null)
		{
			this._cs_ngui_paytable.visible = false;
		}
		HintManager.Switch(true);
		this._cs_ngui_slot_menu.visible = true;
		if (!this._full)
		{
			this._cs_ngui_news.RestorePositionAndScale();
			if (this._isShowDefaultBg)
			{
				if (this._isShowOtherPlayer)
				{
					this._other_game.transform.localPosition = new Vector3(0f, 0f, 0f);
					this._cs_ngui_slot_other_menu.changeMode(false);
				}
				// Only one of the tournament, animation-slot and unions-battle restores runs, in
				// that priority.
				if (this._isTournament)
				{
					this._cs_ngui_tournament_inGame.changeMode(false);
				}
				else if (this._isAnimationSlot && this._slot_anim)
				{
					this._cs_ngui_slot_other_menu.changeMode(true);
					this._other_game.transform.localPosition = new Vector3(0f, -1000f, 0f);
					this._slot_anim.transform.localScale = Vector3.one;
					// A bonus story stored by setBonusGameInfo is played once as slot animation
					// 900 and then cleared to -1.
					if (this._current_bonus_story > 0)
					{
						int seatID = this._playerSelfData.SeatID;
						Array args = new object[]
						{
							this._current_bonus_story
						};
						this._cs_slot_manager[seatID].playSlotAnimation(900, args);
						this._current_bonus_story = -1;
					}
				}
				else if (this._isUnionsBattle)
				{
					this._cs_ngui_unionsbattle_inGame.changeMode(false);
				}
			}
			if (!this._isShowDefaultBg)
			{
				this._main.transform.Find("main_object").gameObject.transform.localPosition = new Vector3(162f, 0f, 0f);
				this._other_game.transform.localPosition = new Vector3(160f, 0f, 0f);
				if (this._cs_ngui_slot_other_menu != null)
				{
					this._cs_ngui_slot_other_menu.panelGameObj.transform.localPosition = new Vector3(155f, 3f, 0f);
				}
			}
		}
		this._cs_ngui_top_bar.ShowBar();
		// Background music id 11 plays for free-spin slots and 3 for all others.
		if (this._isFreeSpinGameSlot)
		{
			cs_main.getInstance.getCsAudioM.playBGMusic(11);
		}
		else
		{
			cs_main.getInstance.getCsAudioM.playBGMusic(3);
		}
		cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
		// The boss panel comes back, and other players are hidden again, only while the boss state
		// is above 0 and not 4.
		if (this._isBossFight)
		{
			this._cs_ngui_bossFight_inGame.IsInNoBossState = false;
			InGameBossData inGameBossData = this._cs_bossfight_data.InGameBossData;
			if (inGameBossData.State > 0 && inGameBossData.State != 4)
			{
				this.ShowBoss();
				this.HideOtherGamePlayer();
			}
		}
	}

	/// <summary>
	/// Same playback as in ShowSlot. A positive _current_bonus_story plays once and is set to -1,
	/// so a second call does nothing.
	/// </summary>
	public void PlayBonusAnimation()
	{
		if (this._current_bonus_story > 0)
		{
			int seatID = this._playerSelfData.SeatID;
			Array args = new object[]
			{
				this._current_bonus_story
			};
			this._cs_slot_manager[seatID].playSlotAnimation(900, args);
			this._current_bonus_story = -1;
		}
	}

	/// <summary>
	/// Picks the highest bet index whose value fits money / max_bet_line / 300 (at least 1) and
	/// passes isBetUsable. With 900,000 money and 30 lines the limit is 100, so in [50, 100, 200]
	/// index 1 wins if both pass. Without player info, or if none fit, it returns 0.
	/// </summary>
	private int getSuggestBet()
	{
		double num = 1.0;
		int result = 0;
		cs_player_full_show_info full_show_info = this._playerSelfData.full_show_info;
		if (full_show_info != null)
		{
			num = full_show_info.money / this._machineConfig.max_bet_line / 300.0;
			if (num <= 1.0)
			{
				num = 1.0;
			}
			for (int i = 0; i < this._machineConfig.bet_buffer.Length; i++)
			{
				if ((double)this._machineConfig.bet_buffer[i] <= num && this.isBetUsable(this._machineConfig.bet_buffer[i], (int)full_show_info.main_level, this._playerSelfData.vip_level, true))
				{
					result = i;
				}
			}
		}
		if (GameConfig.DEBUG)
		{
			Debug.Log("至少可以讓玩家玩: " + num + " / " + result);
		}
		return result;
	}

	/// <summary>
	/// After a server switch from the game, login is sent again. If the pending scene is _Lobby,
	/// loadScene is run.
	/// </summary>
	public override void onSvrConnectSuccess()
	{
		if (GameConfig.DEBUG)
		{
			Debug.Log("從遊戲聽切換server : LOGIN OK");
		}
		cs_net_sender.getInstance.sendLogin();
		if (cs_main.getInstance.getPM.next_scene.Equals("_Lobby"))
		{
			cs_main.getInstance.getPM.runScene("loadScene");
		}
	}

	/// <summary>
	/// Saves what the reconnect path needs. Games 17, 10 and 24 record their own game id and all
	/// others record 3, together with bet id and seat. Auto-spin state and the line, bet index,
	/// coin and fast-spin values are saved even when reconnect is off.
	/// </summary>
	public override void onSvrConnectClose(bool is_client_drive)
	{
		cs_reconnect_data reConnectData = cs_main.getInstance.getReConnectData;
		if (reConnectData != null && reConnectData.isEnableReConnect)
		{
			if (this._game_id == 17 || this._game_id == 10 || this._game_id == 24)
			{
				reConnectData.EnableReConnect(this._game_id, this._playerSelfData.table_Info.getBetID(), this._playerSelfData.SeatID);
			}
			else
			{
				reConnectData.EnableReConnect(3, this._playerSelfData.table_Info.getBetID(), this._playerSelfData.SeatID);
			}
		}
		reConnectData.saveReConnectAutoSpin(cs_main.getInstance.getCsGc.AutoSpinSwitch, cs_main.getInstance.getCsGc.autoSpinCount);
		reConnectData.saveSlotData(this._current_line_num, this._current_bet_index, this._current_coin_num, cs_main.getInstance.getCsGc.isFastSpin);
	}

	/// <summary>
	/// Resets a seat's machine; with others hidden, only the player's own seat is touched.
	/// </summary>
	public override void initDisplayInfo(int seat_id)
	{
		if (this._isShowOtherPlayer)
		{
			this._cs_slot_manager[seat_id].initSlotState();
		}
		else if (seat_id == this._playerSelfData.SeatID)
		{
			this._cs_slot_manager[seat_id].initSlotState();
		}
	}

	public override void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin)
	{
		this.setSpinInfo(seat_id, slots_result_data, free_spin, false);
	}

	/// <summary>
	/// Plays a result on a seat's machine: any seat when others are shown, else only the player's.
	/// For the player's own seat it then syncs the bet index, line count and menu numbers from the
	/// result. Games 10, 17 and 24 also pass combo_spin.
	/// </summary>
	public override void setSpinInfo(int seat_id, cs_slots_result_data slots_result_data, bool free_spin, bool combo_spin = false)
	{
		if (this._isShowOtherPlayer || seat_id == this._playerSelfData.SeatID)
		{
			if (this._game_id != 10 && this._game_id != 17 && this._game_id != 24)
			{
				this._cs_slot_manager[seat_id].runSlot(slots_result_data, free_spin);
			}
			else
			{
				this._cs_slot_manager[seat_id].runSlot(slots_result_data, free_spin, combo_spin);
			}
		}
		if (seat_id == this._playerSelfData.SeatID)
		{
			// The bet index becomes the last bet_buffer entry equal to play_bet; if none matches,
			// the index is kept.
			for (int i = 0; i < this._machineConfig.bet_buffer.Length; i++)
			{
				if (this._machineConfig.bet_buffer[i] == (uint)((int)slots_result_data.play_bet))
				{
					this._current_bet_index = i;
				}
			}
			if (this._game_id != 17)
			{
				this._cs_ngui_slot_menu.setBetNum((int)slots_result_data.play_bet, this.GetBetStringSuffix(this._current_line_num));
			}
			else
			{
				this._cs_ngui_diamondstardust_menu.setBetNum((int)slots_result_data.play_bet);
			}
			this._current_line_num = slots_result_data.play_line;
			this._cs_ngui_slot_menu.setLineNum(this._current_line_num);
			if (this._game_id != 17)
			{
				// The total uses the server's play_bet, play_line and play_mul, multiplied in long
				// and cast to int for the menu; for example, 1,000 * 25 * 2 = 50,000. The win
				// display is reset to 0 for the new spin.
				this._cs_ngui_slot_menu.setTotalNum((int)((long)((ulong)slots_result_data.play_bet) * (long)this._current_line_num * (long)slots_result_data.play_mul));
			}
			else
			{
				this._cs_ngui_diamondstardust_menu.setTotalNum((int)((long)((ulong)slots_result_data.play_bet) * (long)this._current_line_num * (long)slots_result_data.play_mul));
			}
			this._cs_ngui_slot_menu.setWinNum(0.0, false);
		}
	}

	/// <summary>
	/// Shows or parks the in-game UI. Hidden, every panel goes to y -1000 and the main root to
	/// (-162, -1000). Shown in full mode, the main root sits at (0, -65) with others parked.
	/// Otherwise it returns to (-162, 0), and the other-player, tournament and unions-battle panels
	/// go back to their normal spots.
	/// </summary>
	public override void isGoOutsideScene(bool display)
	{
		if (display)
		{
			this._cs_ngui_top_bar.SetPosition(0f, 0f);
			this._cs_ngui_slot_menu.setPosition(0f, 0f);
			if (this._full)
			{
				if (this._isShowOtherPlayer)
				{
					this._cs_ngui_slot_other_menu.setPosition(0f, -1000f);
				}
				if (this._isTournament)
				{
					this._cs_ngui_tournament_inGame.setPosition(0f, -1000f);
				}
				this._main.transform.localPosition = new Vector3(0f, -65f, 0f);
				this._other_game.transform.localPosition = new Vector3(0f, -1000f, 0f);
				if (this._isUnionsBattle)
				{
					this._cs_ngui_unionsbattle_inGame.setPosition(0f, -1000f);
				}
			}
			else
			{
				if (this._isTournament)
				{
					this._cs_ngui_tournament_inGame.setPosition(0f, 0f);
				}
				this._main.transform.localPosition = new Vector3(-162f, 0f, 0f);
				if (this._isShowOtherPlayer)
				{
					this._other_game.transform.localPosition = new Vector3(0f, 0f, 0f);
					this._cs_ngui_slot_other_menu.setPosition(0f, 0f);
				}
				if (this._isUnionsBattle)
				{
					Vector2 vector = new Vector2(this._cs_ngui_unionsbattle_inGame.CheckOpenUIPosition.x, this._cs_ngui_unionsbattle_inGame.CheckOpenUIPosition.y);
					this._cs_ngui_unionsbattle_inGame.setPosition(vector.x, vector.y);
				}
			}
		}
		else
		{
			this._cs_ngui_top_bar.SetPosition(0f, -1000f);
			this._cs_ngui_slot_menu.setPosition(0f, -1000f);
			if (this._isShowOtherPlayer)
			{
				this._cs_ngui_slot_other_menu.setPosition(0f, -1000f);
			}
			if (this._isTournament)
			{
				this._cs_ngui_tournament_inGame.setPosition(0f, -1000f);
			}
			if (this._isUnionsBattle)
			{
				this._cs_ngui_unionsbattle_inGame.setPosition(0f, -1000f);
			}
			this._main.transform.localPosition = new Vector3(-162f, -1000f, 0f);
			this._other_game.transform.localPosition = new Vector3(0f, -1000f, 0f);
		}
	}

	/// <summary>
	/// Both overloads open the bonus game and start it with the level, bet and reward values plus
	/// 100. They store play_bet as the story id that ShowSlot or PlayBonusAnimation plays later.
	/// </summary>
	public override void setBonusGameInfo(int level, int play_bet, int[] rewardParams)
	{
		this.ShowBonusGame();
		this._bonusGame.GetComponent<cs_BonusGameBase>().Init(level, play_bet, rewardParams, 100);
		this._current_bonus_story = play_bet;
	}

	public override void setBonusGameInfo(int level, int play_bet, long[] rewardParams)
	{
		this.ShowBonusGame();
		this._bonusGame.GetComponent<cs_BonusGameBase>().Init(level, play_bet, rewardParams, 100);
		this._current_bonus_story = play_bet;
	}

	/// <summary>
	/// Needs a cs_BonusGameBase on _bonusGame; the empty placeholder made in loadPatchData has
	/// none.
	/// </summary>
	public override void EndBonusGame()
	{
		this._bonusGame.GetComponent<cs_BonusGameBase>().EndBonusGame();
	}

	/// <summary>
	/// Starts the free spin game only if it carries a cs_ScatterGameBase. _freeSpinGame must exist,
	/// and loadPatchData creates it only when the bundle has the asset.
	/// </summary>
	public override void StartFreeSpinGame()
	{
		if (GameConfig.DEBUG)
		{
			Debug.Log("ShowFreeSpinGame");
		}
		cs_ScatterGameBase component = this._freeSpinGame.GetComponent<cs_ScatterGameBase>();
		if (component != null)
		{
			this._freeSpinGame.gameObject.SetActive(true);
			component.Init();
		}
	}

	/// <summary>
	/// Waits one frame, then reapplies the saved line count, bet index, fast spin and auto spin,
	/// and finally disables reconnect so the restore runs once.
	/// </summary>
	private IEnumerator tryBackToReConnectData(cs_reconnect_data reconnect_data, int slot_id)
	{
		yield return 1;
		if (reconnect_data != null && reconnect_data.isEnableReConnect)
		{
			Debug.Log("reconnect_data 1");
			this.goLineNumber(reconnect_data.current_line_num);
			Debug.Log("reconnect_data 2");
			this.goBetNumber(reconnect_data.current_bet_index);
			Debug.Log("reconnect_data 3");
			if (reconnect_data.isFastSpin)
			{
				this._cs_ngui_slot_menu.SetFastSpin(true);
				cs_main.getInstance.getCsGc.isFastSpin = true;
			}
			Debug.Log("reconnect_data 4");
			if (reconnect_data.autospin_switch)
			{
				cs_game_control csGameControl = this.getGameControl();
				if (csGameControl != null)
				{
					csGameControl.autoSpinCount = reconnect_data.auto_spin_count;
					this._cs_ngui_slot_menu.setAutoSpinCount(true, csGameControl.autoSpinCount);
					csGameControl.AutoSpinSwitch = true;
					csGameControl.AutoSpinTimer = 0;
					// If a spin is still running, auto spin is switched on without starting a spin
					// now. Otherwise isAutoSpin lets FixedUpdate send the next spin after
					// AutoSpinDelayFrame steps.
					if (!csGameControl.isSpin)
					{
						csGameControl.isAutoSpin = true;
					}
				}
			}
			reconnect_data.DisableReConnect();
		}
		yield break;
	}

	/// <summary>
	/// Arms or cancels the delayed auto-dismiss of a message while auto spin runs. Disabling
	/// cancels only when the id matches the pending one. Enabling cancels any pending timer and
	/// starts a new one for _ID, but only with auto spin on, skip messages on and a positive skip
	/// time. The coroutine is started by name so that StopCoroutine by name can stop it.
	/// </summary>
	public virtual void checkAutoSpinSkipMsg(int _ID, bool enable)
	{
		if (!enable)
		{
			if (this._autoSpinSkipID == _ID)
			{
				base.StopCoroutine("callbackAutoSpinSkipMsg");
				this._autoSpinSkipID = 0;
			}
		}
		else
		{
			if (this._autoSpinSkipID != 0)
			{
				base.StopCoroutine("callbackAutoSpinSkipMsg");
			}
			if (this._game_control.AutoSpinSwitch && this._game_control.isAutoSpinSkipMsg && this._game_control.autoSpinSkipTime > 0f)
			{
				this._autoSpinSkipID = _ID;
				base.StartCoroutine("callbackAutoSpinSkipMsg");
			}
		}
	}

	/// <summary>
	/// Dismisses the open message only when every check holds. The pending id must be SkipType,
	/// skipping must be on for that type, the open message type must be MsgTypeID, and the message
	/// object must implement cs_ngui_message_autospinskip_interface. Returns whether it did.
	/// </summary>
	protected bool checkAutoSpinSkipMessage(int SkipType, int MsgTypeID)
	{
		if (this._autoSpinSkipID == SkipType && cs_main.getInstance.getCsGc.isAutoSpinSkip[SkipType] && cs_main.getInstance.getCsMM.GetMsgType() == MsgTypeID && cs_main.getInstance.getCsMM.GetNguiMessageObj() != null)
		{
			cs_ngui_message_autospinskip_interface cs_ngui_message_autospinskip_interface = null;
			cs_ngui_message_autospinskip_interface = (cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_autospinskip_interface);
			if (cs_ngui_message_autospinskip_interface != null)
			{
				cs_ngui_message_autospinskip_interface.checkAutoSpinSkip();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Waits autoSpinSkipTime seconds. If auto spin and skip messages are still on, it tries to
	/// dismiss the message matching the pending id. Each supported id is paired with one message
	/// type, and other ids do nothing. The pending id is cleared on every path.
	/// </summary>
	protected virtual IEnumerator callbackAutoSpinSkipMsg()
	{
		if (cs_main.getInstance.getCsGc.autoSpinSkipTime <= 0f)
		{
			this._autoSpinSkipID = 0;
		}
		else
		{
			yield return new WaitForSeconds(cs_main.getInstance.getCsGc.autoSpinSkipTime);
			if (!cs_main.getInstance.getCsGc.AutoSpinSwitch || !cs_main.getInstance.getCsGc.isAutoSpinSkipMsg)
			{
				this._autoSpinSkipID = 0;
			}
			else
			{
				switch (this._autoSpinSkipID)
				{
				case 1:
					this.checkAutoSpinSkipMessage(this._autoSpinSkipID, 61);
					break;
				case 2:
					this.checkAutoSpinSkipMessage(this._autoSpinSkipID, 65);
					break;
				case 3:
					this.checkAutoSpinSkipMessage(this._autoSpinSkipID, 62);
					break;
				case 4:
					this.checkAutoSpinSkipMessage(this._autoSpinSkipID, 60);
					break;
				case 5:
					this.checkAutoSpinSkipMessage(this._autoSpinSkipID, 66);
					break;
				case 9:
					this.checkAutoSpinSkipMessage(this._autoSpinSkipID, 50);
					break;
				case 19:
					this.checkAutoSpinSkipMessage(this._autoSpinSkipID, 125);
					break;
				}
				this._autoSpinSkipID = 0;
			}
		}
		yield break;
	}

	public void showAllPrizelLine(int index)
	{
		this._cs_slot_manager[index].showAllPrizelLine();
	}

	/// <summary>
	/// Turns fast spin on in both menus once the first frame has ended.
	/// </summary>
	private IEnumerator FastSpinOn()
	{
		yield return new WaitForEndOfFrame();
		this._cs_ngui_slot_menu.SetFastSpin(true);
		if (this._cs_ngui_diamondstardust_menu != null)
		{
			this._cs_ngui_diamondstardust_menu.SetFastSpin(true);
		}
		yield break;
	}

	protected virtual void initGameControlAutoSpin()
	{
	}

	/// <summary>
	/// Slots 88, 109, 115 and 117 get their own menu classes; 88 is built without the slot id or
	/// sprite flag.
	/// </summary>
	public cs_ngui_slot_menu createMenu(int slotID, bool isChangeSpriteSlot)
	{
		cs_ngui_slot_menu result = null;
		switch (slotID)
		{
		case 88:
			result = new cs_ngui_rouletteclassic_menu();
			break;
		case 109:
			result = new cs_ngui_slot_chilli_menu(slotID, isChangeSpriteSlot);
			break;
		case 115:
			result = new cs_ngui_candyplanet_menu(slotID, isChangeSpriteSlot);
			break;
		case 117:
			result = new cs_ngui_slot_angelheart_menu(slotID, isChangeSpriteSlot);
			break;
		default:
			result = new cs_ngui_slot_menu(slotID, isChangeSpriteSlot);
			break;
		}
		return result;
	}

	/// <summary>
	/// Needs the other-players menu, which exists only when others are shown.
	/// </summary>
	public void showRouletteAni(int seatID)
	{
		this._cs_ngui_slot_other_menu.showRouletteAni(seatID);
	}

	/// <summary>
	/// Copies the shared material of go's MeshRenderer onto every mesh under target and, outside
	/// tournaments, under the other_rouletteclassic_mask clone in other. Nothing changes if go has
	/// no MeshRenderer. Assigning .material gives each renderer its own material instance.
	/// </summary>
	private void setMaterial(GameObject target, GameObject other, GameObject go)
	{
		MeshRenderer[] componentsInChildren = target.GetComponentsInChildren<MeshRenderer>();
		MeshRenderer[] array = null;
		if (!this._isTournament)
		{
			array = other.transform.Find("other_rouletteclassic_mask(Clone)").GetComponentsInChildren<MeshRenderer>();
		}
		Renderer component = go.GetComponent<MeshRenderer>();
		if (component == null)
		{
			return;
		}
		Material sharedMaterial = component.sharedMaterial;
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].material = sharedMaterial;
		}
		if (!this._isTournament)
		{
			for (int j = 0; j < array.Length; j++)
			{
				array[j].material = sharedMaterial;
			}
		}
	}

	/// <summary>
	/// Same copy for slot 91. Renderers named back_black_top or back_blackdown, and those whose
	/// parent name contains panel_slot_line_, keep their material.
	/// </summary>
	private void setBeerGirlMatrtial(GameObject target, GameObject go)
	{
		MeshRenderer[] componentsInChildren = target.GetComponentsInChildren<MeshRenderer>();
		Renderer component = go.GetComponent<MeshRenderer>();
		if (component == null)
		{
			return;
		}
		Material sharedMaterial = component.sharedMaterial;
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (!(componentsInChildren[i].gameObject.name == "back_black_top"))
			{
				if (!(componentsInChildren[i].gameObject.name == "back_blackdown"))
				{
					if (!componentsInChildren[i].transform.parent.name.Contains("panel_slot_line_"))
					{
						componentsInChildren[i].material = sharedMaterial;
					}
				}
			}
		}
	}

	/// <summary>
	/// Needs _spookynight_bg filled by loadPatchData, which happens only for slots 92, 101, 108 and
	/// 111. The same frame index goes to all four sprites and to the menu's free-spin background.
	/// </summary>
	public void changeSpookyNightBG(int index)
	{
		this._spookynight_bg._middle_bg.SetFrame(index);
		this._spookynight_bg._top_bg.SetFrame(index);
		this._spookynight_bg._top_bg_2.SetFrame(index);
		this._spookynight_bg._other_bg.SetFrame(index);
		this._cs_ngui_slot_menu.changeFreeSpinBG(index);
	}

	/// <summary>
	/// These spookyNight helpers act on the player's own seat, whatever index is passed, and cast
	/// its manager to cs_spookyNight_manager. A cast on any other manager type throws
	/// InvalidCastException.
	/// </summary>
	public void setBoyCorssOverSetp(int index, int value)
	{
		int seatID = this._playerSelfData.SeatID;
		cs_spookyNight_manager cs_spookyNight_manager = (cs_spookyNight_manager)this._cs_slot_manager[seatID];
		cs_spookyNight_manager.boyAniStep = value;
	}

	public int getBoyCorssOverSetp(int index)
	{
		int seatID = this._playerSelfData.SeatID;
		cs_spookyNight_manager cs_spookyNight_manager = (cs_spookyNight_manager)this._cs_slot_manager[seatID];
		return cs_spookyNight_manager.boyAniStep;
	}

	public int getTotalCorssOverStep(int index)
	{
		int seatID = this._playerSelfData.SeatID;
		cs_spookyNight_manager cs_spookyNight_manager = (cs_spookyNight_manager)this._cs_slot_manager[seatID];
		return cs_spookyNight_manager.totalAniStep;
	}

	public void showGunFx(int index, string type)
	{
		int seatID = this._playerSelfData.SeatID;
		cs_spookyNight_manager cs_spookyNight_manager = (cs_spookyNight_manager)this._cs_slot_manager[seatID];
		cs_spookyNight_manager.showGunFx(type);
	}

	public void dissGunFx(int index)
	{
		int seatID = this._playerSelfData.SeatID;
		cs_spookyNight_manager cs_spookyNight_manager = (cs_spookyNight_manager)this._cs_slot_manager[seatID];
		cs_spookyNight_manager.dissGunFx();
	}

	public void showRayLight(int index, int type)
	{
		int seatID = this._playerSelfData.SeatID;
		cs_spookyNight_manager cs_spookyNight_manager = (cs_spookyNight_manager)this._cs_slot_manager[seatID];
		cs_spookyNight_manager.showRayLight(type);
	}

	public void setpookyNightFreespinBG(bool enable)
	{
		this._cs_ngui_slot_menu.freespinCross(enable);
	}

	/// <summary>
	/// Index 0 is the normal layout and any other value the enlarged one. The top frame grows from
	/// 130 to 272 high, the background y scale goes from 2 to 3, and the mask drops from -316 to
	/// -370. The top bar moves up 200 while its InGameMask moves down 200.
	/// </summary>
	public void changeSanguoHerosBG(int index)
	{
		this._spookynight_bg._middle_bg.SetFrame(index);
		this._spookynight_bg._top_bg.SetFrame(index);
		this._spookynight_bg._top_bg_2.SetFrame(index);
		this._spookynight_bg._other_bg.SetFrame(index);
		this._cs_ngui_slot_menu.changeFreeSpinBgForSanguoheroes(index);
		if (index == 0)
		{
			this._spookynight_bg._up_frame.size = new Vector2(960f, 130f);
			this._spookynight_bg._up_frame.transform.localPosition = new Vector3(this._spookynight_bg._up_frame.transform.localPosition.x, 247f, 0f);
			this._spookynight_bg._down_frame.transform.localPosition = new Vector3(3f, -18f, 10f);
			this._spookynight_bg._bg.transform.localScale = new Vector3(2f, 2f, 1f);
			this._spookynight_bg._mask.transform.localPosition = new Vector3(0f, -316f, -10f);
			this._cs_ngui_top_bar.SetPosition(0f, 0f);
			this._cs_ngui_top_bar.UIObj.BindGameObject("InGameMask").transform.localPosition = Vector3.zero;
		}
		else
		{
			this._spookynight_bg._up_frame.size = new Vector2(960f, 272f);
			this._spookynight_bg._up_frame.transform.localPosition = new Vector3(this._spookynight_bg._up_frame.transform.localPosition.x, 262f, 0f);
			this._spookynight_bg._down_frame.transform.localPosition = new Vector3(3f, -72f, 10f);
			this._spookynight_bg._bg.transform.localScale = new Vector3(2f, 3f, 1f);
			this._spookynight_bg._mask.transform.localPosition = new Vector3(0f, -370f, -10f);
			this._cs_ngui_top_bar.SetPosition(0f, 200f);
			this._cs_ngui_top_bar.UIObj.BindGameObject("InGameMask").transform.localPosition = new Vector3(0f, -200f, 0f);
		}
	}

	/// <summary>
	/// Passes 0 for normal play and 1 for free spin. Only slots 101 and 111 react, and only on
	/// tournament or unions-battle tables.
	/// </summary>
	public void setTournamentPosition(int slotID, bool isFreeSpin)
	{
		if (this._isTournament || this._isUnionsBattle)
		{
			int num = (!isFreeSpin) ? 0 : 1;
			int seatID = this._playerSelfData.SeatID;
			if (slotID == 101)
			{
				cs_slot_manager_sanguoheroes cs_slot_manager_sanguoheroes = (cs_slot_manager_sanguoheroes)this._cs_slot_manager[seatID];
				cs_slot_manager_sanguoheroes.setTournamentPosition(num);
			}
			else if (slotID == 111)
			{
				cs_slot_manager_ragnarok cs_slot_manager_ragnarok = (cs_slot_manager_ragnarok)this._cs_slot_manager[seatID];
				cs_slot_manager_ragnarok.setTournamentPosition(num);
			}
		}
	}

	/// <summary>
	/// Same 0 or 1 mapping, run only when the boss panel exists.
	/// </summary>
	public void setBossFightPosition(int slotID, bool isFreeSpin)
	{
		if (this._cs_ngui_bossFight_inGame != null)
		{
			int num = (!isFreeSpin) ? 0 : 1;
			int seatID = this._playerSelfData.SeatID;
			if (slotID == 101)
			{
				cs_slot_manager_sanguoheroes cs_slot_manager_sanguoheroes = (cs_slot_manager_sanguoheroes)this._cs_slot_manager[seatID];
				cs_slot_manager_sanguoheroes.setBossFightPosition(num);
			}
			else if (slotID == 111)
			{
				cs_slot_manager_ragnarok cs_slot_manager_ragnarok = (cs_slot_manager_ragnarok)this._cs_slot_manager[seatID];
				cs_slot_manager_ragnarok.setBossFightPosition(num);
			}
		}
	}

	/// <summary>
	/// Same 0 or 1 mapping with no table-type check.
	/// </summary>
	public void setSideBarPosition(int slotID, bool isFreeSpin)
	{
		int num = (!isFreeSpin) ? 0 : 1;
		int seatID = this._playerSelfData.SeatID;
		if (slotID == 101)
		{
			cs_slot_manager_sanguoheroes cs_slot_manager_sanguoheroes = (cs_slot_manager_sanguoheroes)this._cs_slot_manager[seatID];
			cs_slot_manager_sanguoheroes.setSideBarPosition(num);
		}
		else if (slotID == 111)
		{
			cs_slot_manager_ragnarok cs_slot_manager_ragnarok = (cs_slot_manager_ragnarok)this._cs_slot_manager[seatID];
			cs_slot_manager_ragnarok.setSideBarPosition(num);
		}
	}

	/// <summary>
	/// Only when leaving free spin (isFreeSpin false) does it close the scene on slots 101 and 111.
	/// </summary>
	public void setSanguoHeroesSecne(int slotID, bool isFreeSpin)
	{
		if (!isFreeSpin)
		{
			int seatID = this._playerSelfData.SeatID;
			if (slotID == 101)
			{
				cs_slot_manager_sanguoheroes cs_slot_manager_sanguoheroes = (cs_slot_manager_sanguoheroes)this._cs_slot_manager[seatID];
				cs_slot_manager_sanguoheroes.closeSanguoHeroesSecne();
			}
			else if (slotID == 111)
			{
				cs_slot_manager_ragnarok cs_slot_manager_ragnarok = (cs_slot_manager_ragnarok)this._cs_slot_manager[seatID];
				cs_slot_manager_ragnarok.closeSanguoHeroesSecne();
			}
		}
	}

	public void setFreeSpinTotalWin(double num, double add)
	{
		this._cs_ngui_slot_menu.setTotalWinInFreeSpin(num, add);
	}

	public bool checkFreeSpin()
	{
		return this._cs_ngui_slot_menu.checkInFreeSpin();
	}

	/// <summary>
	/// Mirror of changeSanguoHerosBG, except the bottom frame keeps its current x instead of being
	/// set to 3.
	/// </summary>
	public void changeRagnarokBG(int index)
	{
		this._spookynight_bg._middle_bg.SetFrame(index);
		this._spookynight_bg._top_bg.SetFrame(index);
		this._spookynight_bg._top_bg_2.SetFrame(index);
		this._spookynight_bg._other_bg.SetFrame(index);
		this._cs_ngui_slot_menu.changeFreeSpinBgForSanguoheroes(index);
		if (index == 0)
		{
			this._spookynight_bg._up_frame.size = new Vector2(960f, 130f);
			this._spookynight_bg._up_frame.transform.localPosition = new Vector3(this._spookynight_bg._up_frame.transform.localPosition.x, 247f, 0f);
			this._spookynight_bg._down_frame.transform.localPosition = new Vector3(this._spookynight_bg._down_frame.transform.localPosition.x, -18f, 10f);
			this._spookynight_bg._bg.transform.localScale = new Vector3(2f, 2f, 1f);
			this._spookynight_bg._mask.transform.localPosition = new Vector3(0f, -316f, -10f);
			this._cs_ngui_top_bar.SetPosition(0f, 0f);
			this._cs_ngui_top_bar.UIObj.BindGameObject("InGameMask").transform.localPosition = Vector3.zero;
		}
		else
		{
			this._spookynight_bg._up_frame.size = new Vector2(960f, 272f);
			this._spookynight_bg._up_frame.transform.localPosition = new Vector3(this._spookynight_bg._up_frame.transform.localPosition.x, 262f, 0f);
			this._spookynight_bg._down_frame.transform.localPosition = new Vector3(this._spookynight_bg._down_frame.transform.localPosition.x, -72f, 10f);
			this._spookynight_bg._bg.transform.localScale = new Vector3(2f, 3f, 1f);
			this._spookynight_bg._mask.transform.localPosition = new Vector3(0f, -370f, -10f);
			this._cs_ngui_top_bar.SetPosition(0f, 200f);
			this._cs_ngui_top_bar.UIObj.BindGameObject("InGameMask").transform.localPosition = new Vector3(0f, -200f, 0f);
		}
	}

	public void setSpecialShow()
	{
		int seatID = this._playerSelfData.SeatID;
		if (seatID < 0 || seatID >= 5)
		{
			return;
		}
		this._cs_slot_manager[seatID].setSpecialShow();
	}

	/// <summary>
	/// Shows the boss for a session. The xml boss setting supplies boss id, total heart and default
	/// prizes, and the boss-fight data for that session overrides the prizes when present. Other
	/// players are hidden while the boss is shown. An unknown session only logs an error.
	/// </summary>
	private void SetBossState(int sessionId, int state)
	{
		if (GameConfig.DEBUG)
		{
			Debug.LogWarning("inGame SetBossState sessionID = " + sessionId + ",  state = " + state);
		}
		cs_boss_setting_data_xml bossSetting = cs_xml_data.getInstance.getBossSetting(sessionId);
		if (bossSetting != null)
		{
			if (this._cs_ngui_bossFight_inGame != null)
			{
				this.HideOtherGamePlayer();
				this.ShowBoss();
				double num = bossSetting.getPrize;
				int num2 = bossSetting.getTotalPrize;
				BossSettingData curBossData = this._cs_bossfight_data.GetCurBossData(sessionId);
				if (curBossData != null)
				{
					num = curBossData.Prize;
					num2 = curBossData.TotalPrize;
				}
				this._cs_ngui_bossFight_inGame.SetBoss(bossSetting.getBossId, bossSetting.getTotalHeart, num, num2, state);
			}
			else
			{
				Debug.LogError("_cs_ngui_bossFight_inGame = null");
			}
		}
		else
		{
			Debug.LogError("BOSS_FiGHT SetInGmaeBossData 找不到xml場次ID = " + sessionId);
		}
	}

	/// <summary>
	/// On gate close the boss is hidden and other players come back. Slot 119 then places both the
	/// other-player panel and area at (160, 0, 0) to keep its right shift.
	/// </summary>
	private void BossGateClosed()
	{
		this.HideBoss();
		this.ShowOtherGamePlayer();
		if (this._slot_id == 119)
		{
			this.ShowOtherGamePlayer(new Vector3(160f, 0f, 0f), new Vector3(160f, 0f, 0f));
		}
	}

	/// <summary>
	/// The boss UI is shown only while the main root is active in the hierarchy.
	/// AfterShowActivityCB still runs whenever the panel exists.
	/// </summary>
	protected void ShowBoss()
	{
		if (this._cs_ngui_bossFight_inGame != null)
		{
			if (this._main.activeInHierarchy)
			{
				this._cs_ngui_bossFight_inGame.ShowUI(this._cs_bossfight_data.InGameBossData.State);
			}
		}
		else
		{
			Debug.LogError("_cs_ngui_bossFight_inGame = null");
			return;
		}
		if (this.AfterShowActivityCB != null)
		{
			this.AfterShowActivityCB.Invoke();
		}
	}

	protected void HideBoss()
	{
		if (this._cs_ngui_bossFight_inGame != null)
		{
			this._cs_ngui_bossFight_inGame.HideUI();
		}
		else
		{
			Debug.LogError("_cs_ngui_bossFight_inGame = null");
		}
	}

	/// <summary>
	/// Moves the other-player area back to the origin and re-enables the masks. The panel moves
	/// only while the main root is active. AfterShowActivityCB runs at the end, which the Vector3
	/// overload below does not do.
	/// </summary>
	private void ShowOtherGamePlayer()
	{
		if (this._cs_ngui_slot_other_menu != null && this._main.activeInHierarchy)
		{
			this._cs_ngui_slot_other_menu.panelGameObj.transform.localPosition = Vector3.zero;
			this._other_game.transform.localPosition = Vector3.zero;
		}
		if (this._other_game != null)
		{
			this._other_game.transform.localPosition = Vector3.zero;
		}
		if (this.OtherPlayerMasks)
		{
			this.OtherPlayerMasks.SetActive(true);
		}
		if (this.AfterShowActivityCB != null)
		{
			this.AfterShowActivityCB.Invoke();
		}
	}

	/// <summary>
	/// Hides by moving the panel and area to _hidePos, 100000 on each axis, rather than disabling
	/// them, and turns the masks off.
	/// </summary>
	public void HideOtherGamePlayer()
	{
		if (this._cs_ngui_slot_other_menu != null)
		{
			this._cs_ngui_slot_other_menu.panelGameObj.transform.localPosition = this._hidePos;
		}
		if (this._other_game != null)
		{
			this._other_game.transform.localPosition = this._hidePos;
		}
		if (this.OtherPlayerMasks)
		{
			this.OtherPlayerMasks.SetActive(false);
		}
	}

	public void doOtherAtOtherPlayerLeave(int index)
	{
		this._cs_slot_manager[index].doOtherPlayerLeave();
	}

	public void closeFreeSpinEffect(int index)
	{
		this._cs_slot_manager[index].closeEffect();
	}

	public virtual void OnFinishWinMessage()
	{
	}

	/// <summary>
	/// False for games 17 and 24 and for a fixed list of slot ids, true otherwise. Awake, V_Start
	/// and the line setters touch _light only when this is true.
	/// </summary>
	protected virtual bool UseSideLight()
	{
		int betID = (int)this._playerSelfData.table_Info.getBetID();
		int slotID = cs_xml_data.getInstance.getSlotID(betID);
		return this._game_id != 17 && this._game_id != 24 && slotID != 88 && slotID != 89 && slotID != 91 && slotID != 92 && slotID != 93 && slotID != 98 && slotID != 100 && slotID != 101 && slotID != 102 && slotID != 104 && slotID != 107 && slotID != 108 && slotID != 109 && slotID != 111 && slotID != 115 && slotID != 117 && slotID != 119 && slotID != 82 && slotID != 84 && slotID != 71;
	}

	/// <summary>
	/// Only slot 107 shows a line suffix; 20 lines give " X 20". All others get an empty string.
	/// </summary>
	private string GetBetStringSuffix(int line)
	{
		int betID = (int)this._playerSelfData.table_Info.getBetID();
		int slotID = cs_xml_data.getInstance.getSlotID(betID);
		if (slotID == 107)
		{
			return string.Format(" X {0}", line.ToString());
		}
		return string.Empty;
	}

	protected virtual bool UseMainGameMask(int slot_id)
	{
		return true;
	}

	/// <summary>
	/// True for slots in DefInGameMask.USE_BUNDLE_OTHER_PLAYER_MASK and for slots 107 and 115.
	/// </summary>
	private bool BundleOtherMask(int slotID)
	{
		return DefInGameMask.USE_BUNDLE_OTHER_PLAYER_MASK.Exists((int x) => x == slotID) || slotID == 107 || slotID == 115;
	}

	/// <summary>
	/// Instantiates asset under the other-player root and copies its local position and scale,
	/// since setting the parent keeps the world pose.
	/// </summary>
	private void ApplyOtherMask(GameObject asset)
	{
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(asset);
		gameObject.transform.parent = this._other_game.transform;
		gameObject.transform.localPosition = asset.transform.localPosition;
		gameObject.transform.localScale = asset.transform.localScale;
	}

	/// <summary>
	/// Slot 89 uses its own prize prefab and all others the generic one. Awake expects prize3 to
	/// prize6, each with an ani child, in it.
	/// </summary>
	protected virtual string GetPrizePrefabName(int slotID)
	{
		if (slotID == 89)
		{
			return "_prefab/sp/inGame/prize/prize_generic";
		}
		return "_prefab/prize_generic";
	}

	/// <summary>
	/// Returns fixed paths for specific games and slots, checked in order, and an empty string for
	/// slots 107 and 119. The fallback appends the light count, so 25 gives
	/// _prefab/sm2/inGame/panel_slot_line_25.
	/// </summary>
	protected virtual string GetLinePrefabName(int slotID, int light)
	{
		if (this._game_id == 24)
		{
			return "_prefab/sm2/inGame/panel_slot_line_3";
		}
		if (slotID == 71 || slotID == 93)
		{
			return "_prefab/sm2/inGame/panel_slot_line_italian";
		}
		if (slotID == 89)
		{
			return "_prefab/sp/inGame/line/panel_slot_line_wyverneyes";
		}
		if (slotID == 88)
		{
			return "_prefab/sm2/inGame/panel_slot_line_3";
		}
		if (this._game_id == 17)
		{
			return "_prefab/sm2/inGame/panel_slot_line_10";
		}
		if (slotID == 92 || slotID == 101 || slotID == 108 || slotID == 111)
		{
			return "_prefab/sp/inGame/line/panel_slot_line_spookynight";
		}
		if (slotID == 91)
		{
			return "_prefab/sm2/inGame/panel_slot_line_beergirl";
		}
		if (slotID == 94)
		{
			return "_prefab/sp/inGame/line/panel_slot_line_luckyXmas";
		}
		if (slotID == 98)
		{
			return "_prefab/sp/inGame/line/panel_slot_line_kingarthur";
		}
		if (slotID == 100)
		{
			return "_prefab/sp/inGame/line/panel_slot_line_richdiva";
		}
		if (slotID == 104)
		{
			return "_prefab/sp/inGame/line/panel_slot_line_frankenstein";
		}
		if (slotID == 102)
		{
			return "_prefab/sp/inGame/line/panel_slot_line_cabaretgirl";
		}
		if (slotID == 117)
		{
			return "_prefab/sp/inGame/line/panel_slot_line_angelheart";
		}
		if (slotID == 107)
		{
			return string.Empty;
		}
		if (slotID == 119)
		{
			return string.Empty;
		}
		if (slotID == 109)
		{
			return "_prefab/sp/inGame/line/panel_slot_line_chilli";
		}
		return "_prefab/sm2/inGame/panel_slot_line_" + light;
	}

	protected virtual string GetOtherMaskPrefabName(int slot_id)
	{
		return string.Empty;
	}

	/// <summary>
	/// Only slot 104 by default; subclasses may widen this.
	/// </summary>
	protected virtual bool IsNeedPrizeGenericBySelf(int slot_id)
	{
		bool result = false;
		if (slot_id == 104)
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Builds _source/_plate&lt;WYSIWYG_SLOT_ID&gt;/&lt;fileName&gt;, so 5 and plate give
	/// _source/_plate5/plate. Resources.Load returns null when nothing is there, and every caller
	/// then falls back to the bundle.
	/// </summary>
	private GameObject GetPlateGameObject(string fileName)
	{
		string path = string.Format("_source/_plate{0}/" + fileName, GameConfig.WYSIWYG_SLOT_ID);
		GameObject gameObject = Resources.Load<GameObject>(path);
		return gameObject;
	}

	/// <summary>
	/// Like StartFreeSpinGame, but passes args to Init.
	/// </summary>
	public override void StartFreeSpinWheel(ArrayList args)
	{
		cs_ScatterGameBase component = this._freeSpinGame.GetComponent<cs_ScatterGameBase>();
		if (component != null)
		{
			this._freeSpinGame.gameObject.SetActive(true);
			component.Init(args);
		}
	}

	/// <summary>
	/// Applies one visibility set to the overlay systems. Unions battle fades its panel alpha to 1
	/// or 0 over 0.5 s. Others are shown only without unions battle, tournament or an active boss
	/// season, but hiding always applies. Boss UI is toggled only during a season, meaning a
	/// non-zero GetNowSeasonID. Top bar, side bar and tournament panel move between the origin and
	/// _hidePos.
	/// </summary>
	public void SetVisibleOtherSystemOnScene(bool ShowOtherPlayers, bool ShowUnionsBattle, bool ShowBossFight, bool ShowTopBar = true, bool ShowSideBar = true, bool ShowTournament = true)
	{
		if (this._isUnionsBattle && this._cs_ngui_unionsbattle_inGame != null)
		{
			if (ShowUnionsBattle)
			{
				Sequence sequence = new Sequence(new SequenceParms());
				sequence.Append(HOTween.To(this._cs_ngui_unionsbattle_inGame.panelGameObj.GetComponent<UIPanel>(), 0.5f, new TweenParms().Prop("alpha", 1).Ease(EaseType.EaseOutQuad)));
				sequence.Play();
			}
			else
			{
				Sequence sequence2 = new Sequence(new SequenceParms());
				sequence2.Append(HOTween.To(this._cs_ngui_unionsbattle_inGame.panelGameObj.GetComponent<UIPanel>(), 0.5f, new TweenParms().Prop("alpha", 0).Ease(EaseType.EaseOutQuad)));
				sequence2.Play();
			}
		}
		if (ShowOtherPlayers)
		{
			if (!this._isUnionsBattle && (!this._isBossFight || this._cs_ngui_bossFight_inGame.GetNowSeasonID == 0) && !this._isTournament)
			{
				this.ShowOtherGamePlayer();
			}
		}
		else
		{
			this.HideOtherGamePlayer();
		}
		if (this._isBossFight && this._cs_ngui_bossFight_inGame != null && this._cs_ngui_bossFight_inGame.GetNowSeasonID != 0)
		{
			if (ShowBossFight)
			{
				this._cs_ngui_bossFight_inGame.ShowUI(this._cs_bossfight_data.InGameBossData.State);
			}
			else
			{
				this._cs_ngui_bossFight_inGame.HideUI();
			}
		}
		if (this._cs_ngui_top_bar != null)
		{
			if (ShowTopBar)
			{
				this._cs_ngui_top_bar.SetPosition(0f, 0f);
			}
			else
			{
				this._cs_ngui_top_bar.SetPosition(this._hidePos.x, this._hidePos.y);
			}
		}
		if (this._cs_ngui_side_bar != null)
		{
			if (ShowSideBar)
			{
				this._cs_ngui_side_bar.setPosition(0f, 0f);
			}
			else
			{
				this._cs_ngui_side_bar.setPosition(this._hidePos.x, this._hidePos.y);
			}
		}
		if (this._isTournament && this._cs_ngui_tournament_inGame != null)
		{
			if (ShowTournament)
			{
				this._cs_ngui_tournament_inGame.setPosition(0f, 0f);
			}
			else
			{
				this._cs_ngui_tournament_inGame.setPosition(this._hidePos.x, this._hidePos.y);
			}
		}
	}

	/// <summary>
	/// Slot 119 is the only slot without the default background. In that case Awake, ShowSlot and
	/// several panels shift right by about 155 to 162 units.
	/// </summary>
	private bool CheckShowDefaultBg(int slot_id)
	{
		bool result = true;
		if (slot_id == 119)
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Places the panel at vec1 (only while the main root is active) and the area at vec2, then
	/// re-enables the masks, without invoking AfterShowActivityCB.
	/// </summary>
	private void ShowOtherGamePlayer(Vector3 vec1, Vector3 vec2)
	{
		if (this._cs_ngui_slot_other_menu != null && this._main.activeInHierarchy)
		{
			this._cs_ngui_slot_other_menu.panelGameObj.transform.localPosition = vec1;
		}
		if (this._other_game != null)
		{
			this._other_game.transform.localPosition = vec2;
		}
		if (this.OtherPlayerMasks)
		{
			this.OtherPlayerMasks.SetActive(true);
		}
	}

	/// <summary>
	/// Singleton backing field; see getInstance.
	/// </summary>
	private static cs_slot_main _instance = null;

	private bool _isFreeSpinGameSlot = true;

	protected bool _isChangeSpriteSlot = true;

	/// <summary>
	/// Stays true unless Awake finds a tournament table; it gates every other-player object and
	/// binding.
	/// </summary>
	protected bool _isShowOtherPlayer = true;

	private bool _isShowDefaultBg = true;

	/// <summary>
	/// Filled only for slots 92, 101, 108 and 111; other slots keep null handles.
	/// </summary>
	private cs_slot_main.spookynightbg _spookynight_bg;

	/// <summary>
	/// Five display roots: index 0 for the player's own machine and 1 to 4 for the other seats in
	/// seat order.
	/// </summary>
	public GameObject[] _slot_game;

	protected cs_slot_manager[] _cs_slot_manager;

	protected cs_slots_machine_config _machineConfig;

	protected cs_player_self_data _playerSelfData;

	/// <summary>
	/// Bet settings keyed by bet value, loaded once in Awake for this game and slot.
	/// </summary>
	private Dictionary<uint, cs_bet_setting_data_xml> _betSettingDatas;

	protected int _current_line_num;

	protected int _current_bet_index;

	private string _betSuffix;

	/// <summary>
	/// Coin multiplier used in every total and spin request; it starts at 1 and no method here
	/// changes it.
	/// </summary>
	private int _current_coin_num = 1;

	private int _current_bonus_reward_no;

	private bool _full;

	protected bool _isTournament;

	protected bool _isVipSlot;

	protected bool _isChangeShowSlot;

	protected bool _isAnimationSlot;

	private bool _isSimplifyBonusSlot;

	protected bool _isBossFight;

	protected bool _isUnionsBattle;

	protected cs_ngui_slot_menu _cs_ngui_slot_menu;

	protected cs_ngui_slot_other_menu _cs_ngui_slot_other_menu;

	private PanelTopBarControl _cs_ngui_top_bar;

	private cs_ngui_side_bar _cs_ngui_side_bar;

	private cs_ngui_rename _cs_ngui_rename;

	private cs_ngui_InAppPurchase _cs_ngui_InAppPurchase;

	private cs_ngui_bossFight_inGame _cs_ngui_bossFight_inGame;

	protected cs_bossfight_data _cs_bossfight_data;

	private cs_ngui_gamble _cs_ngui_gamble;

	private cs_ngui_paytable _cs_ngui_paytable;

	private PanelNewsControl _cs_ngui_news;

	private cs_ngui_tournament_inFishHunterGame _cs_ngui_tournament_inGame;

	private cs_ngui_club _cs_ngui_club;

	private cs_ngui_unionsbattle_inGame _cs_ngui_unionsbattle_inGame;

	private cs_ngui_slot_overall _cs_ngui_slot_overall;

	private cs_ngui_diamondstardust_menu _cs_ngui_diamondstardust_menu;

	private cs_ngui_login_type _cs_ngui_login_type;

	private cs_ngui_phone_login _cs_ngui_phone_login;

	private GameObject _bonusGame;

	protected GameObject _freeSpinGame;

	private GameObject _feverObject;

	protected cs_slot_light _light;

	protected GameObject _main;

	protected GameObject _other_game;

	/// <summary>
	/// Child of the main mask instance, toggled with other-player visibility; null when the mask
	/// has none.
	/// </summary>
	protected GameObject OtherPlayerMasks;

	/// <summary>
	/// Invoked, when set, at the end of ShowBoss and of the parameterless ShowOtherGamePlayer.
	/// </summary>
	public Action AfterShowActivityCB;

	/// <summary>
	/// Far-away position used to hide panels without disabling them.
	/// </summary>
	private Vector3 _hidePos = new Vector3(100000f, 100000f, 100000f);

	protected string _prize_variant;

	/// <summary>
	/// Four plate clones shown inside the prize3 to prize6 animations.
	/// </summary>
	protected GameObject[] _plat_for_prize;

	/// <summary>
	/// Slot animation instance for animation slots with others shown; null otherwise.
	/// </summary>
	protected GameObject _slot_anim;

	private bool testOtherFlag;

	/// <summary>
	/// Message id whose auto-dismiss timer is pending; 0 when none is pending.
	/// </summary>
	protected int _autoSpinSkipID;

	protected cs_game_control _game_control;

	/// <summary>
	/// Holds -1 until Awake reads the table's game id.
	/// </summary>
	protected int _game_id = -1;

	protected int _slot_id = -1;

	/// <summary>
	/// Bonus story id from the last setBonusGameInfo. Values of 0 or below mean nothing is pending,
	/// and playback resets it to -1.
	/// </summary>
	private int _current_bonus_story = -1;

	private int _curBossState = -1;

	/// <summary>
	/// Handles into the background asset for the slots whose free-spin view swaps frames and
	/// layout; loadPatchData fills them and the change*BG methods read them.
	/// </summary>
	private struct spookynightbg
	{
		public IconSprite _top_bg;

		public IconSprite _top_bg_2;

		public IconSprite _middle_bg;

		public IconSprite _other_bg;

		public SpriteRenderer _up_frame;

		public SpriteRenderer _down_frame;

		public GameObject _bg;

		public GameObject _mask;
	}
}
