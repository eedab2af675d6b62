/*
 * Plain property bag for one 5 Poker game: bet, level, bonus winnings, a story ID and two generic
 * integer parameters. It has no logic, and every field starts at zero until a caller sets it.
 */
using UnityEngine;

// 5poker的遊戲資訊
public class cs_5Poker_gameInfo  {
	public cs_5Poker_gameInfo(){

	}
	
	/// <summary>
	/// Unsigned, so the bet can never hold a negative value.
	/// </summary>
	private uint _playBet;
	private int _level;
	private double _bonus_winning;
	private int _story_id;
	private int _param_A;
	private int _param_B;
	
	#region getter/setter
	public uint  playBet {
		get	{
			return this._playBet;
		}
		set	{
			this._playBet = value;
		}
	}
	
	public int  level {
		get	{
			return this._level;
		}
		set	{
			this._level = value;
		}
	}

	public double  bonus_winning {
		get	{
			return this._bonus_winning;
		}
		set	{
			this._bonus_winning = value;
		}
	}
	
	public int  storyID {
		get	{
			return this._story_id;
		}
		set	{
			this._story_id = value;
		}
	}
	
	public int  paramA {
		get	{
			return this._param_A;
		}
		set	{
			this._param_A = value;
		}
	}
	
	public int  paramB {
		get	{
			return this._param_B;
		}
		set	{
			this._param_B = value;
		}
	}
	#endregion
}
