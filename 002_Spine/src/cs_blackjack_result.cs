/*
 * Keeps a result code and a reward for each of seven bet areas (indices 0 to 6), and sums the
 * rewards into a total for the hand.
 */
using UnityEngine;

public class cs_blackjack_result
{
	// 1:押注區 2:Dealer 3:對戰區 4:加注區 5:額外遊戲區-3 gamble區 6:額外遊戲區-17 hand區 7:額外遊戲區-3 hand區

	
	    public cs_blackjack_result(int _seatID)
		{
			if (_result == null)
			{
				_result = new int[7];
			}
			if (_reward == null)
			{
				_reward = new double[7];
			}
			reset();
			
		}	
	
	    /// <summary>
	    /// Writing to any area above 0 clears slot 0 first. For example, setReward(3, 1, 50) sets
	    /// area 3 to result 1 with reward 50 and zeroes area 0.
	    /// </summary>
	    public void setReward(int _pileTagID, int _vResult, double _vReward)
		{
			if (_pileTagID > 0) 
			{
				_result[0] = 0;
				_reward[0] = 0;
			}
			_result[_pileTagID] = _vResult;
			_reward[_pileTagID ] = _vReward;

		}

		
		/// <summary>
		/// Adds up all seven rewards, slot 0 included.
		/// </summary>
		public double getTotal()
		{
			double returnValue = 0;
			for (int i = 0; i < 7; ++i)
			{
				returnValue += _reward[i];
			}
			
			return returnValue;
		}
		
		public int getResult(int _pileTagID)
		{
			return _result[_pileTagID];
		}
		
	
		public double getReward(int _pileTagID)
		{
			return _reward[_pileTagID];
		}
		
		
		public void reset()
		{
			for (int i = 0; i < 7; ++i)
			{
				_result[i] = 0;
				_reward[i] = 0;
			}
		}
		
		
		
		private int[] _result;
		private double[] _reward;
}
