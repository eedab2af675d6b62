/*
 * Holds the state of one blackjack seat: the occupant's network ID, whether it is the local
 * player, a second self marker, and the chips needed.
 */
using UnityEngine;

namespace blackjackData
{
// 個人資訊
public class cs_blackjack_seat_data {
	public cs_blackjack_seat_data(){

	}
	
	private bool _bSelf;
	private bool _markSelf;
	private int _playerNetID;
	private double _needChip;
	
	public bool  bSelf {
		get	{
			return this._bSelf;
		}
		set	{
			this._bSelf = value;
		}
	}
	
	public bool  markSelf {
		get	{
			return this._markSelf;
		}
		set	{
			this._markSelf = value;
		}
	}
	
	/// <summary>
	/// A network ID of 0 marks the seat as free, so setSeatInfo with 0 also empties it.
	/// </summary>
	public bool isEmpty(){
		return (this._playerNetID==0)?true:false;
	}
	
	public int  playerNetID {
		get	{
			return this._playerNetID;
		}
		set	{
			this._playerNetID = value;
		}
	}
	
	public double  needChip {
		get	{
			return this._needChip;
		}
		set	{
			this._needChip = value;
		}
	}
	
	public void setSeatInfo(int dwNetID,bool i_bSelf)
	{
		_playerNetID = dwNetID;
		_bSelf = i_bSelf;
	}
	
	/// <summary>
	/// Clears the occupant and both self flags, which makes isEmpty true; needChip keeps its old
	/// value.
	/// </summary>
	public void reset()
	{
		_bSelf = false;
		_markSelf = false;
		_playerNetID = 0;
	}
}
}
