/*
 * Client-side logic for a five-seat slot table. It registers one handler per server packet id and
 * reads each packet's fields in wire order. It stores seat occupancy, per-seat spin results and
 * running win totals, then passes events on to UI subjects, the process manager and audio.
 * Initialize resets table state, and setMachineConfig must build the machine config before the
 * join response is parsed. The join response fills seats, bets and start boards and then tries to
 * seat the local player. Spin-type handlers share readPacket_spinResult or
 * readPacket_multiSpinResult and route notifications by seat (self or other), slot id and game id.
 * A seat index of 0 to 4 is the key into every per-seat array.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using TcpNet;

/// <summary>
/// Game control for slot tables; every per-seat array here has five slots, and handlers reject seat
/// indexes outside 0..4 before indexing them.
/// </summary>
public class cs_game_control : GameControlBase
{

	/// <summary>
	/// Built by setMachineConfig from the XML slot data; onSvr_joinGameResponse refuses to parse
	/// while this is null and writes the received bet list into it.
	/// </summary>
	protected cs_slots_machine_config _machine_config;
    /// <summary>
    /// Replaced as a whole by onSvr_doMachineJpWinRate; null after Initialize until that packet
    /// arrives.
    /// </summary>
    private cs_slots_jp_winrate _jp_winrate;
	/// <summary>
	/// Net id of the player in each seat, indexed by seat; 0 marks an empty seat, which is what
	/// checkSitDown looks for when choosing a seat.
	/// </summary>
	protected uint[] _slots_seat_buf;
	/// <summary>
	/// Data for other players keyed by net id; the local player is served from cs_player_self_data
	/// instead and never needs an entry here.
	/// </summary>
	protected Dictionary<uint , cs_player_data> _slots_player_data;
	/// <summary>
	/// Latest parsed spin result per seat, overwritten by each spin, free spin, combo or multi spin
	/// packet for that seat.
	/// </summary>
	protected cs_slots_result_data[] _slots_result_data;
    /// <summary>
    /// Start board per machine index, filled only by the join response.
    /// </summary>
    protected Dictionary<int , int[]> _slots_start_layout;
    /// <summary>
    /// Allocated only in Initialize, so Initialize must run before any spin handler indexes it by
    /// seat.
    /// </summary>
    protected double[] _result_total_win;//公播金額
	/// <summary>
	/// Grows by 50 per tryJoinOtherRoom call and is set back to 1 when the local player sits down.
	/// </summary>
	protected int _try_join_other_counter;
	protected bool _is_sitdown;
	protected bool _is_inBonus;
    /// <summary>
    /// Last bonus level per seat; set by the bonus game packet, cleared to 0 when a seat is taken
    /// or left, and looked up by BonusStoryID2Subject.
    /// </summary>
    protected List<int> _bonusGameLevel; //對應 bonus_level 0:沒有 bonus

	protected bool _is_fastSpin;
	protected bool _is_spin;
	//=========== autospin============
	protected bool _autospin_switch;//自動轉開關
	protected int _autospin_delay_frame;
	protected int _autospin_timer;
	protected bool _is_autospin;
	protected int _auto_spin_count;
	protected bool _is_autospin_skip_msg;
	protected float _autospin_skip_time;
	protected float _bonusGameStartSkipTime;
	protected float _bonusGameEndSkipTime;
    /// <summary>
    /// Keyed by the integer ids listed in the constructor; only exposed through isAutoSpinSkip,
    /// nothing in this class reads it.
    /// </summary>
    protected Dictionary<int, bool> _is_autospin_skip;	//自動轉略過相關遊戲


    /// <summary>
    /// Sets up seat and result buffers and autospin defaults; the per-seat total-win array is left
    /// for Initialize to allocate.
    /// </summary>
    public cs_game_control (int type ):base( type )
    {
		_slots_seat_buf = new uint[5];
		_slots_player_data = new Dictionary<uint, cs_player_data>();
		_slots_result_data = new cs_slots_result_data[5];
		_try_join_other_counter = 1;
        // One entry per seat, matching the five-seat buffers, so seat_id can index it directly.
        _bonusGameLevel = new List<int>(){ 0, 0, 0, 0, 0 };
		//==== autospin config =======
		_is_autospin_skip_msg = true;
		_autospin_skip_time = 5.0F;
		_bonusGameStartSkipTime = 5.0F;
		_bonusGameEndSkipTime = 5.0F;
		_is_autospin_skip = new  Dictionary<int , bool>()
			{
				{ 4 , false }, // classic 4
				{ 5 , false }, // popular 4
				{ 1 , false }, // black and white
				{ 3 , false }, // batman
				{ 2 , false }, // cps 3 rope
				{ 6 , false }, // classic5
				{ 7 , false }, // Clover fields
				{ 8 , false }, // dracula8
				{ 9 , true  }, // dragon king
				{ 10, false }, // Hong Kong TV
				{ 11, false }, // Kung Fu
				{ 12, false }, // Bathing beauty
				{ 16, false }, // Pankou 11		
				{ 19, true  } //水果機
		 };
    }

	/// <summary>
	/// Null until setMachineConfig runs, and reset to null by Initialize.
	/// </summary>
	public cs_slots_machine_config getMachineConfig { get { return _machine_config; } }
    public cs_slots_jp_winrate getJpWinRate { get { return _jp_winrate; } }

	public uint[] getNetIdFromSeatId { get { return _slots_seat_buf; } }
	/// <summary>
	/// Linear search over the five seats; returns -1 when the net id is not seated. Passing 0
	/// returns the first empty seat, since empty seats hold 0.
	/// </summary>
	public int getSeatIdFromNetId(uint net_id) 
	{
		for ( int i = 0;i< 5 ; i++ )
		{
			if ( _slots_seat_buf[i] == net_id ){
				return i ;
			}
		}
		return -1;
	}

	/// <summary>
	/// A duplicate net id replaces the stale entry instead of throwing, with a debug warning that
	/// the earlier player data was never cleared.
	/// </summary>
	public void addSlotsPlayerData( uint net_id ,  cs_player_data player_data )
	{
		if (_slots_player_data.ContainsKey(net_id))
		{
			if (GameConfig.DEBUG) { Debug.LogWarning("其他玩家資訊尚未被清除"); }
			_slots_player_data.Remove(net_id);
		}

		_slots_player_data.Add(net_id, player_data);
	}

	/// <summary>
	/// The local player is matched first and returned from the singleton, so lookups for self
	/// succeed even with an empty dictionary; unknown ids give null with a warning.
	/// </summary>
	public cs_player_data getSlotsPlayerData( uint net_id )
	{
		cs_player_self_data tmp_self = cs_player_self_data.getInstance;
		if (tmp_self.net_id == net_id) {
			return tmp_self;
		}
		
		if ( _slots_player_data == null )
		{
			Debug.LogError("_slots_player_data is null");
			return null;
		}
		if ( !_slots_player_data.ContainsKey( net_id ) )
		{
			Debug.LogWarning(string.Format( "_slots_player_data unknow key {0}" , net_id));
			return null;
		}
		return _slots_player_data[net_id];
	}
		
	public cs_slots_result_data[] getResultData{ get { return _slots_result_data; } }
    public Dictionary<int, int[]> getStartLayout { get { return _slots_start_layout; } }
    /// <summary>
    /// Start-screen results per machine, built in onSvr_joinGameResponse with the start board as
    /// source_symbol_types and the big-win show data.
    /// </summary>
    public cs_slots_result_data[] getStartResultData { get; private set; }
    /// <summary>
    /// Running public win per seat; how it accumulates depends on the game id, see the spin
    /// handlers.
    /// </summary>
    public double[] getResultTotalWin { get { return _result_total_win; } }
	public bool isSitDown { get { return _is_sitdown; } }
    public bool isInBonus { get { return _is_inBonus; } }
    public bool isFastSpin { get { return _is_fastSpin; } set { _is_fastSpin = value; } }
	//======= loop連動用　================
	public bool isSpin { get{ return _is_spin; } }
	//======= autospin ==========
	public bool AutoSpinSwitch { get{return _autospin_switch;} set{_autospin_switch = value;} }
	public int AutoSpinDelayFrame { get{return _autospin_delay_frame;} set{_autospin_delay_frame = value;} }
	public int AutoSpinTimer { get{return _autospin_timer;} set{_autospin_timer = value;} }
	public bool isAutoSpin { get{return _is_autospin;} set{_is_autospin = value;} }
	public int autoSpinCount { get{return _auto_spin_count;} set{_auto_spin_count = value;} }
	public bool isAutoSpinSkipMsg { get{return _is_autospin_skip_msg;} set{_is_autospin_skip_msg = value;} }
	public float autoSpinSkipTime { get{return _autospin_skip_time;} set{_autospin_skip_time = value;} }
	public float BonusGameStartSkipTime { get{return _bonusGameStartSkipTime;} }
	public float BonusGameEndSkipTime { get{return _bonusGameEndSkipTime;} }
	public Dictionary<int , bool> isAutoSpinSkip { get { return _is_autospin_skip; } }	//自動轉略過相關遊戲

    private int _wagerAutoCount = 0;
    public int wagerAutoCount { get { return _wagerAutoCount; } set { _wagerAutoCount = value; } }

    private bool _endFreeSpin;

	/// <summary>
	/// Resets table state for a new session: seat buffer, player map, per-seat results and totals,
	/// and spin/autospin flags. _bonusGameLevel, _is_inBonus, the start layout and the skip-time
	/// settings keep their values.
	/// </summary>
	public override void Initialize ()
	{
		_machine_config = null;
		_is_sitdown = false;
		_change_room = false;
		_is_fastSpin = false;
		_jp_winrate = null;
		_joinOtherTable = false;
		_slots_result_data = new cs_slots_result_data[5];
		_result_total_win = new double[5];
		_slots_seat_buf = new uint[5];
		_slots_player_data = new Dictionary<uint, cs_player_data>();
		_is_spin = false;
		_autospin_switch = false;
		_autospin_timer = 0;
		_is_autospin = false;
		_auto_spin_count = 0;
		_is_fastSpin = false;
	}

	/// <summary>
	/// Binds packet ids to handlers; each handler consumes its packet sequentially, so a handler
	/// must read exactly the fields the server sent for that id, in order.
	/// </summary>
	protected override void InitCallbackFunctions() 
	{
		SetCallbackFunc (2 	, new ResponseFun(this.onSvr_require)) ;
		SetCallbackFunc (1 	, new ResponseFun(this.onSvr_joinGameResponse)) ;

		SetCallbackFunc (3 	, new ResponseFun(this.onSvr_doMachineSpin)) ;
		SetCallbackFunc (16 , new ResponseFun(this.onSvr_doMachineFastSpin)) ;
		SetCallbackFunc (5 	, new ResponseFun(this.onSvr_doMachineBonusGame)) ;
		SetCallbackFunc (22 , new ResponseFun(this.onSvr_doMachineFreeSpinGame)) ;
		SetCallbackFunc (4 	, new ResponseFun(this.onSvr_doMachineFreeSpin)) ;
		SetCallbackFunc (17 , new ResponseFun(this.onSvr_doMachineFreeFastSpin)) ;
		SetCallbackFunc (6 	, new ResponseFun(this.onSvr_doMachineIdle)) ;

		SetCallbackFunc (7 	, new ResponseFun(this.onSvr_doMachineGambleDecision)) ;
		SetCallbackFunc (8 	, new ResponseFun(this.onSvr_doMachineEnterGamble)) ;
		SetCallbackFunc (9 	, new ResponseFun(this.onSvr_doMachineGamble)) ;
        SetCallbackFunc (10 , new ResponseFun(this.onSvr_doMachineCollectGambleBank)) ;

		SetCallbackFunc (11 , new ResponseFun(this.onSvr_doMachineFreeSpinEnd)) ;

		SetCallbackFunc (12 , new ResponseFun(this.onSvr_updateJackpotCoins)) ;
		SetCallbackFunc (13 , new ResponseFun(this.onSvr_doMachineBonusGameEnd)) ;

        SetCallbackFunc(18, new ResponseFun(this.onSvr_doMachineComboSpin)); // 水果機 spin
        SetCallbackFunc(19, new ResponseFun(this.onSvr_doMachineComboSpinFast)); // 水果機 fast spin
		SetCallbackFunc(20, new ResponseFun(this.onSvr_doMachineFreeComboSpin)); //回合制免費spin
		SetCallbackFunc(21, new ResponseFun(this.onSvr_doMachineFreeComboSpinFast)); //回合制免費fast spin

		SetCallbackFunc(28, new ResponseFun(this.onSvr_doShowMachineJpInfo)); //大廳Jp訊息
        SetCallbackFunc(29, new ResponseFun(this.onSvr_doMachineMultiSpin));
        SetCallbackFunc(30, new ResponseFun(this.onSvr_doMachineMultiFastSpin));
        //------------------------wagerMedusaIII----------------------------------------
        SetCallbackFunc(31, new ResponseFun(this.onSvr_doMachineWaitWheelSpinFast));

        SetCallbackFunc(32, new ResponseFun(this.onSvr_doMachineJpWinRate)); //金額綁jp機率

	}

	/// <summary>
	/// Multi-purpose notice: a code plus two ints whose meaning depends on the code. Case 5 passes
	/// the NetID field to setBuyPlayBet, and case 7 reads it as a seat index.
	/// </summary>
	public void onSvr_require( FlashResponseBase prt )
	{
		uint TableID 			= prt.readUnsignedShort();
		int NetID 				= prt.readInt();
		int SeatID 				= prt.readInt();
		// Codes of 8 or more are dropped silently; in-range codes without a case (0 and 6) reach
		// the default branch and only log in debug.
		if( TableID < 0 || TableID >= 8){
			return;
		}
		switch( TableID )
		{
		case 1 :   // 加入遊戲
		{
			uint net_id = (uint)NetID;
			int seat_id = SeatID;
			if (GameConfig.DEBUG)
				Debug.Log("server 通知 client 有玩家坐下 net id: " + net_id + " seat id: " + seat_id);
			cs_player_self_data self_data = cs_player_self_data.getInstance;
			if (self_data.net_id == net_id) {
				// The local player's own seat confirmation goes through selfSitDown, which records
				// the seat and clears the pending ReadySeatID.
				this.selfSitDown(seat_id);
			}else{
				// Another player took the seat we had requested, so checkSitDown(true) skips the
				// seat search and goes straight to the change-room path. The return means this
				// branch never writes the seat buffer.
				if ( self_data.ReadySeatID ==  seat_id ) {
					this.checkSitDown(true);
					return;
				}else{
					ArrayList peopleSit       = new ArrayList();
					peopleSit.Add( net_id );
					peopleSit.Add( seat_id );
					InGameTableSubject.Instance.SubjectNotify((int)ObServerType.OB_ENTER_OTHER_SEAT , peopleSit);
				}
			}
			// Reached for self and for other players in an unrequested seat; a new occupant starts
			// with bonus level 0.
			_slots_seat_buf[ SeatID ] = net_id;
            _bonusGameLevel[seat_id] = 0;

		}break;
		case 2 :   // 離開
		{
			uint net_id = (uint)NetID;
			int seat_id = SeatID;
            if (GameConfig.DEBUG)
				Debug.Log("server 通知 client 有玩家離座 net id: " + net_id + " seat id: " + seat_id);
			cs_player_self_data self_data = cs_player_self_data.getInstance;
			// The local player's own leave is not handled here; only the seat buffer and bonus
			// level below are cleared.
			if (self_data.net_id == net_id) {
			}else{
				cs_main.getInstance.getPM.initDisplayInfo(seat_id);
                // cs_slot_main may not exist outside the slot scene, hence the null check before
                // closing the departed seat's free-spin effect.
                if ( cs_slot_main.getInstance != null ) {
                    cs_slot_main.getInstance.closeFreeSpinEffect(seat_id);
                    cs_slot_main.getInstance.doOtherAtOtherPlayerLeave(seat_id);
                }
				ArrayList peopleLeave       = new ArrayList();
				peopleLeave.Add( seat_id );
				InGameTableSubject.Instance.SubjectNotify((int)ObServerType.OB_LEAVE_OTHER_SEAT  , peopleLeave );
			}
			// Empties the seat so checkSitDown and getSeatIdFromNetId treat it as free.
			_slots_seat_buf[ SeatID ] = 0;
            _bonusGameLevel[seat_id] = 0;
		}break;
		case 3 :   // bonus 完成
		{
			if (GameConfig.DEBUG)
				Debug.Log("通知 client 完成 bonus, 可以切回到房間畫");
			
			_is_inBonus = false;

			uint pan_id             = cs_player_self_data.getInstance.table_Info.getBetID();
			int slot_id             = cs_xml_data.getInstance.getSlotID((int)pan_id);

            // Slot 107 ends its bonus game locally through the process manager; every other slot
            // sends ACT_SLOTS_BONUS to the server.
            if (slot_id == 107) {       // 麒麟戲獅
                cs_main.getInstance.getPM.objProcNow.EndBonusGame();
            } else {
                cs_net_sender_slots.getInstance.sendAction((int)ActType.ACT_SLOTS_BONUS, 0, 0);
            }
		}break;
		case 4 :   // 購買下注金額
		{
			if (GameConfig.DEBUG)
				Debug.Log("通知 client 購買下注金額資格的回應");
		}break;
		case 5 :   // 更新購買下注金額的資格
		{
			if (GameConfig.DEBUG)
				Debug.Log("通知 client 更新購買下注金額的資格");

			cs_xml_data.getInstance.setBuyPlayBet((uint)NetID);
		}break;
		case 7 :   // 停止 bonus game 音樂
		{
			if (GameConfig.DEBUG)
				Debug.Log("通知 client 其他玩家收集了 bonus game 的獎金");
			
			int seat_id = NetID;
		
            uint pan_id             = cs_player_self_data.getInstance.table_Info.getBetID();
			int slot_id             = cs_xml_data.getInstance.getSlotID((int)pan_id);

			// Only other seats get a notification, and only when BonusStoryID2Subject maps that
			// seat's stored bonus level to a non-zero subject for this slot.
			if( cs_player_self_data.getInstance.SeatID != seat_id ) {
                int Notify = this.BonusStoryID2Subject(seat_id, slot_id);
                if (Notify != 0) {
                    ArrayList OverList = new ArrayList();
                    OverList.Add(seat_id);
                    GameStateSubject.Instance.SubjectNotify(Notify, OverList);
                }
            }
		}break;
        default:
            if (GameConfig.DEBUG)
                Debug.LogError("onSvr_require : " + TableID);
            break;
		}
	}

	/// <summary>
	/// Parses the join-game snapshot: a discarded columns byte, the table count, five seat net ids,
	/// that many bets, the per-machine start boards and the per-machine show data. Zombie slot 119
	/// adds layout modes. Reading stops before the seat search if the machine config is missing.
	/// </summary>
	public void onSvr_joinGameResponse( FlashResponseBase prt )
	{
		if (_machine_config == null)
        {
			Debug.LogError("_machine_config is null");
			return;
		}
		int i = 0;

        uint pan_id = cs_player_self_data.getInstance.table_Info.getBetID();
        int slot_id = cs_xml_data.getInstance.getSlotID((int)pan_id);

		prt.readByte();	//columens
		// Number of bet values that follow, not a table id; bet_buffer is sized from it.
		int table_number = prt.readByte();// number of table

		//設定座位
		for ( i = 0;i < 5 ; i ++)
		{
			uint net_id = prt.readUint();
			_slots_seat_buf[i] = net_id;
			if (GameConfig.DEBUG)
				Debug.Log(string.Format("座位狀態:{0}/{1}" , i , net_id));
		}

		//設定下注
		_machine_config.bet_buffer = new uint[ table_number ];
		for ( i=0 ; i < table_number; i ++ )
		{
			_machine_config.bet_buffer[i] = prt.readUint();
			if (GameConfig.DEBUG)
				Debug.Log(string.Format("押注{0}/{1}" , i , _machine_config.bet_buffer[i]));
		}

        // An empty bet list is only logged; parsing continues.
        if (_machine_config.bet_buffer.Length <= 0)
        {
            Debug.LogError("_machine_config.bet_buffer size null");
        }

		//設定開始畫面
		int machineNum = prt.readByte();
		if (GameConfig.DEBUG)
			Debug.Log(string.Format("機台數量:{0}", machineNum));
		// Rebuilt on every join, so previous start data is discarded.
		getStartResultData = new cs_slots_result_data[machineNum];
		_slots_start_layout = new Dictionary<int , int[]>();
        // Each machine sends a length byte and then that many symbol bytes; the same array is
        // stored in the layout map and as the start result's symbols.
        for (i = 0; i < machineNum; ++i) {
            int layout_size = prt.readByte();
            if (GameConfig.DEBUG)
                Debug.Log(string.Format("layout_size:{0}", layout_size));
            int[] layout = new int[layout_size];
            for (int j = 0; j < layout_size; ++j) {
                layout[j] = prt.readByte();
                if (GameConfig.DEBUG)
                    Debug.Log(string.Format("layout:{0}", layout[j]));
            }
            _slots_start_layout.Add(i, layout);
            getStartResultData[i] = new cs_slots_result_data();
            getStartResultData[i].source_symbol_types = layout;
        }

		//遊戲開始後顯示BIG WIN DATA
		int showTypeMachineNum = prt.readByte();
		if(showTypeMachineNum != machineNum)
		{
			Debug.LogError("Show type 和 layout 的 machineNum 不符");
		}
		for (i = 0; i < showTypeMachineNum; ++i)
		{
			// If the server reports more show-type machines than layouts, the loop stops at the
			// last allocated result and the extra entries are left unread.
			if(i > getStartResultData.Length - 1) {
				break;
			} 
			int showTypeSize = prt.readByte();
			getStartResultData[i].ShowTypeSize  = showTypeSize;
			getStartResultData[i].ShowType		= new int [showTypeSize];
			getStartResultData[i].ShowDataA 	= new long [showTypeSize];
			getStartResultData[i].ShowDataB 	= new long [showTypeSize];
			for (int j = 0; j < showTypeSize ; ++j )
			{
				// Each show entry is a WORD type followed by two DWORDLONG values, the same layout
				// used by readPacket_spinResult.
				int type = prt.readC_WORD();
				getStartResultData[i].ShowType[j] = type;
				getStartResultData[i].ShowDataA[j] = prt.readC_DWORDLONG();
				getStartResultData[i].ShowDataB[j] = prt.readC_DWORDLONG();
			}
		}

        //scatter point data (95 Zombie Mania)
        if (slot_id == 119)
        {
            int pointTypeMachineNum = prt.readByte();
            for (i = 0; i < pointTypeMachineNum; ++i)
            {
                getStartResultData[i].LayoutMode = prt.readByte();
            }
        }
        //scatter point data

		checkSitDown();
	}

	public void onSvr_doMachineComboSpin(FlashResponseBase prt)
	{
		if (GameConfig.DEBUG)
			Debug.LogWarning("=== onSvr_doMachineComboSpin ===");
		// Combo variants share the normal spin path with comboSpin set, which changes autospin
		// counting and how the public total is reset.
		doMachineFastSpin(prt, false, true);
	}

	public void onSvr_doMachineComboSpinFast(FlashResponseBase prt)
	{
		if (GameConfig.DEBUG)
			Debug.LogWarning("=== onSvr_doMachineComboSpinFast ===");
		doMachineFastSpin(prt, true, true);
	}

	public void onSvr_doMachineFreeComboSpin(FlashResponseBase prt)
	{
		if (GameConfig.DEBUG)
			Debug.LogWarning(" === onSvr_doMachineFreeComboSpin ===");
		doMachineComboFreeSpin(prt, false);
	}

	public void onSvr_doMachineFreeComboSpinFast(FlashResponseBase prt)
	{
		if (GameConfig.DEBUG)
			Debug.LogWarning("=== onSvr_doMachineFreeComboSpinFast ===");
		doMachineComboFreeSpin(prt, true);
	}

	public void onSvr_doMachineSpin( FlashResponseBase prt )
	{
		if (GameConfig.DEBUG)
			Debug.LogWarning("=== 一般spin ===");
		doMachineFastSpin(prt, false);
	}

	public void onSvr_doMachineFastSpin( FlashResponseBase prt )
	{
		if (GameConfig.DEBUG)
			Debug.LogWarning("=== 一般fast spin ===");
		doMachineFastSpin(prt, true);
	}

	/// <summary>
	/// Shared body of normal, fast and combo spins. It parses the result into the seat's slot,
	/// hands it to the process manager and notifies OB_SPIN_START_Other. It then updates the public
	/// total for the three combo-style games.
	/// </summary>
	private void doMachineFastSpin( FlashResponseBase prt , bool fastSpin , bool comboSpin = false)
	{
		int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("Spin :" + seat_id + ", Fastspin :" + fastSpin +",  Combospin = " + comboSpin);
		// The seat byte is checked before anything else reads the packet, so an out-of-range seat
		// abandons the rest of the packet unread.
		if( seat_id < 0 || seat_id >= 5 ) { return ; }
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if ( self_data == null ) { return ; }
	
		_slots_result_data[ seat_id ] = readPacket_spinResult( prt , fastSpin , 0 );

         //------------------有分開combo調整盤面用接近中獎資訊有異動---------------------------
        if (self_data.table_Info.game_id == 10 || self_data.table_Info.game_id == 17 || self_data.table_Info.game_id == 24)
        {
            cs_main.getInstance.getPM.setSpinInfo( seat_id , _slots_result_data[ seat_id ], false, comboSpin);
        }else{
            cs_main.getInstance.getPM.setSpinInfo( seat_id , _slots_result_data[ seat_id ], false);
        }
		ArrayList arrayList       = new ArrayList();
		arrayList.Add( seat_id );
		
		// The notification list holds only the seat for other players. For self it becomes [seat,
		// true, remaining count] while autospin runs, or [seat, false] otherwise.
		if( seat_id == self_data.SeatID )
		{
			_is_spin = true;

            // _endFreeSpin is set by doMachineFreeSpin on the last free spin; the first normal
            // spin after it switches the background track and clears the flag so this happens
            // once.
            if (cs_main.getInstance.getCsAudioM.hasMusic((int)AudioType.AUDIO_Free_SpinEnd) && _endFreeSpin) 
            {
                //結束後播放背景音Resume
                cs_main.getInstance.getCsAudioM.playBGMusic((int)AudioType.AUDIO_Free_LOOP);
                _endFreeSpin = false; 
            }

			cs_main.getInstance.getCsAudioM.openBGMusicVol( true );

			// Autospin needs both the switch and at least one remaining spin. Combo steps do not
			// consume a spin, so with a count of 3 a spin followed by two combo steps leaves 2.
			if (this._autospin_switch && _auto_spin_count >= 1)//自動開始
			{
                arrayList.Add(true);
                if (!comboSpin) 
                {
                    _auto_spin_count--; //控制轉幾次截止
                }
                arrayList.Add(_auto_spin_count);
			}
			else
			{
				arrayList.Add( false );
			}

			if (_slots_result_data[ seat_id ].win_line_value > 0d)//自動開始後有中獎
			{
				_autospin_delay_frame = 5; //5個delay_frame等於第一次帶入中獎回饋金額時會延遲0.56秒在更新中獎動畫(中獎動畫不會有延遲)
            }
            else if (self_data.table_Info.game_id == 24)
            {
				_autospin_delay_frame = 20;
			}
            else
            {
                _autospin_delay_frame = 20; //若第一次沒有中獎則在第一盤結束時導入第二盤畫面要延遲(20個delay_frame等於2.22秒滾輪快停時執行斷線重連的時間)
			}
		} else
		{
		}
		
        //中獎後秀自己中獎金額
		GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_SPIN_START_Other , arrayList);

        //-------------------combo spin時公播金額異動-------------------------------------
        //-------- jockey -----------
        if (self_data.table_Info.game_id == (int)This_Game.JOCKEY) {
            if (!comboSpin) {
                if (GameConfig.DEBUG)
                    Debug.LogWarning("1st set total win = 0");
                // Reset happens before the addition, so a non-combo spin's total equals its own
                // win_line_value.
                _result_total_win[seat_id] = 0d;

                ArrayList ar = new ArrayList();
                ar.Add(seat_id);
                ar.Add(0);
                ar.Add(-1);
                GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_SPIN_PUBLIC_INFO_SYMBOL_RESET, ar);

            }

            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  spin____cur_totalWin = " + _result_total_win[seat_id]);
			_result_total_win[seat_id] += _slots_result_data[seat_id].win_line_value;
            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  spin____cur_totalWin + " + _slots_result_data[seat_id].win_line_value + " = " + _result_total_win[seat_id]);

        //-------- 水果機 -----------
        } else if (self_data.table_Info.game_id == (int)This_Game.FRUITS) {
            if (!comboSpin)
            {
                if (GameConfig.DEBUG)
                    Debug.LogWarning("1st set total win = 0");
                _result_total_win[seat_id] = 0d; //spin時是計算搖桿總科分 因此第一次先撥reset

                ArrayList ar = new ArrayList();
                ar.Add(seat_id);
                ar.Add((int)FruitsRoomMode.NormalRoom);
                ar.Add(-1);
                GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_SPIN_PUBLIC_INFO_SYMBOL_RESET_FRUITS, ar);

            }

            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  spin____cur_totalWin = " + _result_total_win[seat_id]);
			_result_total_win[seat_id] += _slots_result_data[seat_id].win_line_value;
            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  spin____cur_totalWin + " + _slots_result_data[seat_id].win_line_value + " = " + _result_total_win[seat_id]);
        } else if (self_data.table_Info.game_id == (int)This_Game.ZOMBIE_MANIA) {
            if (!comboSpin) {
                if (GameConfig.DEBUG)
                    Debug.LogWarning("1st set total win = 0");
                _result_total_win[seat_id] = 0d; //spin時是計算搖桿總科分 因此第一次先撥reset
            }
            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  spin____cur_totalWin = " + _result_total_win[seat_id]);
            _result_total_win[seat_id] = _slots_result_data[seat_id].comboTotalWinMoney;
            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  spin____cur_totalWin + " + _slots_result_data[seat_id].comboTotalWinMoney + " = " + _result_total_win[seat_id]);
        }
	}
	
	/// <summary>
	/// Reads the bonus fields in a fixed order for every seat before branching, so the packet is
	/// fully consumed whichever seat it concerns.
	/// </summary>
	public void onSvr_doMachineBonusGame( FlashResponseBase prt )
	{
		int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("BonusGame :" + seat_id);
		if( seat_id < 0 || seat_id >= 5 ) { return ; }
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if ( self_data == null ) { return ; }

		uint slot_win_credit = 		prt.readUint();
		int extra_spin 	= 	(int)prt.readByte();
        double total_win_credit = prt.readDouble();
        int bonus_level = prt.readByte();
        int bonus_item_num = prt.readInt();
        int bonus_item_index = prt.readInt();

        // Stored for every seat so BonusStoryID2Subject can later map another player's bonus level
        // to a story notification.
        this._bonusGameLevel[seat_id] = bonus_level;

		if ( seat_id  == self_data.SeatID ) 
		{
			uint pan_id = cs_player_self_data.getInstance.table_Info.getBetID();
			int slot_id = cs_xml_data.getInstance.getSlotID((int)pan_id);
			// Slot 91 keeps the normal state: no bonus flag, music change or bonus info for it.
			if ( slot_id != 91 )//是否為非此機台的情況下
			{

				this._is_inBonus = true;
				
				
				cs_main.getInstance.getCsAudioM.closeBGMusicVol( false );
                // Slots 107 and 109 receive the values as longs. Other slots get ints, where the
                // cast drops the fraction, so a total of 1234.9 becomes 1234.
                if (slot_id == 107 || slot_id == 109)
                {
                    long[] bonusData = new long[]{ (long)total_win_credit, slot_win_credit, bonus_item_num, bonus_item_index };
                    cs_main.getInstance.getPM.setBonusGameInfo( extra_spin , bonus_level ,  bonusData );
                }else
                {
                    int[] bonusData = new int[]{ (int)total_win_credit, (int)slot_win_credit, bonus_item_num, bonus_item_index };
                    cs_main.getInstance.getPM.setBonusGameInfo( extra_spin , bonus_level ,  bonusData );
                }
					
				// Longer than the 5-frame win delay used after a winning spin.
				_autospin_delay_frame = 15;
			}
		} else {
			ArrayList arrayList = new ArrayList();
			arrayList.Add( seat_id );
			GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_BONUS_GAME_Other , arrayList);
		}
	}

	/// <summary>
	/// Starts a free-spin game: self enters bonus state and the process manager starts it; other
	/// seats only raise OB_FREE_SPIN_GAME_Other.
	/// </summary>
	public void onSvr_doMachineFreeSpinGame(FlashResponseBase prt)
    {
		// The singleton is checked before the seat byte is read, unlike the other seat handlers,
		// so a null self-data leaves the packet unread.
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if ( self_data == null ) { return ; }
		int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("FreeSpinGame :" + seat_id);
		if( seat_id < 0 || seat_id >= 5 ) { return ; }

		if ( seat_id  == self_data.SeatID ) {
			_is_inBonus = true;

			cs_main.getInstance.getCsAudioM.closeBGMusicVol( false );
			cs_main.getInstance.getPM.StartFreeSpinGame(); 

			_autospin_delay_frame = 15;

		} else 
        {
			ArrayList arrayList = new ArrayList();
			arrayList.Add( seat_id );
			GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_FREE_SPIN_GAME_Other , arrayList); //開始
		}
    }
	
	public void onSvr_doMachineFreeSpin( FlashResponseBase prt )
	{
        if (GameConfig.DEBUG)
            Debug.LogWarning("===__ onSvr_doMachineFreeSpin __===");
		doMachineFreeSpin(prt, false);
	}

	public void onSvr_doMachineFreeFastSpin( FlashResponseBase prt )
	{
        if (GameConfig.DEBUG)
            Debug.LogWarning("===__ onSvr_doMachineFreeFastSpin __===");
		doMachineFreeSpin(prt, true);
    }

	/// <summary>
	/// Handles one free spin. It decodes the remaining count, sets the multiplier and music for
	/// self, parses the result and routes a start notification by machine type or slot. It then
	/// updates the public total and disables reconnect. Its only callers pass two arguments, so
	/// comboSpin is false here.
	/// </summary>
	private void doMachineFreeSpin( FlashResponseBase prt , bool fastspin, bool comboSpin = false)
	{
		int seat_id 		= prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("FreeSpin :" + seat_id);
		if( seat_id < 0 || seat_id >= 5 ) { return ; }
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if ( self_data == null ) { return ; }
		
		uint pan_id             = cs_player_self_data.getInstance.table_Info.getBetID();
		int slot_id             = cs_xml_data.getInstance.getSlotID((int)pan_id);
		int game_type           = cs_xml_data.getInstance.getSlotMachineType( slot_id );
		int num_of_freespins 	= prt.readInt();
		int unitReSpin			= 0; 

		// For these slots the int packs two counts: the high part (value / 65536) is the
		// accumulated re-spin count, and the low 16 bits plus one is the remaining count. Example:
		// 131075 gives unitReSpin 2 and remaining 3 + 1 = 4.
		if (slot_id == 79 || slot_id == 82 || slot_id == 104 || slot_id == 111 || slot_id == 119) {// 	China 79 /  Medusa 82 / Medusa II 104 /82 蛇  /  95 ZombieMania
			unitReSpin 				= num_of_freespins / (int)Math.Pow(2, 16);
			num_of_freespins 		= (num_of_freespins % (int)Math.Pow(2, 16)) + 1;
            if (GameConfig.DEBUG) {
                Debug.Log("FreeSpin 累積次數:" + unitReSpin);
                Debug.Log("FreeSpin 剩餘次數:" + num_of_freespins);
            }
		} else {
			// Other slots send only the remaining count, offset by one the same way, so the last
			// free spin shows as 1.
			num_of_freespins		= num_of_freespins + 1;
            if (GameConfig.DEBUG)
                Debug.Log("FreeSpin 剩餘次數:" + num_of_freespins);
		}
		int	freeSpinMultiple		= prt.readByte();
		if ( seat_id == self_data.SeatID ) 
		{
			cs_slot_main.getInstance.getNguiSlotMenu.setFreeSpinMulti(freeSpinMultiple);//設置freespin倍數
			if (cs_main.getInstance.getCsAudioM.hasMusic((int)AudioType.AUDIO_Free_SpinEnd)) {
				if (slot_id != 119)//ZombieMania 不切換背景音
                {
					cs_main.getInstance.getCsAudioM.playBGMusic((int)AudioType.AUDIO_Free_SpinEnd);
				}
			}
			
			// A remaining count of 1 marks the last free spin; doMachineFastSpin later reads this
			// flag to switch the background track.
			if (num_of_freespins == 1) {_endFreeSpin = true;} //freespin結束
		}
        if (slot_id == 79 && seat_id == self_data.SeatID)
        {
            // Finds the Medusa manager by a fixed scene path and the first child of slot_game_0,
            // so this depends on that hierarchy being loaded when slot 79 runs.
            GameObject _manager = GameObject.Find("SpriteLayer_Root/SpriteLayer_Camera/slot_main_game/slot_game_0").transform.GetChild(0).gameObject;
            cs_slot_manager_medusa _manager_medusa = _manager.GetComponent<cs_slot_manager_medusa>();
            if (num_of_freespins == 1) { _manager_medusa._free_spin_end = true; } //freespin結束
            else { _manager_medusa._free_spin_end = false; }
        }

		// Parsed after the count and multiplier bytes, which precede the shared spin-result block
		// in this packet.
		_slots_result_data[ seat_id ] = readPacket_spinResult(prt , fastspin, num_of_freespins);
		_slots_result_data[ seat_id ].FreeSpinMultiple = freeSpinMultiple;
		if (slot_id == 119) {//zombieMania
			// Zombie Mania keeps the accumulated re-spin count on the result.
			_slots_result_data[ seat_id ].SpeciallTime = unitReSpin;
		}
        //--------------------分開combo promising盤面用-----------------------------------------------------
        if (self_data.table_Info.game_id != (int)This_Game.ZOMBIE_MANIA && self_data.table_Info.game_id != (int)This_Game.JOCKEY && self_data.table_Info.game_id != (int)This_Game.FRUITS)
        {
            cs_main.getInstance.getPM.setSpinInfo( seat_id , _slots_result_data[ seat_id ], true);
        }else{
            cs_main.getInstance.getPM.setSpinInfo( seat_id , _slots_result_data[ seat_id ], true, comboSpin);
        }
		
		if ( seat_id == self_data.SeatID ) 
		{
			_is_spin = true;
			cs_main.getInstance.getCsAudioM.openBGMusicVol( true );
		} else 
		{
		
		}
		
		ArrayList arrayList       = new ArrayList();
		arrayList.Add( seat_id );
		// The packed slots send the accumulated re-spin count to listeners. Slot 119 is not in
		// this list, so it sends the remaining count like other slots.
		if (slot_id == 79 || slot_id == 82 || slot_id == 104 || slot_id == 111) {
			arrayList.Add(unitReSpin);
		} else {
			arrayList.Add(num_of_freespins );
		}

		// Machine type 18 always raises OB_BONUS_GAME_Other and type 31 uses the scratch-line
		// state for self; both checks run before the slot-119 branch.
		if ( game_type == 18 ) //自動  互動
		{
			GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_BONUS_GAME_Other , arrayList); // 滾輪開始轉動
		}else if ( game_type == 31 ) //線刮
		{
			if ( seat_id == self_data.SeatID ) {
				GameStateSubject.Instance.SubjectNotify((int)ScratchLineState.FreeSpinStart , arrayList); // 滾輪開始轉動
			}else{
				GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_FREE_SPIN_START_Other , arrayList); // 滾輪開始轉動
			}
		}
        //scatter point
        else if (slot_id == 119) {
			if ( seat_id == self_data.SeatID ) {
				GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_FREE_SPIN_START_Other , arrayList); // 滾輪開始轉動
			}else{
				// For other seats on slot 119, layout modes 1 and 3 raise the bonus notification
				// and mode 2 the free-spin notification; any other mode sends nothing.
				int layoutMode = _slots_result_data[seat_id].LayoutMode;
				if (layoutMode == 1) {
					GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_BONUS_GAME_Other , arrayList); // 滾輪開始轉動
				}else if (layoutMode == 2) {
					GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_FREE_SPIN_START_Other , arrayList); // 滾輪開始轉動
				}else if (layoutMode == 3) {
					GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_BONUS_GAME_Other , arrayList); // 滾輪開始轉動
				}
			}
        }
        //scatter point
        else
        {
			GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_FREE_SPIN_START_Other , arrayList); // 滾輪開始轉動
		}


        //--------------------------公播區重置--------------------------------------
        //-------- jockey -----------
        if (self_data.table_Info.game_id == (int)This_Game.JOCKEY) {
            _result_total_win[seat_id] = 0d; //freespin時是單一spin時獲得的獎金 因此每次重製

            if (seat_id == cs_player_self_data.getInstance.SeatID) {
                ArrayList ar = new ArrayList();
                ar.Add(seat_id);
                ar.Add((int)IntelCharmsID.STARS);
                ar.Add(-1);
                GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_SPIN_PUBLIC_INFO_SYMBOL_RESET, ar);
            }

            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  free_spin____cur_totalWin = " + _result_total_win[seat_id]);
			_result_total_win[seat_id] += _slots_result_data[seat_id].win_line_value;
            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  free_spin____cur_totalWin + " + _slots_result_data[seat_id].win_line_value + " = " + _result_total_win[seat_id]);

        //-------- 水果機 -----------
        } else if (self_data.table_Info.game_id == (int)This_Game.FRUITS) {
            _result_total_win[seat_id] = 0d; //freespin時是單一spin時獲得的獎金 因此每次重製
            
            if (seat_id == cs_player_self_data.getInstance.SeatID) {
                ArrayList ar = new ArrayList();
                ar.Add(seat_id);
                ar.Add((int)FruitsRoomMode.NormalRoom);
                ar.Add(-1);
                GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_SPIN_PUBLIC_INFO_SYMBOL_RESET_FRUITS, ar);
            }

            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  free_spin____cur_totalWin = " + _result_total_win[seat_id]);
			_result_total_win[seat_id] += _slots_result_data[seat_id].win_line_value;
            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  free_spin____cur_totalWin + " + _slots_result_data[seat_id].win_line_value + " = " + _result_total_win[seat_id]);
        } else if (self_data.table_Info.game_id == (int)This_Game.ZOMBIE_MANIA) {
            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  free_spin____cur_totalWin = " + _result_total_win[seat_id]);
            // Zombie Mania instead adds each free spin's comboTotalWinMoney onto the running total
            // without a reset.
            _result_total_win[seat_id] += _slots_result_data[seat_id].comboTotalWinMoney;
            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  free_spin____cur_totalWin + " + _slots_result_data[seat_id].comboTotalWinMoney + " = " + _result_total_win[seat_id]);
        }

        // Called at the end of every free spin that passes the seat checks.
        cs_main.getInstance.getReConnectData.DisableReConnect();
	}

    /// <summary>
    /// Combo free-spin step: parses a result with remain 0, always flags it as free and combo for
    /// the process manager, and adds its win to the seat total. Overridable by subclasses.
    /// </summary>
    protected virtual void doMachineComboFreeSpin(FlashResponseBase prt, bool fastspin) {
        int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("ComboFreeSpin :" + seat_id);
        if (seat_id < 0 || seat_id >= 5) { return; }
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        if (self_data == null) { return; }

        _slots_result_data[seat_id] = readPacket_spinResult(prt, fastspin);

        cs_main.getInstance.getPM.setSpinInfo(seat_id, _slots_result_data[seat_id], true, true);

        if (seat_id == self_data.SeatID) {
            _is_spin = true;
            cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
        } else {

        }

        // Reads self_data.game_id, not table_Info.game_id as the other handlers do; for 24 the
        // total is left unchanged.
        if (self_data.game_id == 24) {
        } else {
            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  spin____cur_totalWin = " + _result_total_win[seat_id]);
            _result_total_win[seat_id] += _slots_result_data[seat_id].win_line_value;
            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  spin____cur_totalWin + " + _slots_result_data[seat_id].win_line_value + " = " + _result_total_win[seat_id]);
        }

        cs_main.getInstance.getReConnectData.DisableReConnect();
    }
	
	/// <summary>
	/// Spin end for a seat. For self with autospin off it notifies OB_SPIN_END and lowers music.
	/// With autospin on it sets _is_autospin and zeroes the timer, both exposed through isAutoSpin
	/// and AutoSpinTimer.
	/// </summary>
	public void onSvr_doMachineIdle( FlashResponseBase prt )
	{
		int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("idle :" + seat_id);
		if( seat_id < 0 || seat_id >= 5 ) { return ; }
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if ( self_data == null ) { return ; }
		
		if( seat_id == self_data.SeatID )
		{
			_is_spin = false;
			if( !this._autospin_switch )
			{
				GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_SPIN_END , null);//滾動結束
				cs_main.getInstance.getCsAudioM.closeBGMusicVol( true );
			}else
			{
				_is_autospin = true;
				_autospin_timer = 0;
			}
		} else 
		{
		}
	}
	
	/// <summary>
	/// Same flow as onSvr_doMachineIdle, but without autospin it opens the gamble decision instead
	/// of ending the spin.
	/// </summary>
	public void onSvr_doMachineGambleDecision( FlashResponseBase prt )
	{
		int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("GambleDecision :" + seat_id);
		if( seat_id < 0 || seat_id >= 5 ) { return ; }
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if ( self_data == null ) { return ; }

		if( seat_id == self_data.SeatID )
		{
			_is_spin = false;
			if( !this._autospin_switch )
			{
				GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_DECISION_START , null);//猜大小開始
				cs_main.getInstance.getCsAudioM.closeBGMusicVol( true );
			}else
			{
				_is_autospin = true;
				_autospin_timer = 0;
			}
		} else 
		{
		}
	}
	
	public void onSvr_doMachineEnterGamble( FlashResponseBase prt )
	{
		int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("EnterGamble :" + seat_id);
		if( seat_id < 0 || seat_id >= 5 ) { return ; }
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if ( self_data == null ) { return ; }

		// The credit is read only for the local seat; for other seats the rest of the packet is
		// left unread.
		if( seat_id == self_data.SeatID )
		{
			double credit   = prt.readDouble();
			ArrayList arrayList       = new ArrayList();
			arrayList.Add( credit );
			GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_GAMBLE_START , arrayList);
		}
	}
		

	public void onSvr_doMachineGamble( FlashResponseBase prt )
	{
		int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("Gamble :" + seat_id);
		if( seat_id < 0 || seat_id >= 5 ) { return ; }
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if ( self_data == null ) { return ; }

		if( seat_id == self_data.SeatID )
		{
			// Two flag bytes and a credit are read only for self; any non-zero byte counts as
			// true.
			bool isBingo    					= prt.readByte()==0?false:true;
			bool isGambleEnable 				= prt.readByte()==0?false:true;
			double credit     					= prt.readDouble();
			ArrayList arrayList       = new ArrayList();
			arrayList.Add( isBingo );
			arrayList.Add( isGambleEnable );
			arrayList.Add( credit );
			GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_GAMBLE_INFO , arrayList);
		}
	}

	public void onSvr_doMachineCollectGambleBank( FlashResponseBase prt )
	{
		int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("GambleBank :" + seat_id);
		if( seat_id < 0 || seat_id >= 5 ) { return ; }
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if ( self_data == null ) { return ; }

		if( seat_id == self_data.SeatID )
		{
			double credit                     = prt.readDouble();
			ArrayList arrayList       = new ArrayList();
			arrayList.Add( credit );
			GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_GAMBLE_END , arrayList);
		}
	}

	/// <summary>
	/// End of free spins for a seat. It reads the remaining count and win, plus an extra byte for
	/// slot 119. For self it announces the jackpot or asks the server to continue, then closes
	/// effects. Other seats only have their effect closed.
	/// </summary>
	public virtual void onSvr_doMachineFreeSpinEnd( FlashResponseBase prt )
	{
		int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("FreeSpinEnd :" + seat_id);
		if( seat_id < 0 || seat_id >= 5 ) { return ; }
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if ( self_data == null ) { return ; }

        uint pan_id = cs_player_self_data.getInstance.table_Info.getBetID();
		int slot_id             = cs_xml_data.getInstance.getSlotID((int)pan_id);

        int remain = prt.readInt();
        double win_credit  = prt.readDouble();

        // Slot 119 appends a byte after the win, so it must be read here before branching to keep
        // the stream in step.
        int zombie_remain = 0;
        if (slot_id == 119) {
            zombie_remain = (int)prt.readByte();
        }

		if( seat_id == self_data.SeatID )
		{
			//free spin結束是jp的獲得
			if ( win_credit > 0 )
			{
                if (self_data.table_Info.game_id == (int)This_Game.JOCKEY)
                {
				    ArrayList arrayList       = new ArrayList();
				    arrayList.Add( remain );
				    arrayList.Add( win_credit );
				    GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_FREE_SPIN_END_JP , arrayList); //結束
                }
                else if (slot_id == 119)
                {
					ArrayList arrayList       = new ArrayList();
					arrayList.Add( remain );
					arrayList.Add( win_credit );
					arrayList.Add( zombie_remain );
					GameStateSubject.Instance.SubjectNotify(1091 , arrayList); //結束
				}else{

                    // Other slots also play the end effect and queue a SLOT_FREESPIN_JP message
                    // with the same [remain, win] list.
                    cs_main.getInstance.getCsAudioM.playEffectSound( "effect_free_spin_end" , false);
                    ArrayList arrayList       = new ArrayList();
                    arrayList.Add( remain );
                    arrayList.Add( win_credit );
                    GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_FREE_SPIN_END_JP , arrayList); //結束

                    cs_main.getInstance.getCsMM.addMessage((int)MessageStatus.SLOT_FREESPIN_JP , arrayList , MsgUniqueType.NORMAL , null );
				}

			} else
			{
                if (slot_id == 119)
                {
					ArrayList arrayList       = new ArrayList();
					arrayList.Add( remain );
					arrayList.Add( win_credit );
					arrayList.Add( zombie_remain );
					GameStateSubject.Instance.SubjectNotify(1091 , arrayList); //結束
				}
                // With no win, ACT_SLOTS_BONUS is sent to the server for every slot, including
                // slot 119 after its own notification.
                cs_net_sender_slots.getInstance.sendAction((int)ActType.ACT_SLOTS_BONUS, 0, 0);
			}
            ArrayList Over_Who = new ArrayList();
            Over_Who.Add(seat_id);
            GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_FREE_SPIN_END_Who_OVER, Over_Who);

            if (cs_slot_main.getInstance != null) {
                cs_slot_main.getInstance.closeFreeSpinEffect(seat_id);
            }
            cs_main.getInstance.getCsAudioM.closeBGMusicVol( true );

		}else if ( cs_slot_main.getInstance != null )
        {
            cs_slot_main.getInstance.closeFreeSpinEffect(seat_id);
        }
	}

	/// <summary>
	/// Broadcasts the jackpot amount to play-info listeners without storing it.
	/// </summary>
	public void onSvr_updateJackpotCoins( FlashResponseBase prt )
	{
		double total_win_credit = prt.readDouble();
		ArrayList arrayList = new ArrayList();
		arrayList.Add( total_win_credit );
		PlayInfoSubject.Instance.SubjectNotify((int)ObsverPlayInfoType.OB_UPDATE_JACKPOT , arrayList); //jp金額
	}
	
	/// <summary>
	/// Bonus-game end; the spin count and income are read for every seat, but only self queues the
	/// SLOT_BONUSGAMEEND message and lowers music.
	/// </summary>
	public void onSvr_doMachineBonusGameEnd( FlashResponseBase prt )
	{
		int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("FreeSpinEnd :" + seat_id);
		if( seat_id < 0 || seat_id >= 5 ) { return ; }
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if ( self_data == null ) { return ; }

		int spin_times 				= 	(int)prt.readInt();
		double income 				= 	(double)prt.readDouble();
        if (GameConfig.DEBUG)
            Debug.Log("spin_times == " + spin_times + ", income == " + income);

		if ( seat_id == self_data.SeatID )
        {
            ArrayList Message = new ArrayList();//此段為播出連線數及連線放大金額
            Message.Add(spin_times);
            Message.Add(income); 
			cs_main.getInstance.getCsMM.addMessage((int)MessageStatus.SLOT_BONUSGAMEEND , Message , MsgUniqueType.NORMAL , null );
			cs_main.getInstance.getCsAudioM.closeBGMusicVol( true );
		}
	}

	/// <summary>
	/// Reads jpSize pairs of game id and amount. The id is discarded, so listeners get the amounts
	/// only, in packet order.
	/// </summary>
	public void onSvr_doShowMachineJpInfo( FlashResponseBase prt )
	{
		int jpSize = prt.readInt();
		double[] jpInfos = new double[jpSize];
		for (int i = 0; i < jpSize; ++i)
		{
			int slot_game_id = prt.readInt();
			jpInfos[i] = prt.readDouble();
		}
		ArrayList arrayList = new ArrayList();
		arrayList.Add( jpInfos );
		GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_SHOW_JP_INFO_ALL , arrayList);	// 大廳jp訊息
	}

    /// <summary> 金額綁jp機率 </summary>
    public void onSvr_doMachineJpWinRate(FlashResponseBase prt)
    {
        // A new object replaces the previous one, so earlier rates are dropped even if the packet
        // has fewer entries.
        _jp_winrate = new cs_slots_jp_winrate();
        int ar_size = prt.readByte();
        _jp_winrate.priceID = new int[ar_size];
        _jp_winrate.betID = new uint[ar_size];
        _jp_winrate.rate = new int[ar_size];

        // priceID, betID and rate are parallel arrays: entry i of each comes from the same packet
        // record.
        for (int i = 0; i < ar_size; i++)
        {
            int id = prt.readByte();
            uint bet = prt.readC_DWORD();
            int rate = prt.readC_WORD();

            _jp_winrate.priceID[i] = id;
            _jp_winrate.betID[i] = bet;
            _jp_winrate.rate[i] = rate;
        }
    }

    #region multi
    public void onSvr_doMachineMultiSpin(FlashResponseBase prt) 
    {
        if (GameConfig.DEBUG)
            Debug.LogWarning("===__ onSvr_doMachineMultiFastSpin __===");
        doMachineMultiSpin(prt, false);
    }
    public void onSvr_doMachineMultiFastSpin(FlashResponseBase prt)
    {
        if (GameConfig.DEBUG)
            Debug.LogWarning("===__ onSvr_doMachineMultiFastSpin __===");
        doMachineMultiSpin(prt, true);
    }

    /// <summary>
    /// Multi-board free spin. It reads the remaining count (plus one) and the multiplier, sets
    /// music and multiplier for self, and parses the multi-board result. It then notifies
    /// listeners, updates the public total for Jockey and the fruit machine, and disables
    /// reconnect.
    /// </summary>
    public void doMachineMultiSpin(FlashResponseBase prt, bool fastspin, bool comboSpin = false) 
    {
        int seat_id = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("FreeSpin :" + seat_id);
        if (seat_id < 0 || seat_id >= 5) { return; }
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        if (self_data == null) { return; }

        uint pan_id = cs_player_self_data.getInstance.table_Info.getBetID();
        int slot_id = cs_xml_data.getInstance.getSlotID((int)pan_id);
        int freeSpin = prt.readInt();
        // Offset by one as in doMachineFreeSpin, so a count of 1 marks the last free spin and sets
        // _endFreeSpin.
        freeSpin++;
        if (GameConfig.DEBUG)
            Debug.Log("FreeSpin 剩餘次數:" + freeSpin);
        int freeSpinMultiple = prt.readByte();

        if (seat_id == self_data.SeatID) {
            cs_slot_main.getInstance.getNguiSlotMenu.setFreeSpinMulti(freeSpinMultiple);
            if (cs_main.getInstance.getCsAudioM.hasMusic((int)AudioType.AUDIO_Free_SpinEnd)) {
                cs_main.getInstance.getCsAudioM.playBGMusic((int)AudioType.AUDIO_Free_SpinEnd);
            }
            if (freeSpin == 1) { _endFreeSpin = true; } //freespin結束
        }

        _slots_result_data[seat_id] = readPacket_multiSpinResult(prt, fastspin);
        _slots_result_data[seat_id].FreeSpinMultiple = freeSpinMultiple;
        // The fruit machine and Jockey get the combo-aware setSpinInfo overload; other games use
        // the three-argument form.
        if (self_data.table_Info.game_id != (int)This_Game.FRUITS && self_data.table_Info.game_id != (int)This_Game.JOCKEY)//水果機或Jockey再使用對應的combo盤面畫出用getPM
        {
            cs_main.getInstance.getPM.setSpinInfo(seat_id, _slots_result_data[seat_id], true);
        }else{
            cs_main.getInstance.getPM.setSpinInfo( seat_id , _slots_result_data[ seat_id ], true, comboSpin);//分開combo盤面用
        }

        if (seat_id == self_data.SeatID) 
        {
            _is_spin = true;
            cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
        } else 
        {

        }

        ArrayList arrayList = new ArrayList();
        arrayList.Add(seat_id);
        arrayList.Add(freeSpin);
        // Slot 90 announces the start as a bonus game for listeners; every other slot uses the
        // free-spin start notification.
        if (slot_id == 90) {//allwilds multiwin
            GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_BONUS_GAME_Other, arrayList); // 滾輪開始轉動
        } else {
            GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_FREE_SPIN_START_Other, arrayList); // 滾輪開始轉動
        }
        //--------------------------公播區重置--------------------------------------

        //-------- jockey -----------
        if (self_data.table_Info.game_id == (int)This_Game.JOCKEY) {
            // Reset each time so the total holds only this multi spin's win_line_value.
            _result_total_win[seat_id] = 0d; //freespin時是單一spin時獲得的獎金 因此每次重製

            if (seat_id == cs_player_self_data.getInstance.SeatID) {
                ArrayList ar = new ArrayList();
                ar.Add(seat_id);
                ar.Add((int)IntelCharmsID.STARS);
                ar.Add(-1);
                GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_SPIN_PUBLIC_INFO_SYMBOL_RESET, ar);
            }

            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  free_spin____cur_totalWin = " + _result_total_win[seat_id]);
            _result_total_win[seat_id] += _slots_result_data[seat_id].win_line_value;
            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  free_spin____cur_totalWin + " + _slots_result_data[seat_id].win_line_value + " = " + _result_total_win[seat_id]);

        //-------- 水果機 -----------
        } else if (self_data.table_Info.game_id == (int)This_Game.FRUITS) {
            _result_total_win[seat_id] = 0d; //freespin時是單一spin時獲得的獎金 因此每次重製
            
            if (seat_id == cs_player_self_data.getInstance.SeatID) {
                ArrayList ar = new ArrayList();
                ar.Add(seat_id);
                ar.Add((int)FruitsRoomMode.NormalRoom);
                ar.Add(-1);
                GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_SPIN_PUBLIC_INFO_SYMBOL_RESET_FRUITS, ar);
            }
            
            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  free_spin____cur_totalWin = " + _result_total_win[seat_id]);
			_result_total_win[seat_id] += _slots_result_data[seat_id].win_line_value;
            if (GameConfig.DEBUG)
                Debug.LogWarning("seat = " + seat_id + ",  free_spin____cur_totalWin + " + _slots_result_data[seat_id].win_line_value + " = " + _result_total_win[seat_id]);
        }

        cs_main.getInstance.getReConnectData.DisableReConnect();
    }

    /// <summary>
    /// Starts the wheel phase for self, with the count and two wild-reel counts passed in a list,
    /// or notifies OB_WILD_WHEEL_Other for other seats.
    /// </summary>
    public void onSvr_doMachineWaitWheelSpinFast(FlashResponseBase prt)
    {
        cs_player_self_data self_data = cs_player_self_data.getInstance;
        if (self_data == null) { return; }
        // All four bytes are read before the seat check, so the packet is fully consumed even when
        // the seat is rejected.
        int seat_id = prt.readByte();
        int count = prt.readByte();
        int wildReelCount1 = prt.readByte();
        int wildReelCount2 = prt.readByte();

        if (GameConfig.DEBUG)
            Debug.Log("WaitWheelSpinFast :" + seat_id);
        if (seat_id < 0 || seat_id >= 5) { return; }

        if (seat_id == self_data.SeatID) 
        {
            _is_inBonus = true;
            cs_main.getInstance.getCsAudioM.closeBGMusicVol( false );
            ArrayList arrayList = new ArrayList();
            arrayList.Add(count);
            arrayList.Add(wildReelCount1);
            arrayList.Add(wildReelCount2);
            cs_main.getInstance.getPM.StartFreeSpinWheel(arrayList); 

            _autospin_delay_frame = 15;
        } else
        {
            ArrayList arrayList = new ArrayList();
            arrayList.Add(seat_id);
            GameStateSubject.Instance.SubjectNotify((int)ObServerType.OB_WILD_WHEEL_Other, arrayList); //開始大轉輪
        }
    }
    #endregion
    /// <summary>
    /// Records the confirmed seat. Setting ReadySeatID to -1 clears the pending request so later
    /// seat notices no longer match it.
    /// </summary>
    public void selfSitDown( int seat_id  )
	{
		if (GameConfig.DEBUG)
			Debug.Log("自己坐下 : " + seat_id);
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		
		self_data.ReadySeatID       = -1;
		self_data.SeatID            = seat_id;
		_is_sitdown = true;
		resetTryJoinOtherCounter();
	}
	
	/// <summary>
	/// Zeroes every seat's public total and clears other players' data. The seat buffer is kept, so
	/// it still reflects the table until the next join snapshot.
	/// </summary>
	public void selfStandUp()
	{
		if (GameConfig.DEBUG)
			Debug.Log("自己離桌");

		cs_player_self_data self_data = cs_player_self_data.getInstance;
		int num_total_win =  _result_total_win.Length;
		for ( int i = 0 ; i < num_total_win ; i ++ ) { _result_total_win[i] = 0.0 ; }
		self_data.SeatID = -1;
		_is_sitdown = false;
		_joinOtherTable = false;
		_slots_player_data.Clear();
	}
	
	/// <summary>
	/// Chooses a seat to request from the server. With check_room false, a reconnect first retries
	/// its last seat if empty, then the lowest empty seat is requested. If none is free, or
	/// check_room is true, the change-room flag is set.
	/// </summary>
	private void checkSitDown( bool check_room = false )
	{
		if (!check_room)
		{
			if (cs_main.getInstance.getReConnectData.isEnableReConnect)
			{
				int lastSeatID = cs_main.getInstance.getReConnectData.lastSeatID;
				// The last seat is reused only when it is below 5 and still empty; otherwise the
				// normal ascending search runs.
				if (lastSeatID < 5 && _slots_seat_buf[lastSeatID] == 0)
				{
					if (GameConfig.DEBUG)
						Debug.Log("Reconnect跟server請求坐下 seat id : " + lastSeatID);
					// ReadySeatID is recorded before sending so onSvr_require can tell whether
					// another player took the requested seat.
					cs_player_self_data.getInstance.ReadySeatID = lastSeatID;
					cs_net_sender_slots.getInstance.sendAction((int)ActType.ACT_SLOTS_JOIN , lastSeatID , 0);
					return;
				}
			}
			
			for (int i=0; i < 5 ; i ++)
			{
				// Seats holding 0 are empty, so seat 2 is requested when seats 0 and 1 are taken
				// and 2 is free.
				if( _slots_seat_buf[i] == 0 )
				{
					if (GameConfig.DEBUG)
						Debug.Log("跟server請求坐下 seat id : " + i);
					cs_player_self_data.getInstance.ReadySeatID = i;
					cs_net_sender_slots.getInstance.sendAction((int)ActType.ACT_SLOTS_JOIN , i , 0);
					return;
				}
			}
		}

		if (GameConfig.DEBUG)
			Debug.LogWarning("沒空位了 ,換桌");
		
		// Set whenever no seat request was sent. The message is queued only when the
		// join-other-table flag is set.
		_change_room = true;
		if ( _joinOtherTable )
		{
			ArrayList Message = new ArrayList();
			Message.Add(0);//sec
			Message.Add(2040);
			Message.Add(false);
			cs_main.getInstance.getCsMM.addMessage( (int)MessageStatus.TB_OTHER , Message , MsgUniqueType.NORMAL , null );
			
		}
	}

	public void resetTryJoinOtherCounter()
	{
		_try_join_other_counter = 1;
	}
	/// <summary>
	/// Raises the counter by 50 while it is below 10000, so values go 51, 101, ... up to 10001 and
	/// then stay there, and sends it with the request.
	/// </summary>
	public void tryJoinOtherRoom()
	{
		if(_try_join_other_counter < 10000) { _try_join_other_counter+=50; }
		cs_net_sender.getInstance.sendTryJoinOtherRoom( _try_join_other_counter );
	}

	/// <summary>
	/// Reads one spin-result block. The fixed part holds bet, lines, multiplier, board, win, event,
	/// bonus/scatter flags and win lines. Optional parts depend on those flags, the VIP value, the
	/// amount-pay count, the show-type count, the game id, the machine type and slot 119. Any
	/// change must follow the server's field order exactly.
	/// </summary>
	protected virtual cs_slots_result_data readPacket_spinResult( FlashResponseBase prt , bool isfastspin , int remain = 0)
	{
		uint pan_id = cs_player_self_data.getInstance.table_Info.getBetID();
		int slot_id = cs_xml_data.getInstance.getSlotID((int)pan_id);
		int game_type = cs_xml_data.getInstance.getSlotMachineType( slot_id );

		cs_slots_result_data data_tmp = new cs_slots_result_data();
		// remain is not part of this block; callers pass it in (0 for normal spins, the decoded
		// count for free spins).
		data_tmp.remain = remain;
		data_tmp.fastspin = isfastspin;
		data_tmp.play_bet = prt.readUint();
        if (GameConfig.DEBUG)
            Debug.Log("單線下注金額 : " + data_tmp.play_bet);
		data_tmp.play_line = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("下注線數 : " + data_tmp.play_line);
		data_tmp.play_mul = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("下注金額倍率 : " + data_tmp.play_mul);
		// The board size comes from the packet, not the machine config; the VIP first board below
		// reuses this size.
		int symbolSize = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("symbol_size : " + symbolSize);
		data_tmp.source_symbol_types = new int [symbolSize];
		string dataStr = string.Empty;
		for (int i = 0; i < symbolSize; ++i)
		{
			data_tmp.source_symbol_types[i] = prt.readByte();
			dataStr = dataStr + string.Format(" {0}" , data_tmp.source_symbol_types[i]);
		}
        if (GameConfig.DEBUG)
            Debug.Log(dataStr);
		data_tmp.win_line_value = prt.readDouble() ;
        if (GameConfig.DEBUG)
            Debug.Log("連線贏得金額 : " + data_tmp.win_line_value);
		data_tmp.special_event = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("特殊事件 : " + data_tmp.special_event);
		data_tmp.bonus = prt.readByte()==0?false:true;
        if (GameConfig.DEBUG)
            Debug.Log("有沒有 Bonus : " + data_tmp.bonus);
		data_tmp.scatter = prt.readByte()==0?false:true;
        if (GameConfig.DEBUG)
            Debug.Log("有沒有 Scatter : " + data_tmp.scatter);
		data_tmp.win_line_number = prt.readByte();
		int tmp_win_line_num = data_tmp.win_line_number;
        if (GameConfig.DEBUG)
            Debug.Log("中獎線資訊,中了 : " + tmp_win_line_num);
		// Each win line is line id, symbol, symbol count, then that many location bytes.
		data_tmp.win_line_datas = new SlotsWinLineData[ tmp_win_line_num ];
		string str_to_show = string.Empty;
		for (int i = 0 ; i < tmp_win_line_num ; ++i)
		{
			SlotsWinLineData win_data = new SlotsWinLineData();
			win_data.win_line_id = prt.readByte();
			win_data.win_symbol = prt.readByte();
			str_to_show = str_to_show + string.Format("line {0} :" , win_data.win_line_id);
			win_data.win_symbol_number = prt.readByte();
			win_data.win_locIDs = new int[win_data.win_symbol_number];
			for ( int j = 0 ; j < win_data.win_symbol_number ; ++j)
			{
				win_data.win_locIDs[j] = prt.readByte();
				str_to_show = str_to_show + string.Format(" {0}" , win_data.win_locIDs[j]);
			}
			data_tmp.win_line_datas[i] = win_data;
            if (GameConfig.DEBUG)
                Debug.Log(str_to_show);
			str_to_show = string.Empty;
		}
		
		// Bonus and scatter sections are present only when their flag bytes are non-zero, each as
		// a level byte, a count byte and that many locations.
		if ( data_tmp.bonus )
		{
			data_tmp.win_bonus_data = new SlotsWinBonusData();
			data_tmp.win_bonus_data.level = prt.readByte();
			if (GameConfig.DEBUG)
				Debug.LogWarning("combo次數 : " + data_tmp.win_bonus_data.level );
			
			// A bonus with zero line win is logged as an error except on slots 89, 102, 107, 109
			// and 117; parsing carries on either way.
			if (data_tmp.win_line_value == 0 && slot_id != 89 && slot_id != 102 && slot_id != 107 && slot_id != 109 && slot_id != 117) //這些機台不收win_line_value
			{
				Debug.LogError("error 盤面!!");
			}
			
			int bonus_pos_amount = prt.readByte();
			data_tmp.win_bonus_data.loc=new int[bonus_pos_amount];
			for (int i = 0 ; i < bonus_pos_amount ; i ++)
			{
				data_tmp.win_bonus_data.loc[i] = prt.readByte();
			}
		}
		if ( data_tmp.scatter )
		{
			data_tmp.win_scatter_data = new SlotsWinScatterData();
			data_tmp.win_scatter_data.level = prt.readByte();
			
			int scatter_pos_amount = prt.readByte();
			data_tmp.win_scatter_data.loc = new int[scatter_pos_amount];
			for (int i = 0 ; i < scatter_pos_amount ; i ++)
			{
				data_tmp.win_scatter_data.loc[i] = prt.readByte();
			}
		}
		
		//Vip機台
		data_tmp.vipAnim = (int)prt.readC_DWORD();
		if (data_tmp.vipAnim > 0)
		{
			data_tmp.vipPacketType = (VIPPacketType)prt.readByte();
			if (data_tmp.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL)
			{
				data_tmp.source_symbol_types_first = new int [symbolSize];
				for (int i = 0; i < symbolSize; ++i)
				{
					data_tmp.source_symbol_types_first[i] = prt.readByte();
					// dataStr still holds the main board text, so the debug log shows both boards
					// together.
					dataStr = dataStr + string.Format(" {0}" , data_tmp.source_symbol_types_first[i]);
				}
                if (GameConfig.DEBUG)
                    Debug.Log(dataStr);
			}
			else if (data_tmp.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE)
			{
				data_tmp.reelChangeInfo = new SlotsVIPReelChangeInfo();
				data_tmp.reelChangeInfo.multiplier = prt.readByte();
				data_tmp.reelChangeInfo.reels = prt.readByte();
			}
		}
		//倍數獎
		data_tmp.AmounPayCount = prt.readByte();
		if (data_tmp.AmounPayCount > 0)
		{
			data_tmp.AmounPayMultiple = prt.readShort();
		}

		//----------中獎類型---------------------
		data_tmp.ShowTypeSize = prt.readByte();
		if (data_tmp.ShowTypeSize > 0)
		{
			data_tmp.ShowType 		        = new int [data_tmp.ShowTypeSize];
			data_tmp.ShowDataA         		= new long [data_tmp.ShowTypeSize];
			data_tmp.ShowDataB         		= new long [data_tmp.ShowTypeSize];
			for (int i = 0; i < data_tmp.ShowTypeSize ; ++i )
            {
				data_tmp.ShowType[i] = prt.readC_WORD();
				data_tmp.ShowDataA[i] = prt.readC_DWORDLONG();
			    data_tmp.ShowDataB[i] = prt.readC_DWORDLONG();
			}
		}

        //---------------- 台灣那個 讀就對了  ----------------
        if (cs_player_self_data.getInstance.table_Info.game_id == 13){
            double multiplier               		= prt.readC_DWORDLONG();
            data_tmp.symbol_rate = fromNumber(multiplier);
            data_tmp.start_pos                      	= prt.readC_int();
		    data_tmp.step_num 			    = prt.readC_int();
			//-----------------------------------------------------------
            data_tmp.ori_win 		   = prt.readDouble();
			if (GameConfig.DEBUG)
				Debug.Log ("multiplier = " + multiplier + ",  起始點 = " + data_tmp.start_pos + ",  步數 = " + data_tmp.step_num+",  原始金額" +data_tmp.ori_win );
        }



        //-----------------------------------------
		if (cs_player_self_data.getInstance.table_Info.game_id == (int)This_Game.JOCKEY)
		{
			data_tmp.comboMul                   = prt.readByte();
			data_tmp.winComboMulMoney           = prt.readDouble();
			data_tmp.comboTotalWinMoney         = prt.readDouble();
		}

        //-----------------------------------------
        if (game_type == 18)
		{
			data_tmp.win_scatter_value = prt.readDouble();
		}

        if (slot_id == 119)
        {
            int JPTriggerSize = prt.readByte();
            // With a trigger count of 0 the JP arrays stay null, and the loop below does not run.
            if (JPTriggerSize > 0)
            {
                data_tmp.JpPoolID = new int[JPTriggerSize];
                data_tmp.JpWin = new double[JPTriggerSize];
            }
            for (int i = 0; i < JPTriggerSize; ++i)
            {
                int jpPoolID = prt.readByte();
                double jpWin = prt.readC_DWORDLONG();
                data_tmp.JpPoolID[i] = jpPoolID;
                data_tmp.JpWin[i] = jpWin;
            }

            //---------scatter point--------------
            int layoutMode = prt.readByte();
            data_tmp.LayoutMode = layoutMode;
            //---------scatter point-------------- 
        }

		return data_tmp;
	}

    #region multi
    /// <summary>
    /// Multi-board version of the spin parser. For each board it reads a board, its win lines and
    /// an optional VIP change. After the boards come totals and flags, then bonus, scatter and
    /// amount-pay locations as (board, location) pairs, then show types.
    /// </summary>
    private cs_slots_result_data readPacket_multiSpinResult(FlashResponseBase prt, bool isfastspin) {
        uint pan_id = cs_player_self_data.getInstance.table_Info.getBetID();
        int slot_id = cs_xml_data.getInstance.getSlotID((int)pan_id);

        cs_slots_result_data data_tmp = new cs_slots_result_data();

        data_tmp.fastspin = isfastspin;
        data_tmp.play_bet = prt.readUint();
        if (GameConfig.DEBUG)
            Debug.Log("單線下注金額 : " + data_tmp.play_bet);
        data_tmp.play_line = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("下注線數 : " + data_tmp.play_line);
        data_tmp.play_mul = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("下注金額倍率 : " + data_tmp.play_mul);

        int multiSize = prt.readByte();
        data_tmp.multi_count = multiSize;
        if (GameConfig.DEBUG) 
            Debug.Log("盤面數 : " + multiSize);

        // Boards and their win lines are keyed by board index 0..multiSize-1, and the win-line
        // counts are indexed the same way.
        data_tmp.multi_source_symbol_types = new Dictionary<int, int[]>();
        data_tmp.multi_win_line_number = new int[multiSize];
        data_tmp.multi_win_line_datas = new Dictionary<int, SlotsWinLineData[]>();

        int symbolSize = 0;
        for (int k = 0; k < multiSize; ++k) {
            //**************盤面資訊************************
            symbolSize = prt.readByte();
            if (GameConfig.DEBUG)
                Debug.Log("symbol_size : " + symbolSize);

            data_tmp.multi_source_symbol_types.Add(k, new int[symbolSize]);

            string dataStr1 = string.Format("多盤面{0} :", k);
            for (int i = 0; i < symbolSize; ++i) {
                data_tmp.multi_source_symbol_types[k][i] = prt.readByte();
                dataStr1 = dataStr1 + string.Format(" {0}", data_tmp.multi_source_symbol_types[k][i]);
            }
            if (GameConfig.DEBUG)
                Debug.Log(dataStr1);

            //*************線資訊****************
            int lineNum = prt.readByte();
            data_tmp.multi_win_line_number[k] = lineNum;
            if (GameConfig.DEBUG)
                Debug.Log("中獎線資訊,中了 : " + lineNum);

            data_tmp.multi_win_line_datas.Add(k, new SlotsWinLineData[lineNum]);

            string str_to_show = string.Empty;
            for (int i = 0; i < lineNum; ++i) {
                SlotsWinLineData win_data = new SlotsWinLineData();
                win_data.win_line_id = prt.readByte();
                win_data.win_symbol = prt.readByte();
                str_to_show = str_to_show + string.Format("多盤面line {0} :", win_data.win_line_id);
                win_data.win_symbol_number = prt.readByte();
                win_data.win_locIDs = new int[win_data.win_symbol_number];
                for (int j = 0; j < win_data.win_symbol_number; ++j) {
                    win_data.win_locIDs[j] = prt.readByte();
                    str_to_show = str_to_show + string.Format(" {0}", win_data.win_locIDs[j]);
                }

                data_tmp.multi_win_line_datas[k][i] = win_data;
                if (GameConfig.DEBUG)
                    Debug.Log(str_to_show);
                str_to_show = string.Empty;
            }

            
            //boss monster變身 ( 有動到symbolSize空間)
            data_tmp.vipAnim = (int)prt.readC_DWORD();
            if (data_tmp.vipAnim > 0) {
                data_tmp.vipPacketType = (VIPPacketType)prt.readByte();
                if (data_tmp.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_NORMAL) {
                    dataStr1 = "Change show : ";
                    data_tmp.source_symbol_types_first = new int[symbolSize];
                    for (int i = 0; i < symbolSize; ++i) {
                        data_tmp.source_symbol_types_first[i] = prt.readByte();
                        dataStr1 = dataStr1 + string.Format(" {0}", data_tmp.source_symbol_types_first[i]);
                    }
                    if (GameConfig.DEBUG)
                        Debug.Log(dataStr1);
                } else if (data_tmp.vipPacketType == VIPPacketType.VIP_PACKET_TYPE_REEL_CHANGE) {
                    data_tmp.reelChangeInfo = new SlotsVIPReelChangeInfo();
                    data_tmp.reelChangeInfo.multiplier = prt.readByte();
                    data_tmp.reelChangeInfo.reels = prt.readByte();
                }
            }
        }

        data_tmp.win_line_value = prt.readDouble();
        if (GameConfig.DEBUG)
            Debug.Log("連線贏得金額 : " + data_tmp.win_line_value);
        data_tmp.special_event = prt.readByte();
        if (GameConfig.DEBUG)
            Debug.Log("特殊事件 : " + data_tmp.special_event);
        data_tmp.bonus = prt.readByte() == 0 ? false : true;
        if (GameConfig.DEBUG)
            Debug.Log("有沒有 Bonus : " + data_tmp.bonus);
        data_tmp.scatter = prt.readByte() == 0 ? false : true;
        if (GameConfig.DEBUG)
            Debug.Log("有沒有 Scatter : " + data_tmp.scatter);

        string str_to_show2 = string.Empty;
        if (data_tmp.bonus) {
            data_tmp.win_bonus_data = new SlotsWinBonusData();
            data_tmp.win_bonus_data.level = prt.readByte();
            if (GameConfig.DEBUG)
                Debug.LogWarning("combo次數 : " + data_tmp.win_bonus_data.level);

            // Same zero-win check as the single-board parser, but here only slots 89, 102, 109 and
            // 117 are exempt.
            if (data_tmp.win_line_value == 0 && slot_id != 89 && slot_id != 102 && slot_id != 109 && slot_id != 117) {
                Debug.LogError("error 盤面!!");
            }

            str_to_show2 = "Bonus位置 : ";
            int bonus_pos_amount = prt.readByte();
            data_tmp.win_bonus_data.multiLoc = new Dictionary<int, List<int>>();
            // Pairs are grouped by board id. Example: (0,3), (0,7), (2,1) gives {0: [3, 7], 2:
            // [1]}; boards without locations have no key.
            for (int i = 0; i < bonus_pos_amount; ++i) {
                int mulId = prt.readByte();
                int loc = prt.readByte();
                if (data_tmp.win_bonus_data.multiLoc.ContainsKey(mulId) == false) {
                    data_tmp.win_bonus_data.multiLoc.Add(mulId, new List<int>() { loc });
                } else {
                    data_tmp.win_bonus_data.multiLoc[mulId].Add(loc);
                }
                str_to_show2 = str_to_show2 + string.Format(" ({0},{1})", mulId, loc);

            }
            if (GameConfig.DEBUG)
                Debug.LogWarning(str_to_show2);
        }

        if (data_tmp.scatter) {
            data_tmp.win_scatter_data = new SlotsWinScatterData();
            data_tmp.win_scatter_data.level = prt.readByte();

            str_to_show2 = "Scatter位置 : ";
            int scatter_pos_amount = prt.readByte();
            data_tmp.win_scatter_data.multiLoc = new Dictionary<int, List<int>>();
            for (int i = 0; i < scatter_pos_amount; ++i) {
                int mulId = prt.readByte();
                int loc = prt.readByte();
                if (data_tmp.win_scatter_data.multiLoc.ContainsKey(mulId) == false) {
                    data_tmp.win_scatter_data.multiLoc.Add(mulId, new List<int>() { loc });
                } else {
                    data_tmp.win_scatter_data.multiLoc[mulId].Add(loc);
                }
                str_to_show2 = str_to_show2 + string.Format(" ({0},{1})", mulId, loc);
            }

            if (GameConfig.DEBUG)
                Debug.LogWarning(str_to_show2);
        }

        //倍數獎
        data_tmp.AmounPayCount = prt.readByte();
        int AmounPayCount = data_tmp.AmounPayCount;
        if (AmounPayCount > 0) {
            str_to_show2 = "總數獎位置 : ";
            data_tmp.AmounPayMultiple = prt.readShort();
            data_tmp.multi_amount_pay_loc = new Dictionary<int, List<int>>();
            for (int i = 0; i < AmounPayCount; ++i) {
                int mulId = prt.readByte();
                int loc = prt.readByte();
                if (data_tmp.multi_amount_pay_loc.ContainsKey(mulId) == false) {
                    data_tmp.multi_amount_pay_loc.Add(mulId, new List<int>() { loc });
                } else {
                    data_tmp.multi_amount_pay_loc[mulId].Add(loc);
                }
                str_to_show2 = str_to_show2 + string.Format(" ({0},{1})", mulId, loc);
            }

            if (GameConfig.DEBUG)
                Debug.LogWarning(str_to_show2);
        }


		//----------中獎類型---------------------
		data_tmp.ShowTypeSize = prt.readByte();
        if (data_tmp.ShowTypeSize > 0) {
            data_tmp.ShowType = new int[data_tmp.ShowTypeSize];
            data_tmp.ShowDataA = new long[data_tmp.ShowTypeSize];
            data_tmp.ShowDataB = new long[data_tmp.ShowTypeSize];
            for (int i = 0; i < data_tmp.ShowTypeSize; ++i) {
                data_tmp.ShowType[i] = prt.readC_WORD();
                data_tmp.ShowDataA[i] = prt.readC_DWORDLONG();
                data_tmp.ShowDataB[i] = prt.readC_DWORDLONG();
            }
        }

        return data_tmp;

    }
    #endregion

	/// <summary>
	/// Copies the current slot's XML settings into a fresh config; must run before
	/// onSvr_joinGameResponse, which stores the bet list in it.
	/// </summary>
	public void setMachineConfig()
	{
		_machine_config = null;
		uint pan_id = cs_player_self_data.getInstance.table_Info.getBetID();
		int slot_id = cs_xml_data.getInstance.getSlotID((int)pan_id);
		cs_slots_data_xml slot_data = cs_xml_data.getInstance.getSlotData(slot_id);
		_machine_config = new cs_slots_machine_config();
		_machine_config.str_game_theme 		= slot_data.getThemeName;
		_machine_config.machine_type 		= slot_data.getMachineType;
		_machine_config.symbol_type_num 	= slot_data.getSymbolTypeNum;
		_machine_config.symbolList 			= slot_data.getSymbolList();
		_machine_config.reel_num 			= slot_data.getReelNum;
		_machine_config.row_num 			= slot_data.getRowNum;
		_machine_config.max_bet_line 		= slot_data.getMaxBetLine;
		_machine_config.copper_big_win_mul 	= slot_data.getCopperBigWinMul;
		_machine_config.silver_big_win_mul 	= slot_data.getSilverBigWinMul;
		_machine_config.tournamentType 		= slot_data.getTournamentType;
		_machine_config.isTournament 		= slot_data.getIsTournament;
		_machine_config.scatterRule 		= slot_data.getScatterRule;
		_machine_config.bonusRule 			= slot_data.getBonusRule;
		_machine_config.amountPay1ShowNum 	= slot_data.getAmountPay1ShowNum;
		// Slot 107 skips the early-play symbols, so that field keeps its default on the new
		// config.
		if (slot_data.getID != 107)
		{
			_machine_config.earlyPlaySymbol = slot_data.getEarlyPlaySymbol();
		}
		_machine_config.delayPlayPayoutTime = slot_data.getDelayPlayPayoutTime;
		_machine_config.isUnionsBattleUI 	= slot_data.getIsUnionsBattleUI;
	}

    /// <summary>
    /// Splits the integer part of the value into sixteen 4-bit digits, lowest first. Example: 33 is
    /// 0x21, giving [1, 2, 0, ...] with the other 14 entries 0. Digits above the sixteenth cannot
    /// exist in 64 bits.
    /// </summary>
    private int[] fromNumber(double dlMultiplier)
	{
		byte mask = 15;
		int[] dlArray = new int[16];
		ulong bits = (ulong)dlMultiplier;

		for(int i=0;i<16;i++)
		{
			dlArray[i] = (int)(bits & mask);
			bits = bits >> 4 ;
		}

        return dlArray;
	}

    /// <summary>
    /// Maps a seat's stored bonus level to a story subject id. Only slot 107 has a map, so every
    /// other slot returns 0; for slot 107, level 3 gives 1112 and unmapped levels give 0.
    /// </summary>
    int BonusStoryID2Subject(int seatID, int slotID) {

        Dictionary<int, int> BonusLevel2Subject = null;

        int BonusStory_NextNoExtraSpin = 1111;
        int BonusStory_ByeBye = 1115;
        int BonusStory_ResultShow = 1112;
        int BonusStory_CallJackpot = 1116;

        if (slotID == 107) {        // 麒麟戲獅
            BonusLevel2Subject = new Dictionary<int, int>() { { 2, BonusStory_CallJackpot }, { 3, BonusStory_ResultShow }, { 5, BonusStory_ByeBye }, { 4, BonusStory_NextNoExtraSpin } };
        }

        if (BonusLevel2Subject == null) return 0;
        if (BonusLevel2Subject.ContainsKey(this._bonusGameLevel[seatID])) return BonusLevel2Subject[this._bonusGameLevel[seatID]];
        return 0;
    }
}
