/*
 * Client-side controller for a multi-seat slot table. It decodes server packets for seating,
 * spins, free spins, bonus and gamble rounds, and jackpots, stores the decoded state, and forwards
 * results to the game display and to subject observers. InitCallbackFunctions binds each server
 * function id to an onSvr_ handler; each handler reads its payload fields strictly in wire order,
 * checks the seat index, then branches on whether the seat is the local player's. setMachineConfig
 * must run before the join-game response arrives, because that handler fills the config's bet list
 * and returns without reading when no config exists. The seat buffer, where 0 marks an empty seat,
 * is shared by the seating handlers, checkSitDown and the seat lookups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cs_classic_control : GameControlBase
{
	public cs_classic_control(int type):base(type)
	{	
	}
	
    /// <summary>
    /// Built by setMachineConfig from the slot XML data; it stays null until then, and Initialize
    /// clears it again.
    /// </summary>
    cs_slots_machine_config _machine_config = null;
    public cs_slots_machine_config getMachineConfig
    {
        get { return _machine_config; }
    }
	
	/// <summary>
	/// Maps each machine index to the symbol bytes of its starting board, rebuilt from scratch on
	/// every join-game response.
	/// </summary>
	Dictionary<int,int[]> _slots_start_layout = null;
	public Dictionary<int,int[]> getStartLayout
	{
		get{ return _slots_start_layout; }
	}//取得遊戲初始盤面
	
    /// <summary>
    /// Latest decoded spin result per seat index; every spin or free-spin packet overwrites the
    /// entry for its seat, so it only ever holds the most recent round for that seat.
    /// </summary>
    cs_slots_result_data[] _slots_result_data = new cs_slots_result_data[cs_define_server.GAME_MAX_PLAYER_COUNT];
    public cs_slots_result_data[] getResultData
    {
        get { return _slots_result_data; }
    }
	
	/// <summary>
	/// Filled alongside the start layout in the join response: one entry per machine whose symbol
	/// array is the very same array object stored in the layout dictionary, plus that machine's
	/// ShowType data.
	/// </summary>
	public cs_slots_result_data[] getStartResultData{get;private set;}//取得初始spin結果(用於初始化圖格)

	public uint[] getNetIdFromSeatId
	{
		get{ return _slots_seat_buf;}
	}
	/// <summary>
	/// Indexed by seat id and holding the net id sitting there; 0 means the seat is empty, which is
	/// what checkSitDown scans for.
	/// </summary>
	uint[] _slots_seat_buf = new uint[GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE];
	
	/// <summary>
	/// Linear scan returning the first seat whose stored net id matches; with net id 0 this returns
	/// the first empty seat, and with no match it returns SEAT_NOT_EXISTENT cast to int.
	/// </summary>
	public int getSeatIdFromNetId(uint net_id)
	{
		for(int i = 0 ;i < GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE ; ++i)
		{
			if(_slots_seat_buf[i] == net_id )
			{
				return i;
			}
		}
		return (int)cs_define_server.SEAT_NOT_EXISTENT;
	}		
	
	/// <summary>
	/// Other players' data keyed by net id; the local player is never looked up here because
	/// getSlotsPlayerData answers for it from the self singleton first.
	/// </summary>
	Dictionary<uint, cs_player_data> _slots_player_data = new Dictionary<uint, cs_player_data>();
	public void addSlotsPlayerData(uint net_id, cs_player_data player_data)
	{
		// A leftover entry for the same net id is removed before adding, since Dictionary.Add
		// throws on a duplicate key; the new data always replaces the old.
		if(_slots_player_data.ContainsKey(net_id))
		{
			if (GameConfig.DEBUG)
				Debug.LogWarning("其他玩家資訊尚未被清除");
            _slots_player_data.Remove(net_id);
		}
        _slots_player_data.Add(net_id, player_data);
	}
    public cs_player_data getSlotsPlayerData(uint net_id)
    {
        // The local player is checked before the dictionary, so a call with one's own net id
        // always returns the singleton, even right after Initialize.
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        if (self_data.net_id == net_id)
            return self_data;
        if (_slots_player_data == null)
        {
            Debug.LogError("_slots_player_data is null");
            return null;
        }
        // An unknown id returns null with a warning instead of throwing, so callers must handle
        // null.
        if (!_slots_player_data.ContainsKey(net_id))
        {
            Debug.LogWarning(string.Format("_slots_player_data unknow key {0}",net_id));
            return null;
        }
        return _slots_player_data[net_id];
    }
    /// <summary>
    /// Set only by selfSitDown and cleared by selfStandUp and Initialize.
    /// </summary>
    bool _is_sitdown = false;
    public bool isSitDown
    {
        get{return _is_sitdown;}
    }

    //是否進入BonusGame
    bool _is_inBonus = false;
    public bool isInBonus
    {
        get { return _is_inBonus; }
    }

    //是否快速轉動
    bool _is_fastSpin = false;
    public bool isFastSpin
    {
        get { return _is_fastSpin; }
        set { _is_fastSpin = value; }
    }

    /// <summary>
    /// When true, the idle and gamble-decision handlers set isAutoSpin and reset the timer instead
    /// of announcing idle, and own regular spins lower autoSpinCount.
    /// </summary>
    bool _autospin_switch = false;
    public bool AutoSpinSwitch
    {
        get { return _autospin_switch; }
        set { _autospin_switch = value; }
    }

    //是否結束免費旋轉
    bool _endFreeSpin = false;
    public bool isEndFreeSpin
    {
        get { return _endFreeSpin; }
        set { _endFreeSpin = value; }
    }

    //是否正在旋轉
    bool _is_spin = false;
    public bool isSpin
    {
        get { return _is_spin; }
    }

    /// <summary>
    /// Frame delay chosen by the handlers: 5 after a paying own spin, 20 after a non-paying one, 15
    /// on entering an own bonus game.
    /// </summary>
    int _autospin_delay_frame = 0;
    public int AutoSpinDelayFrame
    {
        get { return _autospin_delay_frame; }
        set { _autospin_delay_frame = value; }
    }

    /// <summary>
    /// Reset to 0 whenever an own round finishes with the auto-spin switch on.
    /// </summary>
    int _autospin_timer = 0;
    public int AutoSpinTimer
    {
        get { return _autospin_timer; }
        set { _autospin_timer = value; }
    }

    bool _is_autospin = false;
    public bool isAutoSpin
    {
        get { return _is_autospin; }
        set { _is_autospin = value; }
    }

    /// <summary>
    /// Remaining auto spins; each own regular spin with the switch on and a count of at least 1
    /// lowers it by one.
    /// </summary>
    int _auto_spin_count = 0;
    public int autoSpinCount
    {
        get { return _auto_spin_count; }
        set { _auto_spin_count = value; }
    }
    /// <summary>
    /// Taken from the high 16 bits of the info word in the last free-spin packet, for any seat.
    /// </summary>
    int spined_count = 0;
    public int spinedCount
    {
        get { return spined_count; }
        set { spined_count = value; }
    }

    /// <summary>
    /// Starts at 1, grows by 50 per tryJoinOtherRoom call and returns to 1 when the local player
    /// sits down.
    /// </summary>
    int _try_join_other_counter = 1;

    /// <summary>
    /// Resets per-table state before a new table session; arrays and the dictionary are reallocated
    /// rather than cleared, so references handed out earlier keep the old contents. The bonus,
    /// free-spin end, spun count and join counter fields keep their values here.
    /// </summary>
    public override void Initialize()
    {
        _machine_config = null;
        _is_sitdown = false;
        _change_room = false;
        _joinOtherTable = false;
        _slots_result_data = new cs_slots_result_data[GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE];
        _slots_seat_buf = new uint[GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE];
        _slots_player_data = new Dictionary<uint, cs_player_data>();

        //是否正在旋轉
        _is_spin = false;

        _autospin_switch = false;
        _autospin_timer = 0;
        //是否正在自動旋轉
        _is_autospin = false;

        _auto_spin_count = 0;

        _is_fastSpin = false;
    }

	protected override void InitCallbackFunctions()
	{
        // Each server function id is routed to one handler; the fast and normal variants share one
        // decoder and differ only in the fastspin flag they pass.
        SetCallbackFunc(cs_define_server.FUNC_REQUIRE, onSvr_require);
        SetCallbackFunc(cs_define_server.FUNC_JOINGAMERESPONSE, onSvr_joinGameResponse);
        SetCallbackFunc(cs_define_server.FUNC_DO_MACHINE_SPIN, onSvr_doMachineSpin);
        SetCallbackFunc(cs_define_server.FUNC_DO_MACHINE_FASTSPIN, onSvr_doMachineFastSpin);
        SetCallbackFunc(cs_define_server.FUNC_DO_MACHINE_BONUSGAME, onSvr_doMachineBonusGame);
        SetCallbackFunc(cs_define_server.FUNC_DO_MACHINE_FREE_SPIN, onSvr_doMachineFreeSpin);
        SetCallbackFunc(cs_define_server.FUNC_DO_MACHINE_FREE_FASTSPIN, onSvr_doMachineFreeFastSpin);
        SetCallbackFunc(cs_define_server.FUNC_DO_MACHINE_IDLE, onSvr_doMachineIdle);
        SetCallbackFunc(cs_define_server.FUNC_DO_MACHINE_GAMBLEDECISION, onSvr_doMachineGambleDecision);
        SetCallbackFunc(cs_define_server.FUNC_DO_MACHINE_ENTER_GAMBLE, onSvr_doMachineEnterGamble);
        SetCallbackFunc(cs_define_server.FUNC_DO_MACHINE_GAMBLE, onSvr_doMachineGamble);
        SetCallbackFunc(cs_define_server.FUNC_DO_MACHINE_COLLECT_GAMBLEBANK, onSvr_doMachineCollectGambleBank);
        SetCallbackFunc(cs_define_server.FUNC_DO_MACHINE_FREE_SPIN_END, onSvr_doMachineFreeSpinEnd);
        SetCallbackFunc(cs_define_server.FUNC_UPDATE_JACKPOT_COINS, onSvr_updateJackpotCoins);
        SetCallbackFunc(cs_define_server.FUNC_DO_SHOW_MACHINEJPINFO, onSvr_doShowMachineJpInfo);
    }

    /// <summary>
    /// Server響應client
    /// </summary>
    /// <param name="prt"></param>
    public void onSvr_require(TcpNet.FlashResponseBase prt)
    {
        // The three header fields are read first for every event type, so the later fields line up
        // no matter which case runs.
        uint eventType = prt.readUnsignedShort();
		int netId = prt.readInt();
		int seatId = prt.readInt();
        if(eventType < 0 || eventType >= cs_define_server.FUNC_REQUIRE_TYPE_NUM)
            return;
	
        switch (eventType)
        {
            case cs_define_server.FUNC_REQUIRE_TYPE_SITDOWN:
                if (seatId < 0 || seatId >= _slots_seat_buf.Length)
                    break;

                uint sitDown_net_id = (uint)netId;
                int sitDown_sid = seatId;

                if (GameConfig.DEBUG)
                    Debug.Log("server 通知 client 有玩家坐下 net id: " + sitDown_net_id + " seat id: " + sitDown_sid);
                
                cs_player_self_data self_data = cs_player_self_data.getInstance;

                // Three cases: the sitter is the local player; someone else took the seat the
                // local player had requested (ReadySeatID), which sends checkSitDown straight to
                // the change-table path and returns at once; or another player sat down, which is
                // broadcast to observers as [net id, seat id].
                if (self_data.net_id == sitDown_net_id)
				{
                    // 我自己坐下
                    selfSitDown(sitDown_sid);
				}
				else if (self_data.ReadySeatID == sitDown_sid)
				{
                    // 自己請求要坐的時候被別人先坐下了
                    checkSitDown(true);
                    return;
				}
				else
				{
                    // 別人坐下
                    ArrayList list = new ArrayList();
                    list.Add(sitDown_net_id);
                    list.Add(sitDown_sid);
                    InGameTableSubject.Instance.SubjectNotify(cs_subject_notify_msg.NTY_OHTEA_SIT, list);
				}
				
                // Records the occupant for the self and other-player cases, so later scans see the
                // seat as taken.
                _slots_seat_buf[seatId] = sitDown_net_id;
                break;

            //離線通知其它玩家自己離開座位(伺服器自動操作)
            case cs_define_server.FUNC_REQUIRE_TYPE_STANDUP:
                if (seatId < 0 || seatId >= _slots_seat_buf.Length)
                    break;
                uint standUp_net_id = (uint)netId;
                int standUp_sid =seatId;

                if(GameConfig.DEBUG)
                    Debug.Log("server 通知 client 有玩家離座 net id: "+standUp_net_id+" seat id: "+standUp_sid);

                self_data = cs_player_self_data.getInstance;

                // For the local player only the seat entry below is cleared; the local seat state
                // changes only through selfStandUp.
                if (self_data.net_id == standUp_net_id)
                {
                    //離座
                }
                else
                {
                    // 別人離座
                    cs_main.getInstance.getPM.initDisplayInfo(standUp_sid);

                    ArrayList list = new ArrayList();
                    list.Add(standUp_sid);
                    InGameTableSubject.Instance.SubjectNotify(cs_subject_notify_msg.NTY_OTHER_STANDUP, list);
                }
				
                // Writing 0 marks the seat as empty for checkSitDown and getSeatIdFromNetId.
                _slots_seat_buf[seatId] = 0;
                break;

            case cs_define_server.FUNC_REQUIRE_TYPE_BONUSGAME_END:
                //BonusGame結束
                if(GameConfig.DEBUG)
                    Debug.Log("通知 client 完成 bonus, 可以切回到房間畫");
                // Leaving the bonus clears the flag and asks the server to return to the hall
                // through a GO_HALL action with zero arguments.
                _is_inBonus = false;
                cs_net_sender_slots.getInstance.sendAction(cs_define_server.REQUEST_TYPE_GO_HALL, 0, 0);
                break;
            case cs_define_server.FUNC_REQUIRE_TYPE_BUYPLAYBET_RESPONSE:
                //通知client 購買下注金額資格的回應
                if(GameConfig.DEBUG)
                    Debug.Log("通知 client 購買下注金額資格的回應");
                break;
            case cs_define_server.FUNC_REQUIRE_TYPE_BUYPLAYMUL_UPDATE:
                if(GameConfig.DEBUG)
                    Debug.Log("通知 client 更新購買下注金額的資格");
                // For this event the netId header field is passed to setBuyPlayBet as a value, not
                // as a player id.
                cs_xml_data.getInstance.setBuyPlayBet((uint)netId);
                break;
            default:
                if (GameConfig.DEBUG)
                    Debug.LogError("onSvr_require : " + eventType);
                break;
        }
    }

    /// <summary>
    /// 使用者請求加入遊戲的回應
    /// 所有座位資料
    /// 所有可押注金額資料
    /// 機台數量
    /// </summary>
    /// <param name="prt"></param>
    public void onSvr_joinGameResponse(TcpNet.FlashResponseBase prt)
	{
        // The bet list is written into the machine config, so setMachineConfig must have run
        // first; otherwise the packet is left unread.
        if (_machine_config == null)
        {
            Debug.LogError("_machine_config is null");
            return;
        }
		int i = 0;
		// Read only to advance past this byte before bet_size.
		int temp = prt.readByte();//軟體版本號
		
		int bet_size = prt.readByte();
		// Seat occupancy arrives as one uint per seat, always GAME_MAX_PLAYER_COUNT entries,
		// before the bet list even though bet_size was read first.
		for(i = 0 ; i < cs_define_server.GAME_MAX_PLAYER_COUNT; i++)
		{
            //座位上的人
			uint seatBufData = prt.readUint();
			_slots_seat_buf[i] = seatBufData;

            if (GameConfig.DEBUG)
                Debug.Log(string.Format("座位狀態:{0}/{1}",i,seatBufData));	
		}

        //可押注金額
		_machine_config.bet_buffer = new uint[bet_size];
		for(i = 0 ; i < bet_size; i++)
		{
			_machine_config.bet_buffer[i] = prt.readUint();
            if (GameConfig.DEBUG)
                Debug.Log(string.Format("押注{0}/{1}", i, _machine_config.bet_buffer[i]));	
		}
        if (_machine_config.bet_buffer.Length <= 0)
	    {
            Debug.LogError("_machine_config.bet_buffer size null");
		}

        int machineNum = prt.readByte();//機台數量
        if (GameConfig.DEBUG)
            Debug.Log(string.Format("機台數量:{0}", machineNum));	

        //取得遊戲初始盤面
        getStartResultData = new cs_slots_result_data[machineNum];
        _slots_start_layout = new Dictionary<int,int[]>();
	    for(i = 0 ; i < machineNum; i++)
	    {
			int layout_size = prt.readByte();//盤面大小
			
            if (GameConfig.DEBUG)
                Debug.Log(string.Format("layout_size:{0}", layout_size));	

            int[] layout_data = new int[layout_size];
			for(int j = 0 ; j < layout_size ; ++j)
			{
				layout_data[j] = prt.readByte();
                if (GameConfig.DEBUG)
                    Debug.Log(string.Format("layout:{0}", layout_data[j]));
			}
			// Keys 0..machineNum-1 are unique, so Add cannot hit a duplicate. The same int array
			// is shared by this dictionary and the start result entry, so a change through either
			// is seen by both.
			_slots_start_layout.Add(i,layout_data);
            getStartResultData[i] = new cs_slots_result_data();
            getStartResultData[i].source_symbol_types = layout_data;
	    }

        // 讀取ShowType
        int layMachineNum = prt.readByte();
        if (layMachineNum != machineNum)
            Debug.LogError("Show type 和 layout 的 machineNum 不符");

        for (i = 0; i < layMachineNum; i++)
        {
            // Stops at the number of start results allocated above, since there is no entry to
            // write into past that.
            if (i > getStartResultData.Length - 1)
                break;

            int showTypeSize = prt.readByte();
            getStartResultData[i].ShowTypeSize = showTypeSize;
            getStartResultData[i].ShowType = new int[showTypeSize];
            getStartResultData[i].ShowDataA = new long[showTypeSize];
            getStartResultData[i].ShowDataB = new long[showTypeSize];
            for (int j = 0; j < showTypeSize; j++)
            {
                // Each entry is a WORD type followed by two DWORDLONG values, stored in three
                // parallel arrays at the same index.
                int type = prt.readC_WORD();
                getStartResultData[i].ShowType[j] = type;
                getStartResultData[i].ShowDataA[j] = prt.readC_DWORDLONG();
                getStartResultData[i].ShowDataB[j] = prt.readC_DWORDLONG();
            }
        }

        // With the seat buffer now current, tries to claim the reconnect seat or a free seat, or
        // falls back to changing table.
        checkSitDown();
	}

    /// <summary>
    /// 別人spin
    /// </summary>
    /// <param name="prt"></param>
    public void onSvr_doMachineSpin(TcpNet.FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.LogWarning("=== 一般spin ===");
        // Normal spins share the fast-spin decoder with fastSpin false; the flag only ends up in
        // the result's fastspin field.
        doMachineFastSpin(prt, false);
    }
    public void onSvr_doMachineFastSpin(TcpNet.FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.LogWarning("=== 一般fast spin ===");
        doMachineFastSpin(prt, true);
    }
    /// <summary>
    /// Handles a spin for any seat. It decodes and stores the result, passes it to the display with
    /// the free-spin flag false, and notifies NTY_MACHINE_SPIN. comboSpin only decides whether the
    /// auto-spin count is lowered, and no caller here passes it.
    /// </summary>
    private void doMachineFastSpin(TcpNet.FlashResponseBase prt, bool fastSpin , bool comboSpin = false)
    {
        int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("Spin :" + seat_id + ", Fastspin :"+ fastSpin + ",  Combospin = " + comboSpin);

        if (seat_id < 0 || seat_id >= GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE)
            return;

        cs_player_self_data my_player_data = cs_player_self_data.getInstance;
        if(my_player_data == null)
        {
            return;
        }

        // The result body follows the seat byte directly, so it must be read before anything else
        // in this packet.
        _slots_result_data[seat_id] = readPacket_spinResult(prt, fastSpin);

        // 通知遊戲主體
        cs_main.getInstance.getPM.setSpinInfo(seat_id, _slots_result_data[seat_id], false);

        // Observers receive [seat] for other seats, and for the local seat either [seat, true,
        // remaining] when auto-spin is active or [seat, false]. Example: with the switch on and a
        // count of 3 they get [seat, true, 2], and the count stays at 2.
        ArrayList list = new ArrayList();
        list.Add(seat_id);
        if (seat_id == my_player_data.SeatID)
        {
            // 我自己
            _is_spin = true;

            cs_main.getInstance.getCsAudioM.openBGMusicVol(true);

            if (_autospin_switch && _auto_spin_count >= 1)
            {
                list.Add(true);
                if (!comboSpin) _auto_spin_count--;
                list.Add(_auto_spin_count);
            }
            else
                list.Add(false);

            // A paying spin shortens the auto-spin delay to 5 frames; otherwise it is 20.
            if (_slots_result_data[seat_id].win_line_value > 0)
                _autospin_delay_frame = 5;
            else
                _autospin_delay_frame = 20;
        }
        GameStateSubject.Instance.SubjectNotify(cs_subject_notify_msg.NTY_MACHINE_SPIN, list);
    }

    /// <summary>
    /// 有人進入Bonus game
    /// </summary>
    /// <param name="prt"></param>
    public void onSvr_doMachineBonusGame(TcpNet.FlashResponseBase prt)
    {
        int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("BonusGame :" + seat_id);

        if (seat_id < 0 || seat_id >= GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE)
            return;

        cs_player_self_data my_player_data = cs_player_self_data.getInstance;
        if(my_player_data == null)
        {
            return;
        }

        // All bonus fields are read before the seat branch, so they are consumed for every seat
        // even though only the local player's branch uses them.
        uint combo_level = prt.readUint();//Y (1~N)
        int bonus_level = prt.readByte();//A (0~2)
        long play_bet_total_bonus = (long)prt.readDouble();

        int triggerWinMultiple = prt.readByte();
        int onlineWinMaxMultiple = prt.readInt();
        int triggerTransID = prt.readInt();

        // 通知遊戲主體
        if (seat_id == my_player_data.SeatID)
        {
            // 我自己
            _is_inBonus = true;
            cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);

            // The uint and int values are widened to long so all four can travel in one array, in
            // the order total bonus, combo level, max multiple, transaction id.
            long[] bonusData = { play_bet_total_bonus, combo_level, onlineWinMaxMultiple, triggerTransID };
            cs_main.getInstance.getPM.setBonusGameInfo(bonus_level, triggerWinMultiple, bonusData);
            _autospin_delay_frame = 15;
        }
        else
        {
            // 別人
            ArrayList list = new ArrayList();
            list.Add(seat_id);
            GameStateSubject.Instance.SubjectNotify(cs_subject_notify_msg.NTY_SHOW_BONUS_GAME, list);
        }
    }

    /// <summary>
    /// 某人FreeSpin
    /// </summary>
    /// <param name="prt"></param>
    public void onSvr_doMachineFreeSpin(TcpNet.FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.LogWarning("==="+"__ onSvr_doMachineFreeSpin __"+"===");
        doMachineFreeSpin(prt, false);
    }

    public void onSvr_doMachineFreeFastSpin(TcpNet.FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.LogWarning("===__ onSvr_doMachineFreeFastSpin __===");
        doMachineFreeSpin(prt, true);
    }

    private void doMachineFreeSpin(TcpNet.FlashResponseBase prt, bool fastspin , bool comboSpin = false)
    {
        int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("FreeSpin :" + seat_id);

        if (seat_id < 0 || seat_id >= GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE)
            return;

        cs_player_self_data my_player_data = cs_player_self_data.getInstance;
        if (my_player_data == null)
        {
            return;
        }

        // The info word packs the spun count in its high 16 bits and the remaining count minus one
        // in its low byte. Example: 0x00030004 gives spined_count 3 and free_spin_info 0x04 + 1 =
        // 5; a low byte of 0 gives 1, which marks the last free spin.
        int free_spin_info = prt.readInt();
        spined_count = free_spin_info >> 16;
        free_spin_info = (free_spin_info & 0xff) + 1;
        if (GameConfig.DEBUG)
            Debug.Log("FreeSpin 剩餘次數:" + free_spin_info);

        // Consumed here because the spin result follows it in the packet.
        int spintype = prt.readByte();

        // 通知遊戲主體
        if (seat_id == my_player_data.SeatID)
        {
            // 我自己
            if (cs_main.getInstance.getCsAudioM.hasMusic((int)cs_audio_manager.MUSIC_TYPE.FS_BG_MUSIC))
                cs_main.getInstance.getCsAudioM.playBGMusic((int)cs_audio_manager.MUSIC_TYPE.FS_BG_MUSIC);
            // Set before the spin result is decoded, so anything checking isEndFreeSpin during
            // this spin treats it as the final one.
            if (free_spin_info == 1)
            {
                _endFreeSpin = true;
            }
        }

        _slots_result_data[seat_id] = readPacket_spinResult(prt, fastspin);

        // 通知遊戲主體
        cs_main.getInstance.getPM.setSpinInfo(seat_id, _slots_result_data[seat_id], true);

        if (seat_id == my_player_data.SeatID)
        {
            _is_spin = true;
            cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
        }

        // Runs for every seat's free spin, not only the local player's.
        cs_main.getInstance.getReConnectData.DisableReConnect();

    }

    /// <summary>
    /// Server的一次spin流程結束
    /// </summary>
    /// <param name="prt"></param>
    public void onSvr_doMachineIdle(TcpNet.FlashResponseBase prt)
    {
        int seat_id = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("idle :" + seat_id);

        if (seat_id < 0 || seat_id >= GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE)
            return;

        cs_player_self_data my_player_data = cs_player_self_data.getInstance;
        if(my_player_data == null)
        {
            return;
        }

        //通知遊戲主體

        if (seat_id == my_player_data.SeatID)
        {
            // The server marks the round as over. Without auto-spin, observers get
            // NTY_MACHINE_IDLE and the background music volume is closed. With auto-spin, the
            // notice is replaced by setting isAutoSpin and restarting the timer. Idle packets for
            // other seats change nothing here.
            _is_spin = false;
            if (!_autospin_switch)
            {
                GameStateSubject.Instance.SubjectNotify
                    (cs_subject_notify_msg.NTY_MACHINE_IDLE, null);
                cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
            }
            else
            {
                _is_autospin = true;
                _autospin_timer = 0;
            }
        }
    }

    /// <summary>
    /// 某人開始進行比倍抉擇
    /// </summary>
    /// <param name="prt"></param>
    public void onSvr_doMachineGambleDecision(TcpNet.FlashResponseBase prt)
    {
        int seat_id = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("GambleDecision :" + seat_id);

        if (seat_id < 0 || seat_id >= GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE)
            return;

        cs_player_self_data my_player_data = cs_player_self_data.getInstance;
        if(my_player_data == null)
        {
            return;
        }

        //通知遊戲主體

        if (seat_id == my_player_data.SeatID)
        {
            // Same handling as the idle packet, but it announces NTY_MACHINE_GAMBLEDECISION when
            // auto-spin is off.
            _is_spin = false;
            if (!_autospin_switch)
            {
                GameStateSubject.Instance.SubjectNotify
                    (cs_subject_notify_msg.NTY_MACHINE_GAMBLEDECISION, null);
                cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
            }
            else
            {
                _is_autospin = true;
                _autospin_timer = 0;
            }
        }
    }

    /// <summary>
    /// 某人進入比倍遊戲，其中包含了比倍的結果
    /// </summary>
    /// <param name="prt"></param>
    public void onSvr_doMachineEnterGamble(TcpNet.FlashResponseBase prt)
    {
        int seat_id = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("EnterGamble :" + seat_id);

        if (seat_id < 0 || seat_id >= GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE)
            return;

        cs_player_self_data my_player_data = cs_player_self_data.getInstance;
        if(my_player_data == null)
        {
            return;
        }

        //通知遊戲主體

        if (seat_id == my_player_data.SeatID)
        {
            // The card value is read only for the local seat; for other seats nothing after the
            // seat byte is read.
            double card_num = prt.readDouble();//比倍中獎骰子的數值(目前是以1~13做為種子,目測之後可以正常顯示花色)
            ArrayList list2 = new ArrayList();
            list2.Add(card_num);
            GameStateSubject.Instance.SubjectNotify(cs_subject_notify_msg.NTY_MACHINE_ENTERGAMBLE, list2);
        }
    }

    /// <summary>
    /// 某人進行比倍的結果
    /// </summary>
    /// <param name="prt"></param>
    public void onSvr_doMachineGamble(TcpNet.FlashResponseBase prt)
    {
        int seat_id = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("Gamble :" + seat_id);

        if (seat_id < 0 || seat_id >= GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE)
            return;

        cs_player_self_data my_player_data = cs_player_self_data.getInstance;
        if(my_player_data == null)
        {
            return;
        }

        //通知遊戲主體
        if (seat_id == my_player_data.SeatID)
        {
            // Two flag bytes come before the card value, and observers receive [isWin, isMax,
            // card_num] in that order.
            bool isWin = prt.readByte() == 0 ? false : true;//Y 是否贏
            bool isMax = prt.readByte() == 0 ? false : true;//X 是否繼續比倍
            double card_num = prt.readDouble();//比倍中獎骰子的數值(目前是以1~13做為種子,目測之後可以正常顯示花色)
            ArrayList list2 = new ArrayList();
            list2.Add(isWin);
            list2.Add(isMax);
            list2.Add(card_num);
            GameStateSubject.Instance.SubjectNotify(cs_subject_notify_msg.NTY_MACHINE_GAMBLE, list2);
        }
    }

    /// <summary>
    /// 某人收取比倍
    /// </summary>
    /// <param name="prt"></param>
    public void onSvr_doMachineCollectGambleBank(TcpNet.FlashResponseBase prt)
    {
        int seat_id = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("GambleBank :" + seat_id);

        if (seat_id < 0 || seat_id >= GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE)
            return;

        cs_player_self_data my_player_data = cs_player_self_data.getInstance;
        if(my_player_data == null)
        {
            return;
        }

        //通知遊戲主體

        if (seat_id == my_player_data.SeatID)
        {
            // Observers receive the collected amount as the only list element.
            double coin_num = prt.readDouble();//玩家比倍後,所得到的分數
            ArrayList list2 = new ArrayList();
            list2.Add(coin_num);
            GameStateSubject.Instance.SubjectNotify(cs_subject_notify_msg.NTY_MACHINE_COLLECTGAMBLEBANK, list2);
        }
    }

    /// <summary>
    /// 某人的免費遊戲結束，包括改會上發行的點數
    /// </summary>
    /// <param name="prt"></param>
    public void onSvr_doMachineFreeSpinEnd(TcpNet.FlashResponseBase prt)
    {
        int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("FreeSpinEnd :" + seat_id);

        if (seat_id < 0 || seat_id >= GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE)
            return;

        cs_player_self_data my_player_data = cs_player_self_data.getInstance;
        if(my_player_data == null)
        {
            return;
        }

        // Both totals come before the seat branch, so they are read for every seat.
        int sumFS_Spin = prt.readInt();//免費旋轉遊戲獲得的次數
        double sum_fs_win = prt.readDouble();//免費旋轉遊戲總共得分

        if (seat_id == my_player_data.SeatID)
        {
            // The go-hall action is sent before observers are told NTY_MACHINE_FREE_SPIN_END with
            // [seat].
            cs_net_sender_slots.getInstance.sendAction(cs_define_server.REQUEST_TYPE_GO_HALL, 0, 0);
            // 我自己
            ArrayList list2 = new ArrayList();
            list2.Add(seat_id);
            GameStateSubject.Instance.SubjectNotify(cs_subject_notify_msg.NTY_MACHINE_FREE_SPIN_END, list2);

            cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
        }
        else
        {
            // 別人不理
        }
    }

    /// <summary>
    /// 更新JackPot資訊
    /// </summary>
    /// <param name="prt"></param>
    public void onSvr_updateJackpotCoins(TcpNet.FlashResponseBase prt)
    {
        //玩家剛進入遊戲或其他玩家spin後，會更新當前遊戲的jackpot資訊
        double coins = prt.readDouble();//Z 改組上Jackpot金額
        
        // 通知遊戲主體
        ArrayList list = new ArrayList();
        // PlayInfoSubject observers receive [coins] as a double.
        list.Add(coins);
        PlayInfoSubject.Instance.SubjectNotify(cs_subject_notify_msg.NTY_JOINGAME_JACKPOT, list);
    }

    /// <summary>
    /// New Slot OP
    /// </summary>
    /// <param name="prt"></param>
    public void onSvr_doShowMachineJpInfo(TcpNet.FlashResponseBase prt)
    {
        // count pairs follow, each an int type and a double amount; the amounts are kept in
        // arrival order and sent as a single double array in one list element.
        int count = prt.readInt();

        List<double> jpinfoList = new List<double>();
        for (int i = 0; i < count; ++i)
        {
            int type = prt.readInt();
            jpinfoList.Add(prt.readDouble());
        }
        double[] jpinfo = jpinfoList.ToArray();
        ArrayList list = new ArrayList();
        list.Add(jpinfo);
        GameStateSubject.Instance.SubjectNotify(cs_subject_notify_msg.NTY_STARTGAME_MJPINFO, list);
    }

    /// <summary>
    /// 自己坐下
    /// </summary>
    public void selfSitDown(int seat_id)
    {
        if (GameConfig.DEBUG)
            Debug.Log("自己坐下 : " + seat_id);

        // Setting ReadySeatID to -1 ends the pending request, so a later sit-down event for that
        // seat is no longer read as a lost seat; the join-other counter restarts at 1.
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        self_data.ReadySeatID = -1;
        self_data.SeatID = seat_id;

        _is_sitdown = true;

        resetTryJoinOtherCounter();
    }

    /// <summary>
    /// 自己離座
    /// </summary>
    public void selfStandUp()
    {
        if (GameConfig.DEBUG)
            Debug.Log("自己離桌");

        // Only local state is reset; the seat buffer keeps its entries while the other-player
        // dictionary is emptied.
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        self_data.SeatID = -1;

        _is_sitdown = false;
        _joinOtherTable = false;
        _slots_player_data.Clear();
    }

    /// <summary>
    /// With check_room false, it first tries the reconnect seat, then the lowest-numbered empty
    /// seat. It sends one SITDOWN request and records ReadySeatID, so onSvr_require can tell
    /// whether that seat was taken by someone else. With check_room true, or when every seat is
    /// occupied, it falls through to the change-table path.
    /// </summary>
    private void checkSitDown(bool check_room = false)
    {
        if (!check_room)
        {
            //如果為前一次離線的桌
            if (cs_main.getInstance.getReConnectData.isEnableReConnect)
            {
                int seat_id = cs_main.getInstance.getReConnectData.lastSeatID;
                // The reconnect seat is used only when it is below the seat count and still holds
                // 0; otherwise the normal scan runs.
                if (seat_id < GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE &&
                   _slots_seat_buf[seat_id] == 0)
                {
                    if (GameConfig.DEBUG)
                        Debug.Log("Reconnect跟server請求坐下 seat id : " + seat_id);

                    //對server發送要求坐下封包
                    cs_player_self_data.getInstance.ReadySeatID = seat_id;

                    cs_net_sender_slots.getInstance.sendAction
                        (cs_define_server.REQUEST_TYPE_SITDOWN,
                        seat_id, 0);

                    return;
                }
            }
            for (int i = 0; i < GameConfig.SLOTS_GAME_PLAYER_MAX_SIZE; ++i)
            {
                if (_slots_seat_buf[i] == 0)
                {
                    if(GameConfig.DEBUG)
                        Debug.Log("跟server請求坐下 seat id : " + i);
                    
                    //對server發送要求坐下封包
                    cs_player_self_data.getInstance.ReadySeatID = i;
                    
                    cs_net_sender_slots.getInstance.sendAction
                        (cs_define_server.REQUEST_TYPE_SITDOWN, 
                        i, 0);
                    
                    return;
                }
            }
        }

        if (GameConfig.DEBUG)
            Debug.LogWarning("沒空位了 ,換桌");
        // _change_room records that a table change is needed; the change-table UI message is
        // queued only when _joinOtherTable is already set.
        _change_room = true;
        if (_joinOtherTable)
        {
            ArrayList list = new ArrayList();
            list.Add(0); // index
            list.Add(cs_define_client.MSG_UI_TYPE_CHANGE_TABLE); // 訊息類型
            list.Add(false); // 不是用cmd
            cs_main.getInstance.getCsMM.addMessage
                (cs_define_client.CALLER_TYPE_TOURNAMENT, list, MsgUniqueType.NORMAL, null);
        }
    }

    public void resetTryJoinOtherCounter()
    {
        _try_join_other_counter = 1;
    }

    /// <summary>
    /// Raises the counter by 50 per call until it is at least 10000, then sends it with the
    /// request. From 1 the sent values go 51, 101, and so on; after 200 calls it reaches 10001 and
    /// stays there until resetTryJoinOtherCounter.
    /// </summary>
    public void tryJoinOtherRoom()
    {
        if (_try_join_other_counter < 10000)
        {
            _try_join_other_counter += 50;
        }

        cs_net_sender.getInstance.sendTryJoinOtherRoom(_try_join_other_counter);
    }
    
    /// <summary>
    /// Decodes one spin result in fixed wire order. The bonus, scatter, second board, amount-pay
    /// and ShowType sections are read only when their preceding flag or count says they are
    /// present, so each condition here must match what the server writes.
    /// </summary>
    private cs_slots_result_data readPacket_spinResult(TcpNet.FlashResponseBase prt, bool isfastspin)
    {
        cs_slots_result_data slots_data = new cs_slots_result_data();

        slots_data.fastspin = isfastspin;

        slots_data.play_bet = prt.readUint();//play bet
        if (GameConfig.DEBUG)
            Debug.Log("單線下注金額 : " + slots_data.play_bet);

        slots_data.play_line = prt.readByte();//line
        if (GameConfig.DEBUG)
            Debug.Log("下注線數 : " + slots_data.play_line);

        slots_data.play_mul = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("下注金額倍率 : " + slots_data.play_mul);

        int dataCount = prt.readByte();//symbol count
        if (GameConfig.DEBUG)
            Debug.Log("symbol_size : " + dataCount);

        // dataCount symbol bytes, one per board position; the same count also sizes the second
        // board read further down.
        slots_data.source_symbol_types = new int[dataCount]; //slot symbol
        string syt = string.Empty;
        for (int i = 0; i < dataCount; i++)
        {
            slots_data.source_symbol_types[i] = prt.readByte();
            syt += string.Format(" {0}", slots_data.source_symbol_types[i]);
        }
        if (GameConfig.DEBUG)
            Debug.Log(syt);

        slots_data.win_line_value = prt.readDouble();//win line value
        if (GameConfig.DEBUG)
            Debug.Log("連線贏得金額 : " + slots_data.win_line_value);

        slots_data.special_event = prt.readByte();//是否有特殊效果
        if (GameConfig.DEBUG)
            Debug.Log("特殊事件 : " + slots_data.special_event);

        slots_data.bonus = prt.readByte() == 0 ? false : true;//有無BONUS
        if (GameConfig.DEBUG)
            Debug.Log("有沒有 Bonus : " + slots_data.bonus);

        slots_data.scatter = prt.readByte() == 0 ? false : true;//有無Scatter
        if (GameConfig.DEBUG)
            Debug.Log("有沒有 Scatter : " + slots_data.scatter);

        // Each win line carries a line id, a symbol, a position count and that many position
        // bytes.
        slots_data.win_line_number = prt.readByte();
        int number = slots_data.win_line_number;//win line number
        if (GameConfig.DEBUG)
            Debug.Log("中獎線資訊,中了 : " + number);

        slots_data.win_line_datas = new SlotsWinLineData[number];
        string itemdata = string.Empty;
        for (int i = 0; i < number; i++)
        {
            slots_data.win_line_datas[i] = new SlotsWinLineData();
            slots_data.win_line_datas[i].win_line_id = prt.readByte();//win line ID
            slots_data.win_line_datas[i].win_symbol = prt.readByte();
            itemdata += string.Format("line {0} :", slots_data.win_line_datas[i].win_line_id);

            slots_data.win_line_datas[i].win_symbol_number = prt.readByte();
            slots_data.win_line_datas[i].win_locIDs = new int[slots_data.win_line_datas[i].win_symbol_number];
            for (int j = 0; j < slots_data.win_line_datas[i].win_symbol_number; j++)
            {
                slots_data.win_line_datas[i].win_locIDs[j] = prt.readByte();
                itemdata += string.Format(" {0}", slots_data.win_line_datas[i].win_locIDs[j]);
            }

            if (GameConfig.DEBUG)
                Debug.Log(itemdata);
            itemdata = string.Empty;
        }

        if (slots_data.bonus)
        {
            slots_data.win_bonus_data = new SlotsWinBonusData();

            slots_data.win_bonus_data.level = prt.readByte();//combo次數
            if (GameConfig.DEBUG)
                Debug.LogWarning("combo次數 : " + slots_data.win_bonus_data.level);

            // A bonus with zero line value is only logged; decoding continues as normal.
            if (slots_data.win_line_value == 0)
                Debug.LogError("error 盤面!!");

            int bData = prt.readByte();
            slots_data.win_bonus_data.loc = new int[bData];
            for (int i = 0; i < bData; i++)
            {
                slots_data.win_bonus_data.loc[i] = prt.readByte();
            }
        }

        if (slots_data.scatter)
        {
            slots_data.win_scatter_data = new SlotsWinScatterData();

            slots_data.win_scatter_data.level = prt.readByte();//幾個scatter

            int bData = prt.readByte();

            slots_data.win_scatter_data.loc = new int[bData];
            for (int i = 0; i < bData; i++)
            {
                slots_data.win_scatter_data.loc[i] = prt.readByte();
            }
        }

        // A positive value means a second board of dataCount bytes follows; the debug string keeps
        // the first board and appends this one after it.
        slots_data.vipAnim = (int)prt.readC_DWORD();

        if (slots_data.vipAnim > 0)
        {
            slots_data.source_symbol_types_first = new int[dataCount]; //slot symbol
            for (int i = 0; i < dataCount; i++)
            {
                slots_data.source_symbol_types_first[i] = prt.readByte();
                syt += string.Format(" {0}", slots_data.source_symbol_types_first[i]);
            }
            if (GameConfig.DEBUG)
                Debug.Log(syt);
        }

        slots_data.AmounPayCount = prt.readByte();
        // The multiplier short is present only when the count byte is non-zero.
        if (slots_data.AmounPayCount > 0)
        {
            slots_data.AmounPayMultiple = prt.readShort();
        }

        slots_data.ShowTypeSize = prt.readByte();
        // With a size of 0 the ShowType arrays stay unallocated.
        if (slots_data.ShowTypeSize > 0)
        {
            slots_data.ShowType = new int[slots_data.ShowTypeSize];
            slots_data.ShowDataA = new long[slots_data.ShowTypeSize];
            slots_data.ShowDataB = new long[slots_data.ShowTypeSize];
            for (int i = 0; i < slots_data.ShowTypeSize; i++)
            {
                slots_data.ShowType[i] = prt.readC_WORD();
                slots_data.ShowDataA[i] = prt.readC_DWORDLONG();
                slots_data.ShowDataB[i] = prt.readC_DWORDLONG();
            }
        }

        // Last field of the result, so the caller's next read starts right after it.
        slots_data.WildWinScale = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("Wild加倍倍率 : " + slots_data.WildWinScale);
        return slots_data;
    }

    /// <summary>
    /// Looks up the slot id for the table's bet id and copies that slot's XML settings into a new
    /// config; the bet list is filled in later by onSvr_joinGameResponse.
    /// </summary>
    public void setMachineConfig()
    {
        _machine_config = null;
        uint betid = cs_player_self_data.getInstance.table_Info.getBetID();
        int slotId = cs_xml_data.getInstance.getSlotID((int)betid);
        cs_slots_data_xml xml_data = cs_xml_data.getInstance.getSlotData(slotId);
        _machine_config = new cs_slots_machine_config();
        _machine_config.str_game_theme = xml_data.getThemeName;
        _machine_config.machine_type = xml_data.getMachineType;
        _machine_config.symbol_type_num = xml_data.getSymbolTypeNum;
        _machine_config.reel_num = xml_data.getReelNum;
        _machine_config.row_num = xml_data.getRowNum;
        _machine_config.max_bet_line = xml_data.getMaxBetLine;
        _machine_config.copper_big_win_mul = xml_data.getCopperBigWinMul;
        _machine_config.silver_big_win_mul = xml_data.getSilverBigWinMul;
        _machine_config.tournamentType = xml_data.getTournamentType;
        _machine_config.isTournament = xml_data.getIsTournament;
    }
}
