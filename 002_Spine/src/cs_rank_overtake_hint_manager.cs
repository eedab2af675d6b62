/*
 * Keeps a first-in, first-out queue of rank-overtake hints for cs_hint_manager, capped at three
 * pending. Each accepted push asks the manager to show a hint, and showNext dequeues one and sends
 * it to HintSubject under id 1000. The delay flag is stored and returned, but nothing in this
 * class reads it.
 */
using System.Collections;
using System.Collections.Generic;

public class cs_rank_overtake_hint_manager : cs_hint_interface {
	private cs_hint_manager _mngHint;
	private bool _bEnable;
	private bool _isDelay;
	private Queue<overtakeInfo> _queueHint = new Queue<overtakeInfo>();

	public cs_rank_overtake_hint_manager(cs_hint_manager mngHintManager) {
		_mngHint = mngHintManager;
		_bEnable = true;
	}

	public void puchHint(ArrayList args) {
		// While three hints are pending, further pushes are dropped silently.
		if (_queueHint.Count >= 3) {
			return;
		}
		overtakeInfo info = new overtakeInfo();
		// args must hold two boxed ints, the account id and then the rank.
		info.acc_id = (int)args[0];
		info.rank = (int)args[1];
		_queueHint.Enqueue(info);
		_mngHint.showHint();
	}

	public bool hasHint() {
		return _queueHint.Count > 0;
	}

	public void showNext() {
		// Dequeue throws on an empty queue, so callers check hasHint first.
		overtakeInfo info = _queueHint.Dequeue();
		ArrayList args = new ArrayList() { info.acc_id, info.rank };
		HintSubject.Instance.SubjectNotify(1000, args);
	}

	public void enable(bool bEnable) {
		_bEnable = bEnable;
	}

	public bool isEnable() {
		return _bEnable;
	}

	public void delay(bool bEnable) {
		_isDelay = bEnable;
	}

	public bool isDelay() {
		return _isDelay;
	}

	/// <summary>
	/// Empty body: this source has no client-control list.
	/// </summary>
	public void cleatAchClientControlList() {
	}

	public class overtakeInfo {
		public int acc_id;
		public int rank;
	}
}
