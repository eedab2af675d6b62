/*
 * Data types and a container for the boss fight mode. cs_bossfight_data keeps the schedule time, a
 * per-session table of boss state, the in-game rank list and a news list. The rank and news lists
 * are handed out by reference, so callers fill them directly and then call SortInGameRank to order
 * the ranks. Boss entries are created on first use by SetCurBossData from XML config and read back
 * through GetCurBossData. ClearInGameData and ClearInGameRankData reset different parts, so a full
 * reset needs both.
 */
using System;
using System.Collections.Generic;

// 世界盃排行榜資料
public class BossOverallRankData
{
    public double Score;                                    // 本日補正後累積分數
    public int Rank;                                        // 本日排名
    public cs_tournament_person_data PersonData;            // 使用pool:99
}

// 遊戲中排名
public class InGameRankData
{
    public double Score;                                    // 剩餘彈數
    public int Rank;                                        // 排名
    private string _name;
    /// <summary>
    /// The setter stores the result of GMethod.HorseFy rather than the raw value, so reading Name
    /// back may differ from what was assigned.
    /// </summary>
    public string Name { get { return _name; } set { _name = GMethod.HorseFy(value); } }            // 使用pool:99
}

//Boss出場時間 (伺服器時間)
public class BossStartTime
{
    public int SessionID;       //場次
    public int Time;            //出場時間

    public BossStartTime(int sessionID, int time)
    {
        this.SessionID = sessionID;
        this.Time = time;
    }
}

// Boss 設定
public class BossSettingData
{
    public int SessionId;                                   // 場次
    public int BossId;                                      // BossID
    public string Name;                                     // Boss名稱
    public int SlotId;                                      // 怪物SlotId
    public int MaxHp;                                       // 最大血量
    public int CurHp;                                       // 目前血量
    public double Prize;                                    // 當前獎金
    public int RemainingTime;                               // 剩餘時間
    public int State;                                       // Boss狀態 0: 沒開啟 1: 開啟 2.出場 
    public int TotalPrize;                                  // 血量累積金額
    public int TopPlayer;                                   // 進入贏錢榜單
}

public class BossInGameNews{
    public int SessionId;
    public int Type;                                        // 事件類型
    public double Value;                                    // 得到獎金
    public PlayerData Player;                               // 送訊息者
    public int MsgType;                                     // 判斷是大獎
}

public class PlayerData{
    public uint Id;                                         // ID
    public PlayerData(uint id, string name)
    {
        this.Id = id;
        // Same conversion as InGameRankData.Name; because the setter is private, the name is fixed
        // once the object is built.
        this.Name = GMethod.HorseFy(name);
    }

    //玩家暱稱
    public string Name
    {
        get; private set;
    } 
}

public class cs_bossfight_data
{
    private bool _isOpen = true;                                //是否開啟
    private InGameBossData _inGameBoss = new InGameBossData();  //Boss戰資料
    public int WeekDay;             // 星期(禮拜?)
    public int Hour;                // 小時
    public int Min;                 // 分鐘
    public int Sec;                 // 秒數
    
    private List<InGameRankData> _inGameRankList = new List<InGameRankData>();                  // 遊戲中排行榜
    /// <summary>
    /// Keyed by session ID; entries are added only by SetCurBossData and are never removed within
    /// this class.
    /// </summary>
    private Dictionary<int, BossSettingData> _bossSettingDataDic = new Dictionary<int, BossSettingData>();           // 所有boss血量 10場 
    private List<BossInGameNews> _bossInGameNewsList = new List<BossInGameNews>();

    public cs_bossfight_data()
    {

    }

    public bool IsOpen
    {
        get { return _isOpen; }
    }

    public InGameBossData InGameBossData
    {
        get {return _inGameBoss;}
    }

    public List<InGameRankData> InGameRankData
    {
        get { return _inGameRankList; }
    }

    public List<BossInGameNews> BossInGameNewsList
    {
        get {return _bossInGameNewsList;}
    }

    //Boss戰設定
    public void SetBossSetting(int sWeek, int sHour, int sMin, int sSec, int activityNum)
    {
        WeekDay = sWeek; Hour = sHour; Min = sMin; Sec = sSec;
    }

    //設定BossDic
    public void SetCurBossData(int sessionId, int curHp, double prize, int remainTime, int state, int totalPrize, int topPlayer)
    {
        //有找到
        if(_bossSettingDataDic.ContainsKey(sessionId))
        {
            // Existing entry: only the live fields change, while name, slot and MaxHp keep the
            // values read from XML when the entry was created.
            _bossSettingDataDic[sessionId].CurHp = curHp;
            _bossSettingDataDic[sessionId].Prize = prize;
            _bossSettingDataDic[sessionId].RemainingTime = remainTime;
            _bossSettingDataDic[sessionId].State = state;
            _bossSettingDataDic[sessionId].TotalPrize = totalPrize;
            _bossSettingDataDic[sessionId].TopPlayer = topPlayer;
        }
        // 沒找到，填資料
        else
        {
            // First sighting of a session: the static fields come from the XML boss setting for
            // that session ID, and the live fields come from the arguments.
            cs_boss_setting_data_xml bossSettingDataxml = cs_xml_data.getInstance.getBossSetting(sessionId);
            if (bossSettingDataxml != null)
            {
                BossSettingData bossSettingData = new BossSettingData();
                bossSettingData.SessionId = sessionId;
				bossSettingData.SlotId = bossSettingDataxml.getSessionId;
                bossSettingData.Name = bossSettingDataxml.getName;
				bossSettingData.SlotId = bossSettingDataxml.getSlotId;
                bossSettingData.MaxHp = bossSettingDataxml.getTotalHeart;
                bossSettingData.CurHp = curHp;
                bossSettingData.Prize = prize;
                bossSettingData.RemainingTime = remainTime;
                bossSettingData.State = state;
                bossSettingData.TotalPrize = totalPrize;
                bossSettingData.TopPlayer = topPlayer;
                _bossSettingDataDic.Add(sessionId, bossSettingData);
            }
            else
            {
                // Without XML config nothing is stored, so GetCurBossData for this session keeps
                // returning null.
                UnityEngine.Debug.LogError("BOSS_FiGHT SetCurBossData 找不到xml場次ID = " + sessionId);
            }
            
        }
    }

    //取得boss血糧
    public BossSettingData GetCurBossData(int sessionId)
    {
        // Returns the stored object itself, so changes made through it show up in the table; an
        // unknown session logs an error and yields null.
        if (_bossSettingDataDic.ContainsKey(sessionId))
            return _bossSettingDataDic[sessionId];
        else
        {
            UnityEngine.Debug.LogError("GetBossSettingData fail");
        }
        return null;
    }
    
    // 遊戲中排行榜
    public void SortInGameRank()
    {
        // Negating CompareTo sorts by Score in descending order, e.g. 3, 10, 7 becomes 10, 7, 3.
        // Rank is not assigned here, and List.Sort is unstable, so ties may swap places.
        _inGameRankList.Sort((InGameRankData x, InGameRankData y) =>
        {
            return -(x.Score).CompareTo(y.Score);
        });
    }

    public void ClearInGameData()
    {
        // Leaves the rank list and the session table untouched.
        _inGameBoss.Clear();
        _bossInGameNewsList.Clear();
    }

    public void ClearInGameRankData()
    {
        _inGameRankList.Clear();
    }
}
