/*
 * Drives one seat's 24-plate light-running slot: it turns a server result into the plates the
 * light stops on and how far it travels to reach each one, then plays the big-win, mega-win and
 * jackpot effects. runMario resets state, and SetResult splits ShowSeed and OddsType into seeds
 * and stop flags. The Ctrl*Run method chosen by ShowType then fills three parallel per-step
 * arrays: stop plates, lap counts and step distances. Subclasses animate those arrays by
 * overriding StartTween; StartShine and OnShineComplete advance _nTweenStep stop by stop. Win
 * effects go through changeState, and Update counts frames before starting the matching coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class cs_mario_manager_base : MonoBehaviour 
{
	protected long _getMoney;
	protected long _lastGetMoney = 0;
	/// <summary>
	/// Win amount and win type stored by OnGetBigWin. The player's coroutines send them in the
	/// message and then reset them to 0.
	/// </summary>
	private double bigWinCoin;
	private int bigWinType;

	protected int _showType;
	public int ResultShowType{
		get{ return _showType;}
	}
	
	public int GetResultType()
	{
		if(_mario_result_data != null)
			return _mario_result_data.ShowType;
		else
			return -1;
	}
	protected cs_mario_result_data _mario_result_data = null;


	protected int _nTweenStep = 0;
	public bool _bHitJP1 = false;

	protected int _nFinalGetIcon;
	protected int _nShiningTimes;
	protected bool _bIsStopJP1 = false;
	protected bool _bIsStopExtraL = false;
	protected bool _bIsStopExtraR = false;
	// 先抓一個非0數組 看大項遊戲是停哪一格
	protected int _nShow1 = 0;
	// ,再抓一個非0數組 看其他東西(中獎原因?)
	private int _nShow2 = 0;
	// 準備要停的位置
	protected int[] _nPrepareStopIndex = null;
	/// <summary>
	/// Step counter used while SetFunOrderPrepare fills the per-step arrays. It is always equal to
	/// the loop index there.
	/// </summary>
	private int _nRunPrepareIndex;
	protected bool _bHasPrepare = false;

	/// <summary>
	/// Number of plates to travel for each step, indexed like _nPrepareStopIndex. Filled by
	/// RunToIndex.
	/// </summary>
	protected int[] _nLeftRunTimes = null;
	/// <summary>
	/// True only until the first SetRunToIndex call of a result. That first stop gets one extra lap
	/// and at least 24 plates of travel.
	/// </summary>
	protected bool _bRun1st = false;
	
	/// <summary>
	/// Lap count for each step, indexed like _nPrepareStopIndex. SetRound writes it and RunToIndex
	/// reads it.
	/// </summary>
	protected int[] 	_nSetRunRound = null;
	protected int MAX_PLATE;
	
	protected int _seat_id = -1;								// 誰拉桿
	
	public float OP_X = -1;
	public float OFF_X = -1;
	public float OP_Y = -1;
	public float OFF_Y = -1;		
	
	public int _width = -1;
	public int _height = -1;
	
	[HideInInspector]public float FINAL_Y = -1;
	[HideInInspector]public float READY_Y = -1;
	
	// tween
	protected int _body_length = 1;							// 彩圈 數量 : 由外(targetPos)向內(nowPos) : 描邊 ring 
	public int seatID{
		get{ return _seat_id;}
		set{ _seat_id = value;}
	}
	
	private GameObject _slot_line_layer;
	private GameObject _mario_prize_manager;
	private cs_mario_prize_manager _cs_mario_prize_manager;
	protected GameObject _mario_char_ctrl;
	private cs_mario_char_ctrl _cs_mario_char_ctrl;
	
	protected GameObject[] _mario_plate;		// 此為 plate 於遊戲路徑中的球
	protected PackedSprite[] _mario_plate_ps;		// 此為 plate 於遊戲路徑中的 正在跳的球
	protected bool[] _light_lock;
	protected int[] _plate_id; 

	protected int _train_ready_time;
	protected bool startTrain = false;
	string _animation_name = string.Empty;
	private bool _run_prize_animation = false;
	/// <summary>
	/// Pending win-effect state (2 big win, 5 mega win, 3 jackpot, 0 none), with the number of
	/// frames counted since it was set.
	/// </summary>
	private int _state;
	private int _state_frame;
	
	protected Sequence startShineSeq = null;
	protected Tweener twStart = null;
	protected bool isTweening = false;
	
	/// <summary>
	/// Multiplier turning the seeded 5..7 train value into a step count in CtrlTrainRun; a seeded 6
	/// gives 60.
	/// </summary>
	protected float _flash_time_to_unity = 10;
	
	void Awake () 
	{
		// Uses inspector values set before Awake, e.g. OP_Y 100, OFF_Y -20 and _height 3 give
		// FINAL_Y 40.
		FINAL_Y = OP_Y + (OFF_Y*_height);
		READY_Y = OP_Y;
		
		startShineSeq = new Sequence(new SequenceParms().AutoKill(true));
	}
	
	protected int _now_plate = 13;
	/// <summary>
	/// Virtual so a subclass can move visuals when the plate changes. HOTween tweens it by its name
	/// "now_plate", and values past 23 mean extra laps.
	/// </summary>
	public virtual int now_plate
	{
		get {return _now_plate;}
		set {_now_plate = value;}
	}
	
	public bool isPlayer()
	{
		// Compares this manager's seat with the local player's seat, so every sound and UI call
		// below runs only for the local player.
		if (_seat_id == cs_player_self_data.getInstance.SeatID)
			return true;
		return false;
	}
	
	public void bindLineLayer(string name)
	{
		// Instantiates the prefab under this object, then copies the prefab's scale and position
		// onto it so the local transform matches the prefab.
		UnityEngine.Object go = ResourcesBundleLoader.Load(name);
		_slot_line_layer = GameObject.Instantiate((GameObject)go) as GameObject;
		_slot_line_layer.transform.parent = gameObject.transform;
		_slot_line_layer.transform.localScale = ((GameObject)go).transform.localScale;
		_slot_line_layer.transform.localPosition = ((GameObject)go).transform.localPosition;
	}
	
	public void bindMarioPrizeManager()
	{
		_mario_prize_manager = transform.Find("mario_prize_manager").gameObject;
	}
	
	/// <summary>
	/// Lazily caches the component. bindMarioPrizeManager must have run first, or
	/// _mario_prize_manager is null.
	/// </summary>
	protected cs_mario_prize_manager getCsMarioPrizeManager()
	{
		if(_cs_mario_prize_manager == null)
			_cs_mario_prize_manager = _mario_prize_manager.GetComponent<cs_mario_prize_manager>();
		
		return _cs_mario_prize_manager;
	}
	
		
	public virtual void initPlate(GameObject obj,GameObject slot = null)
	{

	}
	
	public virtual cs_mario_char_ctrl getCsMarioCharCtrl()
	{
		// Returns null for other seats, so callers must handle null when the manager is not the
		// player's.
		if (!isPlayer())
			return null;
		
		if(_cs_mario_char_ctrl == null)
			_cs_mario_char_ctrl = _mario_char_ctrl.GetComponent<cs_mario_char_ctrl>();
		
		return _cs_mario_char_ctrl;
	}
	
	public virtual void initMarioChar()
	{

	}
		
	public void InitLightLock()
	{
		
		// One lock flag per plate, 24 in total. The array is reused and cleared on every reset;
		// OnShineComplete sets an entry when a stop finishes.
		if ( _light_lock == null  )
		{
			_light_lock = new bool[24]; 
		}
		for(int i=0;i<_light_lock.Length;i++)
		{
			_light_lock[i]=false;
		}
	}
	
	public bool IsTweening
	{
		get{return isTweening;}
	}
	
	/// <summary>
	/// Frame delay before a pending win effect starts, e.g. 100 frames for big or mega wins. Update
	/// calls it for states 2 and 5 only; state 3 uses a fixed 15.
	/// </summary>
	protected virtual int GetCheckStateFrameDelay(int nState)
	{
		switch(nState)
		{
			case 2:
			case 5: return 100;
			case 3:return 15;
                default: return  100;
		}
	}
	
	void Update () 
	{
		// Starts a coroutine by the name held in _animation_name, so that string must match an
		// IEnumerator method on this class.
		if( _run_prize_animation )
		{
			_run_prize_animation = false;
			StartCoroutine(_animation_name);
		}
		switch (_state)
		{
            case 2: // big win
                // If this seat maps to net id 0, the pending effect is dropped and the state
                // resets without playing.
                if (cs_main.getInstance.getCsMc.getNetIdFromSeatId[_seat_id] == 0)
				{
					_state = 0;
					return;
				}
				// Counts one frame per Update. On reaching the delay it clears _state before
				// starting the coroutine, so the effect starts only once.
				if (_state_frame < GetCheckStateFrameDelay(_state))
				{
					_state_frame++;
					if (_state_frame >= GetCheckStateFrameDelay(_state))
					{
						if(GameConfig.DEBUG)
							Debug.Log("顯示 big win");
                        _state = 0;
						StartCoroutine(playBigWinCoin(isPlayer()));
					}
				}
				break;
            case 5: // mega win
                if (cs_main.getInstance.getCsMc.getNetIdFromSeatId[_seat_id] == 0)
				{
					_state = 0;
					return;
				}
				if (_state_frame < GetCheckStateFrameDelay(_state))
				{
					_state_frame++;
					if (_state_frame >= GetCheckStateFrameDelay(_state))
					{
						if(GameConfig.DEBUG)
							Debug.Log("顯示 mega win");
                        _state = 0;
						StartCoroutine(playMegaWinCoin(isPlayer()));
					}
				}
				break;
            case 3: // jackpot
                if (cs_main.getInstance.getCsMc.getNetIdFromSeatId[_seat_id] == 0)
				{
					_state = 0;
					return;
				}
				if (_state_frame < 15)
				{
					_state_frame++;
					if (_state_frame >= 15)
					{
						if(GameConfig.DEBUG)
							Debug.Log("顯示 Jackpot");
                        _state = 0;

						StartCoroutine(playJackpotCoin(isPlayer()));
					}
				}
				break;
		}
		DoExtraUpdate();
	}
	
	protected virtual void DoExtraUpdate()
	{
		
	}
		
		IEnumerator playBigWinCoin(bool isPlayer)
		{
			// Only win types 2 and 3 play here: type 3 uses coin 1 (silver sound), type 2 uses
			// coin 0 (copper). Anything else ends the coroutine.
			int coin_type = 0;
			float wait_time = 5f;
            if (bigWinType == 3)
            {
                coin_type = 1;
                wait_time = 5f;
            }
            else if (bigWinType == 2)
            {
                coin_type = 0;
            }
            else
            {
                yield break;
            }
            ArrayList args = new ArrayList();
			cs_ngui_message_big_win _cs_ngui_message_big_win = null;
			if (isPlayer)
			{
				if(GameConfig.DEBUG)
					Debug.LogWarning(bigWinType);
				args.Add(bigWinCoin);
                args.Add(bigWinType);
                // Queues message 61 for the local player, then polls every 0.3 s until the message
                // manager reports 61 as current. Only then can the big-win object be fetched.
                cs_main.getInstance.getCsMM.addMessage(61, args, MsgUniqueType.NORMAL, null);
				bigWinCoin = 0;
				bigWinType = 0;
				
				GMethod.askRateUs();
				while(cs_main.getInstance.getCsMM.GetMsgType() != 61)
				{
					yield return new WaitForSeconds(.3f);
				}
				
				_cs_ngui_message_big_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_big_win;
				
				playSound_winBigWin(coin_type);
			}
			else
				getCsMarioPrizeManager().showCoin(coin_type,wait_time*1.1f);
			
			ArrayList tempArgs=new ArrayList();
			tempArgs.Add(_seat_id);
			// Sends event 1007 with the seat id to observers for both player and other seats.
			GameStateSubject.Instance.SubjectNotify(1007,tempArgs);
			
			// Holds the effect for wait_time × 1.1 s before hiding coins and stopping the sound,
			// then waits another 3 s.
			yield return new WaitForSeconds(wait_time*1.1f);
			
			if (isPlayer)
			{
				if(_cs_ngui_message_big_win != null)
				{
					if(GameConfig.DEBUG)
						Debug.Log("停止 big win : (hideCoin now !!)");
					
					_cs_ngui_message_big_win.hideCoin();
				}
				
				else
					Debug.LogError("Big win can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
				
				stopSound_winBigWin(coin_type);
			}
			
			yield return new WaitForSeconds(3f);
		}
		
		IEnumerator playMegaWinCoin(bool isPlayer)
		{
			// Mega win always uses coin type 3 and 10 s, so the effect lasts 11 s. It uses message
			// 65 and event 1009.
			int coin_type = 3;
			float wait_time = 10.0f;
			
			ArrayList args = new ArrayList();
			cs_ngui_message_mega_win mega_win = null;
			if (isPlayer)
			{
				if(GameConfig.DEBUG)
					Debug.Log(bigWinCoin);
				args.Add(bigWinCoin);
                cs_main.getInstance.getCsMM.addMessage(65, args, MsgUniqueType.NORMAL, null);
				bigWinCoin = 0;
				
				GMethod.askRateUs();
				
				while(cs_main.getInstance.getCsMM.GetMsgType() != 65)
				{
					yield return new WaitForSeconds(.3f);
				}
				
				mega_win = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_mega_win;
				
				playSound_winMegaWin();
			}
			else
				getCsMarioPrizeManager().showCoin(coin_type,wait_time*1.1f);
			
			ArrayList tempArgs=new ArrayList();
			tempArgs.Add(_seat_id);
			GameStateSubject.Instance.SubjectNotify(1009,tempArgs);
			
			yield return new WaitForSeconds(wait_time * 1.1f);
			
			if (isPlayer)
			{
				if(mega_win != null)
				{
					if(GameConfig.DEBUG)
						Debug.Log("停止 Jackpot : (hideCoin now !!)");
					
					mega_win.hideCoin();
				}
				
				else
					Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
				
				stopSound_winMegaWin();
			}
			
			yield return new WaitForSeconds(3f);
		}
		
		IEnumerator playJackpotCoin(bool isPlayer)
		{
			// Jackpot uses coin type 2 and 15 s, so the effect lasts 16.5 s. It uses message 62
			// and event 1008.
			int coin_type = 2;
			float wait_time = 15.0f;
			
			ArrayList args = new ArrayList();
			cs_ngui_message_jackpot _cs_ngui_message_jackpot = null;
			if (isPlayer)
			{
				if(GameConfig.DEBUG)
					Debug.Log("playJackpotCoin");
				args.Add(bigWinCoin);
                cs_main.getInstance.getCsMM.addMessage(62, args, MsgUniqueType.NORMAL, null);
				bigWinCoin = 0;
				
				GMethod.askRateUs();
				
				while(cs_main.getInstance.getCsMM.GetMsgType() != 62)
				{
					yield return new WaitForSeconds(.3f);
				}
				
				_cs_ngui_message_jackpot = cs_main.getInstance.getCsMM.GetNguiMessageObj() as cs_ngui_message_jackpot;	
				
				playSound_winJackpot_sound();
			}
			else
				getCsMarioPrizeManager().showCoin(coin_type,wait_time*1.1f);
			
			ArrayList tempArgs=new ArrayList();
			tempArgs.Add(_seat_id);
			GameStateSubject.Instance.SubjectNotify(1008,tempArgs);
			
			yield return new WaitForSeconds(wait_time * 1.1f);
			
			if (isPlayer)
			{
				if(_cs_ngui_message_jackpot != null)
				{
					if(GameConfig.DEBUG)
						Debug.Log("停止 Jackpot : (hideCoin now !!)");
					
					_cs_ngui_message_jackpot.hideCoin();
				}
				
				else
					Debug.LogError("Jackpot can NOT hideCoin() because the MsgType is : " + cs_main.getInstance.getCsMM.GetMsgType());
				
				stopSound_winJackpot_sound();
			}
			
			yield return new WaitForSeconds(3f);
		}
	
	/// <summary>
	/// Resets one seat's run. StopAllCoroutines also cancels any win-effect coroutine still
	/// playing, and the shine tweens are paused and dropped.
	/// </summary>
	public virtual void initMarioState()
	{
		_run_prize_animation = false;
		getCsMarioPrizeManager().clearPrizeLayer();
		StopAllCoroutines();
		
		// 停止 start shining
		if (startShineSeq != null)
		{
			if(startShineSeq.hasStarted)
				startShineSeq.Pause();
			
			startShineSeq = null;
		}
		
		if (twStart != null)
		{
			if(twStart.hasStarted)
				twStart.Pause();
			
			twStart = null;
		}

		isTweening = false;
		_animation_name = string.Empty;
		// Brings the plate index back into 0..23 so the next lap counts start from a single lap.
		FloorNowPlate();
		InitLightLock();
	}
	
	public virtual void runMario(cs_mario_result_data mario_result_data, long getMoney = -1)
	{
		// Other seats ignore a new result while still animating, but the local player always
		// restarts.
		if (!isPlayer() && isTweening)
		{
			return;
		}

 _getMoney = getMoney;
		// Cleared before the reset so GetResultType reports -1 while initMarioState runs.
		_mario_result_data = null;
		initMarioState();

		_mario_result_data = mario_result_data;
		getCsMarioPrizeManager().FloorPrizePos();
		
		_showType = _mario_result_data.ShowType;
		// SetResult must come before setMarioRun, because every Ctrl*Run reads the flags and the
		// _nShow1 and _nShow2 seeds it sets.
		setSlot();
		SetResult();
		setMarioRun();
	}
	
	void setMarioRun()
	{
		// ShowType picks the run: 1 nothing, 2 normal, 3 scatter, 4 train, 5 jackpot. Any other
		// value leaves the light idle.
		switch(_showType)
		{
            case 2:
			CtrlNormalRun();
			break;
            case 1:
			CtrlNothingRun();
			break;
            case 3:
			CtrlScatterRun();
			break;
            case 4:

			CtrlTrainRun();
			break;
            case 5:
			CtrlJPRun();
			break;
		}
	}

	
	public void runMario(int prize_pos)
	{
		// Tweens now_plate to prize_pos + 48, which is two full laps past the target; e.g. from
		// plate 13 to prize 5 the tween ends at 53.
		FloorNowPlate();
		HOTween.To(this, 8f, new TweenParms().Prop("now_plate", (prize_pos + 48))
			.Ease(EaseType.EaseInOutSine));
	}
	
	public virtual void runMario(int[] final_plate, int[] prize_line, int[][] prize_pos)
	{

	}
		
	public void FloorNowPlate()
	{
		// Keeps the plate in 0..23 for non-negative values, e.g. 53 becomes 5.
		_now_plate = _now_plate % 24;
	}
	
	protected virtual void SetResult()
	{
		_body_length = 1;
		// Splits the low four digits of ShowSeed into two seeds, e.g. 12345 gives 2345, so _nShow1
		// is 23 and _nShow2 is 45. A seed of 10000 or more also requests the jackpot stop.
		int mod_10000 = _mario_result_data.ShowSeed % 10000;
		_nShow1 = Mathf.FloorToInt(mod_10000 / 100);
		_nShow2 = mod_10000 % 100;
		_bIsStopExtraL = false;
		_bIsStopExtraR = false;
		_bIsStopJP1 = false;
		
		_bRun1st = true;

		// Both odds conditions can hold at once: OddsType 0 sets both side stops, OddsType 4 sets
		// only the right one (4 % 4 is 0, 4 / 4 is 1).
		if (Mathf.FloorToInt(_mario_result_data.OddsType % 4) == 0)
		{
			_bIsStopExtraR = true;
		}
		
		if (Mathf.FloorToInt(_mario_result_data.OddsType / 4) == 0)
		{
			_bIsStopExtraL = true;
		}
		if (_mario_result_data.ShowSeed >= 10000)
		{
			_bIsStopJP1 = true;
		}
	}
	
	/// <summary>
	/// Builds one stop per set flag in the order left (icon 11), right (icon 12), jackpot (icon
	/// 13). The round and travel arrays are recreated at the same length, zero-filled.
	/// </summary>
	protected virtual void DecisionPrepareStopIndex()
	{
		int nLen = 0;
		if (_bIsStopExtraL)
		{
			++nLen;
		}
		if (_bIsStopExtraR)
		{
			++nLen;
		}
		if (_bIsStopJP1)
		{
			++nLen;
		}
		
		_nPrepareStopIndex = new int[nLen];
		_nSetRunRound = new int[nLen];
		_nLeftRunTimes = new int[nLen];
		
		int nIndex = 0;
		if (_bIsStopExtraL)
		{
            _nPrepareStopIndex[nIndex] = cs_main.getInstance.getCsMc.LayoutData.GetIconRandomIndex(11, _nShow1);
			++nIndex;
		}

		if (_bIsStopExtraR)
		{
            _nPrepareStopIndex[nIndex] = cs_main.getInstance.getCsMc.LayoutData.GetIconRandomIndex(12, _nShow1);
			++nIndex;
		}
		
		if (_bIsStopJP1)
		{
            _nPrepareStopIndex[nIndex] = cs_main.getInstance.getCsMc.LayoutData.GetIconRandomIndex(13, _nShow1);
			++nIndex;
		}
	}
	
	/// <summary>
	/// Shuffles the stop order from the seeds by three fixed swaps. With 2 stops and seeds 23 and
	/// 45, only the last swap (90 % 2 = 0 with 11 % 2 = 1) changes anything.
	/// </summary>
	protected void DecisionPrepareStopIndexOrder()
	{
		SwapPrepareStopIndex(_nShow1, _nShow2);
		SwapPrepareStopIndex(_nShow1 * 2, _nShow2 / 2);
		SwapPrepareStopIndex(_nShow2 * 2, _nShow1 / 2);
	}
	
	void SwapPrepareStopIndex(int nIndex1, int nIndex2)
	{
		int nLen = _nPrepareStopIndex.Length;
		if (nLen == 0)
		{
			return;
		}
		// Indices wrap modulo the array length, and equal indices are skipped, so a single stop
		// never moves.
		nIndex1 = nIndex1 % nLen;
		nIndex2 = nIndex2 % nLen;
		if (nIndex1 == nIndex2)
		{
			return;
		}
		int nTemp = _nPrepareStopIndex[nIndex1];
		_nPrepareStopIndex[nIndex1] = _nPrepareStopIndex[nIndex2];
		_nPrepareStopIndex[nIndex2] = nTemp;
	}
	
	
	/// <summary>
	/// Gives every stop already in _nPrepareStopIndex a seeded lap count in 2..2 at its own step
	/// index. That includes scatter stops appended before this call.
	/// </summary>
	protected void SetFunOrderPrepare()
	{
		_bHasPrepare = false;
		_bHasPrepare |= _bIsStopExtraL;
		_bHasPrepare |= _bIsStopExtraR;
		_bHasPrepare |= _bIsStopJP1;
		int nPrepareStopLen = _nPrepareStopIndex.Length;

		_bHitJP1 = false;
		_nRunPrepareIndex = 0;
		
		for (int i = 0; i < nPrepareStopLen; ++i)
		{
			SetRunToIndex(_nPrepareStopIndex[_nRunPrepareIndex], 
				2, 2, _nRunPrepareIndex);
			
			++_nRunPrepareIndex;
		}
	}
	
	/// <summary>
	/// Same as SetFunOrderPrepare but with the caller's lap count.
	/// </summary>
	protected void SetFunOrderPrepareRound(int nRound)
	{
		_bHasPrepare = false;
		_bHasPrepare |= _bIsStopExtraL;
		_bHasPrepare |= _bIsStopExtraR;
		_bHasPrepare |= _bIsStopJP1;
		int nPrepareStopLen = _nPrepareStopIndex.Length;

		_bHitJP1 = false;
		_nRunPrepareIndex = 0;

		for (int i = 0; i < nPrepareStopLen; ++i)
		{
			SetRunToIndex(_nPrepareStopIndex[_nRunPrepareIndex], 
				nRound,nRound, _nRunPrepareIndex);
			
			++_nRunPrepareIndex;
		}
	}
	
	protected void SetFunOrderFinal()
	{
		SetRunFinal();
		PlaySoundWinOrLose();
		SetShining(12, 3);
	}
	
	/// <summary>
	/// Appends the final stop's laps and travel (nStep -1), using the same icon and seed as the
	/// final index the Ctrl*Run methods append to _nPrepareStopIndex.
	/// </summary>
	void SetRunFinal()
	{
		int nIconIndex = cs_main.getInstance.getCsMc.LayoutData.GetIconRandomIndex(_nFinalGetIcon, _nShow1);
		SetRunToIndex(nIconIndex, 2, 2);
	}
	
	/// <summary>
	/// The lap count is seeded by _nShow2, so the same result always gives the same laps. _bRun1st
	/// is cleared after the first stop so only it gets the extra lap.
	/// </summary>
	void SetRunToIndex(int nIconIndex, int nRoundMin, int nRoundMax, int nStep = -1)
	{
		int nRound = cs_casino_random.RandomIntBySeed(nRoundMin, nRoundMax, _nShow2);
		SetRound(nRound, nStep);
		RunToIndex(nIconIndex, nStep);
		if(_bRun1st)
		{
			_bRun1st = false;
		}
	}
	
	protected void SetRound(int nSetRound, int nStep = -1)
	{
		// nStep -1 appends a new step. Otherwise the slot is overwritten, or appended when nStep
		// is past the end.
		if (nStep == -1)
		{
			if (_bRun1st)
			{
				IntArrayAdd(ref _nSetRunRound,nSetRound + 1);

			}
			else
			{
				IntArrayAdd(ref _nSetRunRound,nSetRound);

			}
		}
		else
		{
			int nSetRoundTemp = nSetRound;
			if (_bRun1st)
			{
				nSetRoundTemp = nSetRound + 1; 
			}
			else
			{
				nSetRoundTemp = nSetRound;
			}
			if (nStep >= _nSetRunRound.Length) 
			{
				IntArrayAdd(ref _nSetRunRound,nSetRoundTemp);
			}
			else
			{
				_nSetRunRound[nStep] = nSetRoundTemp;

			}
		}
	}
	
	protected void RunToIndex(int nIconIndex, int nStep = -1)
	{
		if (nStep == -1)
		{
			// In append mode the step is the next free travel slot. If no lap count exists for it
			// yet, nothing is added.
			nStep = _nLeftRunTimes.Length;
			if (nStep >= _nSetRunRound.Length) 
			{
				return;
			}
			// Travel is laps × 24 plus the offset from the current plate. Every step is measured
			// from the same _now_plate, because this method does not move it.
			IntArrayAdd(ref _nLeftRunTimes,(_nSetRunRound[nStep] * 24 + (nIconIndex - _now_plate)));
		}
		else if (nStep >= _nLeftRunTimes.Length) 
		{
			IntArrayAdd(ref _nLeftRunTimes,_nSetRunRound[nStep] * 24 + (nIconIndex - _now_plate));
		}
		else
		{
			_nLeftRunTimes[nStep] = _nSetRunRound[nStep] * 24 + (nIconIndex - _now_plate);
		}
		
		// Normalises travel to 3..48 plates, and to at least 24 for the first stop. E.g. 3 laps
		// (2+1 first), target 5 from plate 13: 72 - 8 = 64, over 48, so 40.
		if (_nLeftRunTimes[nStep] <= 2)
		{
			_nLeftRunTimes[nStep] += 24;
		}
		
		if (_nLeftRunTimes[nStep] > 48)
		{
			_nLeftRunTimes[nStep] -= 24;
		}
		
		if (_bRun1st && _nLeftRunTimes[nStep] < 24)
		{
			_nLeftRunTimes[nStep] += 24;
		}
	}
	
	protected void SetShining(int nTimes, int nSpeed)
	{		
		_nShiningTimes = nTimes;
	}
	
	public virtual void StartTween()
	{

	}

	public virtual void StartGambleTween(bool bSmall, long lWinMoney)
	{
		
	}

	
	/// <summary>
	/// Handles one step. It snaps now_plate to the step's stop plus (laps - 1) × 24, lights the
	/// menu, then runs a shine tween before moving to the next step.
	/// </summary>
	public virtual void StartShine()
	{

		// Out-of-range steps skip the shine and go straight to StartTween, leaving the subclass to
		// continue.
		if (_nTweenStep >= _nSetRunRound.Length
		    || _nTweenStep >= _nPrepareStopIndex.Length
		    || _nTweenStep < 0)
		{
			Debug.LogWarning("Out Of Range : " +
			                 "_nTweenStep[ " + _nTweenStep + " ], " +
			                 "_nSetRunRound.Length[ " + _nSetRunRound.Length + " ], " +
			                 "_nPrepareStopIndex.Length[ " + _nPrepareStopIndex.Length + " ]");
			StartTween();
			return;
		}
		
		int _setRunRound = _nSetRunRound[_nTweenStep] - 1 >= 0 ? _nSetRunRound[_nTweenStep] - 1: 0;
		now_plate = _nPrepareStopIndex[_nTweenStep] + 24 * _setRunRound;
		if (isPlayer())
		{
			// Icons 12 and 11 grey out the left and right side stakes outside train runs. Icon 13
			// plays the character sound and its Wait animation.
			if (cs_main.getInstance.getCsMc.LayoutData.GetIconByIndex(_nPrepareStopIndex[_nTweenStep]) == 12)
			{
                if (_mario_result_data.ShowType != 4)
				{
					playSound_OnceMore();
					cs_mario_main.getInstance.getNguiMarioMenu.SetSideStakeGray("left");
				}
			}
            else if (cs_main.getInstance.getCsMc.LayoutData.GetIconByIndex(_nPrepareStopIndex[_nTweenStep]) == 11)
			{
                if (_mario_result_data.ShowType != 4)
				{
					playSound_OnceMore();
					cs_mario_main.getInstance.getNguiMarioMenu.SetSideStakeGray("right");
				}
			}
            else if (cs_main.getInstance.getCsMc.LayoutData.GetIconByIndex(_nPrepareStopIndex[_nTweenStep]) == 13)
			{
				playSound_Mario();
                playMarioAnim("Wait");
			}

            if (_mario_result_data.ShowType != 4)
			{
				
				cs_mario_main.getInstance.getNguiMarioMenu.setBetLight(cs_main.getInstance.getCsMc.LayoutData.GetIconByIndex(_nPrepareStopIndex[_nTweenStep]));
			}
			else
			{
				// In a train run the six plates ending at the stop are lit, e.g. stop 3 lights 3,
				// 2, 1, 0, 23 and 22.
				for (int i = 0; i < 6; ++i)
				{
					cs_mario_main.getInstance.getNguiMarioMenu.setBetLight(cs_main.getInstance.getCsMc.LayoutData.GetIconByIndex((_nPrepareStopIndex[_nTweenStep] + 24 - i) % 24));
				}
			}
		}
		
        if (_mario_result_data.ShowType != 4)
		{
			getCsMarioPrizeManager().SetShineList(_nPrepareStopIndex[ _nTweenStep % _nPrepareStopIndex.Length], false, false);
		}
		else
		{
			getCsMarioPrizeManager().SetShineList(_nPrepareStopIndex[ _nTweenStep % _nPrepareStopIndex.Length], true, false);
		}
		
		getCsMarioPrizeManager().PrizeAlpha = 1;

		startShineSeq = new Sequence(new SequenceParms()
				.AutoKill(true));
		// Fades PrizeAlpha from 1 to 9 over _nShiningTimes / 10 seconds. This is integer division,
		// so 12 gives 1 s. StartTween runs when the tween completes, and OnShineComplete follows
		// in the sequence.
		startShineSeq.Append (HOTween.To(getCsMarioPrizeManager(), _nShiningTimes / 10,
			new TweenParms().Prop("PrizeAlpha", 3*3)
			.Ease(EaseType.Linear).OnComplete(StartTween)
			));
		startShineSeq.AppendCallback(OnShineComplete);
		
		startShineSeq.Play();
	}
	
	protected virtual void OnShineComplete()
	{
		// Locks the light on the plate just reached, so resets and subclasses can tell which
		// plates are held.
		_light_lock[_nPrepareStopIndex[_nTweenStep] % 24] = true;
		if (_nTweenStep > 0) 
		{
			playSound_ScatterEnd();

		}
		
		_nTweenStep++;
		
		
		// After the last stop, the local player reports the final plate (0..23) and both floor
		// odds minus one to the server.
		if( _nTweenStep >= _nPrepareStopIndex.Length)
		{
					FloorNowPlate();
			if( isPlayer())
			{
				// 送出停止位置給 server 做兌獎
				cs_net_sender_mario.getInstance.SendSpinEnd(_nPrepareStopIndex[ _nTweenStep -1 ] % 24,
					cs_mario_main.getInstance.getNguiMarioMenu.GetFloorOdd(true) - 1,
					cs_mario_main.getInstance.getNguiMarioMenu.GetFloorOdd(false) - 1);
			}
		}
	}
	
	/// <summary>
	/// Resets the plates and light locks. For other seats it tells observers (event 999) the seat
	/// and its win, since the local player's path does nothing here.
	/// </summary>
	protected virtual void EndTween()
	{
		FloorNowPlate();
		InitLightLock();
		
		getCsMarioPrizeManager().PrizeAlpha = 1;
		if (isPlayer())
		{
		
			
		}
		else
		{
			ArrayList tempArgs=new ArrayList();
			tempArgs.Add(_seat_id);
			tempArgs.Add((double)_getMoney);
			
			GameStateSubject.Instance.SubjectNotify(999,tempArgs);
		}

		isTweening = false;

	}
	
	/// <summary>
	/// Normal win: the bonus stops come first, then the result's winning icon is appended as the
	/// last stop with its own laps and travel.
	/// </summary>
	void CtrlNormalRun()
	{
		_nFinalGetIcon = _mario_result_data.GetIcon;
		DecisionPrepareStopIndex();
		DecisionPrepareStopIndexOrder();
		SetFunOrderPrepare();
		
		// 最後再來停的
		int nIconIndex = cs_main.getInstance.getCsMc.LayoutData.GetIconRandomIndex(_nFinalGetIcon, _nShow1);
		IntArrayAdd(ref _nPrepareStopIndex,nIconIndex);

		SetFunOrderFinal();
		_nTweenStep = 0;
		
		StartTween();
	}
	
	void CtrlNothingRun()
	{
		// One flag per icon 0..10, set when the player placed no bet on it. These unbet icons are
		// candidates for the losing stop.
		bool[] bHasPrepareI = new bool[11];
		int II;
		bool bHasPrepare = false;
		
		for (II = 0; II < 11; ++II)
		{
			bHasPrepareI[II] = !_mario_result_data.HasBet(II);
			bHasPrepare |= bHasPrepareI[II];
		}
		
		// When some icons are unbet, high seeds add side stops (e.g. _nShow1 80 with _nShow2 90
		// sets both). When every icon is bet, the parity of _nShow1 picks a side, and _nShow2
		// below 5 adds the other.
		if (bHasPrepare == true)
		{
			if (_nShow1 > 75)
			{
				_bIsStopExtraL = true;
				if (_nShow2 > 85)
				{
					_bIsStopExtraR = true;
				}
			}
			else if (_nShow2 > 75)
			{
				_bIsStopExtraR = true;
				if (_nShow1 > 85)
				{
					_bIsStopExtraL = true;
				}
			}
		}
		else if (_nShow1 % 2 == 0)
		{
			_bIsStopExtraL = true;
			if (_nShow2 < 5)
			{
				_bIsStopExtraR = true;
			}
		}
		else
		{
			_bIsStopExtraR = true;
			if (_nShow2 < 5)
			{
				_bIsStopExtraL = true;
			}
		}
		
		// Each side stop adds its group of icons to the candidates. At least one candidate is
		// always set by this point, so lineList is never empty.
		if (_bIsStopExtraL)
		{
			bHasPrepareI[0] = true;
			bHasPrepareI[2] = true;
			bHasPrepareI[3] = true;
			bHasPrepareI[4] = true;
		}
		
		if (_bIsStopExtraR)
		{
			bHasPrepareI[1] = true;
			bHasPrepareI[5] = true;
			bHasPrepareI[6] = true;
			bHasPrepareI[7] = true;
		}
		
		// Seeds above 95 suppress the jackpot stop that SetResult may have requested.
		if (_nShow2 > 95)
		{
			_bIsStopJP1 = false;
		}
		
		List<int> lineList = new List<int>();
		for (int i = 0; i < 11; i++)
		{	
			if (bHasPrepareI[i])
			{
				lineList.Add(i);
			}
		}
			int mod = 0;
			// When _nShow2 is a multiple of 3 the first candidate is used; otherwise a candidate
			// is picked by seed.
			if ((_nShow2 % 3) != 0)
			{
				mod = cs_casino_random.RandomIntBySeed(0,lineList.Count-1,_nShow2);
			}
			_nFinalGetIcon = lineList[mod];
		
		DecisionPrepareStopIndex();
		DecisionPrepareStopIndexOrder();
		SetFunOrderPrepare();
		int nIconIndex = cs_main.getInstance.getCsMc.LayoutData.GetIconRandomIndex(_nFinalGetIcon, _nShow1);
		IntArrayAdd(ref _nPrepareStopIndex,nIconIndex);
		SetFunOrderFinal();
		_nTweenStep = 0;
		
		StartTween();
	}
	
	void CtrlScatterRun()
	{
		int[] nPrepareStopIndexPay = null;
		int[] nPrepareStopIndexTemp = null;

		int nNumber = _mario_result_data.GetIcons.Length;
		nPrepareStopIndexPay = new int[nNumber];
		for(int i = 0; i < nNumber; ++i)
		{
			nPrepareStopIndexPay[i] = _mario_result_data.GetIcons[i];
		}
		nPrepareStopIndexTemp = new int[nNumber];
		
		// Picks a distinct plate for each scatter icon, retrying with seed _nShow1 + attempt.
		// After more than 100 attempts a repeated plate is accepted so the loop ends.
		for (int nI = 0; nI < nNumber; ++ nI)
		{
			bool bIsGotI = false;
			int nTime = 0;
			int nIconIndexI = cs_main.getInstance.getCsMc.LayoutData.GetIconRandomIndex(nPrepareStopIndexPay[nI],_nShow1);
			while(!bIsGotI)
			{
				nIconIndexI = cs_main.getInstance.getCsMc.LayoutData.GetIconRandomIndex(nPrepareStopIndexPay[nI], _nShow1 + nTime);
				bool bIsSameI = false;
				for (int j = 0; j < nI; ++j)
				{
					if (nPrepareStopIndexTemp[j] == nIconIndexI)
					{
						bIsSameI = true;
					}
				}
				if (nTime > 100)
				bIsSameI = false;
				bIsGotI = !bIsSameI;
				++nTime;
			}
			nPrepareStopIndexTemp[nI] = nIconIndexI;
		}
		
		DecisionPrepareStopIndex();
		DecisionPrepareStopIndexOrder();
		
		// Scatter stops go after the bonus stops, and SetFunOrderPrepare then assigns laps for all
		// of them together. No final stop is added.
		for(int nJ = 0; nJ < nPrepareStopIndexTemp.Length; ++nJ)
		{
			IntArrayAdd(ref _nPrepareStopIndex,nPrepareStopIndexTemp[nJ]);
		}
		
		SetFunOrderPrepare();
		SetShining(12, 3);
		_nTweenStep = 0;
		
		StartTween();
	}
	
	void CtrlTrainRun()
	{
		int nBooking = _mario_result_data.StopIndex;
		int nIndex  = _mario_result_data.TrainLength;
		
		DecisionPrepareStopIndex();
		DecisionPrepareStopIndexOrder();
		SetFunOrderPrepare();
		
		// With no bonus stops this value fills travel slot 0, so the booking's RunToIndex finds no
		// lap entry for step 1 and adds nothing. The train length then comes from this value, e.g.
		// 6 × 10 = 60.
		if (!_bHasPrepare)
		{
			IntArrayAdd(ref _nLeftRunTimes, Mathf.FloorToInt(cs_casino_random.RandomIntBySeed(5, 7, _nShow2) * _flash_time_to_unity));
		}
		
		// With bonus stops, the booking gets laps and travel at the step after them.
		SetRunToIndex(nBooking, 2, 2);
		SetShining(12, 3);
		IntArrayAdd(ref _nPrepareStopIndex,nBooking);
		
		_nTweenStep = 0;
		_train_ready_time = 0;
		
		StartTween();
	}
	
	protected virtual void CtrlJPRun()
	{
		// Jackpot runs ignore the side flags: one jackpot stop, then a final stop on icon 13. No
		// reorder is needed for a single stop.
		_bIsStopJP1 = true;
		_bIsStopExtraR = false;
		_bIsStopExtraL = false;
        _nFinalGetIcon = 13;
		DecisionPrepareStopIndex();
		SetFunOrderPrepare();
		IntArrayAdd(ref _nPrepareStopIndex,cs_main.getInstance.getCsMc.LayoutData.GetIconRandomIndex(_nFinalGetIcon, _nShow1));
		SetFunOrderFinal();
		_nTweenStep = 0;
		
		StartTween();
	}
	
	/// <summary>
	/// Grows the array by one, copying every element, and replaces the caller's reference. The
	/// array must not be null.
	/// </summary>
	protected void IntArrayAdd(ref int[] array,int val)
	{
		int[] newArray = new int[array.Length + 1];
		for(int i=0; i<array.Length; i++)
		{
			newArray[i] = array[i];
		}
		newArray[newArray.Length - 1] = val;
		array = newArray;
	}
		
	// 中大獎特效
	public void changeState(int state)
	{
        // Only states 1..10 are accepted. Resetting the frame counter restarts the delay that
        // Update counts.
        if (state <= 0 || state >= 11)
            return;
		
		_state = state;
		_state_frame = 0;
	}
	
	public void OnGetBigWin(double fGetMoney, int cBigWinType)
	{
		_animation_name = "playBigWinCoin";
		bigWinType = cBigWinType;
		bigWinCoin = fGetMoney;

		// Types 2 and 3 map to big win, 5 to mega win, 4 to jackpot. Types 0 and 1 only store the
		// amount and type.
		switch (cBigWinType)
		{
			case 0:
			case 1:
				break;
			case 2:
			case 3:
                changeState(2);
				break;
			case 5:
                changeState(5);
				break;
			case 4:
                changeState(3);
				break;
		}
	}
	
	public void PlaySoundWinOrLose()
	{
		int nIconIndexI = cs_main.getInstance.getCsMc.LayoutData.GetIconByIndex(_now_plate);
		
		if (nIconIndexI < 0)
		{
			return;
		}
		
		if (nIconIndexI >= 11)
		{
			return;
		}
		
		if (nIconIndexI >= 9)
		{
			nIconIndexI = 8;
		}
	}
	
	public void playSound_Train()
	{
		if(isPlayer())
		{
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_train", true);
		}
	}
	
	public void playSound_Run()
	{
		if(isPlayer())
		{
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_running", true);
		}
	}
	
	public void playSound_ScatterStart()
	{
		if(isPlayer())
		{
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_shoot", true);
		}
	}
	
	public void playSound_ScatterEnd()
	{
		if(isPlayer())
		{
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_specialstop", true);
		}
	}
	
	public void playSound_OnceMore()
	{
		if(isPlayer())
		{
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_oncemore", true);
		}
	}
	
	public void playSound_Mario()
	{
		if(isPlayer())
		{
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_mario", true);
		}
	}

	public virtual void playSound_WinLine()
	{
		if(isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_win", true);
		}
	}
	
	public void playSound_Run(int index)
	{
		// Builds the clip name from a fixed prefix plus the index, e.g. 3 gives "effect_run_3".
		string audio_name = "effect_run_1".Substring(0,"effect_run_1".Length-1);
		audio_name += index;
		
		if(isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound(audio_name, true);
		}
	}
	
	public void playMusic_RunTrain()
	{
		if(isPlayer())
		{
            cs_main.getInstance.getCsAudioM.playBGMusic(6);
		}
	}
	
	public void playSound_winJackpot()
	{
		if(isPlayer())
		{
            cs_main.getInstance.getCsAudioM.playEffectSound("effect_slot_jp", false);
		}
	}
	
	public void playSound_winBigWin(int coinType = 0)
	{
		if(isPlayer())
		{
			// Coin types above 0 use the silver clip; big win type 3 maps to coin 1. Type 0 uses
			// the copper clip.
			if(coinType > 0)
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_silver", false);
			}
			else
			{
				cs_main.getInstance.getCsAudioM.playEffectSound("slot_big_win_copper", false);
			}
		}
	}
	
	public void stopSound_winBigWin(int coinType = 0)
	{
		if(isPlayer())
		{
			if(coinType > 0)
			{
				cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_silver");
			}
			else
			{
				cs_main.getInstance.getCsAudioM.stopEffectSound("slot_big_win_copper");
			}
		}
	}
	
	public void playSound_winMegaWin()
	{
		if(isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_mega_win", false);
		}
	}
	
	public void stopSound_winMegaWin()
	{
		if(isPlayer())
		{
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_mega_win");
		}
	}
	
	public void playSound_winJackpot_sound()
	{
		if(isPlayer())
		{
			cs_main.getInstance.getCsAudioM.playEffectSound("slot_jp_win", false);
		}
	}
	
	public void stopSound_winJackpot_sound()
	{
		if(isPlayer())
		{
			cs_main.getInstance.getCsAudioM.stopEffectSound("slot_jp_win");
		}
	}

	public virtual void playMarioAnim(string anim)
	{
		if( isPlayer())
		{
		
		}
	}
	
	public virtual void playEffectAnim(string anim)
	{
		if( isPlayer())
		{
		
		}
	}
	
	/// <summary>
	/// Hook called by runMario before SetResult, so subclasses can set up reels for the new result.
	/// </summary>
	protected virtual void setSlot(){}
}
