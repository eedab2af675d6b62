/*
 * Holds the shared constants of the FH2 fishing game and the event argument classes that carry
 * decoded server messages and scene events between game code. FH2Def gathers card, weapon, scene
 * depth, layer, sound and tag values, plus fixed screen positions for four table corners. Most
 * event classes are filled once in their constructor and read back through getters. Every class
 * with a seat field except KeepKillFishData stores the seat as given and subtracts one in
 * GetSeatID, so callers get a zero-based index. MapDataStruct and FishDeadData query the
 * cs_xml_data singleton on every call instead of caching, so their results depend on that
 * singleton's state at the time of the call.
 */
using System;
using UnityEngine;

/// <summary>
/// Static holder with no instances. Its const members are copied into every caller when the caller
/// is built, so a changed const only takes effect after rebuilding its users. Its static fields are
/// read at run time and can be changed there.
/// </summary>
public static class FH2Def
{
    // Skill cards of the card notify (lock, speed, freeze; then mushroom, discount and gold bag).
    public const int CHESTNUT_TROLL = CARD_SKILL_LOCK;
    public const int IMP_GROVS = CARD_SKILL_ACCELERATE;
    public const int ICE_SAURO = CARD_SKILL_FREEZE;
    /// <summary>
    /// The first three creature ids reuse CARD_SKILL_* and so always equal the skill card ids 1 to
    /// 3. These last three are plain literals that continue the sequence with 4, 5 and 6. No other
    /// constant ties them to a card id, so each must be kept in step by hand.
    /// </summary>
    public const int THUNDER_RAPTOR = 4;
    public const int GOLD_TYRAN = 5;
    public const int LUCKY_BAG = 6;

    /// <summary>
    /// This master flag is true, while every per-message flag in the block below is false.
    /// </summary>
    public const bool IS_LOG_FROM_SOCKET = true;

    // =============== Log From Socket ================
    public const bool IS_LOG_FROM_SOCKET_NONE = false;
    public const bool IS_LOG_FROM_SOCKET_SIT_RESULT = false;
    public const bool IS_LOG_FROM_SOCKET_GAME_START = false;
    public const bool IS_LOG_FROM_SOCKET_MAP_DATA = false;
    public const bool IS_LOG_FROM_SOCKET_NOTIFY = false;
    public const bool IS_LOG_FROM_SOCKET_SHOOT = false;
    public const bool IS_LOG_FROM_SOCKET_SYNC_TIME = false;
    public const bool IS_LOG_FROM_SOCKET_SCENE = false;
    public const bool IS_LOG_FROM_SOCKET_KILL_FISH = false;
    public const bool IS_LOG_FROM_SOCKET_USE_CARD = false;
    public const bool IS_LOG_FROM_SOCKET_CARD_NOTIFY = false;
    public const bool IS_LOG_FROM_SOCKET_KILL_FISHS = false;
    public const bool IS_LOG_FROM_SOCKET_WEAPON = false;
    public const bool IS_LOG_FROM_SOCKET_RANGE_SHOOT = false;
    public const bool IS_LOG_FROM_SOCKET_FREEZE = false;
    public const bool IS_LOG_FROM_SOCKET_GETCARDLIST = false;
    public const bool IS_LOG_FROM_SOCKET_CANCEL_WEAPON_RESULT = false;
    public const bool IS_LOG_FROM_SOCKET_UPDATECARDLIST = false;
    public const bool IS_LOG_FROM_SOCKET_CHIPMERGE = false;
    public const bool IS_LOG_FROM_SOCKET_FORT_LIST = false;
    public const bool IS_LOG_FROM_SOCKET_FORT_UPDATE = false;
    public const bool IS_LOG_FROM_SOCKET_FORT_EQUIP = false;
    public const bool IS_LOG_FROM_SOCKET_GACHA_LIST = false;
    public const bool IS_LOG_FROM_SOCKET_GACHA_RESULT = false;

    // =============== Local Log =================
    public static bool[] IS_LOG_FROM_SOCKET_ID = new bool[25];
    /// <summary>
    /// Both of these are mutable statics that start as true. Any code can change them during play,
    /// and the change is seen by every later reader.
    /// </summary>
    public static bool IS_LOCAL_SOURCE = true;
    public static bool LOG_STATE = true;

    // =============== const value define ================
    public const int FISHGAME_BULLET_MAX = 50; //泡泡最大数量
    public const int NET_TOTAL_MAX = 45;//漁網棋數上限
    public const int BULLET_SPEED = 1600; //子弹飞行速度

    // 暫定 card value
    public const int CARD_NOTIFY_TYPE_LOCK = 1;//卡片類型 鎖定
    public const int CARD_NOTIFY_TYPE_ACCELERATE = 2;//卡片類型 加速
    public const int CARD_NOTIFY_TYPE_FROZEN = 3;//卡片類型 冰凍
    public const int CARD_NOTIFY_TYPE_SUMMON = 4;//卡片類型 召喚獸
    public const int CARD_NOTIFY_TYPE_WEAPON_LASER = 5;//卡片類型   雷射
    public const int CARD_NOTIFY_TYPE_WEAPON_LIGHTNING = 6;//卡片類型   火球
    public const int CARD_NOTIFY_TYPE_WEAPON_THUNDER_HAMMER = 7;//卡片類型   阿瑪神之錘

    public const int CARD_NOTIFY_TYPE_WEAPON_DRILL = 8;//卡片類型   鑽頭
    public const int CARD_NOTIFY_TYPE_WEAPON_BOMB = 9;//卡片類型   炸彈

    /// <summary>
    /// These match the skill entries at the start of the card notify type list, so the same number
    /// can be read from either set.
    /// </summary>
    public const int CARD_SKILL_LOCK = 1;
    public const int CARD_SKILL_ACCELERATE = 2;
    public const int CARD_SKILL_FREEZE = 3;

    /// <summary>
    /// Each attack card id is ten more than the WEAPON_TYPE_* in the same position: laser 11
    /// against 1, through bomb 15 against 5.
    /// </summary>
    public const int CARD_ATK_LASTER = 11;
    public const int CARD_ATK_LIGHTNING = 12;
    public const int CARD_ATK_THUNDER_HAMMER = 13;
    public const int CARD_ATK_DRILL = 14;
    public const int CARD_ATK_BOMB = 15;

    public const int CARD_SUMMON_LOBSTER = 101;

    /// <summary>
    /// The card category codes run from 1 to 5. They are a separate numbering from the card ids
    /// above, which overlap them in value, so check which set a given field holds before comparing.
    /// </summary>
    public const int CARD_TYPE_SKILL = 1;
    public const int CARD_TYPE_SUMMON = 2;
    public const int CARD_TYPE_WEAPON = 3;
    public const int CARD_TYPE_PEARL = 4;
    public const int CARD_TYPE_FRAGMENT = 5;

    public const int FIHS2_DATA_FLAG_SUMMON = 1;

    /// <summary>
    /// Zero means success, and each non-zero value names a distinct failure, so a plain test
    /// against 0 catches every failure case.
    /// </summary>
    public const int FISH2_USE_CARD_RESULT_SUCCESS = 0;
    public const int FISH2_USE_CARD_RESULT_NOT_FOUND = 1;
    public const int FISH2_USE_CARD_RESULT_DENY = 2;

    public const int SWUMMON_DELAY = 5;//召喚獸  延遲5秒

    public const int SYNCTIME_LIMIT = 20;//資訊交換採樣次數

    public const int WEAPON_TYPE_LASER = 1;     //DataSheet SA id  雷射武器
    public const int WEAPON_TYPE_FIREBLAST = 2;	    //DataSheet SA id  烈焰吐息
    public const int WEAPON_TYPE_THOR_HAMMER = 3;   //DataSheet SA id  索爾神鎚
    public const int WEAPON_TYPE_ELECTRIC_DRILL = 4;    //DataSheet SA id  電動鑽頭
    public const int WEAPON_TYPE_BOMB = 5;  //DataSheet SA id  炸彈

    /// <summary>
    /// RangeShootData.SetDirection and SetPoint write these two values into its direction type. A
    /// RangeShootData that has had neither called still holds 0, which matches neither.
    /// </summary>
    public const int SHOOT_TYPE_DIRECTION = 1;
    public const int SHOOT_TYPE_POINT = 2;

    public const int LOCKFORT_USEWEAPON = 1;
    public const int LOCKFORT_WHEEL = 2;

    public const float BROADCAST_TIME = 5; //彩金的展示時間

    // 金額的顯示型態
    public const int WINTYPE_NONE = 0;
    public const int WINTYPE_BIGWIN = 1;
    public const int WINTYPE_MEGAWIN = 2;

    public const int WEAPON_AUTO_SHOOT_TIME = 10; //自动发射武器时间;

    // a lot 3d objects need use "EffectRemoveHandle.cs" to remove effect
    public const string TAG_BULLET = "bullet";
    public const string TAG_BULLET_LOCK = "bullet(lock)";
    public const string TAG_FISH = "fish";
    public const string TAG_CANNON = "cannon";

    /// <summary>
    /// These are composite format strings for string.Format. For example,
    /// string.Format(BULLET_NAME, 2, 17) yields "Bullet_2_17" and string.Format(FORTSEAT_NAME, 3)
    /// yields "FortSeat_3". A missing argument throws a FormatException.
    /// </summary>
    public const string FORTSEAT_NAME = "FortSeat_{0}";
    public const string BULLET_NAME = "Bullet_{0}_{1}";

    /// <summary>
    /// Each of the five position tables has four entries laid out by sign: index 0 has positive x
    /// and negative y (lower right), 1 lower left, 2 upper left and 3 upper right. In Unity, y
    /// grows upward. The arrays are public static and not readonly, so any code can overwrite an
    /// element, and every later reader sees the change.
    /// </summary>
    public static Vector3[] FORT_POSITION = new Vector3[4] 
    {
        new Vector3(350, -335, 0),
        new Vector3(-350, -335, 0),
        new Vector3(-350, 350, 0),
        new Vector3(350, 350, 0)
    };

    public static Vector3[] WHEEL_POSITION = new Vector3[4]
    {
        new Vector3(360, -298, 0),
        new Vector3(-335, -298, 0),
        new Vector3(-335, 260, 0),
        new Vector3(360, 260, 0)
    };

    /// <summary>
    /// The goal points lie further out horizontally than the fort and wheel points (x of ±630 or
    /// −615 against ±350). The left side uses −615, so the table is not an exact mirror.
    /// </summary>
    public static Vector3[] GOAL_POSITION = new Vector3[4]
    {
        new Vector3(630, -260, 0),
        new Vector3(-615, -260, 0),
        new Vector3(-615, 260, 0),
        new Vector3(630, 260, 0)
    };

    /// <summary>
    /// The player info points sit at the outermost corners, x ±690 and y ±355. Along with the money
    /// reward points they use the same corner order as FORT_POSITION.
    /// </summary>
    public static Vector3[] PLAYER_INFO_POSITION = new Vector3[4]
    {
        new Vector3(690, -355, 0),
        new Vector3(-690, -355, 0),
        new Vector3(-690, 355, 0),
        new Vector3(690, 355, 0)
    };

    public static Vector3[] MONEY_REWARD_POSITION = new Vector3[4]
    {
        new Vector3(520, -200, 0),
        new Vector3(-520, -200, 0),
        new Vector3(-520, 200, 0),
        new Vector3(520, 200, 0)
    };

    // 特效或 ShaderName
    // 受到攻擊時產生的 特效
    public const string FISH_SHADER_HIT_EFFECT_SPINE = "Spine/Skeleton Tint_light_InvertColor_shadow";
    public const string FISH_SHADER_HIT_EFFECT_SPINE2 = "Spine/Skeleton Tint_InvertColor_shadow";

    // 受到攻擊時產生的 特效
    public const string FISH_SHADER_HIT_EFFECT_3D = "Unlit/Transparent Cutout Tint Invert_shadow";
    public const string FISH_SHADER_HIT_EFFECT_3D2 = "Unlit/Transparent Cutout Tint light Invert_shadow";

    // 由於 client 關卡與 server 的配置 不同 所以要先轉換關卡ID
    public const int SCENE_NORMAL = 1;
    public const int SCENE_SUBSEA_SECTION = 11;

    /// <summary>
    /// The Z ranges form three 200-wide bands with 200-wide gaps: UP spans 1000 to 1200, MID spans
    /// 1400 to 1600 and DOWN spans 1800 to 2000. A value such as 1300 falls into no band.
    /// </summary>
    public const int SCENE_Z_UP_MIX = 1000;
    public const int SCENE_Z_UP_MAX = 1000 + 200;

    public const int SCENE_Z_MID_MIX = 1000 + 400;
    public const int SCENE_Z_MID_MAX = 1000 + 600;

    public const int SCENE_Z_DOWN_MIX = 1000 + 800;
    public const int SCENE_Z_DOWN_MAX = 1000 + 1000;

    /// <summary>
    /// The layer numbers count from the bottom (DOWN is 1), while the Z bands above give the UP
    /// band the smallest values. The two scales run in opposite directions.
    /// </summary>
    public const int FISH_LAYER_DOWN = 1;
    public const int FISH_LAYER_MID = 2;
    public const int FISH_LAYER_UP = 3;

    public const int SPEED_BAZ = 1;
    public const int SPEED_NORMAL = 2;
    public const int SPEED_SPEEDFUNC = 3;

    public const float MAPCANNON_LASER_OPENING = 2.0f; // 雷射啟動中
    public const float MAPCANNON_LASER_AUTO_END = 3.0f; // 雷射自動結束
    public const float MAPCANNON_FIREBLAST_LIFGTING = 2.0f; // 火球的雷射衍生
    public const float MAPCANNON_HAMMER_BEFORE = 5.0f; // 電動鎚
    public const float MAPCANNON_FIREBLAST_LINE_SPEED = 0.2f; // 火球的雷射變長速度
    public const float MAPCANNON_FIREBLAST_LINE_FADE_IN = 0.2f; // 火球的雷射fadein
    public const float MAPCANNON_FIREBLAST_LINE_FADE_OUT = 0.8f; // 火球的雷射fadein
    public const float MAPCANNON_THORHAMMER = 2.0f; // 錘子鎚下
    public const float MAPCANNON_BANNER_TIME = 2.0f; // 斜桿字幕持續時間
    public const float MAPCANNON_EQUIP_TIME = 2.7f; // 裝備時間
    // fish type 
    public const int FISH_SIZE_SMALL = 1;
    public const int FISH_SIZE_MID = 2;
    public const int FISH_SIZE_BIG = 3;
    public const int FISH_SIZE_GROUP = 4;
    public const int FISH_SIZE_BOX = 5;
    public const int FISH_SIZE_WEAPON = 6;
    public const int FISH_SIZE_BOSS = 7;
    public const int FISH_SIZE_BOSS_BEFORE = 8;
    public const int FISH_SIZE_HOLIDAY = 9;

    // Fish Animation Name
    public const string FISH_ANIM_WALK = "walk";
    public const string FISH_ANIM_RUN = "run";
    public const string FISH_ANIM_DEAD = "die";
    public const string FISH_ANIM_IDLE = "idle";
    public const string FISH_ANIM_READY = "ready";

    // Fish Animation State
    public const string FISH_STAT_STOP = "stop";

    // Layer
    public const int LAYER_IGNORE_RAYCAST = 2;
    public const int LAYER_FORT = 25;

    // Sound
    public const int SOUND_BOSS_PREVIEW = 1;
    public const int SOUND_BOSS_SHOW_COIN = 2;
    public const int SOUND_BULLET = 3;
    public const int SOUND_ICE = 4;
    public const int SOUND_BOMB = 5;
    public const int SOUND_DRILL_WALL = 6;
    public const int SOUND_DRILL_BOM = 7;
    public const int SOUND_FISH_STRUGGLE = 8;
    public const int SOUND_FISH_SHOW_COIN = 9;
    public const int SOUND_SCREEN_SHAKE = 10;
    public const int SOUND_LASER_START = 11;
    public const int SOUND_LASER_SHOOT = 12;
    public const int SOUND_FIREBLAST = 13;
    public const int SOUND_HANNER_DOWN = 14;
    public const int SOUND_SLOW = 15;
    public const int SOUND_GET_PEARL = 16;
    public const int SOUND_OPEN_GACHA = 17;
    public const int SOUND_GACHA_FALL = 18;
    public const int SOUND_GACHA_RAISE = 19;
    public const int SOUND_USE_SKILL_LOCK = 20;
    public const int SOUND_USE_SKILL_ICE = 21;
    public const int SOUND_USE_SKILL_ACCELERATE = 22;
    public const int SOUND_COIN_RESULT = 23;
    public const int SOUND_BOSS_NOTICE = 24;
    public const int SOUND_WEAPON_FORCE = 25;
    public const int SOUND_WEAPON_EQUIP = 26;
    public const int SOUND_BOMB_SHOOT = 27;
    public const int SOUND_BOMB_BOM = 28;
    public const int SOUND_THOR_HAMMER = 29;
    public const int SOUND_GET_REWARD = 30;
    public const int SOUND_COMBO = 31;
    public const int SOUND_BOSS_DIE = 32;
    public const int SOUND_BOSS_GET_REWARD = 33;
    /// <summary>
    /// This equals the highest sound id listed, so the ids span 1 to SOUND_MAX. It has to be raised
    /// together with any new id added after 33.
    /// </summary>
    public const int SOUND_MAX = 33;

    /// <summary>
    /// These are item category codes from 1 to 4 for rewards.
    /// </summary>
    public const int FH2_ITEM_GOLD = 1;
    public const int FH2_ITEM_CARD = 2;
    public const int FH2_ITEM_FORTSKIN = 3;
    public const int FH2_ITEM_PEARL = 4;
}

/// <summary>
/// Stores all event structs for FH2
/// </summary>
namespace FH2EventStruct
{
    /// <summary>
    /// A general-purpose event payload: three slots each of int, string, GameObject, long and
    /// float, plus an array, two vectors and a bool, all public. Sender and receiver must agree on
    /// which slot means what, because nothing here enforces it. Fields that are not set keep their
    /// defaults: zero, false, null, or a zero vector.
    /// </summary>
    public class FH2EventData : System.EventArgs
    {
        public int argInt1;
        public int argInt2;
        public int argInt3;
        public string argStr1;
        public string argStr2;
        public string argStr3;
        public GameObject argGameObj1 = null;
        public GameObject argGameObj2 = null;
        public GameObject argGameObj3 = null;
        public long argLong1 = 0L;
        public long argLong2 = 0L;
        public long argLong3 = 0L;
        public float argFloat1 = 0f;
        public float argFloat2 = 0f;
        public float argFloat3 = 0f;
        public long[] argLongs = null;
        public Vector3 argVector1 = new Vector3();
        public Vector3 argVector2 = new Vector3();
        public bool argBool1 = false;
    }

    /// <summary>
    /// A value type, so assigning or passing it copies every field. The string field is copied as a
    /// reference.
    /// </summary>
    public struct CardData
    {
        public int nMainLevel;
        public int nVipLevel;
        public int nCondition; /* 用來跟設定中的條件比較；若符合則可用該卡 */
        public int nReloadTime;
        public int nDuration;  /* 持續時間（若為技能卡） */
        public int nType;      /* 1:技能， 2:魚塘 3:鯊魚 4:炸彈 5:珍珠 */
        public int nRank;
        public int nArgs2;
        public int nOrder;      //好像是客戶端的ID(字串)
        public String sIconName;
        public int nCardName;
        public int nExposition;

        /// <summary>
        /// The parameter order differs from the field order: Order comes first here but is declared
        /// last among the int fields above. Passing values by position in field order would store
        /// each value in the wrong field.
        /// </summary>
        public CardData(int Order, int MainLevel, int VipLevel, int Condition, int ReloadTime, int Duration, int Type, int Rank, int Args2, String IconName, int CardName, int Exposition)
        {
            nOrder = Order;
            nMainLevel = MainLevel;
            nVipLevel = VipLevel;
            nCondition = Condition;
            nReloadTime = ReloadTime;
            nDuration = Duration;
            nType = Type;
            nRank = Rank;
            nArgs2 = Args2;
            sIconName = IconName;
            nCardName = CardName;
            nExposition = Exposition;
        }
    }

    /// <summary>
    /// Despite its name this is a class, so copies share one instance. It holds one spawn record
    /// for a fish and exposes every field through a getter, with no setters.
    /// </summary>
    public class MapDataStruct
    {
        /// <summary>
        /// (越小表示前端物件被創建得越早)
        /// </summary>
        private int _id;
        /// <summary>
        ///(跘@客戶端的Token)
        /// </summary>
        private long _token;
        /// <summary>
        /// fish group ID
        /// </summary>
        private int _formation;

        /// <summary>
        /// The header token and path count are stored as given. The path count is kept separately
        /// from the path array, and nothing compares it with that array's length.
        /// </summary>
        private long _headerToken;
        private int _pathCount;
        /// <summary>
        ///魚路線
        /// </summary>
        private int[] _path;
        /// <summary>
        /// 最大逃逸速度;删掉根据2012.7.26会议[修改版]_V2.23
        /// </summary>
        private int _Speed;

        /// <summary>
        /// The debut time, lifetime and layer are passed through unchanged. How they are turned
        /// into time or depth is left to the code that reads them.
        /// </summary>
        private long _debutTime;//delay time;
        private int _liveSec;
        private int _layer;
        private int _flag;

        //魚身死亡設定,合約 _id 1001~2000
        private int _ntotalFreezeData = 0;//冰冻数量
        private FreezeData[] _freezedatas = null;//Freeze timerunori
        
        /// <summary>
        /// The path array and the freeze array are kept by reference, not copied, so later changes
        /// to the caller's arrays show through GetPathID and GetFreezeDatas. The freeze count is
        /// stored as given and is not derived from the array's length.
        /// </summary>
        public MapDataStruct(int id, long token, int formation, long headertoken, int pathCount, int[] path, int Speed, long debutTime, int liveSec, int layer, int flag, int ntotalFreezeData, FreezeData[] freezedatas)
        {
            this._id = id;
            this._token = token;
            this._formation = formation;
            this._headerToken = headertoken;
            this._pathCount = pathCount;
            this._path = path;
            this._Speed = Speed;
            this._debutTime = debutTime;
            this._liveSec = liveSec;
            this._layer = layer;
            this._flag = flag;
            this._ntotalFreezeData = ntotalFreezeData;
            this._freezedatas = new FreezeData[this._ntotalFreezeData];
            this._freezedatas = freezedatas;
        }
        public int GetID()
        {
            return this._id;
        }

        public long GetToken()
        {
            return this._token;
        }

        public int GetFormation()
        {
            return this._formation;
        }
        public long GetHeaderToken()
        {
            return this._headerToken;
        }
        /// <summary>
        /// The int field is widened to long on return, so callers must treat the count as a long.
        /// </summary>
        public long GetPathCount()
        {
            return this._pathCount;
        }
        public int[] GetPathID()
        {
            return this._path;
        }
        /// <summary>
        /// 取得魚遊走的類型(Z軸)
        /// </summary>
        public int GetSpeedType()
        {
            return this._Speed;
        }
        public long GetDebutTime()
        {
            return this._debutTime;
        }
        public int GetLiveSec()
        {
            return this._liveSec;
        }
        public int GetLayer()
        {
            return this._layer;
        }
        public int GetFlag()
        {
            return this._flag;
        }
        /// <summary>
        /// 获得冰冻数量
        /// </summary>
        public int GetTotalFreezeData()
        {
            return this._ntotalFreezeData;
        }
        /// <summary>
        /// 获得冰冻相关
        /// </summary>
        public FreezeData[] GetFreezeDatas()
        {
            return this._freezedatas;
        }
        /// <summary>
        /// The fish type is not stored. Each call converts _id through the cs_xml_data singleton,
        /// so the answer tracks the singleton's current data and pays for a lookup every time.
        /// </summary>
        public int GetFishType()
        {
            return cs_xml_data.getInstance.CovertFH2FishIDToType(this._id);
        }
    }

    /// <summary>
    /// 打魚事件參數(開火)
    /// </summary>
    public class ShootData : System.EventArgs
    {
        private int _seatID;
        private int _bet;
        private int _rotate;
        private int _count;
        private long _token;

        /// <summary>
        /// The seat is stored as received. The getter below adjusts it, so pass the raw value here.
        /// </summary>
        public ShootData(int seatID, int bet, int rotate, int count, long token)
        {
            this._seatID = seatID;
            this._bet = bet;
            this._rotate = rotate;
            this._count = count;
            this._token = token;
        }

        /// <summary>
        /// A stored seat of 1 comes back as 0 and a stored 4 comes back as 3, which fits the
        /// four-entry FH2Def position tables. A stored 0 would come back as −1.
        /// </summary>
        public int GetSeatID()
        {
            return this._seatID - 1;//防止Fish2MainScene中TouchType重複+1
        }

        public int GetBet()
        {
            return this._bet;
        }

        public int GetRotate()
        {
            return this._rotate;
        }

        public int GetCount()
        {
            return this._count;
        }

        public long GetToken()
        {
            return this._token;
        }
    }

    /// <summary>
    /// 打魚事件參數(關卡轉換)
    /// </summary>
    public class SceneData : System.EventArgs
    {
        private int _sceneID;
        private int _status;
        private long _createTime;

        public SceneData(int sceneID, int status, long createTime)
        {
            this._sceneID = sceneID;
            this._status = status;
            this._createTime = createTime;
        }

        public int GetSceneID()
        {
            return this._sceneID;
        }

        public int GetStatus()
        {
            return this._status;
        }

        public long GetCreateTime()
        {
            return this._createTime;
        }
    }

    /// <summary>
    /// 打魚事件參數(死亡)
    /// </summary>
    public class KillFishData : System.EventArgs
    {
        private long _token;
        private int _seatID;
        private int _winType;
        private int _dropFlag;
        private long _money;
        private int _weapon;
        private int _pearl;
        private int _treasure;
        private int _ntotalTreasureData;
        private FH2TreasureData[] _treasuredatas;

        /// <summary>
        /// 現金輪盤相關參數
        /// </summary>
        private long _Wheel_money;
        private int _wOdds;
        private int _cCompLen;
        private int[] _WheelRewardDatas;

        /// <summary>
        /// Flattens a FishDropItem into this event's fields. dropItem must not be null, because its
        /// getters are called at once. The money, weapon, pearl, treasure and wheel values are
        /// copied on every call.
        /// </summary>
        public KillFishData(long token, int seatID, int winType, int dropFlag, FishDropItem dropItem)
        {
            this._token = token;
            this._seatID = seatID;
            this._winType = winType;
            this._dropFlag = dropFlag;
            this._money = dropItem.GetMoney();
            this._weapon = dropItem.GetWeapon();
            this._pearl = dropItem.GetPearl();
            this._treasure = dropItem.GetTreasure();
            // The treasure array and its count are set only when the drop item has one. Otherwise
            // the count stays 0 and the array stays null, so readers should check
            // GetTotalTreasureData before indexing.
            if (dropItem.GetTreasureDatas() != null)
            {
                this._ntotalTreasureData = dropItem.GetTreasureDatas().Length;
                this._treasuredatas = dropItem.GetTreasureDatas();
            }//end of 2nd if

            // 現金輪盤部分
            this._Wheel_money = dropItem.GeWheelMoney();
            this._wOdds = dropItem.GetWheelOdds();
            this._cCompLen = dropItem.GetWheelCompLen();
            this._WheelRewardDatas = dropItem.GetWheelRewardDatas();
        }

        /// <summary>
        /// 客戶端的Token
        /// </summary>
        public long GetToken()
        {
            return this._token;
        }

        /// <summary>
        /// This applies the same one-based to zero-based shift as ShootData.GetSeatID.
        /// </summary>
        public int GetSeatID()
        {
            return this._seatID - 1;//防止Fish2MainScene中TouchType重複+1
        }
        public int GetWinType()
        {
            return this._winType;
        }
        public int GetDropFlag()
        {
            return this._dropFlag;
        }
        public long GetMoney()
        {
            return this._money;
        }
        public int GetWeaponID()
        {
            return this._weapon;
        }
        public int GetPearl()
        {
            return this._pearl;
        }
        public int GetTreasure()
        {
            return this._treasure;
        }
        public int GetTotalTreasureData()
        {
            return this._ntotalTreasureData;
        }
        public FH2TreasureData[] GetTreasureDatas()
        {
            return this._treasuredatas;
        }

        /// <summary>
        /// 現金輪盤Get func
        /// </summary>
        public long GetWheelMoney()
        {
            return this._Wheel_money;
        }
        public int GetWheelOdds()
        {
            return this._wOdds;
        }
        public int GetWheelCompLen()
        {
            return this._cCompLen;
        }
        public int[] GetWheelRewardDatas()
        {
            return this._WheelRewardDatas;
        }
    }

    /// <summary>
    /// 打魚事件參數(卡片通知通知)
    /// </summary>
    public class CardNotifyData : System.EventArgs
    {
        private int _seatID;
        private int _cardType;
        private long[] _datas;

        /// <summary>
        /// The seat is stored raw and shifted down by one in GetSeatID. The token array is kept by
        /// reference, and GetDatas returns that same array.
        /// </summary>
        public CardNotifyData(int seatID, int cardType, long[] datas)
        {
            this._seatID = seatID;
            this._cardType = cardType;
            this._datas = datas;
        }

        /// <summary>
        /// 誰使用
        /// </summary>
        public int GetSeatID()
        {
            return this._seatID - 1;
        }

        /// <summary>
        /// 網頁 NotifyCard.aspx 中的 TokenType
        /// </summary>
        public int GetCardType()
        {
            return this._cardType;
        }

        /// <summary>
        /// AoeTokens
        /// </summary>
        public long[] GetDatas()
        {
            return this._datas;
        }
    }

    /// <summary>
    /// 打魚事件參數(廣播有玩家獲得珍珠)
    /// </summary>
    public class NotifySeatData : System.EventArgs
    {
        private uint _netID;
        private int _seatID;
        private int _pearl;

        /// <summary>
        /// The net id given here is what GetCardType returns, so that getter yields the network id
        /// and not a card type.
        /// </summary>
        public NotifySeatData(uint netID, int seatID, int nPearl)
        {
            this._netID = netID;
            this._seatID = seatID;
            this._pearl = nPearl;
        }

        /// <summary>
        /// NetID
        /// </summary>
        public uint GetCardType()
        {
            return this._netID;
        }

        /// <summary>
        /// 那一個位置的玩家
        /// </summary>
        public int GetSeatID()
        {
            return this._seatID - 1;
        }

        /// <summary>
        /// 多少珍珠
        /// </summary>
        public int GetPearl()
        {
            return this._pearl;
        }
    }

    /// <summary>
    /// 打魚事件參數(紅點)
    /// </summary>
    public class NotifyRedDotData : System.EventArgs
    {
        private uint _RedDotSwitch;

        /// <summary>
        /// The switch value is stored and returned unchanged as a uint. Any bit or flag meaning is
        /// applied by whoever reads it.
        /// </summary>
        public NotifyRedDotData(uint RedDotSwitch)
        {
            this._RedDotSwitch = RedDotSwitch;
        }

        public uint GetRedDotSwitch()
        {
            return this._RedDotSwitch;
        }
    }

    /// <summary>
    /// 打魚事件參數(射到魚)
    /// </summary>
    public class HitFishData : System.EventArgs
    {
        private GameObject _bullet;
        private FH2Bullet _bulletScript;
        private long _bulletID;

        /// <summary>
        /// The FH2Bullet component is fetched once here and cached. If the bullet has no such
        /// component, Unity's GetComponent returns null and GetBulletScript returns null too. A
        /// null bullet throws at this line.
        /// </summary>
        public HitFishData(GameObject bullet, long bulletID)
        {
            this._bullet = bullet;
            this._bulletScript = bullet.GetComponent<FH2Bullet>();
            this._bulletID = bulletID;
        }

        public GameObject GetBullet()
        {
            return this._bullet;
        }

        public FH2Bullet GetBulletScript()
        {
            return this._bulletScript;
        }

        public long GetBulletID()
        {
            return this._bulletID;
        }
    }

    /// <summary>
    /// 打魚事件參數(魚要回收了)
    /// </summary>
    public class FishRecycleData : System.EventArgs
    {
        private GameObject _fish;
        private FH2FishBehavior _fishScript;

        /// <summary>
        /// Both references are stored as passed. Unlike HitFishData, the script is not looked up
        /// from the GameObject, so the caller decides that the two belong together.
        /// </summary>
        public FishRecycleData(GameObject fish, FH2FishBehavior fishScript)
        {
            this._fish = fish;
            this._fishScript = fishScript;
        }

        public GameObject GetFish()
        {
            return this._fish;
        }

        public FH2FishBehavior GetFishScript()
        {
            return this._fishScript;
        }
    }

    /// <summary>
    /// 打漁事件參數(使用武器)
    /// </summary>
    public class WeaponData : System.EventArgs
    {
        private int _seatID;
        private int _weaponID;
        private int _bet;

        /// <summary>
        /// The weapon id and bet are stored as received. The seat is shifted down by one on read.
        /// </summary>
        public WeaponData(int seatID, int weaponID, int bet)
        {
            this._seatID = seatID;
            this._weaponID = weaponID;
            this._bet = bet;
        }

        public int GetSeatID()
        {
            return this._seatID - 1;
        }

        public int GetWeaponID()
        {
            return this._weaponID;
        }

        public int GetBet()
        {
            return this._bet;
        }
    }

    /// <summary>
    /// 打漁事件參數(範圍武器射擊)
    /// </summary>
    public class RangeShootData : System.EventArgs
    {
        private int _seatID;
        private int _weaponID;
        private int _rotate;
        private long[] _fishDatas;
        private int _directionType;

        public int _pointX;
        public int _pointY;

        /// <summary>
        /// The direction type, rotation and point are not set here and stay 0. Exactly one of
        /// SetDirection or SetPoint is expected afterwards, and GetDirectionType tells readers
        /// which of GetRotate or GetPoint holds the answer.
        /// </summary>
        public RangeShootData(int seatID, int weaponID, long[] fishDatas)
        {
            this._seatID = seatID;
            this._weaponID = weaponID;
            this._fishDatas = fishDatas;
        }

        public int GetSeatID()
        {
            return this._seatID - 1;
        }

        public int GetWeaponID()
        {
            return this._weaponID;
        }

        public int GetRotate()
        {
            return this._rotate;
        }

        public long[] GetFishDatas()
        {
            return this._fishDatas;
        }

        public int GetDirectionType()
        {
            return this._directionType;
        }

        /// <summary>
        /// Sets the mode to direction and records the rotation. It leaves any earlier point values
        /// in place, so the mode value is what tells the two cases apart.
        /// </summary>
        public void SetDirection(int rotate)
        {
            this._directionType = FH2Def.SHOOT_TYPE_DIRECTION;
            this._rotate = rotate;
        }

        /// <summary>
        /// Sets the mode to point and records the coordinates. A rotation set earlier is kept but
        /// no longer applies.
        /// </summary>
        public void SetPoint(int pointX, int pointY)
        {
            this._directionType = FH2Def.SHOOT_TYPE_POINT;
            this._pointX = pointX;
            this._pointY = pointY;
        }

        /// <summary>
        /// Builds a vector from the integer point with z fixed at 0. For example, a point of (120,
        /// −45) becomes (120.0, −45.0, 0).
        /// </summary>
        public Vector3 GetPoint()
        {
            return new Vector3(this._pointX, this._pointY, 0);
        }
    }

    /// <summary>
    /// 冰凍卡片相關
    /// </summary>
    public class CardFreezeData : System.EventArgs
    {
        private long _dlFreezeTime;
        private int _nFreezeSec;
        private int _nSpeedValue;
        private long[] _datas;

        /// <summary>
        /// The parameter order is time, seconds, speed, tokens, while the body assigns the token
        /// array before the speed value. That order has no effect on the result.
        /// </summary>
        public CardFreezeData(long dlFrozenTime, int nFrozenSec, int nSpeedValue, long[] datas)
        {
            this._dlFreezeTime = dlFrozenTime;
            this._nFreezeSec = nFrozenSec;
            this._datas = datas;
            this._nSpeedValue = nSpeedValue;
        }

        /// <summary>
        /// 冰凍時間
        /// </summary>
        public long GetFreezeTime()
        {
            return this._dlFreezeTime;
        }

        /// <summary>
        /// 冰凍SEC
        /// </summary>
        public int GetFreezeSec()
        {
            return this._nFreezeSec;
        }

        /// <summary>
        /// 速度值
        /// </summary>
        public int GetSpeedValue()
        {
            return this._nSpeedValue;
        }

        /// <summary>
        /// AoeTokens 冰凍所影響的魚
        /// </summary>
        public long[] GetDatas()
        {
            return this._datas;
        }
    }
    /// <summary>
    /// 玩家拥有的卡片列表
    /// </summary>
    public class PlayerCardList : System.EventArgs
    {
        /// <summary>
        /// 此种类卡片Xml中的ID
        /// </summary>
        private int _nXmlID;

        /// <summary>
        /// 玩家拥有量
        /// </summary>
        private uint _nCount;

        /// <summary>
        /// CD冷却时间
        /// </summary>
        private int _nRemainCd;

        /// <summary>
        /// 碎片拥有量
        /// </summary>
        private int _nChipMergeNeed;

        /// <summary>
        /// 现在选择中的下注额度
        /// </summary>
        private int _nWeaponBet;

        /// <summary>
        /// 在客户端卡片背景里的顺序编号！重要！一定要跟客户端的编号配合！
        /// </summary>
        private int _nOrderNum;

        /// <summary>
        /// All six values are stored as received, with the count as an unsigned int. Per the
        /// order-number note above, the order value must line up with the client's card slot
        /// numbering.
        /// </summary>
        public PlayerCardList(int XmlID, uint Count, int RemainCd, int ChipMergeNeed, int WeaponBet, int OrderNum)
        {
            this._nXmlID = XmlID;
            this._nCount = Count;
            this._nRemainCd = RemainCd;
            this._nChipMergeNeed = ChipMergeNeed;
            this._nWeaponBet = WeaponBet;
            this._nOrderNum = OrderNum;
        }

        public int GetXmlID()
        {
            return this._nXmlID;
        }

        public uint GetCount()
        {
            return this._nCount;
        }

        public int GetRemainCd()
        {
            return this._nRemainCd;
        }

        public int GetChipMergeNeed()
        {
            return this._nChipMergeNeed;
        }

        public int GetWeaponBet()
        {
            return this._nWeaponBet;
        }

        public int GetOrderNum()
        {
            return this._nOrderNum;
        }
    }

    /// <summary>
    /// 碎片合成卡片相关
    /// </summary>
    public class ChiipMergeData : System.EventArgs
    {
        /// <summary>
        /// FH2道具的种类
        /// </summary>
        private int _nFH2ItemType;

        private int _nItemID;
        private int _nQty;

        /// <summary>
        /// The meaning of the item id and quantity depends on the item type, as the getter notes
        /// describe. Nothing here checks them against each other.
        /// </summary>
        public ChiipMergeData(int FH2ItemType, int ItemID, int Qty)
        {
            this._nFH2ItemType = FH2ItemType;
            this._nItemID = ItemID;
            this._nQty = Qty;
        }

        /// <summary>
        /// FH2道具的种类
        /// </summary>
        public int GetFH2ItemType()
        {
            return _nFH2ItemType;
        }

        /// <summary>
        /// 如果合成的是卡片，代表卡片的类别
        /// </summary>
        public int GetItemID()
        {
            return _nItemID;
        }

        /// <summary>
        /// 如果合成的是卡片，代表卡片有（Qty）张。
        /// 如果合成的是货币，代表获得（Qty）的货币类型增加。
        /// </summary>
        public int GetQty()
        {
            return _nQty;
        }
    }

    /// <summary>
    /// 冰冻结构体
    /// </summary>
    public struct FreezeData
    {
        /// <summary>
        /// 启始时间
        /// </summary>
        public long fStartTime;

        /// <summary>
        /// 冰冻持续时间
        /// </summary>
        public int nSec;

        /// <summary>
        /// 速度降低参数
        /// </summary>
        public int nSlowValue;

        /// <summary>
        /// A value type copied on assignment. MapDataStruct keeps an array of these, one entry per
        /// freeze that affects the fish.
        /// </summary>
        public FreezeData(long StartTime, int Sec, int SlowValue)
        {
            this.fStartTime = StartTime;
            this.nSec = Sec;
            this.nSlowValue = SlowValue;
        }
    }

    /// <summary>
    /// 彩金效果相关
    /// </summary>
    public struct FH2TreasureData
    {
        /// <summary>
        /// Public fields on a value type. The three values are just the type, an argument and an
        /// amount, with no checks.
        /// </summary>
        public int cType;
        public int wArgs1;
        public long dlCount;

        /// <summary>
        /// 结构体
        /// </summary>
        /// <param name="Type">彩金种类</param>
        /// <param name="Args1">arg1</param>
        /// <param name="Count">额度</param>
        public FH2TreasureData(int Type, int Args1, long Count)
        {
            this.cType = Type;
            this.wArgs1 = Args1;
            this.dlCount = Count;
        }
    }

    /// <summary>
    /// 扭蛋相关结构体
    /// </summary>
    public struct FH2GachaRewardData
    {
        public int cRare;    /* 0:普通 1:稀有 2:超稀有 3:极稀 4:限量 5:最稀有  */
        public int cType;    /* 0:魚塘 1:鯊魚 2:炸弹 3:鑽頭 4:阿瑪神錘 5:火球 6:雷射 7:鎖肉 8:冰凍 9:召喚 10:加速 11:珍珠 12:金幣 13:高速 14:中速 15:低速 16:鎖武器 17:冰凍武器 18:召喚武器 19:加速武器 20:珍珠武器 21:金幣武器 22:高速武器 23:中速武器 24:低速武器  */
        public int wArgs1;     /* 炮台等級   */
        public long dlCount;     /* 炮台数量或者珍珠数量,金币数量   */
        /// <summary>
        /// The rarity is passed last but assigned first. Positional callers must follow the
        /// parameter order, not the field order.
        /// </summary>
        public FH2GachaRewardData(int Type, int Args1, long Count,int Rare)
        {
            this.cRare = Rare;
            this.cType = Type;
            this.wArgs1 = Args1;
            this.dlCount = Count;
        }
    }

    /// <summary>
    /// 现金轮盘相关
    /// </summary>
    public struct FH2WheelData
    {
        /// <summary>
        /// This has the same three-field shape as FH2TreasureData. KillFishData keeps its wheel
        /// rewards as a plain int array and does not use this struct.
        /// </summary>
        public int cType;
        public int wArgs1;
        public long dlCount;

        /// <summary>
        /// 结构体
        /// </summary>
        /// <param name="Type">类别</param>
        /// <param name="Args1">arg1</param>
        /// <param name="Count">额度</param>
        public FH2WheelData(int Type, int Args1, long Count)
        {
            this.cType = Type;
            this.wArgs1 = Args1;
            this.dlCount = Count;
        }
    }

    /// <summary>
    /// 滿場消除魚事件參數(死亡)
    /// </summary>
    public class KillFishsData : System.EventArgs
    {
        private long _totalWin;
        private int _seatID;
        private int _weaponID;
        private int _winType;

        /// <summary>
        /// One combined event for a field-wide clear: the total win is a single long covering every
        /// fish in it, and the seat is shifted down by one on read.
        /// </summary>
        public KillFishsData(long totalWin, int seatID, int weaponID, int winType)
        {
            this._totalWin = totalWin;
            this._seatID = seatID;
            this._weaponID = weaponID;
            this._winType = winType;
        }

        public long GetTotalWin()
        {
            return this._totalWin;
        }

        public int GetSeatID()
        {
            return this._seatID - 1;
        }

        public int GetWeaponID()
        {
            return this._weaponID;
        }

        public int GetWinType()
        {
            return this._winType;
        }
    }

    /// <summary>
    /// 滿場炸彈，魚死亡後，
    /// </summary>
    public class FishDeadData : System.EventArgs
    {
        private KillFishData _killFishData;
        private Vector3 _deadFishPos;
        private int _fishID;

        /// <summary>
        /// Wraps an existing KillFishData by reference, together with the position where the fish
        /// died and the fish id that the two getters below look up.
        /// </summary>
        public FishDeadData(KillFishData killFishData, Vector3 deadFishPos, int fishID)
        {
            this._killFishData = killFishData;
            this._deadFishPos = deadFishPos;
            this._fishID = fishID;
        }

        public KillFishData GetKillFishData()
        {
            return this._killFishData;
        }

        public Vector3 GetDeadFishPos()
        {
            return this._deadFishPos;
        }

        /// <summary>
        /// When cs_xml_data has no entry for the fish id, this returns 2 instead of failing. The
        /// lookup runs a second time to read the coin type when the entry exists.
        /// </summary>
        public int GetFishCoinType()
        {
            if (cs_xml_data.getInstance.GetFH2FishData(this._fishID) == null)
                return 2;
            return cs_xml_data.getInstance.GetFH2FishData(this._fishID).GetCoinType(); ;
        }

        /// <summary>
        /// The missing-data check runs first, so ids 25, 26 and 27 return 5 only when their table
        /// entry exists. A fish id with no entry returns 0, whatever its value. Any other known id
        /// returns the table's preview boss value.
        /// </summary>
        public int GetFishBossID()
        {
            if (cs_xml_data.getInstance.GetFH2FishData(this._fishID) == null)
                return 0;

            if (this._fishID == 25 || this._fishID == 26 || this._fishID == 27)
                return 5;
            return cs_xml_data.getInstance.GetFH2FishData(this._fishID).GetPreviewBoss();
        }
    }

    /// <summary>
    /// 转换炮座的StagePUT,
    /// </summary>
    public class ChangeBetData : System.EventArgs
    {
        private int _bet;
        private int _interval;

        /// <summary>
        /// The bet and interval are stored and returned without any range check.
        /// </summary>
        public ChangeBetData(int bet, int interval)
        {
            this._bet = bet;
            this._interval = interval;
        }

        public int GetBet()
        {
            return this._bet;
        }

        public int GetInterval()
        {
            return this._interval;
        }
    }

    /// <summary>
    /// 多个魚同时killed
    /// </summary>
    public class EraseFishData : System.EventArgs
    {
        private long[] _dlToken;

        /// <summary>
        /// The token array is kept by reference, so the receiver sees the same array the sender
        /// built. A null array is stored as null.
        /// </summary>
        public EraseFishData(long[] dlToken)
        {
            this._dlToken = dlToken;
        }

        public long[] GetTokens()
        {
            return this._dlToken;
        }
    }

    /// <summary>
    /// 外觀炮台駕狀態紀錄的class
    /// </summary>
    public class FortSkinData
    {
        private int _id;
        private bool _bAvailable;
        private int _currency;
        private int _payItemID;
        private int _expirySec;

        /// <summary>
        /// A plain record for one fort skin. It is not an EventArgs, unlike its neighbours, and it
        /// is only ever filled through this constructor.
        /// </summary>
        public FortSkinData(int id, bool bAvailable, int currency, int payItemID, int expirySec)
        {
            this._id = id;
            this._bAvailable = bAvailable;
            this._currency = currency;
            this._payItemID = payItemID;
            this._expirySec = expirySec;
        }

        public int GetID() { return this._id; }
        public bool GetAvailable() { return this._bAvailable; }
        public int GetCurrency() { return this._currency; }
        public int GetPayItemID() { return this._payItemID; }
        public int GetExpirySec() { return this._expirySec; }
    }

    /// <summary>
    /// 裝備炮台外觀while打到虎斑魚
    /// </summary>
    public class FortEquipData : System.EventArgs
    {
        private int _seatID;
        private int _fortID;

        /// <summary>
        /// The seat is stored raw and shifted down by one on read. The fort id is returned as
        /// given.
        /// </summary>
        public FortEquipData(int seatID, int fortID)
        {
            this._seatID = seatID;
            this._fortID = fortID;
        }


        public int GetSeatID() { return this._seatID - 1; }
        public int GetFortID() { return this._fortID; }
    }

    /// <summary>
    /// for gacha case list
    /// </summary>
    public class GachaList : System.EventArgs
    {
        private uint _dwPearl;
        private GachaData[] _GachaDatas;

        /// <summary>
        /// The pearl balance and the machine list travel together. The array is kept by reference,
        /// and GetGachaDatas returns that same array.
        /// </summary>
        public GachaList(uint dwPearl, GachaData[] GachaDatas)
        {
            this._dwPearl = dwPearl;
            this._GachaDatas = GachaDatas;
        }

        public uint GetPearl()
        {
            return this._dwPearl;
        }

        public GachaData[] GetGachaDatas()
        {
            return this._GachaDatas;
        }
    }

    /// <summary>
    /// 目前扭蛋機開放玩法的資料
    /// </summary>
    public class GachaData
    {
        /// <summary>
        /// 第幾台gachacase
        /// </summary>
        private int _nGachaId;

        /// <summary>
        /// 用來買的道具：1为钻石;2为白银（折半）。
        /// </summary>
        private int _nCurrency;

        /// <summary>
        /// 买一抽的价钱
        /// </summary>
        private uint _dwDrawOne;

        /// <summary>
        /// 买十抽的价钱
        /// </summary>
        private uint _dwDrawTen;

        /// <summary>
        /// 抽到该道具ID的几率无限组ID
        /// </summary>
        private int _nProbItemId;

        /// <summary>
        /// 扭蛋扭出来的炮台皮肤ID
        /// </summary>
        private int _nGachaSkin;

        /// <summary>
        /// Six values are stored as given. The draw prices are unsigned, so a negative value cannot
        /// be stored, and nothing checks that the ten-draw price relates to the one-draw price.
        /// </summary>
        public GachaData(int nGachaId, int nCurrency, uint dwDrawOne, uint dwDrawTen, int nProbItemId, int nGachaSkin)
        {
            this._nGachaId = nGachaId;
            this._nCurrency = nCurrency;
            this._dwDrawOne = dwDrawOne;
            this._dwDrawTen = dwDrawTen;
            this._nProbItemId = nProbItemId;
            this._nGachaSkin = nGachaSkin;
        }

        /// <summary>
        /// 第幾台gachacase
        /// </summary>
        public int GetGachaId()
        {
            return this._nGachaId;
        }

        /// <summary>
        /// 用來買的道具：1为钻石;2为白银（折半）。
        /// </summary>
        public int GetCurrency()
        {
            return this._nCurrency;
        }

        /// <summary>
        /// 買一抽的價錢
        /// </summary>
        public uint GetDrawOne()
        {
            return this._dwDrawOne;
        }

        /// <summary>
        /// 買十抽的價錢
        /// </summary>
        public uint GetDrawTen()
        {
            return this._dwDrawTen;
        }

        /// <summary>
        /// 抽到該道具ID的幾率無限組ID
        /// </summary>
        public int GetProbItemId()
        {
            return this._nProbItemId;
        }
        /// <summary>
        /// 裝備炮台外觀ID
        /// </summary>
        public int GetGachaSkin()
        {
            return this._nGachaSkin;
        }
    }

    /// <summary>
    /// 因為是外觀外化，所以把扭蛋機內部用最單純的結構體傳過來，
    /// 留到裡面用有意義方式把它記下來！
    /// </summary>
   
    public struct GachaDataSingle
    {
        public int nType;           /* 0:魚塘 1:鯊魚 2:炸弹 3:鑽頭 4:阿瑪神錘 5:火球 6:雷射 7:鎖肉 8:冰凍 9:召喚 10:加速 11:珍珠 12:金幣 13:高速 14:中速 15:低速 16:鎖武器 17:冰凍武器 18:召喚武器 19:加速武器 20:珍珠武器 21:金幣武器 22:高速武器 23:中速武器 24:低速武器  */
        public int nItem;
        public int nQty;            /* !0:Item->QTY1 或者 Item->QTY2 的數量。 -1:QTY1  -2:QTY2 -3:QTY3 -4:QTY4 -5:QTY5 */
        public int nRare;           /* 0:普通 1:稀有 2:超稀有 3:最稀有。 4:限量。 5:最最稀有。 */
        public int nStringList;

        /// <summary>
        /// Like the other structs here, every field is public and copied on assignment. The
        /// quantity field uses negative values as special codes, per its field note, so it cannot
        /// be added up directly as a count.
        /// </summary>
        public GachaDataSingle(int Type, int Item, int Qty, int Rare,int StringList)
        {
            this.nType = Type;
            this.nItem = Item;
            this.nQty = Qty;
            this.nRare = Rare;
            this.nStringList = StringList;
        }
    }

    public class GachaReward : System.EventArgs
    {
        private FH2GachaRewardData[] _GachaRewards;

        /// <summary>
        /// Holds the reward array by reference with no copy or null check. An empty or null array
        /// passes straight through to the reader.
        /// </summary>
        public GachaReward(FH2GachaRewardData[] GachaRewards)
        {
            this._GachaRewards = GachaRewards;
        }

        public FH2GachaRewardData[] GetGachaRewards() {
            return this._GachaRewards;
        }
    }
    public class KeepKillFishData : System.EventArgs
    {
        private int _seatID;
        private long _money;

        public KeepKillFishData(int seatID, long money)
        {
            this._seatID = seatID;
            this._money = money;

        }
        /// <summary>
        /// Unlike the other seat getters in this namespace, this one returns the stored seat
        /// unchanged. Whatever the constructor received comes back as is.
        /// </summary>
        public int GetSeatID()
        {
            return this._seatID;
        }

        public long GetMoney()
        {
            return this._money;
        }

    }

}
