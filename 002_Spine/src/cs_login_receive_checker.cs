/// <summary>
/// Tracks which of five login replies have arrived. Each receiveDone method sets its flag and
/// rebuilds the snapshot array in the fixed order SELF, ACHIEVEMENT_DATA, UPDATE_ALL_ITEM,
/// FRIEND_ROSTER, ACCBIND_DATA. isFinishReceiveAll hands out that array and returns true only when
/// every entry is set. The relogin clear resets only the first two flags, so the other three keep
/// their state. A clear or receiveDone method must run before isFinishReceiveAll, since _result
/// starts null.
/// </summary>
public class cs_login_receive_checker {
	private bool _rcv_SELF;
	private bool _rcv_ACHIEVEMENT_DATA;
	private bool _rcv_UPDATE_ALL_ITEM;
	private bool _rcv_FRIEND_ROSTER;
	private bool _rcv_ACCBIND_DATA;
	
	private bool[] _result;
	
	// 登入先用的清除
	public void clearStateForLogin() {
		_rcv_SELF = false;
		_rcv_ACHIEVEMENT_DATA = false;
		_rcv_UPDATE_ALL_ITEM = false;
		_rcv_FRIEND_ROSTER = false;
		_rcv_ACCBIND_DATA = false;
		
		UpdateResult();
	}
	
	// 重新登入要的清除
	public void clearStateForRelogin() {
		_rcv_SELF = false;
		_rcv_ACHIEVEMENT_DATA = false;
		UpdateResult();
	}
	
	private void UpdateResult() {
		_result = new bool[] { _rcv_SELF, _rcv_ACHIEVEMENT_DATA, 
			_rcv_UPDATE_ALL_ITEM, _rcv_FRIEND_ROSTER, _rcv_ACCBIND_DATA };
	}
	
	public bool isFinishReceiveAll(out bool[] rcvState) {
		rcvState = _result;
		for (int i = 0; i < _result.Length; ++i)
			if (!_result[i])
				return false;
		return true;
	}
	
	public void receiveDoneSELF() {
		_rcv_SELF = true;
		UpdateResult();
	}
	
	public void receiveDoneACHIEVEMENT_DATA() {
		_rcv_ACHIEVEMENT_DATA = true;
		UpdateResult();
	}
	
	public void receiveDoneUPDATE_ALL_ITEM() {
		_rcv_UPDATE_ALL_ITEM = true;
		UpdateResult();
	}
	
	public void receiveDoneFRIEND_ROSTER() {
		_rcv_FRIEND_ROSTER = true;
		UpdateResult();
	}
	
	public void receiveDoneACCBIND_DATA() {
		_rcv_ACCBIND_DATA = true;
		UpdateResult();
	}
}
