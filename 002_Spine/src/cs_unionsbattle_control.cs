/*
 * Keeps the client-side state of a team battle event, fills it from server packets and tells the
 * UI when it changes. Packet handlers read fields from a FlashResponseBase in a fixed wire order
 * and store them in private fields and lists that properties expose. They then fire
 * UnionsBattleSubject notifications, or queue a global message, so views can redraw. Update runs
 * every frame: it turns a state change flagged by the global-info packet into a no-data or result
 * notification, and it can open the pick popup. Some packets depend on earlier ones: the per-team
 * pool packet needs the team-count packet, and single rankings need a prior grouped ranking. The
 * model class at the end holds either one team row or one top-killer row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TcpNet;
using System.Collections;

/// <summary>
/// Handlers and test methods write the same private fields and lists, so test data and server data
/// overwrite each other. showUnionsbattleCardInformation reads its flags through
/// cs_main.getInstance.getCsUnionsBattle, not directly from this object's fields.
/// </summary>
public class cs_unionsbattle_control
{
    //===
    private int _unionsBattleState;
    /// <summary>
    /// Set together with _unionsBattleState by global-info subcommand 1. All three at zero makes
    /// Update report no data; a time-attack value of 1 or 3 makes it report a result.
    /// </summary>
    private int _unionsBattleState_Day;
    private int _unionsBattleState_TimeAttack;

    /// <summary>
    /// Length of the color array. Subcommand 3 writes one color per team into that fixed array, so
    /// a team count above 5 does not fit.
    /// </summary>
    private const int _unionsBattleNumber = 5;//設定PTT人數 
    /// <summary>
    /// Team count from subcommand 3. It also sizes the per-team pool array and bounds the loops of
    /// testOnUnionsBattleInGameInfo.
    /// </summary>
    public int UnionsBattleNumberNow;//設定PTT人數 
    public int UnionsBattleMyTeam;//玩家排序到的隊伍號碼

    //===陣頭顏色 _unionsBattleNumber
    private int[] _unionsBattleColorArray = new int[_unionsBattleNumber];

    //
    //獎勵池
    private double m_dlReservoirDaily;//全球累計獎池(只有每日有累計和下注階段)
    private double m_dlReservoirTime; //全球每場次獎池
    /// <summary>
    /// Stays null until subcommand 3 allocates it with one zeroed slot per team. Subcommand 7 then
    /// fills it by index.
    /// </summary>
    private double[] m_vReservoirTimeUnion;//各陣頭每場次獎池

    //===主PTT資訊搜集
    private List<cs_unionsbattle_ingame_model> _dic_ingame_data = new List<cs_unionsbattle_ingame_model>();
    //===PTT個人擊殺Boss資訊搜集
    private List<cs_unionsbattle_ingame_model> _dic_ingame_person_data = new List<cs_unionsbattle_ingame_model>();
    //===PTT分組排行榜資料搜集
    private Dictionary<int, cs_unionsbattle_rank_model[]> _dic_league_rank_data = new Dictionary<int, cs_unionsbattle_rank_model[]>();
    //===PTT全分陣營排行榜資料搜集
    private List<cs_unionsbattle_rank_model> _dic_single_rank_data = new List<cs_unionsbattle_rank_model>();
    //===PTT推薦表 
    private List<int> _dic_recommend_ID = new List<int>();
    /// <summary>
    /// Parallel lists: index k of the ID, Data and Type lists describes one entry, because
    /// setBetIDAndPictexture appends to all three together or to none.
    /// </summary>
    private List<string> _dic_recommend_Data = new List<string>();
    private List<int> _dic_recommend_Type = new List<int>();
    /// <summary>
    /// Four raw codes from the recommend packet. deCodeIconID later splits each into a kind (the
    /// thousands) and a theme (the remainder).
    /// </summary>
    private int[] icon_tmp = new int[4];

    //===當前玩家自已初資料
    private uint _accid;
    /// <summary>
    /// _accid and _rank are overwritten by every in-game packet.
    /// </summary>
    private uint _rank;
    /// <summary>
    /// The _t* fields hold the session window from subcommand 5 and the _td* fields the settlement
    /// window from subcommand 6. Only _tNowTime feeds _offset_time.
    /// </summary>
    private long _tStartTime;
    private long _tEndTime;
    private long _tNowTime;
    private long _tdStartTime;
    private long _tdEndTime;
    private long _tdNowTime;
    //===當前玩家
    private int _self_rank;
    /// <summary>
    /// The self fields are overwritten at the start of every ranking packet, before its kind and
    /// type are checked.
    /// </summary>
    private uint _self_accid;
    private double _self_score;
    private double _self_gold;
    private string _self_name;
    private int _self_level;
    private cs_tournament_person_data _self_rank_data;

    //===手動拉霸
    private bool _isSpinLimit;
    /// <summary>
    /// Set by subcommand 8: the limit flag is true for any nonzero byte, and the count comes from a
    /// word.
    /// </summary>
    private int _spin_count;
    //===伺服器時間 - 本機時間差
    private long _offset_time;

    /// <summary>
    /// Update adds Time.time to this each call. Once it reaches 0.05 the state check runs and the
    /// value goes back to zero.
    /// </summary>
    private float _timer_check;
    /// <summary>
    /// Raised by subcommand 1. Update clears it only when the states match the no-data or result
    /// case; otherwise it stays raised and is checked again on later ticks.
    /// </summary>
    private bool _isChangeGameState;//判斷PTT下架甚麼類的

    /// <summary>
    /// Set from the subcommand 9 byte. showUnionsbattleCardInformation clears it after each popup
    /// attempt.
    /// </summary>
    private bool _isShowPick;
    /// <summary>
    /// Set by init for accounts that are not new. The popup needs both this flag and the pick flag
    /// to be true.
    /// </summary>
    private bool _isCheckUpDate;

    /// <summary>
    /// The popup most recently created by showUnionsbattleCardInformation. It stays null until the
    /// first creation.
    /// </summary>
    private cs_ngui_message_unionsbattle_pickinfo _cs_ngui_unionsbattle_pickinfo;



    #region=== 設定
    public cs_unionsbattle_control() { }

    public int UnionsBattleState
    {
        get { return _unionsBattleState; }
        set { _unionsBattleState = value; }
    }
    public int UnionsBattleStateDay
    {
        get { return _unionsBattleState_Day; }
        set { _unionsBattleState_Day = value; }
    }
    public int UnionsBattleStateTimeAttack
    {
        get { return _unionsBattleState_TimeAttack; }
        set { _unionsBattleState_TimeAttack = value; }
    }
    /// <summary>
    /// The getter hands out the live array, so callers see later color writes. After a replacement
    /// through the setter, subcommand 3 writes into the new array, which must hold at least the
    /// team count.
    /// </summary>
    public int[] UnionsBattleColoArray
    {
        get { return _unionsBattleColorArray; }
        set { _unionsBattleColorArray = value; }
    }

    public double ReservoirDaily
    {
        get { return m_dlReservoirDaily; }
    }
    public double ReservoirTime
    {
        get { return m_dlReservoirTime; }
    }
    /// <summary>
    /// Null until subcommand 3 has been handled.
    /// </summary>
    public double[] ReservoirTimeUnion
    {
        get { return m_vReservoirTimeUnion; }
    }

    /// <summary>
    /// These getters return the same list objects that the handlers clear and refill, so a held
    /// reference changes when the next packet arrives.
    /// </summary>
    public List<cs_unionsbattle_ingame_model> InGameData
    {
        get { return _dic_ingame_data; }
        set { _dic_ingame_data = value; }

    }
    public List<cs_unionsbattle_ingame_model> InGamePersonData
    {
        get { return _dic_ingame_person_data; }
        set { _dic_ingame_person_data = value; }
    }
    public Dictionary<int, cs_unionsbattle_rank_model[]> LeagueRankData
    {
        get { return _dic_league_rank_data; }
        set { _dic_league_rank_data = value; }
    }
    public List<cs_unionsbattle_rank_model> SingleRankData
    {
        get { return _dic_single_rank_data; }
        set { _dic_single_rank_data = value; }
    }
    public List<int> RecommendID
    {
        get { return _dic_recommend_ID; }
        set { _dic_recommend_ID = value; }
    }
    public List<string> RecommendData
    {
        get { return _dic_recommend_Data; }
        set { _dic_recommend_Data = value; }
    }
    public List<int> RecommendType
    {
        get { return _dic_recommend_Type; }
        set { _dic_recommend_Type = value; }
    }

    public int[] IconTmp
    {
        get { return icon_tmp; }
        set { icon_tmp = value; }
    }

    public uint AccID
    {
        get { return _accid; }
    }
    public uint Rank
    {
        get { return _rank; }
        set { _rank = value; }
    }
    public long StartTime
    {
        get { return _tStartTime; }
        set { _tStartTime = value; }
    }
    public long EndTime
    {
        get { return _tEndTime; }
        set { _tEndTime = value; }
    }
    public long NowTime
    {
        get { return _tNowTime; }
        set { _tNowTime = value; }
    }
    public long DayStartTime
    {
        get { return _tdStartTime; }
        set { _tdStartTime = value; }
    }
    public long DayEndTime
    {
        get { return _tdEndTime; }
        set { _tdEndTime = value; }
    }
    public long DayNowTime
    {
        get { return _tdNowTime; }
        set { _tdNowTime = value; }
    }

    public int SelfRank
    {
        get { return _self_rank; }
        set { _self_rank = value; }
    }
    public uint SelfAccid
    {
        get { return _self_accid; }
        set { _self_accid = value; }
    }
    public double SelfScore
    {
        get { return _self_score; }
        set { _self_score = value; }
    }
    public double SelfGold
    {
        get { return _self_gold; }
        set { _self_gold = value; }
    }
    public string SelfName
    {
        get { return _self_name; }
        set { _self_name = value; }
    }
    public int SelfLevel
    {
        get { return _self_level; }
        set { _self_level = value; }
    }
    public cs_tournament_person_data SelfRankData
    {
        get { return _self_rank_data; }
        set { _self_rank_data = value; }
    }

    public bool IsSpinLimit
    {
        get { return _isSpinLimit; }
    }
    public int SpinCount
    {
        get { return _spin_count; }
    }
    public long OffsetTime
    {
        get { return _offset_time; }
    }

    public bool isShowPick
    {
        get { return _isShowPick; }
        set { _isShowPick = value; }
    }

    public bool isCheckUpdate
    {
        get { return _isCheckUpDate; }
        set { _isCheckUpDate = value; }
    }

    public cs_ngui_message_unionsbattle_pickinfo getNguiUnionsBattleInGame
    {
        get { return _cs_ngui_unionsbattle_pickinfo; }
    }
    #endregion


    #region === 方法

    /// <summary>
    /// Resets both popup flags and enables the update check only when newPSD is false. A new
    /// account therefore never reaches the popup through Update unless isCheckUpdate is later set
    /// through its setter.
    /// </summary>
    public void init(bool newPSD)
    {
        _isShowPick = false;
        _isCheckUpDate = false;

        //===非新帳號檢查
        if (!newPSD) _isCheckUpDate = true;
    }

    public void Update()
    {
        _timer_check += Time.time;
        if (_timer_check >= 0.05f)
        {
            //遊戲狀態檢查
            if (_isChangeGameState)
            {
                //===沒有PTT資訊的下架
                if (_unionsBattleState == 0 && _unionsBattleState_Day == 0 && _unionsBattleState_TimeAttack == 0)
                {
                    ArrayList obj = new ArrayList();
                    obj.Add(-1);
                    UnionsBattleSubject.Instance.SubjectNotify((int)cs_UnionsBattleDefine.SubjectEventType.SHOW_NO_DATA, obj);
                    _isChangeGameState = false;
                }

                //===時間PTT正常結算
                if (_unionsBattleState_TimeAttack == 1 || _unionsBattleState_TimeAttack == 3)
                {
                    ArrayList obj = new ArrayList();
                    obj.Add(-1);
                    UnionsBattleSubject.Instance.SubjectNotify((int)cs_UnionsBattleDefine.SubjectEventType.SHOW_RESULT, obj);
                    _isChangeGameState = false;
                }
            }

            _timer_check = 0f;
        }

        // This runs on every call, outside the timer. It needs a player who is not new, a scene
        // other than the three named ones, and no cs_load_main instance.
        if (!cs_main.getInstance.isNewChar && cs_main.getInstance.getPM.scene_name != "_Login" && cs_main.getInstance.getPM.scene_name != "_Lobby" && cs_load_main.getInstance == null && cs_main.getInstance.getPM.scene_name != "_ChangeSence")
        {
            showUnionsbattleCardInformation();
        }
    }


    //===酷團PTT全域資訊
    public void OnUnionsBattleGlobalInfo(FlashResponseBase prt)
    {
        // The first byte selects the subcommand. Subcommand 2 and unknown values read nothing
        // more, so the rest of the packet stays unread.
        switch (prt.readByte())
        {
            case 1:
                //===PTT遊戲總狀態
                int state = prt.readByte();
                int state_day = prt.readByte();
                int state_timeattack = prt.readByte();

                _unionsBattleState = state;
                _unionsBattleState_Day = state_day;
                _unionsBattleState_TimeAttack = state_timeattack;
                _isChangeGameState = true;
                break;
            case 2:
                break;
            case 3:
                //===團隊數量及顏色
                int team_num = prt.readByte();
                int[] team_color = new int[team_num];
                for (int i = 0; i < team_color.Length; i++)
                {
                    int color = prt.readByte();
                    _unionsBattleColorArray[i] = color;
                }

                UnionsBattleNumberNow = team_num;
                m_vReservoirTimeUnion = new double[UnionsBattleNumberNow];
                for (int i = 0; i < UnionsBattleNumberNow; i ++)
                {
                    m_vReservoirTimeUnion[i] = 0.0;
                }
                break;
            case 4:
                //===目前玩家所在隊伍號碼
                UnionsBattleMyTeam = prt.readByte();
                break;
            case 5:
                //===遊戲時限狀態
                _tStartTime = prt.readC_DWORDLONG();
                _tEndTime = prt.readC_DWORDLONG();
                _tNowTime = prt.readC_DWORDLONG();
                _offset_time = _tNowTime - NowTimeLocal();
                ArrayList obj2 = new ArrayList();
                obj2.Add(-1);
                UnionsBattleSubject.Instance.SubjectNotify((int)cs_UnionsBattleDefine.SubjectEventType.SHOW_GAME_INFO, obj2);
                break;
            case 6:
                //===結算總時限
                _tdStartTime = prt.readC_DWORDLONG();
                _tdEndTime = prt.readC_DWORDLONG();
                _tdNowTime = prt.readC_DWORDLONG();

                ArrayList obj3 = new ArrayList();
                obj3.Add(-1);
                UnionsBattleSubject.Instance.SubjectNotify((int)cs_UnionsBattleDefine.SubjectEventType.SHOW_GAME_INFO, obj3);
                break;
            case 7:
                //===獎池訊息
                m_dlReservoirDaily = prt.readC_DWORDLONG();
                m_dlReservoirTime = prt.readC_DWORDLONG();

                int numvar = prt.readByte();
                for (int i = 0; i < numvar; i ++)
                {
                    m_vReservoirTimeUnion[i] = prt.readC_DWORDLONG();
                }

                ArrayList obj7 = new ArrayList();
                obj7.Add(-1);
                UnionsBattleSubject.Instance.SubjectNotify((int)cs_UnionsBattleDefine.SubjectEventType.SHOW_UIINFO, obj7);
                break;
            case 8:
                //===手動拉霸
                _isSpinLimit = (prt.readByte() == 0 ? (false) : (true));
                _spin_count = prt.readC_WORD();

                break;
            case 9:
                // The pick flag is set here, and Update's popup check picks it up on its next
                // call.
                _isShowPick = (prt.readByte() == 0 ? (false) : (true));
                break;
        }
    }

    //===酷團PTT主畫面資訊
    public void OnUnionsBattleInGameInfo(FlashResponseBase prt)
    {
        // The header is accid, rank, then a team-count byte. Both lists are cleared before
        // refilling, so afterwards they reflect only this packet.
        uint accid = prt.readC_DWORD();
        uint rank = prt.readC_DWORD();
        int team_count = prt.readByte();

        _dic_ingame_data.Clear();
        _dic_ingame_person_data.Clear();
        _accid = accid;
        _rank = rank;

        //===陣頭分數
        for (int i = 0; i < team_count; i++)
        {
            // Fields per team row in wire order: score, accid, name (length then text), level
            // word, sex byte, avatar id, face word, and a length-prefixed facebook id. Any change
            // on the server side must keep this order.
            cs_unionsbattle_ingame_model data = new cs_unionsbattle_ingame_model();
            double score = prt.readC_DWORDLONG();
            uint team_accid = prt.readC_DWORD();
            string team_name = prt.readC_String_Empty(prt.readC_StringLen());
            int level = prt.readC_WORD();
            int sex = prt.readUnsignedByte();
            int avatar_id = prt._TestReadAvaterID();
            int face_id = prt.readC_WORD();
            string facebook_id = prt.readC_String_Empty(prt.readC_StringLen());

            data.Score = score;
            data.Level = level;
            data.LeagueRankData = new cs_tournament_person_data(team_accid, face_id, facebook_id, sex, avatar_id, 100, team_name);

            _dic_ingame_data.Add(data);
        }

        //===陣頭個人殺手一至六名
        for (int i = 0; i < 6; i++)
        {
            // Exactly six top-killer rows follow the team rows. Each has rank, accid, score, gold
            // and a count word, then the same profile fields as a team row.
            cs_unionsbattle_ingame_model per_data = new cs_unionsbattle_ingame_model();
            uint person_rank = prt.readC_DWORD();
            uint person_accid = prt.readC_DWORD();
            double person_score = prt.readC_DWORDLONG();
            double person_gold = prt.readC_DWORDLONG();
            int person_count = prt.readC_WORD();
            string person_name = prt.readC_String_Empty(prt.readC_StringLen());
            int person_level = prt.readC_WORD();
            int person_sex = prt.readUnsignedByte();
            int person_avatar_id = prt._TestReadAvaterID();
            int person_face_id = prt.readC_WORD();
            string person_fid = prt.readC_String_Empty(prt.readC_StringLen());

            per_data.PersonRank = person_rank;
            per_data.PersonScore = person_score;
            per_data.PersonGold = person_gold;
            per_data.PersonLevel = person_level;
            per_data.PersonCount = person_count;

            per_data.PersonData = new cs_tournament_person_data(person_accid, person_face_id, person_fid, person_sex, person_avatar_id, 100, person_name);
            _dic_ingame_person_data.Add(per_data);
        }

        // SHOW_STRATEGY is sent only after both lists are complete, so listeners see a full,
        // consistent set.
        ArrayList obj = new ArrayList();
        obj.Add(-1);
        UnionsBattleSubject.Instance.SubjectNotify((int)cs_UnionsBattleDefine.SubjectEventType.SHOW_STRATEGY, obj);
    }

    //===酷團PTT排行榜資訊
    public void OnUnionsBattleRankInfo(FlashResponseBase prt)
    {
        // Kind and type bytes come first, then the caller's own ranking block. That block is
        // always read, whatever the kind.
        int data_kind = prt.readByte();
        int data_type = prt.readByte();

        _self_rank = prt.readC_WORD();
        _self_accid = prt.readC_DWORD();
        _self_score = prt.readC_DWORDLONG();
        _self_gold = prt.readC_DWORDLONG();

        _self_name = prt.readC_String_Empty(prt.readC_StringLen());
        _self_level = prt.readC_WORD();
        int sex = prt.readUnsignedByte();
        int avatar_id = prt._TestReadAvaterID();
        int face_id = prt.readC_WORD();
        string facebook_id = prt.readC_String_Empty(prt.readC_StringLen());

        _self_rank_data = new cs_tournament_person_data(_self_accid, face_id, facebook_id, sex, avatar_id, 100, _self_name);

        // Kinds 1 and 2 parse the same layout. Any other kind skips the body, but
        // REFRESH_RANK_UPDATE is still sent below.
        switch (data_kind)
        {
            case 1:
                //=== 取得分組資料
                //每次獲得資料都清空
                if (data_type == 1)
                {
                    // Type 1 replaces the grouped ranking, keyed by team index 0..team_size-1, and
                    // every row copies its team's score. Example: team_size 2 with 3 and 0 rows
                    // gives keys 0 and 1, where key 1 holds an empty array.
                    _dic_league_rank_data.Clear();
                    int team_size = prt.readByte();
                    for (int i = 0; i < team_size; i++)
                    {
                        double team_score = prt.readC_DWORDLONG();
                        int rank_size = prt.readByte();
                        cs_unionsbattle_rank_model[] rank_data = new cs_unionsbattle_rank_model[rank_size];
                        for (int j = 0; j < rank_size; j++)
                        {
                            rank_data[j] = new cs_unionsbattle_rank_model();
                            rank_data[j].TeamScore = team_score;
                            rank_data[j].PersonRank = prt.readC_WORD();
                            rank_data[j].PersonAccid = prt.readC_DWORD();
                            rank_data[j].PersonScore = prt.readC_DWORDLONG();
                            rank_data[j].PersonGold = prt.readC_DWORDLONG();
                            rank_data[j].PersonName = prt.readC_String_Empty(prt.readC_StringLen());
                            rank_data[j].PersonLevel = prt.readC_WORD();

                            int person_sex = prt.readUnsignedByte();
                            int person_avatar_id = prt._TestReadAvaterID();
                            int person_face_id = prt.readC_WORD();
                            string person_fid = prt.readC_String_Empty(prt.readC_StringLen());

                            rank_data[j].LeagueRankData = new cs_tournament_person_data(rank_data[j].PersonAccid, person_face_id, person_fid, person_sex, person_avatar_id, 100, rank_data[j].PersonName);

                        }
                        _dic_league_rank_data.Add(i, rank_data);
                    }
                }
                else if(data_type == 2 || data_type == 3 || data_type == 4 || data_type == 5 || data_type == 6)
                {//===取得單獨天時地利排行榜資訊

                    // For types 2..6, each team score goes onto row 0 of grouped entry i. This
                    // needs a type-1 packet to have created keys 0..team_size-1 first. An empty
                    // entry is skipped, but its score has already been read, so the stream stays
                    // aligned.
                    _dic_single_rank_data.Clear();

                    //取得排行榜獎池資訊
                    int team_size = prt.readByte();
                    for (int i = 0; i < team_size; i++)
                    {
                        double team_score = prt.readC_DWORDLONG();

                        if (_dic_league_rank_data[i].Length == 0) 
                            continue;

                        //===陣容獎池
                        _dic_league_rank_data[i][0].TeamScore = team_score;
                    }

                    //取得名次資料
                    int rank_size = prt.readC_WORD();
                    // The row count here is a word, while the grouped path uses a byte per team.
                    for (int j = 0; j < rank_size; j++)
                    {
                        cs_unionsbattle_rank_model data = new cs_unionsbattle_rank_model();
                        data.PersonRank = prt.readC_WORD();
                        data.PersonAccid = prt.readC_DWORD();
                        data.PersonScore = prt.readC_DWORDLONG();

                        data.PersonGold = prt.readC_DWORDLONG();
                        data.PersonName = prt.readC_String_Empty(prt.readC_StringLen());
                        data.PersonLevel = prt.readC_WORD();
                        int person_sex = prt.readUnsignedByte();
                        int person_avatar_id = prt._TestReadAvaterID();
                        int person_face_id = prt.readC_WORD();
                        string person_fid = prt.readC_String_Empty(prt.readC_StringLen());

                        data.LeagueRankData = new cs_tournament_person_data(data.PersonAccid, person_face_id, person_fid, person_sex, person_avatar_id, 100, data.PersonName);
                        _dic_single_rank_data.Add(data);
                    }

                    // The payload is data_type - 2, which maps types 2..6 onto 0..4. For example,
                    // type 4 sends 2.
                    ArrayList obj = new ArrayList();
                    obj.Add(data_type - 2);//把陣容轉成字典獎池Key值
                    UnionsBattleSubject.Instance.SubjectNotify((int)cs_UnionsBattleDefine.SubjectEventType.REFRESH_RANK, obj);
                }
                break;
            case 2:
                //=== 取得分組資料
                //每次獲得資料都清空
                if (data_type == 1)
                {
                    // Same layout as kind 1: a type-1 packet rebuilds the grouped dictionary from
                    // scratch.
                    _dic_league_rank_data.Clear();
                    int team_size = prt.readByte();
                    for (int i = 0; i < team_size; i++)
                    {
                        double team_score = prt.readC_DWORDLONG();
                        int rank_size = prt.readByte();
                        cs_unionsbattle_rank_model[] rank_data = new cs_unionsbattle_rank_model[rank_size];
                        for (int j = 0; j < rank_size; j++)
                        {
                            rank_data[j] = new cs_unionsbattle_rank_model();
                            rank_data[j].TeamScore = team_score;
                            rank_data[j].PersonRank = prt.readC_WORD();
                            rank_data[j].PersonAccid = prt.readC_DWORD();
                            rank_data[j].PersonScore = prt.readC_DWORDLONG();
                            rank_data[j].PersonGold = prt.readC_DWORDLONG();
                            rank_data[j].PersonName = prt.readC_String_Empty(prt.readC_StringLen());
                            rank_data[j].PersonLevel = prt.readC_WORD();

                            int person_sex = prt.readUnsignedByte();
                            int person_avatar_id = prt._TestReadAvaterID();
                            int person_face_id = prt.readC_WORD();
                            string person_fid = prt.readC_String_Empty(prt.readC_StringLen());

                            rank_data[j].LeagueRankData = new cs_tournament_person_data(rank_data[j].PersonAccid, person_face_id, person_fid, person_sex, person_avatar_id, 100, rank_data[j].PersonName);

                        }
                        _dic_league_rank_data.Add(i, rank_data);
                    }
                }
                else if (data_type == 2 || data_type == 3 || data_type == 4 || data_type == 5 || data_type == 6)
                {//===取得單獨天時地利排行榜資訊

                    // Same single-ranking layout as kind 1, with the same need for existing
                    // grouped keys.
                    _dic_single_rank_data.Clear();

                    //取得排行榜獎池資訊
                    int team_size = prt.readByte();
                    for (int i = 0; i < team_size; i++)
                    {
                        double team_score = prt.readC_DWORDLONG();

                        if (_dic_league_rank_data[i].Length == 0)
                            continue;

                        //===陣容獎池
                        _dic_league_rank_data[i][0].TeamScore = team_score;
                    }

                    //取得名次資料
                    int rank_size = prt.readC_WORD();
                    for (int j = 0; j < rank_size; j++)
                    {
                        cs_unionsbattle_rank_model data = new cs_unionsbattle_rank_model();
                        data.PersonRank = prt.readC_WORD();
                        data.PersonAccid = prt.readC_DWORD();
                        data.PersonScore = prt.readC_DWORDLONG();

                        data.PersonGold = prt.readC_DWORDLONG();
                        data.PersonName = prt.readC_String_Empty(prt.readC_StringLen());
                        data.PersonLevel = prt.readC_WORD();
                        int person_sex = prt.readUnsignedByte();
                        int person_avatar_id = prt._TestReadAvaterID();
                        int person_face_id = prt.readC_WORD();
                        string person_fid = prt.readC_String_Empty(prt.readC_StringLen());

                        data.LeagueRankData = new cs_tournament_person_data(data.PersonAccid, person_face_id, person_fid, person_sex, person_avatar_id, 100, data.PersonName);
                        _dic_single_rank_data.Add(data);
                    }

                    ArrayList obj = new ArrayList();
                    obj.Add(data_type - 2);//把陣容轉成字典獎池Key值
                    UnionsBattleSubject.Instance.SubjectNotify((int)cs_UnionsBattleDefine.SubjectEventType.REFRESH_RANK, obj);
                }
                break;
        }

        // Sent for every ranking packet after the switch, including unknown kinds and types
        // outside 1..6.
        ArrayList obj2 = new ArrayList();
        obj2.Add(-1);
        UnionsBattleSubject.Instance.SubjectNotify((int)cs_UnionsBattleDefine.SubjectEventType.REFRESH_RANK_UPDATE, obj2);
    }

    //===酷團PTT推薦玩法表
    public void OnUnionsBattleRecommendInfo(TcpNet.FlashResponseBase prt)
    {
        // Overwrites the four codes, casting each DWORD to int. It does not decode them or touch
        // the recommend lists.
        for (int i = 0; i < 4; i++)
        {
            icon_tmp[i] = (int)prt.readC_DWORD();
        }
    }

    /// <summary>
    /// Example: 15023 gives kind 15 and theme 23, which appends ID 70023 through
    /// setBetIDAndPictexture. The lists only grow, so resetRecommendAllData has to run before
    /// decoding a new set.
    /// </summary>
    public void deCodeIconID(int _icon)
    {
        int kind = _icon / 1000;
        int themeID = _icon % 1000;
        setBetIDAndPictexture(kind, themeID);
    }

    //第二步：分析產品需要的是 BetID路徑文案  資料結構為 betid、kind、themeID、textpath(文案路徑)
    private void setBetIDAndPictexture(int _kind, int _themeID)
    {
        // Kinds 4, 5, 6, 9, 11, 16, 18 and any unlisted kind add nothing, so the lists can end up
        // shorter than the number of decoded codes.
        switch (_kind)
        {
            case 3:
            case 7:
            case 8:
            case 10:
            case 12:
            case 13:
            case 14:
            case 17:
            case 19:
            case 24:
            case 25:
               int _slotId = (_themeID);
               // The listed slot kinds look up slot data by theme id and add its bet as the ID and
               // its theme name as the text.
               cs_slots_data_xml v_slot_data = (cs_slots_data_xml)cs_xml_data.getInstance.getSlotData(_slotId);
               _dic_recommend_ID.Add(v_slot_data.getBet);
               _dic_recommend_Data.Add(v_slot_data.getThemeName);
               _dic_recommend_Type.Add(_kind);
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 9:
                break;
            case 11:
                break;
            case 15:
                // Scratch kind: the ID is 70000 plus the theme, and the name comes from the
                // scratch data for that theme.
                cs_scratch_data_xml v_Scratch_data = (cs_scratch_data_xml)cs_xml_data.getInstance.getScratchData(_themeID);
                _dic_recommend_ID.Add(70000 + _themeID);
                _dic_recommend_Data.Add(v_Scratch_data.getThemeName);
                _dic_recommend_Type.Add(_kind);
                break;
            case 16:
                break;
            case 18:
                break;
            case 20:
                // Kinds 20 to 23 ignore the theme. Each adds one fixed ID and the name that
                // DefOtherGame.OTHER_GAME_NAME holds under that ID.
                _dic_recommend_ID.Add(90001);
                _dic_recommend_Data.Add(DefOtherGame.OTHER_GAME_NAME[90001]);
                _dic_recommend_Type.Add(_kind);
                break;
            case 21:
                _dic_recommend_ID.Add(100001);
                _dic_recommend_Data.Add(DefOtherGame.OTHER_GAME_NAME[100001]);
                _dic_recommend_Type.Add(_kind);
                break;
            case 22:
                _dic_recommend_ID.Add(110001);
                _dic_recommend_Data.Add(DefOtherGame.OTHER_GAME_NAME[110001]);
                _dic_recommend_Type.Add(_kind);
                break;
            case 23:
                _dic_recommend_ID.Add(120001);
                _dic_recommend_Data.Add(DefOtherGame.OTHER_GAME_NAME[120001]);
                _dic_recommend_Type.Add(_kind);
                break;
        }
    }

    /// <summary>
    /// Wire order is top rank byte, top DWORD, team rank byte, team DWORD, then a 64-bit gold
    /// amount.
    /// </summary>
    public void OnUnionsBattleAwardInfo(TcpNet.FlashResponseBase prt)
    {
        int top_rank = prt.readByte();
        int top_round_bpm = (int)prt.readC_DWORD();

        int team_rank = prt.readByte();
        int team_round_bpm = (int)prt.readC_DWORD();


        double gold = prt.readC_DWORDLONG();
        // Payload order differs from read order: index 0 top_rank, 1 top_round_bpm, 2
        // team_round_bpm, 3 gold, 4 team_rank. Anyone indexing the list must use this order.
        ArrayList obj = new ArrayList();
        obj.Add(top_rank);
        obj.Add(top_round_bpm);
        obj.Add(team_round_bpm);
        obj.Add(gold);
        obj.Add(team_rank);
        cs_main.getInstance.getCsMM.addMessage((int)GLOBAL_MESSAGE_ID.MSG_PTT_AWARD, obj, MsgUniqueType.NORMAL);
    }


    /// <summary>
    /// Clears all three lists together, which keeps their indices aligned for the next decode pass.
    /// </summary>
    public void resetRecommendAllData()
    {
        _dic_recommend_ID.Clear();
        _dic_recommend_Data.Clear();
        _dic_recommend_Type.Clear();
    }

    /// <summary>
    /// Whole seconds since the Unix epoch from the UTC clock; the cast drops the fraction, so 12.9
    /// s becomes 12. Subcommand 5 compares it with the server's now value.
    /// </summary>
    public long NowTimeLocal()
    {
        DateTime nowDt = DateTimeOffset.UtcNow.DateTime;
        long nowTimestamp = (long)(nowDt - new DateTime(1970, 1, 1)).TotalSeconds;

        return nowTimestamp;
    }


    //===還沒有領取頭像先判斷
    private void showUnionsbattleCardInformation()
    {
        // Both flags must be true. They are read through the cs_main singleton rather than this
        // object's own fields.
        if (cs_main.getInstance.getCsUnionsBattle.isCheckUpdate && cs_main.getInstance.getCsUnionsBattle.isShowPick)
        {
            ArrayList obj = new ArrayList();
            obj.Add(false);


            cs_g_assetbundle_manager _am = cs_main.getInstance.getCsAM;
            if (_am != null)
            {
                // The popup is created only when an asset manager exists, with a payload holding a
                // single false.
                _cs_ngui_unionsbattle_pickinfo = new cs_ngui_message_unionsbattle_pickinfo(obj);
                _cs_ngui_unionsbattle_pickinfo.create("cs_ngui_message_unionsbattle_pickinfo", true);
            }
            // Cleared even when no popup was created, so a missed attempt is not retried until
            // subcommand 9 raises the flag again.
            cs_main.getInstance.getCsUnionsBattle.isShowPick = false;
        }
    }


    //====假資料給UI
    int sum = 0;
    /// <summary>
    /// Appends UnionsBattleNumberNow fake team rows without clearing first, then adds a random
    /// 1..9999 to the first UnionsBattleNumberNow rows. Example: with 3 rows already present and a
    /// count of 3, rows 3..5 are appended and rows 0..2 get the bump.
    /// </summary>
    public void testOnUnionsBattleInGameInfo()
    {
        //陣頭分數
        for (int i = 0; i < UnionsBattleNumberNow; i++)
        {
            if (sum >= UnionsBattleNumberNow)
            {
                sum = UnionsBattleNumberNow;
                break;
            }
            double score = 0;
            uint team_accid = (uint)(200 + i);
            string team_name = string.Empty;
            int level = (i + 1);
            int sex = 123;
            int avatar_id = 1;
            int face_id = 0;
            string facebook_id = String.Empty;

            cs_unionsbattle_ingame_model data = new cs_unionsbattle_ingame_model();
            data.Score = score;
            data.Level = (int)i + 1;
            data.LeagueRankData = new cs_tournament_person_data(team_accid, face_id, facebook_id, sex, avatar_id, 100, team_name);
            _dic_ingame_data.Add(data);
        }

        for (int i = 0; i < UnionsBattleNumberNow; i++)
        {
            int test_socre = UnityEngine.Random.Range(1, 10000);//測試增溫用
            _dic_ingame_data[i].Score += test_socre;
        }


        //玩家自已資料
        _accid = (uint)200;

        //玩家PTT六大資料
        _dic_ingame_person_data.Clear();
        // Six fake killer rows replace the list: accids 200..205, ranks 1..6, all with the same
        // score and gold.
        for (int i = 0; i < 6; i++)
        {
            cs_unionsbattle_ingame_model per_data = new cs_unionsbattle_ingame_model();
            uint person_rank = (uint)(i + 1);
            uint person_accid = (uint)(200 + i);


            double person_score = 6000000;
            double person_gold = 5156456;//與領錢有關

            int person_count = 1000;//與領錢有關
            string person_name = string.Empty;
            int person_level = (i + 1);
            int person_sex = 123;
            int person_avatar_id = 1;
            int person_face_id = 0;
            string person_fid = String.Empty;

            per_data.PersonRank = person_rank;
            per_data.PersonScore = person_score;
            per_data.PersonLevel = person_level;
            per_data.PersonGold = person_gold;

            per_data.PersonCount = person_count;//與領錢有關
            per_data.PersonData = new cs_tournament_person_data(person_accid, person_face_id, person_fid, person_sex, person_avatar_id, 100, person_name);
            _dic_ingame_person_data.Add(per_data);
        }

        ArrayList obj = new ArrayList();
        obj.Add(-1);
        UnionsBattleSubject.Instance.SubjectNotify((int)cs_UnionsBattleDefine.SubjectEventType.SHOW_STRATEGY, obj);

    }

    /// <summary>
    /// Builds fake ranking data with the same kinds and types as the packet handler. Grouped data
    /// has 3 teams of 10 rows, with team score 3600000 + i and row j at rank j + 1 and score 36000
    /// - j. Single data has 20 rows and no team-score pass, so it needs no earlier grouped data.
    /// </summary>
    public void testOnUnionsBattleRankInfo(int _mode, int _dataType)
    {
        int data_kind = _mode;
        int data_type = _dataType;

        _self_rank = 2;
        _self_accid = 396;
        _self_score = 1f;
        _self_gold = 1f;

        _self_name = "tester";
        _self_level = 300;
        int sex = 1;
        int avatar_id = 1;
        int face_id = 0;
        string facebook_id = "uj0001";

        _self_rank_data = new cs_tournament_person_data(_self_accid, face_id, facebook_id, sex, avatar_id, 100, _self_name);

        switch (data_kind)
        {
            case 1:
                //=== 取得分組資料
                //每次獲得資料都清空
                if (data_type == 1)
                {
                    _dic_league_rank_data.Clear();
                    int team_size = 3;
                    for (int i = 0; i < team_size; i++)
                    {
                        double team_score = 3600000 + i;
                        int rank_size = 10;
                        cs_unionsbattle_rank_model[] rank_data = new cs_unionsbattle_rank_model[rank_size];
                        for (int j = 0; j < rank_size; j++)
                        {
                            rank_data[j] = new cs_unionsbattle_rank_model();
                            rank_data[j].TeamScore = team_score;
                            rank_data[j].PersonRank = j + 1;
                            rank_data[j].PersonAccid = (uint)(j + 300);
                            rank_data[j].PersonScore = 36000 - j;
                            rank_data[j].PersonGold = 30000 - (j);
                            rank_data[j].PersonName = "test_" + j;
                            rank_data[j].PersonLevel = 500;

                            int person_sex = 1;
                            int person_avatar_id = 1;
                            int person_face_id = 0;
                            string person_fid = "uj8888";

                            rank_data[j].LeagueRankData = new cs_tournament_person_data(rank_data[j].PersonAccid,
                                                                                        person_face_id,
                                                                                        person_fid,
                                                                                        person_sex,
                                                                                        person_avatar_id,
                                                                                        100,
                                                                                        rank_data[j].PersonName
                                                                                        );
                        }
                        _dic_league_rank_data.Add(i, rank_data);
                    }
                }
                else if (data_type == 2 || data_type == 3 || data_type == 4 || data_type == 5 || data_type == 6)
                {//===取得單獨天時地利排行榜資訊
                    // Unlike the packet path, this leaves existing grouped team scores untouched.
                    _dic_single_rank_data.Clear();
                    //取得排行榜獎池資訊
                    int rank_size = 20;
                    for (int j = 0; j < rank_size; j++)
                    {
                        cs_unionsbattle_rank_model data = new cs_unionsbattle_rank_model();
                        data.PersonRank = j + 1;
                        data.PersonAccid = (uint)(300 + j);
                        data.PersonScore = 36000 - j;

                        data.PersonGold = 30000 + j;
                        data.PersonName = "test_" + j;
                        data.PersonLevel = 500;

                        int person_sex = 1;
                        int person_avatar_id = 1;
                        int person_face_id = 0;
                        string person_fid = "uj8888";

                        data.LeagueRankData = new cs_tournament_person_data(data.PersonAccid,
                                                                            person_face_id,
                                                                            person_fid,
                                                                            person_sex,
                                                                            person_avatar_id,
                                                                            100,
                                                                            data.PersonName
                                                                            );
                        _dic_single_rank_data.Add(data);
                    }

                    ArrayList obj = new ArrayList();
                    obj.Add(data_type - 2);
                    UnionsBattleSubject.Instance.SubjectNotify((int)cs_UnionsBattleDefine.SubjectEventType.REFRESH_RANK, obj); 
                }
                break;
            case 2:
                //=== 取得分組資料
                //每次獲得資料都清空
                if (data_type == 1)
                {
                    _dic_league_rank_data.Clear();
                    int team_size = 3;
                    for (int i = 0; i < team_size; i++)
                    {
                        double team_score = 3600000 + i;
                        int rank_size = 10;
                        cs_unionsbattle_rank_model[] rank_data = new cs_unionsbattle_rank_model[rank_size];
                        for (int j = 0; j < rank_size; j++)
                        {
                            rank_data[j] = new cs_unionsbattle_rank_model();
                            rank_data[j].TeamScore = team_score;
                            rank_data[j].PersonRank = j + 1;
                            rank_data[j].PersonAccid = (uint)(j + 300);
                            rank_data[j].PersonScore = 36000 - j;
                            rank_data[j].PersonGold = 30000 - (j);
                            rank_data[j].PersonName = "test_" + j;
                            rank_data[j].PersonLevel = 500;

                            int person_sex = 1;
                            int person_avatar_id = 1;
                            int person_face_id = 0;
                            string person_fid = "uj8888";

                            rank_data[j].LeagueRankData = new cs_tournament_person_data(rank_data[j].PersonAccid,
                                                                                        person_face_id,
                                                                                        person_fid,
                                                                                        person_sex,
                                                                                        person_avatar_id,
                                                                                        100,
                                                                                        rank_data[j].PersonName
                                                                                        );
                        }
                        _dic_league_rank_data.Add(i, rank_data);
                    }
                }
                else if (data_type == 2 || data_type == 3 || data_type == 4 || data_type == 5 || data_type == 6)
                {//===取得單獨天時地利排行榜資訊
                    _dic_single_rank_data.Clear();
                    //取得排行榜獎池資訊
                    int rank_size = 20;
                    for (int j = 0; j < rank_size; j++)
                    {
                        cs_unionsbattle_rank_model data = new cs_unionsbattle_rank_model();
                        data.PersonRank = j + 1;
                        data.PersonAccid = (uint)(300 + j);
                        data.PersonScore = 36000 - j;

                        data.PersonGold = 30000 + j;
                        data.PersonName = "test_" + j;
                        data.PersonLevel = 500;

                        int person_sex = 1;
                        int person_avatar_id = 1;
                        int person_face_id = 0;
                        string person_fid = "uj8888";

                        data.LeagueRankData = new cs_tournament_person_data(data.PersonAccid,
                                                                            person_face_id,
                                                                            person_fid,
                                                                            person_sex,
                                                                            person_avatar_id,
                                                                            100,
                                                                            data.PersonName
                                                                            );
                        _dic_single_rank_data.Add(data);
                    }

                    ArrayList obj = new ArrayList();
                    obj.Add(data_type - 2);
                    UnionsBattleSubject.Instance.SubjectNotify((int)cs_UnionsBattleDefine.SubjectEventType.REFRESH_RANK, obj);
                }
                break;
        }

        // As in the packet handler, the update event fires for every kind and type.
        ArrayList obj2 = new ArrayList();
        obj2.Add(-1);
        UnionsBattleSubject.Instance.SubjectNotify((int)cs_UnionsBattleDefine.SubjectEventType.REFRESH_RANK_UPDATE, obj2);
    }
    #endregion
}



//=== 主PTT陣頭分數資訊
public class cs_unionsbattle_ingame_model
{
    //===陣頭分數
    private double _score;//陣頭分數
    /// <summary>
    /// Team rows in InGameData use Score, Level and LeagueRankData. Killer rows in InGamePersonData
    /// use the Person* fields and PersonData, so each instance uses one group.
    /// </summary>
    private int _level;//陣頭等級
    private cs_tournament_person_data _league_rank_data;//帳號相關資料


    //===個人殺手類
    private uint _person_rank;//玩家六大殺手名次名次
    /// <summary>
    /// Filled from the six top-killer rows of the in-game packet; the count comes from a wire word.
    /// </summary>
    private double _person_score;//玩家六大殺手分數
    private double _person_gold;//玩家六大殺手獎勵
    private int _person_count; //玩家六大殺手名次計數
    private int _person_total_count;//玩家六大殺手總名次計數
    private int _person_level;//玩家等級
    private cs_tournament_person_data _person_data;//帳號相關資料


    public cs_unionsbattle_ingame_model() { }

    public double Score
    {
        get { return _score; }
        set { _score = value; }
    }
    public int Level
    {
        get { return _level; }
        set { _level = value; }
    }
    public cs_tournament_person_data LeagueRankData
    {
        get { return _league_rank_data; }
        set { _league_rank_data = value; }
    }

    public uint PersonRank
    {
        get { return _person_rank; }
        set { _person_rank = value; }
    }
    public double PersonScore
    {
        get { return _person_score; }
        set { _person_score = value; }
    }
    public double PersonGold
    {
        get { return _person_gold; }
        set { _person_gold = value; }
    }
    public int PersonCount
    {
        get { return _person_count; }
        set { _person_count = value; }
    }

    public int PersonTotalCount
    {
        get { return _person_total_count; }
        set { _person_total_count = value; }
    }
    public int PersonLevel
    {
        get { return _person_level; }
        set { _person_level = value; }
    }
    public cs_tournament_person_data PersonData
    {
        get { return _person_data; }
        set { _person_data = value; }
    }
}
