/*
 * Holds static state shared by the whole game: the local seat index, a seat-to-player map, the
 * bornFishQue and rcFishQue queues, bullet counters, and dictionaries of card, gacha and
 * tournament data. Every member is static, so all callers read and write one copy. Clear resets
 * only the ready and fire flags, bulletCount, the two fish queues and the first-in flags. It
 * leaves player data, bulletIndex and the dictionaries as they are.
 */
using UnityEngine;
using System.Collections.Generic;

public class FH2Data
{
    // Seats of a table (0-3; 2 and 3 at the top) and the scene kinds.
    public const int seat_max_number = 4;
    public const int totalSeat = seat_max_number;
    public enum seatID
    {
        /// <summary>
        /// Both members equal 4, one past the highest seat index.
        /// </summary>
        SEATEND = seat_max_number,
        MANG_SELF = seat_max_number,
    }
    public enum SceneType
    {
        TRENCH = 99,
    }

    public static float ScreenWidth = 16;
    public static float ScreenHeight = 8;
    public static bool bGameReady = false;

    public static bool bFisrtInComplete = false;
    public static bool bFisrtInCompleteMenu = false;
    public static FH2LobbySetting[] lobbySetting = null;
    public static int[] betHallGroup = null;
    public static int[] betIDGroup = null;

    public static Queue<FH2EventStruct.MapDataStruct> bornFishQue = new Queue<FH2EventStruct.MapDataStruct>();
    public static Queue<long> rcFishQue = new Queue<long>();

    public static GameObject upBoard = null;

    /// <summary>
    /// Stays -1 until SetSeatID runs.
    /// </summary>
    private static int _seatID = -1;
    public static int GetSeatID()
    {
        return _seatID;
    }

    public static void SetSeatID(int seatID)
    {
        // Stored one lower than given: SetSeatID(1) yields 0, which matches the 0-3 seat range.
        _seatID = seatID - 1;
    }

    public static cs_player_data GetPlayerDataFromSeatID(int seatID)
    {
        if (playerDataFromSeatID.ContainsKey(seatID))
        {
            return playerDataFromSeatID[seatID];
        }

        // An empty seat returns null instead of throwing.
        return null;
    }

    public static void SetPlayerDataFromSeatID(int seatID, cs_player_data data)
    {
        // Removing first lets Add replace an existing entry instead of throwing on a duplicate
        // key.
        if (playerDataFromSeatID.ContainsKey(seatID))
        {
            playerDataFromSeatID.Remove(seatID);
        }

        playerDataFromSeatID.Add(seatID, data);
    }

    public static void ReomvePlayerDataFromSeatID(int seatID)
    {
        if (playerDataFromSeatID.ContainsKey(seatID))
        {
            playerDataFromSeatID.Remove(seatID);
        }
    }

    public static int GetSeatIDFromNetID(uint netID)
    {
        cs_player_data data = cs_main.getInstance.getFH2Services.GetPlayDataFromNetID(netID);

        // The cast to object compares references, so only the exact instance returned by the
        // service matches; the method returns -1 when no seat holds it.
        if (playerDataFromSeatID.ContainsValue(data))
        {
            foreach (KeyValuePair<int, cs_player_data> spData in playerDataFromSeatID)
            {
                if ((object)spData.Value == (object)data) return spData.Key;
            }
        }

        return -1;
    }

    public static void ClearPlayerData()
    {
        if (playerDataFromSeatID != null)
        {
            playerDataFromSeatID.Clear();
        }
    }

    public static void Clear()
    {
        // bulletIndex is not reset here, so bullet IDs keep rising from one round to the next.
        bulletCount          = 0;
        fortFireState        = true;
        bGameReady           = false;

        rcFishQue.Clear();
        bornFishQue.Clear();

        bFisrtInComplete     = false;
        bFisrtInCompleteMenu = false;
    }

    /// <summary>
    /// FH2Bullet passes this with each homing target position it converts.
    /// </summary>
    public static int fixPosZ = 0;
    public static bool fortFireState    = true;

    public static long serverTimeStamp  = 0;
    public static float clientTimer     = 0;

    public static Queue<long> bulletQueue = new Queue<long>();
    public static int bulletCount         = 0;
    public static int bulletIndex         = 0;

    public static bool bUseWeapon       = false;

    public static int playerBet       = 100;

    public static int initSceneID       = 0;
    public static int initSceneState    = 0;

    public static GameObject mainCanvas = null;

    public static FH2PathDataGroup PathDataGroup = new FH2PathDataGroup();
    public static Dictionary<int, FH2EventStruct.PlayerCardList> PlayerCardDatas = new Dictionary<int, FH2EventStruct.PlayerCardList>();
    public static Dictionary<int, FH2EventStruct.CardData> CardListDatas = new Dictionary<int, FH2EventStruct.CardData>();
    public static Dictionary<int, List<FH2EventStruct.GachaDataSingle>> GachaListDatas = new Dictionary<int, List<FH2EventStruct.GachaDataSingle>>();
    public static Dictionary<int, int> TournameSwitch = new Dictionary<int, int>();
    public static Dictionary<int, int> TournameID = new Dictionary<int, int>();
    public static Dictionary<int, int> BonusIcon = new Dictionary<int, int>();

    public static Dictionary<int, cs_player_data> playerDataFromSeatID = new Dictionary<int, cs_player_data>();

    /// <summary>
    /// Fixed at 4, the same as seat_max_number.
    /// </summary>
    public static int[] skinList = new int[4];
    public static int[] pearlList = new int[4];

    public static FH2EventStruct.FortSkinData[] fortSkinDatas = null;
}
