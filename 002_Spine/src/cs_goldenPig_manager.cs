/*
 * Drives the golden-pig nine-square slot board for one seat: it builds nine plates, starts and
 * counts their stops, and then picks the win animation, sound and follow-up action from the server
 * result. runSlot(result) fills _slots_result_data, resets state, picks the end-of-spin callback
 * and the lock mode, then calls runSlot(int[], …) to spin the plates. Each plate stop reaches
 * stop(), and the ninth one fires the callback and the prize handling. That handling either starts
 * a coroutine named in _animation_name, which Update launches, or moves _state, which Update turns
 * into big, mega, jackpot or machine-JP coin effects. showLockFrameAndCallNext ends the round and
 * sends action 9 unless a later step will.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class cs_goldenPig_manager : cs_nineSquare_manager {


	/// <summary>
	/// Reward-type and lock-frame constants; the lock-frame values are what _lockFrameState holds
	/// and what runSlot and showLockFrameAndCallNext compare against.
	/// </summary>
	private const int REWARD_TYPE_RESPIN = 1;
	private const int REWARD_TYPE_FREESPIN = 2;
	private const int REWARD_TYPE_BONUS = 3;
	
	private const int LOCKFRAME_STATE_NONE = -1;//不關(db沒value)
	private const int LOCKFRAME_STATE_IN = 1;//中尉respin/freespin的時候
	private const int LOCKFRAME_STATE_ING = 2;//集齊星星，進入respin
	
	/// <summary>
	/// Set anew on every server-driven runSlot; it decides whether locked plates skip spinning and
	/// whether the lock frame is shown after the stop.
	/// </summary>
	private int _lockFrameState = LOCKFRAME_STATE_NONE;
	
	private string _effectsound = string.Empty;
	private int[] _iconAnimPosAry;
	
	/// <summary>
	/// _lockType stays -1 when no lock mode is entered; any other value makes callSpin wait 0.5 s
	/// before a plate spins.
	/// </summary>
	private int _rewardType = -1;
	
	/// <summary>
	/// Set when a respin starts and cleared only by a spin that enters neither lock mode, so stop()
	/// keeps sending its "false" notice on every spin in between.
	/// </summary>
	private bool _isReSpinBegin;
	private int _lockType = -1;
	private int[] _lockPosAry;

	/// <summary>
	/// True when a later step (an animation coroutine or a coin effect) will send the next action,
	/// so showLockFrameAndCallNext must not send it too.
	/// </summary>
	private bool _callNextEvent;

	/// <summary>
	/// One bit per board position 0..8, used by GetLockPos to test ShowDataB[0].
	/// </summary>
	long[] bit_right = { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80, 0x100 };	// __int8 [9]

	//===========================================
	//   初使盤面
	//===========================================
	override public void initPlate( GameObject obj , int[] start_frame ) {

		string messages = "初使盤面 = ";

		_curState = "initPlate";

		getCsNineSquarePrizeManager().seatID = _seat_id;
		if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "_curState = " + _curState );
		// 取得 slot_id
		
		if ( cs_main.getInstance != null ) {
			// The slot id is looked up from the current table bet id, and only when cs_main
			// exists.
			int idx_bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID();
			_slot_id = cs_xml_data.getInstance.getSlotID( idx_bet_id );
		}
		
		_overallPlate = GameObject.Find("prize_object");

		// Slot i is placed at pos[_plate_id[i]], so slots fill the board by column: i=1 goes to
		// pos[3] (-255,18) and is named "plate_4".
		_plate_id = new int[9] { 0, 3, 6, 1, 4, 7, 2, 5, 8 };

		Vector3[] pos = setLocalPlsition();
		for( int i = 0 ; i < 9 ; i++ ) {
			messages += start_frame[i] + ", ";
			GameObject temp = (GameObject)Instantiate( obj );
			temp.transform.parent = this.gameObject.transform;
			temp.transform.localScale = new Vector3( 1 , 1 , 1 );
			temp.transform.localPosition = pos[_plate_id[i]];
			temp.transform.name = "plate_" + ( _plate_id[i]+1 );
			
			_slot_plate[i] = temp;

			cs_nineSquare_plate plate = getPlateScript( i );

			//--------------
			// 設置圖號, isSmall
			//--------------
			int startFrame = start_frame[i] - 1;
			// Server symbols are 1-based; after subtracting 1, the value 13 is folded onto 11 so
			// every frame stays in the 0..12 range set in getPlateScript.
			if( startFrame == 13 ){
				startFrame = 11;
			}

			plate.initSlot( startFrame, _plate_id[i]+1 ,false );
			_cs_nineSquare_plate[i] = plate;

			setPlateBgByIndex( i );
		}

		if( GameConfig.DEBUG ) UnityEngine.Debug.LogWarning( messages );

		if( isPlayer() ) {
			// Only the local player's board is moved to its parent's origin; other seats keep
			// their layout position.
			this.transform.parent.transform.localPosition = Vector3.zero;
		}
	}//end Init.

	//===========================================
	//   盤面位置
	//===========================================
	protected override Vector3[] setLocalPlsition() {
		// Index k of this array is a board position in row order, three rows of three, 225 units
		// apart across and 155 down.
		return LocalPlsition();	// static method
	}
	
	private static Vector3[] LocalPlsition() {
		// 值不明，是給 plate 用的
		Vector3[] local_pos = new Vector3[9] {
			new Vector3( -255 ,  173 ,  0 ),
			new Vector3( - 30 ,  173 ,  0 ),
			new Vector3(  195 ,  173 ,  0 ),
			new Vector3( -255 ,   18 ,  0 ),
			new Vector3( - 30 ,   18 ,  0 ),
			new Vector3(  195 ,   18 ,  0 ),
			new Vector3( -255 , -137 ,  0 ),
			new Vector3( - 30 , -137 ,  0 ),
			new Vector3(  195 , -137 ,  0 ),
		};
		
		return local_pos;
	}

	// 設置盤面背景
	protected override void setPlateBgByIndex( int i ) {
		// 盤面背景
		_slot_plateBg[i] = (this.transform.Find( "PlateBg/UnitPlateBg" + i.ToString() )).gameObject;
		// Both the background and the front frame are found by the slot index in their name, so
		// the scene must hold UnitPlateBg0..8 and BgFrame0..8.
		_slot_plateBg[i].transform.localScale = Vector3.one;

		// 前面框圖
		GameObject PlateBgFrame = (this.transform.Find( "PlateBgFrame/BgFrame" + i.ToString() )).gameObject;
		PlateBgFrame.transform.localScale = Vector3.one;
	}

	// 取得 plate 對應的 script
	protected override cs_nineSquare_plate getPlateScript( int index ) {
		// SetRange must run before the plate is initialised, because cs_goldenPig_plate passes
		// _min and _max to its image items when it builds them.
		cs_nineSquare_plate plate = _slot_plate[index].gameObject.GetComponentInChildren<cs_nineSquare_plate>();
		
		((cs_goldenPig_plate)(System.Object)plate).SetRange( 0, 12 );	//0 ~ 12 的圖

		return plate;
	}

	// 更新
	protected override void Update() {
		// The one-shot flag lets stop() pick a coroutine by name; Update starts it on the next
		// frame and clears the flag first so it runs once.
		if( _run_prize_animation ) {
			_run_prize_animation = false;
			if( _animation_name != "" ) {
				StartCoroutine( _animation_name );
			}
		}

		switch( _state ) {
		case 2: // big win
			// When overallType is outside 1..16 no overall animation ran, so the coins wait 100
			// frames; otherwise playOverallAnimationThenSend has already waited and the coins
			// start on the first frame.
			if( (_slots_result_data.overallType < 1) || ( 16 < _slots_result_data.overallType) ){
				if( _state_frame < 100 ) {
					_state_frame ++;
					if( _state_frame >= 100 ) {
						if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "顯示 big win" );
						StartCoroutine( playBigWinCoin( isPlayer() ) );
					}
				}
			}
			else if( _state_frame == 0 ) {
				_state_frame = 1;
				StartCoroutine( playBigWinCoin( isPlayer() ) );
			}
			break;
		case 5: // mega win
			if( (_slots_result_data.overallType < 1) || ( 16 < _slots_result_data.overallType) ){
				if( _state_frame < 100 ) {
					_state_frame ++;
					if( _state_frame >= 100 ) {
						if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "顯示 mega win" );
						StartCoroutine( playMegaWinCoin( isPlayer() ) );
					}
				}
			} else if( _state_frame == 0 ) {
				_state_frame = 1;
				StartCoroutine( playMegaWinCoin( isPlayer() ) );
			}
			break;
		case 3: // jackpot
			// Jackpot waits only 15 frames; grand, major and minor wait 100 frames like the big
			// and mega cases.
			if( _state_frame < 15 ) {
				_state_frame ++;
				if( _state_frame >= 15 ) {
					if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "顯示 Jackpot" );
					StartCoroutine( playJackpotCoin( isPlayer() ) );
				}
			}
			break;
		case 6: // grand
			if( _state_frame < 100 ) {
				_state_frame ++;
				if( _state_frame >= 100 ) {
					if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "顯示 grand win" );
					StartCoroutine( playGrandCoin( isPlayer() ) );
				}
			}
			break;
		case 7: // major
			if( _state_frame < 100 ) {
				_state_frame ++;
				if( _state_frame >= 100 ) {
					if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "顯示 major win" );
					StartCoroutine( playMajorCoin( isPlayer() ) );
				}
			}
			break;
		case 8: // minor
			if( _state_frame < 100 ) {
				_state_frame ++;
				if( _state_frame >= 100 ) {
					if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "顯示 minor win" );
					StartCoroutine( playMinorCoin( isPlayer() ) );
				}
			}
			break;
		}
	}

	//===========================================
	// 重置遊戲狀態
	//===========================================
	override public void initSlotState() {
		// The base reset runs first, then the lock data and the follow-up flag are cleared, and
		// plate scales go back to one.
		base.initSlotState();
		
		_lockPosAry = null;
		_lockType = -1;

		_callNextEvent = false;
		_effectsound = string.Empty;

		foreach (GameObject go in _slot_plate) {
			go.gameObject.transform.localScale = Vector3.one;
		}
	}

	//===========================================
	//   盤面開始旋轉 (server資訊)
	//===========================================
	override public void runSlot( 
		cs_slots_result_data slots_result_data	// 盤面資訊
		, bool free_spin							// 是否 free spin
		, bool bonus_spin							//
	) {

		_curState = "runSlot_設置盤面";
		if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "_curState = " + _curState );
		// 將資訊拷貝給 local 變數
		_slots_result_data = null;
		// The result must be stored before initSlotState and the callback choice, since both lock
		// checks and stop() read _slots_result_data.
		_slots_result_data = slots_result_data;
		_is_free_spin = free_spin;
		_is_bonus_spin = bonus_spin;

		// 重置
		initSlotState();

		// 設置結束時的 callback
		if( !_is_free_spin ) {
			// The callback depends on free spin versus normal spin, and special_event 1 swaps in
			// the jackpot form of each.
			_spinEndCallback = onSpinComplete;
			if( slots_result_data.special_event == 1 ) {
				_spinEndCallback = onJackpotSpinComplete;
			}
		} else {
			_spinEndCallback = onFreeSpinComplete;
			if( slots_result_data.special_event == 1 ) {
				_spinEndCallback = onJackpotFreeSpinComplete;
			}
		}

		// 取得停止時的盤面
		int[] final_plate = new int[slots_result_data.source_symbol_types.Length];
		for ( int i = 0; i < slots_result_data.source_symbol_types.Length; i  ++ ) {
			// Same 1-based to 0..12 mapping as initPlate, with 13 folded onto 11.
			int plate_type = slots_result_data.source_symbol_types[i] - 1; // 轉換成 0 ~ 12
			if( plate_type == 13 ){
				plate_type = 11;
			}
			final_plate[i] = plate_type;
		}

		//hint.進到第一次(rabbit)或免費遊戲時都會鎖圖--
		_lockFrameState = LOCKFRAME_STATE_NONE;
		// The lock frame is hidden on every spin and shown again only by the lock branches below.
		getCsPrizeManager().HideLockFrame();

		// Priority: a rabbitReelPos of 0..8 or a scatter enters the "in" state (shown after the
		// stop); otherwise 254 or a free spin enters the "ing" state (shown now, and locked plates
		// stay still).
		if ((0 <= _slots_result_data.rabbitReelPos && _slots_result_data.rabbitReelPos < 9 )
            || _slots_result_data.scatter)//pig
		{
			if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "<b><size=14><color=#FF6600> 中respin/freespin </color></size></b>" );

			_lockFrameState = LOCKFRAME_STATE_IN;
			// initSlotState has just reset _lockType to -1, so setting it here is what turns on
			// the 0.5 s spin delay in callSpin.
			_lockType = (_slots_result_data.scatter)?1:0;//scatter-free:respin	// Type 1=預告, 0=普遍
			_lockPosAry = GetLockPos( slots_result_data );
		}
		else if( _slots_result_data.rabbitReelPos == 254 || _is_free_spin )//bonus led
        {
			if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "<b><size=14><color=#FF6600> respin/freespin ing </color></size></b>" );

			_lockFrameState = LOCKFRAME_STATE_ING;

			if(_slots_result_data.rabbitReelPos == 254)
			{
				_isReSpinBegin = true;
				// Notifies 1109 with true when the respin begins; stop() sends the matching false
				// once the board halts.
				Subject notifier = GameStateSubject.Instance as Subject;
				ArrayList notifyData = new ArrayList();
				notifyData.Add(_seat_id);
				notifyData.Add( true );
				notifier.SubjectNotify( 1109, notifyData );
			}

			_lockPosAry = GetLockPos(slots_result_data);
			_lockType = (_is_free_spin)?1:0;//scatter-free:respin	// Type 1=預告, 0=普遍
			// In the "ing" state the frame is shown at once, with false as the last argument; the
			// "in" state shows it later, passing true.
			getCsPrizeManager().ShowLockFrame(_lockPosAry,_lockType,false);//pig
		}
		else
        {
			if(_isReSpinBegin)
			{
				_isReSpinBegin = false;
			}
			if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "<b><size=14><color=#FF6600> 無狀態 </color></size></b>" );
		}

		// 開始轉動
		runSlot( final_plate, null, null );
	}
	//要鎖圖的位置(2種show)
	private int[] GetLockPos(cs_slots_result_data slots_result_data){
		// A scatter uses the server's scatter locations as they are; any other case decodes a
		// bitmask.
		if(slots_result_data.scatter){
			return slots_result_data.win_scatter_data.loc;
		}

		int [] pigPos = new int[9]{0,0,0,0,0,0,0,0,0};

		// Positions come only from ShowDataB[0] when ShowType[0] is 1 and ShowDataA[0] is one of
		// the two listed values; otherwise the result is an empty array.
		if(_slots_result_data.ShowType != null && _slots_result_data.ShowType[0] == 1){

			if( GameConfig.DEBUG ){
				UnityEngine.Debug.LogWarning("ShowType A = " + _slots_result_data.ShowDataA[0] 
				                   + ", ShowType B = " + _slots_result_data.ShowDataB[0]
				                    );
			}

			if(_slots_result_data.ShowDataA[0] == 0x65 || _slots_result_data.ShowDataA[0] == 0x02){//豬
				for(int i=0; i<bit_right.Length; i++){
					// Example: ShowDataB[0] = 0x05 sets bits 0 and 2, so pigPos marks 0 and 2 and
					// the method returns {0, 2}.
					if((_slots_result_data.ShowDataB[0] & bit_right[i]) > 0){
						pigPos[i] = 1;
					}
				}
			}
		}

		string messages = "showType鎖定位置 = ";
		List<int> posList = new List<int>();
		for( int i = 0 ; i < pigPos.Length ; i++ ) {
			if(pigPos[i] == 1){
				posList.Add(i);
				messages += i + ", ";
			}
		}

		if( GameConfig.DEBUG ) UnityEngine.Debug.LogWarning( "GetLockPos " + messages );

		return posList.ToArray();

	}

	//會涵蓋上面runSlot,最後還是會從這裡進去。
	override public void runSlot( int[] final_plate, int[] prize_line, int[] prize_pos ) {

		_curState = "runSlot_開起轉動背景音樂 & 轉盤開始轉";
		if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "_curState = " + _curState );
		// 啟動轉動的背景音樂, 放在這邊，因為有像Rabbitprize那種拆開的可能
		if( isPlayer() ) {
			// Only the local player hears the spin music.
			cs_main.getInstance.getCsAudioM.openBGMusicVol(true);
		}

		//---------------
		// 所有的盤面開始旋轉
		//---------------	
		for( int i = 0 ; i < 9 ; i++ ) {
			getCsNineSquarePlate[i]._endFrame = final_plate[i];

			// A locked slot is never spun; calling stop() for it at once adds to _stopCount, so
			// the nine-stop count in stop() still covers the whole board.
			if(_lockFrameState == LOCKFRAME_STATE_ING){//respin/freespin 進行中
				bool isLock = false;
				for( int j = 0 ; j < _lockPosAry.Length ; j++ ) {
					int lockPos = _lockPosAry[j];

					if(i == lockPos){//被鎖定
						isLock = true;
						break;
					}
				}

				if(isLock){
					stop();
				}
				else{
					// Coroutines started by name so fastSpinStop and other name-based stops can
					// address them.
					StartCoroutine("callSpin",i);
				}
			}
			else{//沒有鎖定的盤面
				StartCoroutine("callSpin",i);
			}
		}
		_isSpin = true;

		//是否快速轉
		if( _isFastSpin ) {
			StartCoroutine( "fastSpinStop" );
		}
	}

	protected IEnumerator callSpin(int index){
		float delayTime = 0f;
		// Every plate waits 0.5 s when a lock mode is active, and none waits otherwise.
		if(_lockType != -1){
			delayTime = 0.5f;
		}
		yield return new WaitForSeconds( delayTime );

		getCsNineSquarePlate[index].spin();
	}

	//===========================================
	//   指令盤面停下
	//===========================================
	override public void stop() {

		// Called once per plate; nothing else happens until nine calls have arrived, and then the
		// count is reset for the next spin.
		_stopCount ++;
		playSound_reelStop(); 
		
		if ( _stopCount >= 9 ) {
			
			_isSpin = false;
			_curState = "stop_spin";
		
			_stopCount = 0;
			
			// 觸發結束 spin 的 callback

			if ( _spinEndCallback != null ) {
				
				// The callback is cleared after its single use, so a later ninth stop cannot fire
				// it again; it runs before the seat and null checks below.
				_spinEndCallback( _slots_result_data );
				_spinEndCallback = null;
			}
		
			// 非正常初使化，停止處理
			if ( _seat_id == -1 ) {
				return;
			}
			
			// 正常初使化，但無 _slots_result_data
			if ( _slots_result_data == null ) {
				UnityEngine.Debug.Log( "_slots_result_data = null" );
				return;
			}

			if(_isReSpinBegin)
			{
				Subject notifier = GameStateSubject.Instance as Subject;
				ArrayList notifyData = new ArrayList();
				notifyData.Add(_seat_id);
				notifyData.Add( false );
				notifier.SubjectNotify( 1109, notifyData );
			}

			
			//---------------------------
			// sprite 事件通知
			//---------------------------
			Subject subject = GameStateSubject.Instance as Subject;

			ArrayList data = new ArrayList();
			data.Add( _seat_id );
			data.Add( _slots_result_data.win_line_value );
			data.Add( _slots_result_data.bellCount );		//數出狀態
			data.Add( _slots_result_data.starCount );
			// Notifies 999 with seat, line win, bell count and star count once the board has
			// stopped.
			subject.SubjectNotify( 999, data );
			if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "finish spin, win_line_value = " + _slots_result_data.win_line_value + ",   star :" + _slots_result_data.starCount + ",  bell : " + _slots_result_data.bellCount );
			
			changeState( 1 );
			
			//---------------------------
			// 計算是否有中獎的圖案
			//---------------------------
			computePlate();

			
			//---------------------------
			// 根據 data資料判斷是否 free spin, bonus, big, mega
			//---------------------------
			
			//hint.下面這段會改變要顯示什麼動畫--
			if( _slots_result_data.bonus ) { // bonus
				// Only the first matching branch applies, in this order: bonus, scatter, overall
				// types 1..16 other than 7, 8 and 9, special events 1, 2, 5, 6 and 7, big win,
				// free spin, auto spin, normal spin.
				if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "neneSquare________________bonus" );
				_animation_name = "playBonusAnimationThenSend";

				_effectsound = "effect_slot_feverGet";

				_run_prize_animation = true;
				_callNextEvent = true;

			} else if ( _slots_result_data.scatter ) { // freespin

				// A scatter sets only a sound; it leaves _callNextEvent false, so
				// showLockFrameAndCallNext sends the next action.
				_effectsound = "effect_slot_feverGet";

			} else if( _slots_result_data.overallType > 0 && _slots_result_data.overallType <= 16
			          && _slots_result_data.overallType != 7 && _slots_result_data.overallType != 8 && _slots_result_data.overallType != 9 ) { // 
				if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "neneSquare________________overallType = " + _slots_result_data.overallType );
				_animation_name = "playOverallAnimationThenSend";
				_effectsound = CheckWinSound();
				_run_prize_animation = true;
				_callNextEvent = true;
			} else if( _slots_result_data.special_event == 1 ) { // jackpot
				if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "neneSquare________________JP" );
				changeState( 3 );
				_effectsound = "effect_slot_overall";
				_callNextEvent = true;				
			} else if( _slots_result_data.special_event == 2 ) { // mega
				if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "neneSquare________________Mega Win" );
				changeState( 5 );
				_effectsound = CheckWinSound();
				_callNextEvent = true;
			} else if( _slots_result_data.special_event == 5 ) { // 機台JP1
				if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "neneSquare________________機台JP1" );
				changeState( 6 );
				_effectsound = "effect_slot_overall";
				_callNextEvent = true;
				if( isPlayer() ){
					GameStateSubject.Instance.SubjectNotify( 1122, null );
				}
			} else if( _slots_result_data.special_event == 6 ) { // 機台JP2
				if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "neneSquare________________機台JP2" );
				changeState( 7 );
				_effectsound = "effect_slot_overall";
				_callNextEvent = true;
				if( isPlayer() ){
					GameStateSubject.Instance.SubjectNotify( 1123, null );
				}
			} else if( _slots_result_data.special_event == 7 ) { // 機台JP3
				if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "neneSquare________________機台JP3" );
				changeState( 8 );
				_effectsound = "effect_slot_overall";
				_callNextEvent = true;
				if( isPlayer() ){
					GameStateSubject.Instance.SubjectNotify( 1124, null );
				}
			} else if( isBigWin() ) { // big
				if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "neneSquare________________Big Win" );
				changeState( 2 );
				_effectsound = CheckWinSound();
				_run_prize_animation = true;
				_callNextEvent = true;
			} else if( _is_free_spin ) { // normal free spin
				if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "neneSquare________________free spining" );
				_effectsound = CheckWinSound();
			} else if( isPlayer() && cs_main.getInstance.getCsNSc.AutoSpinSwitch ) { // 自動 normal spin
				if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "neneSquare________________auto spin" );
				_effectsound = CheckWinSound();			
			} else { // normal spin
				if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "neneSquare________________normal spin(沒特殊事件)" );
				_effectsound = CheckWinSound();
			}
			
			//---------------------------
			// 播放結束音樂
			//---------------------------
			if( isPlayer() && _effectsound != string.Empty ) {
				// CheckWinSound returns an empty string for other seats or for no line win, so
				// then no sound plays and the music volume is left alone.
				cs_main.getInstance.getCsAudioM.playEffectSound(_effectsound,false);
				cs_main.getInstance.getCsAudioM.closeBGMusicVol(false);
			}
			
			//---------------------------
			// 處理小九宮盤面事件
			//---------------------------
			doPrizeAnimation();

			StartCoroutine("showLockFrameAndCallNext");

		}
		
	}

	//------------------------------------
	// Bonus 動畫後送出
	//------------------------------------
	virtual protected IEnumerator playBonusAnimationThenSend() {

		if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "playBonusAnimationThenSend" );

		// Waits 2 s for the bonus effect, then only the local player sends action 9.
		yield return new WaitForSeconds(2.0f);

		if( isPlayer() ) {
			cs_net_sender_slots.getInstance.sendAction( 9,0,0 );
		}
	}

	virtual protected IEnumerator playFreeSpinAnimationThenSend() {

		yield break;
	}

	override protected IEnumerator playFullPrizeAnimation() {
		
		yield break;
	}


	//------------------------------------
	// 播放中獎
	//------------------------------------
	override protected IEnumerator playLinePrizeAnimationThenSend() {

		yield break;
	}

	//===========================================
	// 播放整盤中獎事件
	//===========================================
	private IEnumerator playOverallAnimationThenSend() {

		_curState = "playOverallAnimationThenSend";
		if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "_curState = " + _curState );
		// Timing: 2 s before the overall display, 2.5 s of display, then it hides. The local
		// player uses notifications 1033 and 1039, and other seats call the prize manager
		// directly.
		yield return new WaitForSeconds(2f);

		int type = _slots_result_data.overallType;

		if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "_______________中獎_seatID = " + _seat_id 
		                                    + "______自己 seatID = " + cs_player_self_data.getInstance.SeatID );
		if( isPlayer() ) {
			
			Subject notifier = GameStateSubject.Instance as Subject;
			ArrayList notifyData = new ArrayList();
			notifyData.Add( _seat_id );
			notifyData.Add( type);
			notifyData.Add( _overallPlate );
			notifier.SubjectNotify( 1033, notifyData );

			cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_overall",false);

		} else {
			getCsNineSquarePrizeManager().showOverall( type, _overallPlate );
		}
		yield return new WaitForSeconds(2.5f);
		
		if( isPlayer() ) {
			Subject notifier = GameStateSubject.Instance as Subject;
			notifier.SubjectNotify( 1039, null );
		} else {
			getCsNineSquarePrizeManager().hideOverall();
		}
		
		// After the overall display the round can go on to mega or big win coins; only when
		// neither applies does the player send action 9 here.
		if( _slots_result_data.special_event == 2 ) { // mega
			if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "neneSquare________________Mega Win" );
			changeState( 5 );
		} else if( isBigWin() ) { // big
			if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "neneSquare________________Big Win" );
			changeState( 2 );
		} else {
			if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "playOverallAnimationThenSend 結束準備進入下一個狀態" );
			if( isPlayer() ) {
				
				cs_net_sender_slots.getInstance.sendAction( 9,0,0 );
				if( GameConfig.DEBUG ) UnityEngine.Debug.Log( "!!!!!!!!!!!!!!!中獎_seatID = " + _seat_id 
			                                    + "!!!!!!!!!!!!!!!自己 seatID = " + cs_player_self_data.getInstance.SeatID );
			}
		}
	}

	IEnumerator showLockFrameAndCallNext(){
		// In the "in" lock state the frame is shown for 1.5 s, and the player sends action 9 only
		// if no animation was named and no later step will send it.
		if( _lockFrameState == LOCKFRAME_STATE_IN ) {//hint.再次進入=啟示 respin/freespin--
			getCsPrizeManager().ShowLockFrame(_lockPosAry,_lockType,true);
			yield return new WaitForSeconds(1.5f);//要停1.5秒讓大家看到過圖畫面
			if(isPlayer() && _animation_name == "" && !_callNextEvent){
				cs_net_sender_slots.getInstance.sendAction(9,0,0);
			}
		}
		else {
			// Without a lock, a line win adds a 1.5 s pause before the player sends action 9,
			// unless _callNextEvent is set.
			if ( _slots_result_data.win_line_value > 0 )
				yield return new WaitForSeconds(1.5f);

			if(isPlayer() && !_callNextEvent){
				cs_net_sender_slots.getInstance.sendAction(9,0,0);
			}
		}
	}

	//===========================================
	// 處理其他盤面
	//===========================================
	protected override void setPlateType( int type ) {
	}
	
	//===========================================
	// 計算盤面那些圖案兩個以上
	//===========================================
	private void computePlate() {
		cs_goldenpig_prize_manager prizeManager = getCsPrizeManager();
		prizeManager.computePlate(_slots_result_data);
	}
	//===========================================
	// 播放小九宮特效
	//===========================================
	private void doPrizeAnimation() {
		cs_goldenpig_prize_manager pm = getCsPrizeManager();
		
		int max = pm.prizeGroup.Length;
		// starNo counts only non-empty groups: if groups 0 and 2 have children they get 1 and 2.
		int starNo = 1; // 星號，sorting用
		
		for( int i = 0 ; i < max ; i ++ ) {
			if( pm.prizeGroup[i].transform.childCount > 0 ) {
				
				showIconEffect( pm.prizeGroup[i],starNo );
				starNo++;
				
			}
		}
	}

	//===========================================
	// 播放圖示特效
	//===========================================
	private void showIconEffect( GameObject prizeGroup, int starNo ) {

		Transform prize;
		int childCount = prizeGroup.transform.childCount;
		int childNum;
		int iconPos = -1;
	
		cs_goldenpig_prize_manager pm = getCsPrizeManager();

		for ( int i = 0 ; i < childCount ; i ++ ) {

			prize = prizeGroup.transform.GetChild(i);
			// The sixth character of each child's name is read as a single-digit slot index, so a
			// name like "abcde4" gives slot 4; any other character there makes int.Parse throw.
			childNum = int.Parse(prize.name.Substring(5,1));
			// The icon index uses the same 1-based to 0..12 mapping, with 13 folded onto 11.
			iconPos = _slots_result_data.source_symbol_types[childNum] - 1;
			if(iconPos == 13){
				iconPos = 11;
			}

			pm.showIconEffect( childNum, _slot_plate[childNum], starNo, iconPos );
		}
	}

	//============================
	// 取得獎勵的管理 script
	//============================
	private cs_goldenpig_prize_manager getCsPrizeManager() {
		return getCsNineSquarePrizeManager() as cs_goldenpig_prize_manager;
	}

	//============================
	// 檢查有沒有中獎音效
	//============================
	private string CheckWinSound() {
		if( isPlayer() && _slots_result_data.win_line_value > 0 ) {
			
			// Five or more winning lines pick the many-line sound; one to four lines pick the
			// other win sound.
			if( _slots_result_data.win_line_number >= 5 ) {
				return "slot_many_line";
			} else {
				return "effect_slot_super_eight_win";
			}
		} else {
			return string.Empty;
		}
	}
	//=========================================
	public override void playSound_winMegaWin() {
		if( isPlayer() ) {
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp_win", false);
		}
	}

	public override void stopSound_winMegaWin() {
		if( isPlayer() ) {
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_jp_win");
		}
	}



}
