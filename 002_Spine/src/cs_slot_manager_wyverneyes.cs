/*
 * Drives a five-reel slot in which each reel carries one extra plate beside its four result
 * plates, marks fully wild reels for a respin effect, and tracks a multiplier across free spins.
 * initPlate builds and numbers the plates. runSlot decodes the server result into per-reel wild
 * bit masks, a bonus count and free-spin totals, then spinPlatePlane launches each reel using the
 * current and previous masks. SlotStop counts plate stops, and once every plate has stopped,
 * afterStop picks a prize animation, a state change or a network acknowledgement. The prize
 * coroutines, SetOdds and LastTimeFreeSpinEnd then read these shared fields to show the odds
 * sprite, the accumulated score and the big or mega win coins.
 */
using UnityEngine;
using System.Collections;

public class cs_slot_manager_wyverneyes : cs_slot_manager {

	#region ===========================參數宣告==========================

	/// <summary>
	/// Per-reel four-bit wild mask of the current result, built in runSlot. Row 0 ends in bit 8 and
	/// row 3 in bit 1, so 15 means all four rows are wild.
	/// </summary>
	private int[] _wildbit1 = new int[5];
	/// <summary>
	/// Mask the reel had on the previous spin. spinPlatePlane copies _wildbit1 into it after
	/// launching each reel, so it always lags one spin behind.
	/// </summary>
	private int[] _wildbit2 = new int[5];
	/// <summary>
	/// Counts plates whose source symbol minus one equals 2. It selects the odds sprite frame and a
	/// multiplier of twice its value, and it is cleared once a prize animation has read it.
	/// </summary>
	private int bonuscount = 0; 
	private GameObject _odds;
	private GameObject _leftDragon;
	/// <summary>
	/// Set in runSlot when any reel is fully wild; it makes afterStop take the respin branch ahead
	/// of the ordinary win checks.
	/// </summary>
	private bool _enterRespin = false;
	/// <summary>
	/// Free-spin money so far, kept before the final multiplier: ShowDataB[0] divided by
	/// _final_accumOdds.
	/// </summary>
	private double _accumMoney = 0;
	/// <summary>
	/// Value of _accumMoney from the previous free spin, used as the starting point of the
	/// accumulated score display.
	/// </summary>
	private double _lastTimesMoney = 0;
	/// <summary>
	/// Low byte of ShowDataA[0]; in free spins SetOdds shows odds sprite frame _accumOdds - 1.
	/// </summary>
	private int _accumOdds =0;
	private int _final_accumOdds =0;
	/// <summary>
	/// Top byte of ShowDataA[0]. A value of 5 hides the odds sprite, and 1 makes the end of the
	/// spin run LastTimeFreeSpinEnd.
	/// </summary>
	private int _FreeSpinTimes;
	#endregion ====================================================================






	#region -------------------FreeSpin啟動, 老虎倍率----------------------
	/// <summary>
	/// Looks up the odds sprite and the left dragon by their full scene paths. GameObject.Find
	/// returns null when a path is absent, so the side bar must already exist under these names
	/// before Start runs, or the SetActive call throws.
	/// </summary>
	void Start()
	{
		_odds = GameObject.Find ("SpriteLayer_Root/SpriteLayer_Camera/slot_main_game/main_object/panelSlotSideBar(Clone)/odds");
		_odds.SetActive (false);

		_leftDragon = GameObject.Find ("SpriteLayer_Root/SpriteLayer_Camera/slot_main_game/main_object/panelSlotSideBar(Clone)/leftdragon");
	}
	#endregion ------------------------------------------------------





	#region =================初始化==================================================
	public override void initPlate(GameObject obj, int[] start_frame)
	{
		// The slot id comes from the table's bet id, and the vip flags and _vipMode follow from
		// it; _vipMode keeps its current value when no change-show data exists.
		int bet_id = (int)cs_player_self_data.getInstance.table_Info.getBetID ();
		_slot_id = cs_xml_data.getInstance.getSlotID (bet_id);

		_isVipSlot = cs_xml_data.getInstance.isVipSlot (_slot_id) > 0 ? true : false;

		_isChangeShowSlot = cs_xml_data.getInstance.isChangeShowSlot (_slot_id);
		cs_changeshow_data_xml _cs_changeshow_data_xml = cs_xml_data.getInstance.getVipChangeShowData ("slot_id", _slot_id);
		if (_cs_changeshow_data_xml != null) {
			_vipMode = _cs_changeshow_data_xml.getShowType;
		}
	
		MAX_PLATE=_width * _height;
		_slot_plate = new GameObject[MAX_PLATE];	
		// Maps grid order to plate ids in runs of five: one id from 20 to 24, followed by four ids
		// below 20. Ids 0 to 19 are the result plates, four per reel, and 20 to 24 are the one
		// extra plate per reel.
		_plate_id =new int[]{20, 0, 1, 2, 3, 21, 4, 5, 6, 7, 22, 8, 9, 10, 11, 23, 12, 13, 14, 15, 24, 16, 17, 18, 19};	

		for(int i=0;i<_width;i++){
			for(int j=0;j<_height;j++){

				float location_x=OP_X+OFF_X*i;
				float location_y=OP_Y+OFF_Y*j;

				// Each clone is stored in _slot_plate by its id rather than its grid position, so
				// _slot_plate[4*reel+row] reaches a result plate directly.
				GameObject obj_plate=(GameObject)GameObject.Instantiate(obj);
				obj_plate.AddComponent<cs_slot_plate_wyverneyes>();
				obj_plate.transform.parent = gameObject.transform;	
				obj_plate.transform.localScale=new Vector3(1,1,1);
				obj_plate.transform.localPosition =new Vector3(location_x, location_y, 0);
				obj_plate.transform.name="plate_"+_plate_id[i*(_height)+j];
				obj_plate.GetComponent<cs_slot_plate_wyverneyes>().addCycleNum(i);
				_slot_plate[_plate_id[i*(_height)+j]]=obj_plate;

				IconSprite plate_sprite=obj_plate.GetComponent<IconSprite>();

				if(plate_sprite!=null){
					// Result plates show their 1-based start_frame entry minus one. Extra plates
					// get a random symbol from 0 to symbol_type_num - 1, because the integer
					// Random.Range excludes its maximum.
					if(_plate_id[i*(_height)+j]<20){
						plate_sprite.SetFrame(start_frame[_plate_id[i*(_height)+j]]-1);
					}else{
						int frame = UnityEngine.Random.Range(0,cs_main.getInstance.getCsGc.getMachineConfig.symbol_type_num);
						plate_sprite.SetFrame(frame);
					}
				}

				// Only result plates append a prize position, one per plate, in grid order.
				if(_plate_id[i*(_height)+j]<20){
					getCsSlotPrizeManager()._prize_position.Add(new Vector3(location_x, location_y , 0));
				}
			}
		}

		getCsSlotPrizeManager ().seatID = _seat_id;
	}
	#endregion ==========================================================================






	#region ====================開始執行中=====================
	/// <summary>
	/// Prepares a spin from the server result. It updates the free-spin totals for the local
	/// player, sets the callback that afterStop will fire, builds the wild masks and bonus count,
	/// and then starts spinPlatePlane. The masks must be filled before the coroutine starts,
	/// because its first pass reads _wildbit1.
	/// </summary>
	public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin, bool combo_spin){
		if (isPlayer()) {
			if (free_spin) {
				
				// Free spins switch the left dragon to LeftDragon_P; base spins and setSpecialShow
				// return it to LeftDragon_B.
				_leftDragon.GetComponent<Animator>().Play("LeftDragon_P");  // 播動畫

				//以下是算累積倍率跟累積配銭相關的内容
				_accumOdds = (int)(slots_result_data.ShowDataA[0] & 0x000000FF);
				// ShowDataA[0] packs three bytes: bits 0-7 hold the accumulated odds, bits 16-23
				// the final multiplier and bits 24-31 the remaining free spins. For example,
				// 0x04030002 gives _accumOdds 2, _final_accumOdds 3 and _FreeSpinTimes 4.
				_final_accumOdds = (int)((slots_result_data.ShowDataA[0] & 0x00FF0000) >> 16);
				_FreeSpinTimes = (int)((slots_result_data.ShowDataA[0] & 0xFF000000) >> 24);

				// A zero byte becomes 1, so the division below never divides by zero; any other
				// value is doubled, so 3 becomes 6.
				if (_final_accumOdds == 0) {
					_final_accumOdds = 1;
				}
				else {
					_final_accumOdds = _final_accumOdds * 2;
				}

				_lastTimesMoney = _accumMoney;
				// Money is stored without the final multiplier. With ShowDataB[0] at 600 and a
				// final multiplier of 6, _accumMoney is 100, and LastTimeFreeSpinEnd multiplies it
				// back to 600.
				_accumMoney = (double)slots_result_data.ShowDataB[0] / (double)_final_accumOdds;

				if (_FreeSpinTimes == 5) {
					_odds.SetActive (false);
				}

			} else {
				// A base spin resets every free-spin total and hides the odds sprite, so a new
				// free-spin series starts from zero.
				_leftDragon.GetComponent<Animator>().Play("LeftDragon_B");
				_accumMoney = 0;
				_accumOdds = 0;
				_FreeSpinTimes = 0;
				_final_accumOdds = 0;
				_lastTimesMoney = 0;

				_odds.SetActive (false);
			}
			// Cleared before the plate loop below counts bonus symbols again.
			bonuscount = 0;
		}
		// Combo spins raise the free-spin hint with true; other spins hide the prize manager's
		// extra show instead.
		if (!combo_spin) {
			getCsSlotPrizeManager ().hideOtherShow ();
		} else {
			ArrayList tempArgs = new ArrayList ();
			tempArgs.Add (_seat_id);			// seatID
			tempArgs.Add (true);
			GameStateSubject.Instance.SubjectNotify ((int)GameStateSubject.TYPE.FREE_SPIN_SHOW_HINT,tempArgs);
		}
		// The previous result is dropped before initSlotState and hideAllLine, and it is stored
		// again only after the plate loop.
		_slots_result_data = null;
		_is_free_spin = free_spin;
		initSlotState ();
		hideAllLine ();
		// The callback depends on the spin kind and on whether special_event is 1; afterStop calls
		// it once and then clears it.
		if (!_is_free_spin) {
			_spinEndCallback = onSpinComplete;
			if(slots_result_data.special_event == 1){
				_spinEndCallback = onJackpotSpinComplete;
			}
		}else{
			_spinEndCallback = onFreeSpinComplete;
			if(slots_result_data.special_event == 1){
				_spinEndCallback = onJackpotFreeSpinComplete;
			}
		}
		getCsSlotPrizeManager().registerPrizeLayer(slots_result_data,seatID);


		if (_isChangeShowSlot && slots_result_data.vipAnim > 0 && isPlayer ()) {
			_vipShow.registerVipShow (slots_result_data);
		}

		// Reset here because the loop below only ever sets it to true.
		_enterRespin = false;
	 

		string t="";
		// Reel j's rows 0 to 3 are plates 4*j+i. Each row shifts k left before adding its wild
		// bit, so a reel with only rows 0 and 1 wild gives 1, then 3, then 6, then 12.
		for (int j = 0; j < 5; j++) {
			int k = 0;
			for (int i = 0; i < 4; i++) {
				k <<= 1;
				cs_slot_plate script  = _slot_plate[4*j+ i].GetComponent<cs_slot_plate>();
				// _final_plate is the 0-based symbol index the plate stops on.
				script._final_plate = slots_result_data.source_symbol_types[4*j+ i]-1; 

				if ( (slots_result_data.source_symbol_types[4*j+ i]-1) == 2) { //bonus
					bonuscount += 1;
				} else if ((slots_result_data.source_symbol_types[4*j+ i]-1) == 0) {//wild
					k = k + 1;
				}
			}
			// All four rows wild gives 15, which turns on the respin branch.
			if (k == 15) {
				_enterRespin = true;
			}

			_wildbit1[j] = k;
			t = t + k.ToString () + " ";
		}

		_slots_result_data = slots_result_data;

		StartCoroutine ("spinPlatePlane");
		if (_isChangeShowSlot) {
			StartCoroutine (playVipSubAnimation (isPlayer ()));
		}
	}

	/// <summary>
	/// Launches the reels one after another, 0.15 seconds apart. For each reel it derives
	/// wildcount1 from the new mask and wildcount2 from the previous one, then walks the reel's
	/// plates from j = _height - 1 down to 0, passing true as Spin's second argument to the plates
	/// these counts select.
	/// </summary>
	protected override IEnumerator spinPlatePlane() {
		for (int i = 0; i < _width; i++) {

			int wildcount1=0;
			bool finalwild=false;
			// A plate gets true when j plus wildcount1 is below zero; mask 1 gives -3, so j = 0, 1
			// and 2 qualify. Masks 8, 9, 11, 12, 13 and 14 also set finalwild. Unlisted masks,
			// including 0 and 15, give 0, which selects no plate.
			switch(_wildbit1[i]) {
			case 8:
			case 12:
			case 14:
				finalwild = true;
				wildcount1 = 0;
				break;
			case 9:
			case 13:
				finalwild = true;
				wildcount1 = -1;
				break;
			case 11:
				finalwild = true;
				wildcount1 = -2;
				break;
			case 7:
				wildcount1 = -1;
				break;
			case 3:
				wildcount1 = -2;
				break;
			case 1:
				wildcount1 = -3;
				break;
			default:
				wildcount1 = 0;
				break;
			}

			int wildcount2=0;
			// Counts plates from the j = _height - 1 end that get true before the wildcount1 rule
			// is checked. Previous masks 8, 9 and 11 give two, 12 and 13 give one, and every other
			// mask gives none.
			switch(_wildbit2[i]) {
			case 8:
			case 9:
			case 11:
				wildcount2 = 2;
				break;
			case 12:
			case 13:
				wildcount2 = 1;
				break;
			case 14:
				wildcount2 = 0;
				break;
			default:
				wildcount2 = -1;
				break;
			}
				
			for (int j = _height- 1; j>= 0; j--) {
				cs_slot_plate_wyverneyes script = _slot_plate[_plate_id[i * _height + j]].GetComponent<cs_slot_plate_wyverneyes>();

				// Only the j = 0 plate carries the finalwild flag.
				if (j == 0) {
					script.iswild = finalwild;
				}
				if (wildcount2 > 0) {
					script.Spin (true,true);
					wildcount2 -= 1;
				} else if (wildcount1 + j < 0) {
					script.Spin (true,true);
				} else {
					script.Spin (true,false);
				}
			}
			// The previous mask is updated only after the wait, so this reel's next spin compares
			// against this spin's mask.
			yield return new WaitForSeconds (0.15f);
			_wildbit2[i] = _wildbit1[i]; 
		}
	}
	#endregion =============================================

	#region ====================SlotStop=====================
	/// <summary>
	/// Called once per stopping plate. The count must reach _width * _height, every plate including
	/// the extra ones, before the stop handling runs. _vipMode 0, or a spin with no vip animation,
	/// goes straight to afterStop; modes 1 and 2 run their vip coroutines instead.
	/// </summary>
	public override void SlotStop(int plateIndex = -1) {
		
		_stop_conut++;

		playSound_reelStop();
		#region ====================全轉輪停止=====================
		if (_stop_conut == _width * _height) {
			
			GameStateSubject.Instance.SubjectNotify ((int)GameStateSubject.TYPE.PLAY_SPIN_REEL_STOP_SOUND,null);
			if (_isChangeShowSlot && _slots_result_data.vipAnim > 0) {
				if (_vipMode == 0) {
					afterStop ();
				} else if (_vipMode == 1) {
					StartCoroutine (playVipAction_mode1(isPlayer()));
				} else if (_vipMode == 2) {
					StartCoroutine (playVipAction_mode2(isPlayer()));
				}
			} else {
				afterStop ();
			}
		}
		#endregion ----------------------------------------------
	}
		
	/// <summary>
	/// Runs once all plates have stopped. It fires the spin-end callback, clears the free-spin hint
	/// and chooses the next step: the name of the chosen coroutine goes into _animation_name and
	/// _run_prize_animation is set. When nothing is won, the local player either sends action 9 or,
	/// on the last free spin, starts LastTimeFreeSpinEnd. _stop_conut is reset at the end for the
	/// next spin.
	/// </summary>
	protected override void afterStop(){
		//---inform callback bridge---
		if (_spinEndCallback != null) {		
			_spinEndCallback (_slots_result_data);
			// Cleared so that the callback fires only once per spin.
			_spinEndCallback = null;	// just ensure			
		}
		//---inform callback bridge---
		ArrayList args2 = new ArrayList ();
		args2.Add (_seat_id);			// seatID
		args2.Add (false);				// isCallFreeSpin		
		GameStateSubject.Instance.SubjectNotify ((int)GameStateSubject.TYPE.FREE_SPIN_SHOW_HINT, args2);

		// Only base spins report their win value for the other players' big-win decision.
		if (!_is_free_spin) {
			// inform other plater decide if it is big-win
			ArrayList argsWinValue = new ArrayList();	
			argsWinValue.Add(_seat_id);						// 傳入座位
			argsWinValue.Add(_slots_result_data.win_line_value);		// 傳入中獎值
			GameStateSubject.Instance.SubjectNotify ((int)GameStateSubject.TYPE.BIG_WIN_COIN_CTRL_DECIDE_BY_OTHER_PLAYER,argsWinValue);
			// inform other plater decide if it is big-win
		}


		// A fully wild reel takes priority. The jackpot, special event 2 and big win checks run
		// here even without a win flag, and the fallback is the line animation, which sends action
		// 9 itself.
		if (_enterRespin == true) {
			if (isPlayer ()) {
				cs_main.getInstance.getCsAudioM.closeBGMusicVol (false);
			}
			if (_slots_result_data.special_event == 1) {
				_animation_name = "playFullPrizeAnimation";
				changeState (3);
				playSound_winJackpot ();
				if (isPlayer ()) {
					playSlotAnimation (1300);
				}
			} else if (_slots_result_data.special_event == 2) {
				_animation_name = "playFullPrizeAnimation";
				changeState (5);
				playSound_winLine ();
				if (isPlayer ()) {
					playSlotAnimation (1200);
				}
			} else if (isBigWin ()) {
				_animation_name = "playFullPrizeAnimation";
				changeState (2);
				playSound_winLine ();
				if (isPlayer ()) {
					playSlotAnimation (1100);
				}
			} else {
				_animation_name = "playLinePrizeAnimationThenSend";
				playSound_winLine ();
			}
			_run_prize_animation = true;
		} else if (getCsSlotPrizeManager ().isPrizeLayer () == true
		           || _slots_result_data.win_line_value > 0) {

			// Only a line, bonus, scatter or AmounPayCount win starts an animation. The checks run
			// in this order: scatter, then any free spin, then the special events, big win and
			// auto spin, and finally the manual case.
			if (_slots_result_data.win_line_number > 0
			    || _slots_result_data.bonus
			    || _slots_result_data.scatter
			    || _slots_result_data.AmounPayCount > 0) {//中獎...
				if (isPlayer ()) {
					cs_main.getInstance.getCsAudioM.closeBGMusicVol (false);
				}
				if (_slots_result_data.scatter) {
					_animation_name = "playFreeSpinAnimationThenSend";
					playSound_winScatter();
					if (isPlayer ()) {
						playSlotAnimation (800);
					}
				} else if(_is_free_spin){
					_animation_name = "playLinePrizeAnimationThenSend";
					playSound_winLine ();
				}else if (_slots_result_data.special_event == 1) {
					_animation_name = "playFullPrizeAnimation";
					changeState (3);
					playSound_winJackpot ();
					if (isPlayer ()) {
						playSlotAnimation (1300);
					}
				} else if (_slots_result_data.special_event == 2) {
					_animation_name = "playFullPrizeAnimation";
					changeState (5);
					playSound_winLine ();
					if (isPlayer ()) {
						playSlotAnimation (1200);
					}
				} else if (isBigWin ()) {
					_animation_name = "playFullPrizeAnimation";
					changeState (2);
					playSound_winLine ();
					if (isPlayer ()) {
						playSlotAnimation (1100);
					}
				} else if (isPlayer () && cs_main.getInstance.getCsGc.AutoSpinSwitch) {
					_animation_name = "playLinePrizeAnimationThenSend";
					playSound_winLine ();
				} else {
					// Manual base-spin win: action 9 is sent here, before the full prize
					// animation, because playFullPrizeAnimation never sends it.
					_animation_name = "playFullPrizeAnimation";
					if (isPlayer ()) {
						cs_net_sender_slots.getInstance.sendAction (9, 0, 0);
						playSound_winLine ();
						playSlotAnimation (600);
					}
				}
				_run_prize_animation = true;
			}

		} else if (isPlayer ()) {
			SetOdds ();
			// _FreeSpinTimes of 1 marks the last free spin, which shows the final multiplier
			// before acknowledging.
			if (_is_free_spin == true && _FreeSpinTimes == 1) {
				StartCoroutine (LastTimeFreeSpinEnd ());
			} else {
				cs_net_sender_slots.getInstance.sendAction (9, 0, 0);
			}
		}
		_stop_conut = 0;
	}
	#endregion ----------------------------------------------
	#region =========== playFullPrizeAnimation================
	/// <summary>
	/// Marks the fully wild reels, shows the odds or the accumulated score, and flashes all win
	/// lines twice. It then shows each line's prize in turn; each line takes about 2.9 seconds,
	/// three flashes of 0.3 plus 0.5 seconds followed by a 0.5 second pause.
	/// </summary>
	protected override IEnumerator playFullPrizeAnimation(){
		if (getCsSlotPrizeManager ().isReelPrizeSystemAndisReelPrize ()) {
			StartCoroutine (hideReelEffect (cs_main.getInstance.getCsGc.getMachineConfig.delayPlayPayoutTime));
		}

		if (_enterRespin == true) {
			// For each reel whose mask is 15, showOtherShow receives the reel index minus one.
			for (int i = 0; i < 5; i++) {
				if (_wildbit1 [i] == 15) {
					getCsSlotPrizeManager ().showOtherShow (i - 1, 0, isPlayer ());
				}
			}
		}
			
		// In free spins the score display counts from the previous accumulated money to the
		// current one.
		if (_is_free_spin == true) {
			if (isPlayer ()) {
				SetOdds ();
				cs_slot_main.getInstance.getNguiSlotMenu.showAccumScore (true, _lastTimesMoney, _accumMoney);
			}
		} else if (bonuscount > 0) {

			if (isPlayer ()) {

				_odds.SetActive (true);
				_odds.GetComponent<Animator> ().Play ("oddsScale");
				cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("bonus_{0}", 1), false);
                _odds.GetComponent<IconSprite>().SetFrame(bonuscount - 1);

                // The multiplier is twice the bonus count, and the base value divides it back out.
                // With two bonus symbols and win_line_value 400, the multiplier is 4 and the base
                // is 100.
                int multiplier = 2*bonuscount;
                double _winBaseValue = _slots_result_data.win_line_value / multiplier;
                cs_slot_main.getInstance.getNguiSlotMenu.showTotalScoreMulti(true, _winBaseValue, _slots_result_data.win_line_value, multiplier);


                yield return new WaitForSeconds (1.5f);
			}
		}

		// Cleared so that a later SetOdds call within the same spin shows no bonus odds.
		bonuscount = 0;

		//顯示獎項圖層
		int[] win_line = new int[_slots_result_data.win_line_number];
		for(int i=0;i<win_line.Length;i++){
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}

		yield return new WaitForSeconds (0.1f);

		if (getCsSlotPrizeManager ().isReelPrizeSystemAndisReelPrize ()) {
			getCsSlotPrizeManager ().showAllReelPrize ();
		}

		for(int p=0;p<2;p++){//閃爍2次
			for(int i=0; i<win_line.Length; i++){
				showPrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds (0.25f);

			for(int i=0; i<win_line.Length; i++){
				hidePrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds (0.2f);
		}

		if (getCsSlotPrizeManager ().isReelPrizeSystemAndisReelPrize ()) {
			getCsSlotPrizeManager ().hideAllReelPrize ();
		}
		yield return new WaitForSeconds (0.2f);


		for(int i=0; i<win_line.Length; i++){
			SlotsWinLineData line_data  = _slots_result_data.win_line_datas[i];


			//先顯示
			int c = line_data.win_symbol_number;

			for (int k = 0; k < c; k++) {
				// Winning plates are deactivated while the prize layer shows, and they are
				// restored after hidePrize below.
				_slot_plate[line_data.win_locIDs[k]].SetActive(false);
				if (_isChangeShowSlot &&  _vipMode == 2 && isPlayer () && _slots_result_data.vipAnim != 0) {
					_vipShow.onPlateShowByIndex (line_data.win_locIDs [k]);
				}
			}

			// Only the local player passes vipAnim; other seats always pass 0.
			if (isPlayer ()) {
				
					getCsSlotPrizeManager ().showPrize (i,_slots_result_data.vipAnim);
			} else {
				getCsSlotPrizeManager ().showPrize (i,0);
			}

			for(int j=0;j<3;j++){
				showPrizelLine(win_line[i]);
				yield return new WaitForSeconds (0.3f);
				hidePrizelLine(win_line[i]);
				yield return new WaitForSeconds (0.5f);
			}

			getCsSlotPrizeManager ().hidePrize (i);
			for (int k = 0; k < c; k++) {
				
				_slot_plate [line_data.win_locIDs [k]].SetActive (true);
			}

			yield return new WaitForSeconds (0.5f);

		}



		_run_prize_animation = true;
	}

	/// <summary>
	/// Opens like playFullPrizeAnimation but uses a fixed 0.5 second reel-effect delay and shows no
	/// per-line prizes. After the two flashes, the local player either starts LastTimeFreeSpinEnd
	/// on the last free spin or sends action 9.
	/// </summary>
	protected override IEnumerator playLinePrizeAnimationThenSend(){
		if (_enterRespin == true) {
			for (int i = 0; i < 5; i++) {
				if (_wildbit1 [i] == 15) {
					getCsSlotPrizeManager ().showOtherShow (i - 1, 0, isPlayer ());
				}
			}
		}
		// Collects the win line ids once, so both flash loops use the same list.
		int[] win_line = new int[_slots_result_data.win_line_number];
		for(int i=0;i<win_line.Length;i++){
			win_line[i] = _slots_result_data.win_line_datas[i].win_line_id;
		}



		if (getCsSlotPrizeManager ().isReelPrizeSystemAndisReelPrize ()) {
			StartCoroutine (hideReelEffect (0.5f));
		}

		if (_is_free_spin == true) {
			if (isPlayer ()) {
				SetOdds ();
				cs_slot_main.getInstance.getNguiSlotMenu.showAccumScore (true, _lastTimesMoney, _accumMoney);
			}
		} else if (bonuscount > 0) {

			if (isPlayer ()) {

				_odds.SetActive (true);
				_odds.GetComponent<Animator> ().Play ("oddsScale");
				cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("bonus_{0}", 1), false);
				_odds.GetComponent<IconSprite>().SetFrame(bonuscount - 1);

                int multiplier = 2 * bonuscount;
                double _winBaseValue = _slots_result_data.win_line_value / multiplier;
                cs_slot_main.getInstance.getNguiSlotMenu.showTotalScoreMulti(true, _winBaseValue, _slots_result_data.win_line_value, multiplier);

                yield return new WaitForSeconds (1.5f);
			}
		}

		bonuscount = 0;

		yield return new WaitForSeconds (0.1f);
	
		if (getCsSlotPrizeManager ().isReelPrizeSystemAndisReelPrize ()) {
			getCsSlotPrizeManager ().showAllReelPrize ();
		}

		for(int p=0;p<2;p++){//閃爍2次
			for(int i=0; i<win_line.Length; i++){
				showPrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds (0.25f);

			for(int i=0; i<win_line.Length; i++){
				hidePrizelLine(win_line[i]);
			}
			yield return new WaitForSeconds (0.2f);
		}


		if (getCsSlotPrizeManager ().isReelPrizeSystemAndisReelPrize ()) {
			getCsSlotPrizeManager ().hideAllReelPrize ();
		}



		if (GameConfig.DEBUG) {
			Debug.Log ("playLinePrizeAnimationThenSend 結束準備進入下一個狀態");
		}

		if (isPlayer ()) {
			
			if (_is_free_spin == true && _FreeSpinTimes == 1) {
				StartCoroutine (LastTimeFreeSpinEnd ());
			} else {
				cs_net_sender_slots.getInstance.sendAction (9, 0, 0);
			}
		}

	}
	#endregion --------------------------------------
	/// <summary>
	/// In free spins the frame is _accumOdds - 1, so accumulated odds of 3 show frame 2, and a
	/// nonzero bonuscount replays oddsScale from time 0. In base spins the frame comes from
	/// bonuscount instead. Nothing changes when the relevant count is 0.
	/// </summary>
	private void SetOdds(){
		
		if (_is_free_spin == true) {
			if (_accumOdds > 0) {
				_odds.SetActive (true);
				_odds.GetComponent<IconSprite>().SetFrame(_accumOdds - 1);
				_odds.GetComponent<Animator> ().Play ("oddsScale");
			}
			if (bonuscount>0){
				_odds.GetComponent<Animator> ().Play ("oddsScale",-1,0);
			}
		} else {

			if (bonuscount > 0) {
				_odds.SetActive (true);
				_odds.GetComponent<IconSprite>().SetFrame(bonuscount - 1);
				_odds.GetComponent<Animator> ().Play ("oddsScale",-1,0);
			}
		}
	}
	/// <summary>
	/// Closes a free-spin series. After the odds sprite's exit animation it shows the accumulated
	/// odds, then the score rising from _accumMoney to _accumMoney * _final_accumOdds (100 to 600
	/// with a multiplier of 6), and reports that total for big-win decisions. One second later it
	/// picks state 5, a big win or action 9, and it hides both panels one second after that.
	/// </summary>
	public IEnumerator LastTimeFreeSpinEnd(){
		_odds.GetComponent<Animator> ().Play ("oddsScale2");
		yield return new WaitForSeconds (0.7f);
		_odds.SetActive (false);
		if (isPlayer ()) {
			cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("bonus_{0}", 1), false);
		}
		cs_slot_main.getInstance.getNguiSlotMenu.showAccumOdds (true, _accumOdds);
		yield return new WaitForSeconds (0.7f);
		cs_slot_main.getInstance.getNguiSlotMenu.showAccumScore (true, _accumMoney, _accumMoney*_final_accumOdds);
		ArrayList tempArgs = new ArrayList ();
		tempArgs.Add (_seat_id);			// seatID
		tempArgs.Add (_accumMoney*_final_accumOdds);			// 傳入中獎值
		GameStateSubject.Instance.SubjectNotify ((int)GameStateSubject.TYPE.BIG_WIN_COIN_CTRL_DECIDE_BY_OTHER_PLAYER,tempArgs);
		yield return new WaitForSeconds (1);
		// special_event 2 is checked first; isBigWin in free spins uses the same multiplied total.
		if (_slots_result_data.special_event == 2) {
			changeState(5);
			playSlotAnimation(1200);
		}else if (isBigWin ()) {
			changeState(2);
			playSlotAnimation(1100);
		}else{
			cs_net_sender_slots.getInstance.sendAction (9, 0, 0);
		}

		yield return new WaitForSeconds (1);

		cs_slot_main.getInstance.getNguiSlotMenu.showAccumOdds(false, 0);
		cs_slot_main.getInstance.getNguiSlotMenu.showAccumScore(false, 0, 0);

	}
	public override void setSpecialShow(){
		_leftDragon.GetComponent<Animator>().Play("LeftDragon_B");
	}

	/// <summary>
	/// Compares the win-to-total-bet ratio against copper_big_win_mul. A bet of 10 with 25 lines
	/// and multiplier 1 gives a total bet of 250, so a win of 2500 is a ratio of 10. In free spins
	/// the win is the multiplied accumulated money.
	/// </summary>
	public override bool isBigWin(){
        double total_bet = (long)_slots_result_data.play_bet * (_slots_result_data.play_line) * _slots_result_data.play_mul;
        double prize = _slots_result_data.win_line_value / total_bet;
		if (_is_free_spin ) {
			prize = _accumMoney * _final_accumOdds / total_bet;
		}
        if (prize >= cs_main.getInstance.getCsGc.getMachineConfig.copper_big_win_mul)
        {
			return true;
		}
		return false;
	}

	/// <summary>
	/// A ratio at or above the slot's silver multiplier picks coin type 1; anything below keeps
	/// type 0 whether or not it reaches copper. wait_time stays 5 in every case, so both waits
	/// below last 5.5 seconds.
	/// </summary>
	protected override IEnumerator playBigWinCoin(bool isPlayer,float delay=0){
		double total_bet = (long)_slots_result_data.play_bet * (_slots_result_data.play_line) * _slots_result_data.play_mul;
		cs_slots_data_xml _data = cs_xml_data.getInstance.getSlotData (_slot_id);
		int  coin_type = 0;
		float wait_time = 5;
		double money = _slots_result_data.win_line_value;
		if (_is_free_spin ) {
			money = _accumMoney * _final_accumOdds;
		}
		if (money / total_bet >= _data.getSilverBigWinMul) {
			coin_type = 1;
			wait_time = 5;
		} else if (money / total_bet >= _data.getCopperBigWinMul) {
			coin_type = 0;
		}

		ArrayList args = new ArrayList ();
		cs_ngui_message_big_win _cs_ngui_message_big_win = null;
		if (isPlayer) {

			if(GameConfig.DEBUG){Debug.LogWarning(money);}
			args.Add (money);
			if(GameConfig.DEBUG){Debug.LogWarning(total_bet);}
			args.Add (total_bet);
			if(GameConfig.DEBUG){Debug.LogWarning(_slot_id);}
			args.Add (_slot_id);

			// The local player queues message 61 with the money, total bet and slot id, then polls
			// every 0.3 seconds until type 61 is current so the big win object can be fetched.
			// Other seats show coins through the prize manager instead.
			cs_main.getInstance.getCsMM.addMessage (61, (ArrayList)args, MsgUniqueType.NORMAL, null);
			GMethod.askRateUs ();
			while (cs_main.getInstance.getCsMM.GetMsgType () != 61) {
				yield return new WaitForSeconds (0.3f);
			}
			_cs_ngui_message_big_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_big_win;

			playSound_winBigWin(coin_type);
		} else {
			getCsSlotPrizeManager ().showCoin (coin_type, wait_time*1.1f);
		}

		//---to coin ctrl---
		ArrayList argsToCoinCtrl = new ArrayList ();
		argsToCoinCtrl.Add (_seat_id);
		GameStateSubject.Instance.SubjectNotify ((int)GameStateSubject.TYPE.BIG_WIN_COIN_CTRL_SHOW_COIN, argsToCoinCtrl);
		//---to coin ctrl---
		yield return new WaitForSeconds (wait_time*1.1f);

		// After the wait, the local player's coin display is hidden and its sound stopped; 3 more
		// seconds follow for every seat.
		if (isPlayer) {
			if (GameConfig.DEBUG) {
				Debug.Log ("GetMsgType (2) : " + cs_main.getInstance.getCsMM.GetMsgType ().ToString () + " <------------------------");
				Debug.Log ("_cs_ngui_message_big_win (2) : " + _cs_ngui_message_big_win + " <------------------------");
			}
			if (_cs_ngui_message_big_win != null) {
				if (GameConfig.DEBUG) {
					Debug.Log ("停止 big win : (hideCoin now !!)");
				}
				_cs_ngui_message_big_win.hideCoin ();
			} else {
				Debug.LogError ("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType ());
			}

			stopSound_winBigWin(coin_type);
		}

		yield return new WaitForSeconds (3);
	}
	/// <summary>
	/// Follows the same flow as playBigWinCoin, but with coin type 3, message 65 carrying only the
	/// money, the jackpot coin notification and an 11 second wait, followed by 3 more seconds.
	/// </summary>
	protected override IEnumerator playMegaWinCoin(bool isPlayer,float delay=0){

		int coin_type = 3;
		float wait_time = 10;

		ArrayList args = new ArrayList ();
		cs_ngui_message_mega_win mega_win = null;
		double money = _slots_result_data.win_line_value;
		if (_is_free_spin) {
			money = _accumMoney * _final_accumOdds;
		}
		if (isPlayer) {
			if (GameConfig.DEBUG) {
				Debug.Log ("playMegaWinCoin : " + money + " [win_line_value]");
			}
			args.Add (money);
			cs_main.getInstance.getCsMM.addMessage (65, (ArrayList)args, MsgUniqueType.NORMAL, null);
			GMethod.askRateUs ();
			while (cs_main.getInstance.getCsMM.GetMsgType () != 65) {
				yield return new WaitForSeconds (0.3f);
			}
			mega_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_mega_win;
			playSound_winMegaWin();
		} else {
			getCsSlotPrizeManager ().showCoin (coin_type, wait_time*1.1f);
		}

		//---to coin ctrl---
		ArrayList argsToCoinCtrl = new ArrayList ();
		argsToCoinCtrl.Add (_seat_id);
		GameStateSubject.Instance.SubjectNotify ((int)GameStateSubject.TYPE.JACK_POT_COIN_CTRL_SHOW_COIN, argsToCoinCtrl);
		//---to coin ctrl---
		yield return new WaitForSeconds (wait_time*1.1f);

		if (isPlayer) {
			if (mega_win != null) {
				if (GameConfig.DEBUG) {
					Debug.Log ("停止 Jackpot : (hideCoin now !!)");
				}
				mega_win.hideCoin ();
			} else {
				Debug.LogError ("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType ());
			}
			stopSound_winMegaWin();
		}

		yield return new WaitForSeconds (3);
	}

	/// <summary>
	/// The scatter sound plays only for the local player's seat.
	/// </summary>
	public override void playSound_winScatter() {
		if (isPlayer ()) {
			cs_main.getInstance.getCsAudioM.playEffectSound (string.Format ("freespin_bonus_{0}", 1), false);
		}
	}
}
