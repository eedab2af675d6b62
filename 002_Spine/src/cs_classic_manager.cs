using System.Collections;
using UnityEngine;

/// <summary>
/// Reel machine base of the classic slots: a _width by _height board of cs_classic_plate objects
/// (index = column * _height + row) placed from OP_X/OP_Y in steps of OFF_X/OFF_Y, which roll
/// between READY_Y and FINAL_Y and report back through stop. A theme subclass builds the plates
/// and picks the prize animation; this base keeps the spin result, runs the prize coroutine named
/// in _animation_name and the win celebration chosen with changeState (2 big win, 3 jackpot,
/// 5 mega win).
/// </summary>
public class cs_classic_manager : UniversalSlotManager
{
	public float OP_X = -1.0f;
	public float OP_Y = -1.0f;
	public float OFF_X = -1.0f;
	public float OFF_Y = -1.0f;
	public float FINAL_Y = -1.0f;
	public float READY_Y = -1.0f;
	public int _width = 3;
	public int _height = 3;

	protected int MAX_PLATE;
	protected GameObject[] _classic_plate;
	protected int[] _plate_id;
	protected int _slot_id;
	protected cs_slots_result_data _slots_result_data;
	protected bool _is_free_spin;
	protected spinEndCallback _spinEndCallback;
	protected int _stop_conut = 0;
	/// <summary>Set to start the coroutine named _animation_name on the next frame.</summary>
	protected bool _run_prize_animation = false;
	protected bool _run_icon_animation = false;
	protected string _animation_name = string.Empty;

	private int _state = 0;
	private cs_classic_prize_manager _cs_classic_prize_manager;

	public bool isPlayer()
	{
		return _seat_id == cs_player_self_data.getInstance.SeatID;
	}

	public override void bindSlotPrizeManager()
	{
		_cs_classic_prize_manager = GetComponentInChildren<cs_classic_prize_manager>();
	}

	protected cs_classic_prize_manager getCsSlotPrizeManager()
	{
		if (_cs_classic_prize_manager == null)
			bindSlotPrizeManager();
		return _cs_classic_prize_manager;
	}

	/// <summary>States 1 to 10 only, as in the other slot managers.</summary>
	public void changeState(int state)
	{
		if (state <= 0 || state >= 11)
			return;
		_state = state;
	}

	public override void initSlotState()
	{
		initSlotState(0);
	}

	/// <summary>0 resets the board between sessions; a theme adds its own steps.</summary>
	public virtual void initSlotState(int state = 0)
	{
		if (getCsSlotPrizeManager() != null && getCsSlotPrizeManager().isPrizeLayer())
		{
			_run_prize_animation = false;
			getCsSlotPrizeManager().clearPrizeLayer();
			StopAllCoroutines();
			_animation_name = string.Empty;
		}
	}

	public override void runSlot(cs_slots_result_data slots_result_data, bool free_spin)
	{
		_is_free_spin = free_spin;
		initSlotState(1);
		_spinEndCallback = free_spin ? new spinEndCallback(onFreeSpinComplete) : new spinEndCallback(onSpinComplete);
		_slots_result_data = slots_result_data;
		getCsSlotPrizeManager().registerClassicPrizeLayer(slots_result_data);
		for (int i = 0; i < slots_result_data.source_symbol_types.Length && i < _classic_plate.Length; i++)
			_classic_plate[i].GetComponent<cs_classic_plate>()._final_plate = Mathf.Max(0, slots_result_data.source_symbol_types[i]);
		StartCoroutine(spinPlatePlane());
	}

	/// <summary>Spins the columns one after another.</summary>
	protected virtual IEnumerator spinPlatePlane()
	{
		for (int column = 0; column < _width; column++)
		{
			for (int id = column * _height; id < (column + 1) * _height; id++)
				_classic_plate[_plate_id[id]].GetComponent<cs_classic_plate>().Spin(_slots_result_data.fastspin);
			yield return new WaitForSeconds(0.15f);
		}
	}

	/// <summary>A plate has stopped; after the last one the result is shown.</summary>
	public virtual void stop(GameObject panel_object)
	{
		_stop_conut++;
		if (_stop_conut >= _width * _height)
			afterStop();
	}

	protected virtual void afterStop()
	{
		_stop_conut = 0;
		if (_spinEndCallback != null)
		{
			_spinEndCallback(_slots_result_data);
			_spinEndCallback = null;
		}
		ArrayList args = new ArrayList();
		args.Add(_seat_id);
		args.Add(_slots_result_data.win_line_value);
		GameStateSubject.Instance.SubjectNotify(GSID.START_SETTLE, args);
	}

	/// <summary>The win is at least the machine's copper big-win multiple of the total bet.</summary>
	public virtual bool isBigWin()
	{
		double total_bet = _slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;
		cs_slots_data_xml data = cs_xml_data.getInstance.getSlotData(_slot_id);
		return total_bet > 0 && data != null && _slots_result_data.win_line_value / total_bet >= data.getCopperBigWinMul;
	}

	public void onSpinComplete(cs_slots_result_data spin_result)
	{
		if (isPlayer())
			cs_net_sender_slots.getInstance.sendAction(APIProtocol.Value.SUB_ACTION_RESULT, 0, 0);
	}

	public void onJackpotSpinComplete(cs_slots_result_data spin_result)
	{
		onSpinComplete(spin_result);
	}

	public void onFreeSpinComplete(cs_slots_result_data spin_result)
	{
		if (isPlayer())
			cs_net_sender_slots.getInstance.sendAction(APIProtocol.Value.SUB_ACTION_CHECK_FREE_SPIN_RESULT, 0, 0);
	}

	public void onJackpotFreeSpinComplete(cs_slots_result_data spin_result)
	{
		onFreeSpinComplete(spin_result);
	}

	protected virtual void Update()
	{
		if (_run_prize_animation && !string.IsNullOrEmpty(_animation_name))
		{
			_run_prize_animation = false;
			StartCoroutine(_animation_name);
		}
		int msg_type = -1;
		switch (_state)
		{
			case 2: msg_type = (int)cs_message_manager.MsgType.BIG_WIN; break;
			case 3: msg_type = (int)cs_message_manager.MsgType.JACKPOT; break;
			case 5: msg_type = (int)cs_message_manager.MsgType.MEGA_WIN; break;
		}
		_state = 0;
		if (msg_type < 0 || _slots_result_data == null)
			return;
		if (isPlayer())
		{
			double total_bet = _slots_result_data.play_bet * _slots_result_data.play_line * _slots_result_data.play_mul;
			cs_main.getInstance.getCsMM.addMessage(msg_type, new ArrayList { _slots_result_data.win_line_value, total_bet, _slot_id }, MsgUniqueType.NORMAL, null);
		}
		else if (getCsSlotPrizeManager() != null)
		{
			getCsSlotPrizeManager().showCoin(0, 5.5f);
		}
	}
}
