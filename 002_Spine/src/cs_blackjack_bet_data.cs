/*
 * Stores a blackjack bet's seat number and nothing else.
 */
using UnityEngine;

public class cs_blackjack_bet_data  {
	private int _seatNum;
	
	public cs_blackjack_bet_data(){

	}
	
	public int  seatNum {
		get	{
			return this._seatNum;
		}
		set	{
			this._seatNum = value;
		}
	}
}
