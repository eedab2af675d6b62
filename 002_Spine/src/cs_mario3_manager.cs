/*
 * Drives a 24-plate light-chase board for one seat, where a lit marker runs around the ring and
 * stops on the plate chosen by a result. runMario resets state, turns the result's show type into
 * a list of stop plates, run rounds and run times, and then chains HOTween tweens on now_plate.
 * Each step runs a tween, then a shine, then OnShineComplete, which advances _nTweenStep. When the
 * steps run out, the code reports winnings, notifies listeners or sends a spin-end message.
 * Separate chains handle the train show type, the jackpot show type and a two-plate gamble
 * animation. All of these chains share twStart, _twStart2 and the prize manager's light buffers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class cs_mario3_manager : cs_mario_manager_base {
	
	/// <summary>
	/// Stays true until the first jackpot tween ends. While it is true, the now_plate setter uses
	/// the normal moving-light logic even for the jackpot show type.
	/// </summary>
	private bool _bRunFirstTween = true;
	/// <summary>
	/// Index of the run sound that plays next. It cycles from 1 to 8 as the marker moves one plate.
	/// </summary>
	private int _soundStartIndex = 1;
	/// <summary>
	/// Lets the once-more sound play only once per result, although StartShine runs once per step.
	/// </summary>
	private bool _bFirstOnceMore = true;

	private Sequence startPlaySoundSeq;

	/// <summary>
	/// Debug labels indexed directly by ShowType, so a ShowType above 10 would overrun this array
	/// in the debug log lines.
	/// </summary>
	private string[] _showTypeName = { "NONE", "Normal", "機會", "命運", "射燈前", "射燈中", "射燈結束", "火車前" , "火車" ,"jp 前","jp"};


	private Tweener _twStart2;
	/// <summary>
	/// Last value set through PlateMidValue; every multiple of 3 flips _bMidBright.
	/// </summary>
	private int _nMidValue = 0;
	private bool _bMidBright = false;
	
	private bool _bStartJPShine = false;
	private bool _bGambleSmall = false;
	/// <summary>
	/// Current value of the PlateGamble tween. Its parity picks which of buffers 102 and 103 is
	/// lit.
	/// </summary>
	private int _nPlateGambleVale = 0;
	private int _nPlateGambleShine = 0;
	private long _lGambleWinMoney = 0;
	
	/// <summary>
	/// Set by StartTween during free light so that the next plate move plays the shoot sound once.
	/// </summary>
	private bool bFreeLightSound = false;

	protected override int GetCheckStateFrameDelay (int nState)
	{
		// In free-light end, spin and gamble states recheck after 20 frames instead of 100;
		// again-once rechecks after 15.
		switch(nState)
		{
			case (int)cs_mario_Number.eNGUIButtonState.eSpin:        
			case (int)cs_mario_Number.eNGUIButtonState.eGamble0:
				if(_showType == (int)cs_mario_Number.eFlipCardShowType.kFreeLightEnd)return 20;
				else return 100;
				
			case (int)cs_mario_Number.eNGUIButtonState.eAgainOnce:
				return 15;

			default: 
				return 100;
		}
	}

	protected override void DoExtraUpdate() {

	}

	
	public override cs_mario_char_ctrl getCsMarioCharCtrl()
	{
		return null;
	}
	
	public override void initMarioState()
	{
		base.initMarioState();
		// Kills leftover tweens and sequences before new stop arrays are built, so an old
		// OnComplete cannot advance the new run.
		ClearTwStart();
		
		startTrain = false;
		_bStartJPShine = false;
		_bRunFirstTween = true;
		_soundStartIndex = 1;
		_bFirstOnceMore = true;
		setPrizeBufferVisiable(103,false);
		setPrizeBufferVisiable(102,false);
		setPrizeBufferVisiable(101,false);
	}
	
	/// <summary>
	/// Resets the run flags for a new result. Only the two once-more show types request an extra
	/// stop before the final plate: kOnceMore asks for the right one and kAgainOnceFirst for the
	/// left one.
	/// </summary>
	protected override void SetResult()
	{
		_body_length = 1;
		_bIsStopExtraL = false;
		_bIsStopExtraR = false;
		_bRun1st = true;
		
		if( _mario_result_data.ShowType == (int)cs_mario_Number.eFlipCardShowType.kOnceMore ) {
			_bIsStopExtraR = true;
		}
		
		if( _mario_result_data.ShowType == (int)cs_mario_Number.eFlipCardShowType.kAgainOnceFirst ) {
			_bIsStopExtraL = true;
		}
		
	}
	
	public override void runMario(cs_mario_result_data mario_result_data, long getMoney = -1) 
	{
		// For other seats, a result that arrives mid-animation is dropped. The player's own seat
		// always restarts.
		if( !isPlayer() && isTweening ) { return; }
		
		_getMoney = getMoney;
		// Cleared before initMarioState so that the reset runs without the previous result
		// attached.
		_mario_result_data = null;
		
		initMarioState();
		
		_mario_result_data = mario_result_data;
		
		_showType = _mario_result_data.ShowType;

		// _lastGetMoney carries over only between free-light results, where EndTween reports the
		// gain from each round.
		if( !IsInFreeLight() ) {
			_lastGetMoney = 0;
		}

		SetResult();
		
		setMarioRun();
	}
	
	
	private void setMarioRun() 
	{
		 if(GameConfig.DEBUG) Debug.Log("setMarioRun");

        switch (_showType)
        {
            case (int)cs_mario_Number.eFlipCardShowType.kNoShow:
            case (int)cs_mario_Number.eFlipCardShowType.kBasicShow:
            case (int)cs_mario_Number.eFlipCardShowType.kFreeLightStart:
                CtrlNormalRun();
                break;

            case (int)cs_mario_Number.eFlipCardShowType.kOnceMore:
            case (int)cs_mario_Number.eFlipCardShowType.kAgainOnceFirst:
                CtrlOnceMoreRun();
                break;
            
			case (int)cs_mario_Number.eFlipCardShowType.kTrain:
                CtrlTrainRun();
                break;
				
			case (int)cs_mario_Number.eFlipCardShowType.kJackPotPerformEnd:
                CtrlTrainPerformEndRun();
                break;
				
			case (int)cs_mario_Number.eFlipCardShowType.KJackPotPerform:
                CtrlJPRun();
                break;
				
			case (int)cs_mario_Number.eFlipCardShowType.kFreeLightRun:
			case (int)cs_mario_Number.eFlipCardShowType.kFreeLightEnd:
                CtrlFreeLightRun();
                break;
			
            default: break;
        }
	}
	
	/// <summary>
	/// Sizes the three per-step arrays to the number of extra stops: 0, 1 or 2. Only the stop
	/// plates are written here. For example, kAgainOnceFirst gives one entry, AGAIN_ONCE_SMALL, and
	/// the round and run-time arrays stay zero-filled.
	/// </summary>
	protected override void DecisionPrepareStopIndex()
	{
		int nPSzie = 0;
		
		if( _bIsStopExtraL ) {
			nPSzie++;
		}
		
		if( _bIsStopExtraR ) {
			nPSzie++;
		}
		
		_nPrepareStopIndex = new int[nPSzie];
		_nSetRunRound = new int[nPSzie];
		_nLeftRunTimes = new int[nPSzie];
		
		int nIndex = 0;
		
		if( _bIsStopExtraL ) {
			_nPrepareStopIndex[nIndex] = (int)cs_mario_Index.eIndex.AGAIN_ONCE_SMALL;
			nIndex++;
		}
		
		if( _bIsStopExtraR ) {
			_nPrepareStopIndex[nIndex] = (int)cs_mario_Index.eIndex.ONCE_MORE_SMALL;
			nIndex++;
		}
	}

    private void CtrlNormalRun()
    {
		_nFinalGetIcon = _mario_result_data.StopIndex;
		if(GameConfig.DEBUG) Debug.Log("CtrlNormalRun to index: " + _nFinalGetIcon + " show type is: " + _showTypeName[_mario_result_data.ShowType]);
		
		DecisionPrepareStopIndex();

		SetFunOrderPrepare();
		
		// The final plate is appended after any extra stops. StartTween reads _nPrepareStopIndex
		// one step at a time, so the array order is the order of stops.
		IntArrayAdd(ref _nPrepareStopIndex, _nFinalGetIcon);
		
		SetRound(3);
		RunToIndex(_nFinalGetIcon);
		
		SetShining (12, 3);
		
		_nTweenStep = 0;
		StartTween();
    }
    
	private void CtrlOnceMoreRun()
    {
		_nFinalGetIcon = _mario_result_data.StopIndex;
		if(GameConfig.DEBUG) Debug.Log("CtrlNormalRun to index: " + _nFinalGetIcon + " show type is: " + _showTypeName[_mario_result_data.ShowType]);
		
		DecisionPrepareStopIndex();

		// Unlike the normal path, this one calls the round-taking prepare variant with 3 rounds
		// for the once-more stops.
		SetFunOrderPrepareRound(3);
		
		IntArrayAdd(ref _nPrepareStopIndex, _nFinalGetIcon);
		
		SetRound(3);
		RunToIndex(_nFinalGetIcon);
		
		SetShining (12, 3);
		
		_nTweenStep = 0;
		StartTween();
    }
	
	private void CtrlFreeLightRun()
    {
		_nFinalGetIcon = _mario_result_data.StopIndex;
		
		if(GameConfig.DEBUG) Debug.Log("CtrlFreeLightRun to index: " + _nFinalGetIcon + " show type is: " + _showTypeName[_mario_result_data.ShowType]);
		DecisionPrepareStopIndex();
		
		SetFunOrderPrepare();
		
		IntArrayAdd(ref _nPrepareStopIndex, _nFinalGetIcon);
		
		// Free-light runs use 2 rounds instead of 3.
		_bRun1st = true;
		SetRound(2);
		RunToIndex(_nFinalGetIcon);
		
		SetShining (12, 3);
		
		_nTweenStep = 0;
		StartTween();
    }

	private void CtrlTrainPerformEndRun()
    {
		//跑到bonus前
		int nPrePareIndex = _mario_result_data.StopIndex;
		
		//重新決定一些數值
		DecisionPrepareStopIndex();
		DecisionPrepareStopIndexOrder();
		
		//準備要跑的動畫
		SetFunOrderPrepare();
		
		if( !_bHasPrepare ) {
			// Adds one more run-time entry of floor(6 × _flash_time_to_unity): 90 for the player
			// (15) and 84 for other seats (14).
			IntArrayAdd(ref _nLeftRunTimes, Mathf.FloorToInt(6f*_flash_time_to_unity));
		}
		
		SetRound(3);
		RunToIndex(nPrePareIndex);

		if( _bRun1st ) {
			_bRun1st = false;
		}
		
		SetShining (12, 3);
		
		IntArrayAdd(ref _nPrepareStopIndex, nPrePareIndex);
		
		_nTweenStep = 0;
		// Resets the counter that decides when the train in the now_plate setter starts to grow.
		_train_ready_time = 0;
		StartTween();
    }

	private void CtrlTrainRun()
    {
		_nFinalGetIcon = _mario_result_data.StopIndex;
		
		if(GameConfig.DEBUG) Debug.Log("CtrlNormalRun to index: " + _nFinalGetIcon + " show type is: " + _showTypeName[_mario_result_data.ShowType]);
		DecisionPrepareStopIndex();
		
		SetFunOrderPrepare();
		
		IntArrayAdd(ref _nPrepareStopIndex, _nFinalGetIcon);
		
		SetRound(3);
		RunToIndex(_nFinalGetIcon);
		
		SetShining (12, 3);
		
		_nTweenStep = 0;
		StartTrainTween();
    }
	
	protected override void CtrlJPRun()
	{
		_bIsStopJP1  = false;
		_bIsStopExtraR = false;
		_bIsStopExtraL = false;
		// The jackpot run targets plate 0 with no extra stops. StartJackpotTween then overrides
		// the timing to a fixed 3 seconds.
		_nFinalGetIcon = 0;
		
		DecisionPrepareStopIndex();

		SetFunOrderPrepare();
		
		IntArrayAdd(ref _nPrepareStopIndex, _nFinalGetIcon);
	    
		SetFunOrderFinal();
		
		_nTweenStep = 0;
		StartJackpotTween();
	}
	
    public override void initPlate(GameObject obj, GameObject slot = null) 
	{
		// Sets the ring to 24 plates. Every position is reduced modulo this value when it is
		// drawn.
		MAX_PLATE = 24;
        
		GameObject prize = (GameObject)GameObject.Instantiate(obj);
		prize.transform.parent = transform;
		prize.transform.localScale = Vector3.one;
		prize.transform.localPosition = Vector3.zero;

        // The integer overload of Random.Range excludes its maximum, so the start plate is 0 to
        // 22.
        _now_plate = Random.Range(0, 23);
        
        getCsMarioPrizeManager().InitPrizePos(prize, _now_plate, isPlayer());
		
		
		setPrizeBufferVisiable(103,false);
		setPrizeBufferVisiable(102,false);
		setPrizeBufferVisiable(101,false);
		if( isPlayer() ) {
			// Time scale that CtrlTrainPerformEndRun uses for its extra run length.
			_flash_time_to_unity = 15f;
		}
		else {
			_flash_time_to_unity = 14f;
		}
    }
	
	public override void initMarioChar() {}
	
	public override void runMario(int[] final_plate, int[] prize_line, int[][] prize_pos) {}
	
	/// <summary>
	/// Tween target for the running light. Values keep rising past 23, as stop + 24 × rounds, and
	/// are reduced modulo MAX_PLATE for display. The setter ignores a repeated value or a negative
	/// one.
	/// </summary>
	public override int now_plate {
		get {
			return _now_plate;
		}
		
		set {
			if (_now_plate == value)
				return;
			
			int nPre = _now_plate;
			
			if( value < 0 )
				return;
			else
				_now_plate = value;
			
			// Train growth: _train_ready_time counts each move, and once it exceeds 4 the body
			// grows by one per move. Starting from 0, the sixth move makes the length 2, and it
			// reaches the cap of 6 on the tenth move.
			if( startTrain && _body_length < 6 ) {
                if(_train_ready_time > 4)
                    _body_length++;
                
                _train_ready_time++;
			}
			
			// After the first jackpot tween, each plate passed is lit and never turned off here,
			// so the ring fills up.
			if( _showType == (int)cs_mario_Number.eFlipCardShowType.KJackPotPerform && !_bRunFirstTween) {
				int nPos = _now_plate % MAX_PLATE;
				setPrizeBufferVisiable(nPos, true);
			}
			else {
				// If the move is not exactly one plate forward, every unlocked light is redrawn.
				// Otherwise only the tail is turned off and the new head lit.
				if( value -1 != nPre ) {
					for( int i = 0; i < MAX_PLATE; i++ ) {
						if( !_light_lock[i] ) {
							setPrizeBufferVisiable(i, false);
						}
					}
					for( int i = 0; i < _body_length; i++ ) {
						int nPos = (_now_plate + i) % MAX_PLATE;
						setPrizeBufferVisiable(nPos, true);
					}
				}
				else {
					// Tail plate of a one-step move. For example, with _now_plate 24 and length 1,
					// nPos is 24 + 24 − 1 = 47, and 47 % 24 = 23, the plate just left. Adding
					// MAX_PLATE keeps the value non-negative before the modulo.
					int nPos = (_now_plate) + MAX_PLATE - _body_length;
					if( !_light_lock[nPos % MAX_PLATE] ) {
						setPrizeBufferVisiable(nPos % MAX_PLATE, false);
					}
					int light = (_now_plate) % MAX_PLATE;
					
					
					setPrizeBufferVisiable(light, true);
				}
				
				if(bFreeLightSound)
				{
					bFreeLightSound = false;
					playEffectSound("effect_slot_shoot",true);
                }
            }
			
			// The eight run sounds cycle on every accepted plate change, jackpot moves included.
			playSound_Run(_soundStartIndex);
			_soundStartIndex++;
			if(_soundStartIndex > 8) _soundStartIndex = 1;
		}
	}
	
	/// <summary>
	/// Pauses and kills both chase tweens and drops the references. The two sequences are killed,
	/// but their fields keep pointing at the dead sequences.
	/// </summary>
	private void ClearTwStart()
	{
		if( twStart != null ) {
			if( twStart.hasStarted ) {
				twStart.Pause();
			}
			twStart.Kill();
			twStart = null;
		}
		
		if(_twStart2 != null ) {
			if( _twStart2.hasStarted ) {
				_twStart2.Pause();
			}
			_twStart2.Kill();
			_twStart2 = null;
		}
		
		if(startShineSeq != null) {
			startShineSeq.Pause();
			startShineSeq.Kill();
		}
		
		if(startPlaySoundSeq != null) {
			startPlaySoundSeq.Pause();
			startPlaySoundSeq.Kill();
		}
	}
	
	/// <summary>
	/// Runs step _nTweenStep: it tweens now_plate to stop + 24 × (rounds − 1) and calls StartShine
	/// on completion. It ends the run once every stop has been used.
	/// </summary>
	public override void StartTween() {
		
		if(GameConfig.DEBUG) 
			Debug.Log("StartTween() : " + _nTweenStep + " / " + _nPrepareStopIndex.Length + " at " + System.DateTime.Now);
		
		if( _nTweenStep >= _nPrepareStopIndex.Length ) {
			EndTween();
			return ;
		}

		EaseType emEastType = EaseType.Linear;
		
		FloorNowPlate();
		
		
		bool bTwinkle = true;
		bool bShowFirstMove = false;
		float endTime = 0;
		float delayTime = 0;
		// The first step runs at 0.05 s per run unit, so 60 units take 3 s. Later steps use 0.04
		// s, or 0.02 s for the once-more types.
		float time = _nLeftRunTimes[_nTweenStep] * 0.05f;
		
		// A round count of 0 or less is clamped to 0 extra laps. For example, stop 5 with 3 rounds
		// targets 5 + 48 = 53.
		int idx = _nSetRunRound[_nTweenStep] - 1 >= 0 ?  _nSetRunRound[_nTweenStep] - 1 : 0;
		if( _nTweenStep == 0 ) {
			isTweening = true;
			if(startShineSeq != null)
				startShineSeq.Pause();
			
			if( (int)_showType != (int)cs_mario_Number.eFlipCardShowType.kJackPotPerformEnd ) {
				emEastType = EaseType.EaseInOutCubic;
			}
			
			// Before the first move, only the current plate is lit.
			for(int i = 0 ; i < MAX_PLATE ; i ++) {
				
				if( i != now_plate){
					setPrizeBufferVisiable(i, false);	
				}
				else{
					setPrizeBufferVisiable(i, true);
				}
			}
		}
		else {
			
			if( _showType == (int)cs_mario_Number.eFlipCardShowType.kOnceMore || _showType == (int)cs_mario_Number.eFlipCardShowType.kAgainOnceFirst ) {
				emEastType = EaseType.EaseInOutCubic;
				time = _nLeftRunTimes[_nTweenStep] * 0.02f;
			}
			else {
				time = _nLeftRunTimes[_nTweenStep] * 0.04f;
			}
			
			_bRunFirstTween = false;
		}
		
		//射燈中
		if( IsInFreeLight() ) {
			// Free-light steps always use 0.04 s per unit and a quint ease, whatever step they
			// are.
			time = _nLeftRunTimes[_nTweenStep] * 0.04f;
			emEastType = EaseType.EaseInOutQuint;
			isTweening = true;
			if(startShineSeq != null){
				Debug.Log("startShineSeq not null");
				startShineSeq.Pause();
			}
		}
		
		// For the jackpot type, the board spins three laps in 3 s and then hands over to
		// FirstJackpotFinishTurn instead of StartShine.
		if( _showType == (int)cs_mario_Number.eFlipCardShowType.KJackPotPerform ) {
			idx = 3;
			time = 3;
			int iconIndex = _nPrepareStopIndex[_nTweenStep] + (MAX_PLATE * idx);
			HOTween.To(this, time,
				new TweenParms ()
				.Prop("now_plate", iconIndex)
				.Ease(EaseType.EaseInQuad)
				.OnComplete(FirstJackpotFinishTurn));
			
			return;
		}
		else {
			switch( _showType ) {
				case (int)cs_mario_Number.eFlipCardShowType.kFreeLightStart:
				case (int)cs_mario_Number.eFlipCardShowType.kTrain:
					bShowFirstMove = true;
					break;
					
				case (int)cs_mario_Number.eFlipCardShowType.KJackPotPerform:
					if( _nTweenStep == 0 ) {
						bShowFirstMove = true;
					}
					break;
					
				default:
					break;
			}
			
			switch( _showType ) {
				case (int)cs_mario_Number.eFlipCardShowType.kOnceMore:
				case (int)cs_mario_Number.eFlipCardShowType.kAgainOnceFirst:
					// On the last once-more step, buffer 101 is turned off and the middle twinkle
					// is skipped.
					if( _nTweenStep == _nLeftRunTimes.Length - 1 ) {
						setPrizeBufferVisiable(101,false);
						bTwinkle = false;
					}
					break;
					
				case (int)cs_mario_Number.eFlipCardShowType.kFreeLightEnd:
				case (int)cs_mario_Number.eFlipCardShowType.kFreeLightRun:
					setPrizeBufferVisiable(101, true);
					bTwinkle = false;
					break;
					
				case (int)cs_mario_Number.eFlipCardShowType.kJackPotPerformEnd:
					setPrizeBufferVisiable(101, true);
					bTwinkle = false;
					break;
					
				default:
					break;
			};
			
			
			if( _showType == (int)cs_mario_Number.eFlipCardShowType.kJackPotPerformEnd ) {
				startTrain = true;
				
				getCsMarioPrizeManager().SetShineList( _nPrepareStopIndex[_nTweenStep] , true); 
				// The jackpot-end move waits 1.6 s before it starts. The same delay times the
				// train sound below, so the sound lines up with the move.
				endTime = 1.6f;
				delayTime = 1.6f;
				
				if( isPlayer() ) {
					cs_mario_main.getInstance.SetTopBarColor(false);
				}
			}
			else {
				getCsMarioPrizeManager().SetShineList( _nPrepareStopIndex[_nTweenStep] , false); 
				startTrain = false;
			}
			
			if(IsInFreeLight())
			{
				bFreeLightSound = true;
				// Only a free-light result with ScatterTimes of 1 gets the 1.6 s start delay.
				if( _mario_result_data.ScatterTimes == 1 ) {
					endTime = 1.6f;

					if( isPlayer() ) {
						cs_mario_main.getInstance.SetTopBarColor(false);
					}
				}
			}
			
			int iconIndex = _nPrepareStopIndex[_nTweenStep] + (MAX_PLATE * idx);
			if(GameConfig.DEBUG) Debug.LogWarning("_______________________time = " + time + ",  iconIndex = " + iconIndex);
			TweenParms parms = new TweenParms ();
			parms.Prop("now_plate", iconIndex);	
			parms.Ease(emEastType);
			if(endTime > 0)
		        parms.Delay(endTime);
			parms.OnComplete(StartShine);
			
			twStart = HOTween.To(this, time, parms);	
			
			if(bTwinkle) {
				CreateMidPlateTwinkle(iconIndex, bShowFirstMove, time);
			}
			
			// For the player only, a one-shot sequence plays the train sound after delayTime.
			if( isPlayer() && (int)_showType == (int)cs_mario_Number.eFlipCardShowType.kJackPotPerformEnd ) {
				startPlaySoundSeq = new Sequence(
					new SequenceParms()
					.AutoKill(true)); 
					startPlaySoundSeq.AppendInterval(delayTime); 
        		startPlaySoundSeq.AppendCallback(playTrainSound); 
        		startPlaySoundSeq.Play();
			}
		}
	}

	private void playTrainSound()
	{
		playEffectSound("effect_slot_win_train",true);
	}
	
	/// <summary>
	/// Sounds play only for the player's own seat.
	/// </summary>
	private void playEffectSound(string name,bool tryBind = false)
	{
		if(!isPlayer())return;
		cs_main.getInstance.getCsAudioM.playEffectSound(name,tryBind);
	}
	
	/// <summary>
	/// Jackpot chase: a fixed 3-second, three-lap tween to stop + 72, followed by a 3-second extra
	/// run of 23 plates in FirstJackpotFinishTurn. The time worked out for later steps is
	/// overwritten by the fixed 3.
	/// </summary>
	private void StartJackpotTween() {
		
		if( _nTweenStep >= _nPrepareStopIndex.Length ) {
			EndTween();
			return ;
		}
		
		FloorNowPlate();
		
		float time = 3;
		int idx = 3;
		
		if( _nTweenStep == 0 ) {
			isTweening = true;
			if(startShineSeq != null)
				startShineSeq.Pause();
			
			//緊急轉正
			for(int i = 0 ; i < MAX_PLATE ; i ++) {
				if( i != now_plate){
					setPrizeBufferVisiable(i, false);	
				}
				else{
					setPrizeBufferVisiable(i, true);
				}
			}
		}
		else {
			
			time = _nLeftRunTimes[_nTweenStep] * 0.04f;
			_bRunFirstTween = false;
		}
		
		idx = 3;
		time = 3;
		int iconIndex = _nPrepareStopIndex[_nTweenStep] + (MAX_PLATE * idx);
		HOTween.To(this, time,
			new TweenParms ()
			.Prop("now_plate", iconIndex)
			.Ease(EaseType.EaseInQuad)
			.OnComplete(FirstJackpotFinishTurn));
		
		// A twinkle of 2.8 s becomes a 1 s delay followed by 1.8 s of twinkling.
		CreateMidPlateTwinkle(iconIndex, true, 2.8f);
	}
	
	/// <summary>
	/// Clearing _bRunFirstTween switches the now_plate setter into fill mode. The next 23 plates
	/// then stay lit before StartShine runs.
	/// </summary>
	private void FirstJackpotFinishTurn() {
		_bRunFirstTween = false;
			HOTween.To(this, 3f,
				new TweenParms ()
				.Prop("now_plate", now_plate + 23)
				.Ease(EaseType.EaseOutQuad)
				.OnComplete(StartShine));
	}
	
	/// <summary>
	/// Tweens PlateMidValue from its current value up to the target position, so buffer 101 flashes
	/// while the marker runs. SetPlateMidColor receives bEndBright as its completion parameter.
	/// Runs longer than 1.5 s start after 1 s: for example, 3 s becomes a 1 s delay and 2 s of
	/// twinkling.
	/// </summary>
	private void CreateMidPlateTwinkle(int nIconIndex, bool bEndBright, float fTime)
	{
		TweenParms parms = new TweenParms ();
		parms.Prop("PlateMidValue", nIconIndex);	
		parms.Ease(EaseType.Linear);	
		parms.OnComplete(SetPlateMidColor, bEndBright);
		
		float time = fTime;
		if( fTime > 1.5 ) {
			parms.Delay(1f);	
			time = fTime - 1f;
		}
		
		_twStart2 = HOTween.To(	this, 
								time, 
							   	parms);	
	}
	
	public int PlateMidValue
	{
		get {
			return _nMidValue;	
		}
		set {
			
			if( value == _nMidValue ) return ;
			
			_nMidValue = value;
			// Buffer 101 toggles each time the value lands on a multiple of 3, and stays as it is
			// on the other values.
			bool bBright = (_nMidValue % 3) == 0;
			if( bBright ) {
				_bMidBright = !_bMidBright;
			}
			
			setPrizeBufferVisiable(101, _bMidBright);
		}
	}
	
	public void SetPlateMidColor(TweenEvent eventData)
	{
		// Reset to 0 so the next twinkle tween counts up from 0.
		_nMidValue = 0;
		
		if( eventData.parms != null ) {
			// HOTween passes the OnComplete extra arguments as an object array. Its first element
			// is bEndBright from CreateMidPlateTwinkle.
			bool bBright = (bool)(((object[])eventData.parms)[0]);
			setPrizeBufferVisiable(101, bBright);
			_bMidBright = bBright;
		}
		else {
			setPrizeBufferVisiable(101, false);
		}
	}
	
	public override void StartShine() {
		
		if(GameConfig.DEBUG) Debug.Log("StartShine");
		
		// An out-of-range step goes straight back to StartTween, which ends the run when the step
		// is past the last stop.
		if( _nTweenStep >= _nSetRunRound.Length ||
			_nTweenStep >= _nPrepareStopIndex.Length || 
			_nTweenStep < 0 ) {
			
			Debug.LogWarning("Out Of Range : " 	+ "_nTweenStep[ " + _nTweenStep + 
												" ], _nSetRunRound.Length[ " + _nSetRunRound.Length + 
												" ], _nPrepareStopIndex.Length[ " + _nPrepareStopIndex.Length + " ]");
			StartTween();
			return ;
		}
		
		int idx = _nSetRunRound[_nTweenStep] - 1 >= 0 ?  _nSetRunRound[_nTweenStep] - 1 : 0;
		// Sets the marker exactly on the step's target position, recomputed the same way as in
		// StartTween.
		now_plate = _nPrepareStopIndex[_nTweenStep] + (MAX_PLATE * idx);
		
		if( isPlayer() ) {
			if(_showType == (int)cs_mario_Number.eFlipCardShowType.kAgainOnceFirst)
			{
				if(_bFirstOnceMore)
				{
					_bFirstOnceMore = false; playSound_OnceMore();
				}
				cs_mario_main.getInstance.getNguiMarioMenu.SetSideStakeGray("left");
			}
			else if(_showType == (int)cs_mario_Number.eFlipCardShowType.kOnceMore)
			{
				if(_bFirstOnceMore)
				{
					_bFirstOnceMore = false; playSound_OnceMore();
				}
				cs_mario_main.getInstance.getNguiMarioMenu.SetSideStakeGray("right");
			}
			else if(IsEndOfJackpotAnimation() )
			{
				playSound_winJackpot();
			}
		}
		
		// On the last jackpot step, every light flashes through showJPShine and the run ends at
		// once, without the fade sequence.
		if( IsEndOfJackpotAnimation() ) {
			
			setAllPlateLight(true);
			getCsMarioPrizeManager().SetShineList( _nPrepareStopIndex[_nTweenStep] , false ,true); 
			_bStartJPShine = true;
			StartCoroutine("showJPShine");
			EndTween();
			OnShineComplete();
			return ;
		}
		
		getCsMarioPrizeManager().PrizeAlpha = 1f;
		startShineSeq = new Sequence(
			new SequenceParms()
			.AutoKill(true)); 
		// Fades the prize manager's PrizeAlpha from 1 to 9 over _nShiningTimes / 10. The fade's
		// completion starts the next step, and the sequence callback then advances the step
		// through OnShineComplete.
		startShineSeq.Append(HOTween.To(getCsMarioPrizeManager(), 	
							(float)(_nShiningTimes / 10),
							new TweenParms ()
							.Prop("PrizeAlpha", 9)
							.Ease(EaseType.Linear)
							.OnComplete(StartTween)));
        startShineSeq.AppendCallback(OnShineComplete); 
        startShineSeq.Play(); 
	}
	
	/// <summary>
	/// Finishes a run: it snaps the marker, clears the light locks and reports the winnings. The
	/// player's seat updates its UI and sounds, while other seats send notification 999 with the
	/// seat and the amount.
	/// </summary>
	protected override void EndTween() {
		FloorNowPlate();
		InitLightLock();
		
		getCsMarioPrizeManager().PrizeAlpha = 1f;
		long nGetMoney = _getMoney;
		
		if( IsInFreeLight() ) {
			// During free light, only the gain since the last round is reported. For example, with
			// _getMoney 500 after 300, the report is 200 and 300 becomes 500.
			nGetMoney = _getMoney - _lastGetMoney;
			_lastGetMoney = _getMoney;
		}
		
		System.Collections.ArrayList table = new System.Collections.ArrayList();
		table.Add(_seat_id); table.Add((double)nGetMoney);
		
		if( isPlayer() ) {
			
			if( _showType == (int)cs_mario_Number.eFlipCardShowType.kFreeLightRun ) {
				cs_mario_main.getInstance.SetTopBarColor(false);		
			}
			else {
				cs_mario_main.getInstance.SetTopBarColor(true);
			}
			
			if( IsInFreeLight() ) {
				System.Collections.ArrayList table2 = new System.Collections.ArrayList();
                table2.Add((double)nGetMoney);
                PlayInfoSubject.Instance.SubjectNotify(1002, table2);
				if( nGetMoney > 0 ) {
					playSound_WinLine();
				}
				else {
					cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_lose",true);
				}
			}
		}
		else {
			GameStateSubject.Instance.SubjectNotify(999, table);
		}
		
		isTweening = false;
	}
	
	/// <summary>
	/// Called after each shine. It advances the step, and once the last stop is reached it sends
	/// the player's follow-up for the show type. Other seats do nothing here.
	/// </summary>
	protected override void OnShineComplete() {
		if( _nTweenStep > 0 ) {
			// The scatter-end sound plays for every stop after the first.
			playSound_ScatterEnd();
		}
		
		_nTweenStep++; 
		
		if( _nTweenStep >= _nPrepareStopIndex.Length ) {
            FloorNowPlate();
			
			if( isPlayer() ) {
				if( IsInFreeLight() ) {
					System.Collections.ArrayList table1 = new System.Collections.ArrayList();
					table1.Add(_seat_id); 
					table1.Add(_mario_result_data.ScatterTimes);
					
					System.Collections.ArrayList table2 = new System.Collections.ArrayList();
					table2.Add(_seat_id); table2.Add(_getMoney);
					GameStateSubject.Instance.SubjectNotify(1149, table1);
					GameStateSubject.Instance.SubjectNotify(1148, table2);
				}
				else if( _showType == (int)cs_mario_Number.eFlipCardShowType.kFreeLightStart ) {
					System.Collections.ArrayList table2 = new System.Collections.ArrayList();
					table2.Add(_seat_id); table2.Add(_getMoney);
					GameStateSubject.Instance.SubjectNotify(1148, table2);
				}
				
				// Free-light start and run send the free-light-end message and mark the next spin
				// as a free-light spin.
				if( (int)_showType == (int)cs_mario_Number.eFlipCardShowType.kFreeLightStart ||
                    (int)_showType == (int)cs_mario_Number.eFlipCardShowType.kFreeLightRun ) {
						
					cs_net_sender_mario.getInstance.SendMario3FreeLightEnd();
					
					
					cs_mario_main.getInstance.isFreeLightSpin = true;
				}
				else if( (int)_showType == (int)cs_mario_Number.eFlipCardShowType.kFreeLightEnd ) {
					
					// Free-light end also sends the free-light-end message, queues message 60 with
					// the scatter count and the total winnings, and turns auto-spin off.
					cs_main.getInstance.getCsAudioM.closeBGMusicVol(true);
					cs_net_sender_mario.getInstance.SendMario3FreeLightEnd();
					
					System.Collections.ArrayList table0 = new System.Collections.ArrayList();
					table0.Add(_mario_result_data.ScatterTimes);
					table0.Add((double)_getMoney);
					cs_main.getInstance.getCsMM.addMessage(60, 
														   table0,
														   MsgUniqueType.NORMAL,
														   null);
					
					System.Collections.ArrayList table1 = new System.Collections.ArrayList();
					table1.Add(false);
					AlterMessageSubject.Instance.SubjectNotify(1001, table1);
					
					cs_main.getInstance.getCsMc.isAutoSpin = false;
				}
				else 
				{
					// In the remaining cases, the last stop reduced to a plate from 0 to 23 is
					// sent with both floor odds from the menu.
					int iconIndex = _nPrepareStopIndex[_nTweenStep-1] % MAX_PLATE;
					int topIndex = cs_mario_main.getInstance.GetNGUIMenuFloorOdds(true);
					int bottomIndex = cs_mario_main.getInstance.GetNGUIMenuFloorOdds(false);
					
					cs_net_sender_mario.getInstance.SendSpinEnd(iconIndex, topIndex, bottomIndex);
				}
			}
		} 
	}

	/// <summary>
	/// Returns true only for kFreeLightStart.
	/// </summary>
	private bool IsResultStartSerial()
	{
		bool bResult = false;
		int nShowType = _mario_result_data.ShowType;
		switch( nShowType ) {
			case (int)cs_mario_Number.eFlipCardShowType.kFreeLightStart:
				bResult = true;
				break;

			default: break;
		}

		return bResult;
	}

	/// <summary>
	/// True only for the jackpot type when _nTweenStep is on the last stop.
	/// </summary>
	private bool IsEndOfJackpotAnimation()
	{
		if( _mario_result_data.ShowType == (int)cs_mario_Number.eFlipCardShowType.KJackPotPerform ) {
			if( _nTweenStep == _nPrepareStopIndex.Length-1 ) {
				return true;
			}
		}

		return false;
	}
	
	/// <summary>
	/// Train chase: it eases now_plate to its first target, then StartTrainBeginShine and
	/// OnTrainShineComplete finish the step. startTrain is cleared here, so the body stops growing
	/// during this move.
	/// </summary>
	private void StartTrainTween() {
		
		EaseType emEastType = EaseType.EaseInOutCubic;
		
		FloorNowPlate();

		bool bTwinkle = true;
		float time = _nLeftRunTimes[_nTweenStep] * 0.05f;
		
		int idx = _nSetRunRound[_nTweenStep] - 1 >= 0 ?  _nSetRunRound[_nTweenStep] - 1 : 0;
		if( _nTweenStep == 0 ) {
			isTweening = true;
			if(startShineSeq != null){
				Debug.Log("startShineSeq not null");
				startShineSeq.Pause();
			}
			
			for(int i = 0 ; i < MAX_PLATE ; i ++) {
				
				if( i != now_plate){
					setPrizeBufferVisiable(i, false);	
				}
				else{
					setPrizeBufferVisiable(i, true);
				}
			}
			
		}
		
		startTrain = false;
		
		getCsMarioPrizeManager().SetShineList( _nPrepareStopIndex[_nTweenStep] , false); 
		
		int iconIndex = _nPrepareStopIndex[_nTweenStep] + (MAX_PLATE * idx);
		TweenParms parms = new TweenParms ();
		parms.Prop("now_plate", iconIndex);	
		parms.Ease(emEastType);
		parms.OnComplete(StartTrainBeginShine);
		
		twStart = HOTween.To(this, time, parms);	
		
		CreateMidPlateTwinkle(iconIndex, bTwinkle, time);
	}
	
	private void StartTrainBeginShine() {
		
		getCsMarioPrizeManager().PrizeAlpha = 1f;
		startShineSeq = new Sequence(
			new SequenceParms()
			.AutoKill(true)); 
		startShineSeq.Append(HOTween.To(getCsMarioPrizeManager(), 	
							(float)(_nShiningTimes / 10),
							new TweenParms ()
							.Prop("PrizeAlpha", 9)
							.Ease(EaseType.Linear)));
        startShineSeq.AppendCallback(OnTrainShineComplete); 
        startShineSeq.Play(); 
	}
	
	/// <summary>
	/// Clears isTweening here, because the train path does not go through EndTween. Once the last
	/// stop is reached, the player sends spin end.
	/// </summary>
	private void OnTrainShineComplete()
	{
		_nTweenStep++; isTweening = false;

		if( _nTweenStep >= _nPrepareStopIndex.Length ) {
            FloorNowPlate();

            if( isPlayer() ) {
                int iconIndex = _nPrepareStopIndex[_nTweenStep-1] % MAX_PLATE;
				int topIndex = cs_mario_main.getInstance.GetNGUIMenuFloorOdds(true);
				int bottomIndex = cs_mario_main.getInstance.GetNGUIMenuFloorOdds(false);
				
				cs_net_sender_mario.getInstance.SendSpinEnd(iconIndex, topIndex, bottomIndex);
            }
        } 
	}

	private void setAllPlateLight(bool isLight=false)
	{
		// Fixed at 24, the same as the MAX_PLATE set in initPlate.
		for( int i = 0; i < 24; i++ ) {
			setPrizeBufferVisiable(i, isLight);
		}
	}
	
	private void setPrizeBufferVisiable(int nIndex, bool bShow)
	{
		// Every light change in this class goes through here with 3 as the first argument.
		getCsMarioPrizeManager().SetPrizeBufferVisable(3, nIndex, bShow);
	}
	
	private IEnumerator showJPShine() 
	{
		// Flashes every plate on and off every 0.4 s until initMarioState clears _bStartJPShine.
		while( _bStartJPShine ) {
			setAllPlateLight(true);
			yield return new WaitForSeconds(0.4f);
			setAllPlateLight(false);
			yield return new WaitForSeconds(0.4f);
		}
	}

	private bool IsInFreeLight()
	{
		if( _showType == (int)cs_mario_Number.eFlipCardShowType.kFreeLightRun || 
				_showType == (int)cs_mario_Number.eFlipCardShowType.kFreeLightEnd ) {
				return true;
			}

			return false;
	}
	
	/// <summary>
	/// Tween target for the gamble chase. Even values light 102 and odd values light 103, and every
	/// change plays a run sound.
	/// </summary>
	public int PlateGamble
	{
		get {
			return _nPlateGambleVale;	
		}
		set {
			if( value == _nPlateGambleVale ) return ;
			
			_nPlateGambleVale = value;
			if(_nPlateGambleVale % 2 == 0) {
				setPrizeBufferVisiable(102, true);
				setPrizeBufferVisiable(103, false);
			}
			else {
				setPrizeBufferVisiable(102, false);
				setPrizeBufferVisiable(103, true);
			}
			
			playSound_Run();
		}
	}
	
	public int PlateGambleShine
	{
		get {
			return _nPlateGambleShine;	
		}
		// Blinks the chosen gamble buffer: it is off on odd values and on on even ones. The tween
		// to 6 therefore ends with the buffer shown.
		set {
			if( _nPlateGambleShine == value ) return ;
			
			_nPlateGambleShine = value;
			bool bEndShow = true;
			if(_nPlateGambleShine % 2 == 1) { //暗 1,3,5
				bEndShow = false;
			}
			
			if( _bGambleSmall ) {
				setPrizeBufferVisiable(102, bEndShow);
			}
			else {
				setPrizeBufferVisiable(103, bEndShow);
			}
		}
	}
	
	/// <summary>
	/// Player-only gamble chase. It runs PlateGamble from 0 to 16 when small or 17 when big over 3
	/// s, and that parity leaves buffer 102 or 103 lit. EndGambleTween runs when it completes.
	/// </summary>
	public override void StartGambleTween(bool bSmall, long lWinMoney) {
		
		if( !isPlayer() ) { return; }
		
		ClearTwStart();
		
		_nPlateGambleVale = 0;
		_bGambleSmall = bSmall;
		_lGambleWinMoney = lWinMoney;

		int iconIndex = 16;
		if(!bSmall) {
			iconIndex ++;
		}
			
		TweenParms parms = new TweenParms ();
		parms.Prop("PlateGamble", iconIndex);	
		parms.Ease(EaseType.EaseInOutCubic);	
		parms.OnComplete(EndGambleTween);
		_twStart2 = HOTween.To(	this, 
								3f, 
							   	parms);	
	}

	/// <summary>
	/// Reports the gamble winnings with notification 1148, then blinks the chosen buffer over 0.6 s
	/// before startGambleEffect.
	/// </summary>
	public void EndGambleTween() {
		
		if( !isPlayer() ) { return; }
		
		ClearTwStart();
		
		_nPlateGambleShine = 0;
		
		System.Collections.ArrayList table = new System.Collections.ArrayList();
		table.Add(_seat_id); 
		table.Add(_lGambleWinMoney);

		GameStateSubject.Instance.SubjectNotify(1148, table);

		TweenParms parms = new TweenParms ();
		int iconIndex = 6;
		parms.Prop("PlateGambleShine", iconIndex);	
		parms.Ease(EaseType.Linear);	
		parms.OnComplete(startGambleEffect);
		_twStart2 = HOTween.To(	this, 
								0.6f, 
							   	parms);
	}
	
	/// <summary>
	/// Sends the gamble message, plays the win or lose sound, and sends notification 1152 with true
	/// and whether the win was above 0. closeGambleEffect follows.
	/// </summary>
	public void startGambleEffect() {
		if( !isPlayer() ) { return; }
		
		cs_net_sender_mario.getInstance.SendMario3Gamble(true);
		
		System.Collections.ArrayList table = new System.Collections.ArrayList();
		table.Add(true);
		if( _lGambleWinMoney > 0 ) {
			playEffectSound("mu_wg_win",true);
			table.Add(true);
		}
		else {
			playEffectSound("mu_wg_lose",true);
			table.Add(false);
		}
		
		GameStateSubject.Instance.SubjectNotify(1152, table);
		
		StartCoroutine(closeGambleEffect());
	}
	
	IEnumerator closeGambleEffect()
	{
		// After 2 s, sends notification 1000 for this seat and 1152 with two false values.
		yield return new WaitForSeconds(2);
		System.Collections.ArrayList table = new System.Collections.ArrayList();
		table.Add(seatID);
		System.Collections.ArrayList table2 = new System.Collections.ArrayList();
		table2.Add(false); table2.Add(false);
		GameStateSubject.Instance.SubjectNotify(1000, table);
		GameStateSubject.Instance.SubjectNotify(1152, table2);
	}
}
