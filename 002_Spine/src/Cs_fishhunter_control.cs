/*
 * Receives the fish-hunter table's server messages and tracks the player's own seating. Handlers
 * are registered by message id; they track which network id holds each of four seats, keep skill
 * cooldowns and pass spawn, state, reward and title events to the main scene object when it
 * exists. While that object is null, spawn codes wait in a queue and a jackpot-ended flag is set;
 * SpawnFishForCall later drains the queue. A join message fills the seat table and then requests
 * the reconnect seat or the first empty seat. A lost seat or a full table sets the change-room
 * flag instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TcpNet;

public class cs_fishhunter_control : GameControlBase
{
    public cs_fishhunter_control(int type) : base(type) { }

    /// <summary>
    /// Message ids for incoming packets; InitCallbackFunctions binds each id except 0 to its
    /// handler.
    /// </summary>
    public class ProtocolFishHunterRecv
    {
        public const int GAMEPRT_FISHHUNTER_NONE = 0;
        public const int GAMEPRT_FISHHUNTER_SIT_RESULT = 1;
        public const int GAMEPRT_FISHHUNTER_UPDATE_JP_COINS = 2;
        public const int GAMEPRT_FISHHUNTER_STATE = 3;
        public const int GAMEPRT_FISHHUNTER_HITREWARD = 4;
        public const int GAMEPRT_FISHHUNTER_TITLE = 5;
        public const int GAMEPRT_FISHHUNTER_FISH_SPAWN = 6;
        public const int GAMEPRT_FISHHUNTER_JOIN = 7;
        public const int GAMEPRT_FISHHUNTER_REQUIRE = 8;
    }

    /// <summary>
    /// Spawn codes that arrived while the main scene object was null, kept in arrival order until
    /// SpawnFishForCall drains them.
    /// </summary>
    private Queue<int> FishSpwanQueue;
    /// <summary>
    /// Set by require type 3 when no scene object exists; SpawnFishForCall then drops jackpot-range
    /// codes. Only Initialize clears it.
    /// </summary>
    private bool JPdead;
    /// <summary>
    /// Skill id to required time, refilled by each sit result and read through SetSkillCD.
    /// </summary>
    private Dictionary<int, int> SkillCD = new Dictionary<int, int>();
    private bool _is_sitdown = false;
    private int _quickPlayID = -1;
    public int QuickPlayID { get { return _quickPlayID; } set { _quickPlayID = value; } }
    /// <summary>
    /// Indexed by seat 0 to 3, holding the occupant's network id, with 0 meaning empty. The getter
    /// hands out this same array, so callers see later changes until Initialize replaces it.
    /// </summary>
    private uint[] _seat_buf = new uint[4] { 0, 0, 0, 0 };
    public uint[] getNetIdFromSeatId { get { return _seat_buf; } }
    //取得座位資訊
    public int getSeatIdFromNetId(uint net_id)
    {
        // Linear scan that returns the first matching seat, or -1; passing 0 therefore finds the
        // first empty seat.
        for (int i = 0; i < 4; i++)
        {
            if (_seat_buf[i] == net_id)
                return i;
        }
        return -1;
    }

    public bool isSitDown { get { return _is_sitdown; } }
    /// <summary>
    /// Starts at 1, grows by 50 per tryJoinOtherRoom call and returns to 1 when the player sits
    /// down.
    /// </summary>
    private int _try_join_other_counter = 1;
    private bool _autospin_switch = false;
    public bool AutoSpinSwitch { get { return _autospin_switch; } set { _autospin_switch = value; } }

    Dictionary<uint, cs_player_data> _player_data = new Dictionary<uint, cs_player_data>();
    public void addPlayerData(uint net_id, cs_player_data player_data)
    {
        // An old entry is removed first because Dictionary.Add throws on a duplicate key.
        if (_player_data.ContainsKey(net_id))
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning("其他玩家資訊尚未被清除");
            _player_data.Remove(net_id);
        }
        _player_data.Add(net_id, player_data);

    }
    public cs_player_data getPlayerData(uint net_id)
    {
        // The own player is answered from the singleton, so own data never has to be stored in
        // _player_data.
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        //先判斷是否是自己
        if (self_data.net_id == net_id)
            return self_data;
        if (_player_data == null)
        {
            if (GameConfig.DEBUG)
                Debug.LogError("_slots_player_data is null");
            return null;
        }
        if (!_player_data.ContainsKey(net_id))
        {
            if (GameConfig.DEBUG)
                Debug.LogWarning(string.Format("_slots_player_data unknow key {0}", net_id));
            return null;
        }
        return _player_data[net_id];
    }

    private int _tempState = 0;
    private int _tempStateValue = 0;

    /// <summary>
    /// Resets per-table state before use; SkillCD and the last-state pair are left as they are
    /// here.
    /// </summary>
    public override void Initialize()
    {
        _is_sitdown = false;
        _change_room = false;
        _joinOtherTable = false;
        _seat_buf = new uint[4] { 0, 0, 0, 0 };
        _player_data = new Dictionary<uint, cs_player_data>();
        _autospin_switch = false;
        FishSpwanQueue = new Queue<int>();
        JPdead = false;
    }

    protected override void InitCallbackFunctions()
    {
        SetCallbackFunc((int)ProtocolFishHunterRecv.GAMEPRT_FISHHUNTER_SIT_RESULT, onSvr_getSitResult);
        SetCallbackFunc((int)ProtocolFishHunterRecv.GAMEPRT_FISHHUNTER_UPDATE_JP_COINS, onSvr_updateJP);
        SetCallbackFunc((int)ProtocolFishHunterRecv.GAMEPRT_FISHHUNTER_STATE, onSvr_getState);
        SetCallbackFunc((int)ProtocolFishHunterRecv.GAMEPRT_FISHHUNTER_HITREWARD, onSvr_getHitReward);
        SetCallbackFunc((int)ProtocolFishHunterRecv.GAMEPRT_FISHHUNTER_TITLE, onSvr_Title);
        SetCallbackFunc((int)ProtocolFishHunterRecv.GAMEPRT_FISHHUNTER_FISH_SPAWN, onSvr_FishSpawn);
        SetCallbackFunc((int)ProtocolFishHunterRecv.GAMEPRT_FISHHUNTER_JOIN, onSvr_onJoin);
        SetCallbackFunc((int)ProtocolFishHunterRecv.GAMEPRT_FISHHUNTER_REQUIRE, onSvr_Require);
    }

    private void onSvr_getSitResult(FlashResponseBase prt)
    {

        // Payload is a count followed by that many (skill id, required time) pairs. SkillCD is
        // cleared first, so a skill id repeated within one message makes Add throw.
        int SkillCount = prt.readC_int();
        int[] SkillID = new int[SkillCount];
        int[] SkillRequireTime = new int[SkillCount];

        SkillCD.Clear();
        for (int i = 0; i < SkillCount; i++)
        {
            SkillID[i] = prt.readC_int();
            SkillRequireTime[i] = prt.readC_int();
            SkillCD.Add(SkillID[i], SkillRequireTime[i]);
        }
        if (GameConfig.DEBUG)
            Debug.Log("Get Sit Result");
    }
    private void onSvr_updateJP(FlashResponseBase prt)
    {
        // The value is sent to the scene object when there is one and is published as event 1007
        // in either case.
        double _get_jack_pot = prt.readDouble();
        if(cs_fishhunter_main.getInstance != null)
            cs_fishhunter_main.getInstance.UpdateJackPot(_get_jack_pot);

        PlayInfoSubject.Instance.SubjectNotify(1007, new System.Collections.ArrayList() { _get_jack_pot });
    }

    private void onSvr_getState(FlashResponseBase prt)
    {
        var tempstate = prt.readC_int();
        var tempvalue = prt.readC_int();

        // The acknowledgement goes out before the duplicate check, so a repeated state is still
        // acknowledged.
        cs_net_sender_fishhunter.getInstance.sendStateChack(tempstate);

        // Only an exact repeat of the last (state, value) pair is rejected. Because selfStandUp
        // resets the pair to 0,0, a first state of 0 with value 0 after standing up is also
        // rejected.
        if (_tempState == tempstate && _tempStateValue == tempvalue)
        {
            Debug.LogError("Identical state from server. State: " + tempstate + " value: " + tempvalue);
            return;
        }
        _tempState = tempstate;
        _tempStateValue = tempvalue;
        switch (tempstate)
        {
            case (int)TimeState.TimeOut:
                {
                    if (cs_fishhunter_main.getInstance != null)
                        cs_fishhunter_main.getInstance.TimeOut();
                    break;
                }
            case (int)TimeState.FishborrnDelay:
                {

                    // Unlike TimeOut and FishTide, a spawn without a scene object is kept for
                    // SpawnFishForCall rather than dropped.
                    if (cs_fishhunter_main.getInstance == null)
                    {
                        FishSpwanQueue.Enqueue(tempvalue);
                        break;
                    }
                    cs_fishhunter_main.getInstance.FishBorn(tempvalue);
                    break;
                }
            case (int)TimeState.FishTide:
                if (cs_fishhunter_main.getInstance != null)
                    cs_fishhunter_main.getInstance.FishTideComing(tempvalue);
                break;
            case (int)TimeState.FishTideKill:
                break;
            default: break;
        }
        if (GameConfig.DEBUG)
            Debug.Log("Get State : " + tempstate + " Value : " + tempvalue);
    }
    private void onSvr_getHitReward(FlashResponseBase prt)
    {
        var seat = prt.readC_int();
        var FishCode = prt.readC_int();
        long reward = prt.readC_DWORDLONG();
        // Rewards of zero or less are ignored, so no death is shown for them.
        if (reward > 0 && cs_fishhunter_main.getInstance != null)
        {
            cs_fishhunter_main.getInstance.FishDead(seat, FishCode, reward);
        }
    }
    private void onSvr_Title(FlashResponseBase prt)
    {
        int seat = prt.readC_int();
        int title = prt.readC_int();
        long reward = prt.readC_DWORDLONG();
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        // With no scene object the whole message is discarded, neighbour money included.
        if (cs_fishhunter_main.getInstance == null)
            return;
        // Title 0 shows nothing. A prize coin is shown only when the title is in this player's own
        // seat.
        if (title != 0)
        {
            cs_fishhunter_main.getInstance.ShowTitle(title, seat);
            if (self_data.SeatID == seat)
            {
                cs_fishhunter_main.getInstance.PrizeCoinShow(title, reward);
            }
        }
        // Other seats get a money update whenever the reward is positive, even with title 0.
        if (self_data.SeatID != seat && reward > 0)
        {
            cs_fishhunter_main.getInstance.getfishhunter_menu.AddMoneyForNeighbor(seat, reward);
        }

        if (GameConfig.DEBUG)
            Debug.Log("Get Title");
    }
    private void onSvr_FishSpawn(FlashResponseBase prt)
    {
        // Each code is handed over as soon as it is read, or queued when there is no scene object.
        int fishCnt = prt.readC_int();
        int[] fish = new int[fishCnt];
        for (int i = 0; i < fishCnt; i++)
        {
            fish[i] = prt.readC_int();
            if (cs_fishhunter_main.getInstance == null)
            {
                FishSpwanQueue.Enqueue(fish[i]);
                continue;
            }
            cs_fishhunter_main.getInstance.FishBorn(fish[i]);
        }
    }

    /// <summary>
    /// Returns the stored required time for a skill id, or -1 when the sit result did not list it.
    /// </summary>
    public int SetSkillCD(int Key)
    {
        if (SkillCD.ContainsKey(Key))
            return SkillCD[Key];
        return -1;
    }

    public void SpawnFishForCall()
    {
        // FishBorn is called without a null check, so this must run only once the scene object
        // exists.
        while (FishSpwanQueue.Count > 0)
        {
            int Code = FishSpwanQueue.Dequeue();
            // Integer division picks out codes 2,000,000 to 2,099,999 (for example 2000005 /
            // 100000 = 20), which are dropped once the jackpot has ended. A code such as 1500005
            // gives 15 and is kept.
            if (JPdead && (Code / 100000) == 20)
            {
                if (GameConfig.DEBUG)
                    Debug.Log("No JP");
                continue;
            }
            cs_fishhunter_main.getInstance.FishBorn(Code);
        }
    }

    public void onSvr_Require(FlashResponseBase prt)
    {
        // Payload is a type followed by two values whose meaning depends on the type; a negative
        // type is ignored.
        int type = prt.readC_int();
        int value1 = prt.readInt();
        int value2 = prt.readInt();

        if (type < 0)
        {
            return;
        }
        switch (type)
        {
            case 1:
                //sit down
                {
                    // value1 is the seated network id and value2 the seat index.
                    uint net_id = (uint)value1;
                    int seat_id = value2;
                    if (GameConfig.DEBUG)
                        Debug.Log("server 通知 client 有玩家坐下 net id: " + net_id + " seat id: " + seat_id);

                    cs_player_self_data self_data = cs_player_self_data.getInstance;
                    // 是自己坐下
                    if (self_data.net_id == net_id)
                        selfSitDown(seat_id);
                    else if (self_data.ReadySeatID == seat_id)
                    {
                        //after request sit down, this seat is taken by another player
                        checkSitDown(true);
                        return;
                    }
                    else
                    {
                        ArrayList arr = new ArrayList();
                        arr.Add(net_id);
                        arr.Add(seat_id);
                        InGameTableSubject.Instance.SubjectNotify((int)PlayInfoSubject.EventTypes.onSitdown, arr);
                    }
                    _seat_buf[value2] = net_id;
                }
                break;
            case 2:
                {
                    uint net_id = (uint)value1;
                    int seat_id = value2;
                    if (GameConfig.DEBUG)
                        Debug.Log("server 通知 client 有玩家離座 net id: " + net_id + " seat id: " + seat_id);

                    cs_player_self_data self_data = cs_player_self_data.getInstance;
                    // When this player leaves, the display and broadcast are skipped, but the seat
                    // is still emptied below.
                    if (self_data.net_id != net_id)//自己離桌，自己會好好的靜靜的等待，責任不歸我
                    {
                        cs_main.getInstance.getPM.initDisplayInfo(seat_id);
                        InGameTableSubject.Instance.SubjectNotify((int)PlayInfoSubject.EventTypes.onStandup, new ArrayList() { seat_id });
                    }
                    _seat_buf[value2] = 0;
                }
                break;
            case 3:
                // The flag lets SpawnFishForCall filter queued jackpot codes once the scene
                // exists.
                if (cs_fishhunter_main.getInstance == null)
                {
                    JPdead = true;
                    break;
                }
                cs_fishhunter_main.getInstance.JackPotTimeOut();
                break;
            case 4:
                {
                    // Shooting is enabled only when value1 is 1; any other value disables it.
                    if (value1 == 1)
                        cs_fishhunter_main.getInstance.Shoot(true);
                    else
                    {
                        cs_fishhunter_main.getInstance.Shoot(false);
                        if (GameConfig.DEBUG)
                            Debug.Log(" Wrong State : " + value1);
                    }
                    break;
                }
            case 5: break;
            case 6:
                {
                    // value1 is the skill id; any nonzero value2 counts as success, and a failure
                    // only logs.
                    int tempID = value1;
                    bool skillresult = (value2 == 0) ? false : true;

                    if (skillresult)
                        cs_fishhunter_main.getInstance.UseSkill(tempID);

                    if (GameConfig.DEBUG)
                        Debug.Log("Get Skill Result");
                    break;
                }
            default:
                if (GameConfig.DEBUG)
                    Debug.LogError("onSvr_require : " + type);
                break;
        }
    }

    private void onSvr_onJoin(FlashResponseBase prt)
    {
        // Four network ids arrive in seat order, and a seat search follows at once.
        for (int i = 0; i < 4; i++)
        {
            _seat_buf[i] = prt.readC_DWORD(); //網路id
            if (GameConfig.DEBUG)
                Debug.Log(string.Format("座位狀態:{0}/{1}", i, _seat_buf[i]));
        }
        checkSitDown();
    }

    /// <summary>
    /// Clearing ReadySeatID ends the pending request, so a later sit notice for that seat is no
    /// longer taken as a conflict.
    /// </summary>
    public void selfSitDown(int seat_id)
    {
        if (GameConfig.DEBUG)
            Debug.Log("自己坐下 : " + seat_id);
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        self_data.ReadySeatID = -1;
        self_data.SeatID = seat_id;
        _is_sitdown = true;
        _try_join_other_counter = 1;
    }

    /// <summary>
    /// Resets the last-state pair and forgets other players' data so the next table starts fresh.
    /// </summary>
    public void selfStandUp()
    {
        if (GameConfig.DEBUG)
            Debug.Log("自己離桌");
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        self_data.SeatID = -1;
        _is_sitdown = false;
        _joinOtherTable = false;

        _tempState = 0;
        _tempStateValue = 0;
        _player_data.Clear();
    }

    /// <summary>
    /// Without check_room, it tries the reconnect seat first, then the lowest empty seat.
    /// ReadySeatID is stored before sendSit so that require type 1 can detect a lost seat. When no
    /// seat is found, or check_room is true, the change-room flag is set, and a script message is
    /// queued only if _joinOtherTable is set.
    /// </summary>
    private void checkSitDown(bool check_room = false)
    {
        if (!check_room)
        {
            if (cs_main.getInstance.getReConnectData.isEnableReConnect)
            {
                int seat_id = cs_main.getInstance.getReConnectData.lastSeatID;
                // The reconnect seat is requested only when it lies below 4 and is empty;
                // otherwise the normal scan runs.
                if (seat_id < 4 && _seat_buf[seat_id] == 0)
                {
                    if (GameConfig.DEBUG)
                        Debug.Log("Reconnect跟server請求坐下 seat id : " + seat_id);

                    cs_player_self_data.getInstance.ReadySeatID = seat_id;
                    cs_net_sender_fishhunter.getInstance.sendSit(seat_id);
                    return;
                }
            }
            for (int i = 0; i < 4; i++)
            {
                if (_seat_buf[i] == 0)
                {
                    if (GameConfig.DEBUG)
                        Debug.Log("跟server請求坐下 seat id : " + i);

                    cs_player_self_data.getInstance.ReadySeatID = i;
                    cs_net_sender_fishhunter.getInstance.sendSit(i);
                    return;
                }
            }
        }
        if (GameConfig.DEBUG)
            Debug.LogWarning("沒空位了 ,換桌");
        _change_room = true;
        if (_joinOtherTable)
        {
            ArrayList arg2 = new ArrayList();
            // The three arguments are a mode of 0, the value 2040 and a not-on-top flag.
            arg2.Add(0);//mode = 0;
            arg2.Add(2040);
            arg2.Add(false); //IsTop
            cs_main.getInstance.getCsMM.addMessage((int)cs_message_manager.ENUM_MESSAGE_TYPE.MT_call_script
                                               , arg2
                                               , MsgUniqueType.NORMAL
                                               , null);
        }
    }

    public void tryJoinOtherRoom()
    {
        // Calls send 51, 101, and so on, up to 10001; at 9951 the next call adds 50, and once the
        // counter reaches 10000 it stops growing.
        if (_try_join_other_counter < 10000)
            _try_join_other_counter += 50;
        cs_net_sender.getInstance.sendTryJoinOtherRoom(_try_join_other_counter);
    }
}
