/*
 * Handles the server messages for a slot table with five seats. Each command id is bound to one
 * handler, and each handler reads its packet field by field in a fixed order. Results are stored
 * per seat, along with a seat-to-net-id map, and are passed on to the display manager and to the
 * state and table subjects as ArrayLists. setMachineConfig must run before the join response
 * arrives, because that handler bails out while the config is null. The join response fills the
 * seats, bet levels and reel layouts, then calls checkSitDown to request a seat, and the server's
 * sitDownFinish confirms it through selfSitDown. Spin-type handlers parse results with
 * readPacket_spinResult, while idle and decision handlers end the local spin and either show the
 * result UI or arm the auto-spin and auto-wager flags and delays that other code reads through the
 * properties.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TcpNet;

public class cs_nineSquare_control : GameControlBase {
	// 機台設定
	private cs_slots_machine_config _machine_config;
	
	// 起始滾輪
	private NineSquareLayout[] _nineSquare_layout;

	// 擴充滾輪
	private ExtraReelLayout[] _extraReel_layout;

	// 節奏指揮
	private bool _is_sitdown;
	/// <summary>
	/// Set true in onSvr_doMachineFreeSpin when the local seat's adjusted remaining free-spin count
	/// is exactly 1.
	/// </summary>
	private bool _endFreeSpin;
	/// <summary>
	/// Reset to false by setMachineConfig; while it is false, onSvr_doMachineIdle restores the
	/// background music volume after a manual spin.
	/// </summary>
	private bool _isSuperEight;

	// 位置管理 ( seat id <---> net id )
	private uint[] _slots_seat_buf = new uint[5];
	/// <summary>
	/// Holds other players' data keyed by net id; getSlotsPlayerData answers the local player's own
	/// net id from the self-data singleton before looking here.
	/// </summary>
	private Dictionary<uint, cs_player_data> _slots_player_data = new Dictionary<uint, cs_player_data>();

	// 機台玩家資訊
	private cs_slots_result_data[] _slots_result_data = new cs_slots_result_data[5];
	private cs_slots_result_data[] _slots_wager_data = new cs_slots_result_data[5];
	
	// 有Spin s go
	private bool _is_spin;

	// 自動Spin
	private bool _autospin_switch;
	/// <summary>
	/// Delay values chosen by the handlers: 5 after a spin that won, 20 after one that did not, 15
	/// after a golden-pig style bonus, 85 before auto-entering or auto-starting a wager, and 60
	/// before auto-selecting a wager.
	/// </summary>
	private Int32 _autospin_delay_frame;
	/// <summary>
	/// Each handler that arms an automatic step resets this to 0 at the same time as it sets the
	/// delay.
	/// </summary>
	private Int32 _autospin_timer;
	/// <summary>
	/// Raised by the idle and decision handlers when auto-spin is on, in place of sending the
	/// result-table or decision event.
	/// </summary>
	private bool _is_autospin;
	/// <summary>
	/// Decremented only by onSvr_doMachineSpin, for the local seat, while the auto-spin switch is
	/// on and the count is at least 1; for example, 3 becomes 2 and 2 is sent with the spin ack.
	/// </summary>
	private int _auto_spin_count;

	// 自動wager
	private bool _autoWager_switch;
	private bool _is_show_wagerBtn;
	/// <summary>
	/// These wager flags are raised in turn by the wager handlers during auto-wager: enter after
	/// the decision, start after entering, and select after the wager round begins. Initialize
	/// clears all of them.
	/// </summary>
	private bool _is_auto_enter_wager;	
	private bool _is_auto_star_wager;
	private bool _is_auto_select_wager;
	/// <summary>
	/// Overwritten from the game config's wagerAutoCount each time onSvr_doMachineWagerDecision
	/// runs during auto-spin.
	/// </summary>
	private int _auto_wager_count;

	// 機台設定
	private int _machine_id;

	// 總是Free Sin
	private int _delay_show_freespin_count;
		
	// 如果servers有誤, 重複丟的指數
	private int _try_join_other_counter = 1;

	/// <summary>
	/// Passes the control type straight to the base class; all state is set up by the field
	/// initialisers and by Initialize.
	/// </summary>
	public cs_nineSquare_control(int type): base(type) {}

	public cs_slots_machine_config getMachineConfig { get { return _machine_config; } }

	/// <summary>
	/// Returns the live array, indexed by seat 0 to 4, so callers see later updates; a value of 0
	/// marks an empty seat, as written on stand-up and tested by checkSitDown.
	/// </summary>
	public uint[] getNetIdFromSeatId { get { return _slots_seat_buf; } }

	/// <summary>
	/// Scans the five seats in order and returns the first one holding net_id, or -1 when that net
	/// id is not seated.
	/// </summary>
	public int getSeatIdFromNetId(uint net_id) {
		for(int i = 0; i < 5; ++i) {
			if(_slots_seat_buf[i] == net_id)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Drops an existing entry for the same net id before adding, so a repeated join replaces the
	/// old data instead of making Dictionary.Add throw on the duplicate key.
	/// </summary>
	public void addSlotsPlayerData(uint net_id, cs_player_data player_data) {
		if(_slots_player_data.ContainsKey(net_id)) {
			if(GameConfig.DEBUG) {
				Debug.LogWarning("其他玩家資訊尚未被清除");
			}
			_slots_player_data.Remove(net_id);
		}
		_slots_player_data.Add(net_id, player_data);
	}

	/// <summary>
	/// Resolves in this order: the local player from the self-data singleton, then the other-player
	/// dictionary; an unknown net id logs a warning and yields null.
	/// </summary>
	public cs_player_data getSlotsPlayerData(uint net_id) {
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data.net_id == net_id) {
			return self_data;
		}
		if(_slots_player_data == null) {
			Debug.LogError("_slots_player_data is null");
			return null;
		}
		if(!_slots_player_data.ContainsKey(net_id)) {
			Debug.LogWarning(string.Format("_slots_player_data unknow key {0}", net_id));
			return null;
		}
		return _slots_player_data[net_id];
	}

	public cs_slots_result_data[] getResultData { get { return _slots_result_data; } }

	public NineSquareLayout[] getStartLayout { get { return _nineSquare_layout; } }
		
	public ExtraReelLayout[] getExtraReelLayout { get { return _extraReel_layout; } }

	public bool isSitDown { get { return _is_sitdown; } }

	public bool isSpin {
		get {
			return _is_spin;
		}
	}

	public bool AutoSpinSwitch {
		get {
			return _autospin_switch;
		}
		set {
			_autospin_switch = value;
		}
	}

	public Int32 AutoSpinDelayFrame {
		get {
			return _autospin_delay_frame;
		}
		set {
			_autospin_delay_frame = value;
		}
	}

	public Int32 AutoSpinTimer {
		get {
			return _autospin_timer;
		}
		set {
			_autospin_timer = value;
		}
	}

	public bool isAutoSpin {
		get {
			return _is_autospin;
		}
		set {
			_is_autospin = value;
		}
	}

	public int autoSpinCount {
		get {
			return _auto_spin_count;
		}
		set {
			_auto_spin_count = value;
		}
	}

	/// <summary>
	/// The getter reports false whenever the auto-spin switch is off, whatever was stored; the
	/// setter stores the value unconditionally, so a stored true shows again once auto-spin is
	/// turned back on.
	/// </summary>
	public bool AutoWagerSwitch {
		get {
			if (_autospin_switch == false)
			{
				return false;
			}
			else
			{
				return _autoWager_switch;
			}
		}
		set {
			_autoWager_switch = value;
		}
	}

	public bool isShowWagerBtn {
		get {
			return _is_show_wagerBtn;
		}
		set {
			_is_show_wagerBtn = value;
		}
	}

	public bool isAutoEnterWager {
		get {
			return _is_auto_enter_wager;
		}
		set {
			_is_auto_enter_wager = value;
		}
	}

	public bool isAutoStarWager {
		get {
			return _is_auto_star_wager;
		}
		set {
			_is_auto_star_wager = value;
		}
	}

	public bool isAutoSelectWager {
		get {
			return _is_auto_select_wager;
		}
		set {
			_is_auto_select_wager = value;
		}
	}

	public int autoWagerCount {
		get {
			return _auto_wager_count;
		}
		set {
			_auto_wager_count = value;
		}
	}

	public int MachineID {
		get {
			return _machine_id;
		}
		set {
			_machine_id = value;
		}
	}

	public int delayShowFreespincount {
		get {
			return _delay_show_freespin_count;
		}
		set {
			_delay_show_freespin_count = value;
		}
	}
	#region 繼承

	/// <summary>
	/// Replaces the result array, seat buffer and player dictionary with new instances, so
	/// references obtained earlier through getResultData or getNetIdFromSeatId no longer track this
	/// object. The delay, auto-wager switch, counters, machine id and layouts are left as they
	/// were.
	/// </summary>
	public override void Initialize() {
		_machine_config = null;
		_is_sitdown = false;
		_change_room = false;
		_joinOtherTable = false;
		_slots_result_data = new cs_slots_result_data[5];
		_slots_seat_buf = new uint[5];
		_slots_player_data = new Dictionary<uint, cs_player_data>();
		_is_spin = false;
		_autospin_switch = false;
		_autospin_timer = 0;
		_is_autospin = false;
		_auto_spin_count = 0;
		_is_show_wagerBtn = false;
		_is_auto_enter_wager = false;
		_is_auto_star_wager = false;
		_is_auto_select_wager = false;
	}

	/// <summary>
	/// Binds each command id to one handler. Bonus-game end and free-spin end both route to
	/// OnMachineFeverEnd, and the wager commands share the result flow with the gamble commands.
	/// </summary>
	protected override void InitCallbackFunctions() {
		SetCallbackFunc((uint)Command.onRequire, 			new  ResponseFun(onSvr_require));
		SetCallbackFunc((uint)Command.onJoinGameResponse, 	new  ResponseFun(onSvr_joinGameResponse));

		SetCallbackFunc((uint)Command.DoMachineSpin, 		new  ResponseFun(onSvr_doMachineSpin));
		SetCallbackFunc((uint)Command.DoMachineBellBonus,	new  ResponseFun(onSvr_doMachineBellBonus));		
		SetCallbackFunc((uint)Command.DoMachineFreeSpin, 	new  ResponseFun(onSvr_doMachineFreeSpin));
		SetCallbackFunc((uint)Command.DoMachineIdle, 		new  ResponseFun(onSvr_doMachineIdle));

		SetCallbackFunc((uint)Command.DoMachineGambleDecision, 	new  ResponseFun(onSvr_doMachineGambleDecision));
		SetCallbackFunc((uint)Command.DoMachineEnterGamble, 	new  ResponseFun(onSvr_doMachineEnterGamble));
		SetCallbackFunc((uint)Command.DoMachineGamble, 			new  ResponseFun(onSvr_doMachineGamble));
		SetCallbackFunc((uint)Command.DoMachineCollectGambleBank, new  ResponseFun(onSvr_doMachineCollectGambleBank));

		SetCallbackFunc((uint)Command.DoMachineFreeSpinEnd, new  ResponseFun(onSvr_doMachineFreeSpinEnd));
		SetCallbackFunc((uint)Command.UpdateJackpotCoins , new  ResponseFun(onSvr_updateJackpotCoins));
		SetCallbackFunc((uint)Command.DoMachineBonusGameEnd, new  ResponseFun(onSvr_doMachineBonusGameEnd));

		//--------------------Nine Square --------------------
		SetCallbackFunc((uint)Command.DoNineSquare__Stop_Column, 	new  ResponseFun(onSvr_doNineSquare_Stop_Column));
		SetCallbackFunc((uint)Command.DoNineSquare__Update_Fever, 	new  ResponseFun(onSvr_doNineSquare_Update_Fever));

		SetCallbackFunc((uint)Command.DoMachineWagerDecision, 			new  ResponseFun(onSvr_doMachineWagerDecision));
		SetCallbackFunc((uint)Command.DoMachineEnterWager, 				new  ResponseFun(onSvr_doMachineEnterWager));
		SetCallbackFunc((uint)Command.DoMachineWager, 					new  ResponseFun(onSvr_doMachineWager));
		SetCallbackFunc((uint)Command.DoSelectWager, 					new  ResponseFun(onSvr_selectMachineWager));
		SetCallbackFunc((uint)Command.DoMachineCollectWagerBank, 		new  ResponseFun(onSvr_doMachineCollectWagerBank));

		SetCallbackFunc((uint)Command.DoShowMachineJpInfo , 	new  ResponseFun(onSvr_doShowMachineJpInfo));
	}

	public void onSvr_require(FlashResponseBase prt) {
		// The code and both ints are always read before validation, so the whole packet is
		// consumed even when the code is rejected; what the two ints mean depends on the code.
		uint i_requestcode = prt.readUnsignedShort();
		int i_par1 = prt.readInt();
		int i_par2 = prt.readInt();

		// 不合法的requirecode來源
		if(i_requestcode < 0 || i_requestcode >= (int)RequestCode.none) {
			return;
		}
		// Request codes at or beyond RequestCode.none have already been dropped, and any other
		// unlisted code reaches the default branch, which only logs in debug builds.
		switch(i_requestcode) {
		case (uint)RequestCode.sitDownFinish:
			{
				// 某玩家坐下
				uint net_id = (uint)i_par1;
				int seat_id = i_par2;
				if(GameConfig.DEBUG) {
					Debug.Log("server 通知 client 有玩家坐下 net id: " + net_id + " seat id: " + seat_id);
				}
				// An out-of-range seat leaves the switch before the seat buffer is indexed, so
				// nothing is recorded.
				if(seat_id < 0 || seat_id >= 5) {
					break;
				}
				
				cs_player_self_data self_data = cs_player_self_data.getInstance;
				if(self_data.net_id == net_id) { // 自己
					selfSitDown(seat_id);			
				} else {
					// 當本機玩家要坐下時, 在收到void_onsitdownfinish以前,已經有人先坐下了
					if(self_data.ReadySeatID == seat_id)
						checkSitDown(true);

					// When another player takes the seat this client had asked for,
					// checkSitDown(true) skips the seat search and flags a room change. The
					// newcomer is then announced to the table subject as (net id, seat id).
					ArrayList infos = new ArrayList();
					infos.Add(net_id);
					infos.Add(seat_id);
					InGameTableSubject.Instance.SubjectNotify((int)EnterGameMainEvent.InGameTable_other_down, infos);
				}
				// The seat map is updated for the local player and for others alike, after the
				// notifications have gone out; i_par2 is the same value as seat_id here.
				_slots_seat_buf[i_par2] = net_id;
			}
			break;
		case (uint)RequestCode.standUpFinish:
			{
				// 某玩家離開
				uint net_id = (uint)i_par1;
				int seat_id = i_par2;
				if(GameConfig.DEBUG) {
					Debug.Log("server 通知 client 有玩家離座 net id: " + net_id + " seat id: " + seat_id);
				}
				if(seat_id < 0 || seat_id >= 5) {
					break;
				}

				cs_player_self_data self_data = cs_player_self_data.getInstance;
				if(self_data.net_id != net_id) {
					// For another player leaving, the seat's display is reset and a
					// Wager_WAGER_OTHER with round -1 is sent before the stand-up event. For the
					// local player only the seat buffer is cleared; selfStandUp handles the local
					// state.
					cs_main.getInstance.getPM.initDisplayInfo(seat_id);
					SendOtherRound(seat_id, -1);
					ArrayList infos = new ArrayList();
					infos.Add(seat_id);
					InGameTableSubject.Instance.SubjectNotify((int)EnterGameMainEvent.InGameTable_other_standup, infos);
				}
				_slots_seat_buf[i_par2] = 0;
			}
			break;
		case (uint)RequestCode.openBonusGameSceneAgain:
			{
				// 金豬遊戲, 由server端通知有沒有spin結束
				if(_machine_id == (int)SlotsType.goldenPigTreasure ||
				   _machine_id == (int)SlotsType.poseidonGold ||
                   _machine_id == (int)SlotsType.diningCar) {

                    if (GameConfig.DEBUG) {
						Debug.Log("通知 client 完成 bonus, 可以切回到房間畫");
					}

					// Only these three machine types answer this notice by asking the server for
					// the bonus game scene; on other machines it is ignored.
					cs_net_sender_slots.getInstance.sendAction((int)RequestCode.requireBonusGameScene, 0);
				}
			}
			break;
		case (uint)RequestCode.isBuyStateQualification:
			if(GameConfig.DEBUG) {
				Debug.Log("通知 client 購買下注金額資格的回應");
			}
			break;
		case (uint)RequestCode.updateIsBuyStateQualification:
			if(GameConfig.DEBUG) {
				Debug.Log("通知 client 更新購買下注金額的資格");
			}
			// The first parameter is stored as the buy-play-bet value; the second is read but not
			// used by this case.
			cs_xml_data.getInstance.setBuyPlayBet((uint)i_par1);
			break;

		case (uint)RequestCode.DoMachineStopActionDone:
            if (GameConfig.DEBUG) {
                Debug.Log("通知 client 立即完成SPIN");
            }
            // The first parameter is the seat id, forwarded to the quick-stop state event.
            int OtheressatID = i_par1;
			
			ArrayList an = new ArrayList();
			an.Add(OtheressatID);
			GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.StateNineSquare_Quick_OnClick,an);
		
			break;
		default:
			if(GameConfig.DEBUG) {
				Debug.LogError("onSvr_require : " + i_requestcode);
			}
			break;
		}
	}

	public void onSvr_joinGameResponse(FlashResponseBase prt) {
		// Without the config there is nowhere to store the bet levels, so the packet is left
		// unread; setMachineConfig has to run first.
		if(_machine_config == null) {
			Debug.LogError("_machine_config is null");
			return;
		}
		int i = 0;
		// 機台資料
		prt.readByte();
		// The byte before the bet level count is read and discarded. The count sizes the bet
		// buffer, so a count of 3 leads to exactly three uint reads after the five seat net ids.
		int b_betLevel = prt.readByte();
		// 玩家
		for(i = 0; i < 5; ++i) {
			uint net_id = prt.readUint();
			_slots_seat_buf[i] = net_id;
			if(GameConfig.DEBUG) {
				Debug.Log(string.Format("座位狀態:{0}/{1}", i, net_id));
			}
		}
		// 下注金額
		_machine_config.bet_buffer = new uint[b_betLevel];
		for(i = 0; i < b_betLevel; ++i) {
			_machine_config.bet_buffer[i] = prt.readUint();
			if(GameConfig.DEBUG) {
				Debug.Log(string.Format("押注{0}/{1}", i, _machine_config.bet_buffer[i]));
			}
		}
		// A count of zero still leaves an empty bet buffer; the problem is only logged.
		if(_machine_config.bet_buffer.Length <= 0) {
			Debug.LogError("_machine_config.bet_buffer size null");
		}

		// 機台數量
		int b_containerSize = prt.readByte();
		if(GameConfig.DEBUG) {
			Debug.Log(string.Format("機台數量:{0}", b_containerSize));
		}
		_nineSquare_layout = new NineSquareLayout[b_containerSize];
		// 起始滾輪
		for(i = 0; i < b_containerSize; ++i) {
			int b_layoutSzie = prt.readByte();
			if(GameConfig.DEBUG) {
				Debug.Log(string.Format("layout_size:{0}", b_layoutSzie));
			}
			int[] layout = new int[b_layoutSzie];
			for(int j = 0; j < b_layoutSzie; ++j) {
				layout[j] = prt.readByte();
				if(GameConfig.DEBUG) {
					Debug.Log(string.Format("layout:{0}", layout[j]));
				}
			}
			_nineSquare_layout[i].start_frame = layout;
		}

		//機台配置
		uint nSceneType = cs_player_self_data.getInstance.table_Info.getBetID();
		// The machine id is refreshed from the table's bet id at this point, after the layouts are
		// read, so the machine-type checks below use the current table.
		_machine_id = cs_xml_data.getInstance.getSlotID((int)nSceneType);

        // 特殊机型功能
        if (_machine_id == (int)SlotsType.nineSquareThor ||
            _machine_id == (int)SlotsType.nineSquareOcean ||
            _machine_id == (int)SlotsType.nineSquareXman)
        {
            // For Thor, Ocean and Xman no star and bell pairs follow in the packet, so zeroing the
            // count skips that loop, leaves the layouts' fever counts untouched, and makes the
            // next byte the extra-reel count.
            b_containerSize = 0;//九宫格少一个滚轮  
        }

		// Fever 星星 和 鐘的数量， 位于Layout数量之后
		int starCount = 0;
		int bellCount = 0;
		for(i = 0; i < b_containerSize; ++i) {
			starCount = prt.readByte();
			bellCount = prt.readByte();

			if(GameConfig.DEBUG){
				Debug.Log(string.Format("機台:{0}==> fever__星星:{1},  鐘:{2}", i, starCount, bellCount));
			}

			_nineSquare_layout[i].starCount = starCount;
			_nineSquare_layout[i].bellCount = bellCount;
		}

        // 額外的滾輪
        if (_machine_id == (int)SlotsType.nineSquareThor ||
            _machine_id == (int)SlotsType.nineSquareOcean ||
            _machine_id == (int)SlotsType.nineSquareXman)
        {
			// The extra-reel section exists only for the three machine types above; five
			// containers are assumed if the byte read is negative.
			int extraReel_containerSize = prt.readByte();
			if(extraReel_containerSize < 0) {
				extraReel_containerSize = 5;
			}
			if(GameConfig.DEBUG) {
				Debug.Log(string.Format("機台數量:{0}", b_containerSize));
			}
			_extraReel_layout = new ExtraReelLayout[extraReel_containerSize];
			for(i = 0; i < extraReel_containerSize; ++i) {
				int b_layoutSzie = prt.readByte();
				if(GameConfig.DEBUG) {
					Debug.Log(string.Format("layout_size:{0}", b_layoutSzie));
				}
				// A reel whose layout size is 0 reads no symbols and keeps its start_frame
				// unassigned.
				if(b_layoutSzie > 0) {
					int[] layout = new int[b_layoutSzie];
					for(int j = 0; j < b_layoutSzie; ++j) {
						layout[j] = prt.readByte();
					}
					_extraReel_layout[i].start_frame = layout;
				}
			}
		}
		// Runs with check_room false, so the client now tries to claim a seat using the seat map
		// just read.
		checkSitDown();
	}

	// FlashResponseBase
	public void onSvr_doMachineSpin(FlashResponseBase prt) {
		if(GameConfig.DEBUG) {
			Debug.Log("server 通知 client 機台 Spin");
		} 		
		// A spin ack can be for any seat; the result follows the seat byte and is parsed by
		// readPacket_spinResult.
		int seat_id = (int)prt.readByte();

		if(GameConfig.DEBUG) {
			Debug.Log("Spin :" + seat_id);
		}

		// A seat outside 0 to 4 returns before the result is parsed, so the rest of the packet is
		// never read.
		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}
		
		// 機台資料		
		_slots_result_data[seat_id] = readPacket_spinResult(prt);

		// 顯示資料
		cs_main.getInstance.getPM.setSpinInfo(
			seat_id, 
			_slots_result_data[seat_id],
			false,
			false);

		// The SpinAck payload is the seat alone for other seats. For the local seat it also
		// carries an auto flag and, when that flag is true, the remaining auto-spin count.
		ArrayList infos = new ArrayList();
		infos.Add(seat_id);

		if(seat_id == self_data.SeatID) {
			_is_spin = true;
            cs_main.getInstance.getCsAudioM.playBGMusic((int)FurnaceBgMusicType.conveyor);

            // With the switch on and a count of 3, the payload becomes (seat, true, 2); with a
            // count of 0 it becomes (seat, false).
            if (_autospin_switch == true && _auto_spin_count >= 1)
			{
				infos.Add(true);
				_auto_spin_count--;
				infos.Add(_auto_spin_count);
			}
			else
			{
				infos.Add(false);
			}			
			
			// A winning spin gets the short 5 delay before the next auto action; a spin with no
			// win gets 20.
			if (_slots_result_data[seat_id].win_line_value > 0)
			{
				_autospin_delay_frame = 5;
			}else{
				_autospin_delay_frame =	20;
			}		
		}
		
		// 通知流程狀態
		GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.StateNineSquare__SpinAck, infos);
	}

	// Nine Square : 完成一列旋轉
	public void onSvr_doNineSquare_Stop_Column(FlashResponseBase prt) {
		// Forwards the control id byte and the column int unchanged to the column-stop event.
		int contorl_id = (int)prt.readByte();
		int colIndex = (int)prt.readInt();

		ArrayList infos = new ArrayList();
		infos.Add(contorl_id);
		infos.Add(colIndex);
		GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.apiNineSquare__Stop_Column,infos);
	}
    // Nine Square : 更新fever的星数， 
    public void onSvr_doNineSquare_Update_Fever( FlashResponseBase prt)
    {
		// The packet is three bytes: seat, stars, bells. The local seat updates its own menu and
		// other seats update the other-players menu if one exists. Both setters take bells before
		// stars.
		int ServerID = prt.readByte();
        int starNum = prt.readByte();
		int bellNum = prt.readByte();

		if (ServerID == cs_player_self_data.getInstance.SeatID && cs_nineSquare_main.getInstance != null) {
			cs_nineSquare_main.getInstance.getNguiNineSquareMenu.setBellAndStarCount(bellNum, starNum);
		} else if(cs_nineSquare_main.getInstance != null && cs_nineSquare_main.getInstance.getNguiNineSquareOtherMenu != null) {
				cs_nineSquare_main.getInstance.getNguiNineSquareOtherMenu.setFeverCount(ServerID, bellNum,starNum);
		}
    }

	// FlashResponseBase
	// 銅鐘小遊戲
	public void onSvr_doMachineBellBonus(FlashResponseBase prt) {

		// On the three golden-pig style machines the bell-bonus packet has a different layout and
		// is read entirely by SetGoldenPigBonus.
		if (_machine_id == (int)SlotsType.goldenPigTreasure ||
		    _machine_id == (int)SlotsType.poseidonGold ||
            _machine_id == (int)SlotsType.diningCar) {
			SetGoldenPigBonus(prt);
			return;
		}

		int seat_id = (int)prt.readByte();
		// The packet order is seat byte, total spin int, remaining-count byte, then the spin
		// result. Only the total is forwarded, with 0 as the third element where the free-spin ack
		// sends 1.
		int spin_time = (int)prt.readInt();
		if(GameConfig.DEBUG) {
			Debug.Log("_____________________BellBonusGame :" + seat_id + ", spin times : " + spin_time);
		}


		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}
		
		//剩餘次數
		int left_spin_time = (int)prt.readByte();

		// 機台資料		
		_slots_result_data[seat_id] = readPacket_spinResult(prt);

		// 顯示資料
		cs_main.getInstance.getPM.setSpinInfo(
			seat_id, 
			_slots_result_data[seat_id],
			false,
			true);

		if(seat_id == self_data.SeatID) {
			_is_spin = true;
			// The local seat switches to the super-free music, while every seat's result is still
			// passed to setSpinInfo with the bonus flag set.
			cs_main.getInstance.getCsAudioM.playBGMusic((int)FurnaceBgMusicType.superFree);
		}
		
		// 通知流程狀態
		ArrayList infos = new ArrayList();
		infos.Add(seat_id);
		infos.Add(spin_time);
		infos.Add(0);		
		
		GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.StateNineSquareNeBonusAck, infos);
	}

// 金豬遊戲
	private void SetGoldenPigBonus(FlashResponseBase prt) {
		// Every field is read before the local-seat check, so the packet is fully consumed for any
		// seat: coefficient uint, prize byte, income double, collect-type byte, then two ints.
		int seat_id = (int)prt.readByte();
		if(GameConfig.DEBUG) {
			Debug.Log("BonusGame :" + seat_id);
		}

		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}

		//爆獎 倍數
		uint Coefficient = prt.readUint();
		
		// Bonus 的結果
		int isPrize = (int)prt.readByte();
		
		// 贏得Bonus 獎金
		double income = prt.readDouble();
		
		//統計次數
		int collectType = (int)prt.readByte();
		
		//判斷是 2.财神到 還是 1.巨财神
		int bonus = prt.readInt();
		
		//場景id
		int bonusScene = prt.readInt();
		
		// 判斷自己
		if(seat_id == self_data.SeatID) {
			
			//必须完全关闭,否则会出现播出节奏失败.
			cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
			
			// 金豬台，在收到伺服器通知前，關閉滾輪轉動和關閉數值變動
			if(_machine_id == (int)SlotsType.goldenPigTreasure ||
				_machine_id == (int)SlotsType.poseidonGold ||
                _machine_id == (int)SlotsType.diningCar) {
				
				// This method is called only from onSvr_doMachineBellBonus for these same three
				// machine types, so this check passes whenever it is reached from there.
				cs_main.getInstance.getPM.setBonusGameInfo(collectType,(int)Coefficient,income,null);
				
			}
			
			// After a local bonus the next auto action waits 15.
			_autospin_delay_frame =	15;
		}
		// 通知流程狀態
		ArrayList infos = new ArrayList();
		infos.Add(seat_id);
		GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.StateNineSquareNeBonusAck, infos);		
	}

	// FlashResponseBase
	public void onSvr_doMachineFreeSpin(FlashResponseBase prt) {
		
		// The packet order is seat byte, remaining-count int, scatter-type byte, then the spin
		// result.
		int seat_id = (int)prt.readByte();
		if(GameConfig.DEBUG) {
			Debug.Log("FreeSpin seat_id:" + seat_id + " player seat_id = " + cs_player_self_data.getInstance.SeatID);
		}

		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}

		// The server count is raised by one, so a server value of 0 becomes 1; on the local seat
		// that value marks the final free spin in _endFreeSpin.
		int spin_time = (int)prt.readInt() + 1;

		if(GameConfig.DEBUG) {
			Debug.Log("<b><size=14><color=#00ffe6> freespin 剩餘次數: " + spin_time + "</color></size></b>");
		}
		
		int scatterType =(int)prt.readByte();
		
		if(seat_id == self_data.SeatID && spin_time == 1) {
			_endFreeSpin = true;
		}

		// 機台資料		
		_slots_result_data[seat_id] = readPacket_spinResult(prt);
		bool showFreeSpinAnimation = true;
		
		// On the golden-pig style machines a rabbitReelPos of 254 turns off the free-spin
		// animation. That also plays the conveyor music and withholds the FreeSpinAck below.
		if(_slots_result_data[seat_id].rabbitReelPos == 254)//目前revival
		{
			if (_machine_id == (int)SlotsType.goldenPigTreasure ||
				_machine_id == (int)SlotsType.poseidonGold ||
                _machine_id == (int)SlotsType.diningCar) {
				showFreeSpinAnimation = false;
			}
		}
		cs_main.getInstance.getPM.setSpinInfo(
			seat_id,
			_slots_result_data[seat_id],
			showFreeSpinAnimation,
			false);
		
		if(seat_id == self_data.SeatID) {
			_is_spin = true;
			
			if (showFreeSpinAnimation) {
				cs_main.getInstance.getCsAudioM.playBGMusic((int)FurnaceBgMusicType.freeSpin);
			} else {
				cs_main.getInstance.getCsAudioM.playBGMusic((int)FurnaceBgMusicType.conveyor);
			}
		}
		
		bool num =true;

        // On Thor, Ocean and Xman a local free spin that lands a scatter stores the remaining
        // count in _delay_show_freespin_count and does not send the FreeSpinAck.
        if (_machine_id == (int)SlotsType.nineSquareThor || 
            _machine_id == (int)SlotsType.nineSquareOcean || 
            _machine_id == (int)SlotsType.nineSquareXman) {
			if (seat_id == self_data.SeatID) {
				if (_slots_result_data[seat_id].scatter) {
					_delay_show_freespin_count = spin_time;
					num =false;
				}
			}
		}
		
		if(num && showFreeSpinAnimation){
			// 通知流程狀態
			ArrayList infos = new ArrayList();
			infos.Add(seat_id);
			infos.Add(spin_time);
			infos.Add(1);//1:Free_Spin
			GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.StateNineSquare__FreeSpinAck, infos);
		}
	}

	// FlashResponseBase
	public void onSvr_doMachineIdle(FlashResponseBase prt) {
		// The star and bell bytes are read before the seat is validated, so the three-byte packet
		// is always consumed.
		int seat_id = (int)prt.readByte();
		int star = (int)prt.readByte();
		int bell = (int)prt.readByte();

		if(GameConfig.DEBUG) {
			Debug.Log("idle seat_id:" + seat_id + ",  star :" + star + ",  bell : " + bell);
		}

		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}
		
		// The local spin ends here. Without auto-spin the result table gets (bell, star) and the
		// music volume is restored unless the machine is super-eight; with auto-spin the next spin
		// is armed instead.
		if(seat_id == self_data.SeatID) {
			_is_spin = false;

			if (_autospin_switch == false)
			{
				ArrayList infos = new ArrayList();
				
				infos.Add(bell);
				infos.Add(star);
				// NOTE: spin 結果音樂暫停
				GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.StateNineSquare_FORMULA_TABLE, infos);
				
				// 播撥放背景音樂
				if(_isSuperEight == false){
					cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
				}
			}
			else
			{
				_is_autospin = true;
				_autospin_timer = 0;
			}
		} else {
			// For other seats the idle packet only refreshes their fever counts in the
			// other-players menu.
			if(cs_nineSquare_main.getInstance != null && cs_nineSquare_main.getInstance.getNguiNineSquareOtherMenu != null) {
				cs_nineSquare_main.getInstance.getNguiNineSquareOtherMenu.setFeverCount(seat_id, bell,star);
			}
		}
	}

	// GambleDecision1
	public void onSvr_doMachineGambleDecision(FlashResponseBase prt) {
		int seat_id = (int)prt.readByte();
		if(GameConfig.DEBUG ) {
			Debug.Log("GambleDecision :" + seat_id);
		}

		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}
		
		// For the local seat, a manual game shows the decision screen and restores the music;
		// auto-spin instead arms the next spin and skips the decision.
		if(seat_id == self_data.SeatID) {
			_is_spin = false;
			if (_autospin_switch == false)
			{
				// NOTE: spin 結果音樂暫停
				GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.StateNineSquare_DECISION, null);
				
				// 播撥放背景音樂
				cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
			}
			else
			{
				_is_autospin = true;
				_autospin_timer = 0;
			}
		}
	}

	// EnterGamble3
	public void onSvr_doMachineEnterGamble(FlashResponseBase prt) {
		int seat_id = (int)prt.readByte();
		if(GameConfig.DEBUG) {
			Debug.Log("EnterGamble :" + seat_id);
		}
		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}
		if(seat_id == self_data.SeatID) {
			// The gamble bank is read only for the local seat; for other seats the value stays
			// unread.
			double gambleBank = prt.readDouble();
			
			// 通知流程狀態
			ArrayList infos = new ArrayList();
			infos.Add(gambleBank);
			GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.StateNineSquare_ENTERLEG_SHOW, infos); 
		}
	}

	// Gamble3
	public void onSvr_doMachineGamble(FlashResponseBase prt) {
		int seat_id = (int)prt.readByte();
		if(GameConfig.DEBUG) {
			Debug.Log("Gamble :" + seat_id);
		}
		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}
		if(seat_id == self_data.SeatID) {
			bool played = ((int)prt.readByte() == 0) ? false : true;
			bool win = ((int)prt.readByte() == 0) ? false : true;
			double gambleBankIncome = prt.readDouble();
			// 通知流程狀態
			ArrayList infos = new ArrayList();

			// With gamble type 1 the first element is an int: played gives BIG, not played gives
			// SMALL, and played together with win overrides to BIG_SMALL. Any other gamble type
			// sends the played bool there instead, so consumers must expect either type.
			int winType = 0;
			//獲得雙百分比發送
			if(cs_nineSquare_main.getInstance._gambleType == 1)
			{
				if(played){
					winType = (int)BIG_TYPE.BIG_TYPE_BIG;
				}

				if(!played){
					winType = (int)BIG_TYPE.BIG_TYPE_SMALL;
				}

				if(played && win){
					winType = (int)BIG_TYPE.BIG_TYPE_BIG_SMALL;
				}
				
				infos.Add(winType);
			}else{
				infos.Add(played);
			}

			infos.Add(win);
			infos.Add(gambleBankIncome);
			GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.Wager_WAGER_ING, infos);
		}
	}

	// WagerDecision1
	public void onSvr_doMachineWagerDecision(FlashResponseBase prt) {
		int seat_id = (int)prt.readByte();
		if(GameConfig.DEBUG ) {
			Debug.Log("GambleDecision :" + seat_id);
		}
		
		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}
		
		if(seat_id == self_data.SeatID) {
		
			// Ends the local spin. A manual game shows the decision screen; auto-spin decides
			// below whether to chain into the wager.
			_is_spin = false;
			if (_autospin_switch == false)
			{
				// NOTE: spin 結果音樂暫停
				GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.StateNineSquare_DECISION, null);
			}
			else
			{
				//自動旋轉下一個狀態
				_autoWager_switch = cs_main.getInstance.getCsGc.isAutoSpinSkip[12];

				// During auto-spin both values are reloaded from the game config (skip flag index
				// 12 and wagerAutoCount), overwriting anything set through AutoWagerSwitch or
				// autoWagerCount.
				_auto_wager_count = cs_main.getInstance.getCsGc.wagerAutoCount;

				if(_autoWager_switch == true)
				{
					// NOTE: spin 結果音樂暫停
					GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.StateNineSquare_DECISION, null);
					//自动进入下一状态标记
					_is_auto_enter_wager = true;
					// Auto-wager still shows the decision screen but flags automatic entry into
					// the wager after a delay of 85.
					_is_show_wagerBtn =true;	
					//开启动时delay时间
					_autospin_delay_frame =	85;
					//时间清空
					_autospin_timer = 0;
				}
				else
				{
					// With auto-wager off the wager is skipped and the next auto spin is armed.
					_is_autospin = true;
					_autospin_timer = 0;
				}
			}
		}
	}
	
	// EnterWager3
	public void onSvr_doMachineEnterWager(FlashResponseBase prt) {
		int seat_id = (int)prt.readByte();
		if(GameConfig.DEBUG ) {
			Debug.Log("EnterGamble :" + seat_id);
		}
		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}
		if(seat_id == self_data.SeatID) {
			// The super-eight flags and news panel are touched only when the main scene instance
			// is a super-eight main; other nine-square mains skip this block.
			cs_superEight_main super8 = cs_nineSquare_main.getInstance as cs_superEight_main;
			if (super8) {
				super8.EnableActWager = true;
				super8.EnableWagerBank = true;
				super8.getNguiNews.PositionOutOfCamera();
			}
			cs_main.getInstance.getPM.initWager(seat_id);
			cs_main.getInstance.getCsAudioM.playBGMusic((int)FurnaceBgMusicType.wager);

			// The income double is read only after the local UI set-up, and only for the local
			// seat.
			double income = prt.readDouble();//mew
			// 通知流程狀態
			ArrayList infos = new ArrayList();
			infos.Add(income);
			GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.wager_ENTER_SHOW, infos);
			
			//自動旋轉下一個狀態
			if (_autospin_switch == false)
			{			
				return;
			}
			
			//自动进入下一状态
			if (_autoWager_switch == true)
			{
				// During auto-wager the next step, starting the wager, is flagged after a delay of
				// 85.
				_is_auto_star_wager =true;
				_is_show_wagerBtn =true;	
				//开启动时delay时间
				_autospin_delay_frame =	85;
				//时间清空
				_autospin_timer = 0;
			}
		}
	}

	// Wager3
	public void onSvr_doMachineWager(FlashResponseBase prt) {
		int seat_id = (int)prt.readByte();
		if(seat_id < 0 || seat_id >= 5) {
			return;
		}

		// The wager start display is set for any valid seat, before and regardless of the
		// self-data check.
		cs_main.getInstance.getPM.setWagerStart(seat_id);

		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}
		if(seat_id == self_data.SeatID) {
			cs_superEight_main super8 = cs_nineSquare_main.getInstance as cs_superEight_main;
			if (super8) {
				super8.EnableSelect = true;
			}
			GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.Wager_WAGER_READY_4_CHOICE, null);
			
			//自動旋轉下一個狀態
			if (_autospin_switch == false)
			{
				return;
			}
				
			//自动进入下一状态
			if (_autoWager_switch == true)
			{
				// During auto-wager the choice is made automatically after a delay of 60.
				_is_auto_select_wager =true;
				//开启动时delay时间
				_autospin_delay_frame =	60;
					//时间清空
				_autospin_timer = 0;
			}
		}
	}

// Wager3
	public void onSvr_selectMachineWager(FlashResponseBase prt) {
		// The packet order is seat byte, win type int, round byte, two DWORDLONG amounts, then a
		// symbol count int followed by that many symbol bytes.
		cs_wager_result_data result = new cs_wager_result_data();

		int seat_id = (int)prt.readByte();
		if(GameConfig.DEBUG ) {
			Debug.Log("Gamble :" + seat_id);
		}
		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}
		if(seat_id == self_data.SeatID) {
			cs_superEight_main super8 = cs_nineSquare_main.getInstance as cs_superEight_main;
			if (super8) {
				super8.EnableActWager = true;
				super8.EnableSelect = false;
				super8.EnableWagerBank = true;
			}
		} else if(cs_nineSquare_main.getInstance != null && cs_nineSquare_main.getInstance.IsTournament) {
			// In a tournament, other seats' selections return before any of the result is read.
			return;
		}
		result.cWinType = prt.readInt();//new
		int round = (int)prt.readByte();
		result.round = round;
		result.dHasWagerPrize = prt.readC_DWORDLONG();
		result.dfGambleBank = prt.readC_DWORDLONG();

		// 牌面
		int symbolSize = prt.readInt();
		List<int> symbols = new List<int>();
		for(int i = 0; i < symbolSize; ++i) {
			symbols.Add(prt.readByte());
		}
		result.cSymbolType = symbols.ToArray();
		
		// 用來區分每一輪次的金額 
		if (result.cWinType == (int)WagerResult.WIN) {
			// SendOtherRound ignores the local seat, so only other seats' winning rounds are
			// announced with their round number.
			SendOtherRound(seat_id, round);
		}
		
		// 通知流程狀態
		cs_main.getInstance.getPM.setWagerInfo(seat_id, result);
	}

	// GambleBank5
	public void onSvr_doMachineCollectWagerBank(FlashResponseBase prt) {
		int seat_id = (int)prt.readByte();
		if(GameConfig.DEBUG ) {
			Debug.Log("GambleBank :" + seat_id);
		}
		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}
		// The bank income is read for every seat. The local seat shows its collect screen, while
		// other seats report (seat, income) unless a tournament is running.
		double gambleBankIncome = prt.readDouble();
		ArrayList infos = new ArrayList();
		if(seat_id == self_data.SeatID) {
			// 通知流程狀態
			infos.Add (gambleBankIncome);
			GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.wager_COLLECTBANK_SHOW, infos);
		} else {
			if(cs_nineSquare_main.getInstance != null && cs_nineSquare_main.getInstance.IsTournament) {
				return;
			}
			infos.Add (seat_id);
			infos.Add (gambleBankIncome);
			GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.Wager_COLLECTBANK_OtherShow, infos);
		}
	}

	// Gamble5
	public void onSvr_doMachineCollectGambleBank(FlashResponseBase prt) {
		int seat_id = (int)prt.readByte();
		if(GameConfig.DEBUG) {
			Debug.Log("GambleBank :" + seat_id);
		}
		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}
		if(seat_id == self_data.SeatID) {
			// Only the local seat reads and shows its gamble bank income; for other seats the
			// packet stays unread.
			double gambleBankIncome = prt.readDouble();
			// 通知流程狀態
			ArrayList infos = new ArrayList();
			infos.Add (gambleBankIncome);
			GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.wager_COLLECTBANK_SHOW, infos);
		}
	}

	public void onSvr_doMachineBonusGameEnd(FlashResponseBase prt) {
		// Only goldenPigTreasure ignores the bonus-game end; poseidonGold and diningCar still go
		// through the fever-end flow.
		if (_machine_id == (int)SlotsType.goldenPigTreasure) {
			return;
		}

		OnMachineFeverEnd(prt, NineSquareFeverType.Bonus);
	}


	public void onSvr_doMachineFreeSpinEnd(FlashResponseBase prt) {
		OnMachineFeverEnd(prt, NineSquareFeverType.Scatter);
	}

	/// <summary>
	/// Reads seat byte, spin count int and income double. For the local seat a positive income
	/// queues a settlement message, otherwise the bonus scene is requested. In both cases the bet
	/// buttons are re-enabled and the music restored. On Ocean the special spin state is cleared
	/// for any seat.
	/// </summary>
	public void OnMachineFeverEnd(FlashResponseBase prt, NineSquareFeverType feverType) {
		int seat_id = (int)prt.readByte();
		if(GameConfig.DEBUG) {
			Debug.Log("FreeSpinEnd :" + seat_id);
		}

		if(seat_id < 0 || seat_id >= 5) {
			return;
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}

		int spin_time = (int)prt.readInt();
		double income = prt.readDouble();

		if (GameConfig.DEBUG) {
			Debug.Log("spin_times == " + spin_time + ", income == " + income);
		}
		
		if(seat_id == self_data.SeatID) {
			
			if(income > 0) {
				ArrayList infos = new ArrayList();
                // The golden-pig style machines and Xman queue the settlement table with (spin
                // count, income); the other machines queue the result animation with (income, spin
                // count, fever type) in that different order.
                if (_machine_id == (int)SlotsType.goldenPigTreasure ||
                    _machine_id == (int)SlotsType.poseidonGold ||
                    _machine_id == (int)SlotsType.diningCar ||
                    _machine_id == (int)SlotsType.nineSquareXman
                    ) {
                    cs_main.getInstance.getCsAudioM.playEffectSound("effect_free_spin_end", false);
					infos.Add(spin_time);
					infos.Add(income);
					cs_main.getInstance.getCsMM.addMessage((int)MongolianSetType.EVENT_SETTLEMENT_TABLE, infos, MsgUniqueType.NORMAL);
				} else {
					infos.Add(income);
					infos.Add (spin_time);
					infos.Add (feverType);
					cs_main.getInstance.getCsMM.addMessage((int)MongolianSetType.EVENT_FREE_SHOW_RESULT_ANIME, infos, MsgUniqueType.NORMAL);
				}
			} else {
				// With no income the client asks straight for the bonus game scene and shows no
				// result message.
				cs_net_sender_slots.getInstance.sendAction((int)RequestCode.requireBonusGameScene, 0);
			}

			// 使bet按鈕可以開啟
			ArrayList betInfos = new ArrayList();
			betInfos.Add(seat_id);
			GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.StateNineSquare_FEVER_END, betInfos);

			// 播撥放背景音樂
			cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
			if(_machine_id == (int)SlotsType.nineSquareOcean){
				cs_nineSquare_main.getInstance.setSpecailPsinState(seat_id,false);
			}
		} else {
			if(_machine_id == (int)SlotsType.nineSquareOcean){
				cs_nineSquare_main.getInstance.setSpecailPsinState(seat_id,false);
			}
		}
	}

	public void onSvr_updateJackpotCoins( FlashResponseBase pak ){

		// Forwards the single jackpot value to the play-info subject.
		double coins = pak.readDouble();

		//通知更新
		ArrayList infos = new ArrayList();
		infos.Add(coins);
		PlayInfoSubject.Instance.SubjectNotify((int)GameInfoEvent.UpdateJPValue, infos);
	}

	//--------------------------------金豬面額更新--------------------------
	public void onSvr_doShowMachineJpInfo(FlashResponseBase prt){
		// The count is followed by that many (id int, amount double) pairs. Ids are read and
		// discarded and the amounts are kept in order; a count of 2 reads int, double, int,
		// double.
		int fAmount = prt.readInt();
		List<double> amounts = new List<double>();
		for(int i = 0; i < fAmount; i++)
		{
			int id = prt.readInt();
			amounts.Add(prt.readDouble());
		}
		double[] list = amounts.ToArray();
		//通知更新
		ArrayList infos = new ArrayList();
		infos.Add(list);
		GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.StateNineSquare_Update_JPAmount, infos);
	}	
	
	
    #endregion
  

	// NOTE: 坐下 
	public void selfSitDown(int seat_id) {
		if(GameConfig.DEBUG) {
			Debug.Log("自己坐下 : " + seat_id);
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		// Clears the pending seat request, records the confirmed seat, and resets the room-join
		// retry counter.
		self_data.ReadySeatID = -1;
		self_data.SeatID = seat_id;
		_is_sitdown = true;

		// 重置重試次數
		resetTryJoinOtherCounter();
		
	}
	
	// NOTE: 離開
	public void selfStandUp() {
		if(GameConfig.DEBUG) {
			Debug.Log("自己離桌");
		}
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		// Clears the local seat and the other players' data. The seat map keeps its entries, as
		// the stand-up notice updates it separately.
		self_data.SeatID = -1;
		_is_sitdown = false;
		_joinOtherTable = false;
		_slots_player_data.Clear();
	}

	// NOTE: 檢查有無座位
	private void checkSitDown(bool check_room = false) {
		// Unless check_room is set, the last seat from reconnect data is tried first if it is
		// free, then the first seat holding 0. The choice is stored as ReadySeatID and a sitDown
		// request is sent. With no free seat, or with check_room set, a room change is flagged.
		if(!check_room) {
			if(cs_main.getInstance.getReConnectData.isEnableReConnect) {
				int seat_id = cs_main.getInstance.getReConnectData.lastSeatID;
				if(seat_id < 5) {
					if(_slots_seat_buf[seat_id] == 0) {
						if(GameConfig.DEBUG) {
							Debug.Log("Reconnect跟server請求坐下 seat id : " + seat_id);
						}
						cs_player_self_data.getInstance.ReadySeatID = seat_id;
						cs_net_sender_slots.getInstance.sendAction((int)RequestCode.sitDown, seat_id);
						return;
					}
				}
			}
			
			// 找第一個空位
			for(int i = 0; i < 5; ++i) {				
				if(_slots_seat_buf[i] == 0) {
					if(GameConfig.DEBUG) {
						Debug.Log("跟server請求坐下 seat id : " + i);
					}
					cs_player_self_data.getInstance.ReadySeatID = i;
					cs_net_sender_slots.getInstance.sendAction((int)RequestCode.sitDown, i);
					return;
				}
			}
		}
		
		if(GameConfig.DEBUG) {
			Debug.LogWarning("沒空位了 ,換桌");
		}
		_change_room = true;
		// If the room change comes after joining another table, the client is sent a kick-table
		// message with the parameters 0, 2040 and false.
		if(_joinOtherTable) { // 舊有玩家和其他玩家已有人入桌,請client 回到lobby.
			ArrayList infos = new ArrayList();
			infos.Add(0);
			infos.Add(2040);
			infos.Add(false);
			cs_main.getInstance.getCsMM.addMessage((int)MongolianSetType.EVENT_KICK_TABLE, infos, MsgUniqueType.NORMAL);
		}
	}

	public void resetTryJoinOtherCounter() {
		_try_join_other_counter = 1;
	}

	/// <summary>
	/// The counter starts at 1 and grows by 50 per call while it is below 10000, so the values sent
	/// are 51, 101, and so on up to 10001, which is reached after 200 calls and then stays fixed.
	/// </summary>
	public void tryJoinOtherRoom() {
		if(_try_join_other_counter < 10000) {
			_try_join_other_counter +=50;
		}
		cs_net_sender.getInstance.sendTryJoinOtherRoom(_try_join_other_counter);
	}

	// NOTE: 解壓封包 - for slots
	private cs_slots_result_data readPacket_spinResult(FlashResponseBase prt) {
		// Reads the spin result strictly in sequence, so the field order must match the server
		// exactly. The bonus, scatter, VIP, pay-multiple and show sections are read only when
		// their flag or count says they are present.
		cs_slots_result_data result = new cs_slots_result_data();

		// 單線下注金額
		result.play_bet = prt.readUint();
		if(GameConfig.DEBUG) {
			Debug.Log("單線下注金額 : " + result.play_bet);
		}
		// 下注線
		result.play_line = prt.readByte();	
		if(GameConfig.DEBUG) {
			Debug.Log("下注線數 : " + result.play_line);
		}

		// 下注倍率
		result.play_mul = prt.readByte();
		if(GameConfig.DEBUG) {
			Debug.Log("下注金額倍率 : " + result.play_mul);
		}

		// 全轉輪盤面種類
		int symbol_size = prt.readByte();
		if(GameConfig.DEBUG) {
			Debug.Log("symbol_size : " + symbol_size);
		}
		// The grid holds one symbol byte per position, and symbol_size comes from the packet
		// rather than from the machine config.
		result.source_symbol_types = new int[symbol_size];
		string fLog = string.Empty; 
		for(int i = 0; i < symbol_size; ++i) {
			result.source_symbol_types[i] = prt.readByte();
			fLog += string.Format(" {0}", result.source_symbol_types[i]);
		}
		if(GameConfig.DEBUG) {
			Debug.Log(fLog);
		}

		// 連線贏得金額
		result.win_line_value = prt.readDouble();
		if(GameConfig.DEBUG) {
			Debug.Log("連線贏得金額 : " + result.win_line_value);
		}

		// 特殊事件
		result.special_event = prt.readByte();
		if(GameConfig.DEBUG) {
			Debug.Log("特殊事件 : " + result.special_event);
		}

		// Bonus
		result.bonus = (prt.readByte() == 0) ? false : true;
		if(GameConfig.DEBUG) {
			Debug.Log("有沒有 Bonus : " + result.bonus);
		}

		// 是否中斷, scatter
		result.scatter = (prt.readByte() == 0) ? false : true;//new
		if(GameConfig.DEBUG) {
			Debug.Log("有沒有 Scatter : " + result.scatter);
		}

		// 中獎線size
		result.win_line_number = prt.readByte();
		int win_line_number = result.win_line_number;
		if(GameConfig.DEBUG) {
			Debug.Log("中獎線資訊,中了 : " + win_line_number);
		}
		// Each win line is read as id, symbol, position count and then that many position bytes; a
		// line with 3 positions takes 6 bytes.
		result.win_line_datas = new SlotsWinLineData[win_line_number];
		string log = string.Empty;
		for(int i = 0; i < win_line_number; ++i) {
			SlotsWinLineData win_line_data = new SlotsWinLineData();
			win_line_data.win_line_id = prt.readByte();
			win_line_data.win_symbol = prt.readByte();
			log += string.Format("line {0} :", win_line_data.win_line_id);
			win_line_data.win_symbol_number = prt.readByte();
			win_line_data.win_locIDs = new int[win_line_data.win_symbol_number];
			for(int r = 0; r < win_line_data.win_symbol_number; ++r) {
				win_line_data.win_locIDs[r] = prt.readByte();
				log += string.Format(" {0}", win_line_data.win_locIDs[r]);
			}
			result.win_line_datas[i] = win_line_data;
			if(GameConfig.DEBUG) {
				Debug.Log(log);
			}
			log = string.Empty;
		}
		
		
		// Retrieve more info if we triggered a bonus game
		if (result.bonus) {
			// Bonus details (level, count, position bytes) follow only when the bonus flag is set,
			// and the scatter details after them use the same layout.
			result.win_bonus_data = new SlotsWinBonusData();
			result.win_bonus_data.level = prt.readByte ();
			int k = prt.readByte ();
			result.win_bonus_data.loc = new int[k];
			for (int i=0; i<k; ++i) {
				result.win_bonus_data.loc [i] = prt.readByte ();
			}
		}
		if (result.scatter) {
			result.win_scatter_data = new SlotsWinScatterData();
			result.win_scatter_data.level = prt.readByte ();
			int k = prt.readByte ();
			result.win_scatter_data.loc = new int[k];
			for (int i=0; i<k; ++i) {
				result.win_scatter_data.loc [i] = prt.readByte ();				
			}
		}
		
		// VIP加送
		if (GameConfig.VIPSLOTS_OPEN) {
			// The VIP section is read only when the client flag is on, so client and server must
			// agree on it or every later field shifts.
			result.vipAnim = (int)prt.readC_DWORD();
			if(result.vipAnim > 0) {
				// The first-pass symbols reuse the main grid's symbol_size, and their debug text
				// is appended to the earlier grid log line.
				result.source_symbol_types_first = new int[symbol_size];
				for(int i = 0; i < symbol_size; ++i) {
					result.source_symbol_types_first[i] = prt.readByte();
					fLog += string.Format(" {0}", result.source_symbol_types_first[i]);
				}
				if(GameConfig.DEBUG) {
					Debug.Log(fLog);
				}
			}
		}
		
		// Peso
		result.AmounPayCount = prt.readByte();
		// The multiplier short is present only when the pay count is above zero.
		if(result.AmounPayCount > 0)
		{
			result.AmounPayMultiple = prt.readShort();
		}
		// ChargeScene
		result.ShowTypeSize = prt.readByte();
		if(result.ShowTypeSize > 0)
		{
			result.ShowType = new int[result.ShowTypeSize];
			result.ShowDataA = new long[result.ShowTypeSize];
			result.ShowDataB = new long[result.ShowTypeSize];
			for(int i = 0; i < result.ShowTypeSize; ++i)
			{
				// Each show entry is one WORD followed by two DWORDLONG values.
				result.ShowType[i] = prt.readC_WORD();
				result.ShowDataA[i] = prt.readC_DWORDLONG();
				result.ShowDataB[i] = prt.readC_DWORDLONG();
			}
		}
		
		// 全盤轉輪類型
		result.overallType = prt.readByte();
		if(GameConfig.DEBUG) {
			Debug.Log("全盤類別 : " + result.overallType);
		}

		// 兔子位置
		result.rabbitReelPos = prt.readC_char();
		if(GameConfig.DEBUG) {
			Debug.Log("兔子位置 : " + result.rabbitReelPos);
		}
		// 星星數量
		result.starCount = prt.readByte();
		if(GameConfig.DEBUG) {
			Debug.Log("星星數量 : " + result.starCount);
		}

		// 鐘數量
		result.bellCount = prt.readByte();
		if(GameConfig.DEBUG) {
			Debug.Log("銅鐘數量 : " + result.bellCount);
		}

		return result;
	}

	// NOTE: 遊戲設定檔
	public void setMachineConfig() {
		// Rebuilds the config from the XML data of the slot mapped from the table's bet id. Bet
		// levels are filled in later by onSvr_joinGameResponse, and this method does not set
		// _machine_id.
		_machine_config = null;
		
		uint nSceneType =cs_player_self_data.getInstance.table_Info.getBetID();
		int nMachine = cs_xml_data.getInstance.getSlotID((int)nSceneType);
		
		_isSuperEight = false;

		cs_slots_data_xml xml = cs_xml_data.getInstance.getSlotData(nMachine);
		
		_machine_config = new cs_slots_machine_config();
		
		_machine_config.str_game_theme 		= xml.getThemeName;
		_machine_config.machine_type 		= xml.getMachineType;
		_machine_config.symbol_type_num 	= xml.getSymbolTypeNum;
		_machine_config.reel_num 			= xml.getReelNum;
		_machine_config.row_num 			= xml.getRowNum;
		_machine_config.max_bet_line 		= xml.getMaxBetLine;
		_machine_config.copper_big_win_mul 	= xml.getCopperBigWinMul;
		_machine_config.silver_big_win_mul 	= xml.getSilverBigWinMul;
		_machine_config.tournamentType 		= xml.getTournamentType;
		_machine_config.isTournament 		= xml.getIsTournament;
	}
	
	/// <summary>
	/// Does nothing for the local seat. For other seats it sends (seat, rounds) to
	/// Wager_WAGER_OTHER, with -1 used when a player stands up.
	/// </summary>
	private static void SendOtherRound(int seatID, int rounds) {
		cs_player_self_data self_data = cs_player_self_data.getInstance;
		if(self_data == null) {
			return;
		}
		if (seatID == self_data.SeatID) {
			return;
		}
		ArrayList infos = new ArrayList();
		infos.Add (seatID);
		infos.Add (rounds);
		GameStateSubject.Instance.SubjectNotify((int)GameMainEvent.Wager_WAGER_OTHER, infos);
	}
}
