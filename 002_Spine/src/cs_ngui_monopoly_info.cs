/*
 * Runs the board game's in-game overlay: a card for each of the four seats (name, cash, asset,
 * face, a dice marker for whose turn it is), the turn-order draw cards, the auto-play button and
 * menu, the jackpot popup, the curtain animations and flying coin effects. V_Create binds every UI
 * object and calls Init. After that the panel reacts to MonopolyNotify messages in V_OnNguiBridge
 * and to clicks and presses in V_OnNguiWndEvent. Update polls timers for the draw auto-reveal, the
 * coin return after a split fortune, the long press on the auto button and the jackpot state
 * machine. Coin effects are drawn by a 3D camera into one render texture that two UITextures take
 * turns showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Monopoly;
using UnityEngine;

public class cs_ngui_monopoly_info : cs_ngui_base
{

	/// <summary>
	/// Local positions for the jackpot close and share buttons, set once the main jackpot display
	/// ends; at all other times both buttons are parked at MonopolyDefine.FAR_AWAY.
	/// </summary>
	private static Vector3 _JPV2_CLOSE = new Vector3(315.0f, 128.0f, 0.0f);
	private static Vector3 _JPV2_SHARE = new Vector3(0.0f, -215.0f, 0.0f);

	/// <summary>
	/// View state for one seat's card, kept in _infos_by_seatID and keyed by seat ID.
	/// </summary>
	private class Info
	{
		public bool InfoFull;
		/// <summary>
		/// -1 means no cash has been received yet, so the first SetCash for a seat shows no gain or
		/// loss label.
		/// </summary>
		public long OldCash = -1L;
		public long lAsset;
		public GameObject Obj;
		public Transform ChipReference;
		public Transform ChipReferenceM;
		public UISprite BG;
		public UISprite Broken;
		public UILabel Name;
		public UILabel Cash;
		public UILabel Asset;
		public UITexture profileImage;
		public MONOPOLY_PLAYER_INFO MPIRef;
		public cs_monopoly_scroll_value CashScroll;
		public cs_monopoly_scroll_value AssetScroll;
		public TweenPosition InOutTween;
		public TweenPosition ClickTween;
		public FenmeRel_AdvancedSpriteAnimaiton Dice;
	};

	/// <summary>
	/// Maps a seat ID to the slot number used in the "_mnpl_info (n)" and chip_ref object paths.
	/// Seat 0 uses slot 1 and seat 1 uses slot 0. Slot 0 is the one treated as self: it gets no
	/// ClickTween and is skipped in click handling.
	/// </summary>
	int[] seatToUI = new int[]{ 1, 0, 2, 3 };

	/// <summary>
	/// Jackpot display steps advanced by UpdateJP: Idle, PreMain, Main, PostMain, ParticleFinish,
	/// then back to Idle. The fast-forward path goes FastForwardMain, FastForwardPostMain, then
	/// ParticleFinish.
	/// </summary>
	private enum JpState
	{
		Idle,
		PreMain,
		Main,
		PostMain,
		FastForwardMain,
		FastForwardPostMain,
		ParticleFinish,
	}

	/// <summary>
	/// Selects which UITexture shows the shared render texture; FxSelectDisplayTexture keeps only
	/// one of them enabled.
	/// </summary>
	private enum FxDisplayTexture
	{
		FlyingCoin,
		JP,
	}

	/// <summary>
	/// Registers with the monopoly observer so that subject notifications reach this panel through
	/// V_OnNguiBridge.
	/// </summary>
	public cs_ngui_monopoly_info (GameObject obj) : base (false, true, obj)
	{
		_prefabName = "panel_mnpl_info";
		_pixelPerfect = false;
		attachObesrvCb (MonopolyObs.Instance);
	}

	/// <summary>
	/// Puts per-game state back to its defaults and is called from both V_Create and Reset. -1
	/// marks "none" for the seat and jackpot fields, and the seat ID stays 1 until GAME_SETTING
	/// supplies the real one.
	/// </summary>
	void Init ()
	{
		_my_seatID = 1;
		_my_order = 0;
		_last_seatID = -1;
		_current_seatID = 0;
		_card_money_seatID = -1;
		_card_money_param = 0;
		_is_monopoly_jp = -1;
		_jp_seatID = -1;
		_jp_type = -1;
		_jp_prize = 0L;
		_bet_base_p = 0L;
		_round = 0;
		_bet_max = 1000;
		_auto_press = 0;
		_seatID2Order = MonopolyDefine.DEFAULT_ORDER;
		_new_game = true;
		_can_spin = false;
		_draw_order_done = false;
		_card_split_fortune = false;
		_wait_for_split_effect = false;
		_music_speed_factors = Monopoly.MusicSpeedFactors.None;
		_debug_flag_gamestart = false;
	}

	int _my_seatID;
	int _my_order;
	int _last_seatID;
	int _current_seatID;
	int _card_money_seatID;
	int _card_money_param;
	/// <summary>
	/// -1 when no jackpot is pending; otherwise the rolled bet line minus MonopolyBetLineIndex.MJP,
	/// recorded in GAME_ROLLING and compared with _jp_type in TryShowMonopolyJP.
	/// </summary>
	int _is_monopoly_jp;
	int _jp_seatID;
	int _jp_type;
	/// <summary>
	/// Rematch option: 0 or 1, stored under "MonopolyAutoRematch2". Any value above 0 makes
	/// REQ_AUTOPLAY send a replay request.
	/// </summary>
	int _auto_count;
	/// <summary>
	/// 1 while the auto button is held down; UpdateAutoPress opens the auto menu once it has been
	/// held for one second.
	/// </summary>
	int _auto_press;
	int _round;
	int _bet_max;
	long _bet_base_p;
	long _jp_prize;
	/// <summary>
	/// Order index for each seat, used to index PlayerSpriteByOrder and InfoTextColorByOrder.
	/// </summary>
	int[] _seatID2Order;
	bool _auto_haskey;
	bool _new_game;
	bool _can_spin;
	bool _draw_order_done;
	bool _card_split_fortune;
	bool _wait_for_split_effect;
	MusicSpeedFactors _music_speed_factors;
	UILabel _label_round_count;
	List<Texture2D> _npc_icons;
	MONOPOLY_PLAYER_INFO _me;
	GameObject _obj_desc;

	#region draw

	/// <summary>
	/// Also reused as the delay before split-fortune coins fly back to the seats.
	/// </summary>
	const double SHOW_DRAW_ORDER_SEC = 2.0;
	/// <summary>
	/// Set only when a new game starts with auto play on; UpdateCheckDraw then reveals card 0 after
	/// SHOW_DRAW_ORDER_SEC.
	/// </summary>
	bool _check_draw;
	bool _debug_flag_gamestart; // 테스트데이터에서 curtain_close 가 발송이 안되서 캠이 계속 꺼지지 않던 버그가 있어서.
	DateTime _draw_timer;
	GameObject _obj_draw_root;
	TweenAlpha _twa_draw_root_out;
	TweenAlpha _twa_draw_bg_in;
	TweenAlpha _twa_draw_title;
	List<GameObject> _list_order_backs;
	/// <summary>
	/// One array per draw card. In RevealDraw, element 0 plays on the chosen card and element 1
	/// plays on every other card.
	/// </summary>
	List<TweenScale[]> _list_order_cards_twss;
	List<TweenScale[]> _list_order_subcards_twss;
	List<TweenAlpha[]> _list_order_number_twas;
	List<UISprite> _list_order_number;

	#endregion

	/// <summary>
	/// Holds four entries, keys 0 to 3, all added in V_Create; every seat lookup in this class
	/// indexes it directly without checking the key.
	/// </summary>
	Dictionary<int, Info> _infos_by_seatID; // seatID
	List<TweenPosition> _twp_click_info;

	/// <summary>
	/// Moment ShowSplitFortuneEffect started; UpdateWaitSplitEffect measures the return delay from
	/// it.
	/// </summary>
	DateTime _spit_fortune_time;

	#region flying effects

	Transform _origin;
	GameObject _3d_root;
	GameObject _flying_chip;
	Camera _3d_camera;
	RenderTexture _rt_effect;
	UITexture _tex_chip_effect;
	/// <summary>
	/// Pool of flying chips, each mapped to the time it was last handed out; GetFlyingChip reuses a
	/// chip only when that time is more than 2 seconds ago.
	/// </summary>
	Dictionary<FlyingObject, DateTime> _flying_gold_pool;

	#endregion

	#region auto

	/// <summary>
	/// 0 when auto play is off; otherwise the chosen auto type, which equals the index of its
	/// checkbox in _list_checks.
	/// </summary>
	int _active_auto;
	List<UISprite> _list_checks;
	List<GameObject> _list_check_boxes;
	GameObject _obj_auto_button;
	GameObject _obj_auto_menu;
	DateTime _dt_auto_delay;
	UILabel _label_auto_outline;
	UISprite _sprite_auto;
	UILocalize _lcz_auto;
	UILocalize _lcz_auto_outline;
	TweenPosition _twp_auto;

	/// <summary>
	/// Flips auto play and always closes the auto menu first. Turning it on reads the stored type
	/// (default 2), sets the tempo to 0 and checks only the matching type box; the loop starts at
	/// 1, so the rematch box keeps its state. Turning it off restores tempo 0.8 and shows the spin
	/// button again if a spin was allowed. In both cases the new value goes to the server and is
	/// broadcast as ASK_AUTOMATION.
	/// </summary>
	void ToggleAuto ()
	{
		_twp_auto.PlayReverse ();
		if (_active_auto == 0) {
			_active_auto = PlayerPrefs.GetInt ("MonopolyAutoType", 2);
			MonopolyDefine.TEMPO = 0.0;
			SwitchAutoButton (true);
			for (int i = 1; i < _list_checks.Count; i++) {
				if (i == _active_auto) {
					_list_checks [i].enabled = true;
				}  else {
					_list_checks [i].enabled = false;
				}
			}
		} else {
			_active_auto = 0;
			MonopolyDefine.TEMPO = 0.8;
			SwitchAutoButton (false);
			if (_can_spin) {
				MonopolySubject.Instance.SubjectNotify (MonopolyNotify.SHOW_SPIN_BUTTON);
			}
		}

		cs_net_sender_monopoly.getInstance.SendAutoPlay (_active_auto);
		ArrayList args = new ArrayList ();
		args.Add (_active_auto);
		MonopolySubject.Instance.SubjectNotify (MonopolyNotify.ASK_AUTOMATION, args);
	}

	#endregion

	#region jp

	/// <summary>
	/// Time the current jackpot state was entered; each UpdateJP step compares against it.
	/// </summary>
	DateTime _jp_timer;
	JpState _jp_state;

	UIPanel _panel_jp_root;
	ParticleSystem _ps_jpv2;
	GameObject _obj_jpv2;
	GameObject _obj_dcjpv2;
	GameObject _obj_jpv2_share;
	GameObject _obj_jpv2_close;
	UISprite _sprite_dcjpv2_main, _sprite_dcjpv2_title;
	UITexture _tex_jpv2_refcoin;
	cs_monopoly_scroll_value _msv_jpv2_num, _msv_dcjpv2_num;

	#endregion

	#region curtain

	/// <summary>
	/// Replaced in V_Create by the components found on the curtain objects. Index 0 is the closing
	/// animation and index 1 the opening one, as chosen in PlayCurtainAnimation.
	/// </summary>
	FenmeRel_AdvancedSpriteAnimaiton[] _ani_curtain_left = new FenmeRel_AdvancedSpriteAnimaiton[2];
	FenmeRel_AdvancedSpriteAnimaiton[] _ani_curtain_right = new FenmeRel_AdvancedSpriteAnimaiton[2];

	/// <summary>
	/// True once a closing animation has started; CURTAIN_ALL_OPEN clears it.
	/// </summary>
	bool _curtain_closing;

	#endregion

	#region quit
	GameObject _obj_sit;
	GameObject _obj_sit_quit;
	TweenAlpha _twa_sit_black;
	#endregion

	Dictionary<FxDisplayTexture, UITexture> _dic_fx_textures = new Dictionary<FxDisplayTexture, UITexture>();

	/// <summary>
	/// Binds every widget by path and resets state. Path names must match the prefab exactly,
	/// because lookups such as Find(...).GetComponent are not null-checked.
	/// </summary>
	protected override void V_Create ()
	{
		UnityEngine.Random.InitState ((int)DateTime.UtcNow.Ticks);

		_npc_icons = new List<Texture2D> (2);
		_npc_icons.Add(ResourcesBundleLoader.Load("_icon/guestProfile/npc_lala") as Texture2D);
		_npc_icons.Add(ResourcesBundleLoader.Load("_icon/guestProfile/npc_ss") as Texture2D);

		var args = new ArrayList ();
		args.Add (_npc_icons);
		// Shares the NPC icon list with other listeners; SetInfo indexes the same list by
		// ProfileImage for seat 0.
		MonopolySubject.Instance.SubjectNotify (MonopolyNotify.SET_NPC_ICONS, args);

		Init ();

		_obj_desc = bindGameObject ("bottom_anchor/_description/bg");

		_obj_draw_root = bindGameObject ("draw");
		Transform order_card = bindGameObject ("draw/cards").transform;
		_twa_draw_root_out = _obj_draw_root.GetComponent<TweenAlpha> ();
		_twa_draw_bg_in = bindGameObject ("draw/black").GetComponent<TweenAlpha> ();
		_twa_draw_title = bindGameObject ("draw/title").GetComponent<TweenAlpha> ();
		_list_order_backs = new List<GameObject> (MonopolyDefine.SERVER_PLAYERS);
		_list_order_cards_twss = new List<TweenScale[]> (MonopolyDefine.SERVER_PLAYERS);
		_list_order_subcards_twss = new List<TweenScale[]> (MonopolyDefine.SERVER_PLAYERS);
		_list_order_number_twas = new List<TweenAlpha[]> (MonopolyDefine.SERVER_PLAYERS);
		_list_order_number = new List<UISprite> (MonopolyDefine.SERVER_PLAYERS);
		// Expects children named "_mnpl_order_card_0" up to SERVER_PLAYERS - 1 under "draw/cards",
		// each with "back" and "front/number".
		for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++) {
			var order_card_target = order_card.Find ("_mnpl_order_card_" + i);
			_list_order_backs.Add (order_card_target.Find ("back").gameObject);
			_list_order_cards_twss.Add (order_card_target.GetComponents<TweenScale> ());    
			_list_order_subcards_twss.Add (order_card_target.GetComponentsInChildren<TweenScale> ());   
			_list_order_number_twas.Add (order_card_target.GetComponentsInChildren<TweenAlpha> ());    
			_list_order_number.Add (order_card_target.Find ("front/number").GetComponent<UISprite> ());
		}

		_infos_by_seatID = new Dictionary<int, Info> (4);
		// Builds four seat cards, each bound under its slot path from seatToUI.
		for (int i = 0; i < 4; i++) {
			var infoPath = string.Format ("_mnpl_info ({0})", seatToUI[i]);
			var info = new Info ();
			info.Obj = bindGameObject (infoPath);
			info.BG = bindSprite (infoPath + "/bg");
			info.Broken = bindSprite (infoPath + "/broken_anchor/sprite");
			info.Name = bindLabel (infoPath + "/name");
			info.Cash = bindLabel (infoPath + "/cash_number_anchor/label");
			info.Asset = bindLabel (infoPath + "/asset_number_anchor/label");
			var twps = info.Obj.GetComponents<TweenPosition> ();
			info.InOutTween = twps [0];
			// The UI slot 0 card is expected to carry only one TweenPosition, so it gets no
			// ClickTween.
			if (seatToUI[i] != 0) {
				info.ClickTween = twps [1];
			}
			info.Dice = bindGameObject (infoPath + "/dice").GetComponent<FenmeRel_AdvancedSpriteAnimaiton> ();
			info.profileImage = bindTexture (infoPath + "/face_anchor/face");
			info.CashScroll = info.Cash.transform.GetComponent<cs_monopoly_scroll_value> ();
			info.AssetScroll = info.Asset.transform.GetComponent<cs_monopoly_scroll_value> ();
			info.Cash.text = "0";
			info.Asset.text = "0";
			info.Dice.enabled = false;
			// Seat 1 gets the "playerheadblankup" sprite; every other seat gets "playerheadblank".
			info.BG.spriteName = "playerheadblank" + (i == 1 ? "up" : string.Empty);
			info.InOutTween.ResetToBeginning ();
			info.InOutTween.enabled = false;
			info.ChipReference = bindGameObject ("chip_refs/chip_ref_" + seatToUI[i]).transform;
			info.ChipReferenceM = bindGameObject ("chip_refs/chip_ref_m_" + seatToUI[i]).transform;
			_infos_by_seatID.Add (i, info);
		}

		_active_auto = 0;

		Transform auto_options = bindGameObject ("auto_menu/options").transform;
		int len = auto_options.childCount;
		// HasKey is read before SetInt writes the value back, so only the very first run sees no
		// key and opens the auto menu at startup.
		_auto_haskey = PlayerPrefs.HasKey ("MonopolyAutoRematch2");
		_auto_count = PlayerPrefs.GetInt ("MonopolyAutoRematch2", 0);
		PlayerPrefs.SetInt ("MonopolyAutoRematch2", _auto_count);
		// Index 0 is the rematch checkbox and indices 1 to len are the auto types, so a type value
		// can be used directly as a list index.
		_list_checks = new List<UISprite> (len + 1);
		_list_check_boxes = new List<GameObject> (len + 1);
		_list_checks.Add (bindSprite ("auto_menu/_mnpl_auto_option (0)/checkbox_check"));
		_list_check_boxes.Add (bindGameObject ("auto_menu/_mnpl_auto_option (0)/checkbox_bg"));
		_list_checks [0].enabled = _auto_count == 0 ? false : true;

		for (int i = 1; i < len + 1; i++) {
			var auto = auto_options.Find (string.Format ("_mnpl_auto_option ({0})", i));
			_list_checks.Add (auto.Find ("checkbox_check").GetComponent<UISprite> ());
			_list_check_boxes.Add (auto.Find ("checkbox_bg").gameObject);
			// The stored type (default 2) decides which type box starts checked.
			if (i == PlayerPrefs.GetInt ("MonopolyAutoType", 2)) {
				_list_checks [i].enabled = true;
			} else {
				_list_checks [i].enabled = false;
			}
		}
		_obj_auto_button = bindGameObject ("bottom_anchor/_auto/bg");
		_obj_auto_menu = bindGameObject ("auto_menu/bg");
		_sprite_auto = bindSprite ("bottom_anchor/_auto/bg");
		_lcz_auto = bindGameObject ("bottom_anchor/_auto/label").GetComponent<UILocalize> ();
		_lcz_auto_outline = bindGameObject ("bottom_anchor/_auto/label_outline").GetComponent<UILocalize> ();
		_label_auto_outline = bindLabel ("bottom_anchor/_auto/label_outline");
		_twp_auto = bindGameObject ("auto_menu").GetComponent<TweenPosition> ();
		if (!_auto_haskey) {
			_twp_auto.PlayForward ();
		}

		_label_round_count = bindLabel ("bottom_anchor/_round/label_number");

		_origin = new GameObject ("Origin").transform;
		_3d_root = GameObject.Find ("3DLayer");
		_3d_camera = _3d_root.GetComponent<Camera> ();
		_3d_camera.enabled = true;
		// A 1280x800 temporary texture shared by the flying-coin and jackpot-coin UITextures;
		// V_Destroy releases it.
		_rt_effect = RenderTexture.GetTemporary (1280, 800);
		_3d_camera.targetTexture = _rt_effect;
		_tex_chip_effect = bindGameObject ("effects/fx_tex_chip").GetComponent<UITexture> ();
		_tex_chip_effect.mainTexture = _rt_effect;
		_dic_fx_textures.Add (FxDisplayTexture.FlyingCoin, _tex_chip_effect);
		_flying_chip = _3d_root.transform.Find ("chip_effect").gameObject;
		_flying_gold_pool = new Dictionary<FlyingObject, DateTime> ();

		_panel_jp_root = bindGameObject ("jp").GetComponent<UIPanel> ();
		_ps_jpv2 = _3d_root.transform.Find ("chip_jp").GetComponent<ParticleSystem> ();
		_obj_jpv2 = bindGameObject ("jp/_mnpl_jpv2");
		_obj_dcjpv2 = bindGameObject ("jp/_mnpl_dcjpv2");
		_obj_jpv2_share = bindGameObject ("jp/button_share");
		_sprite_dcjpv2_main = bindSprite ("jp/_mnpl_dcjpv2/main");
		_sprite_dcjpv2_title = bindSprite ("jp/_mnpl_dcjpv2/title");
		_tex_jpv2_refcoin = bindGameObject ("jp/fx_tex_coin").GetComponent<UITexture> ();
		_tex_jpv2_refcoin.mainTexture = _rt_effect;
		_tex_jpv2_refcoin.enabled = false;
		_dic_fx_textures.Add(FxDisplayTexture.JP, _tex_jpv2_refcoin);
		_msv_jpv2_num = bindGameObject ("jp/_mnpl_jpv2/number").GetComponent<cs_monopoly_scroll_value> ();
		_msv_dcjpv2_num = bindGameObject ("jp/_mnpl_dcjpv2/number").GetComponent<cs_monopoly_scroll_value> ();
		_obj_jpv2_close = bindGameObject ("jp/butotn_close");

		_ani_curtain_left = bindGameObject ("curtain/left").GetComponents<FenmeRel_AdvancedSpriteAnimaiton> ();
		_ani_curtain_right = bindGameObject ("curtain/right").GetComponents<FenmeRel_AdvancedSpriteAnimaiton> ();

		_obj_sit = bindGameObject ("sit");
		_twa_sit_black = bindGameObject ("sit/black").GetComponent<TweenAlpha> ();
		_obj_sit_quit = bindGameObject ("sit/anchor_bottom/button_quit");

		// Overlays are hidden by moving them to FAR_AWAY rather than deactivating them, and are
		// shown again by moving them to Vector3.zero or a fixed position.
		_obj_draw_root.transform.localPosition = MonopolyDefine.FAR_AWAY;
		_panel_jp_root.transform.localPosition = MonopolyDefine.FAR_AWAY;
		_obj_jpv2_close.transform.localPosition = MonopolyDefine.FAR_AWAY;
		_obj_jpv2_share.transform.localPosition = MonopolyDefine.FAR_AWAY;
		_obj_sit.transform.localPosition = MonopolyDefine.FAR_AWAY;
		FxSelectDisplayTexture (FxDisplayTexture.FlyingCoin);

		setOrder (DefNguiOrder.MONOPOLY_INFOS);
	}

	/// <summary>
	/// Handles clicks and presses. It returns true for the auto button, share without login, quit
	/// and auto-type clicks; every other event, including the description and close clicks, returns
	/// false.
	/// </summary>
	protected override bool V_OnNguiWndEvent (aNguiEvent e)
	{
		if (e.evnetType == NguiEventType.onClick) {
			// common
			if (e.fromGameObj.Equals (_obj_auto_button)) {
				ToggleAuto ();
				return true;
			}
			if (e.fromGameObj.Equals (_obj_desc)) {
				PaytableCreateSubject.Instance.SubjectNotify (PaytableCreateNotify.CREATE, null);
			}
			// JP
			else if (e.fromGameObj.Equals (_obj_jpv2_close)) {
				HideJP ();
			}
			// JP shareButton
			else if (e.fromGameObj.Equals (_obj_jpv2_share)) {
				// Without a social login the popup simply closes. With publish permission it posts
				// the image captured when the Main state ended, then closes. Otherwise it asks for
				// permission and leaves the popup open so the button can be pressed again.
				var sn = cs_main.getInstance.getCsGs;
				if (sn.isFacebookLogin () == false) {
					HideJP();
					return true;
				}
				if (sn.checkPublishPermissions () == true) {
					sn.postImageToSN ();
					HideJP ();
				}
				else {
					sn.LogInWithPublishPermissions ();
				}
			} else if (e.fromGameObj.Equals (_obj_auto_menu)) {
				_twp_auto.PlayReverse ();
			}
			// 종료.
			else if (e.fromGameObj.Equals(_obj_sit_quit)) {
				CommonSubject.Instance.SubjectNotify(CommonSubjectNotify.MONOPOLY_QUIT, null);
				return true;
			} else {
				// auto 체크박스.
				if (e.fromGameObj.Equals (_list_check_boxes [0])) {
					if (_auto_count == 0) {
						_auto_count = 1;
						_list_checks [0].enabled = true;
						PlayerPrefs.SetInt ("MonopolyAutoRematch2", _auto_count);
					} else {
						_auto_count = 0;
						_list_checks [0].enabled = false;
						PlayerPrefs.SetInt ("MonopolyAutoRematch2", _auto_count);
					}
				}
				// auto 타입 체크박스.
				for (int i = 1; i < _list_check_boxes.Count; i++) {
					if (e.fromGameObj.Equals (_list_check_boxes [i])) {
						// Clicking the type that is already stored does nothing.
						var getPrefType = PlayerPrefs.GetInt ("MonopolyAutoType", 2);
						if(i == getPrefType){
							return true;
						}
						for (int j = 1; j < _list_checks.Count; j++) {
							if (i == j) {
								_list_checks [j].enabled = true;
								PlayerPrefs.SetInt ("MonopolyAutoType", i);
								// While auto play runs, the new type takes effect at once and goes
								// to the server; when it is off, only the preference changes.
								if(_active_auto != 0){
									_active_auto = i;
									// AUTO 설정 서버 전송..
		
									cs_net_sender_monopoly.getInstance.SendAutoPlay (_active_auto);

									ArrayList args = new ArrayList ();
									args.Add (_active_auto);
									MonopolySubject.Instance.SubjectNotify (MonopolyNotify.ASK_AUTOMATION, args);
								}
							} else {
								_list_checks [j].enabled = false;
							}
						}
						return true;
					}
				}

				// Clicking any card back reveals the draw, with that card as the chosen one.
				for (int i = 0; i < _list_order_backs.Count; i++) {
					if (e.fromGameObj.Equals (_list_order_backs [i])) {
						RevealDraw (i);
					}
				}
				for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++) {
				// UI에는 자신이 1 값으로 들어가도록 매칭
				if (seatToUI[i] == 0)	// ignore self
					continue;
					var info = _infos_by_seatID [i];
					// 팝업 클릭시 필요한 소스.
					if (e.fromGameObj.Equals (info.BG.gameObject)) {
					}
				}
			}
		} else if (e.evnetType == NguiEventType.onPress) {
			// Records when the auto button goes down; releasing it clears _auto_press, so a press
			// shorter than one second never opens the menu.
			if (e.fromGameObj.Equals (_obj_auto_button)) {
				if ((Boolean)e.value) {
					_dt_auto_delay = DateTime.UtcNow;
					_auto_press = 1;
				} else {
					_auto_press = 0;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Reacts only to MONOPOLY subject notifications, and each case reads its own fixed argument
	/// positions.
	/// </summary>
	protected override void V_OnNguiBridge (Subject suject, int notify_kind, ArrayList args)
	{
		if (suject.getSubjectKind () == SubjectKind.MONOPOLY) {
			switch (notify_kind) {
			// Arguments 1 to 6 and 8 carry order, seat-to-order table, base bet, own seat, own
			// info, new-game flag and max bet. A new game shows the draw cards, and with auto play
			// on it also starts the auto-reveal timer. A resumed game skips the draw and fills the
			// seat cards at once.
			case MonopolyNotify.GAME_SETTING:
				_debug_flag_gamestart = true;
				cs_main.getInstance.getCsAudioM.playBGMusic (101);
				// If a close is still running, the curtain is opened later by CURTAIN_ALL_OPEN,
				// which now sees _debug_flag_gamestart set.
				if (!_curtain_closing)
					PlayCurtainAnimation (false);
				_my_order = (int)args [1];
				_seatID2Order = (int[])args [2];
				_bet_base_p = (long)args [3];
				_my_seatID = (int)args [4];
				_me = (MONOPOLY_PLAYER_INFO)args [5];
				_new_game = (bool)args [6];
				_bet_max = (int)args [8];

				if (_new_game) {
					_obj_draw_root.transform.localPosition = Vector3.zero;
					_twa_draw_title.ResetToBeginning ();
					_twa_draw_bg_in.PlayForward ();
					_twa_draw_root_out.PlayReverse ();
					if (_active_auto != 0) {
						_check_draw = true;
						_draw_timer = DateTime.UtcNow;
					}
				} else {
					_obj_draw_root.transform.localPosition = MonopolyDefine.FAR_AWAY;
					_draw_order_done = true;
					SetInfos ();
					UpdateFocus ();
					MonopolySubject.Instance.SubjectNotify (MonopolyNotify.SET_MAIN_PLAYER_ROLL);
				}
				break;
			// Arguments: seat, cash, asset.
			case MonopolyNotify.BROAD_CAST_MONEY:
				var target = (int)args [0];
				SetCash (target, (long)args [1]);
				SetAsset (target, (long)args [2]);
				break;
			// From round 40 on, the Round music flag is added and MUSIC_SPEED is broadcast again
			// on every roll notice.
			case MonopolyNotify.GAME_ROLL_INFO:
				_round = (int)args [0];
				_label_round_count.text = _round.ToString ();
				_current_seatID = (int)args [1];
				if (_round >= 40) {
					_music_speed_factors |= MusicSpeedFactors.Round;
					var rms_args = new System.Collections.ArrayList ();
					rms_args.Add (_music_speed_factors);
					MonopolySubject.Instance.SubjectNotify (MonopolyNotify.MUSIC_SPEED, rms_args);
				}
				if (_draw_order_done) {
					UpdateFocus ();
				}
				break;
			// The first roll finishes the draw if it was not revealed here. It fills the seats and
			// sets colours, and the order-0 seat also gets an outlined cash label.
			case MonopolyNotify.GAME_ROLLING:
				_can_spin = false;
				if (!_draw_order_done) {
					_draw_order_done = true;
					SetInfos ();
					UpdateFocus ();
					for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++) {
						int order = _seatID2Order [i];
						var info = _infos_by_seatID [i];
						info.BG.spriteName = MonopolyDefine.PlayerSpriteByOrder [order] + MonopolyDefine.GetInfoSpriteNamePostfix (i, _my_seatID);
						info.Name.color = MonopolyDefine.InfoTextColorByOrder [order];
						info.Asset.color = MonopolyDefine.InfoTextColorByOrder [order];
						info.Cash.color = MonopolyDefine.InfoTextColorByOrder [order];
						if (order == 0) {
							info.Cash.effectStyle = UILabel.Effect.Outline8;
							info.Cash.effectColor = MonopolyDefine.InfoTextColorByOrder [order];
						} else {
							info.Cash.effectStyle = UILabel.Effect.None;
						}
					}
					MonopolySubject.Instance.SubjectNotify (MonopolyNotify.SET_MAIN_PLAYER_ROLL);
				}
				int target3 = (int)args [0];
				var results = (List<int>)args [2];		// 서버로 부터 전달된 값.
				// 스페셜 JP일 경우.
				if (target3 == _my_seatID && results [0] == results [1]) {
					if (results [0] == (int)MonopolyBetLineIndex.MJP || results [0] == (int)MonopolyBetLineIndex.DCJP1 || results [0] == (int)MonopolyBetLineIndex.DCJP2) {
						_is_monopoly_jp = results[0] - (int)MonopolyBetLineIndex.MJP;
					}
				}
				break;
			case MonopolyNotify.MONOLAYER_CARD_MISSION:
				MNPLCard pinfo = (MNPLCard)args [0];
				var act = pinfo.Act;
				var param = pinfo.ActParam;
				// Stores the seat and amount of a money card for the next SPLIT_FORTUNE_EFFECT; a
				// SEMAPHORE card marks a split fortune instead.
				if (act == (int)Act.MONEY) {//돈 받기.
					_card_money_seatID = _current_seatID;
					_card_money_param = param;
				} else if (act == (int)Act.SEMAPHORE) {//다같이 월급받기
					_card_split_fortune = true;
				}
				break;
			case MonopolyNotify.MONOLAYER_SKIP_BONUS:
				break;
			case MonopolyNotify.FLYING_MONEY:
				// Flies one coin from the payer's chip reference to the receiver's.
				int fromSeat = (int)args [0];
				int toSeat = (int)args [1];
				var from = _infos_by_seatID [fromSeat].ChipReference;
				var to = _infos_by_seatID [toSeat].ChipReference;
				var droppedCoin = GetFlyingChip ();
				droppedCoin.Play (from, to, null);
				break;
			// In auto mode the curtain closes here. In manual mode it closes on
			// CLEAR_MONOLAYER_POPUP.
			case MonopolyNotify.ROLL_IS_DONE:
				if (_active_auto != 0) {
					PlayCurtainAnimation (true);
				}
				_twa_draw_bg_in.PlayReverse ();
				_twa_draw_root_out.PlayReverse ();
				break;
			case MonopolyNotify.SHOW_SPIN_BUTTON:
				_can_spin = true;
				break;
			case MonopolyNotify.GAME_IS_OVER:
				break;
			// Sends a replay request only when rematch is on, then broadcasts
			// CLEAR_MONOLAYER_POPUP, the same notification this panel answers with Reset.
			case MonopolyNotify.REQ_AUTOPLAY:
				if (_auto_count > 0) {
					cs_net_sender_monopoly.getInstance.SendReplay ();
					MonopolySubject.Instance.SubjectNotify (MonopolyNotify.CLEAR_MONOLAYER_POPUP);
				}
				break;
			// Arguments: seat, jackpot type, prize. The popup starts only if GAME_ROLLING flagged
			// a jackpot beforehand.
			case MonopolyNotify.FLYING_JP:
				_jp_seatID = (int)args [0];
				_jp_type = (int)args [1];
				_jp_prize = (long)args [2];
				TryShowMonopolyJP ();
				break;
			case MonopolyNotify.CLEAR_MONOLAYER_POPUP:
				if (_active_auto == 0) {
					PlayCurtainAnimation (true);
				}
				Reset ();
				break;
			case MonopolyNotify.MUSIC_SPEED:
				_music_speed_factors = (MusicSpeedFactors)args [0];
				break;
			case MonopolyNotify.ASK_ALL_FIELDS_REBET:
				Debug.LogError ("Some thing is very wrong. Check cs_monopoly_notifier.");
				break;
			case MonopolyNotify.SPLIT_FORTUNE_EFFECT:
				// A positive money card flies a coin from _origin to the seat; zero or a negative
				// amount flies it from the seat to _origin. For example, +500 goes to the seat and
				// -500 goes away from it. The seat is then cleared so the coin plays once.
				if (_card_money_seatID != -1) {
					var info = _infos_by_seatID [_card_money_seatID];
					var coin = GetFlyingChip ();
					if (_card_money_param > 0) {
						coin.Play (_origin, info.ChipReference, null);
					} else {
						coin.Play (info.ChipReference, _origin, info.ChipReferenceM);
					}
					_card_money_seatID = -1;
				}
				if (_card_split_fortune) {
					_card_split_fortune = false;
					ShowSplitFortuneEffect ();
				}
				break;
			case MonopolyNotify.SET_MAIN_PLAYER_ROLL:
				_obj_draw_root.transform.localPosition = MonopolyDefine.FAR_AWAY;
				break;
			case MonopolyNotify.FORCE_MOVE_TO_BYPOS:
				break;
			case MonopolyNotify.CURTAIN_ALL_OPEN:
				PlayerPrefs.Save ();
				GC.Collect ();
				// 맨처음 init시에는 curtain_opening이 없어서 curtain이 계속 닫혀 있는 상태.
				// 따라서 _debug_flag_gamestart 유무에 따라 검정 화면 초기화.
				if (_debug_flag_gamestart && _curtain_closing) {
					PlayCurtainAnimation (false);
				}
				// Cleared whether or not the opening animation was played.
				_curtain_closing = false;
				break;
			// Turns off both closing and both opening curtain animations.
			case MonopolyNotify.CURTAIN_UNABLE:
				_ani_curtain_left [0].enabled = false;
				_ani_curtain_left [1].enabled = false;
				_ani_curtain_right [0].enabled = false;
				_ani_curtain_right [1].enabled = false;
				break;
			}
		}
	}

	protected override void V_postVisible (bool isVisible)
	{

	}

	/// <summary>
	/// Detaches the render texture from the camera and the chip texture before releasing it.
	/// </summary>
	protected override void V_Destroy ()
	{
		if (_3d_camera != null) {
			_3d_camera.enabled = false;
			_3d_camera.targetTexture = null;
		}
		_tex_chip_effect.mainTexture = null;
		RenderTexture.ReleaseTemporary (_rt_effect);
		_rt_effect = null;
	}

	/// <summary>
	/// Runs Init first, so the blank-head suffix is computed with the default seat 1. It then
	/// slides every card out, clears per-seat values and rewinds the draw card tweens so the next
	/// new game can play them again.
	/// </summary>
	void Reset ()
	{
		Init ();
		for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++) {
			var info = _infos_by_seatID [i];
			info.BG.spriteName = "playerheadblank" + MonopolyDefine.GetInfoSpriteNamePostfix (i, _my_seatID);
			info.InOutTween.PlayReverse ();
			info.InfoFull = true;
			info.Broken.enabled = false;
			info.Dice.enabled = false;
			info.OldCash = -1L;
			info.lAsset = 0L;
			info.profileImage.enabled = false;
		}

		for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++) {
			foreach (var ss in _list_order_subcards_twss[i]) {
				ss.ResetToBeginning ();
				ss.enabled = false;
			}
			foreach (var tas in _list_order_number_twas [i]) {
				tas.ResetToBeginning ();
				tas.enabled = false;
			}
		}
		_label_round_count.text = "0";
	}

	/// <summary>
	/// Each call polls the four timer-driven behaviours in a fixed order.
	/// </summary>
	public void Update ()
	{
		UpdateCheckDraw ();
		UpdateWaitSplitEffect ();
		UpdateAutoPress ();
		UpdateJP ();
	}

	/// <summary>
	/// Auto mode picks card 0 once the draw has been shown for more than SHOW_DRAW_ORDER_SEC.
	/// </summary>
	void UpdateCheckDraw ()
	{
		if (_check_draw && !_draw_order_done) {
			if (DateTime.UtcNow.Subtract (_draw_timer).TotalSeconds > SHOW_DRAW_ORDER_SEC) {
				RevealDraw (0);
			}
		}
	}

	/// <summary>
	/// Coins flew from every seat to _origin in ShowSplitFortuneEffect; after SHOW_DRAW_ORDER_SEC,
	/// one coin flies back from _origin to each seat.
	/// </summary>
	void UpdateWaitSplitEffect ()
	{
		if (_wait_for_split_effect) {
			if (DateTime.UtcNow.Subtract ( _spit_fortune_time).TotalSeconds > SHOW_DRAW_ORDER_SEC) {
				_wait_for_split_effect = false;
				for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++) {
					var info = _infos_by_seatID [i];
					var coin = GetFlyingChip ();
					coin.Play (_origin, info.ChipReference, null);
				}
			}
		}
	}

	void UpdateAutoPress ()
	{
		if (_auto_press == 1) {
			if (DateTime.UtcNow.Subtract (_dt_auto_delay).TotalSeconds < 1.0) {
				return;
			} else {
				_twp_auto.PlayForward ();
				_auto_press = 0;
			}
		}
	}

	/// <summary>
	/// Normal timeline: 1 s after the trigger DoShowJP starts the count-up; 15 s later the screen
	/// is captured and the buttons appear; 1 s later emission stops; 2 s later the state is Idle.
	/// That is about 19 s in all. The fast-forward path shows everything in one frame, stops
	/// emission after 0.5 s and goes idle 2 s later.
	/// </summary>
	void UpdateJP ()
	{
		switch (_jp_state) {
		case JpState.Idle:
			break;
		case JpState.PreMain:
			if (DateTime.UtcNow.Subtract (_jp_timer).TotalSeconds > 1.0) {
				_jp_state = JpState.Main;
				_jp_timer = DateTime.UtcNow;
				DoShowJP (false);
			}
			break;
		case JpState.Main:
			if (DateTime.UtcNow.Subtract (_jp_timer).TotalSeconds > 15.0) {
				_jp_state = JpState.PostMain;
				_jp_timer = DateTime.UtcNow;
				// Get Resource
				cs_main.getInstance.getCsGs.screenPostImage();
				_obj_jpv2_share.transform.localPosition = _JPV2_SHARE;
				_obj_jpv2_close.transform.localPosition = _JPV2_CLOSE;
			}
			break;
		case JpState.PostMain:
			if (DateTime.UtcNow.Subtract (_jp_timer).TotalSeconds > 1.0) {
				_jp_state = JpState.ParticleFinish;
				_jp_timer = DateTime.UtcNow;
				StopEmitJpCoin ();
			}
			break;
		case JpState.FastForwardMain:
			_jp_state = JpState.FastForwardPostMain;
			_jp_timer = DateTime.UtcNow;
			DoShowJP (true);
			break;
		case JpState.FastForwardPostMain:
			if (DateTime.UtcNow.Subtract (_jp_timer).TotalSeconds > .5) {
				_jp_state = JpState.ParticleFinish;
				_jp_timer = DateTime.UtcNow;
				StopEmitJpCoin ();
			}
			break;
		case JpState.ParticleFinish:
			if (DateTime.UtcNow.Subtract (_jp_timer).TotalSeconds > 2.0) {
				_jp_state = JpState.Idle;
				_jp_timer = DateTime.UtcNow;
				// Hides the popup by itself only if auto play is on again at this point;
				// TryShowMonopolyJP turned it off, so otherwise the close button is needed.
				if(_active_auto != 0){
					HideJP ();
				}
			}
			break;
		}
	}

	/// <summary>
	/// Finishes the draw, tells the server, and turns every card. Only two values are used: the
	/// chosen card shows the player's own place and all others show the other one. With _my_order
	/// 0, the chosen card gets "card_turntext_01" in order-0 colour and the rest get
	/// "card_turntext_02" in order-1 colour; with any other order the values swap.
	/// </summary>
	void RevealDraw (int selection)
	{
		_check_draw = false;
		_draw_order_done = true;
		cs_net_sender_monopoly.getInstance.SendGetOrder ();
		if (_active_auto != 0)
			cs_net_sender_monopoly.getInstance.SendAutoPlay (_active_auto);
		cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel ("au_mono_19");
		SetInfos ();
		UpdateFocus ();
		_twa_draw_title.PlayForward ();
		var cardValueSpritePrefix = "card_turntext_0";
		for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++) {
			if (selection == i) {
				_list_order_number [i].spriteName = cardValueSpritePrefix + (_my_order == 0 ? "1" : "2");
				_list_order_cards_twss [i] [0].PlayForward ();
				_list_order_number [i].color = MonopolyDefine.PlayerColorByOrder [_my_order == 0 ? 0 : 1];
			} else {
				_list_order_number [i].spriteName = cardValueSpritePrefix + (_my_order == 0 ? "2" : "1");
				_list_order_cards_twss [i] [1].PlayForward ();
				_list_order_number [i].color = MonopolyDefine.PlayerColorByOrder [_my_order == 0 ? 1 : 0];
			}
		}
	}

	/// <summary>
	/// Fills every seat card from the game model's player info for that seat.
	/// </summary>
	void SetInfos ()
	{
		for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++) {
			var info = cs_main.getInstance.getCsMonopoly.GetPlayerInfo (i);
			SetInfo (i, info.Name, i + 1, info);
		}
	}

	/// <summary>
	/// Seat 0's face comes from the NPC icon list indexed by ProfileImage; other seats load through
	/// ShowFace. A seat with AccID 0 and no name falls back to the blank head sprite, overriding
	/// the order sprite set above.
	/// </summary>
	void SetInfo (int seatID, string name, int position, MONOPOLY_PLAYER_INFO infoRef)
	{
		var info = _infos_by_seatID [seatID];
		info.Name.text = name;
		info.MPIRef = infoRef;
		if (seatID == 0)
		{
			var texture = _npc_icons[infoRef.ProfileImage];
			info.profileImage.mainTexture = texture;
		}
		else
		{
			ShowFace (info.profileImage.gameObject, infoRef.WebType, infoRef.WebUID, infoRef.ProfileImage, infoRef.Name);
		}
		var order = _seatID2Order [seatID];
		info.BG.spriteName = MonopolyDefine.PlayerSpriteByOrder [order] + MonopolyDefine.GetInfoSpriteNamePostfix (seatID, _my_seatID);
		info.Name.color = MonopolyDefine.InfoTextColorByOrder [order];
		info.Asset.color = MonopolyDefine.InfoTextColorByOrder [order];
		info.Cash.color = MonopolyDefine.InfoTextColorByOrder [order];
		info.Cash.effectColor = MonopolyDefine.InfoTextColorByOrder [order];
		info.InOutTween.PlayForward ();
		info.profileImage.enabled = true;
		if (info.MPIRef.AccID == 0 && string.IsNullOrEmpty (info.MPIRef.Name)) {
			info.BG.spriteName = "playerheadblank";
		}
	}

	/// <summary>
	/// Web type 0 needs a digits-only UID. The face object is renamed to that UID before
	/// showProfileImage is called on it. Other web types show the local profile image, except for
	/// the name "Guest", which hides the face.
	/// </summary>
	void ShowFace (GameObject face, int webType, string webUID, int profileImage, string name)
	{
		if (face == null) {
			return;
		}
		var ui = face.GetComponent<UITexture> ();
		if (ui == null) {
			return;
		}
		if (webType == 0) {
			if (!string.IsNullOrEmpty (webUID) && GMethod.IsDigitsOnly (webUID)) {
				ui.enabled = true;
				face.name = webUID;
				cs_main.getInstance.getCsWS.showProfileImage (face, 1);
			}
		} else {
			if (name.CompareTo ("Guest") != 0) {
				ui.enabled = true;
				GMethod.showLocalProfileImage (face, profileImage, 1);
			} else {
				ui.enabled = false;
			}
		}
	}

	/// <summary>
	/// Moves the dice animation from the previously focused seat to the current one and remembers
	/// the current seat for the next call.
	/// </summary>
	void UpdateFocus ()
	{
		if (_last_seatID != -1) {
			var lastInfo = _infos_by_seatID [_last_seatID];
			lastInfo.Dice.enabled = false;
		}
		var info = _infos_by_seatID [_current_seatID];
		info.Dice.EnableAndPlay ();
		_last_seatID = _current_seatID;
	}

	/// <summary>
	/// Scrolls the cash label to the new value over 1.0 s and shows a gain or loss label when the
	/// value changed. A seat is low when its cash is above 0 but below base bet × max bet × 0.3.
	/// With base 100 and max 1000 the threshold is 30,000, so 20,000 counts and 0 does not.
	/// MUSIC_SPEED is broadcast only when the Cash flag changes.
	/// </summary>
	void SetCash (int seatID, long cash)
	{
		var info = _infos_by_seatID [seatID];
		info.CashScroll.Fire (cash, 1.0, cs_monopoly_scroll_value.Format.ABBREVIATE, string.Empty);
		if (info.OldCash != -1 && info.OldCash != cash) {
			SetAddMoneyAnime (seatID, cash - info.OldCash);
		}
		info.OldCash = cash;

		bool hazard = false;
		for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++) {
			info = _infos_by_seatID [i];
			if (info.OldCash > 0L && info.OldCash < (_bet_base_p * _bet_max * 0.3)) {
				hazard = true;
			}
		}
		if (hazard && (_music_speed_factors & MusicSpeedFactors.Cash) == MusicSpeedFactors.None) {
			_music_speed_factors |= MusicSpeedFactors.Cash;
			var msf_args = new System.Collections.ArrayList();
			msf_args.Add(_music_speed_factors);
			MonopolySubject.Instance.SubjectNotify(MonopolyNotify.MUSIC_SPEED, msf_args);
		} else if (!hazard && (_music_speed_factors & MusicSpeedFactors.Cash) == MusicSpeedFactors.Cash) {
			// XOR clears the flag here because the branch already checked that it was set.
			_music_speed_factors ^= MusicSpeedFactors.Cash;
			var msf_args = new System.Collections.ArrayList();
			msf_args.Add(_music_speed_factors);
			MonopolySubject.Instance.SubjectNotify(MonopolyNotify.MUSIC_SPEED, msf_args);
		}
	}

	/// <summary>
	/// Shows the broken marker when a seat with player info reaches zero assets.
	/// </summary>
	void SetAsset (int seatID, long asset)
	{
		var info = _infos_by_seatID [seatID];
		info.lAsset = asset;
		if (asset == 0L && info.MPIRef != null) {
			info.Broken.enabled = true;
		} else {
			info.Broken.enabled = false;
		}
	}

	/// <summary>
	/// Adding puts "[Auto]" in front of the label text; removing strips every "[Auto]" from it.
	/// </summary>
	void SetName (int seatID, bool addAuto)
	{
		var info = _infos_by_seatID [seatID];
		var name = info.Name.text;
		if (addAuto) {
			name = "[Auto]" + name;
		} else {
			name = name.Replace ("[Auto]", string.Empty);
		}
		info.Name.text = name;
	}

	/// <summary>
	/// Proceeds only after GAME_ROLLING flagged a jackpot. A missing seat, type or prize logs an
	/// error and returns with the flag kept; a type mismatch is only logged. Auto play is switched
	/// off so the popup waits for the player, and the flag is cleared so one roll shows one popup.
	/// </summary>
	void TryShowMonopolyJP ()
	{
		if (_is_monopoly_jp != -1) {
			if (_jp_seatID == -1) {
				Debug.LogError ("jp error 1");
				return;
			}
			if (_jp_type == -1) {
				Debug.LogError ("jp error 2");
				return;
			}
			if (_jp_prize == 0) {
				Debug.LogError ("jp error 3");
				return;
			}
			if (_is_monopoly_jp != _jp_type) {
				Debug.LogError ("jp type not match");
			}
			if (_active_auto != 0) {
				ToggleAuto ();
			}
			_jp_state = JpState.PreMain;
			_jp_timer = DateTime.UtcNow;
			_is_monopoly_jp = -1;
		}
	}

	/// <summary>
	/// Type 0 uses the jpv2 display. Types 1 and 2 use the dcjpv2 display with the "megawin_c" or
	/// "megawin_d" sprite. Fast forward sets the final prize at once with 1 s of particles; the
	/// normal path counts up from 0 over 14.5 s with 17 s of particles. Both paths hide the
	/// buttons, lower the background music and play a sound for the type.
	/// </summary>
	void DoShowJP (bool fastForward)
	{
		bool isv2mini = _jp_type == 0;
		FxSelectDisplayTexture (FxDisplayTexture.JP);
		//效果 텍스트.
		_panel_jp_root.transform.localPosition = Vector3.zero;
		_obj_jpv2.SetActive (isv2mini);
		_obj_dcjpv2.SetActive (!isv2mini);
		if (!isv2mini) {
			_sprite_dcjpv2_main.spriteName = (_jp_type == 1 ? "megawin_c" : "megawin_d");
		}
		var titleMO = (_jp_type == 1 ? "1324" : "1323");
		// The title sprite name is read from localization, key "1324" for type 1 and "1323"
		// otherwise.
		_sprite_dcjpv2_title.spriteName = Localization.Get (titleMO, true);
		// 금액.
		cs_monopoly_scroll_value msv_num;
		if (isv2mini) {
			msv_num = _msv_jpv2_num;
		} else {
			msv_num = _msv_dcjpv2_num;
		}
		if (fastForward) {
			msv_num.SetValue (_jp_prize, cs_monopoly_scroll_value.Format.COMMA, string.Empty);
		} else {
			msv_num.SetValue (0d, cs_monopoly_scroll_value.Format.COMMA, string.Empty);
			msv_num.Fire (_jp_prize, 14.5, cs_monopoly_scroll_value.Format.COMMA, string.Empty);
		}

		_obj_jpv2_close.transform.localPosition = MonopolyDefine.FAR_AWAY;
		_obj_jpv2_share.transform.localPosition = MonopolyDefine.FAR_AWAY;
		// Start emit partical.
		var ps_main = _ps_jpv2.main;
		if(fastForward){
			ps_main.duration = 1.0f;
		}
		else{
			ps_main.duration = 17.0f;
		}
		_ps_jpv2.Play();
		cs_main.getInstance.getCsAudioM.closeBGMusicVol (false);
		if (fastForward) {
			if (_jp_type == 0) {
				cs_main.getInstance.getCsAudioM.playEffectSound ("au_mono_21", false);
			} else if (_jp_type == 1) {
				cs_main.getInstance.getCsAudioM.playEffectSound ("au_mono_23", false);
			} else if (_jp_type == 2) {
				cs_main.getInstance.getCsAudioM.playEffectSound ("au_mono_22", false);
			}
		} else {
			//播放 金额 音效.
			if (_jp_type == 0) {
				cs_main.getInstance.getCsAudioM.playEffectSound ("au_mono_26", false);
			} else if (_jp_type == 1) {
				cs_main.getInstance.getCsAudioM.playEffectSound ("au_mono_28", false);
			} else if (_jp_type == 2) {
				cs_main.getInstance.getCsAudioM.playEffectSound ("au_mono_27", false);
			}
		}
	}

	void StopEmitJpCoin ()
	{
		_ps_jpv2.Stop (false, ParticleSystemStopBehavior.StopEmitting);
	}

	/// <summary>
	/// Restores the music, stops the normal-path sound for the type, requests a respin and clears
	/// the jackpot fields, so a new FLYING_JP is needed before another popup.
	/// </summary>
	void HideJP ()
	{
		cs_main.getInstance.getCsAudioM.openBGMusicVol (true);
		_panel_jp_root.transform.localPosition = MonopolyDefine.FAR_AWAY;
		// 效果音.
		if (_jp_type == 0) {
			cs_main.getInstance.getCsAudioM.stopEffectSound ("au_mono_26");
		} else if (_jp_type == 1) {
			cs_main.getInstance.getCsAudioM.stopEffectSound ("au_mono_28");
		} else if (_jp_type == 2) {
			cs_main.getInstance.getCsAudioM.stopEffectSound ("au_mono_27");
		}
		MonopolySubject.Instance.SubjectNotify (MonopolyNotify.FORCE_RESPIN);
		_obj_dcjpv2.SetActive (false);
		_ps_jpv2.Stop();
		_jp_seatID = -1;
		_jp_type = -1;
		_jp_prize = 0L;
	}

	/// <summary>
	/// Spawns a floating label under the seat card. The own seat's label sits at world origin;
	/// others sit 50 units below the card if it is above centre, otherwise 50 above. With ratio 1
	/// or 0 a gain shows green "+" and a loss red "-"; a zero amount leaves the prefab text. Any
	/// other ratio shows the formula, for example num 300 and ratio 1.5 give "+ 200 x 1.5 = 300".
	/// </summary>
	public void SetAddMoneyAnime (int seatID, long num, double ratio = 1.0f)
	{
		var info = _infos_by_seatID [seatID];

		string addMoneyPrefabPath = "_prefab/tweens/score/add_gold";
		GameObject prefeb = GMethod.loadPrefab (addMoneyPrefabPath);
		GameObject addMoneyAnime = UnityEngine.GameObject.Instantiate (prefeb) as GameObject;
		addMoneyAnime.transform.parent = info.Obj.transform;
		if (seatID == _my_seatID) {
			addMoneyAnime.transform.position = Vector3.zero;
			addMoneyAnime.transform.localScale = Vector3.one;
		} else {
			addMoneyAnime.transform.localPosition = info.Obj.transform.localPosition.y > 0 ? new Vector3 (0, -50, 0) : new Vector3 (0, 50, 0);
			addMoneyAnime.transform.localScale = Vector3.one;
		}
		UILabel txt_add = addMoneyAnime.transform.Find ("tween/Label").GetComponent<UILabel> ();
		txt_add.depth = 15;

		// amount
		if (ratio == 1.0f || ratio == 0.0f) {
			if (num > 0) {
				txt_add.text = "+ " + GMethod.conversionCash (num);
				txt_add.color = Color.green;
			} else if (num < 0) {
				txt_add.text = "- " + GMethod.conversionCash (Math.Abs (num));
				txt_add.color = Color.red;
			}
		} else {
			txt_add.text = "+ " + (int)(num / ratio) + " x " + ratio + " = " + num;
		}

		var anim = addMoneyAnime.GetComponent<FenmeRel_HOTweenAnimation> ();
		anim.showTween ();
	}

	/// <summary>
	/// Switches the display to the coin texture, then reuses the first pooled chip handed out more
	/// than 2 s ago and restamps it. The loop breaks right after changing the entry, so enumeration
	/// does not go on after the dictionary is modified. If no chip is free, a new clone is made and
	/// added, so the pool grows with the number of coins in flight at once.
	/// </summary>
	FlyingObject GetFlyingChip ()
	{
		FxSelectDisplayTexture (FxDisplayTexture.FlyingCoin);
		FlyingObject ret = null;
		if (_flying_gold_pool.Count > 0) {
			foreach (var kvp in _flying_gold_pool) {
				if (DateTime.UtcNow.Subtract (kvp.Value).TotalSeconds > 2.0) {
					ret = kvp.Key;
					_flying_gold_pool [kvp.Key] = DateTime.UtcNow;
					break;
				}
			}
		}
		if (ret == null) {
			var obj = GameObject.Instantiate (_flying_chip) as GameObject;
			ret = new FlyingRotateMesh (obj);
			ret.SetParent (_3d_root.transform);
			_flying_gold_pool.Add (ret, DateTime.UtcNow);
		}
		return ret;
	}

	/// <summary>
	/// Every seat sends a coin to _origin; UpdateWaitSplitEffect sends them back after the delay.
	/// </summary>
	void ShowSplitFortuneEffect ()
	{
		_spit_fortune_time = DateTime.UtcNow;
		_wait_for_split_effect = true;
		for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++) {
			var info = _infos_by_seatID [i];
			var coin = GetFlyingChip ();
			coin.Play (info.ChipReference, _origin, info.ChipReferenceM);
		}
	}

	/// <summary>
	/// Swaps the button sprite, label key, colour and the "[Auto]" name prefix. Each UILocalize is
	/// disabled and re-enabled so it applies its new key.
	/// </summary>
	void SwitchAutoButton (bool auto)
	{
		if (!auto) {
			SetName (_my_seatID, false);
			_sprite_auto.spriteName = "autospin_btn";
			_lcz_auto.key = "1244";
			_lcz_auto.enabled = false;
			_lcz_auto.enabled = true;
			_lcz_auto_outline.key = "1244";
			_lcz_auto_outline.enabled = false;
			_lcz_auto_outline.enabled = true;
			_label_auto_outline.color = new Color (1.0f, 0xED / 255.0f, 0x9D / 255.0f);
		} else {
			SetName (_my_seatID, true);
			_sprite_auto.spriteName = "autospinstop_btn";
			_lcz_auto.key = "1263";
			_lcz_auto.enabled = false;
			_lcz_auto.enabled = true;
			_lcz_auto_outline.key = "1263";
			_lcz_auto_outline.enabled = false;
			_lcz_auto_outline.enabled = true;
			_label_auto_outline.color = new Color (1.0f, 0xa8 / 255.0f, 226 / 255.0f);
		}
	}

	/// <summary>
	/// Index 0 plays the closing animation and index 1 the opening one; the flag records which was
	/// last started.
	/// </summary>
	void PlayCurtainAnimation (bool close)
	{
		_curtain_closing = close;
		_ani_curtain_left [close ? 0 : 1].EnableAndPlay ();
		_ani_curtain_right [close ? 0 : 1].EnableAndPlay ();
	}
	
	/// <summary>
	/// Enables only the texture for the given effect, so the shared render texture is never shown
	/// twice at once.
	/// </summary>
	void FxSelectDisplayTexture (FxDisplayTexture index)
	{
        foreach (var it in _dic_fx_textures)
        {
            if (it.Key == index)
            {
				it.Value.enabled = true;
            }
            else
            {
                it.Value.enabled = false;
            }
        }
    }

}
