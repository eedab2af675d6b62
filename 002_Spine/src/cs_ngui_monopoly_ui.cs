using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Monopoly;

/// <summary>
/// monopoly ui。
/// </summary>
public class cs_ngui_monopoly_ui:cs_ngui_base
{
    /// <summary>
    /// Callback types the owner registers through ListenPause and ListenResume. The snatch sequence
    /// calls the pause callback when it starts, but only when both callbacks are set, and calls the
    /// resume callback when it ends.
    /// </summary>
    public delegate void DelPauseCmdDequeue();
    public delegate void DelResumeCmdDequeue();
    private DelPauseCmdDequeue _del_pause;
    private DelResumeCmdDequeue _del_resume;
    /// <summary>
    /// Maps a seat ID to a display order index, which picks player colours, ground sprites and card
    /// colours. Init resets it to MonopolyDefine.DEFAULT_ORDER and notification 1000 replaces it.
    /// </summary>
    int[] _seatID2Order = MonopolyDefine.DEFAULT_ORDER;
    #region Data
    /// <summary>
    /// Base bet amount from notification 1000. Multiplied by _bet_max it gives the money threshold
    /// in CheckMoney and the amount in the sell text. Multiplied by _bet_min and a card's ActParam
    /// it gives card amounts: base 100, min 2 and ActParam -3 give -600.
    /// </summary>
    long _bet_base_p;
    int _bet_max;
    int _bet_min;
    /// <summary>
    /// Local player's info from notification 1000. Its SeatID decides which alerts, cards and
    /// results count as the local player's, so it must be set before any card, invest or result
    /// arrives.
    /// </summary>
    MONOPOLY_PLAYER_INFO _me;
    /// <summary>
    /// Bit flags sent with notification 1033. CheckMusicChange sets or clears only the AnyIsland3
    /// bit and broadcasts the new value only when that bit changes.
    /// </summary>
    MusicSpeedFactors _music_speed_factors;
    /// <summary>
    /// Set by notification 2007. The spin hint appears only when this flag and _can_spin are both
    /// true and no jackpot is pending.
    /// </summary>
    bool _draw_order_done;
    List<Texture2D> _npc_icons_from_info;
    #endregion
    #region invest部分
    /// <summary>
    /// Starting number on the invest countdown label, in seconds.
    /// </summary>
    const int INVEST_COUNT_DOWN = 10;
    /// <summary>
    /// Number of children under invest/options, read once in V_Create. It sizes every option list
    /// and bounds the loop in ShowInvest, so the cost and rent arrays passed to ShowInvest need at
    /// least this many entries.
    /// </summary>
    int _inv_options_cnt;
    bool _is_investing;
    bool _inv_time_limit;
    /// <summary>
    /// Whether the invest slide-in tweens have played for the current invest. When an alert is on
    /// screen as ShowInvest runs, this stays false and Update plays the tweens once the alert has
    /// gone.
    /// </summary>
    bool _isInvTwnFired;
    DateTime _time_inv;
    GameObject _obj_invest;
    TweenPosition _twp_invest;
    TweenAlpha _twa_invest_black;
    GameObject _obj_inv_close;
    List<GameObject> _list_inv_buttons;
    List<BoxCollider> _list_inv_colliders;
    List<UILabel> _list_inv_costs;
    List<UILabel> _list_inv_tolls;
    List<UILocalize> _list_inv_btn_lclz;
    List<UISprite> _list_inv_icon;
    List<UISprite> _list_inv_outline;
    List<TweenPosition> _list_inv_offset;
    List<FenmeRel_NGUI_ColorControl> _list_inv_colors;
    GameObject _obj_inv_cntdown;
    UILabel _label_inv_cntdown;
    UILabel _label_inv_hint_lap;
    UILabel _label_inv_hint_unbreakable;
    #endregion
    #region sell部分
    const int SELL_COUNT_DOWN = 5;
    bool _is_selling;
    bool _sell_time_limit;
    TweenPosition _twp_sell;
    TweenAlpha _twa_sell_black;
    GameObject _obj_sell_buyin;
    GameObject _obj_sell_sell;
    UILabel _label_sell_content;
    FenmeRel_NGUI_ColorControl _btn_sell_buyin;
    BoxCollider _col_sell_buyin;
    UIButtonScale _bsc_sell_buyin;
    DateTime _time_sell;
    #endregion
    #region auto card部分
    /// <summary>
    /// Seconds a card stays on screen before Update fires its out trigger, when automatic dismissal
    /// is needed.
    /// </summary>
    const double CARD_AUTO_OUT = 2.5;
    bool _needAutoCardOut;
    GameObject _obj_card_content;
    TweenPosition _twp_card;
    FenmeRel_Trigger _trg_card_out;
    UISprite _sprite_card_back;
    UISprite _sprite_card_front;
    UISprite _sprite_card_ftype;
    UISprite _sprite_card_miniicon;
    UILabel _label_card_content;
    UILabel _label_card_minilabel;
    /// <summary>
    /// Cards from notification 1009 waiting to be shown. TryShowCard takes one at a time;
    /// _current_card stays non-null while a card is on screen and is cleared by notification 2009.
    /// </summary>
    Queue<MNPLCard> _cards;
    MNPLCard _current_card;
    DateTime _card_in_time;
    #endregion
    #region result部分
    /// <summary>
    /// Steps that ResultStepUpdate walks through. The winner path is AssetChip, WinnerDeco, Chest,
    /// ChestAnimation, ChestFlyingGold, WinnerNumber, TopBarNumber, End; the loser path is
    /// AssetChip, WinnerDeco, LoserNumberRun, LoserNumberEnd, TopBarNumber, End.
    /// </summary>
    enum ResultStep
    {
        NoResult,
        Name,//display winner and loser player name information
        AssetChip,//display current assets
        WinnerDeco,//display winner color banner and text
        Winner,//display winner information
        LoserNumberRun,
        LoserNumberEnd,
        Chest,//show chest red color btn
        ChestAnimation,//open chest animation
        ChestFlyingGold,//let 2 item fly with animation
        WinnerNumber,//display winner information
        TopBarNumber,//add bonus to master bar
        End,//Leave result window
    }
    int _winner_seatID;
    long _chest_reward;
    /// <summary>
    /// Final assets indexed by seat ID, from notification 1010. The winner's entry plus
    /// _chest_reward is the total rolled up in WinnerNumberRun.
    /// </summary>
    long[] _result_asset;
    /// <summary>
    /// Set when the alert that ends just before the result screen is a four-island alert;
    /// ShowResult uses it to pick the winner text key.
    /// </summary>
    bool _end_by_4island;
    int _chest_item;
    /// <summary>
    /// Start time of the current result step; every step measures its wait from here and resets it
    /// when it advances.
    /// </summary>
    DateTime _time_result_step;
    ResultStep _result_step;
    GameObject _obj_result;
    UIPanel _pnl_result;
    GameObject _obj_chest;
    UISprite _sprite_chest;
    BoxCollider _bc_chest;
    TweenPosition _twp_chest_light;
    TweenRotation _twr_chest_light;
    TweenAlpha _twp_result_black;
    UIWidget _wdg_result_win;
    UIWidget _wdg_result_lose;
    GameObject _obj_result_win_ok;
    GameObject _obj_result_win_back;
    GameObject _obj_result_share;
    GameObject _obj_result_lose_ok;
    GameObject _obj_result_lose_back;
    List<UISprite> _list_wins;
    List<UISprite> _list_win_texts;
    GameObject _obj_title_win;
    GameObject _obj_title_lose;
    UILabel _label_item;
    cs_monopoly_scroll_value _msv_total;
    List<GameObject> _list_faces;
    List<cs_monopoly_scroll_value> _list_assets;
    Animation _ani_chest_open;
    ParticleSystem _ptc_chest;
    ObjectPool _spark_pool;
    GameObject _flying_gold;
    GameObject _flying_gold_from;
    GameObject _flying_gold_target;
    GameObject _flying_gold_middle;
    /// <summary>
    /// Flying gold effect instances keyed by their last start time. GetFlyingGold reuses an entry
    /// started more than 2 seconds ago and otherwise adds a new one, so the pool only grows.
    /// </summary>
    Dictionary<FlyingAniSprite, DateTime> _flying_gold_pool;
    #endregion
    #region slot spin部分
    bool _can_spin;
    GameObject _obj_roll_hint;
    GameObject _obj_roll_hint_bg;
    GameObject _obj_slot;
    TweenPosition _twp_roll_hint;
    TweenScale _tws_roll_hint;
    /// <summary>
    /// The two slot values from notification 1005. Notification 1014 shows the slot effects from
    /// them: values up to 6 count as points, 7 as jackpot, 8 and 9 as cards.
    /// </summary>
    List<int> _rollPoints;
    UISprite _slot_both_effect;
    /// <summary>
    /// Two reels, each holding seven sprites in bind order: excl, qstn, mask, mask_u, mask_d,
    /// selected, jp. Other methods use these indexes directly: 2 is the middle mask and 3 and 4 are
    /// the upper and lower masks.
    /// </summary>
    List<List<UISprite>> _slot_sprites;
    /// <summary>
    /// Three animations per reel, taken from sprites 0, 1 and 6. PointToEffect returns 0 or 1,
    /// which index both this list and _slot_sprites, so those two indexes must stay aligned.
    /// </summary>
    List<List<FenmeRel_AdvancedSpriteAnimaiton>> _slot_animations;
    List<FenmeRel_LightBlinker> _slot_blinks;
    #endregion
    private int _current_seatID;
    #region alert部分
    /// <summary>
    /// Auto-play mode from notification 1017; nonzero means auto. While auto is on, the invest,
    /// sell, buy and spin hint dialogs are not shown, every card dismisses itself, and the chest
    /// opens without waiting.
    /// </summary>
    private int _active_auto;
    private int _current_round = 0;
    /// <summary>
    /// Alert bookkeeping. _alert_3island uses -1 and the other three use 0 for "not shown yet";
    /// each is set to the current round once its alert plays, so the alert plays only once.
    /// CheckIsland resets the two island values when no seat owns three or four islands.
    /// </summary>
    private int _alert_3island = -1;
    private int _alert_4island = 0;
    private int _alert_last3 = 0;
    private int _alert_broken = 0;
    private int _alert_broken_opp = 0;
    /// <summary>
    /// Alert IDs index _twp_alerts_in and _twp_alerts_out, which V_Create builds from the children
    /// of the alert node in order, so child order in the prefab must match these values.
    /// </summary>
    public const int ALERT_NONE = -1;
    public const int ALERT_ROUND_WIN = 0;
    public const int ALERT_ROUND_LOSE = 1;
    public const int ALERT_ISLAND_3 = 2;//🏝-3 me
    public const int ALERT_ISLAND_3_OPP = 3;//🏝-3 opponent
    public const int ALERT_ISLAND_4 = 4;//相連4 4 me
    public const int ALERT_ISLAND_4_OPP = 5;//相連4 4 opponent
    public const int ALERT_LAST_3 = 6;//最後三圈
    public const int ALERT_BROKEN = 7;//any player破產
    public const int ALERT_BROKEN_OPP = 8;//another opponent player破產
    private int _current_alert = -1;
    /// <summary>
    /// Seconds an alert stays on screen before Update plays its out tween.
    /// </summary>
    private double ALERT_TIMER = 2.0;
    private DateTime _alert_in_time;
    private GameObject _obj_alert;
    private TweenPosition _twp_alert;
    private List<TweenScale> _twp_alerts_in;
    private List<TweenScale> _twp_alerts_out;
    /// <summary>
    /// Out tween of the alert on screen, or null when none is showing. While it is non-null, the
    /// invest slide-in is held back.
    /// </summary>
    private TweenScale _alert_to_be_out;
    #endregion
    #region JP部分
    /// <summary>
    /// Seat from notification 1027, or -1 when no jackpot is pending. While a jackpot is pending
    /// the spin hint waits for notification 1031.
    /// </summary>
    private int _jp_seatID = -1;
    private List<cs_scroll_value> _list_jp;
    #endregion
    #region buy部分
    private TweenPosition _twp_buy;
    private TweenAlpha _twa_buy_black;
    private GameObject _obj_buy_root;
    private GameObject _obj_buy_ok;
    private GameObject _obj_buy_cancel;
    private UILabel _label_buy_content;
    #endregion
    #region snatch部分
    /// <summary>
    /// True between notifications 1032 and 2018. While it is set, TryShowCard returns at once and
    /// notification 1019 skips the island check.
    /// </summary>
    private bool _is_snatching;
    private GameObject _obj_snatch_root;
    private GameObject _obj_snatch_black;
    private FenmeRel_Trigger _ujtgr_snatch_root;
    private UISprite _sprite_color_f;
    private UISprite _sprite_color_t;
    private UITexture _tex_face_f;
    private UITexture _tex_face_t;
    /// <summary>
    /// A Property object whose fields point at the snatch overlay widgets; notification 1032 copies
    /// the sprites and state of the snatched map property into it.
    /// </summary>
    private Property _snatch_property;
    #endregion
    /// <summary>
    /// Only sets the prefab name and registers as an observer; the widgets are bound later, in
    /// V_Create.
    /// </summary>
    public cs_ngui_monopoly_ui(GameObject obj) : base(false, true, obj)
    {
        _prefabName = "panel_mnpl_ui";
        _pixelPerfect = false;
        attachObesrvCb(MonopolyObs.Instance);
    }

    public void ListenPause(DelPauseCmdDequeue cb)
    {
        _del_pause = cb;
    }

    public void ListenResume(DelResumeCmdDequeue cb)
    {
        _del_resume = cb;
    }

    /// <summary>
    /// Resets the per-game flags, alert bookkeeping and per-section state. Reset calls it when
    /// notification 1020 arrives. It does not rebind widgets, empty _cards or clear _current_card.
    /// </summary>
    void Init()
    {
        _music_speed_factors = MusicSpeedFactors.None;
        _seatID2Order = MonopolyDefine.DEFAULT_ORDER;
        _current_seatID = 0;
        _current_round = 0;
        _alert_3island = -1;
        _alert_4island = 0;
        _alert_last3 = 0;
        _alert_broken = 0;
        _alert_broken_opp = 0;
        _draw_order_done = false;
        InitInvest();
        InitCard();
        InitSell();
        InitResult();
        InitSlotSpin();
        InitAlert();
        InitJP();
        InitSnatch();
    }

    #region Init Sub...
    void InitInvest()
    {
        _is_investing = false;
        _inv_time_limit = false;
        _isInvTwnFired = false;
    }
    void InitCard()
    {
        _needAutoCardOut = false;
    }
    void InitSell()
    {
        _is_selling = false;
        _sell_time_limit = false;
    }
    void InitResult()
    {
        _winner_seatID = 0;
        _chest_reward = 0;
        _end_by_4island = false;
        _result_step = ResultStep.NoResult;
        _chest_item = 0;
    }
    void InitSlotSpin()
    {
        _can_spin = false;
    }
    void InitAlert()
    {
    }
    void InitJP()
    {
        _jp_seatID = -1;
    }
    void InitSnatch()
    {
        _is_snatching = false;
    }
    #endregion
    
    /// <summary>
    /// Binds every widget by its path in the prefab, so each path used here must exist, then parks
    /// all overlays off screen and turns the slot effects off.
    /// </summary>
    protected override void V_Create()
    {
        #region insevt
        _is_investing = false;
        _isInvTwnFired = false;
        _obj_invest = bindGameObject("invest");
        _twp_invest = _obj_invest.GetComponent<TweenPosition>();
        _twa_invest_black = _obj_invest.transform.Find(@"black").GetComponent<TweenAlpha>();
        // The option count comes from the prefab, so the option children must be named
        // _mnpl_invest_option_0 through _mnpl_invest_option_{n-1}.
        _inv_options_cnt = _obj_invest.transform.Find(@"options").transform.childCount;
        _obj_inv_close = bindGameObject(@"invest/button_x");
        _obj_inv_cntdown = bindGameObject(@"invest/countdown");
        _label_inv_cntdown = bindLabel(@"invest/countdown/number");
        _label_inv_hint_lap = bindLabel(@"invest/hint_first_lap");
        _label_inv_hint_lap.enabled = false;
        _obj_inv_cntdown.SetActive(_inv_time_limit);

        _list_inv_buttons = new List<GameObject>(_inv_options_cnt);
        _list_inv_colliders = new List<BoxCollider>(_inv_options_cnt);
        _list_inv_costs = new List<UILabel>(_inv_options_cnt);
        _list_inv_tolls = new List<UILabel>(_inv_options_cnt);
        _list_inv_colors = new List<FenmeRel_NGUI_ColorControl>(_inv_options_cnt);
        _list_inv_btn_lclz = new List<UILocalize>(_inv_options_cnt);
        _list_inv_icon = new List<UISprite>(_inv_options_cnt);
        _list_inv_outline = new List<UISprite>(_inv_options_cnt);
        _list_inv_offset = new List<TweenPosition>(_inv_options_cnt);
        for (int i = 0; i < _inv_options_cnt; i++)
        {
            var option = bindGameObject(string.Format(@"invest/options/_mnpl_invest_option_{0}", i));
            var btn = bindGameObject(string.Format(@"invest/options/_mnpl_invest_option_{0}/button", i));
            _list_inv_buttons.Add(btn);
            BoxCollider btn_bc = btn.GetComponent<BoxCollider>();
            _list_inv_colliders.Add(btn_bc);
            UILabel cost = bindLabel(string.Format(@"invest/options/_mnpl_invest_option_{0}/cost/tag", i));
            _list_inv_costs.Add(cost);
            UILabel toll = bindLabel(string.Format(@"invest/options/_mnpl_invest_option_{0}/rent/tag", i));
            _list_inv_tolls.Add(toll);
            UILocalize btn_lclz = bindGameObject(string.Format(@"invest/options/_mnpl_invest_option_{0}/button/label", i)).GetComponent<UILocalize>();
            _list_inv_btn_lclz.Add(btn_lclz);
            UISprite sprite_icon = bindSprite(string.Format(@"invest/options/_mnpl_invest_option_{0}/icon/", i));
            _list_inv_icon.Add(sprite_icon);
            _list_inv_offset.Add(sprite_icon.gameObject.GetComponent<TweenPosition>());
            UISprite sprite_outline = bindSprite(string.Format(@"invest/options/_mnpl_invest_option_{0}/icon/outline", i));
            _list_inv_outline.Add(sprite_outline);
            _list_inv_colors.Add(option.GetComponent<FenmeRel_NGUI_ColorControl>());
            // Only option index 3 carries the unbreakable hint. ShowInvest toggles this label on
            // every call, so the label is bound only when the prefab has at least four options.
            if (i == 3)//4th button only option
            {
                _label_inv_hint_unbreakable = bindLabel(@"invest/options/_mnpl_invest_option_3/hint_unbreakable");
                _label_inv_hint_unbreakable.enabled = false;
            }
        }
        #endregion

        #region Card
        _twp_card = bindGameObject(@"card").GetComponent<TweenPosition>();
        _obj_card_content = bindGameObject(@"card/card_content");
        _trg_card_out = _obj_card_content.GetComponent<FenmeRel_Trigger>();
        _sprite_card_back = bindSprite(@"card/card_back");
        _sprite_card_front = bindSprite(@"card/card_content");
        _sprite_card_ftype = bindSprite(@"card/card_content/type");
        _sprite_card_miniicon = bindSprite(@"card/card_content/mini_icon/icon");
        _label_card_content = bindLabel(@"card/card_content/content");
        _label_card_minilabel = bindLabel(@"card/card_content/mini_icon/label");
        _cards = new Queue<MNPLCard>();
        #endregion

        #region Sell
        var obj_sell = bindGameObject(@"sell");
        _twp_sell = obj_sell.GetComponent<TweenPosition>();
        _twa_sell_black = obj_sell.transform.Find(@"black").GetComponent<TweenAlpha>();
        _obj_sell_buyin = bindGameObject(@"sell/anchor_bottom/button_buyin");
        _obj_sell_sell = bindGameObject(@"sell/anchor_bottom/button_sell");
        _label_sell_content = bindLabel(@"sell/content");
        _btn_sell_buyin = _obj_sell_buyin.GetComponent<FenmeRel_NGUI_ColorControl>();
        _col_sell_buyin = _obj_sell_buyin.GetComponent<BoxCollider>();
        _bsc_sell_buyin = _obj_sell_buyin.GetComponent<UIButtonScale>();
        _is_selling = false;
        #endregion

        #region Result
        _obj_result = bindGameObject(@"result");
        _pnl_result = _obj_result.GetComponent<UIPanel>();
        _obj_chest = bindGameObject(@"result/chest_bg/chest");
        _sprite_chest = _obj_chest.GetComponent<UISprite>();
        _bc_chest = _obj_chest.GetComponent<BoxCollider>();
        _twp_chest_light = bindGameObject(@"result/chest_bg/light (1)").GetComponent<TweenPosition>();
        _twr_chest_light = bindGameObject(@"result/chest_bg/light (1)").GetComponent<TweenRotation>();
        _twp_result_black = _obj_result.transform.Find(@"black").GetComponent<TweenAlpha>();
        _ani_chest_open = _obj_chest.GetComponent<Animation>();
        _wdg_result_win = bindGameObject(@"result/layout_win").GetComponent<UIWidget>();
        _wdg_result_lose = bindGameObject(@"result/layout_lose").GetComponent<UIWidget>();
        _obj_result_win_ok = bindGameObject(@"result/layout_win/button_ok");
        _obj_result_share = bindGameObject(@"result/layout_win/button_share");
        _obj_result_win_back = bindGameObject(@"result/layout_win/button_no");
        _obj_result_lose_ok = bindGameObject(@"result/layout_lose/button_ok");
        _obj_result_lose_back = bindGameObject(@"result/layout_lose/button_no");
        _ptc_chest = bindGameObject(@"result/chest_bg/gold").GetComponent<ParticleSystem>();
        _bc_chest.enabled = false;
        _list_faces = new List<GameObject>(MonopolyDefine.SERVER_PLAYERS);
        _list_wins = new List<UISprite>(MonopolyDefine.SERVER_PLAYERS);
        _list_win_texts = new List<UISprite>(MonopolyDefine.SERVER_PLAYERS);
        _list_assets = new List<cs_monopoly_scroll_value>(MonopolyDefine.SERVER_PLAYERS);
        _obj_title_win = bindGameObject(@"result/bg/obj_title_winner");
        _obj_title_lose = bindGameObject(@"result/bg/obj_title_loser");
        _label_item = bindLabel(@"result/row_item/bag_number");
        _msv_total = bindGameObject(@"result/row_total/coin_number").GetComponent<cs_monopoly_scroll_value>();
        // List index here is a result order, not a seat ID. Row 0 sits under "upper" and the
        // others under "bottom"; ShowResult puts the local player at order 0, so the local player
        // always fills the upper row.
        for (int i = 0; i < MonopolyDefine.SERVER_PLAYERS; i++)
        {
            string region;
            if (i == 0) region = "upper";
            else region = "bottom";
            string node = string.Format("result/{0}/_mnpl_result_{1}", region, i);
            GameObject obj_face = bindGameObject(node + @"/face/profile_image");
            _list_faces.Add(obj_face);
            UISprite sprite_win = bindSprite(node + @"/face/win/banner");
            _list_wins.Add(sprite_win);
            UISprite sprite_win_text = bindSprite(node + @"/face/win/text");
            _list_win_texts.Add(sprite_win_text);
            cs_monopoly_scroll_value ms_asset = bindGameObject(node + @"/rows/asset_number").GetComponent<cs_monopoly_scroll_value>();
            _list_assets.Add(ms_asset);
        }
        _flying_gold = bindGameObject(@"result/gold_effect");
        _flying_gold_from = bindGameObject(@"result/gold_from");
        _flying_gold_target = bindGameObject(@"result/gold_target");
        _flying_gold_middle = bindGameObject(@"result/gold_middle");
        _flying_gold_pool = new Dictionary<FlyingAniSprite, DateTime>();

        _spark_pool = new ObjectPool(1.5);
        _spark_pool.BaseObject = _panelGameObj.transform.Find("result/_mnpl_spark").gameObject;
        #endregion

        #region SlotSpin
        _obj_roll_hint = bindGameObject(@"spin");
        _obj_roll_hint_bg = bindGameObject(@"spin/bg");
        _twp_roll_hint = _obj_roll_hint.GetComponent<TweenPosition>();
        _tws_roll_hint = _obj_roll_hint_bg.GetComponent<TweenScale>();
        _obj_slot = bindGameObject(@"slot");
        _slot_both_effect = bindSprite(@"slot/both");
        _slot_sprites = new List<List<UISprite>>(2);
        _slot_animations = new List<List<FenmeRel_AdvancedSpriteAnimaiton>>(2);
        _slot_blinks = new List<FenmeRel_LightBlinker>(2);
        for (int i = 0; i < 2; i++)
        {
            List<UISprite> sprites = new List<UISprite>(7);
            sprites.Add(bindSprite(string.Format("slot/symbols_{0}/symbol_excl", i)));
            sprites.Add(bindSprite(string.Format("slot/symbols_{0}/symbol_qstn", i)));
            sprites.Add(bindSprite(string.Format("slot/symbols_{0}/symbol_mask", i)));
            sprites.Add(bindSprite(string.Format("slot/symbols_{0}/symbol_mask_u", i)));
            sprites.Add(bindSprite(string.Format("slot/symbols_{0}/symbol_mask_d", i)));
            sprites.Add(bindSprite(string.Format("slot/symbols_{0}/symbol_selected", i)));
            sprites.Add(bindSprite(string.Format("slot/symbols_{0}/symbol_jp", i)));
            _slot_sprites.Add(sprites);

            List<FenmeRel_AdvancedSpriteAnimaiton> animations = new List<FenmeRel_AdvancedSpriteAnimaiton>(2);
            animations.Add(_slot_sprites[i][0].GetComponent<FenmeRel_AdvancedSpriteAnimaiton>());
            animations.Add(_slot_sprites[i][1].GetComponent<FenmeRel_AdvancedSpriteAnimaiton>());
            animations.Add(_slot_sprites[i][6].GetComponent<FenmeRel_AdvancedSpriteAnimaiton>());
            _slot_animations.Add(animations);

            _slot_blinks.Add(_slot_sprites[i][2].GetComponent<FenmeRel_LightBlinker>());
        }
        #endregion

        #region Alert
        _obj_alert = bindGameObject(@"alert");
        var tobj = _obj_alert.transform;
        _twp_alert = tobj.GetComponent<TweenPosition>();
        _twp_alerts_in = new List<TweenScale>();
        _twp_alerts_out = new List<TweenScale>();
        for (int i = 0; i < tobj.childCount; i++)
        {
            // Each alert child must carry at least two TweenScale components: the first is used as
            // its in tween and the second as its out tween, in the order GetComponents returns
            // them.
            TweenScale[] ts = tobj.GetChild(i).GetComponents<TweenScale>();
            _twp_alerts_in.Add(ts[0]);
            _twp_alerts_out.Add(ts[1]);
        }
        
        #endregion

        #region JP
        _list_jp = new List<cs_scroll_value>(2);
        _list_jp.Add(bindGameObject(@"jp/jp0/number").GetComponent<cs_scroll_value>());
        _list_jp.Add(bindGameObject(@"jp/jp1/number").GetComponent<cs_scroll_value>());
        #endregion

        #region Buy
        _obj_buy_root = bindGameObject(@"buy");
        _twp_buy = _obj_buy_root.GetComponent<TweenPosition>();
        _twa_buy_black = _obj_buy_root.transform.Find(@"black").GetComponent<TweenAlpha>();
        _obj_buy_ok = bindGameObject(@"buy/anchor_bottom/button_ok");
        _obj_buy_cancel = bindGameObject(@"buy/anchor_bottom/button_cancel");
        _label_buy_content = bindLabel(@"buy/content");
        #endregion

        #region Snatch
        _obj_snatch_root = bindGameObject(@"snatch");
        _ujtgr_snatch_root = _obj_snatch_root.GetComponent<FenmeRel_Trigger>();
        _obj_snatch_black = bindGameObject(@"snatch/black");
        _sprite_color_f = bindSprite(@"snatch/face_anchor/from");
        _sprite_color_t = bindSprite(@"snatch/face_anchor/to");
        _tex_face_f = bindGameObject(@"snatch/face_anchor/from/face").GetComponent<UITexture>();
        _tex_face_t = bindGameObject(@"snatch/face_anchor/to/face").GetComponent<UITexture>();
        _snatch_property = new Property();
        _snatch_property.Obj = bindGameObject(@"snatch/_mnpl_property");
        _snatch_property.Base = bindGameObject(@"snatch/_mnpl_property/basement");
        _snatch_property.Ground = bindSprite(@"snatch/_mnpl_property/basement/ground");
        _snatch_property.GroundFrom = bindSprite(@"snatch/_mnpl_property/basement/ground_from");
        _snatch_property.GroundTo = bindSprite(@"snatch/_mnpl_property/basement/ground_to");
        _snatch_property.Building = bindSprite(@"snatch/_mnpl_property/building/icon");
        _snatch_property.EffectUp1 = bindGameObject(@"snatch/_mnpl_property/basement/up1").GetComponent<FenmeRel_AdvancedSpriteAnimaiton>();
        _snatch_property.EffectUp4 = bindGameObject(@"snatch/_mnpl_property/basement/up4").GetComponent<FenmeRel_AdvancedSpriteAnimaiton>();
        _snatch_property.EffectDownOn = bindGameObject(@"snatch/_mnpl_property/basement/down").GetComponent<TweenRotation>();
        _snatch_property.EffectDownOff = bindGameObject(@"snatch/_mnpl_property/basement/down").GetComponent<TweenScale>();
        _snatch_property.Label = bindLabel(@"snatch/_mnpl_property/_anchor_br/text");
        #endregion

        // Every overlay starts at FAR_AWAY, and later code shows each one by moving it back to the
        // origin or playing its tweens.
        _twp_card.ResetToBeginning();//card out
        _twp_card.gameObject.transform.localPosition = MonopolyDefine.FAR_AWAY;//for the constractor sake
        _obj_invest.transform.localPosition = MonopolyDefine.FAR_AWAY;
        _obj_result.transform.localPosition = MonopolyDefine.FAR_AWAY;
        _obj_roll_hint.transform.localPosition = MonopolyDefine.FAR_AWAY;
        _obj_alert.transform.localPosition = MonopolyDefine.FAR_AWAY;
        _obj_buy_root.transform.localPosition = MonopolyDefine.FAR_AWAY;
        _obj_snatch_root.transform.localPosition = MonopolyDefine.FAR_AWAY;
        SetAllEffectsOff();
        setOrder(DefNguiOrder.MONOPOLY_UI);
    }

    /// <summary>
    /// Returns true when a click is handled. Buy OK, buy cancel and the snatch backdrop are acted
    /// on but still fall through to return false, and the last branch checks the invest option
    /// buttons.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            // The close button works like the escape key: EscapeHandle hides the invest dialog and
            // sends build choice 0.
            if (e.fromGameObj.Equals(_obj_inv_close))
            {
                EscapeHandle();
                return true;
            }

            //result
            if (e.fromGameObj.Equals(_obj_result_win_ok) || e.fromGameObj.Equals(_obj_result_lose_ok))
            {
                // Replay is sent only when CheckMoney passes. When it fails, CheckMoney fires the
                // discount offer, and the click is still reported as handled.
                if (CheckMoney())
                {
                    cs_net_sender_monopoly.getInstance.SendReplay();
                    (MonopolySubject.Instance as Subject).SubjectNotify(1030, null);
                }
                return true;
            }
            else if (e.fromGameObj.Equals(_obj_result_lose_back) || e.fromGameObj.Equals(_obj_result_win_back))//回跳窗
            {
                (CommonSubject.Instance as Subject).SubjectNotify(1037, null);//離開遊戲
                return true;
            }
            else if (e.fromGameObj.Equals(_obj_result_share))//post screen shot to SN
            {
                cs_game_social gs = cs_main.getInstance.getCsGs;
                // Without a social login the share button is simply moved away.
                if (!gs.isFacebookLogin())
                {
                    _obj_result_share.transform.localPosition = MonopolyDefine.FAR_AWAY;
                    return true;
                }

                // With publish permission the screenshot is posted and the button moved away.
                // Without it the code asks for a login with permissions and leaves the button in
                // place, so the player can tap it again.
                if (gs.checkPublishPermissions())
                {
                    gs.postImageToSN();
                    _obj_result_share.transform.localPosition = MonopolyDefine.FAR_AWAY;
                }
                else
                    gs.LogInWithPublishPermissions();
                return true;
            }

            //roll hint
            if (e.fromGameObj.Equals(_obj_roll_hint_bg))
            {
                HideSpin();
                cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_20");
                cs_net_sender_monopoly.getInstance.SendRollDice();
                return true;
            }

            //chest
            if (e.fromGameObj.Equals(_obj_chest))
            {
                // Clicking the chest skips the one-second wait of the Chest step and starts the
                // opening animation at once; the step timer restarts here so ChestAnimation waits
                // its full 2 seconds.
                _time_result_step = DateTime.UtcNow;
                _result_step = ResultStep.ChestAnimation;
                OpenChest();
                return true;
            }

            //sell
            if (e.fromGameObj.Equals(_obj_sell_sell))
            {
                // Selling closes the dialog and sends true; buying in, below, sends false and only
                // does so when CheckMoney passes.
                _is_selling = false;
                _twp_sell.ResetToBeginning();
                _twa_sell_black.ResetToBeginning();
                cs_net_sender_monopoly.getInstance.SendSell(true);
                return true;
            }
            if (e.fromGameObj.Equals(_obj_sell_buyin))
            {
                if (CheckMoney())
                {
                    _is_selling = false;
                    _twp_sell.ResetToBeginning();
                    _twa_sell_black.ResetToBeginning();
                    cs_net_sender_monopoly.getInstance.SendSell(false);
                }
                return true;
            }

            //auto-card-out
            if (e.fromGameObj.Equals(_obj_card_content))
            {
                // Clearing the flag first stops the auto timer in Update from firing the same out
                // trigger a second time.
                _needAutoCardOut = false;
                _trg_card_out.Fire();
                return true;
            }

            //buy ok
            if (e.fromGameObj.Equals(_obj_buy_ok))
            {
                _twp_buy.ResetToBeginning();
                _twa_buy_black.PlayReverse();
                cs_net_sender_monopoly.getInstance.SendBuyProperty(true);
            }
            else if (e.fromGameObj.Equals(_obj_buy_cancel))
            {
                _twp_buy.ResetToBeginning();
                _twa_buy_black.PlayReverse();
                cs_net_sender_monopoly.getInstance.SendBuyProperty(false);
            }
            else if (e.fromGameObj.Equals(_obj_snatch_black))
            {
                _obj_snatch_root.transform.localPosition = MonopolyDefine.FAR_AWAY;
            }
            //list_inv_buttons
            else
            {
                // Option i sends build choice i + 1, because 0 is the choice EscapeHandle sends.
                // Clicking the third option (i = 2) sends 3.
                for (int i = 0; i < _inv_options_cnt; i++)
                {
                    if (e.fromGameObj.Equals(_list_inv_buttons[i]))
                    {
                        HideInvest();
                        cs_net_sender_monopoly.getInstance.SendBuild(i + 1);
                        cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_09");
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Handles only MONOPOLY notifications. Arguments are read by position and cast directly, so a
    /// wrong type or a missing index throws.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.MONOPOLY)
        {
            switch (notify_kind)
            {
                case 2005: break;//插player or move了
                case 2006: break;//開始插這次投資
                case 2008: break;
                case 1000:
                    // Notification 1000 carries the seat order at index 2, base bet at 3, local
                    // player at 5, max bet at 8 and min bet at 10.
                    _seatID2Order = (int[])args[2];
                    _bet_base_p = (long)args[3];
                    _me = (MONOPOLY_PLAYER_INFO)args[5];
                    _bet_max = (int)args[8];
                    _bet_min = (int)args[10];
                    break;

                case 1003:
                    int player_id = (int)args[0];
                    long bet = (long)args[2];
                    break;
                case 1004:
                    // Keeps the current round and the seat whose turn it is; when the round equals
                    // 48 the last-rounds alert plays, at most once per game.
                    _current_round = (int)args[0];
                    _current_seatID = (int)args[1];
                    if (_current_round == 48)
                    {
                        ShowAlertLast3Rounds();
                    }
                    break;
                case 1005:
                    // Clears the UI left from the previous turn (invest dialog, card position,
                    // spin hint, slot effects) before storing the new slot values.
                    _can_spin = false;
                    HideInvest();
                    _twp_card.ResetToBeginning();
                    HideSpin();
                    SetAllEffectsOff();
                    _rollPoints = (List<int>)args[2];
                    break;
                case 1006:
                    int mapID = (int)args[0];
                    var costs = (long[])args[1];
                    var rents = (long[])args[2];
                    int lapID = (int)args[3];
                    if (_active_auto == 0)
                    {
                        ShowInvest(mapID, costs, rents, lapID);
                    }
                    break;
                case 1009:
                    MNPLCard card = (MNPLCard)args[0];
                    // The card is stamped with the seat whose turn it is; TryShowCard uses that
                    // seat for its colour and to decide on automatic dismissal.
                    card.SeatID = _current_seatID;
                    _cards.Enqueue(card);
                    // While an alert is on screen the card only waits in the queue. When an
                    // island-three or last-rounds alert ends, Update calls TryShowCard; other
                    // alerts lead to the result screen instead.
                    if (_current_alert == ALERT_NONE)
                    {
                        TryShowCard();
                    }
                    else
                    {
                        //TryShowCard will be called when alertOut.
                    }
                    break;
                case 1010:
                    int playerCount = (int)args[0];
                    _winner_seatID = (int)args[1];
                    _chest_reward = (long)args[2];
                    _result_asset = (long[])args[4];
                    _chest_item = (int)args[5];
                    // Looks for the first seat, among playerCount, whose asset is 0. If one exists
                    // the bankruptcy alert plays; otherwise, at round 50, a win or lose alert
                    // plays. The result screen starts when that alert ends in Update.
                    int brokenSeatID = -1;
                    for (int i = 0; i < playerCount; i++)
                    {
                        var player = cs_main.getInstance.getCsMonopoly.GetPlayerInfo(i);
                        if (player.Asset == 0)
                        {
                            brokenSeatID = i;
                            break;
                        }
                    }
                    if (brokenSeatID != -1)
                    {
                        ShowAlertBroken(brokenSeatID);
                    }
                    else if (_current_round == 50)
                    {
                        ShowAlertNoRound(_winner_seatID);
                    }
                    break;
                case 1014:
                    // Effects are shown only when exactly two slot values were stored by
                    // notification 1005.
                    if (_rollPoints != null && _rollPoints.Count == 2)
                        ShowEffect(_rollPoints[0], _rollPoints[1]);
                    break;
                case 1017:
                    _active_auto = (int)args[0];
                    // Turning auto off cancels any pending automatic card dismissal; turning it on
                    // closes an open invest dialog.
                    if (_active_auto == 0)
                    {
                        //自動到自動解除後，若卡片有auto中，則不要自動跳出。
                        if (_needAutoCardOut)
                        {
                            _needAutoCardOut = false;
                        }
                    }
                    else
                    {
                        //開啟自動後，若投資有開啟中，則需直接關閉。
                        if (_is_investing)
                        {
                            HideInvest();
                        }
                    }
                    break;
                case 1018:
                    // Two jackpot counters, each scrolled to its new value.
                    UpdateJP(0, (double)args[0]);
                    UpdateJP(1, (double)args[1]);
                    break;
                case 1019:
                    if (!_is_snatching)
                    {
                        CheckIsland();
                    }
                    break;
                //以下登出回首頁離開monopoly場景
                case 1020:
                    Reset();
                    break;
                //show sell info.
                case 1021:
                    int cards = (int)args[0];
                    if (_active_auto == 0)
                    {
                        // With no cards the buy-in button is greyed and both its collider and
                        // scale effect are turned off, so it cannot be clicked; with cards it is
                        // restored. The text gets the card count and base bet times max bet.
                        _time_sell = DateTime.UtcNow;
                        _is_selling = true;
                        if (cards == 0)
                        {
                            _btn_sell_buyin.color = Color.gray;
                            _col_sell_buyin.enabled = false;
                            _bsc_sell_buyin.enabled = false;
                        }
                        else
                        {
                            _btn_sell_buyin.Restore();
                            _col_sell_buyin.enabled = true;
                            _bsc_sell_buyin.enabled = true;
                        }
                        _twp_sell.PlayForward();
                        _twa_sell_black.PlayForward();
                        _label_sell_content.text = string.Format(Localization.Get("1262", true), cards
                            , GMethod.conversionCash((double)_bet_base_p * _bet_max));
                    }
                    break;
                case 1022:
                    _can_spin = true;
                    //若有jp則是交給jp結算的callback進行
                    if (_draw_order_done && _jp_seatID == -1)
                    {
                        ShowSpin();
                    }
                    break;
                case 1026:
                    _npc_icons_from_info = (List<Texture2D>)args[0];
                    break;
                case 1027:
                    _jp_seatID = (int)args[0];
                    break;
                case 1028:
                    break;
                case 1029:
                    if (_active_auto == 0)
                    {
                        int coin = (int)args[0];
                        long fee = (long)args[1];
                        _twp_buy.PlayForward();
                        _twa_buy_black.PlayForward();
                        // The other seat is taken as 1 when the current seat is 0, and 0 for any
                        // other seat.
                        int other = (_current_seatID == 0) ? 1 : 0;
                        string mapName = Localization.Get(MapDef.PropertyNameKey[coin], true);
                        string otherColor = MonopolyDefine.PlayerColorByOrderS[_seatID2Order[other]];
                        string otherName = cs_main.getInstance.getCsMonopoly.GetPlayerInfo(other).Name;
                        string content = string.Format(Localization.Get("1266", true), mapName, GMethod.conversionCash(fee), otherColor, otherName);
                        _label_buy_content.text = content;
                    }
                    break;
                case 1030:
                    HideResult();
                    break;
                case 1031:
                    _jp_seatID = -1;
                    if (_can_spin)
                    {
                        ShowSpin();
                    }
                    break;
                case 1032:
                    //args 0-1 seatID, args 2 Property
                    int winnerSeatID = (int)args[0];
                    int loserSeatID = (int)args[1];
                    Monopoly.Property property = (Property)args[2];

                    _is_snatching = true;
                    // Pauses the caller's command processing until notification 2018 resumes it.
                    if (_del_pause != null && _del_resume != null)
                    {
                        _del_pause();
                    }
                    _obj_snatch_root.transform.localPosition = Vector3.zero;
                    _sprite_color_f.spriteName = MonopolyDefine.order2BGSprite[_seatID2Order[winnerSeatID]];
                    _sprite_color_t.spriteName = MonopolyDefine.order2BGSprite[_seatID2Order[loserSeatID]];
                    _snatch_property.Label.text = property.Label.text;
                    //type 2 land;3 island
                    if (MapDef.PropertyTypeTable[property.MapID] == 2)
                    {
                        _snatch_property.Base.GetComponent<UISprite>().spriteName = property.Base.GetComponent<UISprite>().spriteName;
                        _snatch_property.Ground.spriteName = MonopolyDefine.OwnershipNameByOrder[-1];
                        _snatch_property.GroundFrom.spriteName = property.Ground.spriteName;
                        _snatch_property.GroundTo.spriteName = MonopolyDefine.OwnershipNameByOrder[_seatID2Order[loserSeatID]];
                    }
                    else if (MapDef.PropertyTypeTable[property.MapID] == 3)
                    {
                        _snatch_property.Base.GetComponent<UISprite>().spriteName = string.Empty;
                        _snatch_property.Ground.spriteName = MonopolyDefine.OwnershipIslandNameByOrder[-1];
                        _snatch_property.GroundFrom.spriteName = property.Ground.spriteName;
                        _snatch_property.GroundTo.spriteName = MonopolyDefine.OwnershipIslandNameByOrder[_seatID2Order[loserSeatID]];
                    }
                    if (property.IsUp)
                    {
                        _snatch_property.IsUp = property.IsUp;
                        _snatch_property.EffectUp1.EnableAndPlay();
                    }
                    else if (property.IsDown)
                    {
                        _snatch_property.IsDown = property.IsDown;
                        _snatch_property.EffectDownOn.ResetToBeginning();
                        _snatch_property.EffectDownOn.PlayForward();
                    }
                    if (property.BuildingLevel > 0)
                    {
                        _snatch_property.SwitchBuildingLevelSprite(property.MapID, property.BuildingLevel);
                        _snatch_property.Building.alpha = 1;
                    }
                    else
                    {
                        _snatch_property.Building.alpha = 0;
                    }
                    var p1 = cs_main.getInstance.getCsMonopoly.GetPlayerInfo(winnerSeatID);
                    // Seat 0 takes its face from the icon list sent in notification 1026, indexed
                    // by ProfileImage, so that list must be present first; other seats load
                    // through ShowFace.
                    if (winnerSeatID == 0)
                    {
                        _tex_face_f.mainTexture = _npc_icons_from_info[p1.ProfileImage];
                    }
                    else
                    {
                        ShowFace(_tex_face_f.gameObject, p1.WebType, p1.WebUID, p1.ProfileImage, p1.Name);
                    }

                    var p2 = cs_main.getInstance.getCsMonopoly.GetPlayerInfo(loserSeatID);
                    if (loserSeatID == 0)
                    {
                        _tex_face_t.mainTexture = _npc_icons_from_info[p2.ProfileImage];
                    }
                    else
                    {
                        ShowFace(_tex_face_t.gameObject, p2.WebType, p2.WebUID, p2.ProfileImage, p2.Name);
                    }

                    _ujtgr_snatch_root.Fire();
                    break;
                case 1033:
                    _music_speed_factors = (MusicSpeedFactors)args[0];
                    break;
                case 2004:
                    cs_net_sender_monopoly.getInstance.SendUseCard();
                    break;
                case 2007:
                    _draw_order_done = true;
                    if (_can_spin)
                    {
                        ShowSpin();
                    }
                    break;
                case 2009:
                    _current_card = null;
                    TryShowCard();
                    break;
                case 2012:
                    // Card sounds play only when the card on screen belongs to the local player's
                    // turn; Sound 1 and 2 pick different clips.
                    if (_current_card != null && _current_seatID == _me.SeatID)
                    {
                        if (_current_card.Sound == 1)
                        {
                            cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_04");
                        }
                        else if (_current_card.Sound == 2)
                        {
                            cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_05");
                        }
                    }
                    break;
                case 2013:
                    //no animation now, just play sound
                    if (_current_card != null)
                    {
                        cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_06");
                    }
                    break;
                case 2015:
                    cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_18");
                    break;
                case 2018:
                    // Ends the snatch: resumes command processing, stops whichever up or down
                    // effect was started, hides the overlay, then runs the card display and island
                    // check that were held back while snatching.
                    _is_snatching = false;
                    if (_del_resume != null)
                    {
                        _del_resume();
                    }

                    if (_snatch_property.IsUp)
                    {
                        _snatch_property.IsUp = false;
                        _snatch_property.EffectUp4.Disable();
                    }
                    else if (_snatch_property.IsDown)
                    {
                        _snatch_property.IsDown = false;
                        _snatch_property.EffectDownOff.ResetToBeginning();
                        _snatch_property.EffectDownOff.PlayForward();
                    }

                    _obj_snatch_root.transform.localPosition = MonopolyDefine.FAR_AWAY;
                    //for snatch check card again
                    TryShowCard();
                    CheckIsland();
                    break;
                default:
                    break;
            }
        }
    }

    protected override void V_postVisible(bool isVisible)
    {
    }

    protected override void V_Destroy()
    {
        _npc_icons_from_info = null;
    }

    private void Reset()
    {
        Init();
    }

    /// <summary>
    /// Does nothing until the panel has been created, because every timer below touches widgets
    /// bound in V_Create.
    /// </summary>
    public void Update()
    {
        if (!_createFinished)
        {
            return;
        }

        if (_is_investing)
        {
            // The invest slide-in held back by an alert plays on the first frame after the alert's
            // out tween has started.
            if (!_isInvTwnFired && _alert_to_be_out == null)
            {
                _isInvTwnFired = true;
                _twp_invest.PlayForward();
                _twa_invest_black.PlayForward();
            }
            if (_inv_time_limit)
            {
                double dt = DateTime.UtcNow.Subtract(_time_inv).TotalSeconds;
                // Shows the remaining seconds truncated: after 3.7 seconds the label reads 6. The
                // dialog closes once more than 10 seconds have passed.
                int lastly = int.Parse(_label_inv_cntdown.text);
                if (INVEST_COUNT_DOWN - dt != 0)
                {
                    _label_inv_cntdown.text = ((int)(INVEST_COUNT_DOWN - dt)).ToString();
                }
                if (dt > 10)
                {
                    HideInvest();
                }
            }
        }
        //need limit time
        if (_is_selling && _sell_time_limit)
        {
            // When the sell time limit is on and more than 5 seconds have passed, the dialog
            // closes and sends false, as the buy-in button would.
            double dt = DateTime.UtcNow.Subtract(_time_sell).TotalSeconds;
            if (dt > 5)
            {
                _is_selling = false;
                _twp_sell.ResetToBeginning();
                _twa_sell_black.ResetToBeginning();
                cs_net_sender_monopoly.getInstance.SendSell(false);
            }
        }
        //auto card out
        if (_current_card != null && _needAutoCardOut)
        {
            // Dismisses the card once it has been on screen longer than CARD_AUTO_OUT, which is
            // 2.5 seconds.
            if (DateTime.UtcNow.Subtract(_card_in_time).TotalSeconds > CARD_AUTO_OUT)
            {
                _needAutoCardOut = false;
                _trg_card_out.Fire();
            }
        }

        if (_alert_to_be_out != null)
        {
            // Ends the alert. Island-three, island-three-opponent and last-rounds alerts continue
            // with the next queued card; every other alert opens the result screen, and the two
            // four-island alerts also set _end_by_4island so the winner text reflects it.
            if (DateTime.UtcNow.Subtract(_alert_in_time).TotalSeconds > ALERT_TIMER)
            {
                //一般alert結束播放
                _alert_to_be_out.ResetToBeginning();
                _alert_to_be_out.PlayForward();
                _alert_to_be_out = null;
                _twp_alert.PlayReverse();
                if (_current_alert != ALERT_ISLAND_3 && _current_alert != ALERT_ISLAND_3_OPP && _current_alert != ALERT_LAST_3)
                {
                    if (_current_alert == ALERT_ISLAND_4 || _current_alert == ALERT_ISLAND_4_OPP)
                    {
                        _end_by_4island = true;
                    }
                    _current_alert = ALERT_NONE;
                    ShowResult();
                }
                else
                {
                    _current_alert = ALERT_NONE;
                    TryShowCard();
                }
            }
        }

        ResultStepUpdate();
    }

    /// <summary>
    /// Account type 0 loads an online picture only when the UID holds only digits: the object is
    /// renamed to the UID and the web service loads by that name. For other types a player named
    /// "Guest" gets a fixed local image without the texture being enabled; anyone else gets the
    /// local image at their profile index.
    /// </summary>
    void ShowFace(GameObject face, int webType, string webUID, int profileImage, string name)
    {
        if (face == null)
            return;
        UITexture t = face.GetComponent<UITexture>();
        if (t == null)
            return;
        if (webType == 0)
        {
            if (!string.IsNullOrEmpty(webUID) && GMethod.IsDigitsOnly(webUID))
            {
                t.enabled = true;
                face.name = webUID;
                cs_main.getInstance.getCsWS.showProfileImage(face);
            }
        }
        else
        {
            if (name.CompareTo("Guest") != 0)
            {
                t.enabled = true;
                GMethod.showLocalProfileImage(face, profileImage);
            }
            else
            {
                GMethod.showLocalProfileImage(face, 98);
            }
        }
    }
    #region Investment
    /// <summary>
    /// Passes when the player's money is at least base bet times max bet. With base 1000 and max 5
    /// the threshold is 5000; 4999 fails and fires the discount purchase trigger.
    /// </summary>
    bool CheckMoney()
    {
        double my_money = cs_player_self_data.getInstance.full_show_info.money;
        double base_money = _bet_base_p * _bet_max;
        bool noEnoughMoney = my_money < base_money ? true : false;
        if (noEnoughMoney)
        {
            DiscountPurchaseDatas.Trigger(DiscountPurchaseDatas.TriggerType.Trigger_8);
            return false;
        }
        return true;
    }
    //Investment
    void ShowInvest(int mapID, long[] costs, long[] rents, int lapID)
    {
        EscapeManager.Instance.Register(this);
        Property mnplprop = cs_ngui_monopoly_map.Instance.GetProperty(mapID);
        int lv = mnplprop.BuildingLevel;//所到 property 等級
        _is_investing = true;
        // The slide-in plays here only when no alert is on screen; otherwise Update plays it after
        // the alert has gone.
        if (_alert_to_be_out == null)//由於沒有alert在走，所以我可以明確知道現在是房產反應，可以free Invest economy.Note：沒辦法台詞out與開始台詞連續。
        {
            _isInvTwnFired = true;
            _twp_invest.PlayForward();
            _twa_invest_black.PlayForward();
        }
        for (int i = 0; i < _inv_options_cnt; i++)
        {
            if (_me.Cash < costs[i])
            {
                _list_inv_colors[i].color = Color.gray;
                _list_inv_colliders[i].enabled = false;
                _list_inv_costs[i].color = Color.red;
            }
            else if (lv - 1 >= i || (lapID == 0 && i == (_inv_options_cnt-1)))
            {
                _list_inv_colors[i].color = Color.gray;
                _list_inv_colliders[i].enabled = false;
            }
            else
            {
                _list_inv_colors[i].Restore();
                _list_inv_colliders[i].enabled = true;
            }
            if (lapID == 0)
            {
                _label_inv_hint_lap.enabled = true;
                _label_inv_hint_unbreakable.enabled = false;
            }
            else
            {
                _label_inv_hint_lap.enabled = false;
                _label_inv_hint_unbreakable.enabled = true;
            }
            
            string costTxt;
            // Invest and toll labels come from literal formats chosen by language rather than from
            // a localization key.
            if (Localization.language == "Chinese" || Localization.language == "Simplified")
            {
                costTxt = "投資 : {0}";
            }
            else
            {
                costTxt = "Invest : {0}";
            }
            _list_inv_costs[i].text = string.Format(costTxt, GMethod.FixedDigitsAbbreviation(costs[i]));
            string tollTxt;
            if (Localization.language == "Chinese" || Localization.language == "Simplified")
            {
                tollTxt = "過路費 : {0}";
            }
            else
            {
                tollTxt = "Toll : {0}";
            }
            _list_inv_tolls[i].text = string.Format(tollTxt, GMethod.FixedDigitsAbbreviation(rents[i]));
            //icons offset
            int step = 1;//moving 第一個建築物
            if (MapDef.PropertyTypeTable[mapID] == 3)//island
            {
                _list_inv_offset[i].PlayForward();
                step += 3;//moving 一起動第2-4建築物
            }
            else
            {
                _list_inv_offset[i].ResetToBeginning();
            }
            //buildings icon
            if (i == _inv_options_cnt - 1)
            {
                _list_inv_icon[i].spriteName = string.Format(MapDef.PropertySpriteNameBase, MapDef.BuildingSpriteTableLV4[mapID].ToString("000"));
                _list_inv_outline[i].spriteName = _list_inv_icon[i].spriteName;
            }
            else
            {
                _list_inv_icon[i].spriteName = string.Format(MapDef.PropertySpriteNameBase,(i+step).ToString("000"));
                _list_inv_outline[i].spriteName = _list_inv_icon[i].spriteName;
                // The button key is 1222 + i + step - 1, so land option 1 gets key 1223. Turning
                // the component off and on again makes it apply the new key.
                _list_inv_btn_lclz[i].key = (1222 + i + step - 1).ToString();
                _list_inv_btn_lclz[i].enabled = false;
                _list_inv_btn_lclz[i].enabled = true;
            }
        }
        // Restarts the countdown from its full value with a fresh start time.
        _label_inv_cntdown.text = INVEST_COUNT_DOWN.ToString();
        _time_inv = DateTime.UtcNow;
    }

    /// <summary>
    /// Does nothing unless a dialog is open, so calls from notifications 1005 and 1017, the timer
    /// and the buttons never unregister twice.
    /// </summary>
    void HideInvest()
    {
        if (_is_investing)
        {
            _is_investing = false;
            _isInvTwnFired = false;
            _twp_invest.ResetToBeginning();
            _twa_invest_black.ResetToBeginning();
            EscapeManager.Instance.Unregister(this);
        }
    }

    /// <summary>
    /// Escape and the close button both decline the investment by sending build choice 0.
    /// </summary>
    public override void EscapeHandle()
    {
        HideInvest();
        cs_net_sender_monopoly.getInstance.SendBuild(0);
    }
    #endregion

    #region Card
    /// <summary>
    /// Act 8 shows a signed amount of base bet times min bet times the magnitude of ActParam: base
    /// 100, min 2 and ActParam -3 give " - " followed by 600. Act 6 shows " X " and ActParam when
    /// it is positive; every other case clears the label.
    /// </summary>
    void UpdateMiniIcon(MNPLCard card)
    {
        _sprite_card_miniicon.spriteName = MonopolyDefine.GetCardMiniIcon(card.MiniIcon);
        switch (card.Act)
        {
            case 8:
                bool isPositive = card.ActParam > 0;
                _label_card_minilabel.text = (isPositive ? " + " : " - ") + GMethod.conversionCash(Math.Abs(_bet_base_p * _bet_min * card.ActParam));
                break;
            case 6:
                if (card.ActParam > 0)
                {
                    _label_card_minilabel.text = " X " + card.ActParam;
                }
                else
                {
                    _label_card_minilabel.text = string.Empty;
                }
                break;
            default:
                _label_card_minilabel.text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Shows at most one card at a time: it returns while snatching, when the queue is empty, or
    /// while a card is still on screen, and _current_card stays set until notification 2009 clears
    /// it.
    /// </summary>
    void TryShowCard()
    {
        if (_is_snatching)
        {
            return;
        }
        if (_cards.Count <= 0)
        {
            return;
        }
        if (_current_card != null)
        {
            return;//排除card out動畫中
        }

        _twp_card.PlayForward();
        _sprite_card_back.enabled = true;
        MNPLCard nextCard = _cards.Dequeue();
        _sprite_card_back.spriteName = (nextCard.Back == 0 ? "cardc" : "cardd");
        int order = _seatID2Order[nextCard.SeatID];
        // Order 0 gets the "03" card front and any other order gets "01".
        string color = order == 0 ? "03" : "01";
        //card front
        _sprite_card_front.spriteName = "card" + color;
        _sprite_card_ftype.spriteName = MonopolyDefine.GetCardFunctionSpriteName(nextCard.FuncCatagory);
        //update text
        string tw = GMethod.IsLangChinese() ? nextCard.TextTW : nextCard.TextUS;
        // The %BET token becomes base bet times min bet times ActParam, green when positive and
        // red with the sign removed when negative; a result of 0 leaves the token in the text.
        if (tw.Contains("%BET"))
        {
            long formula = _bet_base_p * _bet_min * nextCard.ActParam;
            if (formula > 0)
            {
                tw = tw.Replace("%BET", string.Format("[00FF00]{0}[-]",GMethod.conversionCash(formula)));
            }
            else if (formula < 0)
            {
                tw = tw.Replace("%BET", string.Format("[FF0000]{0}[-]", GMethod.conversionCash(-formula)));
            }
        }
        _label_card_content.text = MonopolyDefine.GetCardTextBBColorByOrder(order) + tw + "[-]";
        //update mini icon
        UpdateMiniIcon(nextCard);
        //only back begin day end 
        if (nextCard.Back == 2)
        {
            _sprite_card_back.spriteName = "card_start";
            //card front
            _sprite_card_front.spriteName = "card_start00";
            _sprite_card_ftype.spriteName = string.Empty;
            //update text
            _label_card_content.text = "[380C01]" + tw + "[-]";
        }
        _current_card = nextCard;
        // Cards from another seat's turn, and every card while auto is on, dismiss themselves
        // after CARD_AUTO_OUT; the local player's cards wait for a click.
        if (nextCard.SeatID != _me.SeatID || _active_auto != 0)
        {
            _needAutoCardOut = true;
            _card_in_time = DateTime.UtcNow;
        }
        //play card sound
        if (_current_card.Type == 0)//warning
        {
            cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_02");
        }
        else if (_current_card.Type == 1)//fortune
        {
            cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_03");
        }
        (MonopolySubject.Instance as Subject).SubjectNotify(1028, null);
    }
    #endregion
    #region Result
    /// <summary>
    /// Setting the step to AssetChip makes the next Update start the result state machine. The
    /// local player always gets result order 0 and other seats get 1, 2 and so on in seat order:
    /// with seats 0 and 1 and the local player at seat 1, seat 0 gets order 1 and seat 1 gets order
    /// 0.
    /// </summary>
    void ShowResult()
    {
        _result_step = ResultStep.AssetChip;
        MONOPOLY_PLAYER_INFO winner = cs_main.getInstance.getCsMonopoly.GetPlayerInfo(_winner_seatID);
        bool isMeWin = _winner_seatID == _me.SeatID;
        cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
        if (isMeWin)
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("au_mono_17");
        }
        else
        {
            cs_main.getInstance.getCsAudioM.playEffectSound("au_mono_16");
        }
        _obj_title_win.SetActive(isMeWin);
        _obj_title_lose.SetActive(!isMeWin);
        //setting order
        int shift = 1;
        for (int playerID = 0; playerID < MonopolyDefine.SERVER_PLAYERS; playerID++)
        {
            var p = cs_main.getInstance.getCsMonopoly.GetPlayerInfo(playerID);
            if (playerID == _me.SeatID)
            {
                p.ResultOrder = 0;
            }
            else
            {
                p.ResultOrder = shift;
                shift++;
            }
            _list_assets[p.ResultOrder].SetValue(0, cs_monopoly_scroll_value.Format.COMMA);
            // Seat 0 is shown with the icon list from notification 1026, as in the snatch overlay.
            if (playerID == 0)//npc
            {
                _list_faces[p.ResultOrder].SetActive(true);
                _list_faces[p.ResultOrder].GetComponent<UITexture>().mainTexture = _npc_icons_from_info[p.ProfileImage];
            }
            else
            {
                ShowFace(_list_faces[p.ResultOrder], p.WebType, p.WebUID, p.ProfileImage, p.Name);
            }
            _list_wins[p.ResultOrder].enabled = false;
            _list_win_texts[p.ResultOrder].enabled = false;
            if (playerID == _winner_seatID)
            {
                if (_end_by_4island)
                {
                    _list_win_texts[p.ResultOrder].spriteName = Localization.Get("1319", true);
                }
                else
                {
                    _list_win_texts[p.ResultOrder].spriteName = Localization.Get("1320", true);
                }
            }
        }
        // The chest is drawn white for the winner and grey for a loser; the totals start at zero
        // and roll up later.
        _sprite_chest.spriteName = "box00";
        if (isMeWin)
        {
            _sprite_chest.color = Color.white;
        }
        else
        {
            _sprite_chest.color = Color.gray;
        }
        _label_item.text = "+ 0";
        _msv_total.SetValue(0, cs_monopoly_scroll_value.Format.COMMA_CUSTOM_PREFIX, "+ ");
        _wdg_result_win.transform.localPosition = MonopolyDefine.FAR_AWAY;
        _wdg_result_lose.transform.localPosition = MonopolyDefine.FAR_AWAY;
        _obj_result.transform.localPosition = Vector3.zero;
        _twp_result_black.PlayForward();
    }

    void HideResult()
    {
        _obj_result.transform.localPosition = MonopolyDefine.FAR_AWAY;
        _twp_result_black.ResetToBeginning();
        _twp_chest_light.ResetToBeginning();
        _twr_chest_light.enabled = false;
    }

    void OpenChest()
    {
        _ani_chest_open.enabled = true;
        _ani_chest_open[_ani_chest_open.clip.name].speed = 1;
        _ani_chest_open.Rewind();
        _ani_chest_open.Play();
        _ptc_chest.Play();
    }

    /// <summary>
    /// Rolls every player's asset counter from 0 to their current asset over 2 seconds; only the
    /// winner also rolls the total row.
    /// </summary>
    private void UpdateResultAssetChip()
    {
        for (int playerID = 0; playerID < MonopolyDefine.SERVER_PLAYERS; playerID++)
        {
            var p = cs_main.getInstance.getCsMonopoly.GetPlayerInfo(playerID);
            _list_assets[p.ResultOrder].Fire(p.Asset, 2.0, cs_monopoly_scroll_value.Format.COMMA);
        }
        if (_me.SeatID == _winner_seatID)
        {
            var win = cs_main.getInstance.getCsMonopoly.GetPlayerInfo(_winner_seatID);
            _msv_total.Fire(win.Asset, 2.0, cs_monopoly_scroll_value.Format.COMMA_CUSTOM_PREFIX, "+ ");
        }
    }

    /// <summary>
    /// Shows the winner's banner and text, then a spark drawn above that text.
    /// </summary>
    private void UpdateWinnerDeco()
    {
        var win = cs_main.getInstance.getCsMonopoly.GetPlayerInfo(_winner_seatID);
        _list_wins[win.ResultOrder].enabled = true;
        _list_win_texts[win.ResultOrder].enabled = true;
        Spark(_pnl_result, _list_win_texts[win.ResultOrder]);
    }

    private void UpdateResultPreChest()
    {
        if (_me.SeatID == _winner_seatID)
        {
        }
    }

    /// <summary>
    /// Resets the total row to "+ 0" when the local player's result order lies between 0 and
    /// SERVER_PLAYERS - 1.
    /// </summary>
    private void LoserNumberStart()
    {
        for (int winID = 0; winID < MonopolyDefine.SERVER_PLAYERS; winID++)
        {
            if (_me.ResultOrder != winID)
            {
                continue;
            }
            _msv_total.SetValue(0, cs_monopoly_scroll_value.Format.COMMA_CUSTOM_PREFIX, "+ ");
        }
    }

    private void LoserNumberRun()
    {
    }

    /// <summary>
    /// Moves the loser buttons into view at MonopolyDefine.RESULT_LAYOUT.
    /// </summary>
    private void LoserNumberEnd()
    {
        _wdg_result_lose.transform.localPosition = MonopolyDefine.RESULT_LAYOUT;
    }

    private void WinnerNumberStart()
    {
        if (_chest_item > 0)
        {
            _label_item.text = "+ 1";
        }
    }

    private void WinnerNumberRun()
    {
        // The total ends at the winner's final asset plus the chest reward: 12000 plus 3000 rolls
        // up to 15000 over 1.5 seconds.
        _msv_total.Fire(_result_asset[_winner_seatID] + _chest_reward, 1.5, cs_monopoly_scroll_value.Format.COMMA_CUSTOM_PREFIX, "+ ");
    }

    /// <summary>
    /// Captures the screenshot that the share button posts, shows the winner buttons and the share
    /// button, and sends the open-chest request.
    /// </summary>
    private void WinnerNumberEnd()
    {
        cs_main.getInstance.getCsGs.screenPostImage();
        _wdg_result_win.transform.localPosition = MonopolyDefine.RESULT_LAYOUT;
        _obj_result_share.transform.localPosition = Vector3.zero;
        cs_net_sender_monopoly.getInstance.SendOpenChest();

    }

    /// <summary>
    /// Each step waits a fixed time after _time_result_step, resets it and moves on; the distance
    /// checks only log. The winner path takes about 1 s to the banner, 1 s to the chest, 2 s, 1.5
    /// s, 2 s and 2 s more, roughly 9.5 seconds in all.
    /// </summary>
    private void ResultStepUpdate()
    {
        switch (_result_step)
        {
            case ResultStep.NoResult: break;
            case ResultStep.AssetChip:
                if (Vector3.Distance(_obj_result.transform.localPosition, new Vector3(0, -32, 0)) > 100)
                {
                    Debug.LogError("result is far away.");
                }
                _time_result_step = DateTime.UtcNow;
                _result_step = ResultStep.WinnerDeco;
                UpdateResultAssetChip();
                break;
            case ResultStep.WinnerDeco:
                if (DateTime.UtcNow.Subtract(_time_result_step).TotalSeconds > 1)
                {
                    if (Vector3.Distance(_obj_result.transform.localPosition, new Vector3(0, -32, 0)) > 100)
                    {
                        Debug.LogError("result is far away.");
                    }
                    _time_result_step = DateTime.UtcNow;
                    UpdateWinnerDeco();
                    if (_me.SeatID == _winner_seatID)
                    {
                        _result_step = ResultStep.Chest;
                        UpdateResultPreChest();
                    }
                    else
                    {
                        _result_step = ResultStep.LoserNumberRun;
                        LoserNumberStart();
                    }
                }
                break;
            case ResultStep.LoserNumberRun:
                if (DateTime.UtcNow.Subtract(_time_result_step).TotalSeconds > 0)
                {
                    if (Vector3.Distance(_obj_result.transform.localPosition, new Vector3(0, -32, 0)) > 100)
                    {
                        Debug.LogError("result is far away.");
                    }
                    _time_result_step = DateTime.UtcNow;
                    _result_step = ResultStep.LoserNumberEnd;
                    LoserNumberRun();
                    cs_net_sender_monopoly.getInstance.SendOpenChest();
                    cs_main.getInstance.getCsAudioM.openBGMusicVol(false);
                }
                break;
            case ResultStep.LoserNumberEnd:
                if (DateTime.UtcNow.Subtract(_time_result_step).TotalSeconds > 2)
                {
                    if (Vector3.Distance(_obj_result.transform.localPosition, new Vector3(0, -32, 0)) > 100)
                    {
                        Debug.LogError("result is far away.");
                    }
                    _time_result_step = DateTime.UtcNow;
                    _result_step = ResultStep.TopBarNumber;
                    LoserNumberEnd();
                    cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
                }
                break;
            case ResultStep.Chest:
                //自動機制，time到自動出卡
                if (DateTime.UtcNow.Subtract(_time_result_step).TotalSeconds > 1 || _active_auto != 0)
                {
                    _time_result_step = DateTime.UtcNow;
                    _result_step = ResultStep.ChestAnimation;
                    OpenChest();
                }
                break;
            case ResultStep.ChestAnimation:
                if (DateTime.UtcNow.Subtract(_time_result_step).TotalSeconds > 2)
                {
                    if (Vector3.Distance(_obj_result.transform.localPosition, Vector3.zero) > 100)
                    {
                        Debug.LogError("result is far away.");
                    }
                    _time_result_step = DateTime.UtcNow;
                    _result_step = ResultStep.ChestFlyingGold;
                    WinnerNumberStart();
                    cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
                }
                break;
            case ResultStep.ChestFlyingGold:
                if (DateTime.UtcNow.Subtract(_time_result_step).TotalSeconds > 1.5)
                {
                    if (Vector3.Distance(_obj_result.transform.localPosition, Vector3.zero) > 100)
                    {
                        Debug.LogError("result is far away.");
                    }
                    _time_result_step = DateTime.UtcNow;
                    _result_step = ResultStep.WinnerNumber;
                    WinnerNumberRun();
                }
                break;
            case ResultStep.WinnerNumber:
                if (DateTime.UtcNow.Subtract(_time_result_step).TotalSeconds > 2)
                {
                    if (Vector3.Distance(_obj_result.transform.localPosition, Vector3.zero) > 100)
                    {
                        Debug.LogError("result is far away.");
                    }
                    _time_result_step = DateTime.UtcNow;
                    _result_step = ResultStep.TopBarNumber;
                    WinnerNumberEnd();
                    //飛光特效
                    var s = GetFlyingGold();
                    s.Play(_flying_gold_from.transform, _flying_gold_target.transform, _flying_gold_middle.transform);
                }
                break;
            case ResultStep.TopBarNumber:
                if (DateTime.UtcNow.Subtract(_time_result_step).TotalSeconds > 2)
                {
                    if (Vector3.Distance(_obj_result.transform.localPosition, Vector3.zero) > 100)
                    {
                        Debug.LogError("result is far away.");
                    }
                    _time_result_step = DateTime.UtcNow;
                    _result_step = ResultStep.End;
                    //auto continue on respond notify mono jump but money may not. so jump double check here again.
                    if (_active_auto != 0 && CheckMoney())
                    {
                        (MonopolySubject.Instance as Subject).SubjectNotify(1025, null);
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Places a pooled particle under the widget and sets its render queue one above the widget's
    /// draw call so it draws on top; without a draw call it only logs a warning and plays at the
    /// default queue.
    /// </summary>
    private void Spark(UIPanel closestPanel, UIWidget refWidget)
    {
        var go = _spark_pool.GetObject();
        go.transform.parent = refWidget.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.one;
        var ps = go.GetComponent<ParticleSystem>();
        var dc = closestPanel.FindDrawCall(refWidget);
        if (dc != null)
        {
            ps.GetComponent<Renderer>().material.renderQueue = dc.finalRenderQueue + 1;
        }
        else
        {
            UnityEngine.Debug.LogWarning("Spark dc is null");
        }
        ps.Play();
    }

    /// <summary>
    /// The loop breaks right after changing the chosen entry's time, so enumeration never continues
    /// past the change; when no entry is free, a new copy of the gold effect is created under the
    /// result panel.
    /// </summary>
    private FlyingAniSprite GetFlyingGold()
    {
        FlyingAniSprite cand = null;
        if (_flying_gold_pool.Count > 0)
        {
            foreach (KeyValuePair<FlyingAniSprite, DateTime> onepair in _flying_gold_pool)
            {
                if (DateTime.UtcNow.Subtract(onepair.Value).TotalSeconds > 2)
                {
                    cand = onepair.Key;
                    _flying_gold_pool[onepair.Key] = DateTime.UtcNow;
                    break;
                }
            }
        }
        if (cand == null)
        {
            GameObject temp = UnityEngine.Object.Instantiate(_flying_gold);
            cand = new FlyingAniSprite(temp);
            cand.SetParent(_obj_result.transform);
            _flying_gold_pool.Add(cand, DateTime.UtcNow);
        }
        return cand;
    }
    #endregion
    #region SlotSpin

    /// <summary>
    /// Turns off every slot sprite, animation and blink and the both-reels effect, so each roll
    /// starts from a blank slot.
    /// </summary>
    void SetAllEffectsOff()
    {
        _slot_both_effect.enabled = false;
        for (int j = 0; j < 2; j++)
        {
            for (int i = 0; i < 7; i++)
            {
                _slot_sprites[j][i].enabled = false;
            }
            _slot_animations[j][0].enabled = false;
            _slot_animations[j][1].enabled = false;
            _slot_animations[j][2].enabled = false;
            _slot_blinks[j].enabled = false;
        }
    }
    /// <summary>
    /// Works from _rollPoints. Two different values with a jackpot select only the reels holding a
    /// point or card: values 7 and 3 leave reel 0 masked and make reel 1 blink. Every other pair
    /// selects both reels with the both effect and both masks blinking; 9 and 8 also start the excl
    /// animation on reel 0 and qstn on reel 1.
    /// </summary>
    private void ShowEffect(int firstSlot, int secondSlot)
    {
        if (_rollPoints[0] != _rollPoints[1] && (IsJP(_rollPoints[0]) || IsJP(_rollPoints[1])))
        {
            //單雙但是有JP : 顯示selected和JP；中間mask blink
            ShowSelected(IsPointOrCard(_rollPoints[0]), IsPointOrCard(_rollPoints[1]));
            ShowMiddleMask(IsPointOrCard(_rollPoints[0]), IsPointOrCard(_rollPoints[1]), true);
            ShowAnimation(_rollPoints[0], _rollPoints[1]);
        }
        else
        {
            //無JP : 顯示selected，無譚號也要顯示selected和中間mask。
            ShowSelected(true, true);
            ShowMiddleMask(true, true, true);
            ShowAnimation(_rollPoints[0], _rollPoints[1]);
        }
    }

    /// <summary>
    /// Upper and lower masks always turn on. Both reels selected uses the shared both effect and
    /// hides the middle masks; otherwise a middle mask is shown only on a selected reel.
    /// </summary>
    private void ShowSelected(bool firstSlot, bool secondSlot)
    {
        for (int j = 0; j < 2; j++)
        {
            _slot_sprites[j][3].enabled = true;
            _slot_sprites[j][4].enabled = true;
        }

        if (firstSlot && secondSlot)
        {
            _slot_both_effect.enabled = true;
            _slot_sprites[0][2].enabled = false;
            _slot_sprites[1][2].enabled = false;
        }
        else
        {
            _slot_both_effect.enabled = false;
            _slot_sprites[0][2].enabled = firstSlot;
            _slot_sprites[1][2].enabled = secondSlot;
        }
    }

    /// <summary>
    /// An unselected reel gets a solid middle mask at full alpha; a selected reel's mask blinks
    /// when blinking is allowed and is made transparent when it is not.
    /// </summary>
    private void ShowMiddleMask(bool firstSlot, bool secondSlot, bool allowBlink)
    {
        for (int i = 0; i < 2; i++)
        {
            var show = (i == 0) ? !firstSlot : !secondSlot;
            //show blink
            if (show)
            {
                _slot_sprites[i][2].enabled = true;
                _slot_sprites[i][2].alpha = 1;
            }
            else
            {
                _slot_sprites[i][2].enabled = true;
                if (allowBlink)
                {
                    _slot_blinks[i].enabled = true;
                }
                else
                {
                    _slot_sprites[i][2].alpha = 0;
                }
            }
        }
    }

    /// <summary>
    /// Only values that PointToEffect maps to an index, 9 and 8, start a sprite and animation; all
    /// other values leave the reel unchanged.
    /// </summary>
    private void ShowAnimation(int firstPoint, int secondPoint)
    {
        List<int> points = new List<int>(2);
        points.Add(firstPoint);
        points.Add(secondPoint);
        for (int i = 0; i < 2; i++)
        {
            int effectIndex = PointToEffect(points[i]);
            if (effectIndex >= 0)
            {
                _slot_sprites[i][effectIndex].enabled = true;
                _slot_animations[i][effectIndex].enabled = true;
            }
        }
    }

    /// <summary>
    /// Any value up to 6, including 0 and negatives, counts as a point.
    /// </summary>
    private bool IsPoint(int point)
    {
        if (point <= 6) return true;
        return false;
    }

    private bool IsCard(int point)
    {
        if (point == 9 || point == 8) return true;
        return false;
    }

    private bool IsPointOrCard(int point)
    {
        return IsPoint(point) || IsCard(point);
    }

    private bool IsJP(int point)
    {
        if (point == 7) return true;
        return false;
    }

    /// <summary>
    /// Returns the shared sprite and animation index: 9 maps to 0 (excl), 8 to 1 (qstn), anything
    /// else to -1.
    /// </summary>
    private int PointToEffect(int point)
    {
        if (point == 9) return 0;
        if (point == 8) return 1;
        return -1;
    }

    /// <summary>
    /// Clears _can_spin so a later notification cannot show the hint again; while auto is on the
    /// request is used up without showing anything.
    /// </summary>
    private void ShowSpin()
    {
        _can_spin = false;
        if (_active_auto == 0)
        {
            _twp_roll_hint.PlayForward();
        }
    }

    private void HideSpin()
    {
        _twp_roll_hint.ResetToBeginning();
        _tws_roll_hint.enabled = false;
    }
    #endregion

    #region Alert
    /// <summary>
    /// Scans map indexes 0 to 23 and counts island-type properties for each owner seat from 0 to 3;
    /// properties without an owner in that range are skipped.
    /// </summary>
    private int[] CountIsland()
    {
        int[] ret = new int[4];
        for (int i = 0; i < 24; i++)
        {
            Monopoly.Property prop = cs_ngui_monopoly_map.Instance.GetProperty(i);
            if (prop.OwnerSeatID >= 0 && prop.OwnerSeatID < 4 && MapDef.PropertyTypeTable[i] == 3) ret[prop.OwnerSeatID]++;
        }
        return ret;
    }
    /// <summary>
    /// A four-island owner takes priority and only the first such seat is alerted. A three-island
    /// owner also speeds up the music. When nobody has three or four, the music flag is cleared and
    /// both island alerts are re-armed so they can play again.
    /// </summary>
    private void CheckIsland()
    {
        int[] islands = CountIsland();
        for (int i = 0; i < islands.Length; i++)
        {
            if (islands[i] == 4)
            {
                ShowAlert4Island(i);
                return;
            }
        }
        for (int i = 0; i < islands.Length; i++)
        {
            if (islands[i] == 3)
            {
                ShowAlert3Island(i);
                CheckMusicChange(true);
                return;
            }
        }
        CheckMusicChange(false);
        _alert_3island = -1;
        _alert_4island = 0;
    }

    /// <summary>
    /// XOR can be used to clear the bit because the second branch runs only when the bit is set.
    /// Each change is broadcast as notification 1033 with the new flags.
    /// </summary>
    private void CheckMusicChange(bool fastMusic)
    {
        if (fastMusic
            && ((short)_music_speed_factors & (short)MusicSpeedFactors.AnyIsland3) != (short)MusicSpeedFactors.AnyIsland3)
        {
            _music_speed_factors |= MusicSpeedFactors.AnyIsland3;
            ArrayList arr = new ArrayList();
            arr.Add(_music_speed_factors);
            MonopolySubject.Instance.SubjectNotify(1033, arr);
        }
        else if (!fastMusic
            && ((short)_music_speed_factors & (short)MusicSpeedFactors.AnyIsland3) != (short)MusicSpeedFactors.None)
        {
            _music_speed_factors ^= MusicSpeedFactors.AnyIsland3;
            ArrayList arr = new ArrayList();
            arr.Add(_music_speed_factors);
            MonopolySubject.Instance.SubjectNotify(1033, arr);
        }
    }
    #endregion
    private void ShowAlertWin()
    {
        PlayAlert(ALERT_ROUND_WIN);
    }

    private void ShowAlertLose()
    {
        PlayAlert(ALERT_ROUND_LOSE);
    }

    /// <summary>
    /// Both branches set _alert_3island, so whichever seat first reaches three islands uses up the
    /// alert until CheckIsland re-arms it.
    /// </summary>
    private void ShowAlert3Island(int seatID)
    {
        if (seatID == _me.SeatID && _alert_3island == -1)
        {
            PlayAlert(ALERT_ISLAND_3);
            _alert_3island = _current_round;
            cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_25");
        }
        else if (_alert_3island == -1)
        {
            PlayAlert(ALERT_ISLAND_3_OPP);
            _alert_3island = _current_round;
            cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_25");
        }
    }

    /// <summary>
    /// Like the three-island alert, it plays once for whichever seat gets there first until
    /// CheckIsland resets _alert_4island to 0.
    /// </summary>
    private void ShowAlert4Island(int seatID)
    {
        if (seatID == _me.SeatID && _alert_4island == 0)
        {
            PlayAlert(ALERT_ISLAND_4);
            _alert_4island = _current_round;
        }
        else if (_alert_4island == 0)
        {
            PlayAlert(ALERT_ISLAND_4_OPP);
            _alert_4island = _current_round;
        }
    }

    private void ShowAlertLast3Rounds()
    {
        if (_alert_last3 == 0)
        {
            PlayAlert(ALERT_LAST_3);
            _alert_last3 = _current_round;
            cs_main.getInstance.getCsAudioM.PlayEffectSoundMultichannel("au_mono_25");
        }
    }

    /// <summary>
    /// Plays every time it is called and records the round, which later blocks the round-end alert
    /// in ShowAlertNoRound.
    /// </summary>
    private void ShowAlertBroken(int seatID)
    {
        if (seatID == _me.SeatID)
        {
            PlayAlert(ALERT_BROKEN);
            _alert_broken = _current_round;
        }
        else
        {
            PlayAlert(ALERT_BROKEN_OPP);
            _alert_broken_opp = _current_round;
        }
    }

    /// <summary>
    /// The round-end alert is skipped when a four-island or bankruptcy alert was already recorded
    /// this game.
    /// </summary>
    private void ShowAlertNoRound(int winnerID)
    {
        if (_alert_4island != 0)
        {
            Debug.LogWarning("ShowAlertNoRound but _alert_4island is not null.");
            return;
        }
        if (_alert_broken != 0)
        {
            Debug.LogWarning("ShowAlertNoRound but _alert_broken is not null.");
            return;
        }
        if (_alert_broken_opp != 0)
        {
            Debug.LogWarning("ShowAlertNoRound but _alert_broken_opp is not null.");
            return;
        }
        if (winnerID == _me.SeatID)
        {
            PlayAlert(ALERT_ROUND_WIN);
        }
        else
        {
            PlayAlert(ALERT_ROUND_LOSE);
        }
    }

    /// <summary>
    /// Any alert still on screen is pushed out at once without the card or result follow-up, so
    /// only the new alert's end in Update decides what comes next. If a bankruptcy alert replaces
    /// an island-three alert, the result screen follows instead of the next card.
    /// </summary>
    private void PlayAlert(int alert)
    {
        ResetAlert();
        ShowAlertRoot();
        _twp_alerts_in[alert].ResetToBeginning();
        _twp_alerts_in[alert].PlayForward();
        _current_alert = alert;
        _alert_to_be_out = _twp_alerts_out[alert];
        _alert_in_time = DateTime.UtcNow;
    }

    private void ResetAlert()
    {
        if (_alert_to_be_out != null)
        {
            _alert_to_be_out.ResetToBeginning();
            _alert_to_be_out.PlayForward();
            _current_alert = ALERT_NONE;
            _alert_to_be_out = null;
        }
    }

    private void ShowAlertRoot()
    {
        _twp_alert.PlayForward();
    }

    /// <summary>
    /// Scrolls the counter at jpIndex, which must be 0 or 1, to the new value over 0.5 seconds.
    /// </summary>
    private void UpdateJP(int jpIndex, double jp)
    {
        _list_jp[jpIndex].PlayScrollValue(jp, 0.5);
    }
}
