/*
 * Parses server packets for a multiplayer table game and turns them into shared static state on
 * FH2Data and typed event structs sent through FH2Event.DispatchEvent. InitCallbackFunctions ties
 * each ProtocolFH2Recv code to one handler through the base class. Each handler then reads its
 * fields from the FlashResponseBase stream, in an order that must match the server layout, because
 * every read advances the stream. Most handlers return without reading anything until
 * FH2Data.bGameReady is set. OnSitResult, OnGameStart, OnPearlUpdate and OnRoomID have no such
 * check. The class also keeps a seat buffer and a net-id-to-player dictionary, which Initialize
 * and SelfStandUp reset.
 */
using TcpNet;
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class FH2Services : GameControlBase
{
    /// <summary>
    /// Packet type codes. They are the keys given to SetCallbackFunc, and Log uses them as indexes
    /// into FH2Def.IS_LOG_FROM_SOCKET_ID, so that table needs an entry for every code passed to
    /// Log. Code 0 gets no handler.
    /// </summary>
    public class ProtocolFH2Recv
    {
        public const int GAMEPRT_FISH2_NONE = 0;
        public const int GAMEPRT_FISH2_SIT_RESULT = 1;
        public const int GAMEPRT_FISH2_GAME_START = 2;
        public const int GAMEPRT_FISH2_MAP_DATA = 3;
        public const int GAMEPRT_FISH2_NOTIFY = 4;
        public const int GAMEPRT_FISH2_SHOOT = 5;
        public const int GAMEPRT_FISH2_SYNC_TIME = 6;
        public const int GAMEPRT_FISH2_SCENE = 7;       
        public const int GAMEPRT_FISH2_KILL_FISH = 8;
        public const int GAMEPRT_FISH2_USE_CARD_RESULT = 9;
        public const int GAMEPRT_FISH2_CARD_NOTIFY = 10;
        public const int GAMEPRT_FISH2_KILL_FISHS = 11;
        public const int GAMEPRT_FISH2_WEAPON = 12;
        public const int GAMEPRT_FISH2_RANGE_SHOOT = 13;
        public const int GAMEPRT_FISH2_FROZEN = 14;
        public const int GAMEPRT_FISH2_CARD_LIST = 15;
        public const int GAMEPRT_FISH2_CANCEL_WEAPON_RESULT = 16;
        public const int GAMEPRT_FISH2_CARD_UPDATE = 17;
        public const int GAMEPRT_FISH2_CHIP_MERGE = 18;
        public const int GAMEPRT_FISH2_ERASE_FISH = 19;
        public const int GAMEPRT_FISH2_FORT_LIST = 20;
        public const int GAMEPRT_FISH2_FORT_UPDATE = 21;
        public const int GAMEPRT_FISH2_FORT_EQUIP = 22;
        public const int GAMEPRT_FISH2_GACHA_LIST = 23;
        public const int GANEPRT_FISH2_GACHA_RESULT = 24;
        public const int GAMEPRT_FISH2_PEARL_UPDATE = 25;
        public const int GAMEPRT_FISH2_ROOM_ID = 26;
    }

    // 回應類型
    private Dictionary<int, ResponseFun> _game_ctrl_response_func = new Dictionary<int, ResponseFun>();

    /// <summary>
    /// Maps each code from 1 through 26 to exactly one handler, and no code is registered twice. A
    /// packet type added to ProtocolFH2Recv is ignored until a line is added here.
    /// </summary>
    protected override void InitCallbackFunctions()
    {
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_SIT_RESULT, OnSitResult);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_GAME_START, OnGameStart);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, OnMapData);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_NOTIFY, OnNotify);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_SHOOT, OnShoot);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_SYNC_TIME, OnSyncTime);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_SCENE, OnScene);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISH, OnKillFish);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_USE_CARD_RESULT, OnUseCardResult);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_NOTIFY, OnCardNotify);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISHS, OnKillFishs);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_WEAPON, OnWeapon);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_RANGE_SHOOT, OnRangeShoot);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_FROZEN, OnFreeze);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_LIST, OnGetCardList);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_CANCEL_WEAPON_RESULT, OnCancelWeaponResult);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_UPDATE, OnUpdateCardList);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_CHIP_MERGE, OnChipMerge);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_ERASE_FISH, OnEraseFish);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_LIST, OnFortList);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_UPDATE, OnFortUpdate);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_EQUIP, OnFortEquip);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_GACHA_LIST, OnGachaList);
        SetCallbackFunc(ProtocolFH2Recv.GANEPRT_FISH2_GACHA_RESULT, OnGachaResult);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_PEARL_UPDATE, OnPearlUpdate);
        SetCallbackFunc(ProtocolFH2Recv.GAMEPRT_FISH2_ROOM_ID, OnRoomID);
    }

    /// <summary>
    /// Only forwards type to the base class. Per-session state is set up in Initialize, not here.
    /// </summary>
    public FH2Services(int type) : base(type)
    {


    }

    /// <summary>
    /// Resets seat and player state for a new session. The seat buffer is reallocated at
    /// FH2Data.totalSeat entries, so any earlier seat-to-net-id entries are dropped, and a fresh
    /// dictionary replaces the old player map.
    /// </summary>
    public override void Initialize()
    {
        _is_sitdown = false;
        _change_room  =false;
        _joinOtherTable = false;
        _seat_buf = new uint[FH2Data.totalSeat];
        _player_data = new Dictionary<uint, cs_player_data>();
        _autospin_switch = false;
    }

    /// <summary>
    /// The first byte is the seat ID granted by the server. A value of 0 means no seat was given,
    /// and the handler marks that a room change is needed instead of marking the player as seated.
    /// </summary>
    private void OnSitResult(FlashResponseBase prt)
    {
        int sitResult = prt.readC_BYTE();
        if (sitResult == 0)
        {
            Debug.LogError("SOCKET : GAMEPRT_FISH2_SIT_RESULT SEATID == 0!!");
            this.isChangeRoom = true;
        }
        else
        {
            this.isChangeRoom = false;
            this._is_sitdown = true;
        }

        // This runs whether or not sitting succeeded. A seat ID at or above
        // PLAYER_FIRST_SEAT_ID_POS_1 selects FIXED_POS_POS_1, and any lower value, including the
        // failure value 0, selects FIXED_POS_POS_2.
        FH2Data.fixPosZ = sitResult >= Fish2Def.PLAYER_FIRST_SEAT_ID_POS_1 ?
                Fish2Def.FIXED_POS_POS_1 : Fish2Def.FIXED_POS_POS_2;

        // The raw seat byte, which may be 0, is stored as the seat ID, so readers of FH2Data must
        // handle the failure value as well.
        FH2Data.SetSeatID(sitResult);

      

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_SIT_RESULT, "[GAMEPRT_FISH2_SIT_RESULT] nSeatID : " + sitResult);
    }

    // 進入房間後的子彈狀態
    private void OnGameStart(FlashResponseBase prt)
    {
        // 發射子彈的時間
        long dlToken = prt.readC_DWORDLONG();
        // Stores the server clock and zeroes clientTimer, so that local elapsed time is counted
        // from this packet. OnSyncTime rebases the clock the same way.
        FH2Data.serverTimeStamp = dlToken;
        FH2Data.clientTimer = 0.0f;

        // new game? 
        int newGame = prt.readC_BYTE();

        // 金額
        long dlTotalCredit = prt.readC_DWORDLONG();

        // Scene ID and state are held in locals and stored on FH2Data only after every fish record
        // has been read. Any new field must be read at its exact place in the stream.
        int sceneID = prt.readC_WORD();
        int sceneState = prt.readC_WORD();

        // 玩家流網ID字典
        for (int i = 0; i < FH2Data.totalSeat; i++)
        {
            // One DWORD per seat, in seat order. A net ID of 0 marks an empty seat and is skipped.
            // The loop index i is 0-based and is passed as is, while OnNotify converts its 1-based
            // seat IDs before making the same call.
            uint netID = prt.readC_DWORD();
            if (netID == 0)
            {
                continue;
            }

            this.SetPlayerDataToFH2Data(netID, i);
        }

        // 玩家皮膚
        int[] skinArray = new int[FH2Data.totalSeat];
        for (int i = 0; i < FH2Data.totalSeat; i++)
        {
            // One WORD skin per seat, read for every seat, including empty ones, so that the
            // following pearl block lines up.
            int skin = prt.readC_WORD();
            skinArray[i] = skin;
        }

        // 玩家珍珠
        for (int i = 0; i < FH2Data.totalSeat; i++)
        {
            int pearl = prt.readC_int();
            // Pearls are written straight into the existing FH2Data.pearlList, so that list must
            // already hold at least totalSeat entries.
            FH2Data.pearlList[i]= pearl;
        }

        // The skin array is replaced as a whole object rather than filled in place, so anything
        // holding the old array keeps stale values.
        FH2Data.skinList = skinArray;

        // fish data
        int totalData = prt.readC_int();
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_GAME_START, "[GAMEPRT_FISH2_GAME_START] newGame : " + newGame);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_GAME_START, "[GAMEPRT_FISH2_GAME_START] betBase : " + dlTotalCredit);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_GAME_START, "[GAMEPRT_FISH2_GAME_START] totalData : " + totalData);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_GAME_START, "[GAMEPRT_FISH2_GAME_START] wSceneID : " + sceneID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_GAME_START, "[GAMEPRT_FISH2_GAME_START] wSceneStatus : " + sceneState);
        // Each record has the same layout as one OnMapData packet body, followed by its freeze
        // entries. Records are queued on bornFishQue for a later consumer instead of being turned
        // into objects here. A totalData of 0 queues nothing.
        for (int i = 0; i < totalData; i++)
        {
            int nID = prt.readC_int();
            long dlToken2 = prt.readC_DWORDLONG();
            int nFormation = prt.readC_BYTE();
            long dlHeaderToken = prt.readC_DWORDLONG();
            // The path length is one byte, so a record carries 0 to 255 path ints. For example,
            // pathCount 3 reads three ints into a three-element array.
            int pathCount = prt.readC_BYTE();
            int[] path = new int[pathCount];
            for (int j = 0; j < path.Length; j++)
                path[j] = prt.readC_int();

            int debutTime = prt.readC_BYTE();     // 小魚等 距離 魚隻1ms延遲有效時間
            long startTime = prt.readC_DWORDLONG(); //魚入場時間
            int liveTime = prt.readC_int();
            int layerID = prt.readByte();
            int flag = prt.readC_int();

            int nTotalFreezeData = prt.readC_int();


            Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] totalData : " + totalData);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] nID : " + nID);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] dlToken : " + dlToken2);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] nFormation : " + nFormation);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] dlHeaderToken : " + dlHeaderToken);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] path : " + path);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] debutTime : " + startTime);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] liveSec : " + liveTime);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] wLayer : " + layerID);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] flag : " + flag);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] ntotalFreezeData : " + nTotalFreezeData);


            // Freeze entries follow each fish record directly (DWORDLONG time, int seconds, byte
            // speed). A count of 0 yields an empty array, not null.
            FH2EventStruct.FreezeData[] freezeDatas = new FH2EventStruct.FreezeData[nTotalFreezeData];
            for (int j = 0; j < nTotalFreezeData; j++)
            {
                long dlFrozenTime = prt.readC_DWORDLONG();
                int nFrozenSec = prt.readC_int();
                int nSpeedValue = prt.readC_BYTE();

                freezeDatas[j] = new FH2EventStruct.FreezeData(dlFrozenTime, nFrozenSec, nSpeedValue);
                Log(ProtocolFH2Recv.GAMEPRT_FISH2_FROZEN, "[GAMEPRT_FISH2_FROZEN] dlFrozenTime : " + dlFrozenTime);
                Log(ProtocolFH2Recv.GAMEPRT_FISH2_FROZEN, "[GAMEPRT_FISH2_FROZEN] nFrozenSec : " + nFrozenSec);
                Log(ProtocolFH2Recv.GAMEPRT_FISH2_FROZEN, "[GAMEPRT_FISH2_FROZEN] nSpeedValue : " + nSpeedValue);
            }

            FH2EventStruct.MapDataStruct md = new FH2EventStruct.MapDataStruct(nID, dlToken2, nFormation, dlHeaderToken, pathCount, path, debutTime, startTime, liveTime, layerID, flag, nTotalFreezeData, freezeDatas);
            FH2Data.bornFishQue.Enqueue(md);
        }

        // Scene state is published before the done event, so listeners for
        // EVENT_ID_GAME_START_DONE can read the scene and the filled fish queue.
        FH2Data.initSceneID = sceneID;
        FH2Data.initSceneState = sceneState; 
		
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_GAME_START_DONE, null);
    }




    /* -- 客戶端接資料 用. -- */
    private void OnMapData(FlashResponseBase prt)
    {
        // Before the game is ready, the whole packet is ignored and its bytes are left unread.
        if(!FH2Data.bGameReady)
        {
            return;
        }
        // 魚隻生成到畫面上時間(魚隻開始移動的時間) = serverStartFishPresentationTime + debutTime

        int totalData = prt.readC_int();
        int nID = prt.readC_int();
        long dlToken = prt.readC_DWORDLONG();
        int nFormation = prt.readC_BYTE();        // 隊形code
        long dlHeaderToken = prt.readC_DWORDLONG();   // 開始移動的時間 1ms有效時間
        // Path length is one byte (0 to 255). Path ints are read into an array of exactly that
        // size.
        int pathCount = prt.readC_BYTE();     // 路徑長度
        int[] path = new int[pathCount];
        for (int i = 0; i < path.Length; i++)
            path[i] = prt.readC_int();

        int debutTime = prt.readC_BYTE();     // 小魚等 距離 魚隻1ms延遲有效時間
        long startTime = prt.readC_DWORDLONG(); //魚入場時間
        int liveTime = prt.readC_int();
        int layerID = prt.readByte();
        int flag = prt.readC_int();

        int nTotalFreezeData = prt.readC_int();
        
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] totalData : " + totalData);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] nID : " + nID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] dlToken : " + dlToken);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] nFormation : " + nFormation);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] dlHeaderToken : " + dlHeaderToken);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] pathCount : " + pathCount);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] debutTime : " + startTime);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] liveSec : " + liveTime);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] wLayer : " + layerID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] flag : " + flag);        
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_MAP_DATA, "[GAMEPRT_FISH2_MAP_DATA] ntotalFreezeData : " + nTotalFreezeData);
        

        // Same freeze-entry layout as in OnGameStart. With nTotalFreezeData 0 the loop does not
        // run and the struct receives an empty array.
        FH2EventStruct.FreezeData[] freezeDatas = new FH2EventStruct.FreezeData[nTotalFreezeData];
        for (int i = 0; i < nTotalFreezeData; i++)
        {
            long dlFrozenTime = prt.readC_DWORDLONG();
            int nFrozenSec = prt.readC_int();
            int nSpeedValue = prt.readC_BYTE();

            freezeDatas[i] = new FH2EventStruct.FreezeData(dlFrozenTime, nFrozenSec, nSpeedValue);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_FROZEN, "[GAMEPRT_FISH2_FROZEN] dlFrozenTime : " + dlFrozenTime);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_FROZEN, "[GAMEPRT_FISH2_FROZEN] nFrozenSec : " + nFrozenSec);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_FROZEN, "[GAMEPRT_FISH2_FROZEN] nSpeedValue : " + nSpeedValue);
        }

        FH2EventStruct.MapDataStruct md = new FH2EventStruct.MapDataStruct(
            nID, dlToken, nFormation, dlHeaderToken, pathCount, path, debutTime, startTime, liveTime, layerID, flag, nTotalFreezeData, freezeDatas
            );
        // Queued like the start-of-game records, so both sources feed one shared queue in arrival
        // order.
        FH2Data.bornFishQue.Enqueue(md);
    }

    private void OnNotify(FlashResponseBase prt)
    {
        // Every notification shares a header of type, net ID and seat byte. The seat byte is
        // 1-based here, as the seatID - 1 conversions below show.
        if (!FH2Data.bGameReady)
        {
            return;
        }
        int notifyType = prt.readC_int();
        uint netID = prt.readC_DWORD();
        int seatID = prt.readC_BYTE();

        switch (notifyType)
        {
            // 登入
            case NotifyID.NOTIFY_ID_SIT:
                {
                    uint netID2 = netID;
                    int seatID2 = seatID;


                    // Only the sit notification carries extra fields, a skin WORD and a pearl int.
                    // Other types stop after the header, so these reads must stay inside this
                    // case.
                    int skinID = prt.readC_WORD();
                    int pearlID = prt.readC_int();
                    // The 1-based seat maps to a 0-based index. For example, seat 2 writes
                    // skinList[1]. The pearl value is not written to pearlList here; it only
                    // travels in the event struct.
                    FH2Data.skinList[seatID - 1] = skinID;
                   
                   // set data
                   this.SetPlayerDataToFH2Data(netID2, seatID2 - 1);

                   FH2EventStruct.NotifySeatData notifySD = new FH2EventStruct.NotifySeatData(netID2, seatID2, pearlID);	  
                    FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_SOMEBODY_SITDOWN, notifySD);
                }
                break;
            // 離開
            case NotifyID.NOTIFY_ID_STAND_UP:
                {
                    uint netID2 = netID;
                    int seatID2 = seatID;

                    // Clears the leaving player's slot by its 0-based index. The event then
                    // carries the original 1-based seat and a pearl value of 0.
                    FH2Data.ReomvePlayerDataFromSeatID(seatID2 - 1);

                    FH2EventStruct.NotifySeatData notifySD = new FH2EventStruct.NotifySeatData(netID2, seatID2, 0);
                    FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_SOMEBODY_STANDUP, notifySD);
                }
                break;
            // 扭蛋通知
            case NotifyID.NOTIFY_GACHA_REDDOT:
                {
                    // The red-dot notifications use only the net ID from the header. The seat byte
                    // is ignored.
                    uint netID2 = netID;

                    FH2EventStruct.NotifyRedDotData notifyRDD = new FH2EventStruct.NotifyRedDotData(netID2);
                    FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_NOTIFY_GACHA_REDDOT, notifyRDD);
                }
                break;
            // 卡片通知
            case NotifyID.NOTIFY_CARDBAG_REDDOT:
                {
                    uint netID2 = netID;
                    FH2EventStruct.NotifyRedDotData notifyRDD = new FH2EventStruct.NotifyRedDotData(netID2);
                    FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_NOTIFY_CARDBAG_REDDOT, notifyRDD);
                }
                break;
        }

        // An unknown notification type reaches only these log lines, and no event is dispatched
        // for it.
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_NOTIFY, "[GAMEPRT_FISH2_NOTIFY] notifyID : " + notifyType);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_NOTIFY, "[GAMEPRT_FISH2_NOTIFY] ValueA : " + netID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_NOTIFY, "[GAMEPRT_FISH2_NOTIFY] ValueB : " + seatID);
    }


    /// <summary>
    //確保自己資料在正確位子
    /// </summary>
    /// <param name="netID"></param>
    /// <param name="seatID">0 base</param>
    private void SetPlayerDataToFH2Data(uint netID, int seatID)
    {
        // self
        if (cs_player_self_data.getInstance.net_id == netID)
        {
            // The local player is matched by net ID and stored from the self-data singleton, so
            // the local player does not need an entry in _player_data.
            FH2Data.SetPlayerDataFromSeatID(seatID, cs_player_self_data.getInstance);
        }
        else
        {
            // Other players are looked up in _player_data, which is filled by addPlayerData. A net
            // ID that was never added gives null, and null is then passed on for that seat.
            FH2Data.SetPlayerDataFromSeatID(seatID, this.GetPlayDataFromNetID(netID));
        }
    }

    private void OnShoot(FlashResponseBase prt)
    {
        // Every field below must be read in order even when unused. The weapon byte, for example,
        // is read only to advance the stream and is not passed into ShootData.
        if(!FH2Data.bGameReady)
        {
            return;
        }
        // 玩家位子
        int playerSeatID = prt.readC_BYTE();
        // 缺少球數
        int bet = prt.readC_int();
        // 武器
        int weapon = prt.readC_BYTE();
        // 發射方向
        int rotate = prt.readC_int();
        // 序列號
        int count = prt.readC_int();
        // 子彈發射序號
        long token = prt.readC_DWORDLONG();

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_SHOOT, "[GAMEPRT_FISH2_SHOOT] nSeatID : " + playerSeatID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_SHOOT, "[GAMEPRT_FISH2_SHOOT] nBet : " + bet);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_SHOOT, "[GAMEPRT_FISH2_SHOOT] nRotate : " + rotate);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_SHOOT, "[GAMEPRT_FISH2_SHOOT] nCount : " + count);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_SHOOT, "[GAMEPRT_FISH2_SHOOT] dlToken : " + token);

        FH2EventStruct.ShootData shoot = new FH2EventStruct.ShootData(playerSeatID, bet, rotate, count, token);
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_SHOOT, shoot);
    }

    /// <summary>
    /// Rebases the local clock: serverTimeStamp takes the new server time and clientTimer restarts
    /// at zero, matching OnGameStart.
    /// </summary>
    private void OnSyncTime(FlashResponseBase prt)
    {
        if(!FH2Data.bGameReady)
        {
            return;
        }
        // 同步伺服器時間
        long nowTime = prt.readC_DWORDLONG();

        FH2Data.serverTimeStamp = nowTime;
        FH2Data.clientTimer = 0.0f;

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_SYNC_TIME, "[GAMEPRT_FISH2_SYNC_TIME] dlNowTime : " + nowTime);
    }

    private void OnScene(FlashResponseBase prt)
    {
        if(!FH2Data.bGameReady)
        {
            return;
        }
        // Scene ID and status are WORDs, followed by a DWORDLONG work time. All three go into the
        // event, and the work time is not logged.
        int sceneID = prt.readC_WORD();
        int sceneStatus = prt.readC_WORD();
        long sceneWorkTime = prt.readC_DWORDLONG();

        FH2EventStruct.SceneData s = new FH2EventStruct.SceneData(sceneID, sceneStatus, sceneWorkTime);
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_SCENE, s);

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_SCENE, "[GAMEPRT_FISH2_SCENE] wScene : " + sceneID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_SCENE, "[GAMEPRT_FISH2_SCENE] wStatus : " + sceneStatus);
    }

    private void OnKillFish(FlashResponseBase prt)
    {
        if(!FH2Data.bGameReady)
        {
            return;
        }
        // The header is seat, win type, token and drop flag. FishDropItem is then handed the
        // stream and the flag, so any drop fields it reads are taken from this point in the
        // packet. It must therefore be built right after the flag.
        int seatID = prt.readC_BYTE();
        int winType = prt.readC_BYTE();
        long token = prt.readC_DWORDLONG();
        int dropFlag = prt.readC_int();
        FH2EventStruct.FishDropItem dropItem = new FH2EventStruct.FishDropItem(prt, dropFlag);

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISH, "[GAMEPRT_FISH2_KILL_FISH] cSeatID : " + seatID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISH, "[GAMEPRT_FISH2_KILL_FISH] cWinType : " + winType);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISH, "[GAMEPRT_FISH2_KILL_FISH] dlToken : " + token);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISH, "[GAMEPRT_FISH2_KILL_FISH] nDropFlag : " + dropFlag);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISH, "[GAMEPRT_FISH2_KILL_FISH] dlMoney : " + dropItem.GetMoney());
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISH, "[GAMEPRT_FISH2_KILL_FISH] cWeapon : " + dropItem.GetWeapon());
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISH, "[GAMEPRT_FISH2_KILL_FISH] cPearl : " + dropItem.GetPearl());
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISH, "[GAMEPRT_FISH2_KILL_FISH] cTreasure : " + dropItem.GetTreasure());

        FH2EventStruct.KillFishData kf = new FH2EventStruct.KillFishData(token, seatID, winType, dropFlag, dropItem);
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_KILL_FISH, kf);
    }

    private void OnUseCardResult(FlashResponseBase prt)
    {
        if(!FH2Data.bGameReady)
        {
            return;
        }
        // The card ID uses readInt rather than readC_int, unlike most int fields in this class.
        // None of the result branches below act, so the handler only logs.
        int useCardID = prt.readInt();
        int cardResult = prt.readC_BYTE();
        switch (cardResult)
        {
            case 0: // 成功
                {

                    break;
                }
            case 1: // 道具不足
                {

                    break;
                }
            case 2: // 使用次數已達上限
                {

                    break;
                }
            default:
                break;
        }

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_USE_CARD_RESULT, "[GAMEPRT_FISH2_USE_CARD_RESULT] nCardId : " + useCardID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_USE_CARD_RESULT, "[GAMEPRT_FISH2_USE_CARD_RESULT] cResult : " + cardResult);
    }

    private void OnCardNotify(FlashResponseBase prt)
    {
        if(!FH2Data.bGameReady)
        {
            return;
        }
        // 玩家位子
        int playerSeatID = prt.readC_BYTE();
        // 卡片種類
        int cardType = prt.readC_BYTE();
        // 數量
        int dataCount = prt.readC_BYTE();
        // 數量
        long[] data = new long[dataCount];
        for(int i = 0; i < dataCount; i++)
        {
            data[i] = prt.readC_DWORDLONG();
        }

        FH2EventStruct.CardNotifyData cn = new FH2EventStruct.CardNotifyData(playerSeatID, cardType, data);
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_CARD_NOTIFY, cn);

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_NOTIFY, "[GAMEPRT_FISH2_CARD_NOTIFY] cSeatID : " + playerSeatID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_NOTIFY, "[GAMEPRT_FISH2_CARD_NOTIFY] cType : " + cardType);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_NOTIFY, "[GAMEPRT_FISH2_CARD_NOTIFY] cDataCount : " + dataCount);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_NOTIFY, "[GAMEPRT_FISH2_CARD_NOTIFY] dwData : " + data);
    }

    public void OnKillFishs(FlashResponseBase prt)
    {
        // A batch version of OnKillFish. Each entry is dispatched as its own EVENT_ID_KILL_FISH,
        // and the money of all entries is summed into a single batch event.
        if (!FH2Data.bGameReady)
        {
            return;
        }
        // 玩家位子
        int playerSeatID = prt.readC_BYTE();
        // 武器
        int weapon = prt.readC_BYTE();
        // 勝利類別
        int winType = prt.readC_BYTE();
        // 數量
        int dataCount = prt.readC_BYTE();
        long totalMoney = 0L;

        // Each entry is a token and a drop flag, followed by whatever FishDropItem reads for that
        // flag. For example, three entries with money 10, 20 and 0 give a totalMoney of 30.
        for (int i = 0; i < dataCount; i++)
        {
            long token = prt.readC_DWORDLONG();     // 子彈發射序號
            int dropFlag = prt.readC_int();
            
            FH2EventStruct.FishDropItem dropItem = new FH2EventStruct.FishDropItem(prt, dropFlag);

            FH2EventStruct.KillFishData kf = new FH2EventStruct.KillFishData(token, playerSeatID, winType, dropFlag, dropItem);
            FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_KILL_FISH, kf);
            totalMoney += dropItem.GetMoney();
        }
        

        // The same KillFishsData instance goes to two events in a fixed order: the game API reply
        // first, then EVENT_ID_KILL_FISHS. Both come after every per-fish event.
        FH2EventStruct.KillFishsData kfs = new FH2EventStruct.KillFishsData(totalMoney, playerSeatID, weapon, winType);
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_GAMEAPI_KILL_FISHS_REPLY, kfs);
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_KILL_FISHS, kfs);

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISHS, "[GAMEPRT_FISH2_KILL_FISHS] cSeatID : " + playerSeatID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISHS, "[GAMEPRT_FISH2_KILL_FISHS] cWeapon : " + weapon);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISHS, "[GAMEPRT_FISH2_KILL_FISHS] cWinType : " + winType);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_KILL_FISHS, "[GAMEPRT_FISH2_KILL_FISHS] cDataCount : " + dataCount);
    }

    public void OnWeapon(FlashResponseBase prt)
    {
        if (!FH2Data.bGameReady)
        {
            return;
        }
        // 玩家位子
        int playerSeatID = prt.readC_BYTE();
        // 武器
        int weaponType = prt.readC_BYTE();
        // The bet is read as an int after the seat and weapon-type bytes, and all three go into
        // WeaponData unchanged.
        int bet = prt.readC_int();

        FH2EventStruct.WeaponData wd = new FH2EventStruct.WeaponData(playerSeatID, weaponType, bet);
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_WEAPON, wd);

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_WEAPON, "[GAMEPRT_FISH2_WEAPON] cSeatID : " + playerSeatID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_WEAPON, "[GAMEPRT_FISH2_WEAPON] cWeapon : " + weaponType);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_WEAPON, "[GAMEPRT_FISH2_WEAPON] nBet : " + bet);
    }

    public void OnRangeShoot(FlashResponseBase prt)
    {
        if (!FH2Data.bGameReady)
        {
            return;
        }
        int playerSeatID = prt.readC_BYTE();
        int weapon = prt.readC_BYTE();
        // The direction type decides which fields follow. An angle reads one int. A position reads
        // two shorts. Any other type reads neither, and direction, pointX and pointY all stay 0.
        int directionType = prt.readC_BYTE();
        int direction = 0;
        int pointX = 0;
        int pointY = 0;
        switch(directionType)
        {
            case Fish2Def.DIRECTION_TYPE_ANGLE:
                {
                    direction = prt.readC_int();
                    break;
                }
            case Fish2Def.DIRECTION_TYPE_POSITION:
                {
                    pointX = prt.readShort();
                    pointY = prt.readShort();
                    break;
                }
        }
        
        // The token list comes after the direction fields in the stream. That is why direction
        // values are held in locals and applied to the struct only after the tokens are read.
        int dataCount = prt.readC_BYTE();
        long[] tokenset = new long[dataCount];
        for(int i = 0; i < dataCount; i++)
        {
            tokenset[i] = prt.readC_DWORDLONG();
        }
        FH2EventStruct.RangeShootData rssd = new FH2EventStruct.RangeShootData(playerSeatID, weapon, tokenset);
        // The second switch copies the saved direction onto the struct. For an angle type, only
        // SetDirection is called and pointX/pointY stay 0 in the log. For a position type, only
        // SetPoint is called.
        switch (directionType)
        {
            case Fish2Def.DIRECTION_TYPE_ANGLE:
                {
                    rssd.SetDirection(direction);
                    break;
                }
            case Fish2Def.DIRECTION_TYPE_POSITION:
                {
                    rssd.SetPoint(pointX, pointY);
                    break;
                }
        }
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_RANGE_SHOOT, rssd);

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_RANGE_SHOOT, "[GAMEPRT_FISH2_RANGE_SHOOT] cSeatID : " + playerSeatID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_RANGE_SHOOT, "[GAMEPRT_FISH2_RANGE_SHOOT] cWeapon : " + weapon);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_RANGE_SHOOT, "[GAMEPRT_FISH2_RANGE_SHOOT] cDirectionType : " + directionType);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_RANGE_SHOOT, "[GAMEPRT_FISH2_RANGE_SHOOT] nRotate : " + direction);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_RANGE_SHOOT, "[GAMEPRT_FISH2_RANGE_SHOOT] pointX : " + pointX);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_RANGE_SHOOT, "[GAMEPRT_FISH2_RANGE_SHOOT] pointY : " + pointY);
    }

    public void OnFreeze(FlashResponseBase prt)
    {
        if (!FH2Data.bGameReady)
        {
            return;
        }
        long dlFrozenTime = prt.readC_DWORDLONG();
        int nFrozenSec = prt.readC_int();
        int nSpeedValue = prt.readC_BYTE();
        // Unlike most lists here, the fish count is an int rather than a byte, so the token array
        // can exceed 255 entries.
        int dataCount = prt.readC_int();

        long[] data = new long[dataCount];
        for (int i = 0; i < dataCount; i++)
        {
            data[i] = prt.readC_DWORDLONG();
        }

        FH2EventStruct.CardFreezeData kf = new FH2EventStruct.CardFreezeData(dlFrozenTime, nFrozenSec, nSpeedValue, data);
        // A speed value of 0 plays the ice-burst sound before the freeze event is dispatched.
        if(nSpeedValue == 0)
        {
            FH2Tool.PlaySound(true, (int)EffectDef.E_EFT.PLS_9_S_EFF_EXT_FISH2_FROZEN_ICE_BURST);
        }
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_FROZEN, kf);
        // A speed value from 1 to 99 plays the lightning sound and signals the speed BGM after the
        // freeze event. A value of 100 or more sends only the freeze event.
        if(nSpeedValue > 0 && nSpeedValue < 100)
        {
            FH2Tool.PlaySound(true, (int)EffectDef.E_EFT.PLS_9_S_EFF_EXT_FISH2_MORE_LIGHTNING);
            FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_SPEED_BGM, null);
        }

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_FROZEN, "[GAMEPRT_FISH2_FROZEN] dlFrozenTime : " + dlFrozenTime);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_FROZEN, "[GAMEPRT_FISH2_FROZEN] nFrozenSec : " + nFrozenSec);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_FROZEN, "[GAMEPRT_FISH2_FROZEN] nSpeedValue : " + nSpeedValue);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_FROZEN, "[GAMEPRT_FISH2_FROZEN] nTotalFish : " + dataCount);
    }

    public void OnGetCardList(FlashResponseBase prt)
    {
        if (!FH2Data.bGameReady)
        {
            return;
        }
        // This is the full card list. PlayerCardDatas is cleared first, so a card missing from
        // this packet disappears from the player's bag.
        int dataCount = prt.readC_WORD();
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_LIST, "[GAMEPRT_FISH2_CARD_LIST] nCount : " + dataCount);
        
        FH2Data.PlayerCardDatas.Clear();

        for (int i = 0; i < dataCount; i++)
        {
            int nXmlID = prt.readC_WORD();
            uint nStackCount = prt.readC_DWORD();
            int nRemainCd = prt.readC_WORD();
            int nChipMergeNeed = prt.readC_WORD();
            int weaponBet = prt.readC_int();

            Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_LIST, "[GAMEPRT_FISH2_CARD_LIST] nXmlID : " + nXmlID);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_LIST, "[GAMEPRT_FISH2_CARD_LIST] nStackCount : " + nStackCount);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_LIST, "[GAMEPRT_FISH2_CARD_LIST] nRemainCd : " + nRemainCd);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_LIST, "[GAMEPRT_FISH2_CARD_LIST] nChipMergeNeed : " + nChipMergeNeed);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_LIST, "[GAMEPRT_FISH2_CARD_LIST] nWeaponBet : " + weaponBet);

            // Cards without a CardListDatas entry get int.MaxValue as their order, the largest
            // possible value.
            int nOrder = int.MaxValue;
            if(FH2Data.CardListDatas.ContainsKey(nXmlID))
            {
                nOrder = FH2Data.CardListDatas[nXmlID].nOrder;
            }

            FH2EventStruct.PlayerCardList pcd = new FH2EventStruct.PlayerCardList(nXmlID, nStackCount, nRemainCd, nChipMergeNeed, weaponBet, nOrder);
            // Indexing by nXmlID means a repeated ID in one packet keeps only its last entry.
            // Zero-count cards are stored here, unlike in OnUpdateCardList.
            FH2Data.PlayerCardDatas[nXmlID] = pcd;

            // Only the straight, nuclear and chain-attack weapon cards raise
            // EVENT_ID_GET_WEAPONCARD during a full list load. Other cards are stored silently.
            if (nXmlID == Fish2Def.WEAPON_STRAIGHT_CARD_ID ||
                    nXmlID == Fish2Def.WEAPON_NUCLEAR_CARD_ID ||
                    nXmlID == Fish2Def.WEAPON_CHAIN_ATK_CARD_ID)
            {
                FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_GET_WEAPONCARD, pcd);
            }
        }
    }

    public void OnCancelWeaponResult(FlashResponseBase prt)
    {
        if (!FH2Data.bGameReady)
        {
            return;
        }
        // The seat is read with readByte and the result as a WORD. Only result 0 triggers an
        // event, and it receives the seat offset by SIT_DOWN_SEAT_ID_MIN.
        int seatID = prt.readByte();
        int wResult = prt.readC_WORD();
        switch (wResult)
        {
            case 0: // 成功
                {
                    FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_LOAD_NORMAL_WEAPON, FH2Tool.CreatFishMasterData(seatID - Fish2Def.SIT_DOWN_SEAT_ID_MIN));
                }
                break;
            // Results 1 and 2 only log an error. Any other result value falls through the switch
            // and does nothing.
            case 1: // 未裝載武器, 不須取消.
                {
                    Debug.LogError("[OnCancelWeaponResult] 未裝載武器.");
                }
                break;
            case 2: // 該武器無法取消.
                {
                    Debug.LogError("[OnCancelWeaponResult] 無法取消使用武器.");
                }
                break;
        }
    }

    public void OnUpdateCardList(FlashResponseBase prt)
    {
        if (!FH2Data.bGameReady)
        {
            return;
        }

        // An incremental update: entries not in this packet are left as they are in
        // PlayerCardDatas, in contrast with the clear in OnGetCardList.
        int dataCount = prt.readC_WORD();
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_UPDATE, "[GAMEPRT_FISH2_CARD_UPDATE] nCount : " + dataCount);
        for (int i = 0; i < dataCount; i++)
        {
            int nXmlID = prt.readC_WORD();
            uint nStackCount = prt.readC_DWORD();
            int nRemainCd = prt.readC_WORD();
            int nChipMergeNeed = prt.readC_WORD();
            int weaponBet = prt.readC_int();

            Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_UPDATE, "[GAMEPRT_FISH2_CARD_UPDATE] nXmlID : " + nXmlID);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_UPDATE, "[GAMEPRT_FISH2_CARD_UPDATE] nStackCount : " + nStackCount);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_UPDATE, "[GAMEPRT_FISH2_CARD_UPDATE] nRemainCd : " + nRemainCd);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_UPDATE, "[GAMEPRT_FISH2_CARD_UPDATE] nChipMergeNeed : " + nChipMergeNeed);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_CARD_LIST, "[GAMEPRT_FISH2_CARD_LIST] nWeaponBet : " + weaponBet);

            int nOrder = int.MaxValue;
            if (FH2Data.CardListDatas.ContainsKey(nXmlID))
            {
                nOrder = FH2Data.CardListDatas[nXmlID].nOrder;
            }

            FH2EventStruct.PlayerCardList pcd = new FH2EventStruct.PlayerCardList(nXmlID, nStackCount, nRemainCd, nChipMergeNeed, weaponBet, nOrder);
            // The entry is written first and removed again when GetCount() is 0. The net effect is
            // that an update with count 0 deletes the card, and a new card with count 0 is never
            // kept.
            FH2Data.PlayerCardDatas[nXmlID] = pcd;

            // 數量為零, 則不存放於玩家卡片背包
            if (pcd.GetCount() == 0)
            {
                FH2Data.PlayerCardDatas.Remove(nXmlID);
            }

            // Every updated card raises EVENT_ID_GET_WEAPONCARD, including ones just removed for a
            // zero count, so listeners must check the count.
            FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_GET_WEAPONCARD, pcd);
        }
    }

    public void OnChipMerge(FlashResponseBase prt)
    {
        if (!FH2Data.bGameReady)
        {
            return;
        }

        // Three WORDs (type, item, quantity) are passed to the event unchanged.
        int nType = prt.readC_WORD();
        int nItem = prt.readC_WORD();
        int nQty = prt.readC_WORD();

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_CHIP_MERGE, "[GAMEPRT_FISH2_CHIP_MERGE] nType : " + nType);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_CHIP_MERGE, "[GAMEPRT_FISH2_CHIP_MERGE] nItem : " + nItem);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_CHIP_MERGE, "[GAMEPRT_FISH2_CHIP_MERGE] nQty : " + nQty);

        FH2EventStruct.ChiipMergeData cm = new FH2EventStruct.ChiipMergeData(nType, nItem, nQty);
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_CHIP_MERGE, cm);
    }

    public void OnEraseFish(FlashResponseBase prt)
    {
        if (!FH2Data.bGameReady)
        {
            return;
        }
        // The count is one byte, so up to 255 DWORDLONG tokens are read. A count of 0 dispatches
        // an empty token array.
        int dataCount = prt.readC_BYTE();         // 鎖定魚展示數量
        long[] token = new long[dataCount];
        for (int i = 0; i < dataCount; i++)             // 展示鎖定魚
        {
            token[i] = prt.readC_DWORDLONG();
        }

        FH2EventStruct.EraseFishData ef = new FH2EventStruct.EraseFishData(token);
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_ERASEFISH, ef);
    }

    public void OnFortList(FlashResponseBase prt)
    {
        if (!FH2Data.bGameReady)
        {
            return;
        }
        // The full fort list replaces FH2Data.fortSkinDatas with a new array. OnFortUpdate later
        // addresses it at ID - 1, so the entry for fort ID n is expected at index n - 1.
        int dataCount = prt.readC_WORD();
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_LIST, "[GAMEPRT_FISH2_FORT_LIST] wCount : " + dataCount);
        FH2EventStruct.FortSkinData[] ssd = new FH2EventStruct.FortSkinData[dataCount];
        for (int i = 0; i < dataCount; i++)
        {
            int ID = prt.readC_WORD();
            bool bAvailable = prt.readC_BOOL();
            int cCurrency = prt.readByte();
            int nPayItemID = prt.readC_int();
            int nExpirySec = prt.readC_int();

            Log(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_LIST, "[GAMEPRT_FISH2_FORT_LIST] wID : " + ID);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_LIST, "[GAMEPRT_FISH2_FORT_LIST] bAvailable : " + bAvailable);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_LIST, "[GAMEPRT_FISH2_FORT_LIST] cCurrency : " + cCurrency);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_LIST, "[GAMEPRT_FISH2_FORT_LIST] nPayItemID : " + nPayItemID);
            Log(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_LIST, "[GAMEPRT_FISH2_FORT_LIST] nExpirySec : " + nExpirySec);


            // Each entry is a WORD ID, a bool, a currency byte and two ints. They are copied into
            // FortSkinData in the order read.
            FH2EventStruct.FortSkinData sd = new FH2EventStruct.FortSkinData(ID, bAvailable, cCurrency, nPayItemID, nExpirySec);
            ssd[i] = sd;
        }

        FH2Data.fortSkinDatas = ssd;
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_ON_FORT_ITEM, null);
    }

    public void OnFortUpdate(FlashResponseBase prt)
    {
        if (!FH2Data.bGameReady)
        {
            return;
        }
        // Same field layout as a single OnFortList entry.
        int ID = prt.readC_WORD();
        bool bAvailable = prt.readC_BOOL();
        int cCurrency = prt.readByte();
        int nPayItemID = prt.readC_int();
        int nExpirySec = prt.readC_int();

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_UPDATE, "[GAMEPRT_FISH2_FORT_UPDATE] wID : " + ID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_UPDATE, "[GAMEPRT_FISH2_FORT_UPDATE] bAvailable : " + bAvailable);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_UPDATE, "[GAMEPRT_FISH2_FORT_UPDATE] cCurrency : " + cCurrency);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_UPDATE, "[GAMEPRT_FISH2_FORT_UPDATE] nPayItemID : " + nPayItemID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_UPDATE, "[GAMEPRT_FISH2_FORT_UPDATE] nExpirySec : " + nExpirySec);

        FH2EventStruct.FortSkinData sd = new FH2EventStruct.FortSkinData(ID, bAvailable, cCurrency, nPayItemID, nExpirySec);
        // A slot is replaced only if it already holds data, so an update cannot add a fort missing
        // from the last full list. For example, ID 3 replaces index 2.
        if(FH2Data.fortSkinDatas[ID-1] != null)
        {
            FH2Data.fortSkinDatas[ID-1] = sd;
        }
        // The event is dispatched even when the slot was not replaced. Its data is built from the
        // fort ID, whereas the full list sends null.
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_ON_FORT_ITEM, FH2Tool.CreatFishMasterData(ID));
    }

    public void OnFortEquip(FlashResponseBase prt)
    {
        if (!FH2Data.bGameReady)
        {
            return;
        }
        // The seat byte and the fort ID WORD go into FortEquipData as read.
        int cSeatID = prt.readC_BYTE();
        int wFortID = prt.readC_WORD();

        Log(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_EQUIP, "[GAMEPRT_FISH2_FORT_EQUIP] cSeatID : " + cSeatID);
        Log(ProtocolFH2Recv.GAMEPRT_FISH2_FORT_EQUIP, "[GAMEPRT_FISH2_FORT_EQUIP] wFortID : " + wFortID);

        FH2EventStruct.FortEquipData fed = new FH2EventStruct.FortEquipData(cSeatID, wFortID);
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_EQUIP_FORT, fed);
    }

    #region 自己收到離開 與 自己切房.


    /// <summary>
    /// 準備切換房間, 主場景切換
    /// </summary>
    public void SelfStandUp()
    {
        // The log line prints only when GameConfig.DEBUG is set.
        if (GameConfig.DEBUG)
        {
            Debug.Log("自己離桌");
        }
        cs_player_self_data player_data = cs_player_self_data.getInstance;
        // A seat ID of -1 marks the local player as unseated. The local player map and the shared
        // FH2Data player data are cleared together, so neither keeps other players. _seat_buf is
        // not reset here.
        player_data.SeatID = -1;
        _is_sitdown = false;
        _joinOtherTable = false;
        _player_data.Clear();

        FH2Data.ClearPlayerData();
    }
    #endregion
	
	
    /* ---以下為扭蛋 相關--- */
    public void OnGachaList(TcpNet.FlashResponseBase prt)
    {
        if (!FH2Data.bGameReady)
        {
            return;
        }

        // ruleCount is passed through unchanged. The item count is one byte, so at most 255 gacha
        // entries follow.
        uint ruleCount = prt.readC_DWORD();
        int itemCount = prt.readC_BYTE();

        FH2EventStruct.GachaData[] gds = new FH2EventStruct.GachaData[itemCount];
        for (int i = 0; i < itemCount; i++)
        {
            int wid = prt.readC_WORD();
            int cCurrency = prt.readC_BYTE();
            uint nPrice = prt.readC_DWORD();                    // 珠子or金錢or票券
            uint nUid = prt.readC_DWORD();                      // 鏈子
            int wSwitchItem15 = prt.readC_WORD();               // 卡片
            int wSwitchItem30 = prt.readC_WORD();               // 卡片

            // Each entry is an ID WORD, a currency byte, price and UID DWORDs, and two switch-item
            // WORDs, kept in read order.
            gds[i] = new FH2EventStruct.GachaData(wid, cCurrency, nPrice, nUid, wSwitchItem15, wSwitchItem30);
        }

        FH2EventStruct.GachaList gl = new FH2EventStruct.GachaList(ruleCount, gds);
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_GACHA_LIST, gl);
    }

    public void OnGachaResult(FlashResponseBase prt)
    {
        if (!FH2Data.bGameReady)
        {
            return;
        }

        // The item count is read before the result is checked. On failure the reward bytes are
        // left unread.
        int eResult = prt.readC_BYTE();
        int itemCount = prt.readC_BYTE();

        if(eResult == 1){
            Debug.LogWarning("查無對應扭蛋");
        }
        else if(eResult == 2){
            Debug.LogWarning("珍珠不足");
        }
        else if (eResult == 3){
            Debug.LogWarning("系統錯誤");
        }
        else if (eResult == 4){
            Debug.LogWarning("有未領取的扭蛋");
        }

        // Any non-zero result fails, including values other than the four logged above, and sends
        // a fail event with no data.
        if (eResult != 0)
        {
            FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_GACHA_RESULT_FAIL, null);
            return;
        }

        FH2EventStruct.FH2GachaRewardData[] dataSet = new FH2EventStruct.FH2GachaRewardData[itemCount];
        int[] send = new int[itemCount];

        for (int i = 0; i < itemCount; i++)
        {
            // Each reward is a group byte, a currency byte, an ID WORD and a DWORDLONG count. They
            // are passed to FH2GachaRewardData in a different order from how they are read:
            // currency, ID, count, then group.
            int gp = prt.readC_BYTE();                              // 0:一般, 1:大獎
            int cCurrency = prt.readC_BYTE();                       // 0:代幣, 1: 卡片
            int wid = prt.readC_WORD();                             // 卡片ID or 代辦類別
            long nCount = prt.readC_DWORDLONG();                    // 數量


            dataSet[i] = new FH2EventStruct.FH2GachaRewardData(cCurrency, wid, nCount, gp);
        }

        FH2EventStruct.GachaReward gl = new FH2EventStruct.GachaReward(dataSet);
        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_GACHA_RESULT_SUCCESS, gl);
    }
	
	/* --- Other --- */
    public void OnPearlUpdate(FlashResponseBase prt)
    {
        // This runs even before bGameReady. The seat is 1-based, so seat 1 writes pearlList[0].
        // The event carries no data; listeners read pearlList themselves.
        var seat = prt.readC_BYTE();
        var pearl = prt.readC_int();

        FH2Data.pearlList[seat-1] = pearl;

        FH2Event.DispatchEvent(FH2EventDef.EVENT_ID_PLAYER_PEARL_UPDATE, null);
    }

    public void OnRoomID(FlashResponseBase prt)
    {
        // Room IDs are 1-based. Room 1 maps to lobbySetting[0], while room 0, or a room beyond the
        // array, only logs an error and leaves betIDGroup as it was.
        int roomID = prt.readC_BYTE();
        int index = roomID - 1;

        if (FH2Data.lobbySetting == null || index < 0 || index >= FH2Data.lobbySetting.Length)
        {
            Debug.LogError(string.Format("FH2Data.lobbySetting Error, data is null = {0}, roomID = {1}", FH2Data.lobbySetting == null, roomID));
        }
        else
        {
            FH2Data.betIDGroup = FH2Data.lobbySetting[index].GetBetGroup();
        }
    }

    #region 特殊狀況才會用到的功能

    /// <summary>
    /// 向server要求離開房間的 socket 被中斷.，再次進入目前的房間
    /// 此功能先統一規範此功能只有由 SCReady 使用
    /// </summary>
    private int _try_join_other_counter = 1;
    /// <summary>
    /// Each call raises the counter by 50 while it is below 10000, then sends it. Starting from 1,
    /// the values sent are 51, 101, and so on up to 10001, where the counter stops growing, because
    /// 9951 is the last value below the limit.
    /// </summary>
    public void tryJoinOtherRoom()
    {
        if (_try_join_other_counter < 10000)
            _try_join_other_counter += 50;
        cs_net_sender.getInstance.sendTryJoinOtherRoom(_try_join_other_counter);
    }

    #endregion

    // seat 座位 / net_id 玩家ID
    private uint[] _seat_buf = new uint[FH2Data.totalSeat];
    private Dictionary<uint, cs_player_data> _player_data =
        new Dictionary<uint, cs_player_data>();

    /// <summary>
    /// -1 is the initial value. This class only stores and returns it.
    /// </summary>
    private int _quickPlayID = -1;

    public int QuickPlayID
    {
        get { return _quickPlayID; }
        set { _quickPlayID = value; }
    }

    /// <summary>
    /// Returns the seat buffer array itself, so a caller that writes into the result changes this
    /// object's state.
    /// </summary>
    public uint[] getNetIdFromSeatId
    {
        get { return _seat_buf; }
    }

    // 用座位id 查詢
    public int getSeatIdFromNetId(uint net_id)
    {
        // A linear scan that returns the first 0-based seat index holding net_id, or -1 when no
        // seat matches.
        for (int i = 0; i < FH2Data.totalSeat; i++)
        {
            if (_seat_buf[i] == net_id)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Set true only by a successful OnSitResult, and set false by Initialize and SelfStandUp.
    /// </summary>
    private bool _is_sitdown = false;

    #region 自己座位資訊相關
    /// <summary>
    /// 是否已經成功入座
    /// </summary>
    public bool isSitDown
    {
        get { return _is_sitdown; }
    }

    #endregion

    #region 檢查自動射擊開關檢查 
    /// <summary>
    ///  自動檢查目前射速 (參示用旗標) 
    ///  
    /// </summary>
    private bool _autospin_switch = false;
    /// <summary>
    /// Reset to false by Initialize. Otherwise this class only stores the value that callers set.
    /// </summary>
    public bool AutoSpinSwitch { set { _autospin_switch = value; } get { return _autospin_switch; } }

    #endregion

    #region Playerdata 相關 
     
    public void addPlayerData(uint net_id, cs_player_data player_data)
    {
        // An existing entry for the same net ID is replaced. The warning appears only in debug
        // builds, so adding twice simply overwrites.
        if (_player_data.ContainsKey(net_id))
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning("其他玩家資訊尚未被清除");
            }
            _player_data.Remove(net_id);
        }

        _player_data.Add(net_id, player_data);
    }
    /// <summary>
    /// 取得某離開的玩家資料
    /// </summary>
    /// <param name="net_id"></param>
    /// <returns></returns>
    public cs_player_data GetPlayDataFromNetID(uint net_id)
    {
        // 回傳自己
        cs_player_self_data _self = cs_player_self_data.getInstance;
        // The local player is returned from the singleton before the dictionary is checked, so a
        // lookup with the local net ID never returns null here.
        if (_self.net_id == net_id)
        {
            return _self;
        }
        // Missing players give null, and the diagnostics print only in debug builds, so callers
        // must handle a null result themselves.
        if (null == _player_data)
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogError("_slots_player_data is null");
            }
            return null;
        }
        else if (!_player_data.ContainsKey(net_id))
        {
            if (GameConfig.DEBUG)
            {
                Debug.LogWarning(string.Format("_slots_player_data unknow key {0}", net_id));
            }
            return null;
        }
        return _player_data[net_id];
    }

    /// <summary>
    /// 清除所有玩家資料。
    /// </summary>
    public void ClearPlayerData()
    {
        // Clears only this object's player map. SelfStandUp also clears FH2Data's copy.
        _player_data.Clear();
    }

    #endregion

    private void Log(int type, object message)
    {

        // type indexes the per-packet logging flags. A code outside that table's range would throw
        // instead of being skipped.
        if (FH2Def.IS_LOG_FROM_SOCKET_ID[type])
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// Notification types checked in OnNotify's switch. Type 0 matches no case and is only logged.
    /// </summary>
    public class NotifyID
    {
        public const int NOTIFY_ID_NONE = 0;
        public const int NOTIFY_ID_SIT = 1;
        public const int NOTIFY_ID_STAND_UP = 2;
        public const int NOTIFY_GACHA_REDDOT = 3;
        public const int NOTIFY_CARDBAG_REDDOT = 4;
    }
}
