// 機台狀態

/// <summary>
/// 機台狀態下注分群結構
/// </summary>
public class FH2LobbySetting
{
	/// <summary>
	/// State selects how many entries _betGroup holds: 1 gives 7, 2 gives 5, 3 gives 3.
	/// </summary>
	private int _state;
	// 當state為1時此成員有7個下注值可供下注
	// 當state為2時此成員有5個下注值可供下注
	// 當state為3時此成員有3個下注值可供下注
	private int[] _betGroup;

	/// <summary>
	/// The caller's array is kept by reference, not copied, so later changes to it show through
	/// GetBetGroup.
	/// </summary>
	public FH2LobbySetting( int state, int[] betGroup )
	{
		_state = state;
		_betGroup = betGroup;
	}

	/// <summary>
	/// 回傳State
	/// </summary>
	public int GetState()
	{
		return _state;
	}

	/// <summary>
	/// 回傳下注陣列
	/// </summary>
	public int[] GetBetGroup()
	{
		return _betGroup;
	}
}
