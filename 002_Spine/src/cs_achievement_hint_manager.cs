/*
 * Queues achievement hints and decides, per game, whether to ask cs_hint_manager to show one now.
 * puchHint unpacks the arguments, drops an id that is already queued, appends the entry and then
 * runs the per-game check. In game 12, an achievement whose control type is 1 goes into a
 * client-control list and sets the delay flag, so it waits for cs_hint_manager.showDelayHint.
 * Other games request display at once. showNext removes the oldest entry and sends it to
 * HintSubject under id 1001.
 */
using System.Collections;
using System.Collections.Generic;

public class cs_achievement_hint_manager : cs_hint_interface {
	private bool _bEnable;
	private bool _isDelay;
	private cs_hint_manager _mngHint;
	private List<achiInfo> _achiList = new List<achiInfo>();
	private List<achiInfo> _achClientControlList = new List<achiInfo>();

	public cs_achievement_hint_manager(cs_hint_manager mngHintManager) {
		_mngHint = mngHintManager;
		_bEnable = true;
	}

	/// <summary>
	/// args must hold a boxed uint, then two boxed bools. Unboxing needs the exact type, so an int
	/// in args[0] throws InvalidCastException.
	/// </summary>
	public void puchHint(ArrayList args) {
		achiInfo info = new achiInfo();
		info.achi_id = (uint)args[0];
		info.first_get = (bool)args[1];
		info.show_share_with_reward = (bool)args[2];
		// Only entries still pending are checked, so an id can be queued again once it has been
		// shown.
		if (isRepeatAchi(info.achi_id)) {
			return;
		}
		_achiList.Add(info);
		showHintForGames(info);
	}

	private void showHintForGames(achiInfo _obj) {
		// The flag is recomputed on every push and is true while any client-control entry is
		// outstanding.
		_isDelay = _achClientControlList.Count > 0;
		switch (cs_player_self_data.getInstance.game_id) {
		case 0:
		case 3:
		case 4:
		case 5:
		case 7:
		case 8:
		case 9:
		case 10:
		case 13:
		case 16:
		case 17:
		case 19:
		case 20:
		case 63:
			_mngHint.showHint();
			break;
		// Example: an achievement of type 1 is held without a showHint call. A later one of type 2
		// is also held, because _isDelay is now true.
		case 12: {
			cs_achievement_data_xml achData = cs_xml_data.getInstance.getAchData((int)_obj.achi_id);
			if (achData.getAchCtrlType == 1) {
				_isDelay = true;
				_achClientControlList.Add(_obj);
			} else if (!_isDelay) {
				_mngHint.showHint();
			}
			break;
		}
		default:
			_mngHint.showHint();
			break;
		}
	}

	public bool hasHint() {
		return _achiList.Count > 0;
	}

	public void showNext() {
		// Throws on an empty list; cs_hint_manager only calls this after hasHint returns true.
		achiInfo info = _achiList[0];
		_achiList.RemoveAt(0);
		// While delayed, each shown hint drops the oldest client-control entry, whether or not it
		// is the same achievement.
		if (_isDelay) {
			removeAchClientControlList();
		}
		ArrayList args = new ArrayList() { info.achi_id, info.first_get, info.show_share_with_reward };
		HintSubject.Instance.SubjectNotify(1001, args);
	}

	private void removeAchClientControlList() {
		if (_achClientControlList.Count != 0) {
			_achClientControlList.RemoveAt(0);
		}
	}

	private bool isRepeatAchi(uint achi_id) {
		for (int i = 0; i < _achiList.Count; i++) {
			if (_achiList[i].achi_id == achi_id) {
				return true;
			}
		}
		return false;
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
	/// Removes each client-control entry from the pending list by reference, then empties the
	/// control list, so held hints are discarded rather than shown.
	/// </summary>
	public void cleatAchClientControlList() {
		for (int i = 0; i < _achClientControlList.Count; i++) {
			achiInfo info = _achClientControlList[i];
			if (_achiList.Contains(info)) {
				_achiList.Remove(info);
			}
		}
		_achClientControlList.Clear();
	}

	public class achiInfo {
		public uint achi_id;
		public bool first_get;
		public bool show_share_with_reward;
	}
}
