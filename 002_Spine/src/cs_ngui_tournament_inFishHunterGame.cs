/*
 * Drives the in-game tournament panel: a six-row leaderboard, a prize-pool label, a band-by-band
 * prize list, a countdown bar and a curtain that covers the panel between rounds. Tournament
 * notifications feed pool, time, own-score and rank data into the panel. The owner must call
 * timeUpdate every frame; it pulls rank arrays from the shared tournament data, refills the rows
 * and runs a one-second tick. The `_proc` field moves from START to TOURNAMENT, then to PENDING
 * when the time reaches zero, then to CLOSING when the curtain drops. It returns to TOURNAMENT on
 * the next time update. The nested Tournament_rankInfo wraps one leaderboard row and works out
 * that row's prize text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/*********************************************************************************
* 功能:遊戲內錦標賽UI
*********************************************************************************/
public class cs_ngui_tournament_inFishHunterGame : cs_ngui_base
{
    /// <summary>
    /// Rows are keyed 0 to MAX_TOURNAMENT_RANK-1 in screen order from top to bottom. V_Create fills
    /// them, and later code indexes them by position, so every lookup assumes every key was
    /// created.
    /// </summary>
    private Dictionary<int, Tournament_rankInfo> _tournament_buf = new Dictionary<int, Tournament_rankInfo>(); //排行資訊
    /// <summary>
    /// Keyed by bet id. Lobby-table notifications look up their target here and return early for
    /// ids that are not present.
    /// </summary>
    private Dictionary<int, cs_table_info> _btn_game = new Dictionary<int, cs_table_info>(); //遊戲按紐

    /// <summary>
    /// Parallel to _prizeList. Entry i is the first rank of a prize band, and _prizeList[i] is that
    /// band's fraction of the pool. initPrizePercent builds both lists in the constructor, before
    /// V_Create sizes the prize rows from them.
    /// </summary>
    private List<int> _rankList = new List<int>();     //獎金名次
    private List<float> _prizeList = new List<float>(); //獎金比例

    private const int MAX_TOURNAMENT_RANK = 6;//排行框數量

    /// <summary>
    /// PROC_START (-1) is also the starting value of _curTime, and timeUpdate treats a negative
    /// _curTime as "countdown not started".
    /// </summary>
    private const int PROC_START = -1;//開始設定
    private const int PROC_TOURNAMENT = 0;//錦標賽進行中
    private const int PROC_PENDING = 1;//等待最後結算
    private const int PROC_CLOSING = 2;//劇場關閉
    private const float INTERVAL_TIME = 1f;//秒數更新間距(秒)
    /// <summary>
    /// Turns the integer prize values from the tournament prize data into pool fractions. For
    /// example, 2000 × 0.0001 = 0.2.
    /// </summary>
    private const float PRIZE_RATE = 0.0001f; //彩金比率

    /// <summary>
    /// These are the values of _btnrankofClub_type. NO shows the overall ranking on the blue theme,
    /// and YES shows the club ranking on the purple theme.
    /// </summary>
    private const int RANK_OF_CLUB_TYPE_NO = 0;
    private const int RANK_OF_CLUB_TYPE_YES = 1;
    /// <summary>
    /// Selects which multiplier badge switchBonusRate shows.
    /// </summary>
    private const int BONUS_RATE_TYPE_NORMAL = 0;
    private const int BONUS_RATE_TYPE_LUCKYSTAR = 1;

    /// <summary>
    /// Background tints: THEME_PURPLE for the club view and THEME_BULE for the overall view.
    /// SwitchSpriteLine in the row class uses the same purple for club-themed lines.
    /// </summary>
    private Color32 THEME_PURPLE = new Color32(145, 98, 192, 255);
    private Color32 THEME_BULE = new Color32(83, 153, 233, 255);

    #region button
    private GameObject _btn_allPrizes;
    private GameObject _btn_rankofClub; //排行只呈現俱樂部
    #endregion

    private GameObject _obj_allPrizes;      //所有獎金
    private GameObject _obj_rank;           //排行框的容器
    private GameObject _obj_selfFrame;      //自己本身的排行框
    private GameObject _obj_selfEffectFrame;//自己本身排行框特效
    private GameObject _obj_closing;        //劇場閉幕座標

    private UILabel[] _all_label_prize; //獎金額度 

    private UILabel _clock_sec;         //時間
    private UILabel _clock_sec_effect;  //時間特效
    private UILabel _clock_secPending;  //結算倒數
    private UILabel _label_prizePool;  //彩池現值
    private UISprite _timeBar;          //時間條

    private UISprite _background;     

    /// <summary>
    /// Clicking this button slides `_move` (the TopicType_0 root) through three horizontal
    /// positions. TweenState holds the current position index, 0 to 2.
    /// </summary>
    private GameObject _btn_move;
    private Transform _move;
    int TweenState = 0;

    /// <summary>
    /// Seconds left on the countdown. It stays negative until the first time update, so the tick in
    /// timeUpdate does not run. During pending it holds the 7-second wait for the final result.
    /// </summary>
    private int _curTime = PROC_START;  //倒數時間
    private int _proc = PROC_START;     //執行階段
    /// <summary>
    /// Highest rank that still earns a prize. It comes from the last row of the prize data and is
    /// copied into every row so setPrize knows where prizes stop.
    /// </summary>
    private int _lastRank = 0;          //最後一個排名

    private int _tournamentType = PROC_START; //錦標賽類型
    private int _maxRunTime = 0; //總時間長度
    /// <summary>
    /// Row index holding the player's own entry. resetTournament sets it to -1, and while it is -1
    /// own-score updates go to the last row.
    /// </summary>
    private int _selfPos = 5; //自己的位置

    //場面中不會變化的排行位置
    private Vector3[] _framePos = new Vector3[MAX_TOURNAMENT_RANK];

    //時間內倒數
    private float _tempTime;
    //是否呈現縮小模式
    private bool _isFull;
    //倍率
    private UILabel _label_bonusRate;//倍率
    /// <summary>
    /// Multiplier from the config. If it is above 1 the bonus badge stays; otherwise V_Create hides
    /// the badge.
    /// </summary>
    private float _bonusRate = 0; //獎金倍率
    //玩法類型
    private int _topicType;

    //遊戲ID
    private int _gameId;

    //比賽類型 0 club 1 lifetime
    private int _matchType;

    //排行資料
    private cs_tournament_rank_data[] _rank_ary_info;
    /// <summary>
    /// Both arrays are copied from the shared tournament data by timeUpdate and the club-view
    /// button. updateRank sets both back to null after every refill, so each refresh needs newly
    /// pulled data.
    /// </summary>
    private cs_tournament_rank_data[] _rank_ary_info_in_club;

    /// <summary>
    /// Set at the end of V_Create. timeUpdate only touches the bound widgets after this is true.
    /// </summary>
    private bool beCreate;

    /// <summary>
    /// Reads every per-tournament setting from the config data before the panel exists, then
    /// registers for tournament and lobby-table notifications. _all_label_prize has to be allocated
    /// after initPrizePercent, because its length is the number of prize bands that method
    /// produced.
    /// </summary>
    public cs_ngui_tournament_inFishHunterGame(int tournamentType, int gameID) : base(false, false, null)
    {
        _prefabName = "tournament/new/panel_tournament_inFishHunterGame";
        _pixelPerfect = false;

        // The game id tested in curtainUp, curtainDown, showRankMsg and the audio branch is fixed
        // to 3 here.
        _gameId = 3;
        _tournamentType = tournamentType;
        _maxRunTime = cs_xml_data.getInstance.getTournamentRunTime(_tournamentType);
        _bonusRate = cs_xml_data.getInstance.getTournamentBonusRate(_tournamentType);
        _topicType = cs_xml_data.getInstance.getTournamentTopicType(_tournamentType);
        _matchType = cs_xml_data.getInstance.getTournamentType(_tournamentType);
        _luckyStarRate = cs_xml_data.getInstance.getTournamentLuckystarRate();

        attachObesrvCb(TournamentObs.Instance);
        attachObesrvCb(LobbyTableObs.Instance);
     
        //取得獎金百分比
        initPrizePercent();

        _all_label_prize = new UILabel[_rankList.Count];
    }

    public GameObject panelGo
    {
        get { return _panelGameObj; }
    }
    public int Proc
    {
        get { return _proc; }
    }

    /// <summary>
    /// 0 while the overall ranking is shown, 1 while the club ranking is shown.
    /// </summary>
    public int BtnrankofClubType
    {
        get { return _btnrankofClub_type; }
    }

    public bool IsInBonus
    {
        get { return _isInBonus; }
    }

    /* override*/
    protected override void V_Create()
    {
        #region 從NGUI Prefab抓出裡面的物件
        //將不需要的子物件隱藏
        int childCount = _panelGameObj.transform.childCount;
        // Only the child named TopicType_0 stays active and every other top-level child is hidden.
        // All binding paths below are relative to that child.
        string showTopic = "TopicType_0";
        for (int index = 0; index < childCount; index++)
        {
            GameObject obj = _panelGameObj.transform.GetChild(index).gameObject;
            if (obj.name != showTopic)
                obj.SetActive(false);
        }

        #region button
        _btn_allPrizes = bindGameObject(showTopic + "/button_allPrizes");
        _btn_rankofClub = bindGameObject(showTopic + "/button_rankofClub");
        #endregion

        //更改背景為漸層
        _background = _panelGameObj.transform.Find("TopicType_0/panel_rank/background").gameObject.GetComponent<UISprite>();
        _background.color = THEME_BULE;

        //如果是lifetime或是沒有加入俱樂部,禁止排行只有俱樂部
        if ((_matchType == (int)MatchType.LIFETIME || (cs_main.getInstance.getCC.myClub.club_id == 0)))
        {
            // The club-only ranking is not offered for lifetime tournaments, or when the player's
            // club id is 0, so the button is disabled.
            _btn_rankofClub.GetComponent<UIButton>().isEnabled = false;
        }

        _obj_allPrizes = bindGameObject(showTopic + "/panel_allPrizes");
        _obj_closing = bindGameObject(showTopic + "/panel_closing/content");
        _label_prizePool = bindLabel(showTopic + "/panel_rank/Label_prizePool");
        _obj_rank = bindGameObject(showTopic + "/panel_rank/list_anchor");
        _obj_selfFrame = bindGameObject(showTopic + "/panel_rank/list_anchor/Sprite_frame");
        _obj_selfEffectFrame = bindGameObject(showTopic + "/panel_rank/list_anchor/Sprite_frame_effect");
        _label_bonusRate = bindLabel(showTopic + "/panel_rank/Sprite_bonus/Label_bonusRate");
        // The badge text is the raw multiplier, e.g. 1.5 gives "x 1.5".
        _label_bonusRate.text = "x " + _bonusRate.ToString();

        _obj_selfFrame.SetActive(false);
        _obj_selfEffectFrame.SetActive(false);

        //如果倍率高於1呈現bonus
        if (_bonusRate > 1)
        {
            bindGameObject(showTopic + "/panel_rank/TimeBar");
        }
        else
        {
            // With a multiplier of 1 or below, the whole badge (the label's parent) is hidden.
            _label_bonusRate.gameObject.transform.parent.gameObject.SetActive(false);
        }

        //初始化
        _btn_luckyStar = bindGameObject(showTopic + "/panel_rank/Sprite_bonus_luckyStar");
        _luckyStar_effect_frame = bindGameObject(showTopic + "/panel_rank/Sprite_bonus_luckyStar/Sprite_timeBar_effect");
        _luckyStar_effect_rateBg = bindGameObject(showTopic + "/panel_rank/Sprite_bonus_luckyStar/Sprite_bonusBg_effect");
        _label_bonusRate_luckyStar = bindLabel(showTopic + "/panel_rank/Sprite_bonus_luckyStar/Label_bonusRate");
        // The lucky-star rate is the normal rate times the lucky-star factor, rounded to one
        // decimal with Math.Round's default to-even rule. For example, 2 × 1.5 gives "x3", and 1.5
        // × 1.5 = 2.25 gives "x2.2".
        _label_bonusRate_luckyStar.text = "x" + System.Math.Round((double)(_bonusRate * _luckyStarRate), 1).ToString();
        // Starts with the normal badge shown and the lucky-star badge hidden. This also sets
        // _isLuckyStarEffect to false, which the info update compares against.
        switchBonusRate(BONUS_RATE_TYPE_NORMAL);

        _clock_sec = bindLabel(showTopic + "/panel_rank/TimeBar/Label_time");
        _clock_sec_effect = bindLabel(showTopic + "/panel_rank/TimeBar/Label_time_effect");
        _clock_secPending = bindLabel(showTopic + "/panel_rank/TimeBar/Label_timePending");
        _clock_secPending.transform.gameObject.SetActive(false);
        _timeBar = bindSprite(showTopic + "/panel_rank/TimeBar/Sprite_timeBar");
        _timeBar.fillAmount = 1f;
        // Presetting _tempTime to a full interval makes the first countdown tick happen on the
        // first frame after counting starts.
        _tempTime = INTERVAL_TIME;

        _clock_sec.text = "0:00:00";
        // The big-digit label is used only for the last ten seconds, so it starts hidden.
        _clock_sec_effect.text = "9";
        _clock_sec_effect.transform.gameObject.SetActive(false);

        //產生排行欄位
        string prefab_path = "_prefab/ngui/tournament/new/info_tournament_rank";

        // All six rows come from the same prefab. If the prefab fails to load, no row is added for
        // that index and a debug build logs the missing path.
        for (int index = 0; index < MAX_TOURNAMENT_RANK; index++)
        {
            GameObject _prefab = ResourcesBundleLoader.Load(prefab_path, typeof(GameObject)) as GameObject;
            if (_prefab == null)
            {
                if (GameConfig.DEBUG)
                    Debug.LogError(string.Format("missing prefab: {0}", prefab_path));
            }

            if (_prefab != null)
            {
                GameObject _inst_rank = GameObject.Instantiate(_prefab) as GameObject;
                _inst_rank.transform.parent = _obj_rank.transform;

                // Rows are spaced 61 units apart, so index 0 sits at y 185 and index 5 at y -120.
                int y = 185 - 61 * index;
                _inst_rank.transform.localPosition = new Vector3(-17, y, -20);
                _inst_rank.transform.localScale = new Vector3(.73f, .73f, .73f);
                Tournament_rankInfo rankInfo = new Tournament_rankInfo(_inst_rank);
                // _lastRank was already set by initPrizePercent in the constructor, so every row
                // gets the final prize rank.
                rankInfo.lastRank = _lastRank;
                rankInfo.tournamentType = _tournamentType;
                _tournament_buf.Add(index, rankInfo);

                // The frame anchor is 2 units above the row, at z -30.
                _framePos[index] = new Vector3(0, y + 2, -30);

                if (GameConfig.DEBUG)
                    Debug.Log("_tournament_buf_key = " + index);
            }
        }

        //獎金欄位
        prefab_path = "_prefab/ngui/tournament/new/info_tournament_prize";
        GameObject obj_prizes_background = bindGameObject(showTopic + "/panel_allPrizes/background");
        // The background grows 60 units per band plus 90, so three bands give a height of 270.
        obj_prizes_background.GetComponent<UISprite>().height = _rankList.Count * 60 + 90;
        GameObject obj_anchor = bindGameObject(showTopic + "/panel_allPrizes/list_anchor");
        for (int index = 0; index < _rankList.Count; index++)
        {
            GameObject _prefab = ResourcesBundleLoader.Load(prefab_path, typeof(GameObject)) as GameObject;
            if (_prefab == null)
            {
                if (GameConfig.DEBUG)
                    Debug.LogError(string.Format("missing prefab: {0}", prefab_path));
            }

            if (_prefab != null)
            {
                GameObject _inst_rank = GameObject.Instantiate(_prefab) as GameObject;
                _inst_rank.transform.parent = obj_anchor.transform;
                // Band rows step down 60 units from y -75.
                _inst_rank.transform.localPosition = new Vector3(0, -75 - (60 * index), 0);
                _inst_rank.transform.localScale = Vector3.one;

                UILabel lab = _inst_rank.transform.Find("Label_rank").GetComponent<UILabel>();
                // Each band ends one rank before the next band starts. A band is shown as a single
                // rank when the next band starts right after it, and the last band runs to
                // _lastRank. For example, _rankList 1, 2, 4 with _lastRank 10 gives "1", "2~3" and
                // "4~10".
                if (index != _rankList.Count - 1)
                {
                    int rank = _rankList[index];
                    int rank2 = _rankList[index + 1];
                    if ((rank2 - rank) == 1)
                    {
                        lab.text = rank.ToString();
                    }
                    else
                    {
                        lab.text = string.Format("{0}~{1}", rank, rank2 - 1);
                    }
                }
                else
                {
                    lab.text = string.Format("{0}~{1}", _rankList[index], _lastRank);
                }

                // Each band's prize label is kept so updatePrize can rewrite it whenever the pool
                // changes.
                _all_label_prize[index] = _inst_rank.transform.Find("Label_prize").GetComponent<UILabel>();
            }
        }

        //取得新手教學
        _obj_tutorial = bindGameObject(showTopic + "/panel_tutorial");
        _btn_closeTournamentTutorial = bindGameObject(showTopic + "/panel_tutorial/button_close");

        // Whether the tutorial shows depends on the stored "FirstTournamentSpin" flag. The close
        // button marks that flag as done.
        GMethod.CheckFlagPlayerPrefsJudgeSetActive("FirstTournamentSpin", _obj_tutorial);
        #endregion

        // From here on timeUpdate may touch the bound widgets.
        beCreate = true;

        //關閉所有獎金面板
        _obj_allPrizes.SetActive(false);

        _btn_move = bindGameObject("TopicType_0/button_move");
        _move = bindGameObject("TopicType_0").transform;

        // Places this panel in the tournament-ingame layer of the NGUI draw order.
        setOrder(DefNguiOrder.TOURNAMENT_INGAME);
    }

    /// <summary>
    /// Handles clicks only. Any click returns true whether or not it matched a control; every other
    /// event type returns false.
    /// </summary>
    protected override bool V_OnNguiWndEvent(aNguiEvent e)
    {
        if (e.evnetType == NguiEventType.onClick)
        {
            if (e.fromGameObj.Equals(_btn_move))
            {
                // Each click advances the panel to its next horizontal slot.
                MovetoNextPosition();
            }
            //獎金按鈕
            else if (e.fromGameObj.Equals(_btn_allPrizes))
            {
                // The prize list toggles open and closed on each click.
                if (_obj_allPrizes.activeSelf)
                    _obj_allPrizes.SetActive(false);
                else
                    _obj_allPrizes.SetActive(true);
            }
            //排行按鈕
            else if (e.fromGameObj.Equals(_btn_rankofClub))
            {
                // Before the view flips, the prize list closes and every row's theme flag is
                // toggled and its line recolored. updateContent reads that flag to choose
                // club-share prizes or rank prizes, so the flags must match the new view before
                // the refill.
                _obj_allPrizes.SetActive(false);

                for (int i = 0; i < _tournament_buf.Count; i++)
                {
                    _tournament_buf[i].SetSpriteLine();
                    _tournament_buf[i].SwitchSpriteLine();
                }

                // From the overall view, the club rank array is read at click time and the rows
                // are refilled. Because the type is already 1, updateRank also asks the server for
                // fresh club data.
                if (_btnrankofClub_type == 0)
                {
                    _btnrankofClub_type = 1;
                    _background.color = THEME_PURPLE;

                    _rank_ary_info_in_club = cs_main.getInstance.getTournamentData.tournamentRankInfoInClub;
                    updateRank(_rank_ary_info_in_club);

                    //重新POST CLUB DATA
                    cs_net_sender.getInstance.sendClientAction((uint)(ClientAction.TOURNAMENT_REQUEST_DATA), 3, _tournamentType);
                }
                else
                {
                    _btnrankofClub_type = 0;
                    _background.color = THEME_BULE;
                    // Returning to the overall view refills the rows from the current overall
                    // array, with no server request.
                    _rank_ary_info = cs_main.getInstance.getTournamentData.tournamentRankInfo;
                    updateRank(_rank_ary_info);
                }
                
                // The button's children are named type_0 and type_1. Only the one matching the
                // current view stays visible; resetTournament does the same for type_0.
                string obj_name_content = "type_" + _btnrankofClub_type.ToString();
                int child_count = e.fromGameObj.transform.childCount;
                for (int index = 0; index < child_count; index++)
                {
                    GameObject obj = e.fromGameObj.transform.GetChild(index).gameObject;
                    if (obj.name != obj_name_content)
                        obj.SetActive(false);
                    else
                        obj.SetActive(true);
                }
            }
            else if (e.fromGameObj.Equals(_btn_closeTournamentTutorial))
            {
                // Marks the first-use flag so the tutorial is not shown again, then hides it.
                GMethod.CompleteFirstUse("FirstTournamentSpin", null);
                _obj_tutorial.SetActive(false);
            }
            //幸運之星
            else if (e.fromGameObj.Equals(_btn_luckyStar))
            {
                // The lucky-star request is sent with both parameters set to zero, and the shared
                // data's IsCallMessage flag is raised.
                int param1 = 0;
                int param2 = 0;
                cs_net_sender.getInstance.sendClientAction((uint)(ClientAction.TOURNAMENT_LUCKYSTAR), param1, param2);
                cs_main.getInstance.getTournamentData.IsCallMessage = true;
            }
            //頭像或是俱樂部按鈕
            else
            {
                // Any other click is compared with each row's face button.
                foreach (KeyValuePair<int, Tournament_rankInfo> _eachBtnPlayerInfo in _tournament_buf)
                {
                    if (e.fromGameObj.Equals(_eachBtnPlayerInfo.Value.btn_face))
                    {
                        if (GameConfig.DEBUG)
                            UnityEngine.Debug.Log("touch accID = " + _eachBtnPlayerInfo.Value.acc_id);

                        // A person row (acc_id set, club_id 0) opens that player's profile. A club
                        // row (acc_id -1, club id nonzero) passes the club id in an ArrayList to
                        // the club subject. Cleaned rows have acc_id -1 and a hidden face button.
                        if (_eachBtnPlayerInfo.Value.acc_id != -1 && _eachBtnPlayerInfo.Value.club_id == 0)
                        {
                            PanelPlayerInfoControl.ShowProfile(_eachBtnPlayerInfo.Value.acc_id);
                        }
                        if (_eachBtnPlayerInfo.Value.acc_id == -1 && _eachBtnPlayerInfo.Value.club_id != 0)
                        {
                            ArrayList container = new ArrayList();
                            container.Add(_eachBtnPlayerInfo.Value.club_id);
                            ClubSubject.Instance.SubjectNotify((int)eClubNotify.CLUB_UPDATE_CLUBINFO_DATA, container);
                        }
                    }
                }
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Dispatches notifications from the two subjects attached in the constructor.
    /// </summary>
    protected override void V_OnNguiBridge(Subject suject, int notify_kind, ArrayList args)
    {
        if (suject.getSubjectKind() == SubjectKind.TOURNAMENT)
        {
            switch (notify_kind)
            {
                //更新彩池
                case (int)eTournamentNotify.UPDATE_PRIZE:
                    // The arguments are tournament type, pool value and seconds left. Only
                    // notifications for this panel's tournament type are applied.
                    int tournamentType = (int)args[0];
                    double _prize = (double)args[1];
                    int _cuttenTime = (int)args[2];
                    if (tournamentType == _tournamentType)
                    {
                        if (_cuttenTime < 10)
                        {
                            if (GameConfig.DEBUG)
                                Debug.LogError("更新彩池!! 時間 = " + _cuttenTime + ",  彩金 = " + _prize);
                        }

                        // The pool is refreshed on every matching notification, including the one
                        // that ends the round.
                        updatePrize(_prize);

                        //時間未到
                        if (_cuttenTime != 0)
                        {
                            // curtainUp must run before updateTimeBar. It only acts while _proc is
                            // not PROC_TOURNAMENT, and updateTimeBar sets that state, so the
                            // curtain opens once per round.
                            curtainUp();
                            updateTimeBar(_cuttenTime);
                        }
                        //演出結果
                        else
                        {
                            // Zero seconds left starts the pending phase. pending ignores repeat
                            // calls.
                            pending();
                        }
                    }
                    break;
                //更新自己本身分數
                case (int)eTournamentNotify.CLIENT_UPDATE_TOURNAMENT_INFO:
                    // Eight arguments in this order: own score, own used spins, own total spins,
                    // summed score, summed spins, summed total spins, bonus flag, lucky-star flag.
                    double selfScore = (double)args[0];
                    int selfSpin = (int)args[1];
                    int selfTotalSpins = (int)args[2];
                    double sumScore = (double)args[3];
                    int sumSpin = (int)args[4];
                    int sumTotalSpins = (int)args[5];
                    bool isInBonus = (bool)args[6];
                    bool is_luckyStar_effect = (bool)args[7];
                    double use_score = 0;
                    int use_spin = 0;
                    int use_totalspin = 0;

                    // Stored for GetRealScore and GetRealSpin. updateRank uses them to overwrite
                    // the player's own entry.
                    _score = sumScore;
                    _selfScore = selfScore;
                    _spin = sumSpin;
                    _selfSpin = selfSpin;

                    // Music index 10 plays while in bonus; -1 clears the special music.
                    if (isInBonus)
                        cs_main.getInstance.getCsAudioM.setSpecialBGMusic(10);
                    else
                        cs_main.getInstance.getCsAudioM.setSpecialBGMusic(-1);

                    if (_gameId == 15)
                        cs_main.getInstance.getCsAudioM.playBGMusic(3);

                    _isInBonus = isInBonus;

                    // The badge is switched only when the lucky-star state actually changes, so
                    // repeated updates do not toggle it again.
                    if (_isLuckyStarEffect != is_luckyStar_effect)
                        switchBonusRate(is_luckyStar_effect ? BONUS_RATE_TYPE_LUCKYSTAR : BONUS_RATE_TYPE_NORMAL);

                    // Picks which numbers the own row shows. The club view and lifetime
                    // tournaments use the player's own values. A club tournament with no club uses
                    // the summed score and total spins but own used spins. A player in a club gets
                    // the sums. If no branch matches, all three stay 0.
                    if (_btnrankofClub_type == 1)
                    {
                        use_score = selfScore;
                        use_spin = selfSpin;
                        use_totalspin = selfTotalSpins;
                    }
                    else if (_matchType == (int)MatchType.LIFETIME)
                    {
                        use_score = selfScore;
                        use_spin = selfSpin;
                        use_totalspin = selfTotalSpins;
                    }
                    else if (_matchType == (int)MatchType.CLUB && (cs_main.getInstance.getCC.myClub.club_id == 0))
                    {
                        use_score = sumScore;
                        use_spin = selfSpin;
                        use_totalspin = sumTotalSpins;
                    }
                    else if (cs_main.getInstance.getCC.myClub.club_id != 0)
                    {
                        use_score = sumScore;
                        use_spin = sumSpin;
                        use_totalspin = sumTotalSpins;
                    }

                    if (!_obj_selfFrame.activeSelf)
                    {
                        _obj_selfFrame.SetActive(true);
                    }

                    // Writes into the own row, or into the last row while _selfPos is -1 after a
                    // reset. The self frame is moved 30 units right of that row's anchor.
                    if (_selfPos != -1)
                    {
                        _tournament_buf[_selfPos].setScore(use_score);
                        _tournament_buf[_selfPos].setSpin(use_spin, use_totalspin);
                        _obj_selfFrame.transform.localPosition = _framePos[_selfPos] + new Vector3(30, 0, 0);
                    }
                    else
                    {
                        _tournament_buf[MAX_TOURNAMENT_RANK - 1].setScore(use_score);
                        _tournament_buf[MAX_TOURNAMENT_RANK - 1].setSpin(use_spin, use_totalspin);
                        _obj_selfFrame.transform.localPosition = _framePos[MAX_TOURNAMENT_RANK - 1] + new Vector3(30, 0, 0);
                    }

                    // The effect frame follows the self frame. Its sprite animation restarts only
                    // when the component is not already active and enabled, so ongoing updates do
                    // not restart it.
                    if (isInBonus)
                    {
                        _obj_selfEffectFrame.SetActive(true);
                        _obj_selfEffectFrame.transform.localPosition = _obj_selfFrame.transform.localPosition;

                        //特效
                        if (!_obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().isActiveAndEnabled)
                        {
                            _obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().ResetToBeginning();
                            _obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().Play();
                        }
                    }
                    else
                    {
                        _obj_selfEffectFrame.SetActive(false);
                    }
                    break;

                //顯示自己確定更換的名次
                case (int)eTournamentNotify.MESSAGE_TOURNAMENT_RANK_POS:
                    // The notification's list is passed straight to the message queue.
                    showRankMsg(args);
                    break;

                //切換為幸運之星分頁
                case (int)eTournamentNotify.IN_BONUS_TRIGGER_SUPER_ANIMATION:
                    switchBonusRate(BONUS_RATE_TYPE_LUCKYSTAR);
                    break;
            }
        }
        if (suject.getSubjectKind() == SubjectKind.LOBBY_TABLE)
        {
            switch (notify_kind)
            {
                case (int)eLobbyTableNotify.NOTIFY_PROGRESS_GAME:
                    // Progress and download-finished arguments go through getBetID before lookup.
                    // The lock notification uses its raw id.
                    int id1 = cs_xml_data.getInstance.getBetID((int)args[0]);
                    if (!_btn_game.ContainsKey(id1))
                        return;
                    _btn_game[id1].setProgress((int)args[1], (bool)args[2]);
                    break;
                case (int)eLobbyTableNotify.NOTIFY_WEB_FINISH:
                    int id2 = cs_xml_data.getInstance.getBetID((int)args[0]);
                    if (!_btn_game.ContainsKey(id2))
                        return;
                    _btn_game[id2].setDownloadState(false);
                    break;
                case (int)eLobbyTableNotify.NOTIFY_LOCK_GAME:
                    int id3 = (int)args[0];
                    if (!_btn_game.ContainsKey(id3))
                        return;
                    bool lockState = (bool)args[1];
                    _btn_game[id3].setUnlockLevel(lockState);
                    // When the cached data is current, the button is also shown as fully
                    // downloaded.
                    if (checkCacheData(id3)) _btn_game[id3].setProgress(100, true);
                    break;
                case (int)eLobbyTableNotify.FAST_GAME_UPDATE:
                    // Both fast-game and niu-game updates just reveal the matching button.
                    setGameBtnVisible((int)args[0]);
                    break;
                case (int)eLobbyTableNotify.NIU_GAME_UPDATE:
                    setGameBtnVisible((int)args[0]);
                    break;

            }

        }
    }

    #region Tournament
    

    private bool _isInBonus;
    private bool _isLuckyStarEffect;
    private float _luckyStarRate;
    private int _btnrankofClub_type = RANK_OF_CLUB_TYPE_NO;
    private int[] _all_bet_id;

    private double _score;
    private double _selfScore;

    private int _clubOfRank = RANK_OF_CLUB_TYPE_NO;
    private int _spin;
    private int _selfSpin;

    private GameObject _obj_tutorial;//新手教學
    private GameObject _btn_closeTournamentTutorial; //教學關閉按鈕

    //幸運之星
    private GameObject _btn_luckyStar;
    private UILabel _label_bonusRate_luckyStar;
    private GameObject _luckyStar_effect_frame;
    private GameObject _luckyStar_effect_rateBg;

    //幸運之星
    private void switchBonusRate(int type)
    {
        // Both badges are hidden first, then one is shown. An unknown type leaves both hidden and
        // _isLuckyStarEffect unchanged.
        _label_bonusRate.transform.parent.gameObject.SetActive(false);
        _label_bonusRate_luckyStar.transform.parent.gameObject.SetActive(false);

        switch (type)
        {
            case BONUS_RATE_TYPE_NORMAL:
                _isLuckyStarEffect = false;
                _label_bonusRate.transform.parent.gameObject.SetActive(true);
                break;
            case BONUS_RATE_TYPE_LUCKYSTAR:
                _isLuckyStarEffect = true;
                _label_bonusRate_luckyStar.transform.parent.gameObject.SetActive(true);
                break; 
        }
    }

    //幸運之星切換動畫調整
    private void updateAnimation()
    {
        // Flips the rows one after another. updateRank sets animation_index to 0 and calls this
        // method, which flips row 0. Each flip's completion calls it again for the next row. After
        // row 4 the index reaches 5 and the chain stops, so the last row (the default own-row
        // slot) never flips.
        if (animation_index < MAX_TOURNAMENT_RANK - 1)
        {
            Sequence InitSequence = new Sequence(new SequenceParms());
            // The row turns to 80 degrees on x over 0.3 seconds, then a zero-length tween snaps it
            // back; that tween's OnComplete continues the chain.
            InitSequence.Append((HOTween.To(_tournament_buf[animation_index].getInstance.transform, .3f, new TweenParms().Prop("localRotation", new Vector3(80, 0, 0)).Ease(EaseType.Linear))));
            InitSequence.Append((HOTween.To(_tournament_buf[animation_index].getInstance.transform, 0f, new TweenParms().Prop("localRotation", new Vector3(0, 0, 0)).Ease(EaseType.Linear).OnComplete(updateAnimation))));
            InitSequence.Play();

            // The index advances as soon as the sequence starts, so the completion callback
            // already sees the next row.
            animation_index++;
        }
    }

    private void updatePrize(double prize)
    {
        // The localized template "404" wraps the formatted pool value.
        string prizeStr = GMethod.conversionCash(prize, 1);
        _label_prizePool.text = string.Format(GMethod.getLocalizeString("404"), prizeStr);

        for (int index = 0; index < _tournament_buf.Count; index++)
        {
            // Each row recomputes its own prize line from the new pool.
            _tournament_buf[index].setPrizePool(prize);
        }

        for (int index = 0; index < _rankList.Count; index++)
        {
            // A band's prize is the pool times its fraction. For example, a pool of 50,000 times
            // 0.2 gives 10,000. Amounts under 1000 are rounded to whole numbers through float,
            // e.g. 123.6 becomes 124.
            double _gotprize = prize * _prizeList[index];

            if (_gotprize < 1000)
                _gotprize = Mathf.Round((float)_gotprize);
            _all_label_prize[index].text = GMethod.conversionCash(_gotprize, 1);
        }
    }

    private void updateTimeBar(int sec)
    {
        // Times of 10 seconds or more are adopted and reset the clock labels. Times under 10 are
        // adopted only before the first start, so a running final-seconds countdown is not
        // rewound.
        if (sec >= 10)
        {
            resetTimeWord();
            _tempTime = INTERVAL_TIME;
            _curTime = sec;
        }
        else
        {
            if (_proc == PROC_START)
            {
                _tempTime = INTERVAL_TIME;
                _curTime = sec;
            }
        }

        // Any time update moves the panel into the running state; curtainUp checks this state
        // before it is set.
        if (_proc != PROC_TOURNAMENT)
            _proc = PROC_TOURNAMENT;
    }

    int animation_index = 0;
    private void updateRank(cs_tournament_rank_data[] info_data_array)
    {
        // Expects a non-empty array. The last entry is treated as the player's own (or own club's)
        // record.
        if (info_data_array == null)
            return;

        // Sorting works on a copy, so the caller's array keeps its order.
        cs_tournament_rank_data[] datas = new cs_tournament_rank_data[info_data_array.Length];
        System.Array.Copy(info_data_array, datas, info_data_array.Length);
        if (datas == null)
            return;

        if (GameConfig.DEBUG)
            Debug.Log("更新玩家排行資訊_count = " + datas.Length);
        // The last entry's rank marks which entry is the player's own. A rank of 0 there selects
        // the club layout below.
        int LastestJoinRank = datas[datas.Length - 1].Rank;

        //如果是0,代表是 club------Start
        if (LastestJoinRank != 0)
        {
            // With a nonzero marker, a bubble sort orders every entry by ascending rank. For
            // example, ranks 3, 1, 2 become 1, 2, 3.
            for (int i = 0; i < datas.Length; i++)
            {
                for (int j = 0; j < datas.Length - 1 - i; j++)
                {
                    if (datas[j].Rank > datas[j + 1].Rank)
                    {
                        cs_tournament_rank_data temp = datas[j];
                        datas[j] = datas[j + 1];
                        datas[j + 1] = temp;
                    }
                }
            }
        }
        else
        {
            // With a zero marker, the last entry is left out: the inner bound keeps j+1 at or
            // below Length-2. For example, ranks 2, 1, 0 become 1, 2, 0, and the own entry stays
            // last.
            for (int i = 0; i < datas.Length - 1; i++)
            {
                for (int j = 0; j < datas.Length - 2 - i; j++)
                {
                    if (datas[j].Rank > datas[j + 1].Rank)
                    {
                        cs_tournament_rank_data temp = datas[j];
                        datas[j] = datas[j + 1];
                        datas[j + 1] = temp;
                    }
                }
            }
        }
        //如果是0,代表是 club------End

        for (int index = 0; index < _tournament_buf.Count; index++)
        {
            // Every row is cleaned first, so rows beyond the data count show placeholder dashes.
            _tournament_buf[index].clean();
        }

        //調動動畫
        animation_index = 0;
        // Restarts the flip chain from the top row.
        updateAnimation();

        for (int index = 0; index < datas.Length; index++)
        {
            // The entry whose rank equals the marker is the player's own. Its score and spins are
            // replaced by the locally tracked values from the latest info update. With a nonzero
            // marker it stays at its sorted row; with a zero marker it is pinned to row 5.
            if (datas[index].Rank == LastestJoinRank)
            {
                if (LastestJoinRank != 0)
                {
                    this._selfPos = index;
                    datas[index].Score = GetRealScore();
                    datas[index].UsedSpins =  GetRealSpin();
                    // GetClubRank and GetClubScore read _rank_ary_info here, before it is nulled
                    // below. Only club-themed rows use the values.
                    _tournament_buf[index].updateContent(datas[index], GetClubRank(), GetClubScore());
                    _tournament_buf[index].setSpin(datas[index].UsedSpins, datas[index].TotalSpins);
                }
                else
                {
                    this._selfPos = 5;
                    datas[index].Score = GetRealScore();
                    datas[index].UsedSpins = GetRealSpin();
                    _tournament_buf[5].updateContent(datas[index], GetClubRank(), GetClubScore());
                    _tournament_buf[5].setSpin(datas[index].UsedSpins, datas[index].TotalSpins);
                }
            }
            else
            {
                _tournament_buf[index].updateContent(datas[index], GetClubRank(), GetClubScore());
                _tournament_buf[index].setSpin(datas[index].UsedSpins, datas[index].TotalSpins);
            }
        }

        if (!_obj_selfFrame.activeSelf)
        {
            _obj_selfFrame.SetActive(true);
        }
        // Both frames move to the own row's anchor, 30 units to the right.
        _obj_selfFrame.transform.localPosition = _framePos[_selfPos] + new Vector3(30, 0, 0);
        _obj_selfEffectFrame.transform.localPosition = (_obj_selfFrame.transform.localPosition);

        // Clearing the arrays means the next refill has to pull new data, either through
        // timeUpdate or the club button.
        _rank_ary_info = null;
        _rank_ary_info_in_club = null;
        datas = null;

        // In the club view, every refill requests fresh club data with arguments 3 and the
        // tournament type.
        if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_YES)
        {
            cs_net_sender.getInstance.sendClientAction((uint)(ClientAction.TOURNAMENT_REQUEST_DATA), 3, _tournamentType);
        }
    }

    //個遊戲有cache資料
    public bool checkCacheData(int bet_id)
    {
        // Builds the asset name from the slot id, then compares the config version with the
        // version stored in PlayerPrefs. A missing key reads as 0.
        int sloid = cs_xml_data.getInstance.getSlotID(bet_id);
        string gamename = string.Format("plate{0}.asset", sloid);

        int ver = cs_xml_data.getInstance.getVer(gamename);
        int cache_ver = PlayerPrefs.GetInt(gamename);

        if (GameConfig.DEBUG)
            UnityEngine.Debug.Log(string.Format("checkCacheData : new ver {0}/cache ver{1}", ver, cache_ver));
        // There is no cached copy (0), or the config has no version (-1).
        if (cache_ver == 0 || ver == -1)
            return false;

        // The cache is current when its version is at least the config's. For example, config 5
        // with cache 5 gives true, and config 6 with cache 5 gives false.
        if (ver <= cache_ver)
        {
            return true;
        }
        return false;
    }

    public void setGameBtnVisible(int index)
    {
        if (_btn_game.ContainsKey(index))
        {
            _btn_game[index].root.SetActive(true);
        }
    }

    //check ready web download progress
    private void checkReadyWebDownload()
    {
        // Marks the downloading slots. The loop stops at the first slot whose bet id has no
        // button, so slots after it are not marked.
        int[] arg = cs_main.getInstance.getCsAM.getDownloadSlotId();
        for (int i = 0; i < arg.Length; i++)
        {
            int bet_id = cs_xml_data.getInstance.getBetID(arg[i]);
            if (!_btn_game.ContainsKey(bet_id))
                break;

            _btn_game[bet_id].setDownloadState(true);
        }
    }

    /// <summary>
    /// Must be called every frame. The first part applies newly arrived rank data once per arrival.
    /// The second part runs the one-second countdown tick.
    /// </summary>
    public void timeUpdate()
    {
        if (beCreate)
        {
            // Any of the three sprite animations with zero frames gets its sprite list rebuilt.
            if (_obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().frames == 0)
            {
                _obj_selfEffectFrame.gameObject.GetComponent<UISpriteAnimation>().RebuildSpriteList();
            }
            if (_luckyStar_effect_frame.gameObject.GetComponent<UISpriteAnimation>().frames == 0)
            {
                _luckyStar_effect_frame.gameObject.GetComponent<UISpriteAnimation>().RebuildSpriteList();
            }
            if (_luckyStar_effect_rateBg.gameObject.GetComponent<UISpriteAnimation>().frames == 0)
            {
                _luckyStar_effect_rateBg.gameObject.GetComponent<UISpriteAnimation>().RebuildSpriteList();
            }

            // Runs only when the shared data is tagged with this tournament type. The tag is reset
            // to -1 below, so each arrival is handled once.
            if (cs_main.getInstance.getTournamentData != null &&
                    cs_main.getInstance.getTournamentData.tournamentType == _tournamentType)
            {
                if (GameConfig.DEBUG)
                    Debug.Log("inGame_________更新排行~~~tournamentTime = " + cs_main.getInstance.getTournamentData.tournamentTime + "_proc = " + _proc);

                //最後的時間
                if (cs_main.getInstance.getTournamentData.tournamentTime <= 0)
                {
                    // At time zero or below, the rank arrays are refreshed and the final-result
                    // look applied only during pending. Otherwise the arrays are left as they are.
                    if (_proc == PROC_PENDING)
                    {
                        _rank_ary_info = cs_main.getInstance.getTournamentData.tournamentRankInfo;
                        _rank_ary_info_in_club = cs_main.getInstance.getTournamentData.tournamentRankInfoInClub;
                        finalRankResultUI();
                    }
                }
                else
                {
                    // While time remains, the arrays are refreshed unless the curtain is already
                    // down.
                    if (_proc != PROC_CLOSING)
                    {
                        _rank_ary_info = cs_main.getInstance.getTournamentData.tournamentRankInfo;
                        _rank_ary_info_in_club = cs_main.getInstance.getTournamentData.tournamentRankInfoInClub;
                    }
                }

                // Consumes the arrival by resetting both the tag and the time.
                cs_main.getInstance.getTournamentData.tournamentType = -1;
                cs_main.getInstance.getTournamentData.tournamentTime = -1;


                // Refills from the array for the current view. A null array makes updateRank
                // return without changes.
                if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_NO)
                {
                    updateRank(_rank_ary_info);
                }
                else if (_btnrankofClub_type == RANK_OF_CLUB_TYPE_YES)
                {
                    updateRank(_rank_ary_info_in_club);
                }

                // Tells other listeners that the rank has been refreshed.
                TournamentSubject.Instance.SubjectNotify((int)eTournamentNotify.UPDATE_RANK, null);
            }
        }

        // A negative time means no countdown is running yet.
        if (_curTime < 0)
            return;


        // A tick fires once per second of accumulated frame time. Any remainder is dropped because
        // the accumulator resets to 0.
        _tempTime += Time.deltaTime;
        if (_tempTime >= INTERVAL_TIME)
        {
            _tempTime = 0;

            switch (_proc)
            {
                case PROC_TOURNAMENT:
                    if (_curTime >= 0)
                    {
                        // The bar is drawn before the decrement. For example, 150 of 300 seconds
                        // gives 0.5 and a yellow bar.
                        setTimeBar(_curTime, _maxRunTime);
                        if (_curTime >= 10)
                        {
                            _clock_sec.transform.gameObject.SetActive(true);
                            _clock_sec_effect.transform.gameObject.SetActive(false);
                            _clock_sec.text = GMethod.getTimeFromSec(_curTime);
                        }
                        else
                        {
                            _clock_sec.transform.gameObject.SetActive(false);
                            _clock_sec_effect.transform.gameObject.SetActive(true);
                            _clock_sec_effect.text = "" + _curTime;

                            // In the last ten seconds each digit grows to three times its size
                            // over one second, matching the tick, then snaps back.
                            Sequence tmp_sequence = new Sequence(new SequenceParms());
                            tmp_sequence.Append(HOTween.To(_clock_sec_effect.transform, 1f, new TweenParms().Prop("localScale", new Vector3(3, 3, 1))));
                            tmp_sequence.Append(HOTween.To(_clock_sec_effect.transform, 0f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1))));
                            tmp_sequence.Play();
                        }
                        _curTime--;
                    }
                    else
                    {
                        _timeBar.fillAmount = 0;
                    }
                    break;
                case PROC_PENDING:
                    // From 7, the count drops once per tick and curtainDown fires on the tick
                    // after it reaches 0, about eight seconds after pending started.
                    if (_curTime > 0)
                    {
                        _curTime--;
                    }
                    else
                    {
                        curtainDown();
                    }
                    break;
                // While closed, ticks do nothing until the next time update reopens the round.
                case PROC_CLOSING:

                    break;
            }
        }
    }

    private void setTimeBar(float cur, float max)
    {
        // The bar fills to cur/max. Below 0.33 it is red, below 0.66 yellow, otherwise green. For
        // example, 90 of 300 seconds gives 0.3 and a red bar.
        _timeBar.fillAmount = cur / max;

        if (_timeBar.fillAmount < 0.33f)
        {
            _timeBar.color = Color.red;
        }
        else if (_timeBar.fillAmount < 0.66f)
        {
            _timeBar.color = Color.yellow;
        }
        else if (_timeBar.fillAmount <= 1)
        {
            _timeBar.color = Color.green;
        }
    }

    private void setTimeBar_finalResults()
    {
        // The final-result state shows a full red bar.
        _timeBar.fillAmount = 1f;
        _timeBar.color = Color.red;
    }

    private void curtainUp()
    {
        // Runs only when the panel is not already running, so repeated time updates do not replay
        // the opening.
        if (_proc != PROC_TOURNAMENT)
        {
            if (GameConfig.DEBUG)
                Debug.Log("開幕!!!!!!!!!!!!!!!");

            if (_gameId == 3)
            {
                if (cs_main.getInstance.getCsGc.isInBonus == false && !_isFull)
                {
                    // Raising the curtain to y 710 opens the panel. It tweens over 0.5 seconds
                    // normally, and snaps during a bonus game or in full mode.
                    TweenPosition.Begin(_obj_closing, .5f, new Vector3(0, 710, _obj_closing.transform.localPosition.z)).method = UITweener.Method.EaseOut;
                }
                else
                {
                    _obj_closing.transform.localPosition = new Vector3(0, 710, _obj_closing.transform.localPosition.z);
                }
            }
            else if (_gameId == 16)
            {
                _obj_closing.transform.localPosition = new Vector3(0, 710, _obj_closing.transform.localPosition.z);
            }
            else
            {
                TweenPosition.Begin(_obj_closing, .5f, new Vector3(0, 710, _obj_closing.transform.localPosition.z)).method = UITweener.Method.EaseOut;
            }

            // If the shared data reports an active lucky star, the lucky-star badge is shown from
            // the start of the round.
            int _LuckyStarState = cs_main.getInstance.getTournamentData.LuckyStarState;
            if(_LuckyStarState == (int)LuckyStarState.YES)
            {
                switchBonusRate(BONUS_RATE_TYPE_LUCKYSTAR);
            }
        }
    }

    private void pending()
    {
        // Runs once per round. Later zero-time updates are ignored while already pending.
        if (_proc != PROC_PENDING)
        {
            if (GameConfig.DEBUG)
                Debug.Log("!!!!!!!!!!!!!!!!pending pending pending!!!!!!!!!!!!!!!");

            setTimeBar(0, _maxRunTime);
            _clock_sec.transform.gameObject.SetActive(false);
            _clock_sec_effect.transform.gameObject.SetActive(false);
            _clock_secPending.transform.gameObject.SetActive(true);
            _clock_secPending.GetComponent<UILabel>().color = Color.red;
            _clock_secPending.GetComponent<UILabel>().effectColor = Color.red;
            _clock_secPending.text = string.Format(GMethod.getLocalizeString("285"));
            // The pending label blinks by tweening to transparent white and back, forever (loops
            // -1). finalRankResultUI kills this tween.
            HOTween.To(_clock_secPending, .5f, new TweenParms().Prop("color", new Color(1, 1, 1, 0)).Loops(-1, LoopType.Yoyo));
            _proc = PROC_PENDING;
            // Seven seconds to wait for the final ranking before the curtain drops.
            _curTime = 7;// 等待排名結果
            _isInBonus = false;
            cs_main.getInstance.getCsAudioM.setSpecialBGMusic(-1);
            _obj_selfEffectFrame.SetActive(false);
        }
    }

    /// <summary>
    /// 最後名次確定發讯息結算回來的Call此UI顯示名次變化
    /// </summary>
    private void finalRankResultUI()
    {
        if (GameConfig.DEBUG)
            Debug.Log("顯示最終排行的UI變化!!!!!!!!!!!!!!!!!!!");
        // The blink tween is killed first so it cannot keep overwriting the yellow color set next.
        HOTween.Kill(_clock_secPending);
        closeOtherPanel();
        setTimeBar_finalResults();
        _clock_secPending.GetComponent<UILabel>().color = Color.yellow;
        _clock_secPending.GetComponent<UILabel>().effectColor = Color.yellow;
        _clock_secPending.text = string.Format(GMethod.getLocalizeString("286"));
    }

    /// <summary>
    /// The message content order is tournament type, rank, prize. Messages are skipped during a
    /// bonus in game 3 and in the listed scenes for game 16.
    /// </summary>
    private void showRankMsg(int rank, double prize)
    {
        if (_gameId == 3 && cs_main.getInstance.getCsGc.isInBonus)
        {
            return;
        }
        else if (_gameId == 16)
        {
            if (cs_main.getInstance.getPM.scene_name.Equals("_InGameHorseRacing") ||
                cs_main.getInstance.getPM.scene_name.Equals("_Loading"))
            {
                return;
            }
        }

        //程式包內文 rank,prize,tournamentType
        ArrayList content = new ArrayList();
        content.Add(_tournamentType);
        content.Add(rank);
        content.Add(prize);
        cs_main.getInstance.getCsMM.addMessage((int)eMsgNotify.tournament, content, MsgUniqueType.TOURNAMENT, null);
    }

    /// <summary>
    /// Same suppression rules, but the notification's own list is forwarded unchanged.
    /// </summary>
    private void showRankMsg(System.Collections.ArrayList content)
    {
        if (_gameId == 3 && cs_main.getInstance.getCsGc.isInBonus)
        {
            return;
        }
        else if (_gameId == 16)
        {
            if (cs_main.getInstance.getPM.scene_name.Equals("_InGameHorseRacing") ||
             cs_main.getInstance.getPM.scene_name.Equals("_Loading"))
            {
                return;
            }
        }
        cs_main.getInstance.getCsMM.addMessage((int)eMsgNotify.tournament, content, MsgUniqueType.TOURNAMENT, null);
    }

    private void curtainDown()
    {
        if (_proc != PROC_CLOSING)
        {
            if (GameConfig.DEBUG)
                Debug.Log("閉幕!!!!!!!!!!!!!!!");

            // The state is set to closing before the reset, so later ticks do nothing while
            // _curTime is refilled.
            _proc = PROC_CLOSING;
            resetTournament();

            if (_gameId == 3)
            {
                if (cs_main.getInstance.getCsGc.isInBonus == false && !_isFull)
                {
                    // Lowering the curtain to y 0 covers the panel, mirroring curtainUp's tween
                    // and snap rules.
                    TweenPosition.Begin(_obj_closing, .5f, new Vector3(0, 0, _obj_closing.transform.localPosition.z)).method = UITweener.Method.EaseOut;
                }
                else
                {
                    _obj_closing.transform.localPosition = new Vector3(0, 0, _obj_closing.transform.localPosition.z);
                }
            }
            else if (_gameId == 16)
            {
                _obj_closing.transform.localPosition = new Vector3(0, 710, _obj_closing.transform.localPosition.z);
            }
            else
            {
                TweenPosition.Begin(_obj_closing, .5f, new Vector3(0, 0, _obj_closing.transform.localPosition.z)).method = UITweener.Method.EaseOut;
            }

            // Notifies listeners that the in-game curtain has closed.
            TournamentSubject.Instance.SubjectNotify((int)eTournamentNotify.InGame_CURTAIN_DOWN, null);
        }
    }

    private void resetTournament()
    {
        // Returns every row and control to its start-of-round state, including the overall view
        // and the normal badge.
        closeOtherPanel();

        for (int index = 0; index < _tournament_buf.Count; index++)
        {
            // reSet re-runs the row's init; the theme is forced back to overall and the line
            // recolored to match.
            _tournament_buf[index].reSet();
            _tournament_buf[index].SetSpriteLine(false);
            _tournament_buf[index].SwitchSpriteLine();
        }

        // With no own position, own-score updates go to the last row until updateRank finds the
        // own entry again.
        _selfPos = -1;
        _obj_selfFrame.SetActive(false);

        _obj_selfEffectFrame.SetActive(false);

        resetTimeWord();
        // The countdown is refilled to the full run time, so the bar shows full and green.
        _curTime = _maxRunTime;
        setTimeBar(_maxRunTime, _maxRunTime);

        //切換倍率到預設
        switchBonusRate(BONUS_RATE_TYPE_NORMAL);

        _btnrankofClub_type = RANK_OF_CLUB_TYPE_NO;
        _background.color = THEME_BULE;
        string obj_name_content = "type_" + _btnrankofClub_type.ToString();
        int child_count = _btn_rankofClub.transform.childCount;
        for (int index = 0; index < child_count; index++)
        {
            GameObject obj = _btn_rankofClub.transform.GetChild(index).gameObject;
            if (obj.name != obj_name_content)
                obj.SetActive(false);
            else
                obj.SetActive(true);
        }

        //Reset Club Data
        cs_main.getInstance.getTournamentData.tournamentRankInfoInClub = null;
    }

    private void resetTimeWord()
    {
        // Shows the normal clock and hides the final-seconds and pending labels.
        if (!_clock_sec.transform.gameObject.activeSelf)
            _clock_sec.transform.gameObject.SetActive(true);
        if (_clock_sec_effect.transform.gameObject.activeSelf)
            _clock_sec_effect.transform.gameObject.SetActive(false);
        if (_clock_secPending.transform.gameObject.activeSelf)
            _clock_secPending.transform.gameObject.SetActive(false);
    }

    private void closeOtherPanel()
    {
        SetPress(_btn_allPrizes, false);
        SetPress(_btn_rankofClub, false);
        // Hides the prize list if it is open.
        if (_obj_allPrizes.activeSelf)
            _obj_allPrizes.SetActive(false);
    }
    /// <summary>
    /// 模式改變位置
    /// </summary>
    /// <param name="isFull"></param>
    public void changeMode(bool isFull)
    {
        // The stored flag also controls whether curtain moves tween or snap.
        this._isFull = isFull;

        if (isFull)
        {
            // Full mode moves the panel to y -1000; the z value keeps the tournament layer order.
            _panelGameObj.transform.localPosition = new Vector3(0, -1000, DefNguiOrder.TOURNAMENT_INGAME);
        }
        else
        {
            _panelGameObj.transform.localPosition = new Vector3(0, 0, DefNguiOrder.TOURNAMENT_INGAME);
        }
    }

    public int GetClubRank()
    {
        // Returns the rank of the last entry in the overall array, or 0 when the array is null,
        // for example right after updateRank cleared it.
        if (this._rank_ary_info == null)
            return 0;

        return this._rank_ary_info[this._rank_ary_info.Length - 1].Rank;
    }

    public double GetClubScore()
    {
        if (this._rank_ary_info == null)
            return 0;

        return this._rank_ary_info[this._rank_ary_info.Length - 1].Score;
    }

    public void SetPress(GameObject btn, bool isPress)
    {
    }

    #endregion

    #region Function
    /// <summary>
    /// 取得獎金百分比
    /// </summary>
    private void initPrizePercent()
    {
        // Collapses the prize table into bands. For example, ranks 1 to 5 with prizes 3000, 2000,
        // 1000, 1000, 1000 give bands starting at 1, 2 and 3 with fractions 0.3, 0.2 and 0.1, and
        // _lastRank 5. With null data both lists stay empty.
        cs_tournament_prize_xml[] xmlData = cs_xml_data.getInstance.getTournamentPrizeData(_tournamentType);

        if (xmlData != null)
        {
            if (GameConfig.DEBUG)
                Debug.Log("_tournamentType = " + _tournamentType + ",   xmlData_count = " + xmlData.Length);

            for (int index = 0; index < xmlData.Length; index++)
            {
                //第一筆紀錄第一個獎金名次
                if (index == 0)
                {
                    // The first row always opens a band.
                    _rankList.Add(xmlData[index].getRank);
                    _prizeList.Add((xmlData[index].getPrize) * PRIZE_RATE);

                    if (GameConfig.DEBUG)
                        Debug.LogError("第一筆:" + xmlData[index].getRank + ",  prize = " + ((xmlData[index].getPrize) * PRIZE_RATE));
                }
                //最後一筆紀錄最後一個獎金名次
                else if (index == (xmlData.Length - 1))
                {
                    // The last row only sets _lastRank and is never added as a band. With a single
                    // row, _lastRank stays 0.
                    _lastRank = xmlData[index].getRank;

                    if (GameConfig.DEBUG)
                        Debug.LogError("最後一筆名次:" + xmlData[index].getRank);
                }
                //當目前獎金和前一筆相異時，記錄目前獎金名次
                else
                {
                    int _nextPrize = xmlData[index].getPrize;
                    int _beforePrize = xmlData[index - 1].getPrize;
                    // A middle row opens a new band only when its prize differs from the row
                    // before it.
                    if (_nextPrize != _beforePrize)
                    {
                        _rankList.Add(xmlData[index].getRank);
                        _prizeList.Add((xmlData[index].getPrize) * PRIZE_RATE);
                    }
                }
            }

        }
    }

    public double GetRealScore()
    {
        // The overall view returns the summed score from the latest info update, and the club view
        // returns the player's own score. Any other view value gives -1.
        switch (_btnrankofClub_type)
        {
            case RANK_OF_CLUB_TYPE_NO:
                return _score;
            case RANK_OF_CLUB_TYPE_YES:
                return _selfScore;
        }
        return -1;
    }

    public int GetRealSpin()
    {
        // Lifetime tournaments always use own spins. Otherwise the result follows the view, like
        // GetRealScore.
        if(_matchType == (int)MatchType.LIFETIME)
        {
            return _selfSpin;
        }

        switch (_btnrankofClub_type)
        {
            case RANK_OF_CLUB_TYPE_NO:
                return _spin;
            case RANK_OF_CLUB_TYPE_YES:
                return _selfSpin;
        }

        return -1;
    }

    public void setAllPrizes(int _gameTable)
    {
        // Only table 16 moves the prize list to x 495 and narrows it to 0.85 on x.
        if (_gameTable == 16)
        {
            _obj_allPrizes.transform.localPosition = new Vector3(495, _obj_allPrizes.transform.localPosition.y, _obj_allPrizes.transform.localPosition.z);
            _obj_allPrizes.transform.localScale = new Vector3(0.85f, _obj_allPrizes.transform.localScale.y, _obj_allPrizes.transform.localScale.z);
        }
    }

    private void MovetoNextPosition()
    {
        // Cycles the position 1, 2, 0. From the start, the first click moves to x 150, the next to
        // x 258, and the third back to x 0, each over 0.2 seconds.
        TweenState++;
        if (TweenState > 2)
            TweenState = 0;

        switch (TweenState)
        {
            case 0:
                HOTween.To(_move, .2f, "localPosition", new Vector3(0, 10, 0));
                break;
            case 1:
                HOTween.To(_move, .2f, "localPosition", new Vector3(150, 10, 0));
                break;
            case 2:
                HOTween.To(_move, .2f, "localPosition", new Vector3(258, 10, 0));
                break;
        }
    }
    #endregion

    /// <summary>
    /// Wraps one leaderboard row prefab. It holds that row's identity (account or club id), rank,
    /// score and theme flag, and computes its prize line from the shared pool.
    /// </summary>
    private class Tournament_rankInfo
    {
        //按鈕
        private GameObject _btn_face;
        //玩家物件
        private GameObject _instance;

        //玩家ID
        private int _acc_id;
        //俱樂部ID
        private uint _club_id;
        //最後名次
        private int _lastRank;
        //比賽類型
        private int _tournamentType;
        //玩家資訊
        private cs_rank_player_info _playerInfo;
        //排行資訊
        private cs_tournament_rank_data _dataInfo;

        //俱樂部圖片物件
        private GameObject _clubFlag;
        //玩家頭像物件
        private ObjectFaceControl _face;
        //玩家排行榜底框
        private GameObject _bg;
        //玩家排行榜大頭照底框
        private GameObject _bg_face;

        //獎金Label
        private UILabel _label_gold;
        //得分Label
        private UILabel _label_score;
        //Spin次數
        private UILabel _label_spin;

        //獎牌
        private GameObject _obj_rank;
        //名次Label
        private UILabel _label_rank;

        //排行漸層線
        private UISprite _sprite_line;
        // 名次
        private int _rank = 0;
        //彩金池
        private double _prizePool = 0;
        //是否為俱樂部排行主題
        private bool _themesprite = false;
        //總得分
        private double _totalScore;
        //俱樂部排名
        private int _clubrank;
        //BonusBoolean
        private bool _isInBonus = false;

        /// <summary>
        /// Finds every widget by child path, so the prefab must contain each named child. It then
        /// shifts the rank node and shows the placeholder state.
        /// </summary>
        public Tournament_rankInfo(GameObject obj)
        {
            _instance = obj;

            _btn_face = obj.transform.Find("button_face").gameObject;
            _face = new ObjectFaceControl(_btn_face.transform.Find("face").gameObject, ObjectFaceControl.GotoType.None);
            _face.Create();
            _clubFlag = _btn_face.transform.Find("obj_club_flag").gameObject;
            _bg = obj.transform.Find("background/bg_gray").gameObject;
            _bg_face = obj.transform.Find("background/face").gameObject;
            _label_gold = obj.transform.Find("label_prize").GetComponent<UILabel>();
            _label_score = obj.transform.Find("label_score").GetComponent<UILabel>();
            _label_spin = obj.transform.Find("label_spin").GetComponent<UILabel>();
            _obj_rank = obj.transform.Find("rank/Sprite").gameObject;
            _label_rank = obj.transform.Find("rank/Label").GetComponent<UILabel>();

            obj.transform.Find("rank").transform.localPosition = new Vector3(-70, 2, 0);

            _sprite_line = obj.transform.Find("Sprite_line").GetComponent<UISprite>();
            // The gradient line starts disabled; only its color changes later.
            _sprite_line.enabled = false;

            init();
        }
        //屬性
        public GameObject btn_face { get { return this._btn_face; } }
        public GameObject getInstance { get { return _instance; } }
        public int acc_id { get { return _acc_id; } }
        public uint club_id { get { return _club_id; } }
        public int lastRank { get { return _lastRank; } set { _lastRank = value; } }
        public int tournamentType { get { return _tournamentType; } set { _tournamentType = value; } }
        public cs_rank_player_info playerInfo { get { return _playerInfo; } }
        public cs_tournament_rank_data dataInfo { get { return _dataInfo; } }

        //初始化
        private void init()
        {
            // Unlike clean, init also resets the prize label and bonus flag and recolors the line.
            // reSet uses it when a round closes.
            _playerInfo = null;
            _dataInfo = null;
            _acc_id = -1;
            _rank = 0;

            _isInBonus = false;

            string modeStr = "-------";

            _label_gold.text = string.Format(GMethod.getLocalizeString("405"), modeStr);
            _label_score.text = string.Format(GMethod.getLocalizeString("406"), modeStr);
            _label_spin.text = string.Format(cs_xml_data.getInstance.getStr(475) + ":{0}", modeStr);
            _obj_rank.SetActive(false);
            _label_rank.transform.gameObject.SetActive(false);
            _btn_face.SetActive(false);
            _face.Hide(false, null);
            _clubFlag.SetActive(false);
            _bg.SetActive(false);

            SwitchSpriteLine();
            _bg_face.SetActive(true);
        }

        public void clean()
        {
            // Used before every refill. The prize label and theme flag are kept; the other labels
            // return to dashes.
            _playerInfo = null;
            _dataInfo = null;
            _acc_id = -1;
            _rank = 0;

            string modeStr = "--------";

            _label_score.text = string.Format(GMethod.getLocalizeString("406"), modeStr);
            _label_spin.text = string.Format(cs_xml_data.getInstance.getStr(475) + ":{0}", modeStr);
            _obj_rank.SetActive(false);
            _label_rank.transform.gameObject.SetActive(false);
            _btn_face.SetActive(false);
            _face.Hide(false, null);
            _clubFlag.SetActive(false);
            _bg.SetActive(false);
            _bg_face.SetActive(true);
        }

        public void reSet()
        {
            init();
        }

        /// <summary>
        /// 更新排行相關資訊
        /// </summary>
        /// <param name="info"></param>
        public void updateContent(cs_tournament_rank_data info, int rank, double totalScore)
        {
            // Fills the row from one rank entry. The rank and totalScore arguments are used only
            // when the row has the club theme.
            _dataInfo = info;

            SwitchSpriteLine();

            _btn_face.SetActive(true);
            switch (_dataInfo.DataTpye)
            {
                //如果是俱樂部資料
                case (byte)ClubPerson.CLUB:
                    // For a club row acc_id is left at -1 (set by clean), so the click handler
                    // sends the club id.
                    this._club_id = info.ClubData.ShowClubID;

                    _face.Hide(false, null);
                    _bg_face.SetActive(false);
                    SelfClubInfo club = cs_main.getInstance.getCC.myClub;
                    // For a player in a club, the row of their own club gets the highlight
                    // background and is drawn with their own club's flag settings. Other clubs use
                    // the flag fields from the entry.
                    if (club.club_id != 0)
                    {
                        if (info.ClubData.ShowClubID == club.club_id)
                        {
                            _bg.SetActive(true);
                        }

                        _clubFlag.SetActive(true);

                        _acc_id = -1;
                        this._club_id = info.ClubData.ShowClubID;

                        if (_club_id != club.club_id)
                        {
                            GMethod.showClubFlag(_clubFlag, (int)info.ClubData.ShowClubBanner, (int)info.ClubData.ShowClubPattern, (uint)info.ClubData.ShowClubColor);
                        }
                        else if (_club_id == club.club_id)
                        {
                            GMethod.showClubFlag(_clubFlag, club.flag_style, club.flag_pattern, club.flag_color);
                        }
                    }
                    else
                    {
                        // A player with no club sees every club's flag from the entry data.
                        _clubFlag.SetActive(true);
                        GMethod.showClubFlag(_clubFlag, (int)info.ClubData.ShowClubBanner, (int)info.ClubData.ShowClubPattern, (uint)info.ClubData.ShowClubColor);
                    }
                    break;

                //如果是玩家資料
                case (byte)ClubPerson.PERSON:
                    _clubFlag.SetActive(false);
                    // The player's own entry gets the highlight background. Person rows set
                    // club_id to 0 so clicks open the profile.
                    if (info.PersonData.ShowID == cs_player_self_data.getInstance.full_show_info.accID)
                    {
                        _bg.SetActive(true);
                    }
                    _acc_id = (int)info.PersonData.ShowID;
                    _club_id = 0;

                    _face.Show(null);
                    _face.SetData(info.PersonData);
                    break;
            }
            
            //設定名次
            setRank(info.Rank);
            //設定積分
            setScore(info.Score);

            // An overall-themed row shows the prize for its own rank. A club-themed row stores the
            // club rank and total, then shows a share of the club's prize.
            if (!_themesprite)
            {
                //設定獎勵
                setPrize();
            }
            else
            {
                _totalScore = totalScore;
                _clubrank = rank;
                setPrizeInClub();
            }
        }

        public void setPrizePool(double pool)
        {
            // Stores the new pool and recomputes the prize line by the same theme rule as
            // updateContent.
            _prizePool = pool;
            //設定獎勵元素
            if (!_themesprite)
            {
                setPrize();
            }
            if (_themesprite)
            {
                setPrizeInClub();
            }
        }

        public void setPrize()
        {
            // Outside ranks 1 to _lastRank there is no prize. A real account shows "0"; empty or
            // club rows show dashes.
            if (_rank < 1 || _rank > _lastRank)
            {
                if (_acc_id > 0)
                {
                    _label_gold.text = string.Format(GMethod.getLocalizeString("405"), "0");
                }
                else
                {
                    string str = "--------";
                    _label_gold.text = string.Format(GMethod.getLocalizeString("405"), str);
                }
            }
            else
            {
                // Prize = pool × rank value × 0.0001. For example, a pool of 80,000 and a rank
                // value of 500 give 4,000.
                float _prizePercent = cs_xml_data.getInstance.getTournamentPrizeByRank(_rank, _tournamentType) * PRIZE_RATE;

                double _gotprize = _prizePool * _prizePercent;

                if (_gotprize < 1000)
                    _gotprize = Mathf.Round((float)_gotprize);

                string str = GMethod.conversionCash(_gotprize, 1);
                _label_gold.text = string.Format(GMethod.getLocalizeString("405"), str);
            }
        }

        public void setPrizeInClub()
        {
            string _default_str = "--------";
            // With no entry the row shows dashes. Otherwise the club's prize is worked out from
            // the club rank, then multiplied by this entry's share of the club total.
            if (_dataInfo == null)
            {
                _label_gold.text = string.Format(GMethod.getLocalizeString("405"), _default_str);
            }
            else
            {
                float _clubPrizePercent = cs_xml_data.getInstance.getTournamentPrizeByRank(_clubrank, _tournamentType) * PRIZE_RATE;

                double _gotprize = _prizePool * _clubPrizePercent;

                // The under-1000 rounding applies to the club's prize before the share is taken,
                // so the shared amount itself is not rounded.
                if (_gotprize < 1000)
                    _gotprize = Mathf.Round((float)_gotprize);

                if (_dataInfo.Score == 0)
                {
                    _label_gold.text = string.Format(GMethod.getLocalizeString("405"), _default_str);
                }
                else
                {
                    double _scorePercent;
                    if (_totalScore > 0)
                    {
                        _scorePercent = ((_dataInfo.Score / _totalScore));
                    }
                    else
                    {
                        _scorePercent = 0;
                    }

                    // The share is capped at 1. For example, a club prize value of 2000 on a
                    // 50,000 pool gives 10,000; a score of 300 out of 1,200 gives 0.25, so the row
                    // shows 2,500.
                    if (_scorePercent > 1)
                        _scorePercent = 1;
                    // A zero share or a zero club prize shows dashes instead of an amount.
                    if (_scorePercent > 0 && _gotprize > 0)
                    {
                        _gotprize = _gotprize * _scorePercent;

                        string str = GMethod.conversionCash(_gotprize, 1);
                        _label_gold.text = string.Format(GMethod.getLocalizeString("405"), str);
                    }
                    else if (_scorePercent == 0)
                    {
                        _label_gold.text = string.Format(GMethod.getLocalizeString("405"), _default_str);
                    }
                    else if (_gotprize <= 0)
                    {
                        _label_gold.text = string.Format(GMethod.getLocalizeString("405"), _default_str);
                    }
                }
            }
        }

        //設定積分相關元素
        public void setScore(double score)
        {
            string str;
            // Only positive scores are formatted; zero or negative shows dashes.
            if (score > 0)
                str = GMethod.conversionCash(score, 1);
            else
                str = "-------";

            _label_score.text = string.Format(GMethod.getLocalizeString("406"), str);
        }

        //設定排名獎盃相關元素
        private void setRank(int rank)
        {
            _rank = rank;
            // Ranks of 0 or below, and above 999, show ">999".
            if (rank <= 0 || rank > 999)
            {
                _obj_rank.SetActive(false);
                _label_rank.transform.gameObject.SetActive(true);
                _label_rank.text = ">999";
            }
            else
            {
                // Ranks 1 to 3 use a medal sprite named by the rank digit. Ranks 4 to 999 use the
                // number label.
                if (rank < 4)
                {
                    _label_rank.transform.gameObject.SetActive(false);
                    _obj_rank.SetActive(true);
                    _obj_rank.GetComponent<UISprite>().spriteName = string.Format("1280X800_tournament_other_n0{0}", rank);
                }
                else
                {
                    _label_rank.transform.gameObject.SetActive(true);
                    _obj_rank.SetActive(false);
                    _label_rank.text = "" + rank;
                }
            }
        }

        public void SetSpriteLine()
        {
            // This overload flips the theme and is used by the view toggle. The bool overload sets
            // it directly, as the reset does.
            _themesprite = !_themesprite;
        }
        public void SetSpriteLine(bool value)
        {
            _themesprite = value;
        }
        public void SwitchSpriteLine()
        {
            // Club-themed rows get a purple line, and others get green.
            if (_themesprite)
            {
                this._sprite_line.color = new Color32(145, 98, 192, 255);
            }
            else
            {
                this._sprite_line.color = new Color32(79, 167, 1, 255);
            }
        }

        public void setSpin(int useSpins, int totalSpins)
        {
            // With used spins above zero the label shows "used / total"; otherwise it shows
            // dashes.
            if (useSpins > 0)
            {
                _label_spin.text = string.Format(cs_xml_data.getInstance.getStr(475) + ":{0} / {1}", useSpins, totalSpins);
            }
            else
            {
                _label_spin.text = cs_xml_data.getInstance.getStr(475) + ":-------";
            }
        }

    }
}
