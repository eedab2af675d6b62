/*
 * Coordinates the achievement and rank-overtake hint sources and shows at most one hint at a time.
 * start and stop switch display on and off. Showing a hint sets _bShow, which blocks further hints
 * until closeHint clears it and pulls the next pending one. Each source calls showHint whenever it
 * queues something.
 */
using System.Collections;

public class cs_hint_manager {
	public const int INTERFACE_ID_ACHIEVEMENT = 0;
	public const int INTERFACE_ID_OVERTAKE = 1;
	public const int INTERFACE_NUM_MAX = 2;

	private cs_hint_interface[] _iHintManager;
	private bool _bShow;
	private bool _bStart;

	/// <summary>
	/// Must run before any other method, because they all index _iHintManager without a null check.
	/// </summary>
	public void init() {
		_iHintManager = new cs_hint_interface[INTERFACE_NUM_MAX];
		_iHintManager[INTERFACE_ID_ACHIEVEMENT] = new cs_achievement_hint_manager(this);
		_iHintManager[INTERFACE_ID_OVERTAKE] = new cs_rank_overtake_hint_manager(this);
	}

	public void addHint(int hint_id, ArrayList args) {
		// hint_id must be 0 or 1; any other value throws IndexOutOfRangeException.
		if (_iHintManager[hint_id] != null) {
			_iHintManager[hint_id].puchHint(args);
		}
	}

	public void showDelayHint() {
		// Clears the delay flag only after trying to show, so a blocked attempt still ends the
		// delay.
		if (_iHintManager[INTERFACE_ID_ACHIEVEMENT].isDelay()) {
			onShowHint();
			_iHintManager[INTERFACE_ID_ACHIEVEMENT].delay(false);
		}
	}

	public void cleatAchClientControlList() {
		_iHintManager[INTERFACE_ID_ACHIEVEMENT].cleatAchClientControlList();
	}

	public void showHint() {
		onShowHint();
	}

	public void closeHint() {
		onCloseHint();
	}

	private void onShowHint() {
		if (canShow()) {
			// Array order is priority: pending, enabled achievement hints always go before
			// overtake hints.
			for (int i = 0; i < INTERFACE_NUM_MAX; i++) {
				if (_iHintManager[i] != null && _iHintManager[i].isEnable() && _iHintManager[i].hasHint()) {
					_iHintManager[i].showNext();
					_bShow = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Called when the visible hint closes; clearing the flag first lets the next pending hint show
	/// at once.
	/// </summary>
	private void onCloseHint() {
		_bShow = false;
		onShowHint();
	}

	public void start(bool bRunNow) {
		_bStart = true;
		if (bRunNow) {
			onShowHint();
		}
	}

	public void stop() {
		_bStart = false;
	}

	private bool canShow() {
		return _bStart && !_bShow;
	}
}
